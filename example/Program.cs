using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host: builds the scene, loads it and runs frames while it reads one command a line (tap
/// PATH, back, wait SECONDS, pause, resume, show). Quitting prints "quit".
/// </summary>
public static class Host
{
	public static AppController Start(int? seed, string prefs)
	{
		Engine.Reset();
		PlayerPrefs.path = prefs;
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		AppController app = GameScene.Build();
		Engine.Load();
		return app;
	}

	public static int Main(string[] args)
	{
		int? seed = null;
		string prefs = "playerprefs.txt";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
			else if (args[i] == "--prefs") prefs = args[i + 1];
			else { Console.Error.WriteLine("usage: [--seed N] [--prefs FILE]"); return 2; }
		}
		Start(seed, prefs);
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Command(line.Trim());
		if (Application.quitRequested) Console.WriteLine("quit");
		return 0;
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "": break;
		case "tap": if (!Tap(arg)) Console.WriteLine("nothing to tap: " + arg); break;
		case "back": Input.PressKey(KeyCode.Escape); Engine.Frame(); break;
		case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
		case "pause": Engine.SendToAll("OnApplicationPause", true); break;
		case "resume": Engine.SendToAll("OnApplicationPause", false); break;
		case "show": foreach (string s in Show()) Console.WriteLine(s); break;
		default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	// Taps the first active object with a tk2dUIItem whose path ends with the given one: down, up,
	// click and release, each as the item is wired.
	public static bool Tap(string path)
	{
		foreach (GameObject go in Engine.ActiveObjects()) {
			tk2dUIItem item = go.GetComponent<tk2dUIItem>();
			string full = PathOf(go);
			if (item == null || !(full == path || full.EndsWith("/" + path))) continue;
			foreach (string method in new[] { item.SendMessageOnDownMethodName, item.SendMessageOnUpMethodName,
					item.SendMessageOnClickMethodName, item.SendMessageOnReleaseMethodName })
				if (!string.IsNullOrEmpty(method)) item.sendMessageTarget.SendMessage(method, item);
			return true;
		}
		return false;
	}

	// One line for each active sprite whose renderer is on, and for each active text.
	public static List<string> Show()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Engine.ActiveObjects()) {
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if (sprite != null && go.GetComponent<MeshRenderer>().enabled) lines.Add(PathOf(go) + ": " + sprite.spriteName);
			EasyFontTextMesh text = go.GetComponent<EasyFontTextMesh>();
			if (text != null) lines.Add(PathOf(go) + ": \"" + text.Text.Replace("\n", "\\n") + "\"");
		}
		return lines;
	}

	public static string PathOf(GameObject go)
	{
		Transform parent = go.transform.parent;
		return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
	}
}
