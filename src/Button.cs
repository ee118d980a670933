using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Input comes through tk2dUIItem, which needs the collider for hit testing.
/// </summary>
[RequireComponent (typeof (BoxCollider))]
[RequireComponent (typeof (tk2dUIItem))]
public class Button : AudioVideoComponent {


	//////////////////////////////////////////////
	//				P R I V A T E				//
	//////////////////////////////////////////////
	
	//Some sound-effects enable/disable choice
	private bool			_bEnableSounds = true;
	//Some visibility state
	private bool			_bIsShowed;
	

	//////////////////////////////////////////////
	//			P U B L I C  F U N C T I O N S 	//
	//////////////////////////////////////////////
	
	
	//Show method with animation playing
	public virtual void Show() {
		// Activating first matters because an inactive object cannot play its show clip.
		if (!gameObject.activeSelf) {
			Activate();
		}
		PlayAnimationClip(_animations._acShow);
	}
	//Hide method with animation playing
	public virtual void Hide() {
		PlayAnimationClip(_animations._acHide);
	}
	//Some actions that called after press button 
	public virtual void Pressed() {
		PlayAnimationClip(_animations._acPressed);
		if(_bEnableSounds) {
			PlayAudioClip(_sounds._acPressed);
		}
	}
	//Some actions that called after press button | Sounds enable/disable is overloaded (default - TRUE)	
	public virtual void Pressed(bool _bSoundsEnable) {
		PlayAnimationClip(_animations._acPressed);
		if(_bSoundsEnable) {
			PlayAudioClip(_sounds._acPressed);
		}
	}
	//Some actions that called after relase button	
	public virtual void Released() {
		PlayAnimationClip(_animations._acReleased);
		if(_bEnableSounds) {
			PlayAudioClip(_sounds._acReleased);
		}
	}
	//Some actions that called after relase button | Sounds enable/disable is overloaded (default - TRUE) 	
	public virtual void Released(bool _bSoundsEnable) {
		PlayAnimationClip(_animations._acReleased);
		if(_bSoundsEnable) {
			PlayAudioClip(_sounds._acReleased);
		}	
	}
	
	//Action after click button
	public virtual void Clicked() {
		Util.WriteLog(GetType().ToString(), "Clicked()", "method Clicked be overrided");
	}
	//Action after click button | Sounds enable/disable is overloaded (default - TRUE) 	
	public virtual void Clicked(bool _bSoundsEnable) {
		Util.WriteLog(GetType().ToString(), "Clicked(bool *)", "method Clicked be overrided");
		if(_bSoundsEnable) {
			PlayAudioClip(_sounds._acClicked);
		}
	}
	
	//Enable animation source component for this class | Override recommended 
	public virtual void EnableAnimationSource() {}
	//Disable animation source component for this class | Override recommended 	
	public virtual void DisableAnimationSource() {}
	//Enable audio sourcecomponent for this class | Override recommended 
	public virtual void EnableAudioSource() {}
	//Disable audio sourcecomponent for this class | Override recommended 
	public virtual void DisableAudioSource() {}
	
	//Method for activate/show GameObject
	public virtual void Activate() {
		_bIsShowed = true;
		gameObject.SetActive(true);
	}
	//Method for deactivate/hide GameObject
	public virtual void Deactivate() {
		_bIsShowed = false;		
		gameObject.SetActive(false);
	}
	//Method for delayed deactivate/hide GameObject
	public virtual void DeactivateWithDelay(float _fDelay) {
		// The coroutine stops if this object is disabled first, so the deactivate step may never
		// run.
		StartCoroutine(disableAfterSec(_fDelay));
	}
	
	IEnumerator disableAfterSec(float _fDelay) {
		yield return new WaitForSeconds(_fDelay);
		Deactivate();
	}
	
	//Play single animation 
	public virtual void PlayAnimationClip(AnimationClip _clip) {
		PlayAnimationClipComponent(_clip);
	}
	//Play single animation on target Animation component
	public virtual void PlayAnimationClip(Animation _source, AnimationClip _clip) {
		PlayAnimationClipComponent(_source, _clip);
	}
	
	//Play single sound effect
	public virtual void PlayAudioClip(AudioClip _clip) {
		PlayAudioClipComponent(_clip);
	}
	//Play single sound effect on target AudioSource component
	public virtual void PlayAudioClip(AudioSource _source, AudioClip _clip) {
		PlayAudioClipComponent(_source, _clip);
	}
		
	//State of visibility for this class
	public bool IsShowed() {
		return _bIsShowed;
	}
	
}
