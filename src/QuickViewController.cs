/*
 * Builds a fixed 10x10 pool of preview tiles once and reuses it for each level. Init reads the
 * configs from the scene's application controller, sizes the arrays, computes positions and
 * instantiates every tile. Show hides the tiles used by the previous size, switches to the level's
 * column and row counts, then positions and decorates the cells that level uses. Init must run
 * before Show, because Show needs _configGame and the tile arrays.
 */
using UnityEngine;

public class QuickViewController : MonoBehaviour {

	#region DEFINES

		/// <summary>
		/// The pool size; Show assumes no level has more columns or rows than this.
		/// </summary>
		private const int _iMAX_COLS = 10, _iMAX_ROWS = 10;

	#endregion

	#region PUBLIC VARS

		public ViewComponents _components;

		[Header("Controller vars")]
		public float _fDefOffset;

	#endregion

	#region PRIVATE VARS

		private AppConfig _configApp;
		private LevelConfig _configLevel;
		private GameConfig _configGame;

		#region OBJ VARIABLES

			private SceneLevel _scrView;
			private int _iActualCols, _iActualRows;

			private GameObject[,] _goGameTiles;
			private QuickViewTile[,] _scrQuickViewTiles;

		#endregion

	#endregion

	#region METHODS

		public void Init(SceneLevel _sceneLevel) {

			_scrView = _sceneLevel;

			_configGame = _scrView.GetApplicationController().GetConfigGame();
			_configLevel = _scrView.GetApplicationController().GetConfigLevel();
			_configApp = _scrView.GetApplicationController().GetConfigApp();

			initVars();
			// Positions are computed before createTile, which reads them.
			_configLevel.InitAllPositionsForQuickView(_iActualCols, _iActualRows, _configGame);
			createDefaultView();
		}

		private void initVars() {
			_iActualCols = _iMAX_COLS;
			_iActualRows = _iMAX_ROWS;

			_goGameTiles 			= new GameObject[_iActualCols, _iActualRows];
			_scrQuickViewTiles 		= new QuickViewTile[_iActualCols, _iActualRows];
		}

		private void createDefaultView() {

			// If _iStartValue is 0, tiles are named in order: (0,0) is "_tile/0", (0,1) is
			// "_tile/1", (1,0) is "_tile/10".
			int _iActualValue = _configGame._iStartValue;

			for (int i = _configGame._iStartValue; i < _iActualCols; i++) {
				for (int j = _configGame._iStartValue; j < _iActualRows; j++) {
					createTile(i, j, _iActualValue);
					_iActualValue++;
				}
			}

			_components._goContainerTiles.transform.localScale = _configLevel.getScaledVector();
		}

		private void createTile(int _ix, int _iy, int _idx) {

			_goGameTiles[_ix, _iy] = (GameObject)Instantiate(_components._goPrefTile, 
				_configLevel._v3AllGameObjectPosition[_ix, _iy], transform.rotation);
			_goGameTiles[_ix, _iy].name = "_tile/" +_idx;
			_goGameTiles[_ix, _iy].transform.parent = _components._goContainerTiles.transform;

			_scrQuickViewTiles[_ix, _iy] = _goGameTiles[_ix, _iy].GetComponent<QuickViewTile>();
			_scrQuickViewTiles[_ix, _iy].Create(this);
		}

		public void Show(LevelConfig _ConfigLvl) {

			_configLevel = _ConfigLvl;
			// Hiding runs before createView changes the counts, so it covers the previous area,
			// which is the full 10x10 the first time.
			hideAllObjects();
			createView();
		}

		private void createView() {
			_iActualCols = _configLevel._iTOTAL_COLS;
			_iActualRows = _configLevel._iTOTAL_ROWS;

			showActualView();
		}

		private void hideAllObjects() {

			for (int i = _configGame._iStartValue; i < _iActualCols; i++) {
				for (int j = _configGame._iStartValue; j < _iActualRows; j++) {
					_scrQuickViewTiles[i, j].Hide(true);
				}
			}

		}

		private void showActualView() {

			int _iActualValue = _configGame._iStartValue;

			// The container is kept at the origin and unit scale while positions are recomputed,
			// then its position and level scale are restored.
			_components._goContainerTiles.transform.localScale = Vector3.one;

			Vector3 _v3Temp = _components._goContainerTiles.transform.position;
			_components._goContainerTiles.transform.position = Vector3.zero;

			_configLevel.InitAllPositionsForQuickView(_iActualCols, _iActualRows, _configGame);

			// The level arrays are read top row first, left to right: in a 3x3 level starting at
			// 0, index 0 is (0,2) and index 3 is (0,1).
			for (int j = _iActualRows - 1; j >= 0; j--) {
				for (int i = _configGame._iStartValue; i < _iActualCols; i++) {

					// Negative entries leave the cell hidden, but the index still advances so
					// later cells stay aligned.
					if (_configLevel._iGameWorld[_iActualValue] < 0)  {
						_iActualValue++;
						continue;
					}

					_scrQuickViewTiles[i, j].SetPosition(getEditedPosition(i, j));
					_scrQuickViewTiles[i, j].Show(_configLevel._iGameWorld[_iActualValue], true);

					// Values 1 to 3 go to ShowBlock and 4 shows a whirlpool; other values show
					// only the tile.
					if (_configLevel._iGameWorld[_iActualValue] == 1)
						_scrQuickViewTiles[i, j].ShowBlock(1);
					else if (_configLevel._iGameWorld[_iActualValue] == 2)
						_scrQuickViewTiles[i, j].ShowBlock(2);
					else if (_configLevel._iGameWorld[_iActualValue] == 3)
						_scrQuickViewTiles[i, j].ShowBlock(3);
					else if (_configLevel._iGameWorld[_iActualValue] == 4)
						_scrQuickViewTiles[i, j].ShowWhirpool();

					// The bonus and extra arrays share the index used by the world array.
					_scrQuickViewTiles[i, j].ShowJewel(_configLevel._iGameJewelBonus[_iActualValue], _configLevel._iGameJewelExtra[_iActualValue]);

					_iActualValue++;
				}
			}

			_components._goContainerTiles.transform.position = _v3Temp;
			_components._goContainerTiles.transform.localScale = _configLevel.getScaledVector();

		}

		private Vector3 getEditedPosition(int _ix, int _iy) {

			Vector3 _v3Temp = _configLevel._v3AllGameObjectPosition[_ix, _iy];
			
			// Keeps x, adds _fDefOffset to y and sets a fixed z of -4.
			return new Vector3(_v3Temp.x, _v3Temp.y + _fDefOffset, -4f);
		}

	#endregion

}
