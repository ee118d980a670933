/*
 * Drives the app from the menu to the level select screen and checks what that screen draws: the
 * button grid across three nodes, the lock and star sprites derived from saved prefs, the animated
 * path line, and the preview that opens for an open level. Most tests start from fresh prefs given
 * as "key=value" entries. The preview tests instead load or build a LevelConfig and compare its
 * per-cell arrays with the drawn tiles. A path that shows nothing reads back as null, which is how
 * absent locks, numbers and tiles are asserted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level select screen and the level preview, and the rules they rest on.
/// </summary>
public class LevelSelectTests
{
	/// <summary>
	/// Starts the app on prefs built from the given entries, taps Play and waits, so the caller
	/// inspects a settled level select screen.
	/// </summary>
	private static AppController ToLevelSelect(params string[] prefs)
	{
		AppController app = TestHost.Start(TestHost.NewPrefs(prefs));
		TestHost.Run("tap BtnPlay", "wait 3");
		return app;
	}

	/// <summary>
	/// Level(1, 2, "3.Unlock/TxtFnt") reads "1.Node/2.Level/1.Content/3.Unlock/TxtFnt".
	/// </summary>
	private static string Level(int node, int level, string part)
	{
		return TestHost.Shown(node + ".Node/" + level + ".Level/1.Content/" + part);
	}

	[Fact]
	public void LevelSelectShowsSixtyNumberedButtonsWithLocksStarsAndItsPathLine()
	{
		// Level 1 is open with no prefs, and level 2 opens on its own score of 1. Level 3 stays
		// locked although level 2 has a score, so a level's own saved score is what unlocks it.
		ToLevelSelect("LevelScore_1=900", "LevelStars_1=2", "LevelScore_2=1");
		for (int n = 1; n <= 3; n++)
			Assert.Equal(20, Host.Show().Count(l => l.Contains("/" + n + ".Node/") && l.EndsWith("Background/Graphics: IMG_levelButton")));
		Assert.Equal("\"1\"", Level(1, 1, "3.Unlock/TxtFnt"));
		Assert.Equal("\"2\"", Level(1, 2, "3.Unlock/TxtFnt"));
		Assert.Equal("IMG_lock", Level(1, 3, "2.Lock/Graphics"));
		Assert.Equal(60, TestHost.Find<ButtonLevel>("3.Node/20.Level").GetLevelNum());
		// Star frame 0 marks an earned star and frame 1 an unearned one, filled from star 1
		// upward: two stars give 0, 0, 1.
		Assert.Equal("SPR_levelstars/0", Level(1, 1, "4.Stars/2.Star/1.Graphics"));
		Assert.Equal("SPR_levelstars/1", Level(1, 1, "4.Stars/3.Star/1.Graphics"));

		LineRenderer line = TestHost.Find<LineRenderer>("2.SceneSelectLevel/PackLine");
		// The line takes its nine positions from Point1 to Point9, so the last one equals Point9's
		// position.
		Assert.Equal(9, line.positions.Length);
		Assert.Equal(TestHost.Find<Transform>("PackLine/Point9").position, line.positions[8]);
		Material material = TestHost.Find<MeshRenderer>("PackLine/Line").material;
		// The offset changes after half a second of engine time, so the line's texture scrolls.
		float offset = material.mainTextureOffset.x;
		Engine.Run(0.5f);
		Assert.NotEqual(offset, material.mainTextureOffset.x);

		// Tapping locked level 3 opens no preview.
		TestHost.Run("tap 1.Node/3.Level", "wait 3");
		Assert.Null(TestHost.Shown("8.SceneLevel/Title"));
	}

	[Fact]
	public void LocksAndStarsComeFromTheSavedScoresAndStars()
	{
		// Level 4 has three saved stars but no score, so it stays locked, shows no number, and its
		// star 1 is unearned.
		ToLevelSelect("LevelScore_2=300", "LevelStars_2=3", "LevelScore_3=200", "LevelStars_3=1", "LevelStars_4=3");
		Assert.Null(Level(1, 1, "2.Lock/Graphics"));
		Assert.Equal("SPR_levelstars/1", Level(1, 1, "4.Stars/1.Star/1.Graphics"));
		// Split('/')[1] keeps the frame index after the sprite name; three stars give 0, 0, 0 and
		// one star gives 0, 1, 1.
		Assert.Equal(new[] { "0", "0", "0" }, new[] { 1, 2, 3 }.Select(s => Level(1, 2, "4.Stars/" + s + ".Star/1.Graphics").Split('/')[1]));
		Assert.Equal(new[] { "0", "1", "1" }, new[] { 1, 2, 3 }.Select(s => Level(1, 3, "4.Stars/" + s + ".Star/1.Graphics").Split('/')[1]));
		Assert.Equal("IMG_lock", Level(1, 4, "2.Lock/Graphics"));
		Assert.Null(Level(1, 4, "3.Unlock/TxtFnt"));
		Assert.Equal("SPR_levelstars/1", Level(1, 4, "4.Stars/1.Star/1.Graphics"));
	}

	[Fact]
	public void AnOpenLevelShowsItsPreviewAndBackReturnsToTheSelectScreen()
	{
		ToLevelSelect("LevelScore_2=1");
		TestHost.Run("tap 1.Node/2.Level", "wait 3");
		Assert.Equal("\"Level 2\"", TestHost.Shown("8.SceneLevel/Title"));
		LevelConfig level = new ConfigManager().loadLevelWithPath("Stage_00/_level_2", false);
		// Only cells with a non-negative world value are drawn, and each one gets exactly one tile
		// and one jewel.
		int cells = level._iGameWorld.Count(w => w >= 0);
		Assert.Equal(cells, Host.Show().Count(l => l.Contains("8.SceneLevel/Tiles/") && l.EndsWith("/Tile: IMG_tile")));
		Assert.Equal(cells, Host.Show().Count(l => l.Contains("8.SceneLevel/Tiles/") && l.Contains("/Jewel: ")));
		TestHost.Run("back", "wait 3");
		Assert.Null(TestHost.Shown("8.SceneLevel/Title"));
		Assert.Equal("\"2\"", Level(1, 2, "3.Unlock/TxtFnt"));
	}

	[Fact]
	public void PreviewFillsTheTopRowFirstLeavesHolesOutAndShowsBlocksWhirlpoolsAndBombs()
	{
		AppController app = TestHost.Start();
		// Index k of each array is column k % 3 and row 1 - k / 3 from the bottom, so the top row
		// comes first: index 0 (-1) is a hole at column 0, row 1, and index 4 (world 3, bonus 3)
		// is column 1, row 0.
		LevelConfig level = new LevelConfig {
			_iTOTAL_COLS = 3, _iTOTAL_ROWS = 2,
			_iGameWorld = new[] { -1, 1, 4, 0, 3, 0 },
			_iGameJewelBonus = new[] { 0, 2, 0, 4, 3, 1 },
			_iGameJewelExtra = new int[6]
		};
		GameObject scene = app.GetSceneController()._scenes._goSceneLevel;
		scene.SetActive(true);
		scene.GetComponent<QuickViewController>().Show(level);
		// The tile of column i and row j (from the bottom) is named "_tile/" + (i * 10 + j).
		System.Func<int, int, string, string> cell = (i, j, layer) => TestHost.Shown("Tiles/_tile/" + (i * 10 + j) + "/" + layer);
		Assert.Null(cell(0, 1, "Tile"));
		Assert.Null(cell(0, 1, "Jewel"));
		// Traced through the arrays, world 1 shows block frame 2, world 3 shows frame 0, and world
		// 4 shows a whirlpool; bonuses 1, 2, 3 and 4 show around, cross, spectrum and pearl
		// jewels.
		Assert.Equal("SPR_blocks/2", cell(1, 1, "Block"));
		Assert.StartsWith("SPR_bombsCross/", cell(1, 1, "Jewel"));
		Assert.Equal("IMG_whirpool", cell(2, 1, "Whirpool"));
		Assert.Equal("IMG_pearl", cell(0, 0, "Jewel"));
		Assert.Null(cell(0, 0, "Block"));
		Assert.Equal("SPR_blocks/0", cell(1, 0, "Block"));
		Assert.Equal("IMG_bombsSpectrum", cell(1, 0, "Jewel"));
		Assert.StartsWith("SPR_bombsAround/", cell(2, 0, "Jewel"));
		// Row 2 lies outside a two-row level, so nothing is drawn there.
		Assert.Null(cell(0, 2, "Tile"));
	}

	[Fact]
	public void EveryLevelFileLoadsWithOneEntryACellAndOpensItsPreview()
	{
		AppController app = TestHost.Start();
		// For every level file, each of the three per-cell arrays must hold exactly cols * rows
		// entries. SetSceneLevel must also open its preview directly, with no tap, titled with its
		// number.
		for (int n = 1; n <= 60; n++) {
			LevelConfig level = app.GetConfigManager().loadLevelWithPath("Stage_00/_level_" + n, false);
			int cells = level._iTOTAL_COLS * level._iTOTAL_ROWS;
			Assert.InRange(level._iTOTAL_COLS, 3, 10);
			Assert.InRange(level._iTOTAL_ROWS, 3, 10);
			Assert.Equal(cells, level._iGameWorld.Length);
			Assert.Equal(cells, level._iGameJewelBonus.Length);
			Assert.Equal(cells, level._iGameJewelExtra.Length);
			app.GetSceneController().SetSceneLevel(n);
			Assert.Equal("Level " + n, TestHost.Find<EasyFontTextMesh>("8.SceneLevel/Title").Text);
		}
	}
}
