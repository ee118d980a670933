/*
 * Runs the play screen around a board component. StartGame loads the level config, resets the
 * counters, hands the config to the board and shows the goal window, and HideGoal starts play and
 * the mode's top-bar animation. Progress arrives through the public counter methods, and each of
 * them redraws every label. Update counts down time mode only between start and end. EndGame marks
 * the end, which stops the clock, and passes the mode, result, score and stars to the scene
 * controller.
 */
using UnityEngine;

/// <summary>
/// The integer value of each mode indexes the rules, goals and indicator clip arrays in showGoal
/// and getModeClip. Adding or reordering a mode means changing those arrays in the same order.
/// </summary>
public enum eGameMode {_eGameModeMoves, _eGameModeTime, _eGameModeBlocks, _eGameModeDownfall, _eGameModeEscape}

[System.Serializable]
public class SceneGameComponents{
	public GameObject _goScene;
	
	public GameObject _goGame;

	public GameObject _goRulesTime;
	public GameObject _goRulesMoves;
	public GameObject _goRulesBlocks;
	public GameObject _goRulesDownfall;
	public GameObject _goRulesEscape;
	public GameObject _goModeLblMoves;
	public GameObject _goModeLblTime;
	public GameObject _goModeLblBlocksBlocks;
	public GameObject _goModeLblBlocksMoves;
	public GameObject _goModeLblDownfallFalls;
	public GameObject _goModeLblDownfallMoves;
	public GameObject _goModeLblEscapeEscp;
	public GameObject _goModeLblEscapelMoves;
	public GameObject _goScore;
	public GameObject _goDowngfallTarget;

	public GameObject _goStarBar;
	public GameObject _goProgressBar;
	public GameObject _goStarEffect1;
	public GameObject _goStarEffect2;
	public GameObject _goStarEffect3;

	public GameObject _goHappyMoment;
	public GameObject _goGameTopBar;

	public GameObject _goWinGoal;
	public GameObject _goWinRules;

	public GameObject _goPauseBtn;

	public GameObject _goTimeFg;
	public GameObject _goTimeBg;
	public GameObject _goMoveLess;
	public GameObject _goStar1;
	public GameObject _goStar2;
	public GameObject _goStar3;

	public GameObject _goUnvGameArea;
	public GameObject _goUnvTopArea;

	~SceneGameComponents() {}
	
};

[System.Serializable]
public class IndicatorAnimInfo{
	public AnimationClip _moves;
	public AnimationClip _block;
	public AnimationClip _escape;
	public AnimationClip _downfall;
	public AnimationClip _time;
}

[System.Serializable]
public class SoundGameInfo
{
	public AudioClip _acSwap;
	public AudioClip _acSwapBack;
	
	public AudioClip[] _acJewelsDestroy;

	public AudioClip _acBombClassic;
	public AudioClip _acBombCross;
	public AudioClip _acBombSpectrum;
	public AudioClip _acBombSpectrumFireball;

	public AudioClip _acMessageExcellent;
	public AudioClip _acMessageGreat;
	public AudioClip _acMessagePerfect;
	public AudioClip _acMessageHappyMoment;
	
	public AudioClip _acStarOne;
	public AudioClip _acStarTwo;
	public AudioClip _acStarThree;
	public AudioClip _acTime;
	public AudioClip _acTutorial;

	

}

/// <summary>
/// The play screen: the goal window with the mode's rules and goal, the score, the mode's counters,
/// the star bar and the time, and the end of the game, won or lost, with its stars.
/// </summary>
public class SceneGame : Scene{

	/*Components*/
	public SceneGameComponents _components;
	public IndicatorAnimInfo _indicatorAnimations;
	public SoundGameInfo _sounds;

	/*Scripts*/
	private Game _scrGame;
	private ButtonFuncion _scrBtnPause;
	private UniversalAVComponents _scrUnvGameArea;
	private UniversalAVComponents _scrUnvTopArea;
	private AudioSource _audioSource;

	/*Vars*/
	private LevelConfig _confLevel;
	/// <summary>
	/// Kept so that RestartGame can reload the same level.
	/// </summary>
	private string _sLevelPath;
	/// <summary>
	/// _iMoves counts down from the level's moves, while _iBlocks, _iDownfalls and _iEscapes count
	/// up toward _confLevel._iGoal. _iStars holds the stars already shown, so star effects fire
	/// only when a star is newly reached.
	/// </summary>
	private int _iScore, _iStars, _iMoves, _iBlocks, _iDownfalls, _iEscapes;
	/// <summary>
	/// Seconds left in time mode, starting from the level's _iSeconds.
	/// </summary>
	private float _fTime;
	/// <summary>
	/// _bStarted is set once the goal window is dismissed, and _bEnded is set by EndGame to stop
	/// the countdown.
	/// </summary>
	private bool _bStarted, _bEnded;

	public override void Init(AppController _controller){
		// The base Init must run first because it creates the element list that initScripts
		// registers into.
		base.Init(_controller);
		initComponents();
		initScripts();
	}

	private void initComponents(){
		_audioSource = GetComponent<AudioSource>();
		_scrGame = _components._goGame.GetComponent<Game>();
		_scrBtnPause = _components._goPauseBtn.GetComponent<ButtonFuncion>();
		_scrUnvGameArea = _components._goUnvGameArea.GetComponent<UniversalAVComponents>();
		_scrUnvTopArea = _components._goUnvTopArea.GetComponent<UniversalAVComponents>();
	}

	private void initScripts(){
		_scrBtnPause.Init();
		_scrUnvGameArea.Init();
		_scrUnvTopArea.Init();
		// Registration order gives the stagger order: top area, game area, then the pause button.
		RegisterAnimationElement(_scrUnvTopArea);
		RegisterAnimationElement(_scrUnvGameArea);
		RegisterAnimationElement(_scrBtnPause);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	/// <summary>
	/// Loads the level (as the level being played), builds its board and shows the goal window.
	/// </summary>
	public void StartGame(string _sPath){
		_sLevelPath = _sPath;
		_confLevel = _appController.GetConfigManager().loadLevelWithPath(_sPath, true);
		// Reset before the board starts, so counters from the previous level never show in the
		// labels.
		_iScore = _iStars = _iBlocks = _iDownfalls = _iEscapes = 0;
		_iMoves = _confLevel._iMoves;
		_fTime = _confLevel._iSeconds;
		// Clearing _bStarted keeps the clock still and lets HideGoal start play again for the new
		// level.
		_bStarted = _bEnded = false;
		_scrGame.StartGame(this, _confLevel);
		showGoal();
		_components._goHappyMoment.SetActive(false);
		// Runs last because it reads the mode, goal, seconds and star scores from _confLevel and
		// the counters set above.
		updateLabels();
	}

	public void RestartGame(){
		// Frees the board's resources before StartGame rebuilds it from the stored path.
		FreeMemory();
		StartGame(_sLevelPath);
	}

	/// <summary>
	/// Tapping the goal window begins play.
	/// </summary>
	public void HideGoal(){
		// The guard makes repeated taps harmless, so play and the mode animation start only once.
		if(_bStarted)
			return;
		_bStarted = true;
		_components._goWinGoal.SetActive(false);
		// Plays the current mode's indicator clip on the top bar.
		PlayAnimationClip(_components._goGameTopBar.GetComponent<Animation>(), getModeClip());
	}

	public override void FreeMemory(){
		_scrGame.FreeMemory();
	}

	private void Update(){
		// The time runs only in play; pausing switches this object off.
		if(_bStarted && !_bEnded && isMode(eGameMode._eGameModeTime) && _fTime > 0f){
			// Clamped at zero so the bar and label never go negative, e.g. 0.3 s left and a 0.5 s
			// frame give 0.
			_fTime = Mathf.Max(0f, _fTime - Time.deltaTime);
			updateLabels();
		}
	}

	#region goal and labels
	/// <summary>
	/// Builds the texts for all five modes and activates only the rules object whose index equals
	/// the level's mode. Moves and time share the points wording, and blocks mode reads the break
	/// text, the goal and the steel cubes text, e.g. goal 30.
	/// </summary>
	private void showGoal(){
		TextConfig _texts = _appController.GetConfigTexts();
		_components._goWinGoal.SetActive(true);
		_components._goWinRules.GetComponent<EasyFontTextMesh>().Text = _texts.getString(TextConfig._TEXT_RULES);
		GameObject[] _goRules = {_components._goRulesMoves, _components._goRulesTime, _components._goRulesBlocks, _components._goRulesDownfall, _components._goRulesEscape};
		int[] _iRules = {TextConfig._TEXT_RULES_MOVE, TextConfig._TEXT_RULES_TIME, TextConfig._TEXT_RULES_BLOCK, TextConfig._TEXT_RULES_DOWNFALL, TextConfig._TEXT_RULES_ESCAPE};
		string[] _sGoals = {
			_texts.getString(TextConfig._TEXT_GET) + " " + _confLevel._iGoal + " " + _texts.getString(TextConfig._TEXT_POINTS),
			_texts.getString(TextConfig._TEXT_GET) + " " + _confLevel._iGoal + " " + _texts.getString(TextConfig._TEXT_POINTS),
			_texts.getString(TextConfig._TEXT_BREAK) + " " + _confLevel._iGoal + " " + _texts.getString(TextConfig._TEXT_STEEL_CUBES),
			_texts.getString(TextConfig._TEXT_BRING) + " " + _confLevel._iGoal + " " + _texts.getString(TextConfig._TEXT_COLOR_CUBES),
			_texts.getString(TextConfig._TEXT_CATCH) + " " + _confLevel._iGoal
		};
		for(int i = 0; i < _goRules.Length; i++){
			_goRules[i].SetActive(i == (int)_confLevel._eGameMode);
			// The text is written to all five objects, including the hidden ones.
			_goRules[i].GetComponent<EasyFontTextMesh>().Text = _texts.getString(_iRules[i]) + "\n\n" + _texts.getString(TextConfig._TEXT_GOLAS) + "\n" + _sGoals[i];
		}
	}

	private AnimationClip getModeClip(){
		AnimationClip[] _clips = {_indicatorAnimations._moves, _indicatorAnimations._time, _indicatorAnimations._block, _indicatorAnimations._downfall, _indicatorAnimations._escape};
		// Indexed by the mode's value, in the same order as the enum.
		return _clips[(int)_confLevel._eGameMode];
	}

	/// <summary>
	/// The score, the star bar, and the mode's counters: moves, seconds, and what is left of the
	/// blocks, items or escapers.
	/// </summary>
	private void updateLabels(){
		_components._goScore.GetComponent<EasyFontTextMesh>().Text = _appController.GetConfigTexts().getString(TextConfig._TEXT_SCORE) + "\n" + _iScore;
		setLabel(_components._goModeLblMoves, eGameMode._eGameModeMoves, _iMoves);
		// Rounded up, so 0.2 s left still shows 1 and 0 appears only when the time is up.
		setLabel(_components._goModeLblTime, eGameMode._eGameModeTime, Mathf.CeilToInt(_fTime));
		// Shows what is left: the goal minus progress, held at zero by setLabel, e.g. goal 20 with
		// 23 broken shows 0.
		setLabel(_components._goModeLblBlocksBlocks, eGameMode._eGameModeBlocks, _confLevel._iGoal - _iBlocks);
		setLabel(_components._goModeLblBlocksMoves, eGameMode._eGameModeBlocks, _iMoves);
		setLabel(_components._goModeLblDownfallFalls, eGameMode._eGameModeDownfall, _confLevel._iGoal - _iDownfalls);
		setLabel(_components._goModeLblDownfallMoves, eGameMode._eGameModeDownfall, _iMoves);
		setLabel(_components._goModeLblEscapeEscp, eGameMode._eGameModeEscape, _confLevel._iGoal - _iEscapes);
		setLabel(_components._goModeLblEscapelMoves, eGameMode._eGameModeEscape, _iMoves);
		_components._goDowngfallTarget.SetActive(isMode(eGameMode._eGameModeDownfall));
		_components._goTimeBg.SetActive(isMode(eGameMode._eGameModeTime));
		_components._goTimeFg.SetActive(isMode(eGameMode._eGameModeTime));
		if(isMode(eGameMode._eGameModeTime)){
			// The foreground shrinks with the share of time left, e.g. 30 of 60 seconds scales it
			// to 0.5.
			_components._goTimeFg.transform.localScale = new Vector3(_fTime / _confLevel._iSeconds, 1f, 1f);
		}
		// The warning shows at 10 seconds or less in time mode, and at 5 moves or less in every
		// other mode.
		_components._goMoveLess.SetActive(isMode(eGameMode._eGameModeTime) ? _fTime <= 10f : _iMoves <= 5);
		// The bar fills toward the third star score and is capped at full, e.g. score 1500 with
		// the third star at 3000 gives 0.5.
		_components._goProgressBar.transform.localScale = new Vector3(Mathf.Min(1f, (float)_iScore / _confLevel._iStarScore3), 1f, 1f);

		int _iReached = getReachedStars();
		GameObject[] _goStars = {_components._goStar1, _components._goStar2, _components._goStar3};
		GameObject[] _goEffects = {_components._goStarEffect1, _components._goStarEffect2, _components._goStarEffect3};
		AudioClip[] _acStars = {_sounds._acStarOne, _sounds._acStarTwo, _sounds._acStarThree};
		// Comparing with _iStars, the count already shown, makes each star's particle effect and
		// sound fire only when it is first crossed. E.g. going from 1 to 3 stars plays the effects
		// for stars 2 and 3.
		for(int i = 0; i < 3; i++){
			_goStars[i].GetComponent<tk2dSprite>().SetSprite(i < _iReached ? "SPR_levelstars/0" : "SPR_levelstars/1");
			if(i >= _iStars && i < _iReached){
				_goEffects[i].GetComponent<ParticleSystem>().Play();
				PlaySound(_acStars[i]);
			}
		}
		// Stored after the loop so that the comparison above still sees the old count.
		_iStars = _iReached;
	}

	private void setLabel(GameObject _goLabel, eGameMode _eMode, int _iValue){
		_goLabel.SetActive(isMode(_eMode));
		// Clamped at zero. Prefixing string.Empty turns the int into text.
		_goLabel.GetComponent<EasyFontTextMesh>().Text = string.Empty + Mathf.Max(0, _iValue);
	}

	/// <summary>
	/// Checks the thresholds in order and stops at the first one missed. E.g. star scores 1000,
	/// 2000 and 3000 with score 2500 give 2.
	/// </summary>
	private int getReachedStars(){
		int[] _iStarScores = {_confLevel._iStarScore1, _confLevel._iStarScore2, _confLevel._iStarScore3};
		int _iReached = 0;
		while(_iReached < 3 && _iScore >= _iStarScores[_iReached]){
			_iReached++;
		}
		return _iReached;
	}

	private bool isMode(eGameMode _eMode){
		return _confLevel._eGameMode == _eMode;
	}
	#endregion

	#region called by the game
	/// <summary>
	/// Every counter change redraws all labels, and this can trigger star effects.
	/// </summary>
	public void incScore(int _iValue){
		_iScore += _iValue;
		updateLabels();
	}

	/// <summary>
	/// A standing swap spends a move; time mode counts none.
	/// </summary>
	public void decMoves(){
		if(!isMode(eGameMode._eGameModeTime)){
			_iMoves--;
			updateLabels();
		}
	}

	public void incBlocks(){
		_iBlocks++;
		updateLabels();
	}

	public void incDownfalls(){
		_iDownfalls++;
		updateLabels();
	}

	public void incEscapes(){
		_iEscapes++;
		updateLabels();
	}

	public bool isStarted(){
		return _bStarted;
	}

	public bool isGoalReached(){
		// Moves and time modes fall to the default, where the goal is a score.
		switch(_confLevel._eGameMode){
		case eGameMode._eGameModeBlocks:
			return _iBlocks >= _confLevel._iGoal;
		case eGameMode._eGameModeDownfall:
			return _iDownfalls >= _confLevel._iGoal;
		case eGameMode._eGameModeEscape:
			return _iEscapes >= _confLevel._iGoal;
		default:
			return _iScore >= _confLevel._iGoal;
		}
	}

	public bool isOutOfMoves(){
		// Time mode ends on the clock, and every other mode ends when moves run out.
		return isMode(eGameMode._eGameModeTime) ? _fTime <= 0f : _iMoves <= 0;
	}

	public int GetMovesLeft(){
		// Time mode reports zero moves left because it spends no moves.
		return isMode(eGameMode._eGameModeTime) ? 0 : _iMoves;
	}

	public void ShowHappyMoment(){
		_components._goHappyMoment.SetActive(true);
		PlaySound(_sounds._acMessageHappyMoment);
	}

	/// <summary>
	/// Stars: how many star scores the score reaches, at least one on a win, none on a loss.
	/// </summary>
	public void EndGame(bool _bWin){
		// Set first so that Update stops the countdown while the game over scene takes over.
		_bEnded = true;
		_appController.GetSceneController().SetSceneGameOver(_confLevel._eGameMode, _bWin, _iScore, _bWin ? Mathf.Max(1, getReachedStars()) : 0);
	}

	public void PlaySound(AudioClip _clip){
		// Plays nothing when sounds are off in the app controller.
		if(_appController.IsEnableSounds()){
			PlayAudioClip(_audioSource, _clip);
		}
	}
	#endregion

	/// <summary>
	/// The same order as the other screens: activate, log through the base, then start the element
	/// animations.
	/// </summary>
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
