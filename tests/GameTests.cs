using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the program's own scenes and lines. All state is static, so the tests
/// stay in this one class, which xunit runs one test at a time.
/// </summary>
public class GameTests
{
	static GameTests()
	{
		Program.Open();
	}

	/// <summary>Carries out the lines as the program does and returns what they printed.</summary>
	static string Run(params string[] lines)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		foreach(var line in lines)
			Program.Do(line);
		return output.ToString();
	}

	[Fact]
	public void LevelStartsWithTheChosenCarAtTheLevelsStartPoint()
	{
		Run("mode 2", "level 3", "car 1", "scene level");
		var level = Program.level;
		var start = level.positionplayer.transform.GetChild(2);
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(level.Cars, c => c.activeSelf));
		Assert.Equal(start.position, level.Cars[1].transform.position);
		Assert.Equal(start.rotation, level.Cars[1].transform.rotation);
		Assert.True(level.Timermodeobject.activeSelf && level.cylindertimeobjects.activeSelf);
		Assert.False(level.pausepanel.activeSelf || level.completepanel.activeSelf || level.failpanel.activeSelf);
	}
}
