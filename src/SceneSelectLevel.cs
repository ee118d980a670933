/*
 * Runs the level select screen. initComponents builds one ButtonLevel per object in
 * _components._goBtnLevels and applies the shared prefab's transform to each through
 * SetPropertiesFromPrefab. Only the centre panel and the back button are registered with
 * RegisterAnimationElement; the level buttons are not. Show and ShowWithDealey both call Reload on
 * every level button before anything else.
 */
using UnityEngine;

public class SceneSelectLevel : Scene{
	
	/*Components*/
	public SelectLevelsComponenet _components;
	private ButtonFuncion _scrBtnBack;
	private ButtonLevel[] _scrBtnLevels;
	private UniversalAVComponents _scrUnvCenter;
	
	public override void Init(AppController _controller){
		base.Init(_controller);
		initVars();
		initComponents();
		initScripts();
	}
	
	private void initVars(){
		SetReverseAnimation(false);
	}
	
	private void initComponents(){
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		// The array matches the inspector list. An empty list gives no level buttons, and every
		// loop over them is skipped.
		_scrBtnLevels = new ButtonLevel[_components._goBtnLevels.Length];
		for(int i = 0; i < _components._goBtnLevels.Length; i++){
			_scrBtnLevels[i] = _components._goBtnLevels[i].GetComponent<ButtonLevel>();
			// Every button takes its properties from the same prefab transform.
			_scrBtnLevels[i].SetPropertiesFromPrefab(_components._goBtnLevelPrefab.transform);
		}
		_scrUnvCenter = _components._goUnvCenter.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts(){
		_scrBtnBack.Init();
		// Each level button's Init runs after all of them have received the prefab properties.
		for(int i= 0; i < _scrBtnLevels.Length; i++){
			_scrBtnLevels[i].Init();
		}
		_scrUnvCenter.Init();
		RegisterAnimationElement(_scrUnvCenter);
		RegisterAnimationElement(_scrBtnBack);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}
	
	private void reloadContent(){
		for(int i = 0; i < _scrBtnLevels.Length; i++){
			_scrBtnLevels[i].Reload();
		}
	}
	
	public override void Show(){
		// Reloaded before Activate, so the buttons are refreshed before they appear.
		reloadContent();
		Activate();
		base.Show();
		ShowAllElements();
	}
	
	public override void ShowWithDealey(float _fDelay){
		reloadContent();
		base.ShowWithDealey(_fDelay);
	}
	
	public override void Hide(){
		HideAllElements();
		base.Hide();
	}
	
	
}
