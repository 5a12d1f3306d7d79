// A plain stand-in for the Unity engine, not Unity: only the members these scripts call, so
// they build and run here; example/ does the player's part (scenes, frames, input).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public class MonoBehaviour
	{
		// Invoked methods with the seconds left until each runs; the host's frames run them.
		public readonly List<(string method, float time)> invokes = new List<(string, float)> ();

		public void Invoke (string methodName, float time)
		{
			invokes.Add ((methodName, time));
		}

		public static void print (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	public class GameObject
	{
		public readonly string name;
		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}
	}

	// Ints kept between launches in a plain file of key=value lines, opened by the host.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, int> values;

		public static void Open (string file)
		{
			path = file;
			values = File.Exists (file) ? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => int.Parse (pair [1])) : new Dictionary<string, int> ();
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
			File.WriteAllLines (path, values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		// The key pressed in this frame, set by the host.
		public static KeyCode? pressed;

		public static bool GetKeyDown (KeyCode key)
		{
			return pressed == key;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Application
	{
		// The scene asked for, -1 for none; the host loads it at the end of the frame.
		public static int requestedLevel = -1;
		public static bool quitting;

		public static void LoadLevel (int index)
		{
			requestedLevel = index;
		}

		public static void Quit ()
		{
			quitting = true;
		}

		// No browser here: the address is only logged.
		public static void OpenURL (string url)
		{
			MonoBehaviour.print ("OpenURL " + url);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text
	{
		public string text;
	}
}
