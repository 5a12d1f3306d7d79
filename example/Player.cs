// Does the Unity player's part, and no more: builds the scenes the scripts load, runs their
// frames and turns typed lines into button clicks and keys. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	// The scripts of each scene; 2 is the match, of which only its end panel is here.
	static readonly Type[][] scenes = { new[] { typeof (loadscript) }, new[] { typeof (Mainmenue), typeof (setupadd) }, new[] { typeof (levelcomp) } };
	public static int scene;
	public static List<MonoBehaviour> scripts;

	static void Main (string[] args)
	{
		PlayerPrefs.Open (args.Length > 0 ? args [0] : "playerprefs.txt");
		Load (0);
		string line;
		while (!Application.quitting && (line = Console.ReadLine ()) != null) {
			Line (line);
			Console.WriteLine (Screen ());
		}
	}

	// Replaces the scene: each public GameObject or Text field gets a new object named after it,
	// inactive until the script turns it on; then each script's Start runs.
	public static void Load (int index)
	{
		scene = index;
		Application.requestedLevel = -1;
		scripts = scenes [index].Select (type => (MonoBehaviour)Activator.CreateInstance (type)).ToList ();
		foreach (var script in scripts)
			foreach (var field in script.GetType ().GetFields ())
				if (field.FieldType == typeof (GameObject))
					field.SetValue (script, new GameObject (field.Name));
				else if (field.FieldType == typeof (Text))
					field.SetValue (script, new Text ());
		scripts.ForEach (script => Call (script, "Start"));
	}

	// One typed line: `wait N` lets N seconds pass as one-second frames, `esc` presses Escape
	// for the next frame, a public method's name (and a whole number) clicks that button; any
	// other line runs one short frame.
	public static void Line (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words [0] == "wait") {
			for (int i = int.Parse (words [1]); i > 0; i--)
				Frame (1f);
			return;
		}
		if (line == "esc")
			Input.pressed = KeyCode.Escape;
		foreach (var script in scripts) {
			var button = words.Length == 0 ? null : script.GetType ().GetMethod (words [0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (button != null && button.GetParameters ().Length == words.Length - 1)
				button.Invoke (script, words.Skip (1).Select (word => (object)int.Parse (word)).ToArray ());
		}
		Frame (0.02f);
	}

	// Update on each script, then the Invokes that are due, then a requested load.
	public static void Frame (float seconds)
	{
		Time.deltaTime = seconds * Time.timeScale;
		scripts.ForEach (script => Call (script, "Update"));
		foreach (var script in scripts) {
			var invokes = script.invokes.Select (invoke => (invoke.method, time: invoke.time - Time.deltaTime)).ToList ();
			script.invokes.Clear ();
			foreach (var invoke in invokes)
				if (invoke.time <= 0)
					Call (script, invoke.method);
				else
					script.invokes.Add (invoke);
		}
		Input.pressed = null;
		if (Application.requestedLevel >= 0)
			Load (Application.requestedLevel);
	}

	// The scene number, the active objects, the texts' values and whether audio is paused.
	public static string Screen ()
	{
		var shown = new List<string> { "scene " + scene };
		foreach (var script in scripts)
			foreach (var field in script.GetType ().GetFields ())
				if (field.GetValue (script) is GameObject shownObject && shownObject.activeSelf)
					shown.Add (shownObject.name);
				else if (field.GetValue (script) is Text text)
					shown.Add (field.Name + "=" + text.text);
		shown.Add (AudioListener.pause ? "audio paused" : "audio on");
		return string.Join (" ", shown);
	}

	static void Call (MonoBehaviour script, string method)
	{
		script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (script, null);
	}
}
