/*
 * Runs the level preview screen. SetViewLevel stores the chosen level id and resource path in
 * TmpData, where SceneGameOver later reads the id. It then refreshes the title and passes the
 * level loaded from that path to the QuickViewController on this object. Init must run before
 * SetViewLevel, because it caches the components and calls QuickViewController.Init with this
 * scene.
 */
using UnityEngine;

[System.Serializable]
public class SceneLevelComponents{
	public GameObject _goBtnBack;
	public GameObject _goBtnPlay;
	public GameObject _goFntTitle;
	public GameObject _goUnvWindow;
}

public class SceneLevel : Scene{
	/*Components*/
	public SceneLevelComponents _components;
	private ButtonFuncion _scrBtnBack;
	private ButtonFuncion _scrBtnPlay;
	private EasyFontTextMesh _fntLevelTitle;
	private UniversalAVComponents _scrUnvWindow;
	private QuickViewController _scrQuickViewController;
	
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
		// Taken from the scene object itself, not from _components.
		_scrQuickViewController = GetComponent<QuickViewController>();
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrBtnPlay = _components._goBtnPlay.GetComponent<ButtonFuncion>();
		_fntLevelTitle = _components._goFntTitle.GetComponent<EasyFontTextMesh>();
		_scrUnvWindow = _components._goUnvWindow.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts(){
		_scrBtnBack.Init();
		_scrBtnPlay.Init();
		_scrUnvWindow.Init();
		_scrQuickViewController.Init(this);
		RegisterAnimationElement(_scrBtnBack);
		RegisterAnimationElement(_scrUnvWindow);
		RegisterAnimationElement(_scrBtnPlay);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}
	
	public void SetViewLevel(int _iTmpLevel){
		// Example: level 7 gives the path "Stage_00/_level_7". The load below builds the same
		// string again.
		TmpData._iLevelId = _iTmpLevel;
		TmpData._sLevelPath = "Stage_00/_level_" + _iTmpLevel;
		// reloadTitle ignores its argument and reads TmpData._iLevelId, so it must run after the
		// assignment above.
		reloadTitle(_iTmpLevel);
		_scrQuickViewController.Show(_appController.GetConfigManager().loadLevelWithPath("Stage_00/_level_" + _iTmpLevel, false));
	}
	
	private void reloadTitle(int _iLevelNum){
		// Size and text come from the same configured level key, followed by the level id.
		_fntLevelTitle.Size = _appController.GetConfigTexts().getTextHeight(TextConfig._TEXT_LEVEL);
		_fntLevelTitle.Text = _appController.GetConfigTexts().getString(TextConfig._TEXT_LEVEL) + " " + TmpData._iLevelId;
	}
	
	public override void Show(){
		Activate();
		base.Show();
		ShowAllElements();
	}
	
	public override void Hide(){
		HideAllElements();
		base.Hide();
	}
}
