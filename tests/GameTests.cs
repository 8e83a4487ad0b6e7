using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the program's own scenes and lines, read from the state lines and ads
/// that it prints. All state is static, so the tests stay in this one class, run one at a time.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Runs once for the class: it sets the build order and loads Mainmenu, so Do finds menu ready
	/// before any test loads a scene of its own.
	/// </summary>
	static GameTests()
	{
		Program.Open();
	}

	/// <summary>
	/// xUnit makes a new instance for each test, so this undoes what earlier tests leave behind:
	/// time slowed by a pause or a fail, and ads removed by
	/// RemovedAdsShowNoInterstitialButThePanelsOpen.
	/// </summary>
	public GameTests()
	{
		Time.timeScale = 1;
		PlayerPrefs.SetInt("Removeads", 0);
	}

	/// <summary>
	/// Console output is never set back, so each call returns only the lines printed by its own
	/// commands, including Engine.Load's "load scene" line.
	/// </summary>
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
		// With level 3 the car is expected at start point 2, which Build places at (20, 0, 5) with
		// rotation (0, 2, 0, 1), and car 1 is the only car left active.
		var start = level.positionplayer.transform.GetChild(2);
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(level.Cars, c => c.activeSelf));
		Assert.Equal(start.position, level.Cars[1].transform.position);
		Assert.Equal(start.rotation, level.Cars[1].transform.rotation);
		Assert.True(level.Timermodeobject.activeSelf && level.cylindertimeobjects.activeSelf);
		Assert.False(level.pausepanel.activeSelf || level.completepanel.activeSelf || level.failpanel.activeSelf);
	}

	[Fact]
	public void FreeModeHidesTheTimerAndNeverFails()
	{
		Assert.Contains("timer 01:00, timescale 1, pause False, complete False, fail False, timer objects False", Run("mode 1", "scene level", "wait 100"));
	}

	[Fact]
	public void TimeModeCountsDownFromTheLevelsLimitAndFailsOnce()
	{
		// The test takes level 3's limit as 30 seconds: 40 steps of 0.125 leave 00:25, and 25 more
		// seconds reach 00:00, with the interstitial printed before that state line.
		Assert.Contains("timer 00:25", Run("mode 2", "level 3", "scene level", "wait 5"));
		Assert.Contains("ad: interstitial shown\nlevel 3, timer 00:00, timescale 1, pause False, complete False, fail False", Run("wait 25"));
		var output = Run("wait 0.25");
		// Within the next two steps the fail panel opens and the time scale drops to 0.00001,
		// which prints as 1E-05; no second ad is printed.
		Assert.Contains("timescale 1E-05, pause False, complete False, fail True", output);
		Assert.DoesNotContain("ad:", output);
		Assert.Contains("fail True", Run("scene level", "click onstoptimer", "wait 0.375"));
	}

	[Fact]
	public void TimeStringPadsMinutesAndSeconds()
	{
		Run("scene level");
		// 6015 seconds gives 100:15, so minutes are padded to two digits but not cut to them.
		Assert.Equal(new[] { "00:05", "01:15", "10:00", "100:15" }, Array.ConvertAll(new[] { 5, 75, 600, 6015 }, Program.level.GetTimeString));
	}

	[Fact]
	public void FinishedLevelCompletesAfterThreeSecondsAndCannotFail()
	{
		Run("mode 2", "level 3", "scene level", "wait 28");
		// The finish comes with 2 seconds left on level 3's clock; 22 steps of 0.125 seconds leave
		// the panel shut, and the next 0.25 makes 3 seconds and opens it.
		var output = Run("finish", "wait 2.75");
		Assert.False(Program.level.completepanel.activeSelf);
		output += Run("wait 0.25");
		Assert.Contains("timescale 0.5, pause False, complete True, fail False", output);
		Assert.EndsWith("Unlocked 3\n", output);
		Assert.EndsWith("Unlocked 3\n", Run("level 1", "scene level", "finish", "wait 3"));
		Assert.Contains("ad: complete interstitial", output);
		Assert.DoesNotContain("ad: interstitial", output);
		Assert.Contains("fail True", Run("click onrestart", "click onstoptimer", "wait 0.375"));
	}

	[Fact]
	public void PauseFreezesPlayAndResumeGoesOn()
	{
		var output = Run("mode 1", "scene level", "click onpause");
		Assert.Contains("ad: interstitial", output);
		Assert.Contains("timescale 1E-05, pause True", output);
		Assert.Contains("timescale 1, pause False", Run("click onresume"));
	}

	[Fact]
	public void LevelButtonsRestartGoOnAndLeave()
	{
		Run("mode 1", "scene level", "click onpause", "click okbtnplayinstrcutn");
		Assert.False(Program.level.instructionpanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("load scene: level", Run("click onpause", "click onrestart"));
		Assert.False(Program.level.pausepanel.activeSelf);
		// ModeLevels is not in Engine.scenes, so Load prints its name and returns with the level
		// still loaded; onmainmenu then loads Mainmenu, whose new quit panel is shut.
		Assert.Contains("load scene: ModeLevels", Run("click onnext"));
		Assert.Contains("quit panel False", Run("click onmainmenu"));
	}

	[Fact]
	public void MainMenuPlayAsksForModeLevelsThenShowsTheGameplayAd()
	{
		Assert.Contains("ad: native shown", Run("scene Mainmenu"));
		var output = Run("click onplay");
		Assert.Contains("load scene: ModeLevels", output);
		Assert.DoesNotContain("gameplay", output);
		Assert.Contains("ad: gameplay native shown", Run("wait 1"));
	}

	[Fact]
	public void StoreLinksOpenTheirAddresses()
	{
		var output = Run("scene Mainmenu", "click onbugygif", "click onbikegif", "click onrateus");
		Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.example.buggy.game", output);
		Assert.Contains("bike.game", output);
		Assert.Contains("stunt.game", output);
	}

	[Fact]
	public void QuitPanelOpensWithTheButtonOrEscape()
	{
		// Each key lasts one step, because Step clears it, so two Escapes in a row open the panel
		// and then shut it.
		Assert.Contains("quit panel True, volume 0", Run("scene Mainmenu", "key Escape"));
		Assert.Contains("quit panel False, volume 1, timescale 1", Run("click onnoquit"));
		Assert.Contains("quit panel False, volume 1", Run("key Escape", "key Escape"));
		Assert.Contains("ad: rewarded video shown\nquit panel True", Run("click onquitpressnew"));
		Assert.Contains("quit\n", Run("click onyesquit"));
	}

	[Fact]
	public void RemovedAdsShowNoInterstitialButThePanelsOpen()
	{
		PlayerPrefs.SetInt("Removeads", 1);
		var output = Run("mode 2", "level 1", "scene level", "click onpause", "click onresume", "wait 15.375",
			"scene level", "finish", "wait 3", "scene Mainmenu", "click onquitpressnew");
		Assert.DoesNotContain("interstitial", output);
		Assert.DoesNotContain("rewarded", output);
		foreach(var shown in new[] { "pause True", "fail True", "complete True", "quit panel True" })
			Assert.Contains(shown, output);
	}
}
