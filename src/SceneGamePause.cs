/*
 * Runs the pause menu: restart, music, instructions, about and back buttons plus a logo. Init
 * caches each button's ButtonFuncion and the logo's UniversalAVComponents and calls Init on each.
 * It registers all six with RegisterAnimationElement before AutoSetShowElementsDelay and
 * AutoSetHideElementsDelay are called. The music button's sprite is set from the music controller
 * at init and again on every Show or ShowWithDealey, so it matches the current music setting
 * whenever the screen appears.
 */
using UnityEngine;

/// <summary>
/// Every object must be assigned in the inspector, since initComponents calls GetComponent on each
/// one.
/// </summary>
[System.Serializable]
public class SceneGamePauseComponents{
	public GameObject _goUnvLogo;
	public GameObject _goBtnRestart;
	public GameObject _goBtnMusic;
	public GameObject _goBtnInstructions;
	public GameObject _goBtnAbout;
	public GameObject _goBtnBack;
}

public class SceneGamePause : Scene{
	/*Components*/
	public SceneGamePauseComponents _components;
	
	/*Scripts*/
	private ButtonFuncion _scrBtnRestart;
	private ButtonFuncion _scrBtnMusic;
	private ButtonFuncion _scrBtnInstr;
	private ButtonFuncion _scrBtnAbout;
	private ButtonFuncion _scrBtnBack;
	private UniversalAVComponents _scrUnvLogo;
	
	public override void Init(AppController _controller){
		// The components must be cached in initComponents before initScripts uses them.
		base.Init(_controller);
		initVars();
		initComponents();
		initScripts();
	}
	
	private void initVars(){
		SetReverseAnimation(false);
	}
	
	private void initComponents(){
		_scrBtnRestart = _components._goBtnRestart.GetComponent<ButtonFuncion>();
		_scrBtnMusic = _components._goBtnMusic.GetComponent<ButtonFuncion>();
		_scrBtnInstr = _components._goBtnInstructions.GetComponent<ButtonFuncion>();
		_scrBtnAbout = _components._goBtnAbout.GetComponent<ButtonFuncion>();
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrUnvLogo = _components._goUnvLogo.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts(){
		_scrBtnRestart.Init();
		_scrBtnMusic.Init();
		_scrBtnInstr.Init();
		_scrBtnAbout.Init();
		_scrBtnBack.Init();
		_scrUnvLogo.Init();
		// The sprite reflects the music controller's setting at the time of this call.
		_scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());
		RegisterAnimationElement(_scrBtnRestart);
		RegisterAnimationElement(_scrBtnMusic);
		RegisterAnimationElement(_scrBtnInstr);
		RegisterAnimationElement(_scrBtnAbout);
		RegisterAnimationElement(_scrBtnBack);
		RegisterAnimationElement(_scrUnvLogo);
		// Called after all registrations, so every registered element exists when the delays are
		// set.
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());	
	}
	
	private void reloadSoundButtonGraphics(){
		_scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());	
	}

	public override void ShowWithDealey(float _fDelay){
		reloadSoundButtonGraphics();
		base.ShowWithDealey(_fDelay);
	}
	
	public override void Show(){
		// The sprite is refreshed before Activate and the base Show, so the button appears with
		// the current state.
		reloadSoundButtonGraphics();
		Activate();
		base.Show();
		ShowAllElements();
	}
	
	public override void Hide(){
		// The registered elements are hidden before the base Hide runs.
		HideAllElements();
		base.Hide();
	}
}
