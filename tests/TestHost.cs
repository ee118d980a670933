using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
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

/// <summary>
/// Starts a level's game from the host's scene (a level file, or a level given as JSON) and sets
/// or reads its board.
/// </summary>
public static class GameHost
{
	public static Game StartLevel(string level, string prefs = null, int id = 1)
	{
		AppController app = TestHost.Start(prefs);
		if (level.StartsWith("{")) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Stage_test");
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "level.json"), level);
			level = "Stage_test/level";
		}
		TmpData._iLevelId = id;
		app.GetSceneController().SetSceneGame(level);
		Engine.Run(2f);
		Host.Tap("WinGoal");
		return app.GetSceneController()._scenes._goSceneGame.GetComponentInChildren<Game>();
	}

	// A level of the mode, its rows given from the top: '.' a hole, '1'-'3' a block, 'W' a whirlpool,
	// 'P' a downfall item, 'S' a spectrum, other characters a plain cell.
	public static string Level(int mode, int colors, int moves, int seconds, int goal, params string[] rows)
	{
		string cells = string.Concat(rows);
		Func<Func<char, int>, string> array = f => "[" + string.Join(",", cells.Select(f)) + "]";
		return "{\"_eGameMode\":" + mode + ",\"_iTOTAL_COLS\":" + rows[0].Length + ",\"_iTOTAL_ROWS\":" + rows.Length
			+ ",\"_iJewelColors\":" + colors + ",\"_iMoves\":" + moves + ",\"_iSeconds\":" + seconds + ",\"_iGoal\":" + goal
			+ ",\"_iStarScore1\":" + goal + ",\"_iStarScore2\":" + (goal * 2) + ",\"_iStarScore3\":" + (goal * 3)
			+ ",\"_iGameWorld\":" + array(c => c == '.' ? -1 : c >= '1' && c <= '3' ? c - '0' : c == 'W' ? 4 : 0)
			+ ",\"_iGameJewelBonus\":" + array(c => c == 'P' ? 4 : c == 'S' ? 3 : 0)
			+ ",\"_iGameJewelExtra\":" + array(c => 0) + "}";
	}

	// Sets the board from rows given from the top: '0'-'6' a plain jewel, 'a'-'g' an around bomb and
	// 'A'-'G' a cross bomb of that colour, 'S' a spectrum, 'P' a downfall item; others leave the cell.
	public static void SetBoard(Game game, params string[] rows)
	{
		Jewel[,] jewels = game.getAllJewels();
		for (int r = 0; r < rows.Length; r++)
			for (int x = 0; x < rows[r].Length; x++) {
				Jewel j = jewels[x, rows.Length - 1 - r];
				char c = rows[r][x];
				if (j == null) continue;
				if (c >= '0' && c <= '6') j.setJewel(c - '0', 0);
				else if (c >= 'a' && c <= 'g') j.setJewel(c - 'a', 1);
				else if (c >= 'A' && c <= 'G') j.setJewel(c - 'A', 2);
				else if (c == 'S') j.setJewel(0, 3);
				else if (c == 'P') j.setJewel(0, 4);
			}
	}

	// The board's rows from the top, in SetBoard's characters; '-' an empty cell, ' ' a hole.
	public static string[] Board(Game game)
	{
		Jewel[,] jewels = game.getAllJewels();
		int cols = jewels.GetLength(0), rows = jewels.GetLength(1);
		return Enumerable.Range(0, rows).Select(r => string.Concat(Enumerable.Range(0, cols).Select(x => {
			Jewel j = jewels[x, rows - 1 - r];
			if (j == null) return ' ';
			if (j._bEmpty) return '-';
			return j._iBonus == 3 ? 'S' : j._iBonus == 4 ? 'P' : (char)((j._iBonus == 1 ? 'a' : j._iBonus == 2 ? 'A' : '0') + j._iType);
		}))).ToArray();
	}

	public static void Swap(int x1, int y1, int x2, int y2)
	{
		TestHost.Run("tap jewel_" + x1 + "_" + y1, "tap jewel_" + x2 + "_" + y2, "wait 2");
	}

	// Runs frames until the condition holds, for at most the given seconds.
	public static bool RunUntil(Func<bool> condition, float seconds = 5f)
	{
		for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
		return condition();
	}

	public static int Empty(Game game)
	{
		return Board(game).Sum(r => r.Count(c => c == '-'));
	}
}
