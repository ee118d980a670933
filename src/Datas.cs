/*
 * Serializable data holders for the game: GameObjects groups scene containers and prefabs,
 * JewelArrays holds nothing, and ScoreSystem holds per-element point values.
 */
using UnityEngine;
using System;

#region GAME	

	/// <summary>
	/// Serializable lets Unity show and save these fields in the inspector when a component holds
	/// this class as a field.
	/// </summary>
	[Serializable]
	public class GameObjects {
		public GameObject _goMainCamera;
		public GameObject _goGameBoard;

		public GameObject _goGameStaticContainer;
		public GameObject _goGameWorldDynamic;
		public GameObject _goGameObjContainer;
		public GameObject _goTileObjContainer;
		public GameObject _goGameObjExplosionContainer;

		public GameObject _goUniversalContainer;
		public GameObject _goFireballContainer;
		public GameObject _goMessageContainer;
		public GameObject _goReshuffleContainer;

		public GameObject _goSceneController;

		public GameObject _goPrefGameObj;
		public GameObject _goPrefGameExplosion;
		public GameObject _goPrefTileObj;
		public GameObject _goPrefSwapEffect;
		public GameObject _goPrefEscapeGenerator;
		public GameObject _goPrefDownfallArrow;

		public void lastResort() {
		}

		~GameObjects() {
		}
	}


	[Serializable]
	public class JewelArrays {
		public JewelArrays() {
		}
	}

	/// <summary>
	/// Integer point values keyed by element kind, such as jewel, block and escape.
	/// </summary>
	[Serializable]
	public class ScoreSystem {
		public int _iScoreJewel;
		public int _iScoreBlock;
		public int _iScoreEscape;
		public int _iScoreDownFall;
		public int _iScoreHappyMmnt;

		public int _iScoreStar;
		public int _iScoreIce;
		public int _iScoreSandCastle;
		public int _iScoreRope;
	}

#endregion
