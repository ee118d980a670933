/*
 * Plays the show, hide and press clips and sounds for one UI element through the Animation and
 * AudioSource that the RequireComponent attribute puts on the same object. An InitComponents
 * overload must run before any play method or IsPlaying, because those use _animationSource and
 * _audioSource, which stay null until it does. ShowWithDelay and HideWithDelay start coroutines
 * that wait _fShowDelay or _fHideDelay seconds and then call the virtual Show or Hide, so
 * overrides of those still get the delay. The length getters let callers time their own steps to
 * the show and hide clips.
 */
using UnityEngine;
using System.Collections;

public enum eAnimationType {_eUnityAnimation}

[System.Serializable]
public class ElementAnimations{
	public AnimationClip _acShow;
	public AnimationClip _acHide;
	public AnimationClip _acPressed;
	public AnimationClip _acReleased;
	public AnimationClip _acClicked;
}
 
[System.Serializable]
public class ElementSounds{
	public AudioClip _acPressed;
	public AudioClip _acReleased;
	public AudioClip _acClicked;
}

[RequireComponent(typeof(Animation), typeof(AudioSource))]
public class AudioVideoComponent : MonoBehaviour{
	
	public eAnimationType _eAnimationType;
	
	public ElementAnimations _animations;
	public ElementSounds _sounds;
	
	/// <summary>
	/// Seconds WaitToShow waits. The wait is built when the coroutine starts, so calling
	/// SetShowDelay during a wait does not change that wait.
	/// </summary>
	public float _fShowDelay = 1.0f;
	public float _fHideDelay = 1.0f;
	
	/// <summary>
	/// When true, GetShowAnimationLenght returns _fShowDelayManual instead of the show clip's
	/// length.
	/// </summary>
	public bool _bManulShowDelay = false;
	public float _fShowDelayManual = 0.0f;
	
	private Animation _animationSource;
	private AudioSource _audioSource;
	
	public void SetShowDelay(float _fDelay){
		_fShowDelay = _fDelay;
	}
	
	public void SetHideDelay(float _fDelay){
		_fHideDelay = _fDelay;
	}
	
	public virtual void Show(){
		PlayAnimationClipComponent(_animations._acShow);
	}
	
	public virtual void Hide(){
		PlayAnimationClipComponent(_animations._acHide);
	}
	
	public virtual void ShowWithDelay(){
		StartCoroutine(WaitToShow());	
	}
	
	/// <summary>
	/// Unity cannot start a coroutine on an inactive object, so the delayed hide is skipped when
	/// the object is not active in the hierarchy.
	/// </summary>
	public void HideWithDelay(){
		if(gameObject.activeInHierarchy){
			StartCoroutine(WaitToHide());
		}
	}
	
	public virtual IEnumerator WaitToShow(){
		yield return new WaitForSeconds(_fShowDelay);
		Show();
	}
	
	public virtual IEnumerator WaitToHide(){
		yield return new WaitForSeconds(_fHideDelay);
		Hide();
	}
	
	/// <summary>
	/// Plays the pressed clip on this object's Animation. It plays no sound.
	/// </summary>
	public virtual void Play(){
		_animationSource.clip = _animations._acPressed;
		_animationSource.Play();		
	}
	
	/// <summary>
	/// Caches the sibling Animation and AudioSource. It also turns off playOnAwake so that sounds
	/// start only when a play method asks for them. The overload below differs only in taking the
	/// animation type as an argument instead of using the default.
	/// </summary>
	public virtual void InitComponents(){
		/*Default type*/
		_eAnimationType = eAnimationType._eUnityAnimation;
		_animationSource = GetComponent<Animation>();
		_audioSource = GetComponent<AudioSource>();
		if(_audioSource != null){
			_audioSource.playOnAwake = false;
		}
	}
	
	public virtual void InitComponents(eAnimationType _eType){
		_eAnimationType = _eType;
		_animationSource = GetComponent<Animation>();
		_audioSource = GetComponent<AudioSource>();
		if(_audioSource != null){
			_audioSource.playOnAwake = false;
		}
	}
	
	/*Animations*/
	public virtual void PlayAnimationClipComponent(AnimationClip _clip){
		// Animation.Play() with no name plays the default clip, so the clip has to be assigned
		// first.
		_animationSource.clip = _clip;
		_animationSource.Play();
	}
	
	public virtual void PlayScriptedAnimationClip(ScriptAnimations _clip){
		_clip.Play();
	}
	
	/// <summary>
	/// Acts on an Animation the caller supplies and leaves the cached one untouched.
	/// </summary>
	public virtual void PlayAnimationClipComponent(Animation _source, AnimationClip _clip){
		_source.clip = _clip;
		_source.Play();
	}
	
	/*Sounds*/
	public virtual void PlayAudioClipComponent(AudioClip _clip){
		// Uses the cached AudioSource, so an InitComponents overload must have run first.
		_audioSource.clip = _clip;
		_audioSource.Play();
	}
	
	public virtual void PlayAudioClipComponent(AudioSource _source, AudioClip _clip){
		_source.clip = _clip;
		_source.Play();	
	}
	
	/*Vars*/
	public float GetShowAnimationLenght(){
		// Example: with _bManulShowDelay true and _fShowDelayManual at 0.5, this returns 0.5
		// whatever the clip's length. Otherwise it returns the show clip's length in seconds.
		return _bManulShowDelay ? _fShowDelayManual : _animations._acShow.length;
	}
	
	public float GetHideAnimationLenght(){
		// The hide length has no manual override.
		return _animations._acHide.length;
	}
	
	public bool IsPlaying(){
		// True while any clip plays on the cached Animation, not only the show or hide clip.
		return _animationSource.isPlaying;
	}
}
