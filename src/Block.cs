/*
 * A board block that takes several hits and is reused from a pool: createBlock caches its sprite,
 * renderer and particle system and leaves it hidden, and activeBlock places it with a hit count in
 * _iType. Each destroyBlock call lowers that count and replays the explosion. When the count
 * reaches zero it reports to Game once and raises _bCallDeactivate, and Update disables the block
 * only after the particle system stops playing.
 */
using UnityEngine;

public class Block : MonoBehaviour {

	#region PUBLIC VARIABLES

		public int _iX, _iY;
		public int _iType;
		public int _iBonus {
			get;
			set;
		}
		public int _iExtra {
			get;
			set;
		}
		public bool _enable;
		public bool _bIsActive;

		public bool _bDestroy;
		public bool _bWillDeactived;

		private bool _bCallDeactivate;

		public GameObject _goExplosion;
		public Color[] _cBlock;

	#endregion

	#region PRIVATE VARIABLES

		private Transform _transform;
		private tk2dSprite _tk2dBlockSprite;

		private Game _gameController;

		public GameObject _goSpr;

		private MeshRenderer _renderer;

		private bool _bIsInited {
			get;
			set;
		}

		private ParticleSystem _psBlockExplosion;
	
	#endregion

	#region APP METHODS

		void Start () {

		}
	
		void Update () {
			// Polled every frame so the block stays enabled until its explosion finishes.
			if(_bCallDeactivate && !_psBlockExplosion.isPlaying) {
				Deactivate();
			}
		}

	#endregion

	#region CUSTOM METHODS

		/// <summary>
		/// Must run before activeBlock or destroyBlock, because those use the components cached
		/// here.
		/// </summary>
		public void createBlock(Game _game) {
		
			Activate();
				
			_gameController = _game;

			_tk2dBlockSprite = _goSpr.GetComponent<tk2dSprite>();
			_renderer = _goSpr.GetComponent<MeshRenderer>();
			_psBlockExplosion = _goExplosion.GetComponent<ParticleSystem>();

			Deactivate();
			DeactivateExplosion();
		}

		public void activeBlock(int _ix, int _iy, int _itype) {

			Activate();
			_renderer.enabled = true;
			DeactivateExplosion();

			_iX = _ix;
			_iY = _iy;
			_iType = _itype;
	
			setSprite(_iType);
		}

		public bool destroyBlock() {
		
			if(!_bIsActive) {
				return false;
			}

			// Example: type 3 becomes 2 with sprite "SPR_blocks/1" and returns false; type 1
			// becomes 0, hides the renderer and returns true.
			_iType--;

			playBlockExplosion();

			if(_iType>=1) {
				setSprite(_iType);
				return false;
			}
			else {
				// Later hits before deactivation still return true but do not count the block
				// twice.
				if (!_bCallDeactivate) {
					setSprite(_iType);
					_gameController.incAllBlockDestroy();
					_bCallDeactivate = true;
				}
				return true;
			}
		}

		private void playBlockExplosion() {
			ActivateExplosion();

			// Stopping first restarts the burst if it is still playing.
			_psBlockExplosion.Stop();
			_psBlockExplosion.Play();
		}
	
		private void setSprite(int _itype) {

			if ((_itype - 1) >= 0) {
				// Maps type 1, 2, 3 to sprite names ending in 2, 1, 0.
				_tk2dBlockSprite.SetSprite(	"SPR_blocks/" + (2 - (_itype - 1)));
			}
		
			if (_iType < 1) {
				_renderer.enabled = false;
			} else if (!_renderer.enabled) {
				_renderer.enabled = true;
			}
		}

		public void Activate() {
			_bIsActive = true;
			_bCallDeactivate = false;
			gameObject.SetActive(true);
		}

		public void Deactivate() {
			_bIsActive = false;
			_bCallDeactivate = false;
			gameObject.SetActive(false);
		}

		private void ActivateExplosion() {
			_goExplosion.SetActive(true);
		}

		private void DeactivateExplosion() {
			_goExplosion.SetActive(false);
		}
	
	#endregion

}
