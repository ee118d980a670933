using UnityEngine;

/// <summary>
/// The board: one jewel, explosion and fireball a cell.
/// </summary>
public class Game : MonoBehaviour {

	public GameObjects _gameObjects;
	public ScoreSystem _scoreSystem;

	private SceneGame _scrSceneGame;
	private LevelConfig _confLevel;
	private GameConfig _confGame;
	private Jewel[,] _scrJewels;
	private JewelExplosion[,] _scrExplosions;
	private int _iRunningExplosions;

	public LevelConfig getLevelProp(){
		return _confLevel;
	}

	public GameConfig getGameProp(){
		return _confGame;
	}

	public Jewel[,] getAllJewels(){
		return _scrJewels;
	}

	public JewelExplosion[,] getAllExplosions(){
		return _scrExplosions;
	}

	public ScoreSystem getScoreSystem(){
		return _scoreSystem;
	}

	public SceneGame GetSceneGame(){
		return _scrSceneGame;
	}

	public void addJewelToDestroy(int _iX, int _iY){
	}

	public void incAllBlockDestroy(){
	}

	public bool isPossiblePosX(int _iX){
		return _iX >= _confGame._iStartValue && _iX < _confLevel._iTOTAL_COLS;
	}

	public bool isPossiblePosY(int _iY){
		return _iY >= _confGame._iStartValue && _iY < _confLevel._iTOTAL_ROWS;
	}

	public bool isPossibleHintGamePosition(int _iX, int _iY){
		return isPossiblePosX(_iX) && isPossiblePosY(_iY);
	}

	public bool isPossibleToDestroy(int _iX, int _iY, bool _bSpectrum){
		return false;
	}

	public void AddRunningExplosion(){
		_iRunningExplosions++;
	}

	public void RemoveRunningExplosion(){
		_iRunningExplosions--;
	}
}
