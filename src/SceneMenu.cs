/*
 * Runs the main menu: play, music, instructions, about and quit buttons plus a logo. Init caches
 * each ButtonFuncion and the logo's UniversalAVComponents and calls Init on each. It registers all
 * six with RegisterAnimationElement before the automatic show and hide delays are set. The music
 * button's sprite is read from the music controller at init and again before each Show or
 * ShowWithDealey, so it shows the current setting whenever the menu appears.
 */
using UnityEngine;

/// <summary>
/// Each object is wired in the inspector. initComponents calls GetComponent on every one, so all
/// must be assigned.
/// </summary>
[System.Serializable]
public class MenuComponents{
	public GameObject _goUnvLogo;
	public GameObject _goBtnPlay;
	public GameObject _goBtnMusic;
	public GameObject _goBtnInstructions;
	public GameObject _goBtnAbout;
	public GameObject _goBtnQuit;
}

public class SceneMenu : Scene{
	/*Components*/
	public MenuComponents _components;
	
	/*Scripts*/
	private ButtonFuncion _scrBtnPlay;
	private ButtonFuncion _scrBtnMusic;
	private ButtonFuncion _scrBtnInstr;
	private ButtonFuncion _scrBtnAbout;
	private ButtonFuncion _scrBtnQuit;
	private UniversalAVComponents _scrUnvLogo;
	
	public override void Init(AppController _controller){
		// The base Init runs first, then the local setup, which depends on the cached components.
		base.Init(_controller);
		initVars();
		initComponents();
		initScripts();
	}
	
	private void initVars(){
		SetReverseAnimation(false);
	}
	
	private void initComponents(){
		_scrBtnPlay = _components._goBtnPlay.GetComponent<ButtonFuncion>();
		_scrBtnMusic = _components._goBtnMusic.GetComponent<ButtonFuncion>();
		_scrBtnInstr = _components._goBtnInstructions.GetComponent<ButtonFuncion>();
		_scrBtnAbout = _components._goBtnAbout.GetComponent<ButtonFuncion>();
		_scrBtnQuit = _components._goBtnQuit.GetComponent<ButtonFuncion>();
		_scrUnvLogo = _components._goUnvLogo.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts(){
		_scrBtnPlay.Init();
		_scrBtnMusic.Init();
		_scrBtnInstr.Init();
		_scrBtnAbout.Init();
		_scrBtnQuit.Init();
		_scrUnvLogo.Init();
		// The first sprite update, taken from the music controller's current state.
		_scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());
		RegisterAnimationElement(_scrBtnPlay);
		RegisterAnimationElement(_scrBtnMusic);
		RegisterAnimationElement(_scrBtnInstr);
		RegisterAnimationElement(_scrBtnAbout);
		RegisterAnimationElement(_scrBtnQuit);
		RegisterAnimationElement(_scrUnvLogo);
		// Called only after all six elements are registered.
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());	
	}
	
	private void reloadSoundButtonGraphics(){
		// Reads the setting from the music controller, not from the app controller's
		// IsEnableMusic.
		_scrBtnMusic.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());	
	}

	public override void ShowWithDealey(float _fDelay){
		reloadSoundButtonGraphics();
		base.ShowWithDealey(_fDelay);
	}
	
	public override void Show(){
		// The refresh happens before Activate, so the first visible frame already has the right
		// sprite.
		reloadSoundButtonGraphics();
		Activate();
		base.Show();
		ShowAllElements();
	}
	
	public override void Hide(){
		// Elements are hidden first, then the base Hide runs.
		HideAllElements();
		base.Hide();
	}
}
