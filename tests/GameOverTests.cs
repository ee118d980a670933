/*
 * Checks the game over scene and the progress it saves. Each test starts a moves level on fresh
 * prefs and ends it with one swap, or calls SetSceneGameOver directly. It then reads the shown
 * texts and sprites and the scores kept by Data. With a goal of 60 the one-move level is won and
 * with 100000 it is lost. The next level's stored score is 1 after a win and 0 after a loss, which
 * the levels screen shows as open or locked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game over screen, and the saved progress and navigation it rests on.
/// </summary>
public class GameOverTests
{
	// Plays one swap that makes a line on a moves level of one move: won for a goal of 60.
	private static Game PlayOneMove(int goal, int level, string prefs)
	{
		Game game = GameHost.StartLevel(GameHost.Level(0, 4, 1, 0, goal, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx"), prefs, level);
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		// The swap turns the bottom row '00130' into '00030', three 0s in a line, and spends the
		// only move.
		TestHost.Run("tap jewel_2_0", "tap jewel_2_1");
		return game;
	}

	private static ScenesController Scenes(Game game)
	{
		return game.GetSceneGame().GetApplicationController().GetSceneController();
	}

	[Fact]
	public void AWinCountsTheScoreUpShowsItsStarsSavesTheBestAndOpensTheNextLevel()
	{
		string prefs = TestHost.NewPrefs();
		Game game = PlayOneMove(60, 5, prefs);
		Assert.True(GameHost.RunUntil(() => TestHost.Shown("5.SceneGameOver/Level") != null));
		// The final score is the second line of the in-game Score label.
		string score = game.GetSceneGame()._components._goScore.GetComponent<EasyFontTextMesh>().Text.Split('\n')[1];
		Assert.Equal("\"Level 5\"", TestHost.Shown("5.SceneGameOver/Level"));
		// The game over scene first shows 0, then counts up to the final score within three
		// seconds.
		Assert.Equal("\"Score\\n0\"", TestHost.Shown("5.SceneGameOver/Score"));
		TestHost.Run("wait 3");
		Assert.Equal("\"Score\\n" + score + "\"", TestHost.Shown("5.SceneGameOver/Score"));
		Assert.Equal("\"Best score\\n" + score + "\"", TestHost.Shown("5.SceneGameOver/BestScore"));
		Assert.Equal("SPR_levelstars/0", TestHost.Shown("5.SceneGameOver/Star1"));
		Assert.Equal("IMG_buttonArrow", TestHost.Shown("BtnNextOrRestart/Graphics"));
		// The best score is saved for level 5, and level 6 is opened with a score of 1.
		Assert.Equal(int.Parse(score), Data.LoadLevelScore(5));
		Assert.Equal(1, Data.LoadLevelScore(6));

		TestHost.Run("tap BtnLevels", "wait 3");
		// On the levels screen, level 6 has no lock, level 7 is still locked and level 5 shows its
		// star.
		Assert.Null(TestHost.Shown("1.Node/6.Level/1.Content/2.Lock/Graphics"));
		Assert.Equal("IMG_lock", TestHost.Shown("1.Node/7.Level/1.Content/2.Lock/Graphics"));
		Assert.Equal("SPR_levelstars/0", TestHost.Shown("1.Node/5.Level/1.Content/4.Stars/1.Star/1.Graphics"));
	}

	[Fact]
	public void ALossShowsTheFailedTextSavesNothingAndItsButtonsRestartOrGoHome()
	{
		string prefs = TestHost.NewPrefs();
		Game game = PlayOneMove(100000, 5, prefs);
		TestHost.Run("wait 5");
		Assert.Equal("\"LEVEL FAILED !!!\"", TestHost.Shown("5.SceneGameOver/Level"));
		Assert.Equal("SPR_levelstars/1", TestHost.Shown("5.SceneGameOver/Star1"));
		Assert.Equal("SPR_button2/2", TestHost.Shown("BtnRestartOrHome/Graphics"));
		// After the loss, level 6 stays at 0.
		Assert.Equal(0, Data.LoadLevelScore(6));
		Assert.True(Data.LoadLevelScore(5) > 0);

		// After a loss, Next/Restart plays the level again from its goal window; a second loss
		// then leads through Restart/Home to the menu, with the board gone.
		TestHost.Run("tap BtnNextOrRestart", "wait 3");
		Assert.Equal("IMG_winGoal", TestHost.Shown("4.SceneGame/WinGoal"));
		TestHost.Run("tap WinGoal");
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		GameHost.Swap(2, 0, 2, 1);
		TestHost.Run("wait 3", "tap BtnRestartOrHome", "wait 3");
		Assert.Equal(eScenes._eSceneMenu, Scenes(game).GetActualScene());
		Assert.Null(game.getAllJewels());
	}

	[Fact]
	public void AfterAWinNextLeadsToTheNextLevelsPreviewAndRestartPlaysItAgainButLevelSixtyRestarts()
	{
		Game game = PlayOneMove(60, 5, TestHost.NewPrefs());
		TestHost.Run("wait 5", "tap BtnNextOrRestart", "wait 3");
		// After a win, Next opens level 6's preview, while Restart/Home replays level 5.
		Assert.Equal("\"Level 6\"", TestHost.Shown("8.SceneLevel/Title"));

		game = PlayOneMove(60, 5, TestHost.NewPrefs());
		TestHost.Run("wait 5", "tap BtnRestartOrHome", "wait 3");
		Assert.Equal("IMG_winGoal", TestHost.Shown("4.SceneGame/WinGoal"));
		Assert.Equal(5, TmpData._iLevelId);

		game = PlayOneMove(60, 60, TestHost.NewPrefs());
		TestHost.Run("wait 5");
		// Level 60 shows a different sprite on Next/Restart, and tapping it starts level 60 again.
		Assert.Equal("SPR_button/1", TestHost.Shown("BtnNextOrRestart/Graphics"));
		TestHost.Run("tap BtnNextOrRestart", "wait 3");
		Assert.Equal("IMG_winGoal", TestHost.Shown("4.SceneGame/WinGoal"));
	}

	[Fact]
	public void TheBestScoreIsSavedOnlyWhenHigherAndAWinOnFiftyNineOpensSixtyWithoutLoweringItsScore()
	{
		// Level 59 starts at 500 points and 2 stars; a win worth 400 and 1 star changes neither,
		// but opens level 60 with 1.
		AppController app = TestHost.Start(TestHost.NewPrefs("LevelScore_59=500", "LevelStars_59=2"));
		TmpData._iLevelId = 59;
		app.GetSceneController().SetSceneGameOver(eGameMode._eGameModeMoves, true, 400, 1);
		Assert.Equal(500, Data.LoadLevelScore(59));
		Assert.Equal(2, Data.LoadLevelEarnedStars(59));
		Assert.Equal(1, Data.LoadLevelScore(60));

		// With level 60 already at 300, a higher win of 700 and 3 stars replaces level 59's best
		// and stars, and leaves 60 at 300 instead of setting it back to 1.
		Data.SaveLevelScore(60, "300", 1);
		app.GetSceneController().SetSceneGameOver(eGameMode._eGameModeMoves, true, 700, 3);
		Assert.Equal(700, Data.LoadLevelScore(59));
		Assert.Equal(3, Data.LoadLevelEarnedStars(59));
		Assert.Equal(300, Data.LoadLevelScore(60));
	}

	[Fact]
	public void BackLeadsToTheMenuAfterTheEndOfAGameThatWasPausedOnce()
	{
		Game game = GameHost.StartLevel(GameHost.Level(0, 4, 1, 0, 100000, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx"));
		// Pausing and resuming once before the level ends.
		TestHost.Run("tap BtnPause", "wait 3", "tap BtnBack", "wait 3");
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		GameHost.Swap(2, 0, 2, 1);
		// From game over, Levels is opened and left with back, then About and back; the run must
		// end on the menu with its Play button shown.
		TestHost.Run("wait 3", "tap BtnLevels", "wait 3", "back", "wait 3", "tap BtnAbout", "wait 3", "back", "wait 3");
		Assert.Equal(eScenes._eSceneMenu, Scenes(game).GetActualScene());
		Assert.NotNull(TestHost.Shown("1.SceneMenu/BtnPlay/Graphics"));
	}
}
