/*
 * Switches between the app's screens. It holds one script per screen, initialises and hides them
 * all at start, and swaps the visible one through SetActualScene, which hides the old scene and
 * shows the new one after the old one's hide time while input is paused. _eActualScene and
 * _scrSceneActual track the screen on display. _bSceneGame marks a game in progress, and this
 * sends Back from the instruction and about screens to the pause screen. CallPrewiousScene handles
 * Back: it quits from the menu and otherwise lets setPrewiousScene pick the previous screen.
 */
using UnityEngine;
using System.Collections;

public enum eScenes {_eSceneEmpty, _eSceneMenu, _eSceneSelectLevel, _eSceneGame, _eSceneGamePause, _eSceneGameOver, _eSceneInstruction, _eSceneAbout, _eSceneLevel}

public class ScenesController : MonoBehaviour {
	
	public ApplicationScenes _scenes;
	[Header("Actual showed scene")]
	public eScenes _eActualScene;
	
	private AppController _appController;
	
	private Scene _scrSceneActual;
	private SceneMenu _scrSceneMenu;
	private SceneSelectLevel _scrSceneSelectLevel;
	public SceneGame _scrSceneGame;
	private SceneGamePause _scrSceneGamePause;
	private SceneGameOver _scrSceneGameOver;
	private SceneInstruction _scrSceneInstruction;
	private SceneAbout _scrSceneAbout;
	private SceneLevel _scrSceneLevel;
	
	
	/// <summary>
	/// Set when pause is entered straight from the game, and cleared on going home, entering game
	/// over, or entering pause from another screen.
	/// </summary>
	public bool _bSceneGame;
	
	public void Init(AppController _AppController){
		
		_appController=_AppController;
		
		initVars();
		
		initComponents();
		
		initScenes();
		
		// Runs after every scene is initialised, so no scene is visible until a SetScene call.
		deactivateScene();
		
		
	}
	
	private void initVars()
	{
		_scrSceneActual=null;
		
		setScene(eScenes._eSceneEmpty);
		
	}
	
	private void initComponents()
	{
		_scrSceneMenu=_scenes._goSceneMenu.GetComponent<SceneMenu>();
		_scrSceneSelectLevel=_scenes._goSceneSelectLevel.GetComponent<SceneSelectLevel>();
		_scrSceneGame=_scenes._goSceneGame.GetComponent<SceneGame>();
		_scrSceneGamePause=_scenes._goSceneGamePause.GetComponent<SceneGamePause>();
		_scrSceneGameOver=_scenes._goSceneGameOver.GetComponent<SceneGameOver>();
		_scrSceneInstruction=_scenes._goSceneInstruction.GetComponent<SceneInstruction>();
		_scrSceneAbout=_scenes._goSceneAbout.GetComponent<SceneAbout>();
		_scrSceneLevel=_scenes._goSceneLevel.GetComponent<SceneLevel>();
	}
	
	private void initScenes()
	{
		_scrSceneMenu.Init(_appController);
		_scrSceneSelectLevel.Init(_appController);
		_scrSceneGame.Init(_appController);
		_scrSceneGamePause.Init(_appController);
		_scrSceneGameOver.Init(_appController);
		_scrSceneInstruction.Init(_appController);
		_scrSceneAbout.Init(_appController);
		_scrSceneLevel.Init(_appController);
		
	}
	
	private void deactivateScene()
	{
		_scrSceneMenu.Deactivate();
		_scrSceneSelectLevel.Deactivate();
		_scrSceneGame.Deactivate();
		_scrSceneGamePause.Deactivate();
		_scrSceneGameOver.Deactivate();
		_scrSceneInstruction.Deactivate();
		_scrSceneAbout.Deactivate();
		_scrSceneLevel.Deactivate();
	}

	public void SetSceneHome()
	{
		// With no old scene, the menu shows at once without a wait.
		SetActualScene(eScenes._eSceneMenu,_scrSceneMenu,null);
	}
	
	public void SetSceneHomeFromGame()
	{
		// Frees the board before leaving, and the game flag is cleared after the switch.
		FreeGame();
		
		SetActualScene(eScenes._eSceneMenu,_scrSceneMenu,_scrSceneActual);
		
		
		SetSceneGame(false);
	}
	
	public void SetSceneAbout()
	{
		SetActualScene(eScenes._eSceneAbout,_scrSceneAbout,_scrSceneActual);
	}
	
	public void SetSceneInstruction()
	{
		SetActualScene(eScenes._eSceneInstruction,_scrSceneInstruction,_scrSceneActual);
	}
	
	public void SetSceneSelectLevels()
	{
		SetActualScene(eScenes._eSceneSelectLevel,_scrSceneSelectLevel,_scrSceneActual);
	}
	
	public void SetSceneLevel(int _iSelectedLevel)
	{
		// The level is set before the switch so the scene shows the chosen level.
		_scrSceneLevel.SetViewLevel( _iSelectedLevel);
		SetActualScene(eScenes._eSceneLevel,_scrSceneLevel,_scrSceneActual);
	}
	
	public void SetSceneGame(string _sLevelPath)
	{
		SetActualScene(eScenes._eSceneGame,_scrSceneGame,_scrSceneActual);
		
		// Both show paths switch the game object on at once, so the level loads into an active
		// scene while its element delays run.
		_scrSceneGame.StartGame(_sLevelPath);
	}
	
	public void SetSceneGameRestart()
	{
		SetActualScene(eScenes._eSceneGame,_scrSceneGame,_scrSceneActual);
		// RestartGame frees and reloads the stored level after the switch.
		_scrSceneGame.RestartGame();
	}
	
	public void SetSceneGamePause()
	{
		if(_eActualScene==eScenes._eSceneGame){
			SetSceneGame(true);
		}
		else {
			SetSceneGame(false);
		}
		
		SetActualScene(eScenes._eSceneGamePause,_scrSceneGamePause,_scrSceneActual);
	}
	
	public void SetSceneGameOver(eGameMode _eMode, bool _bWin, int _iEarnedScore, int _iEarnedStars){	
		_scrSceneGameOver.SetGameOverProperties(_eMode,_bWin,_iEarnedScore,_iEarnedStars);
		
		// The old scene is always the game scene here, whatever _scrSceneActual holds.
		SetActualScene(eScenes._eSceneGameOver,_scrSceneGameOver,_scrSceneGame);
		
		// The game has ended, so Back from the screens after it no longer leads to the pause scene.
		SetSceneGame(false);
	}
	
	public void HideSceneLevelGoals()
	{
		_scrSceneGame.HideGoal();
	}
	
	public bool IsLevelWin()
	{
		return _scrSceneGameOver.IsWinLevel();
	}
	
	public void SetActualScene(eScenes _eScene, Scene _scrNewScene, Scene _scrOldScene)
	{
		float _fTimeOffset=0.0f;
		
		// The match is on the GameObject name, so a renamed pause object takes the normal branch.
		// In this branch only the pause scene is hidden: the game scene is not shown here and no
		// input pause starts, and setPrewiousScene switches the game object back on through
		// ReturnToGame.
		if(_scrOldScene!=null && _eScene==eScenes._eSceneGame 
			&& _scrOldScene.name.Equals("3.SceneGamePause") )
		{
			_eActualScene=_eScene;
			
			//if we got an old scene, get it's element animation time and hide it
			if(_scrOldScene!=null){
				//get hideTime for new Delay on the game scene
				_fTimeOffset=_scrOldScene.GetHideTime();
				
				_scrOldScene.HideAndDeactivate();
			}	
			
			//set new scene parameters
			_scrSceneActual=_scrNewScene;
			
		}
		else{
			_eActualScene=_eScene;
			
			//if we got an old scene, get it's element animation time and hide it
			if(_scrOldScene!=null){
				//get hideTime for new Delay on the game scene
				_fTimeOffset=_scrOldScene.GetHideTime();
				_scrOldScene.HideAndDeactivate();
			}
			
			//set new scene parameters
			_scrSceneActual=_scrNewScene;
			
			//if we got an old scene, show the new one with a delay
			if(_scrOldScene!=null){
				// The new scene shows after the old one's hide time, and input is blocked for that
				// time plus the new scene's show time, e.g. hide 0.8 s and show 1.0 s block input
				// for 1.8 s.
				_scrSceneActual.ShowWithDealey(_fTimeOffset);
				
				StartCoroutine( _appController.PauseInput(_fTimeOffset+_scrSceneActual.GetShowTime()) );
			}
			else {
				// For the first scene there is no wait, and input is paused only for its show
				// time.
				_scrSceneActual.Show();
				StartCoroutine( _appController.PauseInput(_scrSceneActual.GetShowTime()) );
			}
			
			
		}
	}
	
	private void setPrewiousScene()
	{
		
		// Leaving game over frees the board before moving on.
		if(_eActualScene==eScenes._eSceneGameOver){
			FreeGame();
		}
		
		if(_bSceneGame)//if set true, the actual game scene going on
		{
			
			// While a game is in progress, instruction and about lead back to pause, and every
			// other screen goes to the current scene's parent.
			if(_eActualScene==eScenes._eSceneInstruction){
				
				SetActualScene(
					eScenes._eSceneGamePause
					,getScene(_scrSceneActual.GetScene())
					,_scrSceneActual);
			}

			else if(_eActualScene==eScenes._eSceneAbout){
				SetActualScene(
					eScenes._eSceneGamePause
					,getScene(_scrSceneActual.GetScene())
					,_scrSceneActual);
			}
			else {
				
				if(_eActualScene==eScenes._eSceneGame){
					// Leaving the game switches its object off at once instead of waiting for its
					// hide animation.
					_scrSceneGame.gameObject.SetActive(false);
					
				}
				
				SetActualScene(_scrSceneActual.GetParentScene()
					,getScene(_scrSceneActual.GetScene())
					,_scrSceneActual);
					
				// Checked after the switch, so this is the new scene. Arriving at the game
				// switches its object back on 1.2 s later.
				if(_eActualScene==eScenes._eSceneGame){
					
					StartCoroutine(ReturnToGame());
				}
			}
		}
		else //its a complete normal walkthrough 
		{
			if(_eActualScene==eScenes._eSceneGame){
				// Back from the game without the flag sets it first, so the game counts as in
				// progress from here on.
				SetSceneGame(true);
				_scrSceneGame.gameObject.SetActive(false);
				
			}
			else if(_eActualScene==eScenes._eSceneGamePause){
				Debug.Log("PS 8");
				// Started before the switch, and the game object comes back on 1.2 s later.
				StartCoroutine(ReturnToGame());
			}
			
			SetActualScene(_scrSceneActual.GetParentScene()
				,getScene(_scrSceneActual.GetScene())
				,_scrSceneActual);
		}
		
	}
	
	IEnumerator ReturnToGame()
	{
		// A fixed wait that does not depend on the hide times used by SetActualScene.
		yield return new WaitForSeconds(1.2f);
		_scrSceneGame.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Chooses the target from _eActualScene. Instruction and about go to pause during a game and
	/// to the menu otherwise, game over and level go to level selection, the game goes to pause,
	/// and pause goes to the game.
	/// </summary>
	private Scene getScene(eScenes _scene)
	{
		if(_eActualScene==eScenes._eSceneMenu){
			return _scrSceneMenu;
		}
		else if(_eActualScene==eScenes._eSceneInstruction){
			if(_bSceneGame){
				return _scrSceneGamePause;
			}
			else {
				return _scrSceneMenu;
			}
		}else if(_eActualScene==eScenes._eSceneAbout){
			if(_bSceneGame){
				return _scrSceneGamePause;
			}
			else {
				return _scrSceneMenu;
			}
		}
		else if(_eActualScene==eScenes._eSceneSelectLevel){
			return _scrSceneMenu;
		}
		else if(_eActualScene==eScenes._eSceneGame){
			return _scrSceneGamePause;
		}
		else if(_eActualScene==eScenes._eSceneGamePause)
		{
			return _scrSceneGame;
		}
		else if(_eActualScene==eScenes._eSceneGameOver){
			return _scrSceneSelectLevel;
		}
		else if (_eActualScene==eScenes._eSceneLevel){
			return _scrSceneSelectLevel;
		}
		else{
			return _scrSceneMenu;
		}
	}
	
	public void CallPrewiousScene()
	{	
		if(_eActualScene==eScenes._eSceneMenu){
			// Back on the menu quits the app instead of switching scenes.
			_appController.QuitApplication();
		}
		else{
			setPrewiousScene();
		}	
	}
	
	public bool IsGameScene()
	{
		return _eActualScene==eScenes._eSceneGame;
		
	}

	
	private void setScene(eScenes _eNewScene)
	{
		_eActualScene=_eNewScene;
	}
	
	public eScenes GetActualScene()
	{
		return _eActualScene;
	}
	
	public void FreeSceneMemory()
	{
		_scrSceneActual.FreeMemory();
	}
	
	public void FreeGame()
	{
		_scrSceneGame.FreeMemory();
	}
	
	private void SetSceneGame(bool _enable)
	{
		_bSceneGame=_enable;
	}
	
}
