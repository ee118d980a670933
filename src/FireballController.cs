/*
 * Keeps a pool of one Fireball per board cell and turns their landings into changes on the Game.
 * Init must be called with the Game before any play call, because it sizes and fills both grids
 * from the level's column and row counts. PlayFireball and PlayFireBallHappyMoment start a cell's
 * fireball only while it is idle. When a fireball lands it calls back prepareToDestroy or
 * prepareToHappyMoment, and updateFireballsCount keeps the total that isFireballsInProgress reads.
 */
using UnityEngine;

public class FireballController : MonoBehaviour {

	public GameObject _goPrefFireball;
	/// <summary>
	/// Indexed [column, row], matching the board grid used by the Game.
	/// </summary>
	public GameObject[,] _goPrefFireballs;
		
	private Game _gameController;
		
	/// <summary>
	/// Raised by each fireball's Play and lowered when it lands.
	/// </summary>
	private int _iTotalPlayingFireball;
	
	private Fireball[,] _scrFireballs;
	
	private void Start(){

	}
	
	private void Update(){

	}
	
	public void Init(Game _game){

		_gameController = _game;

		_goPrefFireballs = new GameObject[_gameController.getLevelProp()._iTOTAL_COLS, _gameController.getLevelProp()._iTOTAL_ROWS];
			
		_scrFireballs = new Fireball[_gameController.getLevelProp()._iTOTAL_COLS, _gameController.getLevelProp()._iTOTAL_ROWS]; 
			
		createFireballs();
	}
	
	private void createFireballs(){
	
		// Numbering for object names starts from the configured default value and rises by one per
		// cell.
		int _iIdx = _gameController.getGameProp()._iDefIntVal;
			
		// Both loops start at the configured start value, so any cell index below it is left null
		// in both grids.
		for (int x = _gameController.getGameProp()._iStartValue; x < _gameController.getLevelProp()._iTOTAL_COLS; x ++) {

			for (int y = _gameController.getGameProp()._iStartValue; y < _gameController.getLevelProp()._iTOTAL_ROWS; y ++) {

				_goPrefFireballs[x, y] = (GameObject)GameObject.Instantiate(_goPrefFireball, Vector3.zero, transform.rotation);
					
				_goPrefFireballs[x, y].transform.parent = transform;
					
				_goPrefFireballs[x, y].name = "fireball" + _iIdx;
					
				// Only z changes, to -5; x and y stay as instantiated.
				_goPrefFireballs[x, y].transform.position = new Vector3(_goPrefFireballs[x, y].transform.position.x, _goPrefFireballs[x, y].transform.position.y, -5f);
					
				_scrFireballs[x, y] = _goPrefFireballs[x, y].GetComponent<Fireball>();
					
				// init deactivates each instance, so the whole pool starts hidden.
				_scrFireballs[x, y].init(this);
					
				_iIdx ++;
			}
		}
	}
	
	public void PlayFireball(int _iX, int _iY, int _iBonus, Vector3 _v3Start, Vector3 _v3End){

		// A fireball still flying to this cell is not started again.
		if (!_scrFireballs[_iX, _iY].isAlive()) {
			_scrFireballs[_iX, _iY].Play(_iX, _iY, _iBonus, _v3Start, _v3End);
		}
	}

	/// <summary>
	/// The flag passed to Play makes this fireball's landing go to prepareToHappyMoment instead of
	/// prepareToDestroy.
	/// </summary>
	public void PlayFireBallHappyMoment(int _iX, int _iY, int _iBonus, Vector3 _v3Start, Vector3 _v3End){

		if (!_scrFireballs[_iX, _iY].isAlive()) {
			_scrFireballs[_iX, _iY].Play(_iX, _iY, _iBonus, _v3Start, _v3End, true);
		}
	}

	public void prepareToDestroy(int _iX, int _iY, int _iBonus){
		// A nonzero bonus first turns the jewel into a bomb; the jewel is queued for destruction
		// either way.
		if (_iBonus != 0) {
			_gameController.getAllJewels()[_iX, _iY].setBombByBonus(_iBonus, false);
		}
			
		_gameController.addJewelToDestroy(_iX, _iY);
	}

	public void prepareToHappyMoment(int _iX, int _iY, int _iBonus){
		// With a zero bonus a happy-moment landing has no effect at all.
		if (_iBonus != 0) {
			_gameController.getAllJewels()[_iX, _iY].setBombByBonus(_iBonus, true);

			// Plays the downfall explosion with the happy-moment score; the last argument is true
			// for even columns, for example column 4 but not column 3.
			_gameController.getAllExplosions()[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.downfall, _gameController.getAllJewels()[_iX, _iY]._iType, true, _gameController.getScoreSystem()._iScoreHappyMmnt, (_iX % 2) == 0);
			// The same score shown by the explosion is also added to the scene's total.
			_gameController.GetSceneGame().incScore(_gameController.getScoreSystem()._iScoreHappyMmnt);

		}
	}
		
	public void updateFireballsCount(int _iValue){
		_iTotalPlayingFireball += _iValue;
	}
	
	public bool isFireballsInProgress(){
		// Tests for nonzero rather than positive, so an unbalanced count also reads as in
		// progress.
		return _iTotalPlayingFireball != 0;
	}
}
