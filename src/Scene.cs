/*
 * Base behaviour for one screen: it keeps a list of animated elements, gives each element a
 * staggered show and hide delay, and switches the screen's GameObject on and off around those
 * animations. Subclasses call Init first, which creates the element list and resets the timings.
 * They then register elements and call AutoSetShowElementsDelay and AutoSetHideElementsDelay.
 * These write each element's delay and leave the totals in _fShowTime and _fHideTime. The scene
 * controller reads these totals to delay the next scene and to pause input, and HideAndDeactivate
 * waits out _fHideTime before switching the object off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SceneAnimations
{
	public AnimationClip _acShow;
	public AnimationClip _acHide;	
}

[System.Serializable]
public class SceneSounds{
	public AudioClip _acShow;
	public AudioClip _acHide;	
}


public class Scene : MonoBehaviour
{
	
	/// <summary>
	/// Extra gap added after each element when delays are chained. It stays zero until
	/// SetElementAnimatnionOffset changes it.
	/// </summary>
	private float _fDelayOffset;
	
	/// <summary>
	/// Safety margin in seconds. It is the starting show and hide time, and it is added to the
	/// waits before showing elements and before deactivating.
	/// </summary>
	private const float _fRESERVE=0.1f;
	
	
	/// <summary>
	/// Time until the last element has finished its show animation, as summed by
	/// AutoSetShowElementsDelay. _fHideTime is the same sum for hiding.
	/// </summary>
	private float _fShowTime;
	private float _fHideTime;
	public AppController _appController;
	public eScenes _eActualScene;
	public eScenes _eParentScene;
	public SceneAnimations _sceneAnimations;
	public SceneSounds _sceneSounds;
	
	public bool _bEnablePremiumBuild;
	
	/// <summary>
	/// Registered elements in registration order, which decides their delays and the IDs used by
	/// GetComponentByID. The list is null until Init runs, so elements must be registered after
	/// Init.
	/// </summary>
	private System.Collections.ArrayList _alSceneElements;
	
	private bool _bReverseAnimation;
	private bool _bSceneGame;

	
	/// <summary>
	/// Replaces the element list, so a second call drops every element registered before it.
	/// </summary>
	public virtual void Init(AppController _controller)
	{
		_alSceneElements=new System.Collections.ArrayList ();	
		_appController=_controller;
		
		initVars();
	}
	
	public virtual void Init(AppController _controller, bool _bEnablePremiumBuild)
	{
		// Init(AppController) is virtual, so a subclass override runs here, including its element
		// registration.
		Init(_controller);
		
		this._bEnablePremiumBuild=_bEnablePremiumBuild;
		
		initVars();
		
		// The logged name is the part of the GameObject name after the first dot, e.g.
		// "3.SceneGamePause" gives "SceneGamePause". A name with no dot makes Split return one
		// part, and the index throws.
		Util.WriteLog(this.GetType().ToString(),"Init(*)","class Scene: "+this.name.Split('.')[1] +", method Init must be overrided");
	}
	
	private void initVars()
	{
		_fDelayOffset=0.0f;
		_fShowTime=_fRESERVE;
		_fHideTime=_fRESERVE;
	}
	
	public virtual void Show()
	{
		Util.WriteLog(this.GetType().ToString(),"Show()","class Scene: "+this.name.Split('.')[1] +", method Show must be overrided");
		
	}
	
	/// <summary>
	/// The object is switched on at once because a coroutine cannot start on an inactive
	/// GameObject. The elements wait for the old scene's hide time plus the reserve, e.g. a delay
	/// of 0.5 s starts them after 0.6 s.
	/// </summary>
	public virtual void ShowWithDealey(float _fDelay)
	{
		Util.WriteLog(this.GetType().ToString(),"Show()","class Scene: "+this.name.Split('.')[1] +", method Show must be overrided");
		
		Activate();
		StartCoroutine(WaitForActivateElements(_fDelay+_fRESERVE));
	}
	
	public virtual void Hide()
	{
		Util.WriteLog(this.GetType().ToString(),"Hide()","class Scene: "+this.name.Split('.')[1] +", method Hide must be overrided");
		
		Deactivate();
	}
	
	public virtual void HideWithDealey(float _fDelay)
	{
		Util.WriteLog(this.GetType().ToString(),"Show()","class Scene: "+this.name.Split('.')[1] +", method Show must be overrided");
		
		StartCoroutine(WaitForHideElements(_fDelay));
	}
	
	/// <summary>
	/// Elements start hiding at once, but the object is switched off only after the full hide time,
	/// so the animations are not cut off. An object that is already inactive cannot run the
	/// coroutine, so it is left as it is.
	/// </summary>
	public virtual void HideAndDeactivate()
	{
		HideAllElements();
		
		if(gameObject.activeInHierarchy){
			
			StartCoroutine(WaitForDeactivateElements());
		}
		
	}
	 
	IEnumerator WaitForActivateElements(float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		
		ShowAllElements();
	}
	
	IEnumerator WaitForHideElements(float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		
		HideAllElements();
	}
	
	IEnumerator WaitForDeactivateElements()
	{
		//hideTime from last animation element + reserve for all
		//need to hide all element first
		yield return new WaitForSeconds(_fHideTime+_fRESERVE);
		
		Deactivate();
	}

	
	public void RegisterAnimationElement(AudioVideoComponent _avElement)
	{
		_alSceneElements.Add(_avElement);
	}
	
	public void RemoveAnimationElement(AudioVideoComponent _avElement)
	{
		_alSceneElements.Remove(_avElement);
	}
	
	public void ClearAnimationElements()
	{
		_alSceneElements.Clear();
	}
	
	public System.Collections.ArrayList GetAllAnimationElements()
	{
		return _alSceneElements;
	}
	
	public virtual void FreeMemory()
	{
		
	}
	
	/// <summary>
	/// Linear search by GameObject name. It returns the first match in registration order, or null
	/// when nothing matches.
	/// </summary>
	public AudioVideoComponent GetComponentByName(string _sName)
	{	
		for(int i=0;i<_alSceneElements.Count;i++){
			
			AudioVideoComponent _scrElement=(_alSceneElements[i] as AudioVideoComponent);
			if(_scrElement!=null && _scrElement.name.Equals(_sName))
				return _scrElement;
			
		}
		
		return null;
	}
	
	/// <summary>
	/// The ID is the position in registration order. An out-of-range ID returns null instead of
	/// throwing.
	/// </summary>
	public AudioVideoComponent GetComponentByID(int _iID)
	{
		if(_iID<0 || _iID>=_alSceneElements.Count)
		{
			return null;
		}
		
		return 	(_alSceneElements[_iID] as AudioVideoComponent);
	}
	
	/// <summary>
	/// Chains the elements one after another, so each starts when the one before has finished plus
	/// the offset. E.g. lengths 0.5 and 0.3 with offset 0.1 give delays 0 and 0.6, and _fShowTime
	/// ends at 1.0.
	/// </summary>
	public void AutoSetShowElementsDelay()
	{
		//set show time to 0, that all element will start on beginning
		_fShowTime=0.0f;
		
		for(int i=0; i<_alSceneElements.Count; i++){
			AudioVideoComponent _element =(_alSceneElements[i] as AudioVideoComponent);
			
			if(_element!=null){
				
				//set show delay for next element
				_element.SetShowDelay(_fShowTime);
				
				//increment delay by last element animation time
				_fShowTime+=_element.GetShowAnimationLenght()+_fDelayOffset;

			}
		}
		
	}
	
	/// <summary>
	/// The same chaining for hiding. With _bReverse the last registered element gets delay 0 and
	/// hides first. The total goes into _fHideTime, which HideAndDeactivate and the scene
	/// controller wait on.
	/// </summary>
	public void AutoSetHideElementsDelay(bool _bReverse)
	{
		//set hide time to 0, that all element will start on beginning
		_fHideTime=0.0f;
		
		if(_bReverse){
			for(int i=_alSceneElements.Count-1; i>=0; i--){
				AudioVideoComponent _element=(_alSceneElements[i] as AudioVideoComponent);

				//set hide delay for next element
				_element.SetHideDelay(_fHideTime);
				
				//increment delay by last element animation time
				_fHideTime+=_element.GetShowAnimationLenght()+_fDelayOffset;	

			}
		}else{
			for(int i=0; i<_alSceneElements.Count; i++){
				AudioVideoComponent _element=(_alSceneElements[i] as AudioVideoComponent);
				
				//set hide delay for next element
				_element.SetHideDelay(_fHideTime);
				
				//increment delay by last element animation time
				_fHideTime+=_element.GetHideAnimationLenght()+_fDelayOffset;			
			}
		}	
	}
	
	/// <summary>
	/// Starts every non-null element in one pass. The staggering comes from the delays stored
	/// earlier through SetShowDelay.
	/// </summary>
	public void ShowAllElements()
	{
		for(int i=0;i<_alSceneElements.Count;i++){
			
			AudioVideoComponent _scrElement=(_alSceneElements[i] as AudioVideoComponent);

			if(_scrElement!=null){
				_scrElement.ShowWithDelay();
			}

		}
		
	}
	
	public void HideAllElements()
	{
		for(int i=0; i<_alSceneElements.Count; i++){
			AudioVideoComponent _scrElement=(_alSceneElements[i] as AudioVideoComponent);
			
			if(_scrElement!=null){	
				_scrElement.HideWithDelay();
			}
			
		}
	}
	
	/// <summary>
	/// Takes effect only on the next AutoSet...Delay call; delays already stored on elements are
	/// not recomputed.
	/// </summary>
	public void SetElementAnimatnionOffset(float _fOffset)
	{
		_fDelayOffset=_fOffset;
	}
	
	/// <summary>
	/// Overrides the computed total, which the scene controller uses to delay the next scene and to
	/// pause input.
	/// </summary>
	public void SetShowTime(float _fValue)
	{
		_fShowTime=_fValue;
	}
	
	public void SetHideTime(float _fValue)
	{
		_fHideTime=_fValue;
	}
	
	public float GetShowTime()
	{
		return _fShowTime;
	}

	public float GetHideTime()
	{
		return _fHideTime;
	}
	
	/// <summary>
	/// Show paths of subclasses and ShowWithDealey reach this, and Hide and HideAndDeactivate end
	/// in Deactivate.
	/// </summary>
	public virtual void Activate()
	{
		gameObject.SetActive(true);
	}
	
	public virtual void Deactivate()
	{
		gameObject.SetActive(false);
	}
	
	public virtual void PlayAnimationClip(Animation _animation, AnimationClip _clip)
	{
		// The clip is made the default first because Play without arguments plays the Animation's
		// default clip.
		_animation.clip=_clip;
		_animation.Play();
	}
	
	/// <summary>
	/// Setting the clip and calling Play restarts the source, which replaces whatever it was
	/// playing.
	/// </summary>
	public virtual void PlayAudioClip(AudioSource _source, AudioClip _clip)
	{
		_source.clip=_clip;
		_source.Play();	
	}
	
	public AppController GetApplicationController()
	{
		return _appController;
	}
	
	public eScenes GetScene()
	{
		return _eActualScene;
	}
	
	public eScenes GetParentScene()
	{
		return _eParentScene;
	}
	
	/// <summary>
	/// Subclasses read this through IsReverse when they compute hide delays, so it must be set
	/// before AutoSetHideElementsDelay.
	/// </summary>
	public void SetReverseAnimation(bool _bReverse)
	{
		_bReverseAnimation=_bReverse;
	}
	
	public bool IsReverse()
	{
		return _bReverseAnimation;
	}


		
}
