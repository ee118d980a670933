/*
 * Receives UI callbacks from tk2d buttons and the Android back key, and turns them into scene,
 * music and app actions through the AppController passed to Init. Every handler returns at once
 * while SetDisableInput(true) is in force, so that flag mutes the whole UI. Press, release and
 * click events go to the Button component on the touched object, together with the current sounds
 * setting. Menu handlers call the scene or music controller instead, and the end-of-game handlers
 * use IsLevelWin to pick next level, restart or home.
 */
using UnityEngine;

public class ButtonsController : MonoBehaviour {

	private AppController _appController;
	private bool _bDisableInput;

	public void Init(AppController _AppController)
	{
		SetAppController (_AppController);
	}
	
	public void SetAppController(AppController _AppController)
	{
		_appController = _AppController;
	}
	
	public void SetDisableInput(bool _bDisable)
	{
		_bDisableInput = _bDisable;
	}
	
	public bool IsDisableInput()
	{
		return _bDisableInput;
	}
	
	// Callback from button - on pressed
	public void ButtonPressed(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;
		
		// An object without a Button component is logged and ignored instead of causing an
		// exception.
		Button _btnTmp = _item.gameObject.GetComponent<Button> ();
		if(_btnTmp == null)
		{
			Util.WriteLog (this.GetType ().ToString (), "#ButtonPressed", "Missing button script");
			return;
		}
		
		_btnTmp.Pressed (_appController.IsEnableSounds());
	}
	// Callback from button - on released
	public void ButtonReleased(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;
		
		Button _btnTmp = _item.gameObject.GetComponent<Button> ();
		if(_btnTmp == null)
		{
			Util.WriteLog (this.GetType ().ToString (), "#ButtonPressed", "Missing button script");
			return;
		}
		
		_btnTmp.Released (_appController.IsEnableSounds());
	}
	// Callback from button - on clicked
	public void ButtonClicked(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;
		
		Button _btnTmp = _item.gameObject.GetComponent<Button> ();
		if(_btnTmp == null)
		{
			Util.WriteLog (this.GetType ().ToString (), "#ButtonPressed", "Missing button script");
			return;
		}
		
		_btnTmp.Clicked (_appController.IsEnableSounds());
	}

	// Android hardware button back
	public void HardwareBackButton()
	{
		if(IsDisableInput())
			return;
		
		// Unity reports the Android back key as Escape; GetKeyDown is true only in the frame the
		// key goes down, so one press goes back one scene.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			_appController.GetSceneController ().CallPrewiousScene();
		}
	}
	
	// Return to previous scene
	public void BackButton()
	{
		if(IsDisableInput())
			return;

		_appController.GetSceneController ().CallPrewiousScene();
	}

	#region startScene
	public void ButtonPlayMenu(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;

		_appController.GetSceneController ().SetSceneSelectLevels ();
	}
	
	public void ButtonAboutMenu(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;
		
		_appController.GetSceneController ().SetSceneAbout();
	}
	
	public void ButtonInstMenu(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;
		
		_appController.GetSceneController ().SetSceneInstruction ();
	}
	
	public void ButtonSwitchMusic(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;
		
		_item.GetComponent<ButtonFuncion>().ChangeButtonMusicSprite(_appController.GetMusicController ().SwitchMusic());
	}
	#endregion

	#region level select menu scene
	public void ButtonSelectLevel(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;

		// Buttons of locked levels do nothing.
		if(!_item.GetComponent<ButtonLevel>().IsUnlocked())
			return;
		
		_appController.GetSceneController ().SetSceneLevel (_item.GetComponent<ButtonLevel>().GetLevelNum());
	}
	#endregion
	
	#region level selected 
	public void ButtonPlaySelectedLevel(tk2dUIItem _item)
	{
		if(IsDisableInput())
			return;
		
		// Starts the fade from menu music to game music before loading the level stored in
		// TmpData._sLevelPath.
		_appController.GetMusicController ().PlayGame ();
		_appController.GetSceneController ().SetSceneGame(TmpData._sLevelPath);
	}
	
	public void ButtonHideLevelGoals()
	{
		if(IsDisableInput())
			return;
		
		_appController.GetSceneController ().HideSceneLevelGoals ();
	}
	#endregion

	#region game scene & game pause scene
	public void ButttonRestartLevelPause()
	{
		if(IsDisableInput())
			return;

		// The game scene object is made active before SetSceneGameRestart runs.
		_appController.GetSceneController ()._scenes._goSceneGame.SetActive (true);
		_appController.GetSceneController ().SetSceneGameRestart();
	}

	public void ButtonsInstPause()
	{
		if(IsDisableInput())
			return;
		
		_appController.GetSceneController ().SetSceneInstruction();
	}

	public void ButtonAboutPause()
	{
		if(IsDisableInput())
			return;
		
		// Frees the game, starts the fade to menu music, and then returns to the home scene.
		_appController.GetSceneController ().FreeGame ();
		_appController.GetMusicController ().PlayMenu ();
		_appController.GetSceneController ().SetSceneHomeFromGame();
	}
	#endregion

	public void ButtonNextOrRestart()
	{
		if (IsDisableInput ())
						return;

		// A win on a level below 60 frees the game and opens the next level, so a win on 59 opens
		// 60. A win on level 60 or higher, or any loss, restarts the current level.
		if (_appController.GetSceneController ().IsLevelWin ()) {
			if (TmpData._iLevelId < 60) {
						_appController.GetSceneController ().FreeGame ();
						_appController.GetSceneController ().SetSceneLevel (TmpData._iLevelId + 1);
			} else {
				_appController.GetSceneController ().SetSceneGameRestart ();
			}
		} else {
						_appController.GetSceneController ().SetSceneGameRestart ();
				}
	}
	
	public void ButtonHomeOrRestart()
	{
		if (IsDisableInput ())
						return;

		// The reverse of ButtonNextOrRestart: a win restarts, and a loss frees the game and goes
		// home.
		if (_appController.GetSceneController ().IsLevelWin ()) {
				_appController.GetSceneController ().SetSceneGameRestart ();
		} else {
				_appController.GetSceneController ().FreeGame ();
				_appController.GetSceneController ().SetSceneHomeFromGame ();
		}
	}

	public void ButtonQuitGame()
	{
		if (IsDisableInput ())
						return;

		_appController.QuitApplication ();
	}

	// The pause button does what Back does in a game: the pause screen, the game stopped.
	public void ButtonPauseGame()
	{
		// Goes through BackButton, so it is blocked as well while input is disabled.
		BackButton ();
	}
}
