using UnityEngine;

/// <summary>
/// One cell's jewel. The object stays in its cell: a swap or a fall hands its colour and bonus to
/// another cell's jewel, which then moves in from where they were. Its tk2dUIItem sends its taps
/// here, and they go on to the Game.
/// </summary>
public class Jewel : MonoBehaviour {

	#region PUBLIC VARIABLES

		public AnimInfo _animations;
		public JewelSounds _sounds;
		public JewelComponents _components;

		public int _iX, _iY;
		/// <summary>
		/// The colour, 0 to colours-1; spectrum and downfall items have none and hold _iNO_COLOR.
		/// </summary>
		public int _iType;
		/// <summary>
		/// 0 plain, 1 around bomb, 2 cross bomb, 3 spectrum, 4 downfall item.
		/// </summary>
		public int _iBonus;
		/// <summary>
		/// No jewel stands in the cell: it was destroyed, or it fell on, and waits for the fall.
		/// </summary>
		public bool _bEmpty;

		/// <summary>
		/// Past the explosions' colour table, so it gives their default colour.
		/// </summary>
		public const int _iNO_COLOR = 7;

	#endregion

	#region PRIVATE VARIABLES

		private const float _fSWAP_TIME = 0.25f;
		private const float _fFALL_TIME = 0.35f;

		private Game _gameController;
		private Animation _animation;
		private AudioSource _audioSource;
		private tk2dSprite _tk2dSprite;
		private MeshRenderer _renderer;

		private Vector3 _v3Cell, _v3From;
		private float _fMoveTime, _fMoveLength;
		private bool _bFall;

	#endregion

	#region APP METHODS

		/// <summary>
		/// Moves toward the cell: a swap eases out, a fall bounces and then touches down.
		/// </summary>
		void Update () {
			if (_fMoveLength <= 0f) {
				return;
			}
			_fMoveTime += Time.deltaTime;
			float _fValue = _fMoveTime / _fMoveLength;
			if (_fValue >= 1f) {
				_fMoveLength = 0f;
				transform.localPosition = _v3Cell;
				if (_bFall) {
					playAnimation(_animations._Touchdown);
				}
				return;
			}
			transform.localPosition = _bFall ? myTween.easeOutBounce(_v3From, _v3Cell, _fValue) : myTween.easeOutQuad(_v3From, _v3Cell, _fValue);
		}

	#endregion

	#region CUSTOM METHODS

		public void init(Game _game, int _ix, int _iy, Vector3 _v3Position) {
			_gameController = _game;
			_iX = _ix;
			_iY = _iy;
			_v3Cell = _v3Position;
			_animation = GetComponent<Animation>();
			_audioSource = GetComponent<AudioSource>();
			_tk2dSprite = _components._goSprJewel.GetComponent<tk2dSprite>();
			_renderer = _components._goSprJewel.GetComponent<MeshRenderer>();
			select(false);
		}

		public void setJewel(int _itype, int _ibonus) {
			_iBonus = _ibonus;
			_iType = _ibonus == 3 || _ibonus == 4 ? _iNO_COLOR : _itype;
			_bEmpty = false;
			setSprite();
		}

		/// <summary>
		/// Turns the jewel into a bomb of its colour; a happy moment's bomb goes off at once.
		/// </summary>
		public void setBombByBonus(int _iNewBonus, bool _bHappyMoment) {
			setJewel(_iType, _iNewBonus);
			playAudio(_sounds._createBomb);
			if (_bHappyMoment) {
				_gameController.addJewelToDestroy(_iX, _iY);
			}
		}

		private void setSprite() {
			if (_iBonus == 1) {
				_tk2dSprite.SetSprite("SPR_bombsAround/" + _iType);
			} else if (_iBonus == 2) {
				_tk2dSprite.SetSprite("SPR_bombsCross/" + _iType);
			} else if (_iBonus == 3) {
				_tk2dSprite.SetSprite("IMG_bombsSpectrum");
			} else if (_iBonus == 4) {
				_tk2dSprite.SetSprite("IMG_pearl");
			} else {
				_tk2dSprite.SetSprite("SPR_characters/" + _iType);
			}
			_renderer.enabled = !_bEmpty;
		}

		/// <summary>
		/// Empties the cell; a destroyed jewel plays its hide clip and sound, one that fell on does
		/// not.
		/// </summary>
		public void hide(bool _bDestroyed) {
			_bEmpty = true;
			_renderer.enabled = false;
			select(false);
			if (_bDestroyed) {
				playAnimation(_animations._Hide);
				playAudio(_sounds._destroyJewel);
			}
		}

		/// <summary>
		/// Shows the jewel at _v3Start and moves it into its cell.
		/// </summary>
		public void moveFrom(Vector3 _v3Start, bool _bFalling) {
			_v3From = _v3Start;
			transform.localPosition = _v3Start;
			_fMoveTime = 0f;
			_fMoveLength = _bFalling ? _fFALL_TIME : _fSWAP_TIME;
			_bFall = _bFalling;
			if (_bFalling) {
				playAnimation(_animations._Fall);
			} else {
				playAnimation(_v3Start.y == _v3Cell.y ? _animations._SwapHor : _animations._SwapVer);
			}
		}

		public bool isMoving() {
			return _fMoveLength > 0f;
		}

		public Vector3 getCellPosition() {
			return _v3Cell;
		}

		public void select(bool _bSelect) {
			_components._goSprGlow.SetActive(_bSelect);
			if (_bSelect) {
				playAnimation(_animations._Select);
			}
		}

		public void playCreate() {
			playAnimation(_animations._Create);
		}

		public void playHint() {
			playAnimation(_animations._Hint);
		}

		private void playAnimation(AnimationClip _clip) {
			_animation.clip = _clip;
			_animation.Play();
		}

		private void playAudio(AudioClip[] _clips) {
			if (!_gameController.GetSceneGame().GetApplicationController().IsEnableSounds() || _clips.Length == 0) {
				return;
			}
			_audioSource.clip = _clips[Random.Range(0, _clips.Length)];
			_audioSource.Play();
		}

		/// <summary>
		/// The tk2dUIItem's touch.
		/// </summary>
		void OnTouchDown() {
			_gameController.onJewelTap(this);
		}

	#endregion

}
