/*
 * Flies one pooled fireball along a curved path from a start point to an end point, then reports
 * the landing to its FireballController. init caches the controller and components and hides the
 * object, so it must run before Play. Play shows the object, raises the controller's running count
 * and enters the moving state. Update then moves it each frame until the flight time has passed,
 * waits for the shock-wave particles to stop, and calls back with the cell and bonus. Finally it
 * lowers the count and hides again.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimFireballInfo {

	public AudioClip[] _auxFlame;
	public AnimationClip _show;
	public AnimationClip _hide;
}

public class Fireball : MonoBehaviour {

	private Animation _animation;
	public AnimFireballInfo _animations;
		
	/// <summary>
	/// Flight duration in seconds: the path parameter reaches 1 after 0.4 s, whatever the distance.
	/// </summary>
	private float _fJourneyTime = 0.4f;
	
	private float _fSpeed = 3;
	
	private bool _bEnable = false;
	/// <summary>
	/// Chosen per flight in Play; decides which way _v3Increase shifts the curve's center.
	/// </summary>
	private bool _bLeft = false;
	private bool _bHappy = false;
	private float _fJourneyLength;
	private float _fStartTime;
	
	private int _iX;
	private int _iY;
	private int _iBonus;
	
	private ParticleSystem _psShockWave;
	
	private enum State {sleep, moving, ending};
	/// <summary>
	/// Only sleep counts as idle for isAlive, so a fireball stays busy through both moving and
	/// ending.
	/// </summary>
	private State _eActualState = State.sleep;
	
	private Vector3 _v3PosCenter, _v3PosStart, _v3PosEnd;
	private Vector3 _v3Increase;
	
	private Vector3 _v3RiseCenter, _v3SelCenter;
	
	private FireballController _scrController;
	
	private AudioSource _audioSource;

	private void Start(){
	}
	
	private void Update(){
		// Stays false until init runs, so an uninitialised fireball never reads its null
		// components.
		if (!_bEnable) {
			return;
		}
		
		switch (_eActualState) {	
		case State.moving:
			updateMove();
			return;
		case State.ending:
			// Landing is reported only after the shock wave finishes, so the controller's cell
			// update waits for the effect.
			if (_psShockWave.isPlaying) {
				return;
			}
			updateEnding();
			return;
		}
	}
	
	public void init(FireballController _controller){
		_bEnable = true;

		_scrController = _controller;

		_eActualState = State.sleep;
			
		_animation = GetComponent<Animation>();
			
		_audioSource = GetComponent<AudioSource>();
			
		_psShockWave = GetComponentInChildren<ParticleSystem>();
		
		// Shifting the center slightly keeps it off the line through start and end, which gives
		// Slerp a definite side to curve around.
		_v3Increase = new Vector3(0.001f, 0.001f, 0f);
			
		Deactivate();
	}

	public void Play(int _ix, int _iy, int _ibonus, Vector3 _v3Start, Vector3 _v3End, bool _bhappyM = false){
			
		Activate();

		// Each Play adds one here and each updateEnding subtracts one, so the controller's total
		// counts flights in progress.
		_scrController.updateFireballsCount(1);

		// Range with int bounds excludes 100, so it picks from 0 to 99, and 50 of those 100 values
		// are even.
		_bLeft = UnityEngine.Random.Range(0, 100) % 2 == 0; 

		_bHappy = _bhappyM;

		_iX = _ix;
		_iY = _iy;
		_iBonus = _ibonus;
			
		transform.position = _v3Start;
		_v3PosStart = _v3Start;
			
		_v3PosEnd = _v3End;
			
		_fJourneyLength = Vector3.Distance(_v3PosStart, _v3PosEnd);
			
		_fStartTime = Time.time;
			
		_eActualState = State.moving;
			
		playAnimation(_animations._show);
		playAudio(_animations._auxFlame[UnityEngine.Random.Range(0, _animations._auxFlame.Length)]);
	}
	
	private void updateMove(){
		// Path parameter from elapsed time, for example started at 10.0 and now 10.2 gives 0.5.
		float distCovered = (Time.time - _fStartTime) / _fJourneyTime;
			
		// The offsets below are taken relative to this center, and the center is added back
		// afterwards, so at parameter 0 the position is _v3PosStart and at 1 it is _v3PosEnd.
		_v3PosCenter = _v3PosStart + _v3PosEnd;
			
		if (_bLeft) {
			_v3PosCenter += _v3Increase;
		} else {
			_v3PosCenter -= _v3Increase;
		}
			
		_v3RiseCenter = _v3PosStart - _v3PosCenter;
		_v3SelCenter = _v3PosEnd - _v3PosCenter;
			
			
		// Vector3.Slerp clamps the parameter to 1, so a late frame places the fireball exactly on
		// the end point.
		transform.position = Vector3.Slerp(_v3RiseCenter, _v3SelCenter, distCovered);
		transform.position += _v3PosCenter;
			
		// Strictly greater than 1, so the frame that reaches exactly 1 still counts as moving and
		// the ending starts on the next frame.
		if (distCovered > 1.0f) {
			playAnimation(_animations._hide);
			_psShockWave.Play();
			_eActualState = State.ending;
		}
	}
	
	private void updateEnding(){
		// Going back to sleep before the callbacks makes isAlive false again, so the controller
		// may start this cell's fireball during its own handling.
		_eActualState = State.sleep;
			
		if (!_bHappy) {
			_scrController.prepareToDestroy(_iX, _iY, _iBonus);
		} else {
			_scrController.prepareToHappyMoment(_iX, _iY, _iBonus);
		}
			
		_scrController.updateFireballsCount(-1);
			
		Deactivate();
	}
	
	public void Activate(){
		gameObject.SetActive(true);
	}
	
	public void Deactivate(){
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A fireball is alive from Play until it has reported its landing.
	/// </summary>
	public bool isAlive(){
		return _eActualState != State.sleep;
	}
	
	public void playAnimation(AnimationClip _clip){
		_animation.clip = _clip;
		_animation.Play();
	}

	public void playAudio(AudioClip _clip){
		// With the setting off, the clip is neither assigned nor played.
		if (!Data.LoadMusicSettings()) {
			return;
		}
		_audioSource.clip = _clip;
		_audioSource.Play();
	}
}
