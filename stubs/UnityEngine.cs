// Stand-in for the Unity engine, which can't run here: only the members that the scripts call,
// and a plain frame loop, Engine, that the host drives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's own part: loads a scene's behaviours (all Awakes, then all Starts), steps
	/// frames (Update, then due Invokes, in scaled time), holds the pressed key and sends messages.
	/// </summary>
	public static class Engine
	{
		public static string[] scenes = { };
		public static string scene;
		public static Action<string> build;
		public static KeyCode key;
		internal static double clock;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<(double at, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();

		/// <summary>
		/// The whole load, with every Awake and Start, runs before this returns; Unity's
		/// Application.LoadLevel and SceneManager.LoadScene finish the load only on the next frame.
		/// </summary>
		public static void Load(string name)
		{
			Console.WriteLine("load scene: " + name);
			if(Array.IndexOf(scenes, name) < 0)
				return;
			scene = name;
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			build(name);
			foreach(var b in behaviours.ToArray())
				Send(b, "Awake");
			foreach(var b in behaviours.ToArray())
				Send(b, "Start");
		}

		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			foreach(var b in behaviours.ToArray())
				Send(b, "Update");
			foreach(var i in invokes.FindAll(i => i.at <= clock + 1e-6))
			{
				invokes.Remove(i);
				Send(i.target, i.method);
			}
			key = KeyCode.None;
		}

		public static void Send(MonoBehaviour target, string method, params object[] args)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
		}
	}

	public class MonoBehaviour
	{
		public MonoBehaviour() { Engine.behaviours.Add(this); }
		public void Invoke(string method, float delay) { Engine.invokes.Add((Engine.clock + delay, this, method)); }
		public bool IsInvoking(string method) => Engine.invokes.Exists(i => i.target == this && i.method == method);
	}

	public class GameObject
	{
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;
		public GameObject() { Engine.objects.Add(this); }
		public void SetActive(bool value) { activeSelf = value; }
		/// <summary>
		/// Any tag is accepted here; Unity throws for a tag that is not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
		public List<Transform> children = new List<Transform>();
		public Transform transform => this;
		public Transform GetChild(int index) => children[index];
	}

	public record struct Vector3(float x, float y, float z);
	public record struct Quaternion(float x, float y, float z, float w);
	public class Collider { public GameObject gameObject; }
	public enum KeyCode { None, Escape }

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Mathf { public static int Max(int a, int b) => Math.Max(a, b); }
	public static class Time { public static float timeScale = 1, deltaTime; }
	public static class AudioListener { public static float volume = 1; }
	public static class Input { public static bool GetKeyDown(KeyCode key) => Engine.key == key; }
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class Application
	{
		public static int loadedLevel => Array.IndexOf(Engine.scenes, Engine.scene);
		public static void LoadLevel(string name) { Engine.Load(name); }
		public static void LoadLevel(int index) { Engine.Load(Engine.scenes[index]); }
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
		/// <summary>
		/// Only prints a line and goes on, where Unity closes the running player.
		/// </summary>
		public static void Quit() { Console.WriteLine("quit"); }
	}
}

namespace UnityEngine.UI
{
	public class Text { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { public static void LoadScene(string name) { Engine.Load(name); } }
}
