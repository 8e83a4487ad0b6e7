using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part. It builds the two scenes as their inspectors would,
/// opens Mainmenu, then takes one action a line from standard input and prints the scene's state.
/// </summary>
public static class Program
{
	public static Mainmenu menu;
	public static Gamemanager level;
	public static collisionlvlcomplete finishline;

	public static void Main()
	{
		Open();
		for(string line; (line = Console.ReadLine()) != null; )
		{
			try { Do(line); }
			catch(Exception e) { Console.WriteLine(line + ": " + e.GetBaseException().Message); }
		}
	}

	/// <summary>Names the scenes in build order and opens the first, as the player starts.</summary>
	public static void Open()
	{
		Engine.scenes = new[] { "Mainmenu", "level" };
		Engine.build = Build;
		Application.LoadLevel(0);
	}

	/// <summary>Builds the named scene with blank GameObjects for the art.</summary>
	public static void Build(string name)
	{
		if(name == "Mainmenu")
		{
			menu = new Mainmenu { levelquitpanel = new GameObject() };
			menu.levelquitpanel.SetActive(false);
			return;
		}
		var start = new GameObject();
		for(int i = 0; i < 10; i++)
			start.transform.children.Add(new Transform { position = new Vector3(i * 10, 0, 5), rotation = new Quaternion(0, i, 0, 1) });
		level = new Gamemanager { Cars = new[] { Car(), Car(), Car() }, positionplayer = start, timermain = 60, timermaintext = new Text(),
			pausepanel = new GameObject(), completepanel = new GameObject(), failpanel = new GameObject(), instructionpanel = new GameObject(),
			particlesnitro = new GameObject(), nitroboostimg = new GameObject(), Timermodeobject = new GameObject(), cylindertimeobjects = new GameObject() };
		finishline = new collisionlvlcomplete();
	}

	static GameObject Car()
	{
		var car = new GameObject { tag = "Player" };
		car.SetActive(false);
		return car;
	}

	/// <summary>Carries out one line: a choice, a scene, time, a click, a key or the finish.</summary>
	public static void Do(string line)
	{
		var words = line.Split(' ');
		var arg = words[^1];
		MonoBehaviour script = Engine.scene == "level" ? level : menu;
		if(words[0] == "mode")
			PlayerPrefs.SetInt("GameMode", int.Parse(arg));
		else if(words[0] == "level")
			levelselection.levelselected = int.Parse(arg);
		else if(words[0] == "car")
			carshowroom.carindex = int.Parse(arg);
		else if(words[0] == "scene")
			Application.LoadLevel(arg);
		else if(words[0] == "wait")
			for(float t = 0; t < float.Parse(arg); t += 0.125f)
				Engine.Step(0.125f);
		else if(words[0] == "key")
		{
			Engine.key = Enum.Parse<KeyCode>(arg);
			Engine.Step(0.125f);
		}
		else if(words[0] == "finish" && script == level)
			Engine.Send(finishline, "OnTriggerEnter", new Collider { gameObject = GameObject.FindGameObjectWithTag("Player") });
		else if(words[0] == "click" && script.GetType().GetMethod(arg) != null)
			Engine.Send(script, arg);
		else
		{
			Console.WriteLine("unknown: " + line);
			return;
		}
		Console.WriteLine(Engine.scene == "level" ? LevelState() : $"quit panel {menu.levelquitpanel.activeSelf}, volume {AudioListener.volume}, timescale {Time.timeScale}");
	}

	static string LevelState()
	{
		var car = GameObject.FindGameObjectWithTag("Player");
		return $"level {levelselection.levelselected}, timer {level.timermaintext.text}, timescale {Time.timeScale}, pause {level.pausepanel.activeSelf}, " +
			$"complete {level.completepanel.activeSelf}, fail {level.failpanel.activeSelf}, timer objects {level.Timermodeobject.activeSelf}, " +
			$"car {Array.IndexOf(level.Cars, car)} at {car.transform.position}, Unlocked {PlayerPrefs.GetInt("Unlocked" + PlayerPrefs.GetInt("GameMode"))}";
	}
}
