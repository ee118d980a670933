/*
 * Plays one explosion effect for a cell: particles tinted by jewel type, an optional cross
 * animation and a fading score, then hides itself once everything has stopped. Init caches
 * components and hides the object. playExplosion ignores calls until Init has run and while an
 * explosion is enabled; otherwise it registers with the Game through AddRunningExplosion and
 * starts the effects. Update advances a frame counter to 6 while fading the score, then
 * resetExplosion unregisters and flags deactivation. updateDeactiveSeq polls until the particles
 * and animation are done before calling Deactive.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class AnimExplInfo {

	public AnimationClip _ExplosionCross;
	public AnimationClip _ExplosionCross2x;
}

[Serializable]
public class ParticlesColor {

	public Color _defaultColor;
	public Color[] _particleColor;
		
	public Color getParticlesColor(int _iType){
	
		// An out-of-range type falls back to the default; for example, with five colors, type 5
		// returns _defaultColor.
		if (_iType > _particleColor.Length -1)
			return _defaultColor;

			return _particleColor[_iType];
	}
}

public class JewelExplosion : MonoBehaviour {
		
	/// <summary>
	/// Members after downfall take the following numbers: cross_classic is 6, cross_cross 7,
	/// ice_break 8 and sand_destroy 9.
	/// </summary>
	public enum ExplosionType {classic = 0, 
							   cross = 1, 
							   around = 2, 
							   spectrum = 3, 
							   escaper = 4, 
							   downfall = 5, 
							   cross_classic, cross_cross, 
							   ice_break, sand_destroy}
	
	public AnimExplInfo _animations;
	public ParticlesColor _colors;
		
	private bool _bRepaint { get;  set; }
	public bool _bIsInited;
	public bool _bEnable;
	/// <summary>
	/// Set by resetExplosion and cleared either when the object is finally hidden or when a new
	/// playExplosion cancels the pending hide.
	/// </summary>
	private bool _bDeactivateWasCalled;
	
	private float _fAlpha;
	private float _fDiff;
	
	private Animation _animation, _animationScore;
	private EasyFontTextMesh _fntScore;
	
	public int _iActualFrame;
	
	public GameObject _GameObject, _goShockWave, 
					  _goStars, _goExplosionPS, _goExplosionClassic, _goScore;

	private ParticleSystem _psShockWave, _psExplosion, _psStars, _psExplosionClassic;

	private Game _scrGame;

	private GameConfig _confGame;
			
	private Color _cNewColor, _cOldColor, _cNewScoreColor;

	private void Update(){

		// Runs before the _bEnable test because resetExplosion has already cleared _bEnable while
		// the hide is still pending.
		updateDeactiveSeq();

		if (!_bEnable) {
			return;
		}

		updateAnimation();
	}

	public void updateDeactiveSeq(){
			
		if (_bDeactivateWasCalled) {
				
			// Each still-playing effect returns early, so Deactive waits for the slowest one.
			if (_psExplosionClassic.isPlaying) {
				return;
			}
				
			if (_psStars.isPlaying) {
				return;
			}
			if (_psExplosion.isPlaying || _psShockWave.isPlaying) {
				return;
			}
			if (_animation.isPlaying) {
				return;
			}
				
			_bDeactivateWasCalled = false;
			Deactive();
		}
	}
	
	public void Init(Game _game, GameConfig _configGame){

		_scrGame = _game;
		_confGame = _configGame;

		initComponents();
		initVars();
			
		Deactive();
	}
	
	private void initComponents(){
	
		_animation = GetComponent<Animation>();
			
		_animationScore = _goScore.GetComponent<Animation>();
			
		_fntScore = _goScore.GetComponent<EasyFontTextMesh>();
			
		_psShockWave = _goShockWave.GetComponent<ParticleSystem>();
			
		_psExplosion = _goExplosionPS.GetComponent<ParticleSystem>();
			
		_psStars = _goStars.GetComponent<ParticleSystem>();
			
		_psExplosionClassic = _goExplosionClassic.GetComponent<ParticleSystem>();
	}
	
	private void initVars(){

		// The score fade uses the gap between these two, which widens as _fDiff grows each frame.
		_fAlpha = _confGame._iDefIntVal;
		_fDiff = _confGame._iStartValue;
			
		_iActualFrame = _confGame._iStartValue;
			
		_bIsInited = true;
		
		_GameObject = transform.gameObject;
	}
	
	public void playExplosion(ExplosionType _eType, int _iType, bool _bPlayScore = true, int _iScore = 80, bool _bDown = false){
	
		if (!_bIsInited) {
			return;
		}

		// A busy explosion ignores new requests. Once resetExplosion clears _bEnable, a new call
		// may start even before the hide has finished.
		if (_bEnable) {
			return;
		}
		
		// Cancels a pending hide so the sequence started below is not cut off by
		// updateDeactiveSeq.
		_bDeactivateWasCalled = false;

		Active();

		// Paired with RemoveRunningExplosion in resetExplosion, so the Game can count explosions
		// in progress.
		_scrGame.AddRunningExplosion();

		_iActualFrame = _confGame._iStartValue;
		_bEnable = true;
				
		// Downfall explosions skip the tinted particle burst and keep only the stars and shock
		// wave.
		if (_eType != ExplosionType.downfall) {
			_psExplosion.startColor = _colors.getParticlesColor(_iType);
			_psExplosion.Play();
		}
		
		_psStars.Play();
		_psShockWave.Play();

		// A score is shown only when requested and greater than zero.
		if (_bPlayScore && _iScore > 0) {
			playScore(_iType, _iScore, _bDown);
		}
		
		if (_eType == ExplosionType.cross) {
			playAnimationClip(_animations._ExplosionCross);
		} else if (_eType == ExplosionType.around) {
			_psExplosionClassic.Play();
		} else if (_eType == ExplosionType.cross_classic) {
			playAnimationClip(_animations._ExplosionCross);
			_psExplosionClassic.Play();
		} else if (_eType == ExplosionType.cross_cross) {
			playAnimationClip(_animations._ExplosionCross2x);
		} else {
			// Classic, spectrum, escaper, downfall and the remaining types disable the Animation
			// component instead of playing a clip.
			clearAnimationClip();
		}
	}

	public void resetExplosion(){
	
		_scrGame.RemoveRunningExplosion();

		_iActualFrame = _confGame._iStartValue;
		_fDiff = _confGame._iStartValue;
		_bEnable = false;
			
		_bDeactivateWasCalled = true;
	}

	private void updateAnimation(){

		if (_bDeactivateWasCalled) {
			return;
		}

		// After the sixth counted frame the explosion stops updating and hands over to the
		// deactivation wait.
		if (_iActualFrame >= 6) {
			resetExplosion();
		} else {

			_fDiff += 0.0325f;
					
			// MoveTowards moves from the start value toward the default value by at most (_fAlpha
			// - _fDiff). Since _fDiff grows by 0.0325 each frame, that step shrinks and the alpha
			// falls back toward the start value.
			_cNewScoreColor.a = Mathf.MoveTowards(_confGame._iStartValue, _confGame._iDefIntVal, (_fAlpha - _fDiff));
						
			_fntScore.FontColorTop = _cNewScoreColor;
			_fntScore.FontColorBottom = _cNewScoreColor;

			_fntScore.SetColor(_cNewScoreColor);
						
			// The counter rises by the configured default value per frame, so the number of frames
			// before 6 depends on that setting.
			_iActualFrame +=  _confGame._iDefIntVal;
		}
	}
	
	private void setSprite(int _iIdx){

	}
	
	public void Active(){
		_GameObject.SetActive(true);
	}
	
	public void Deactive(){
		clearAnimationClip();
		_GameObject.SetActive(false);
	}
	
	private void playScore(int _iType, int _iValue, bool _bDown){
	
		_cNewScoreColor = _colors.getParticlesColor(_iType);
		
		_fntScore.FontColorTop = _cNewScoreColor;
		_fntScore.FontColorBottom = _cNewScoreColor;
			
		// Concatenating with an empty string turns the number into its decimal text.
		_fntScore.Text = string.Empty + _iValue;
			
		_fntScore.SetColor(_cNewScoreColor);

		// Stopping first makes Play start the clip from the beginning, rather than continuing it
		// if it was already running.
		_animationScore.Stop();
			
		if (_bDown) {
			_animationScore.Play("explosionScore");
		} else {
			_animationScore.Play("explosionScore");
		}
	}
	
	private void playAnimationClip(AnimationClip _clip){
		
		_animation.enabled = true;
		_animation.clip = _clip;
		_animation.Play();
	}
	
	private void clearAnimationClip(){
		// Disabling the component stops the previous clip from driving the object;
		// playAnimationClip enables it again.
		_animation.enabled = false;
	}
}
