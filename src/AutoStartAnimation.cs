using UnityEngine;
using System.Collections;

/// <summary>
/// Restarts the background and foreground animations after a random delay, either on Start or
/// through Play.
/// </summary>
public class AutoStartAnimation : MonoBehaviour {

	//////////////////////////////////////////////
	//				P U B L I C 				//
	//////////////////////////////////////////////	
	//Components container
	public AnimationObjects _components;
	//Dealay after auto-start | Will be picked up randomly
	public float			_fDelayMax;
	//Delay before auto-start
	public float			_fDelayMin;
	//Auto-start - TRUE | Manually - FALSE
	public bool				_bEnableStart		= false;
	
	
	//////////////////////////////////////////////
	//			P U L I C  F U N C T I O N S 	//
	//////////////////////////////////////////////

	
	void Start () {
		// Both objects must carry an Animation component, or the coroutine fails on the null
		// entry.
		if (_bEnableStart) {
			StartCoroutine(WaitForIt(new Animation[] {_components._goBtnBackground.GetComponent<Animation>(),
													  _components._goBtnForeground.GetComponent<Animation>()}, 
													   Random.Range(_fDelayMin, _fDelayMax)));
		}
	}
		
	/// <summary>
	/// Stop before Play makes an already running clip restart from its beginning.
	/// </summary>
	IEnumerator WaitForIt(Animation[] _animation, float _fDelay) {
		yield return new WaitForSeconds(_fDelay);
		int _iIdx = 0;
		while (_iIdx <_animation.Length) {
			_animation[_iIdx].Stop();
			_animation[_iIdx].Play();
			_iIdx++;
		}		
	}
	
	/// <summary>
	/// Uses the same random delay range as the auto-start path in Start.
	/// </summary>
	public void Play() {
		StartCoroutine(WaitForIt(new Animation[] {_components._goBtnBackground.GetComponent<Animation>(),
													  _components._goBtnForeground.GetComponent<Animation>()}, 
													   Random.Range(_fDelayMin, _fDelayMax)));
	}
	
}
