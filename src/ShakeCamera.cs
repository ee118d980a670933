using UnityEngine;

/// <summary>
/// Shakes the camera for a short while, weaker and weaker, then puts it back where it stood.
/// </summary>
public class ShakeCamera : MonoBehaviour {

	public float _fShakeTime = 0.4f;
	public float _fShakeStrength = 0.15f;

	private float _fTimeLeft;
	private Vector3 _v3Origin;

	public void startShake(){
		if (_fTimeLeft <= 0f) {
			_v3Origin = transform.localPosition;
		}
		_fTimeLeft = _fShakeTime;
	}

	void Update(){
		if (_fTimeLeft <= 0f) {
			return;
		}
		_fTimeLeft -= Time.deltaTime;
		if (_fTimeLeft <= 0f) {
			transform.localPosition = _v3Origin;
			return;
		}
		float _fStrength = _fShakeStrength * _fTimeLeft / _fShakeTime;
		transform.localPosition = _v3Origin + new Vector3(Random.Range(-_fStrength, _fStrength), Random.Range(-_fStrength, _fStrength), 0f);
	}
}
