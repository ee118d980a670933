/*
 * Base window that keeps a list of AudioVideoComponent elements and can show them all with a
 * delay; Init, Show and Hide only write a log line unless a subclass overrides them.
 * InitWithElements must run before any register, remove, clear, lookup or show call, because it
 * creates the list those methods use.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent (typeof (Animation))]
public class Window : AudioVideoComponent {

	//////////////////////////////////////////////
	//				P U B L I C					//
	//////////////////////////////////////////////
	public bool				_bEnableMusicComponents = false;
	
	//////////////////////////////////////////////
	//			P U B L I C  F U N C T I O N S	//
	//////////////////////////////////////////////	
	
	public ArrayList		_alWindowElements;
	
	 
	public virtual void Init() {
		Util.WriteLog(GetType().ToString(), "Init()", "method Show must be overrided");
	}
	
	public virtual void InitWithElements() {
		_alWindowElements = new ArrayList();
	}
	
	public virtual void Show() {
		Util.WriteLog(GetType().ToString(), "Show()", "method Show must be overrided");
	}
	
	public virtual void Hide() {
		Util.WriteLog(GetType().ToString(), "Hide()", "method Show must be overrided");
	}
	
	public virtual void Activate() {
		gameObject.SetActive(true);
	}
	
	public virtual void Deactivate() {
		gameObject.SetActive(false);
	}
	//WindowElements
	public void RegisterAnimationElement(AudioVideoComponent _avElement) {
		_alWindowElements.Add(_avElement);		
	}
	
	public void RemoveAnimationElement(AudioVideoComponent _avElement) {
		_alWindowElements.Remove(_avElement);		
	}
	
	public void ClearAnimationElements() {
		_alWindowElements.Clear();		
	}
	
	public ArrayList GetAllAnimationElements() {
		return _alWindowElements;
	}
	
	/// <summary>
	/// Linear scan returning the first element whose GameObject name equals _sName exactly, or null
	/// when none does.
	/// </summary>
	public AudioVideoComponent GetComponentByName(string _sName) {
		for(int i=0; i<_alWindowElements.Count; i++) {
			AudioVideoComponent _scrElement = _alWindowElements[i] as AudioVideoComponent;
			if(_scrElement != null) {
				if(_scrElement.name.Equals(_sName)) {
					return _scrElement;
				}
			}
		}
		return null;
	}
	
	public AudioVideoComponent GetComponentByID(int _iID) {
		// An index at or past the count gives null instead of throwing.
		if(_iID >= _alWindowElements.Count) {
			return null;
		}
		return _alWindowElements[_iID] as AudioVideoComponent;
	}
	
	public void ShowAllElements() {
		for(int i=0; i<_alWindowElements.Count; i++) {
			// Entries that are not AudioVideoComponent cast to null and are skipped.
			AudioVideoComponent _scrElement = _alWindowElements[i] as AudioVideoComponent;
			if(_scrElement != null) {
				_scrElement.ShowWithDelay();
			}			
		}
	}
	
}
