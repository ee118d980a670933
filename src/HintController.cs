/*
 * Searches the board for a move that would make a match and keeps the jewels involved as a hint.
 * isPossibleMove scans every cell for three-of-a-kind patterns along rows, then columns, then
 * looks for two adjacent bomb jewels, then for any spectrum jewel, and stops at the first hit.
 * Each hit clears the shared list and refills it with the jewels found. getHintConmbination runs
 * the search and returns that list, which is empty when nothing was found. Init must run first,
 * since every scan reads the Game and configs it caches.
 */
using System.Collections;
using UnityEngine;

public class HintController : MonoBehaviour {

	private Jewel _jHint1, _jHint2, _jHint3;

	private Game _game;

	private GameConfig _confGame;
	private LevelConfig _confLevel;

	/// <summary>
	/// One list is reused, so every caller gets the same instance, and the next search clears and
	/// refills it.
	/// </summary>
	private ArrayList _alHintSequence = new ArrayList();
	
	public void Init(Game game){

		_game = game;
		
		_confGame = _game.getGameProp();
		_confLevel = _game.getLevelProp();

		reset();
	}

	private void reset(){

		_alHintSequence.Clear();
	}

	public ArrayList getHintConmbination(){

		// isPossibleMove already clears the list on failure, so the list returned here is empty
		// whenever no move exists.
		if (isPossibleMove()) {
			return _alHintSequence;
		} else {
			reset();
			return _alHintSequence;
		}
	}

	public bool isPossibleMove(){

		// Columns form the outer loop, so the hint found is the first match in column-then-row
		// order.
		for (int _iIdx = _confGame._iStartValue; _iIdx < _confLevel._iTOTAL_COLS; _iIdx ++) {

			for (int _iIdy = _confGame._iStartValue; _iIdy < _confLevel._iTOTAL_ROWS; _iIdy ++) {

				// For each cell, row patterns are tried before column patterns.
				if (checkAllRowCombinations(_iIdx, _iIdy))
					return true;

				if (checkAllColCombinations(_iIdx, _iIdy))
					return true;
			}
		}
		
		// Pair and single-jewel checks run only after no three-jewel pattern was found anywhere on
		// the board.
		if (isPossibleBombCombination())
			return true;

		if (isPoosibleSpectrumMove()) 
			return true;

		// Clearing here makes a failed search leave no stale hint behind.
		reset();
		return false;
	}

	/// <summary>
	/// Each test first asks the Game whether a neighbouring position is usable and then whether
	/// three given cells share a type. For example, with (x+1, y) usable it compares (x, y), (x+2,
	/// y) and (x+3, y). The first passing test wins and fills the hint list.
	/// </summary>
	private bool checkAllRowCombinations(int _iIdx, int _iIdy){
	
		if (_game.isPossibleHintGamePosition(_iIdx + 1, _iIdy)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 2, _iIdy, _iIdx + 3, _iIdy))
				return true;
		}
		if (_game.isPossibleHintGamePosition(_iIdx + 2, _iIdy)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy, _iIdx + 3, _iIdy))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx, _iIdy - 1)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy - 1, _iIdx + 2, _iIdy - 1))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx, _iIdy + 1)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy + 1, _iIdx + 2, _iIdy + 1))
				return true;
		} 
		// These two tests compare (x, y), (x+1, y) and then a cell one row above or below x+2,
		// gated on (x+2, y).
		if (_game.isPossibleHintGamePosition(_iIdx + 2, _iIdy)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy, _iIdx + 2, _iIdy - 1))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx + 2, _iIdy)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy, _iIdx + 2, _iIdy + 1))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx + 1, _iIdy)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy + 1, _iIdx + 2, _iIdy))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx + 1, _iIdy)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy - 1, _iIdx + 2, _iIdy))
				return true;
		} 
	
		return false;
	}
	
	/// <summary>
	/// The column counterpart of the row tests: three cells along or beside column x, each gated on
	/// one neighbouring position.
	/// </summary>
	private bool checkAllColCombinations(int _iIdx, int _iIdy){

		if (_game.isPossibleHintGamePosition(_iIdx, _iIdy + 1)) {

			if (checkTestedJewels (_iIdx, _iIdy, _iIdx, _iIdy + 2, _iIdx, _iIdy + 3))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx, _iIdy + 2)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx, _iIdy + 1, _iIdx, _iIdy + 3))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx - 1, _iIdy)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx - 1, _iIdy - 1, _iIdx - 1, _iIdy - 2))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx + 1, _iIdy)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy - 1, _iIdx + 1, _iIdy - 2))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx, _iIdy - 2)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx, _iIdy - 1, _iIdx + 1, _iIdy - 2))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx, _iIdy - 2)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx, _iIdy - 1, _iIdx - 1, _iIdy - 2))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx, _iIdy - 1)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx - 1, _iIdy - 1, _iIdx, _iIdy - 2))
				return true;
		} 
		if (_game.isPossibleHintGamePosition(_iIdx, _iIdy - 1)) {
			if (checkTestedJewels (_iIdx, _iIdy, _iIdx + 1, _iIdy - 1, _iIdx, _iIdy - 2))
				return true;
		} 
	
		return false;
	}

	/// <summary>
	/// Reports whether three cells hold jewels of the same type. Every coordinate is range-checked
	/// before any array read. All three cells must also pass isPossibleToDestroy with false.
	/// Equality is checked pairwise (first with second, second with third), which implies all three
	/// match. On success the list is replaced with the three jewels in argument order.
	/// </summary>
	private bool checkTestedJewels(int _iX_1, int _iY_1, int _iX_2, int _iY_2, int _iX_3, int _iY_3) {
	
		// per evitare eccezioni.....
		if (!_game.isPossiblePosX(_iX_1))
			return false;
		if (!_game.isPossiblePosX(_iX_2))
			return false;
		if (!_game.isPossiblePosX(_iX_3))
			return false;

		if (!_game.isPossiblePosY(_iY_1))
			return false;
		if (!_game.isPossiblePosY(_iY_2))
			return false;
		if (!_game.isPossiblePosY(_iY_3))
			return false;

		// per evitare eccezioni.....
		if (!_game.isPossibleToDestroy(_iX_1, _iY_1, false))
			return false;
		if (!_game.isPossibleToDestroy(_iX_2, _iY_2, false))
			return false;
		if (!_game.isPossibleToDestroy(_iX_3, _iY_3, false))
			return false;
	
		if (_game.getAllJewels()[_iX_1, _iY_1]._iType == _game.getAllJewels()[_iX_2, _iY_2]._iType) {
			if (_game.getAllJewels()[_iX_2, _iY_2]._iType == _game.getAllJewels()[_iX_3, _iY_3]._iType) {
				
				reset();

				_alHintSequence.Add(_game.getAllJewels()[_iX_1, _iY_1]);
				_alHintSequence.Add(_game.getAllJewels()[_iX_2, _iY_2]);
				_alHintSequence.Add(_game.getAllJewels()[_iX_3, _iY_3]);
			
				return true;
			} 
		} 
		return false;
	}
	
	private bool isPossibleBombCombination(){
	
		for (int _iIdx = _confGame._iStartValue; _iIdx < _confLevel._iTOTAL_COLS; _iIdx ++) {
			for (int _iIdy = _confGame._iStartValue; _iIdy < _confLevel._iTOTAL_ROWS; _iIdy ++) {	
				if (checkAllBombCombination(_iIdx, _iIdy))
					return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Tests the four orthogonal neighbours; each adjacent pair is met twice, once from each cell,
	/// and the first hit returns.
	/// </summary>
	private bool checkAllBombCombination(int _iX, int _iY){
	
		if (checkTestedJewelsBomb(_iX, _iY, _iX + 1, _iY)) 
			return true;
		if (checkTestedJewelsBomb(_iX, _iY, _iX - 1, _iY))
			return true;
		if (checkTestedJewelsBomb(_iX, _iY, _iX, _iY + 1))
			return true;
		if (checkTestedJewelsBomb(_iX, _iY, _iX, _iY - 1))
			return true;

		return false;
	}
	
	private bool checkTestedJewelsBomb(int _iX_1, int _iY_1, int _iX_2, int _iY_2){

		// per evitare eccezioni.....
		if (!_game.isPossiblePosX(_iX_1))
			return false;
		if (!_game.isPossiblePosX(_iX_2))
			return false;

		if (!_game.isPossiblePosY(_iY_1))
			return false;
		if (!_game.isPossiblePosY(_iY_2))
			return false;
	
		// per evitare eccezioni.....
		if (!_game.isPossibleToDestroy(_iX_1, _iY_1, false))
			return false;
		if (!_game.isPossibleToDestroy(_iX_2, _iY_2, false))
			return false;
	
		// Both jewels must carry a bomb bonus; type does not matter here.
		if (isJewelBomb(_game.getAllJewels()[_iX_1, _iY_1]._iBonus) && isJewelBomb(_game.getAllJewels() [_iX_2, _iY_2]._iBonus)) {
		
			reset();

			_alHintSequence.Add(_game.getAllJewels()[_iX_1, _iY_1]);
			_alHintSequence.Add(_game.getAllJewels()[_iX_2, _iY_2]);
				
			return true;
		}
		return false;
	}

	private bool isPoosibleSpectrumMove(){

		for (int _iIdx = _confGame._iStartValue; _iIdx < _confLevel._iTOTAL_COLS; _iIdx ++) {

			for (int _iIdy = _confGame._iStartValue; _iIdy < _confLevel._iTOTAL_ROWS; _iIdy ++) {

				if (checkTestedJewelSpectrum(_iIdx, _iIdy)) 
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Unlike the other checks, this one calls isPossibleToDestroy with true, and a single jewel is
	/// enough to be a hint.
	/// </summary>
	private bool checkTestedJewelSpectrum(int _iX, int _iY){

		if (!_game.isPossiblePosX(_iX))
			return false;

		if (!_game.isPossiblePosY(_iY))
			return false;

		// per evitare eccezioni.....
		if (!_game.isPossibleToDestroy(_iX, _iY, true))
			return false;

		if (isJewelSpectrum(_game.getAllJewels()[_iX, _iY]._iBonus)) {

			reset();

			_alHintSequence.Add(_game.getAllJewels()[_iX, _iY]);

			return true;

		} else

			return false;
	}
				
	/// <summary>
	/// Bonus values 1, 2 and 3 count as bombs. Because 3 is also a spectrum, two adjacent spectrum
	/// or bomb jewels are reported as a bomb pair, since that search runs first.
	/// </summary>
	private bool isJewelBomb(int _iBonus){
		if (_iBonus == 1) {
			return true;
		} else if (_iBonus == 2) {
			return true;
		} else if (_iBonus == 3) {
			return true;
		} else {
			return false;
		}
	}

	private bool isJewelSpectrum(int _iBonus){
		if (_iBonus == 3) {
			return true;
		} else {
			return false;
		}
	}
}
