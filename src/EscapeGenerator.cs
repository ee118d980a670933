/*
 * Spins two visual layers in opposite directions every frame once activated with grid coordinates,
 * and carries a tested flag that callers set and clear.
 */
using UnityEngine;

public class EscapeGenerator : MonoBehaviour {

	#region PUBLIC VARS

		public GameObject _goVirBg;
		public GameObject _goVirFg;

		public int _iX;
		public int _iY;

	#endregion

	#region PRIVATE VARS

		private bool _bIsActive;
		private bool _bTestedToAdd;

		/// <summary>
		/// Per-frame z steps in degrees (+4 and -5.5), so the speed depends on frame rate.
		/// </summary>
		private Vector3 _v3Left = new Vector3(0f, 0f, 4);
		private Vector3 _v3Right = new Vector3(0f, 0f, -5.5f);

	#endregion

	#region APP METHODS

		void Start () {
		
		}

		void Update () {
			if(_bIsActive) {
				rotote();
			}
		}

	#endregion

	#region METHODS

		public void activateEscapeGenerator(int _ix, int _iy) {
			_iX = _ix;
			_iY = _iy;

			_bIsActive = true;
		}

		private void rotote() {
			_goVirBg.transform.eulerAngles += _v3Left;
			_goVirFg.transform.eulerAngles += _v3Right;
		}

		/// <summary>
		/// The flag is set to true when called with no argument.
		/// </summary>
		public void setTested(bool _bTested = true) {
			_bTestedToAdd = _bTested;
		}

		public bool isTested() {
			return _bTestedToAdd;
		}

		public void resetTested() {
			setTested(false);
		}

	#endregion

}
