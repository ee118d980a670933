/*
 * Plays levels end to end through TestHost and GameHost. It covers the menu path into a level,
 * single swaps on boards fixed with SetBoard, cascades past holes, wins and losses in moves and
 * time modes, and the pause scene. Label reads a top-area text mesh directly, while TestHost.Shown
 * gives quoted text, a sprite or image name, or null for something hidden. Board rows run from the
 * top, so the last string is y 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Play, swap and clear, the pause and the moves and time modes, and the rules they rest on: lines,
/// swaps that stand or swap back, falls past holes, cascades, the ends, stars and the pause.
/// </summary>
public class GameTests
{
	private static readonly string[] _sBase = { "01230", "23012", "01230", "23012", "01230" };

	private static string Label(string name)
	{
		return TestHost.Find<EasyFontTextMesh>("4.SceneGame/TopArea/" + name).Text;
	}

	private static ScenesController Scenes(Game game)
	{
		return game.GetSceneGame().GetApplicationController().GetSceneController();
	}

	[Fact]
	public void ThePreviewsPlayStartsTheLevelWithGameMusicAndTheGoalWindow()
	{
		AppController app = TestHost.Start();
		// From the menu's Play button to the level 1 node, then Play in that level's preview.
		TestHost.Run("tap BtnPlay", "wait 3", "tap 1.Node/1.Level", "wait 3", "tap BtnPlay", "wait 3");
		Assert.Equal("IMG_winGoal", TestHost.Shown("4.SceneGame/WinGoal"));
		Assert.Equal("\"Reach the goal score\\nbefore your moves run out.\\n\\nGOALS\\nGET 500 POINTS\"", TestHost.Shown("WinGoal/RulesMoves"));
		Assert.Null(TestHost.Shown("WinGoal/RulesTime"));
		Assert.Equal("game", app._controllers._goControllerMusic.GetComponent<AudioSource>().clip.name);
		// Level 1 shows 36 jewel sprites.
		Assert.Equal(36, Host.Show().Count(l => l.Contains("/jewel_") && l.Contains("/Sprite: SPR_characters/")));
		Assert.Equal("\"20\"", TestHost.Shown("TopArea/Moves"));
		TestHost.Run("tap WinGoal", "wait 1");
		Assert.Null(TestHost.Shown("4.SceneGame/WinGoal"));
		Assert.True(app.GetSceneController()._scrSceneGame.isStarted());
	}

	[Fact]
	public void ASwapThatMakesNoLineSwapsBackAndOneThatDoesClearsItForAMove()
	{
		Game game = GameHost.StartLevel(GameHost.Level(0, 4, 20, 0, 5000, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx"));
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		// Swapping the top row's 0 and 1 at (0,4) and (1,4) makes no line, so the board returns as
		// it was and no move or score is spent.
		GameHost.Swap(0, 4, 1, 4);
		Assert.Equal(new[] { "01230", "23012", "01230", "23012", "00130" }, GameHost.Board(game));
		Assert.Equal("20", Label("Moves"));
		Assert.Equal("Score\n0", Label("Score"));

		// Three 0s on the bottom row: one move spent, at least 60 points. Each column drops one
		// row, so the bottom row takes row 3's '23112' and reads '23130' in x 0..4.
		GameHost.Swap(2, 0, 2, 1);
		Assert.Equal("19", Label("Moves"));
		Assert.True(int.Parse(Label("Score").Split('\n')[1]) >= 60);
		string[] board = GameHost.Board(game);
		Assert.DoesNotContain(board, r => r.Contains('-'));
		Assert.Equal("23130", board[4]);
	}

	[Fact]
	public void JewelsFallPastHolesAndWhatTheFallLinesUpClearsInTurn()
	{
		// '.' makes (1,2) a hole, which SetBoard and Board write as ' '.
		Game game = GameHost.StartLevel(GameHost.Level(0, 4, 20, 0, 5000, "xxx", "xxx", "x.x", "xxx", "xxx"));
		GameHost.SetBoard(game, "232", "010", "1 1", "120", "003");
		// Clearing '000' at y 0 drops each column by one row. Column 1's 1 passes the hole and
		// lands at y 1, where columns 0 and 2 also bring a 1. That line then clears, and the 3
		// from y 3 falls past the hole to y 1. Two lines give at least 120.
		GameHost.Swap(2, 0, 2, 1);
		string[] board = GameHost.Board(game);
		Assert.Equal('2', board[4][1]);
		Assert.Equal('3', board[3][1]);
		Assert.Equal(' ', board[2][1]);
		Assert.True(int.Parse(Label("Score").Split('\n')[1]) >= 120);
	}

	[Fact]
	public void AMovesLevelIsWonAtItsGoalWithAtLeastOneStarAndLostWhenTheMovesRunOut()
	{
		// A goal of 60 with one move: the swap wins, and the game over scene shows Level 1 with
		// the first star on frame 0.
		Game game = GameHost.StartLevel(GameHost.Level(0, 4, 1, 0, 60, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx"));
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		GameHost.Swap(2, 0, 2, 1);
		TestHost.Run("wait 3");
		Assert.True(Scenes(game).IsLevelWin());
		Assert.Equal("\"Level 1\"", TestHost.Shown("5.SceneGameOver/Level"));
		Assert.Equal("SPR_levelstars/0", TestHost.Shown("5.SceneGameOver/Star1"));

		// A goal of 100000: the same swap leaves the level lost, with the failed text and star
		// frame 1.
		game = GameHost.StartLevel(GameHost.Level(0, 4, 1, 0, 100000, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx"));
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		GameHost.Swap(2, 0, 2, 1);
		TestHost.Run("wait 3");
		Assert.Equal(eScenes._eSceneGameOver, Scenes(game).GetActualScene());
		Assert.False(Scenes(game).IsLevelWin());
		Assert.Equal("\"LEVEL FAILED !!!\"", TestHost.Shown("5.SceneGameOver/Level"));
		Assert.Equal("SPR_levelstars/1", TestHost.Shown("5.SceneGameOver/Star1"));
	}

	[Fact]
	public void ATimeLevelIsWonAtItsGoalAndLostWhenItsSecondsRunDown()
	{
		// Mode 1 with 30 seconds and a goal of 60; the Time label shows whole seconds.
		Game game = GameHost.StartLevel(GameHost.Level(1, 4, 0, 30, 60, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx"));
		Assert.Equal("30", Label("Time"));
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		GameHost.Swap(2, 0, 2, 1);
		TestHost.Run("wait 3");
		Assert.True(Scenes(game).IsLevelWin());

		// With 5 seconds the label reads 3 after 2 seconds, and 4 more seconds run it out to a
		// loss.
		game = GameHost.StartLevel(GameHost.Level(1, 4, 0, 5, 60, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx"));
		TestHost.Run("wait 2");
		Assert.Equal("3", Label("Time"));
		TestHost.Run("wait 4");
		Assert.Equal(eScenes._eSceneGameOver, Scenes(game).GetActualScene());
		Assert.False(Scenes(game).IsLevelWin());
	}

	[Fact]
	public void PauseStopsTheGameAndItsTimeBackResumesRestartAndAboutLeaveIt()
	{
		Game game = GameHost.StartLevel(GameHost.Level(1, 4, 0, 30, 100000, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx"));
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		GameHost.Swap(2, 0, 2, 1);
		string[] board = GameHost.Board(game);
		string score = Label("Score");
		// The pause scene is reached three ways: the pause button, the back key and an application
		// pause.
		foreach (string pause in new[] { "tap BtnPause", "back", "pause" }) {
			TestHost.Run("wait 1", pause, "wait 3");
			Assert.Equal("IMG_restart", TestHost.Shown("3.SceneGamePause/BtnRestart/Graphics"));
			Assert.Null(TestHost.Shown("4.SceneGame/TopArea/Time"));
			// While paused, the time text stays the same through three seconds.
			string time = game.GetSceneGame()._components._goModeLblTime.GetComponent<EasyFontTextMesh>().Text;
			TestHost.Run("wait 3");
			Assert.Equal(time, game.GetSceneGame()._components._goModeLblTime.GetComponent<EasyFontTextMesh>().Text);
			TestHost.Run("tap BtnBack", "wait 3");
			Assert.Null(TestHost.Shown("3.SceneGamePause/BtnRestart/Graphics"));
			Assert.Equal(board, GameHost.Board(game));
			Assert.Equal(score, Label("Score"));
			// After resuming, the clock runs again, so three more seconds change its text.
			Assert.NotEqual(time, Label("Time"));
		}

		// Instructions opened from the pause scene go back to it on back.
		TestHost.Run("tap BtnPause", "wait 3", "tap BtnInstructions", "wait 3");
		Assert.NotNull(TestHost.Shown("6.SceneInstruction/Instructions"));
		TestHost.Run("back", "wait 3");
		Assert.NotNull(TestHost.Shown("3.SceneGamePause/BtnRestart/Graphics"));
		// Restart resets the score to 0 and the time to 30 and shows the goal window again.
		TestHost.Run("tap BtnRestart", "wait 3");
		Assert.Equal("Score\n0", Label("Score"));
		Assert.Equal("30", Label("Time"));
		Assert.Equal("IMG_winGoal", TestHost.Shown("4.SceneGame/WinGoal"));

		// About from the pause scene leaves the level for the menu; the board is gone and the menu
		// music plays within three seconds.
		TestHost.Run("tap WinGoal", "tap BtnPause", "wait 3", "tap BtnAbout", "wait 3");
		Assert.Equal(eScenes._eSceneMenu, Scenes(game).GetActualScene());
		Assert.NotNull(TestHost.Shown("1.SceneMenu/BtnPlay/Graphics"));
		Assert.Null(game.getAllJewels());
		Engine.Run(3f);
		Assert.Equal("menu", game.GetSceneGame().GetApplicationController()._controllers._goControllerMusic.GetComponent<AudioSource>().clip.name);
	}
}
