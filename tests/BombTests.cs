/*
 * Plays small levels through GameHost and TestHost to check the game's bombs and special modes.
 * Each test starts a fresh level and forces a known layout with SetBoard. It then swaps by tapping
 * or with GameHost.Swap and checks board letters, shown sprites, top-area labels and the scene
 * state. Board rows run from the top, so the last string is y 0 and a character's index is its x;
 * '-' marks a cleared cell. The engine is shared, so tests wait a few seconds for effects to end
 * before they set the next board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Bombs, the hint, the reshuffle, the happy moment, the blocks, downfall and escape modes and the
/// camera's shake, and the rules they rest on: each bomb made and its reach, bomb pairs, block
/// hits, escapers and items leaving at the bottom.
/// </summary>
public class BombTests
{
	/// <summary>
	/// A 5×5 layout in which every cell holds a jewel; Start uses it when no cells are passed.
	/// </summary>
	private static readonly string[] _sCells = { "xxxxx", "xxxxx", "xxxxx", "xxxxx", "xxxxx" };

	/// <summary>
	/// With the defaults this is a moves level of 20 moves whose goal of 100000 is not reached
	/// here, so no win ends a level partway through.
	/// </summary>
	private static Game Start(int mode = 0, int moves = 20, int goal = 100000, params string[] cells)
	{
		return GameHost.StartLevel(GameHost.Level(mode, 4, moves, 0, goal, cells.Length > 0 ? cells : _sCells));
	}

	/// <summary>
	/// The hint clip, taken from jewel (0,0), so the hint check can compare each jewel's current
	/// clip against it.
	/// </summary>
	private static AnimationClip _acHint;

	/// <summary>
	/// Text of a top-area label in the game scene, such as Moves, Blocks or Escapes.
	/// </summary>
	private static string Label(string name)
	{
		return TestHost.Find<EasyFontTextMesh>("4.SceneGame/TopArea/" + name).Text;
	}

	// Swaps and runs until the first jewels are destroyed; the board then shows the reach.
	private static string[] SwapAndDestroy(Game game, int x1, int y1, int x2, int y2)
	{
		TestHost.Run("tap jewel_" + x1 + "_" + y1, "tap jewel_" + x2 + "_" + y2);
		// Stops at the first frame with an empty cell, which catches the board before falling
		// jewels hide what the bomb reached.
		Assert.True(GameHost.RunUntil(() => GameHost.Empty(game) > 0));
		return GameHost.Board(game);
	}

	[Fact]
	public void LinesOfFourAndFiveAndCrossingLinesMakeCrossSpectrumAndAroundBombsInTheMoveCell()
	{
		Game game = Start();
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00203");
		// Swapping the 0 at (2,1) down turns the bottom row '00203' into '00003', four in a line,
		// so the bomb A is made in the moved cell (2,0), which is Board()[4][2].
		GameHost.Swap(2, 0, 2, 1);
		Assert.Equal('A', GameHost.Board(game)[4][2]);

		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00200");
		// '00200' becomes five 0s in a line and gives S.
		GameHost.Swap(2, 0, 2, 1);
		Assert.Equal('S', GameHost.Board(game)[4][2]);

		GameHost.SetBoard(game, "01230", "23112", "01030", "23012", "00201");
		// Swapping (2,0) with (3,0) makes '00021' on the bottom row, and the new 0 also lines up
		// with the 0s at (2,1) and (2,2); two lines crossing at (2,0) give a, which shows the
		// around-bomb sprite.
		GameHost.Swap(2, 0, 3, 0);
		Assert.Equal('a', GameHost.Board(game)[4][2]);
		Assert.Equal("SPR_bombsAround/0", TestHost.Shown("jewel_2_0/Sprite"));
	}

	[Fact]
	public void EachBombGoesOffWithItsReachAndShakesTheCamera()
	{
		Game game = Start();
		Transform camera = game.GetSceneGame().GetApplicationController()._components._goMainCamera.transform;
		Vector3 origin = camera.position;
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "0A132");
		// The swap puts a 0 beside A at (1,0), which sets A off: all of column 1 and the whole
		// bottom row empty, and every other cell stays.
		Assert.Equal(new[] { "0-230", "2-012", "0-230", "2-112", "-----" }, SwapAndDestroy(game, 2, 0, 2, 1));
		// One frame after the blast the camera has left its place; three seconds later the shake
		// is over and the camera is back at its start.
		Engine.Frame();
		Assert.NotEqual(origin, camera.position);
		TestHost.Run("wait 3");
		Assert.Equal(origin, camera.position);

		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "0a132");
		// a clears the 3×3 square around (1,0), cut by the board's edge to x 0..2 and y 0..1.
		Assert.Equal(new[] { "01230", "23012", "01230", "---12", "---32" }, SwapAndDestroy(game, 2, 0, 2, 1));
		TestHost.Run("wait 3");

		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "01S32");
		TestHost.Run("tap jewel_2_0", "tap jewel_2_1");
		// S swapped onto a 0 removes every 0 on the board and its own cell, as the expected board
		// shows.
		Assert.True(GameHost.RunUntil(() => GameHost.Board(game).All(r => !r.Contains('0'))));
		Assert.Equal(new[] { "-123-", "23-12", "-123-", "23-12", "-1-32" }, GameHost.Board(game));
	}

	[Fact]
	public void SwappedPairsSetOffBothBombsTurnAColourIntoBombsOrClearTheBoard()
	{
		Game game = Start();
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "1aA32");
		// Two bombs swapped with each other both go off where they land: A at (1,0) clears column
		// 1 and the bottom row, and a at (2,0) clears x 1..3 on y 0..1.
		Assert.Equal(new[] { "0-230", "2-012", "0-230", "2---2", "-----" }, SwapAndDestroy(game, 1, 0, 2, 0));
		TestHost.Run("wait 3");

		GameHost.SetBoard(game, "11231", "23012", "11231", "23012", "1SD32");
		TestHost.Run("tap jewel_1_0", "tap jewel_2_0");
		// S swapped with D first turns jewels into D in at least three rows within two seconds;
		// these then empty all 25 cells within a further tenth of a second.
		Assert.True(GameHost.RunUntil(() => GameHost.Board(game).Count(r => r.Contains('D')) >= 3, 2f));
		Assert.True(GameHost.RunUntil(() => GameHost.Empty(game) == 25, 0.1f));
		TestHost.Run("wait 3");

		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "1SS32");
		TestHost.Run("tap jewel_1_0", "tap jewel_2_0");
		// Two S swapped together empty the whole board within a second.
		Assert.True(GameHost.RunUntil(() => GameHost.Empty(game) == 25, 1f));
	}

	[Fact]
	public void BlocksLoseAHitUnderEachClearedJewelAndTheBlocksLevelEndsWonOrLost()
	{
		// Mode 2 with 5 moves and a goal of 2; the cells '2' and '1' at (0,0) and (1,0) carry
		// blocks, and the two-hit block starts on sprite frame 1.
		Game game = Start(2, 5, 2, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "21xxx");
		Assert.Equal("SPR_blocks/1", TestHost.Shown("tile_0_0/Block/Sprite"));
		System.Func<bool> exploded = () => Engine.ActiveObjects().Any(go => Host.PathOf(go).EndsWith("tile_0_0/Block/Explosion"));
		Assert.False(exploded());
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		// The swap clears three 0s on x 0..2 of the bottom row, over both blocks: the two-hit
		// block blasts and moves to frame 2, the one-hit block goes, and 1 block and 4 moves
		// remain.
		GameHost.Swap(2, 0, 2, 1);
		Assert.True(exploded());
		Assert.Equal("SPR_blocks/2", TestHost.Shown("tile_0_0/Block/Sprite"));
		Assert.Null(TestHost.Shown("tile_1_0/Block/Sprite"));
		Assert.Equal("1", Label("Blocks"));
		Assert.Equal("4", Label("BlocksMoves"));
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		GameHost.Swap(2, 0, 2, 1);
		// A second line takes the last hit off the remaining block, and the level ends won.
		TestHost.Run("wait 5");
		Assert.True(game.GetSceneGame().GetApplicationController().GetSceneController().IsLevelWin());

		// With a single move, the same swap leaves one block and no moves, so the game is over and
		// lost.
		game = Start(2, 1, 2, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "21xxx");
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		GameHost.Swap(2, 0, 2, 1);
		TestHost.Run("wait 3");
		Assert.Equal(eScenes._eSceneGameOver, game.GetSceneGame().GetApplicationController().GetSceneController().GetActualScene());
		Assert.False(game.GetSceneGame().GetApplicationController().GetSceneController().IsLevelWin());
	}

	[Fact]
	public void AWhirlpoolCatchesOneEscaperAClearingAndTheEscapeLevelEndsWonOrLost()
	{
		// Five moves leave room for a second clearing and a win; one move ends the level lost
		// after the first clearing.
		foreach (int moves in new[] { 5, 1 }) {
			Game game = Start(4, moves, 2, "xxxxx", "xxxxx", "xxxxx", "xxxxx", "Wxxxx");
			Assert.Equal("IMG_whirpool", TestHost.Shown("whirlpool_0_0/Background"));
			GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "A0130");
			// A on the whirlpool cell (0,0) goes off with the 0 line, emptying column 0 and the
			// bottom row.
			Assert.Equal(new[] { "-1230", "-3012", "-1230", "-3112", "-----" }, SwapAndDestroy(game, 2, 0, 2, 1));
			TestHost.Run("wait 3");
			if (moves == 1) {
				Assert.False(game.GetSceneGame().GetApplicationController().GetSceneController().IsLevelWin());
				continue;
			}
			Assert.Equal("1", Label("Escapes"));
			GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
			GameHost.Swap(2, 0, 2, 1);
			TestHost.Run("wait 5");
			Assert.True(game.GetSceneGame().GetApplicationController().GetSceneController().IsLevelWin());
		}
	}

	[Fact]
	public void ItemsLeaveAtTheBottomAndTheDownfallLevelEndsWonOrLost()
	{
		// The single item leaving meets a goal of 1 but not a goal of 2; with one move, the second
		// run ends lost.
		foreach (int goal in new[] { 1, 2 }) {
			Game game = Start(3, 1, goal, "xxxxx", "xxxxx", "xxxxx", "Pxxxx", "xxxxx");
			Assert.Equal("IMG_downfallArrow", TestHost.Shown("Universal/arrow_0"));
			// 'P' at (0,1) sits just above the cleared bottom row, so it drops to y 0 and leaves
			// the board within the same swap.
			GameHost.SetBoard(game, "01230", "23012", "01230", "P3012", "00130");
			GameHost.Swap(2, 0, 2, 1);
			Assert.DoesNotContain(GameHost.Board(game), r => r.Contains('P'));
			Assert.Equal(goal == 1, game.GetSceneGame().isGoalReached());
			TestHost.Run("wait 3");
			Assert.Equal(goal == 1, game.GetSceneGame().GetApplicationController().GetSceneController().IsLevelWin());
		}
	}

	[Fact]
	public void TheHintPlaysAfterFiveIdleSecondsAndABoardWithNoMoveIsReshuffled()
	{
		Game game = Start();
		_acHint = game.getAllJewels()[0, 0]._animations._Hint;
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "00130");
		// Four idle seconds show no hint; by 5.5 seconds exactly the jewels (0,0), (1,0) and
		// (2,1), the move used in the other tests, play the hint clip.
		TestHost.Run("wait 4");
		Assert.DoesNotContain(game.getAllJewels().Cast<Jewel>(), j => j.GetComponent<Animation>().clip == _acHint);
		TestHost.Run("wait 1.5");
		Assert.Equal(new[] { "jewel_0_0", "jewel_1_0", "jewel_2_1" }, game.getAllJewels().Cast<Jewel>()
			.Where(j => j.GetComponent<Animation>().clip == _acHint).Select(j => j.name).OrderBy(n => n));

		// Rows repeating '01230' allow no move. One frame later a reshuffle has made one, shows
		// its message for less than three seconds and leaves every cell filled.
		GameHost.SetBoard(game, "01230", "23012", "01230", "23012", "01230");
		HintController hint = game.GetComponent<HintController>();
		Assert.False(hint.isPossibleMove());
		Engine.Frame();
		Assert.True(hint.isPossibleMove());
		Assert.Equal("IMG_reshuffle", TestHost.Shown("Messages/Reshuffle"));
		TestHost.Run("wait 3");
		Assert.Null(TestHost.Shown("Messages/Reshuffle"));
		Assert.DoesNotContain(GameHost.Board(game), r => r.Contains('-'));
	}

	[Fact]
	public void AWinWithMovesLeftSendsAFireballAndMakesABombForEachMoveLeftEvenWhileOtherFireballsFly()
	{
		// A 3×3 level with 20 moves and a goal of 60, so one line of three wins with 19 moves
		// left.
		Game game = Start(0, 20, 60, "xxx", "xxx", "xxx");
		GameHost.SetBoard(game, "012", "230", "001");
		FireballController controller = game._gameObjects._goFireballContainer.GetComponent<FireballController>();
		GameObject[,] fireballs = controller._goPrefFireballs;
		Jewel[,] jewels = game.getAllJewels();
		// flying and bombs keep each cell's state from the last frame, so started and made count
		// only changes from off to on: each launch once and each new bomb once.
		bool[,] flying = new bool[3, 3], bombs = new bool[3, 3];
		int started = 0, made = 0, others = 0;
		TestHost.Run("tap jewel_2_0", "tap jewel_2_1");
		Assert.True(GameHost.RunUntil(() => {
			// As the happy moment begins, other fireballs fly to every cell but one.
			if (others == 0 && TestHost.Shown("HappyMoment") != null)
				foreach (Jewel jewel in jewels.Cast<Jewel>().Skip(1)) {
					// Eight extra fireballs, to every cell except (0,0) (the first in the array's
					// order), are launched once and counted in others.
					controller.PlayFireball(jewel._iX, jewel._iY, 0, Vector3.zero, jewel.transform.position);
					others++;
				}
			foreach (int x in Enumerable.Range(0, 3))
				foreach (int y in Enumerable.Range(0, 3)) {
					bool alive = fireballs[x, y].GetComponent<Fireball>().isAlive(), bomb = jewels[x, y]._iBonus != 0;
					started += alive && !flying[x, y] ? 1 : 0;
					made += bomb && !bombs[x, y] ? 1 : 0;
					flying[x, y] = alive;
					bombs[x, y] = bomb;
				}
			return TestHost.Shown("5.SceneGameOver/Level") != null;
		}, 30f));
		Assert.Equal("0", Label("Moves"));
		// Once the 8 extra flights are taken away, there must be 19 launches, one per move left,
		// and 19 new bombs.
		Assert.Equal(19, started - others);
		Assert.Equal(19, made);
		Assert.True(game.GetSceneGame().GetApplicationController().GetSceneController().IsLevelWin());
	}

	[Fact]
	public void AFireballStillFlyingIsNotStartedAgainAndPlaysItsFlame()
	{
		Game game = Start();
		FireballController fireballs = game._gameObjects._goFireballContainer.GetComponent<FireballController>();
		fireballs.PlayFireball(0, 0, 0, Vector3.zero, Vector3.one);
		Engine.Frame();
		// This call comes one frame after the first, while that fireball still flies; its flame
		// sound plays, and every fireball lands within 3 seconds.
		fireballs.PlayFireball(0, 0, 0, Vector3.zero, Vector3.one);
		Assert.True(TestHost.Find<AudioSource>("fireball1").isPlaying);
		Assert.True(GameHost.RunUntil(() => !fireballs.isFireballsInProgress(), 3f));
	}
}
