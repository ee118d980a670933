using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene with a fresh prefs file (or a given one) and runs it to the menu.
/// </summary>
public static class TestHost
{
	public static string NewPrefs(params string[] lines)
	{
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllLines(path, lines);
		return path;
	}

	public static AppController Start(string prefs = null, string lang = "en_US.UTF-8", int seed = 7)
	{
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Environment.SetEnvironmentVariable("LANG", lang);
		AppController app = Host.Start(seed, prefs ?? NewPrefs());
		Engine.Run(3f);
		return app;
	}

	public static void Run(params string[] commands)
	{
		foreach (string c in commands) Host.Command(c);
	}

	// The shown sprite or text of the first shown object whose path ends with the given one.
	public static string Shown(string path)
	{
		string line = Host.Show().FirstOrDefault(l => l.StartsWith(path + ": ") || l.Contains("/" + path + ": "));
		return line == null ? null : line.Substring(line.IndexOf(": ") + 2);
	}

	public static T Find<T>(string path) where T : Component
	{
		return Engine.ActiveObjects().Select(go => go.GetComponent<T>())
			.First(c => c != null && (Host.PathOf(c.gameObject) + "/").Contains(path + "/"));
	}
}
