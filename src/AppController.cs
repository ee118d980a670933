/*
 * Boots the app from Awake: it initializes the config manager, takes each controller component
 * from the objects in _controllers and hands it this instance, then opens the home scene after a
 * short wait. Afterwards it is the hub other controllers use to reach one another and the loaded
 * configs. There are two input gates: _bEnableInput here only stops polling of the hardware back
 * key, while every button handler checks the buttons controller's own disable flag.
 */
using UnityEngine;
using System.Collections;

public class AppController : MonoBehaviour {

	public AppComponents _components;
	public Controllers _controllers;
	
	private ConfigManager _configManager;
	private bool _bEnablePremiumBuild;
	private bool _bEnableInput;
	private ButtonsController _scrControllerButtons;
	private CameraController _scrControllerCamera;
	private MusicController _scrControllerMusic;
	private ScenesController _scrControllerScenes;
	private ShakeCamera _scrShakeCamera;

	// Use this for initialization
	void Awake () {
		init ();
	}

	/// <summary>
	/// Back-key polling runs once per frame unless PauseInput has switched it off.
	/// </summary>
	void Update () {
		if(_bEnableInput)
		{
			_scrControllerButtons.HardwareBackButton();
		}
	}
	
	// Initialization
	void init()
	{
		initVars ();

		initManager ();
		// The config manager is initialized before any controller. Every controller is looked up
		// before any Init runs, so each getter below already returns a component during those Init
		// calls.
		initControllers ();
		
		StartCoroutine (WaitForShowMenu ());
	}

	// Show menu after 1 second
	IEnumerator WaitForShowMenu()
	{
		// Scaled game time, so the home scene appears about 1.05 seconds after start unless the
		// time scale is changed.
		yield return new WaitForSeconds(1.05f);
		_scrControllerScenes.SetSceneHome ();
	}

	void initVars()
	{
		_bEnableInput = true;
	}

	void initManager()
	{
		_configManager = _components._goManager.GetComponent<ConfigManager> ();
		_configManager.Init ();
	}
	
	void initControllers()
	{
		_scrControllerButtons = _controllers._goControllerButtons.GetComponent<ButtonsController> ();
		_scrControllerCamera = _controllers._goControllerCamera.GetComponent<CameraController> ();
		_scrControllerMusic = _controllers._goControllerMusic.GetComponent<MusicController> ();
		_scrControllerScenes = _controllers._goControllerScenes.GetComponent<ScenesController> ();

		_scrShakeCamera = _components._goMainCamera.GetComponent<ShakeCamera> ();
		
		_scrControllerButtons.Init (this);
		_scrControllerCamera.Init (this);
		_scrControllerScenes.Init (this);
		_scrControllerMusic.Init (this);
	}
	
	// Application pause
	void OnApplicationPause(bool _bPause)
	{
		// When the app goes to the background during the game scene, the back action runs, as with
		// the pause button.
		if(_bPause && _scrControllerScenes.IsGameScene())
		{
			_scrControllerButtons.BackButton();
		}
	}
	
	// Quit application/game
	public void QuitApplication()
	{
		Application.Quit ();
	}

	public void ShakeCamera()
	{
		_scrShakeCamera.startShake ();
	}
	
	// Pause input off when button get pressed
	public IEnumerator PauseInput(float _fDelay)
	{
		// Must be started with StartCoroutine; for example, a delay of 0.5 stops back-key polling
		// for half a second.
		_bEnableInput = false;
		yield return new WaitForSeconds(_fDelay);
		_bEnableInput = true;
	}

	public bool IsEnableMusic()
	{
		return GetMusicController ().IsEnableMusic ();
	}
	
	public bool IsEnableSounds()
	{
		return GetMusicController ().IsEnableSounds ();
	}
	
	public ButtonsController GetButtonController()
	{
		return _scrControllerButtons;
	}
	
	public ScenesController GetSceneController()
	{
		return _scrControllerScenes;
	}
	
	public MusicController GetMusicController()
	{
		return _scrControllerMusic;
	}
	
	public ConfigManager GetConfigManager()
	{
		return _configManager;
	}
	
	public AppConfig GetConfigApp()
	{
		return _configManager._confApp;
	}

	public LevelConfig GetConfigLevel()
	{
		return _configManager._confLevel;
	}
	
	public TextConfig GetConfigTexts()
	{
		return _configManager._confText;
	}

	public GameConfig GetConfigGame()
	{
		return _configManager._confGame;
	}
}
