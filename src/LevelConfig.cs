using UnityEngine;

/// <summary>
/// One level, read from its file: the mode, the board's size, the jewel colours, moves or seconds,
/// the goal, the three star scores and one entry a cell in each array, rows from the top down and
/// each row from the left.
/// </summary>
[System.Serializable]
public class LevelConfig {

	public eGameMode _eGameMode;
	public int _iTOTAL_COLS;
	public int _iTOTAL_ROWS;
	public int _iJewelColors;
	public int _iMoves;
	public int _iSeconds;
	public int _iGoal;
	public int _iStarScore1;
	public int _iStarScore2;
	public int _iStarScore3;

	/// <summary>
	/// -1 no cell, 0 plain, 1 to 3 a block with that many hits, 4 a whirlpool.
	/// </summary>
	public int[] _iGameWorld;
	/// <summary>
	/// 0 plain, 1 around bomb, 2 cross bomb, 3 spectrum, 4 downfall item.
	/// </summary>
	public int[] _iGameJewelBonus;
	public int[] _iGameJewelExtra;

	/// <summary>
	/// Cell positions [column, row], column 0 on the left and row 0 at the bottom.
	/// </summary>
	public Vector3[,] _v3AllGameObjectPosition;

	/// <summary>
	/// A board wider or higher than this many cells is scaled down to fit.
	/// </summary>
	private const float _fFIT_CELLS = 8f;

	/// <summary>
	/// One unit a cell, the board centred on zero.
	/// </summary>
	public void InitAllPositionsForQuickView(int _iCols, int _iRows, GameConfig _confGame){
		_v3AllGameObjectPosition = new Vector3[_iCols, _iRows];
		for (int x = _confGame._iStartValue; x < _iCols; x++) {
			for (int y = _confGame._iStartValue; y < _iRows; y++) {
				_v3AllGameObjectPosition[x, y] = new Vector3(x - (_iCols - 1) / 2f, y - (_iRows - 1) / 2f, 0f);
			}
		}
	}

	public Vector3 getScaledVector(){
		return Vector3.one * (_fFIT_CELLS / Mathf.Max(_fFIT_CELLS, Mathf.Max(_iTOTAL_COLS, _iTOTAL_ROWS)));
	}
}
