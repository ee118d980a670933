using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board: one tile (with its block), jewel, explosion and fireball a cell, holes left empty,
/// and the whirlpools and downfall arrows. It takes the jewels' taps, swaps, clears lines, sets off
/// bombs, lets jewels fall and new ones come in from the top, and tells the scene when it is at
/// rest. Its progress is kept in Update, since pausing switches the scene off and ends coroutines.
/// </summary>
public class Game : MonoBehaviour {

	#region PUBLIC VARIABLES

		public GameObjects _gameObjects;
		public ScoreSystem _scoreSystem;

	#endregion

	#region PRIVATE VARIABLES

		private const float _fHINT_DELAY = 5f;
		private const float _fRESHUFFLE_MESSAGE_TIME = 1.5f;
		private const float _fHAPPY_FIREBALL_DELAY = 0.2f;

		private SceneGame _scrSceneGame;
		private LevelConfig _confLevel;
		private GameConfig _confGame;
		private FireballController _scrFireballs;
		private HintController _scrHint;

		private int[,] _iWorld;
		private Jewel[,] _scrJewels;
		private JewelExplosion[,] _scrExplosions;
		private Block[,] _scrBlocks;
		private EscapeGenerator[,] _scrEscapes;

		private List<Jewel> _alToDestroy = new List<Jewel>();
		private Jewel _jSelected, _jSwap1, _jSwap2;
		private int _iRunningExplosions;
		/// <summary>
		/// The colour that a spectrum going off sends its fireballs to; -1 picks one on the board.
		/// </summary>
		private int _iSpectrumColor = -1;
		private bool _bSwapped, _bCleared, _bFallen, _bHappyMoment, _bEnded;
		private int _iHappyFireballs;
		private float _fIdleTime, _fHappyTime, _fReshuffleTime;

	#endregion

	#region APP METHODS

		void Update () {
			if (_scrJewels == null) {
				return;
			}
			updateMessage();
			updateHappyMoment();
			while (_alToDestroy.Count > 0) {
				Jewel _jewel = _alToDestroy[0];
				_alToDestroy.RemoveAt(0);
				destroyJewel(_jewel, true);
			}
			if (isBusy()) {
				return;
			}
			if (_bSwapped) {
				_bSwapped = false;
				endSwap();
			} else if (_bCleared) {
				_bCleared = false;
				resetEscapes();
				fall();
			} else if (_bFallen) {
				_bFallen = false;
				if (!clearLines(null) && !letItemsOut()) {
					updateRest();
				}
			} else {
				updateRest();
			}
		}

	#endregion

	#region BOARD

		/// <summary>
		/// Builds the board of the level: cells from the level's arrays, which run from the top row
		/// down; random colours with no line of three.
		/// </summary>
		public void StartGame(SceneGame _scene, LevelConfig _level) {
			_scrSceneGame = _scene;
			_confLevel = _level;
			_confGame = _scene.GetApplicationController().GetConfigGame();
			int _iCols = _level._iTOTAL_COLS, _iRows = _level._iTOTAL_ROWS;
			_level.InitAllPositionsForQuickView(_iCols, _iRows, _confGame);
			_gameObjects._goGameBoard.transform.localScale = _level.getScaledVector();

			_iWorld = new int[_iCols, _iRows];
			_scrJewels = new Jewel[_iCols, _iRows];
			_scrExplosions = new JewelExplosion[_iCols, _iRows];
			_scrBlocks = new Block[_iCols, _iRows];
			_scrEscapes = new EscapeGenerator[_iCols, _iRows];
			_alToDestroy.Clear();
			_jSelected = null;
			_iRunningExplosions = 0;
			_iSpectrumColor = -1;
			_bSwapped = _bCleared = _bFallen = _bHappyMoment = _bEnded = false;
			_fIdleTime = 0f;

			for (int x = _confGame._iStartValue; x < _iCols; x++) {
				for (int y = _confGame._iStartValue; y < _iRows; y++) {
					_iWorld[x, y] = _level._iGameWorld[getIndex(x, y)];
					if (_iWorld[x, y] < 0) {
						continue;
					}
					Vector3 _v3Pos = _level._v3AllGameObjectPosition[x, y];
					_scrBlocks[x, y] = create(_gameObjects._goPrefTileObj, _gameObjects._goTileObjContainer, "tile_" + x + "_" + y, _v3Pos).GetComponentInChildren<Block>();
					_scrBlocks[x, y].createBlock(this);
					if (_iWorld[x, y] >= 1 && _iWorld[x, y] <= 3) {
						_scrBlocks[x, y].activeBlock(x, y, _iWorld[x, y]);
					} else if (_iWorld[x, y] == 4) {
						_scrEscapes[x, y] = create(_gameObjects._goPrefEscapeGenerator, _gameObjects._goUniversalContainer, "whirlpool_" + x + "_" + y, _v3Pos).GetComponent<EscapeGenerator>();
						_scrEscapes[x, y].activateEscapeGenerator(x, y);
					}
					_scrJewels[x, y] = create(_gameObjects._goPrefGameObj, _gameObjects._goGameObjContainer, "jewel_" + x + "_" + y, _v3Pos).GetComponent<Jewel>();
					_scrJewels[x, y].init(this, x, y, _v3Pos);
					_scrExplosions[x, y] = create(_gameObjects._goPrefGameExplosion, _gameObjects._goGameObjExplosionContainer, "explosion_" + x + "_" + y, _v3Pos).GetComponent<JewelExplosion>();
					_scrExplosions[x, y].Init(this, _confGame);
				}
			}
			for (int y = _confGame._iStartValue; y < _iRows; y++) {
				for (int x = _confGame._iStartValue; x < _iCols; x++) {
					if (_scrJewels[x, y] != null) {
						_scrJewels[x, y].setJewel(getColorWithoutLine(x, y), _level._iGameJewelBonus[getIndex(x, y)]);
					}
				}
			}
			if (_level._eGameMode == eGameMode._eGameModeDownfall) {
				createDownfallArrows();
			}

			_scrFireballs = _gameObjects._goFireballContainer.GetComponent<FireballController>();
			_scrFireballs.Init(this);
			_scrHint = GetComponent<HintController>();
			_scrHint.Init(this);
			if (!_scrHint.isPossibleMove()) {
				reshuffle();
			}
		}

		/// <summary>
		/// Clears the board: every object it made, and the fireballs still counted as flying.
		/// </summary>
		public void FreeMemory() {
			if (_scrJewels == null) {
				return;
			}
			_scrJewels = null;
			foreach (GameObject _goContainer in new GameObject[] {_gameObjects._goTileObjContainer, _gameObjects._goGameObjContainer,
					_gameObjects._goGameObjExplosionContainer, _gameObjects._goUniversalContainer, _gameObjects._goFireballContainer}) {
				while (_goContainer.transform.childCount > 0) {
					Destroy(_goContainer.transform.GetChild(0).gameObject);
				}
			}
			while (_scrFireballs.isFireballsInProgress()) {
				_scrFireballs.updateFireballsCount(-1);
			}
			_gameObjects._goReshuffleContainer.SetActive(false);
		}

		private GameObject create(GameObject _goPrefab, GameObject _goParent, string _sName, Vector3 _v3Pos) {
			GameObject _goNew = (GameObject)Instantiate(_goPrefab, Vector3.zero, Quaternion.identity);
			_goNew.name = _sName;
			_goNew.transform.parent = _goParent.transform;
			_goNew.transform.localPosition = _v3Pos;
			_goNew.transform.localScale = Vector3.one;
			return _goNew;
		}

		/// <summary>
		/// The arrays' index of a cell: rows from the top down, each row from the left.
		/// </summary>
		private int getIndex(int _iX, int _iY) {
			return (_confLevel._iTOTAL_ROWS - 1 - _iY) * _confLevel._iTOTAL_COLS + _iX;
		}

		private void createDownfallArrows() {
			for (int x = _confGame._iStartValue; x < _confLevel._iTOTAL_COLS; x++) {
				int _iLowest = getLowestCell(x);
				if (_iLowest >= 0) {
					create(_gameObjects._goPrefDownfallArrow, _gameObjects._goUniversalContainer, "arrow_" + x, _confLevel._v3AllGameObjectPosition[x, _iLowest] + new Vector3(0f, -0.75f, 0f));
				}
			}
		}

		private int getLowestCell(int _iX) {
			for (int y = _confGame._iStartValue; y < _confLevel._iTOTAL_ROWS; y++) {
				if (_iWorld[_iX, y] >= 0) {
					return y;
				}
			}
			return -1;
		}

		private int getColorWithoutLine(int _iX, int _iY) {
			int _iColor;
			do {
				_iColor = Random.Range(0, _confLevel._iJewelColors);
			} while ((getColor(_iX - 1, _iY) == _iColor && getColor(_iX - 2, _iY) == _iColor)
				|| (getColor(_iX, _iY - 1) == _iColor && getColor(_iX, _iY - 2) == _iColor));
			return _iColor;
		}

		/// <summary>
		/// The colour that makes lines: plain jewels and bombs 1 and 2 have one; -1 for the others,
		/// empty cells and holes.
		/// </summary>
		private int getColor(int _iX, int _iY) {
			if (!isPossibleHintGamePosition(_iX, _iY)) {
				return -1;
			}
			Jewel _jewel = _scrJewels[_iX, _iY];
			return _jewel._bEmpty || _jewel._iBonus > 2 ? -1 : _jewel._iType;
		}

		private bool isBusy() {
			if (_alToDestroy.Count > 0 || _iRunningExplosions > 0 || _scrFireballs.isFireballsInProgress()) {
				return true;
			}
			foreach (Jewel _jewel in _scrJewels) {
				if (_jewel != null && _jewel.isMoving()) {
					return true;
				}
			}
			return false;
		}

	#endregion

	#region MOVES

		/// <summary>
		/// A tap selects a jewel; a tap on its neighbour swaps them, any other selects that one.
		/// Taps count only while the board is at rest and play is on.
		/// </summary>
		public void onJewelTap(Jewel _jewel) {
			if (_jewel._bEmpty || _bEnded || _bHappyMoment || !_scrSceneGame.isStarted() || isBusy() || _bSwapped || _bCleared || _bFallen) {
				return;
			}
			_fIdleTime = 0f;
			if (_jSelected != null && Mathf.Abs(_jSelected._iX - _jewel._iX) + Mathf.Abs(_jSelected._iY - _jewel._iY) == 1) {
				_jSelected.select(false);
				_jSwap1 = _jSelected;
				_jSwap2 = _jewel;
				_jSelected = null;
				exchange(_jSwap1, _jSwap2);
				_scrSceneGame.PlaySound(_scrSceneGame._sounds._acSwap);
				_bSwapped = true;
				return;
			}
			if (_jSelected != null) {
				_jSelected.select(false);
			}
			_jSelected = _jewel;
			_jSelected.select(true);
		}

		private void exchange(Jewel _j1, Jewel _j2) {
			int _iType = _j1._iType, _iBonus = _j1._iBonus;
			_j1.setJewel(_j2._iType, _j2._iBonus);
			_j2.setJewel(_iType, _iBonus);
			_j1.moveFrom(_j2.getCellPosition(), false);
			_j2.moveFrom(_j1.getCellPosition(), false);
		}

		/// <summary>
		/// A swap stands if it makes a line, or a spectrum or two bombs take part, and costs a move;
		/// otherwise the two swap back.
		/// </summary>
		private void endSwap() {
			if (swapBombs(_jSwap1, _jSwap2) || clearLines(new Jewel[] {_jSwap1, _jSwap2})) {
				_scrSceneGame.decMoves();
				return;
			}
			exchange(_jSwap1, _jSwap2);
			_scrSceneGame.PlaySound(_scrSceneGame._sounds._acSwapBack);
		}

		private bool swapBombs(Jewel _j1, Jewel _j2) {
			if (_j1._iBonus == 3 && _j2._iBonus == 3) {
				destroyJewel(_j1, false);
				destroyJewel(_j2, false);
				foreach (Jewel _jewel in _scrJewels) {
					if (_jewel != null) {
						_alToDestroy.Add(_jewel);
					}
				}
				return true;
			}
			if (_j1._iBonus == 3 || _j2._iBonus == 3) {
				Jewel _jSpectrum = _j1._iBonus == 3 ? _j1 : _j2;
				Jewel _jOther = _j1._iBonus == 3 ? _j2 : _j1;
				if (_jOther._iBonus == 1 || _jOther._iBonus == 2) {
					fireAtColor(_jSpectrum, _jOther._iType, _jOther._iBonus);
					destroyJewel(_jSpectrum, false);
				} else {
					_iSpectrumColor = _jOther._iBonus == 0 ? _jOther._iType : -1;
					_alToDestroy.Add(_jSpectrum);
				}
				return true;
			}
			if (_j1._iBonus >= 1 && _j1._iBonus <= 2 && _j2._iBonus >= 1 && _j2._iBonus <= 2) {
				_alToDestroy.Add(_j1);
				_alToDestroy.Add(_j2);
				return true;
			}
			return false;
		}

	#endregion

	#region CLEARING

		/// <summary>
		/// Lines of 3 or more of one colour, in rows and in columns.
		/// </summary>
		private List<List<Jewel>> findLines() {
			List<List<Jewel>> _alLines = new List<List<Jewel>>();
			for (int y = _confGame._iStartValue; y < _confLevel._iTOTAL_ROWS; y++) {
				findLines(_alLines, 0, y, 1, 0);
			}
			for (int x = _confGame._iStartValue; x < _confLevel._iTOTAL_COLS; x++) {
				findLines(_alLines, x, 0, 0, 1);
			}
			return _alLines;
		}

		private void findLines(List<List<Jewel>> _alLines, int _iX, int _iY, int _iDx, int _iDy) {
			List<Jewel> _alRun = new List<Jewel>();
			for (; isPossiblePosX(_iX) && isPossiblePosY(_iY); _iX += _iDx, _iY += _iDy) {
				int _iColor = getColor(_iX, _iY);
				if (_iColor >= 0 && _alRun.Count > 0 && getColor(_alRun[0]._iX, _alRun[0]._iY) == _iColor) {
					_alRun.Add(_scrJewels[_iX, _iY]);
					continue;
				}
				if (_alRun.Count >= 3) {
					_alLines.Add(_alRun);
				}
				_alRun = new List<Jewel>();
				if (_iColor >= 0) {
					_alRun.Add(_scrJewels[_iX, _iY]);
				}
			}
			if (_alRun.Count >= 3) {
				_alLines.Add(_alRun);
			}
		}

		/// <summary>
		/// Destroys every jewel in a line, but for the new bombs: 5 in a line make a spectrum, a row
		/// and a column that cross an around bomb, 4 in a line a cross bomb. A bomb stays in the cell
		/// of the move, else where the lines cross, else in the middle of the line.
		/// </summary>
		private bool clearLines(Jewel[] _jMoved) {
			List<List<Jewel>> _alLines = findLines();
			if (_alLines.Count == 0) {
				return false;
			}
			List<List<Jewel>> _alGroups = new List<List<Jewel>>();
			List<int> _alLongest = new List<int>();
			List<Jewel> _alCrossing = new List<Jewel>();
			foreach (List<Jewel> _alLine in _alLines) {
				int _iGroup = _alGroups.FindIndex(g => g.Exists(j => _alLine.Contains(j)));
				if (_iGroup < 0) {
					_alGroups.Add(new List<Jewel>(_alLine));
					_alLongest.Add(_alLine.Count);
					_alCrossing.Add(null);
					continue;
				}
				_alCrossing[_iGroup] = _alGroups[_iGroup].Find(j => _alLine.Contains(j));
				_alGroups[_iGroup].AddRange(_alLine.FindAll(j => !_alGroups[_iGroup].Contains(j)));
				_alLongest[_iGroup] = Mathf.Max(_alLongest[_iGroup], _alLine.Count);
			}
			for (int i = 0; i < _alGroups.Count; i++) {
				int _iBonus = _alLongest[i] >= 5 ? 3 : _alCrossing[i] != null ? 1 : _alLongest[i] == 4 ? 2 : 0;
				Jewel _jBomb = _iBonus == 0 ? null : getBombCell(_alGroups[i], _jMoved, _alCrossing[i]);
				foreach (Jewel _jewel in _alGroups[i]) {
					if (_jewel != _jBomb) {
						_alToDestroy.Add(_jewel);
					}
				}
				if (_jBomb != null) {
					_jBomb.setBombByBonus(_iBonus, false);
				}
			}
			return true;
		}

		private Jewel getBombCell(List<Jewel> _alGroup, Jewel[] _jMoved, Jewel _jCrossing) {
			List<Jewel> _alPlain = _alGroup.FindAll(j => j._iBonus == 0);
			if (_jMoved != null) {
				foreach (Jewel _jewel in _jMoved) {
					if (_alPlain.Contains(_jewel)) {
						return _jewel;
					}
				}
			}
			if (_alPlain.Contains(_jCrossing)) {
				return _jCrossing;
			}
			return _alPlain.Count > 0 ? _alPlain[_alPlain.Count / 2] : null;
		}

		public void addJewelToDestroy(int _iX, int _iY) {
			if (isPossibleHintGamePosition(_iX, _iY)) {
				_alToDestroy.Add(_scrJewels[_iX, _iY]);
			}
		}

		/// <summary>
		/// Plays the cell's explosion with its points, hits the block under it, catches an escaper
		/// once a whirlpool in a clearing, and sets off the bonus. Downfall items are not destroyed.
		/// </summary>
		private void destroyJewel(Jewel _jewel, bool _bSetOff) {
			if (_jewel._bEmpty || _jewel._iBonus == 4) {
				return;
			}
			int _iX = _jewel._iX, _iY = _jewel._iY;
			int _iScore = _scoreSystem._iScoreJewel;
			JewelExplosion.ExplosionType _eType = JewelExplosion.ExplosionType.classic;
			EscapeGenerator _scrEscape = _scrEscapes[_iX, _iY];
			if (_scrEscape != null && !_scrEscape.isTested()) {
				_scrEscape.setTested();
				_iScore += _scoreSystem._iScoreEscape;
				_eType = JewelExplosion.ExplosionType.escaper;
				_scrSceneGame.incEscapes();
			}
			if (_bSetOff && _jewel._iBonus == 1) {
				_eType = JewelExplosion.ExplosionType.around;
			} else if (_bSetOff && _jewel._iBonus == 2) {
				_eType = JewelExplosion.ExplosionType.cross;
			} else if (_bSetOff && _jewel._iBonus == 3) {
				_eType = JewelExplosion.ExplosionType.spectrum;
			}
			_scrExplosions[_iX, _iY].playExplosion(_eType, _jewel._iType, true, _iScore);
			_scrSceneGame.incScore(_iScore);
			_scrBlocks[_iX, _iY].destroyBlock();
			_jewel.hide(true);
			_bCleared = true;
			if (!_bSetOff || _jewel._iBonus == 0) {
				return;
			}
			_scrSceneGame.GetApplicationController().ShakeCamera();
			if (_jewel._iBonus == 1) {
				_scrSceneGame.PlaySound(_scrSceneGame._sounds._acBombClassic);
				for (int x = _iX - 1; x <= _iX + 1; x++) {
					for (int y = _iY - 1; y <= _iY + 1; y++) {
						addJewelToDestroy(x, y);
					}
				}
			} else if (_jewel._iBonus == 2) {
				_scrSceneGame.PlaySound(_scrSceneGame._sounds._acBombCross);
				for (int i = _confGame._iStartValue; i < Mathf.Max(_confLevel._iTOTAL_COLS, _confLevel._iTOTAL_ROWS); i++) {
					addJewelToDestroy(i, _iY);
					addJewelToDestroy(_iX, i);
				}
			} else {
				_scrSceneGame.PlaySound(_scrSceneGame._sounds._acBombSpectrum);
				fireAtColor(_jewel, _iSpectrumColor >= 0 ? _iSpectrumColor : getRandomColor(), 0);
				_iSpectrumColor = -1;
			}
		}

		/// <summary>
		/// A fireball from the spectrum to every jewel of the colour; each is destroyed where it
		/// lands, as the bomb it carries when _iBonus is not 0.
		/// </summary>
		private void fireAtColor(Jewel _jSpectrum, int _iColor, int _iBonus) {
			_scrSceneGame.PlaySound(_scrSceneGame._sounds._acBombSpectrumFireball);
			foreach (Jewel _jewel in _scrJewels) {
				if (_jewel != null && getColor(_jewel._iX, _jewel._iY) == _iColor) {
					_scrFireballs.PlayFireball(_jewel._iX, _jewel._iY, _iBonus, _jSpectrum.transform.position, _jewel.transform.position);
				}
			}
		}

		private int getRandomColor() {
			List<int> _alColors = new List<int>();
			foreach (Jewel _jewel in _scrJewels) {
				if (_jewel != null && getColor(_jewel._iX, _jewel._iY) >= 0) {
					_alColors.Add(_jewel._iType);
				}
			}
			return _alColors.Count > 0 ? _alColors[Random.Range(0, _alColors.Count)] : -1;
		}

		private void resetEscapes() {
			foreach (EscapeGenerator _scrEscape in _scrEscapes) {
				if (_scrEscape != null) {
					_scrEscape.resetTested();
				}
			}
		}

		/// <summary>
		/// Jewels fall down their column into the empty cells, over holes, and new ones come in
		/// from above the top.
		/// </summary>
		private void fall() {
			for (int x = _confGame._iStartValue; x < _confLevel._iTOTAL_COLS; x++) {
				List<Jewel> _alColumn = new List<Jewel>();
				for (int y = _confGame._iStartValue; y < _confLevel._iTOTAL_ROWS; y++) {
					if (_scrJewels[x, y] != null) {
						_alColumn.Add(_scrJewels[x, y]);
					}
				}
				int _iFilled = 0;
				foreach (Jewel _jewel in _alColumn) {
					if (_jewel._bEmpty) {
						continue;
					}
					Jewel _jTarget = _alColumn[_iFilled++];
					if (_jTarget != _jewel) {
						_jTarget.setJewel(_jewel._iType, _jewel._iBonus);
						_jTarget.moveFrom(_jewel.getCellPosition(), true);
						_jewel.hide(false);
					}
				}
				for (int i = _iFilled; i < _alColumn.Count; i++) {
					_alColumn[i].setJewel(Random.Range(0, _confLevel._iJewelColors), 0);
					_alColumn[i].moveFrom(_confLevel._v3AllGameObjectPosition[x, _confLevel._iTOTAL_ROWS - 1] + new Vector3(0f, i - _iFilled + 1f, 0f), true);
					_alColumn[i].playCreate();
				}
			}
			_bFallen = true;
		}

		/// <summary>
		/// A downfall item at rest in the lowest cell of its column leaves the board.
		/// </summary>
		private bool letItemsOut() {
			bool _bOut = false;
			for (int x = _confGame._iStartValue; x < _confLevel._iTOTAL_COLS; x++) {
				int _iY = getLowestCell(x);
				if (_iY < 0 || _scrJewels[x, _iY]._bEmpty || _scrJewels[x, _iY]._iBonus != 4) {
					continue;
				}
				_scrExplosions[x, _iY].playExplosion(JewelExplosion.ExplosionType.downfall, Jewel._iNO_COLOR, true, _scoreSystem._iScoreDownFall);
				_scrSceneGame.incScore(_scoreSystem._iScoreDownFall);
				_scrSceneGame.incDownfalls();
				_scrJewels[x, _iY].hide(true);
				_bCleared = _bOut = true;
			}
			return _bOut;
		}

	#endregion

	#region REST

		/// <summary>
		/// At rest: the end when the goal is met (the happy moment first, with moves left) or the
		/// moves or seconds are gone; else the reshuffle when no move is left, and the hint after
		/// idle seconds.
		/// </summary>
		private void updateRest() {
			if (_bEnded || !_scrSceneGame.isStarted()) {
				return;
			}
			if (_bHappyMoment) {
				if (_iHappyFireballs == 0) {
					endGame(true);
				}
				return;
			}
			if (_scrSceneGame.isGoalReached()) {
				_iHappyFireballs = _scrSceneGame.GetMovesLeft();
				if (_iHappyFireballs == 0) {
					endGame(true);
					return;
				}
				if (_jSelected != null) {
					_jSelected.select(false);
					_jSelected = null;
				}
				_bHappyMoment = true;
				_fHappyTime = 0f;
				_scrSceneGame.ShowHappyMoment();
				return;
			}
			if (_scrSceneGame.isOutOfMoves()) {
				endGame(false);
				return;
			}
			if (!_scrHint.isPossibleMove()) {
				reshuffle();
			}
			_fIdleTime += Time.deltaTime;
			if (_fIdleTime >= _fHINT_DELAY) {
				_fIdleTime = 0f;
				foreach (Jewel _jewel in _scrHint.getHintConmbination()) {
					_jewel.playHint();
				}
			}
		}

		private void endGame(bool _bWin) {
			_bEnded = true;
			_scrSceneGame.EndGame(_bWin);
		}

		/// <summary>
		/// One fireball a move left, each to a plain jewel that no fireball flies to, which turns
		/// into bomb 1 or 2 and goes off.
		/// </summary>
		private void updateHappyMoment() {
			if (!_bHappyMoment || _iHappyFireballs == 0) {
				return;
			}
			_fHappyTime -= Time.deltaTime;
			if (_fHappyTime > 0f) {
				return;
			}
			List<Jewel> _alPlain = new List<Jewel>();
			foreach (Jewel _jewel in _scrJewels) {
				if (_jewel != null && !_jewel._bEmpty && _jewel._iBonus == 0
					&& !_scrFireballs._goPrefFireballs[_jewel._iX, _jewel._iY].GetComponent<Fireball>().isAlive()) {
					_alPlain.Add(_jewel);
				}
			}
			// With no plain jewel free, it waits for the board to fall and refill.
			if (_alPlain.Count == 0) {
				return;
			}
			_fHappyTime = _fHAPPY_FIREBALL_DELAY;
			_iHappyFireballs--;
			_scrSceneGame.decMoves();
			Jewel _jTarget = _alPlain[Random.Range(0, _alPlain.Count)];
			_scrFireballs.PlayFireBallHappyMoment(_jTarget._iX, _jTarget._iY, Random.Range(1, 3), _gameObjects._goGameBoard.transform.position + new Vector3(0f, 6f, -5f), _jTarget.transform.position);
		}

		/// <summary>
		/// Shuffles the colours until a move exists and no line stands, and shows the message.
		/// </summary>
		private void reshuffle() {
			List<Jewel> _alColored = new List<Jewel>();
			foreach (Jewel _jewel in _scrJewels) {
				if (_jewel != null && getColor(_jewel._iX, _jewel._iY) >= 0) {
					_alColored.Add(_jewel);
				}
			}
			// After a hundred tries the colours themselves are drawn anew, in case they cannot give a move.
			int _iTry = 0;
			do {
				for (int i = _alColored.Count - 1; i > 0; i--) {
					int _iOther = Random.Range(0, i + 1);
					int _iColor = _alColored[i]._iType;
					_alColored[i].setJewel(_alColored[_iOther]._iType, _alColored[i]._iBonus);
					_alColored[_iOther].setJewel(_iColor, _alColored[_iOther]._iBonus);
				}
				if (++_iTry > 100) {
					foreach (Jewel _jewel in _alColored) {
						_jewel.setJewel(Random.Range(0, _confLevel._iJewelColors), _jewel._iBonus);
					}
				}
			} while ((findLines().Count > 0 || !_scrHint.isPossibleMove()) && _iTry < 1000);
			_gameObjects._goReshuffleContainer.SetActive(true);
			_fReshuffleTime = _fRESHUFFLE_MESSAGE_TIME;
		}

		private void updateMessage() {
			if (_fReshuffleTime > 0f) {
				_fReshuffleTime -= Time.deltaTime;
				_gameObjects._goReshuffleContainer.SetActive(_fReshuffleTime > 0f);
			}
		}

	#endregion

	#region CALLED BY THE PARTS

		public LevelConfig getLevelProp() {
			return _confLevel;
		}

		public GameConfig getGameProp() {
			return _confGame;
		}

		public Jewel[,] getAllJewels() {
			return _scrJewels;
		}

		public JewelExplosion[,] getAllExplosions() {
			return _scrExplosions;
		}

		public ScoreSystem getScoreSystem() {
			return _scoreSystem;
		}

		public SceneGame GetSceneGame() {
			return _scrSceneGame;
		}

		/// <summary>
		/// A used-up block: its points and one toward the blocks goal.
		/// </summary>
		public void incAllBlockDestroy() {
			_scrSceneGame.incScore(_scoreSystem._iScoreBlock);
			_scrSceneGame.incBlocks();
		}

		public bool isPossiblePosX(int _iX) {
			return _iX >= _confGame._iStartValue && _iX < _confLevel._iTOTAL_COLS;
		}

		public bool isPossiblePosY(int _iY) {
			return _iY >= _confGame._iStartValue && _iY < _confLevel._iTOTAL_ROWS;
		}

		/// <summary>
		/// A cell of the board, not a hole.
		/// </summary>
		public bool isPossibleHintGamePosition(int _iX, int _iY) {
			return isPossiblePosX(_iX) && isPossiblePosY(_iY) && _scrJewels[_iX, _iY] != null;
		}

		/// <summary>
		/// A jewel that a move can clear: not empty, not a downfall item, and a spectrum only when
		/// _bSpectrum is set.
		/// </summary>
		public bool isPossibleToDestroy(int _iX, int _iY, bool _bSpectrum) {
			if (!isPossibleHintGamePosition(_iX, _iY)) {
				return false;
			}
			Jewel _jewel = _scrJewels[_iX, _iY];
			return !_jewel._bEmpty && _jewel._iBonus != 4 && (_bSpectrum || _jewel._iBonus != 3);
		}

		public void AddRunningExplosion() {
			_iRunningExplosions++;
		}

		public void RemoveRunningExplosion() {
			_iRunningExplosions--;
		}

	#endregion

}
