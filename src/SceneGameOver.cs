/*
 * Runs the end-of-level screen. SetGameOverProperties records a win or loss, saves a new best
 * score, unlocks the next level, and fills in the texts and button sprites. Show or ShowWithDealey
 * starts a 0.7 second coroutine that sets _bPlayScore. After that, Update counts the displayed
 * score up from 0 to the earned score over several frames, then plays the score particles, the win
 * or lose clip and, if the best was beaten, the best-score update. ShowWithDealey also schedules
 * the earned stars to appear one after another. Init must run first, since it caches every
 * component the later steps use.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each entry is wired in the inspector, and initComponents calls GetComponent on nearly all of
/// them, so an unassigned object makes Init throw.
/// </summary>
[System.Serializable]
public class SceneGameOverComponents{
	public GameObject _goBtnLevels;
	public GameObject _goBtnNextOrRestart;
	public GameObject _goBtnRestartOrHome;
	public GameObject _goFntLevel;
	public GameObject _goFntScore;
	public GameObject _goFntBestScore;
	public GameObject _goSprBtnNextOrRestart;
	public GameObject _goSprBtnRestartOrHome;
	public GameObject _goSprStar1;
	public GameObject _goSprStar2;
	public GameObject _goSprStar3;
	public GameObject _goPsStar1;
	public GameObject _goPsStar2;
	public GameObject _goPsStar3;
	public GameObject _goPsScore;
	public GameObject _goPsBestScore;
	public GameObject _goUnvWindow;
	public AudioClip _auxWin;
	public AudioClip _auxLose;
}

public class SceneGameOver : Scene{
	/*Components*/
	public SceneGameOverComponents _components;
	
	/*Animation Components*/
	private Animation _animationScoreInc;
	private Animation _animationStar1;
	private Animation _animationStar2;
	private Animation _animationStar3;
	
	/*Star Audio Components*/
	private AudioSource _audioStar1;
	private AudioSource _audioStar2;
	private AudioSource _audioStar3;
	
	/*Scripts*/
	private ButtonFuncion _scrBtnLevels;
	private ButtonFuncion _scrBtnNextOrRestart;
	private ButtonFuncion _scrBtnRestartOrHome;
	private EasyFontTextMesh _fntLevel;
	private EasyFontTextMesh _fntScore;
	private EasyFontTextMesh _fntBestScore;
	private tk2dSprite _tk2dSprBtnNextOrRestart;
	private tk2dSprite _tk2dSprBtnRestartOrHome;
	private tk2dSprite _tk2dSprStar1;
	private tk2dSprite _tk2dSprStar2;
	private tk2dSprite _tk2dSprStar3;
	private ParticleSystem _psStar1;
	private ParticleSystem _psStar2;
	private ParticleSystem _psStar3;
	private ParticleSystem _psScore;
	private ParticleSystem _psBestScore;
	private UniversalAVComponents _scrUnvWindow;
	
	/*Vars*/
	private bool _bWinLevel;
	/// <summary>
	/// Set by startWithDelay and cleared once the count-up ends. Update does nothing while it is
	/// false.
	/// </summary>
	private bool _bPlayScore;
	/// <summary>
	/// Set only when the earned score is higher than the stored best. It is used once, when the
	/// count-up finishes.
	/// </summary>
	private bool _bPlayBest;
	private bool _bSet;
	/// <summary>
	/// Divisor for the count-up step. With 2, an even remainder is halved each frame (see
	/// updateScore).
	/// </summary>
	private int _iTmpScoreDelimiter = 2;
	private int _iLevelEarnedStars;
	private int _iScore;
	private int _iScoreBest;
	/// <summary>
	/// Points still to be added to the displayed _iScore. updateScore drains this to 0.
	/// </summary>
	private int _iTmpScore;
	private AudioSource _audioSource;
	
	public override void Init(AppController _controller){
		// The order matters: initComponents must cache the scripts before initScripts calls Init
		// on them.
		base.Init(_controller);
		initVars();
		initComponents();
		initScripts();
	}
	
	private void initVars(){
		
		SetReverseAnimation(false);
	}
	
	private void initComponents(){
		// This scene's own AudioSource, which PlayAudio uses for the win and lose clips.
		_audioSource = GetComponent<AudioSource>();
		
		_scrBtnLevels = _components._goBtnLevels.GetComponent<ButtonFuncion>();
		_scrBtnNextOrRestart = _components._goBtnNextOrRestart.GetComponent<ButtonFuncion>();
		_scrBtnRestartOrHome = _components._goBtnRestartOrHome.GetComponent<ButtonFuncion>();
		_fntLevel = _components._goFntLevel.GetComponent<EasyFontTextMesh>();
		_fntScore = _components._goFntScore.GetComponent<EasyFontTextMesh>();
		_fntBestScore = _components._goFntBestScore.GetComponent<EasyFontTextMesh>();
		_tk2dSprBtnNextOrRestart = _components._goSprBtnNextOrRestart.GetComponent<tk2dSprite>();
		_tk2dSprBtnRestartOrHome = _components._goSprBtnRestartOrHome.GetComponent<tk2dSprite>();
		_tk2dSprStar1 = _components._goSprStar1.GetComponent<tk2dSprite>();
		_tk2dSprStar2 = _components._goSprStar2.GetComponent<tk2dSprite>();
		_tk2dSprStar3 = _components._goSprStar3.GetComponent<tk2dSprite>();
		_psStar1 = _components._goPsStar1.GetComponent<ParticleSystem>();
		_psStar2 = _components._goPsStar2.GetComponent<ParticleSystem>();
		_psStar3 = _components._goPsStar3.GetComponent<ParticleSystem>();
		_psScore = _components._goPsScore.GetComponent<ParticleSystem>();
		_psBestScore = _components._goPsBestScore.GetComponent<ParticleSystem>();
		_scrUnvWindow = _components._goUnvWindow.GetComponent<UniversalAVComponents>();
		// The score-bump animation sits on the score text object, and each star's animation and
		// sound sit on its sprite object.
		_animationScoreInc = _components._goFntScore.GetComponent<Animation>();
		_animationStar1 = _components._goSprStar1.GetComponent<Animation>();
		_animationStar2 = _components._goSprStar2.GetComponent<Animation>();
		_animationStar3 = _components._goSprStar3.GetComponent<Animation>();
		_audioStar1 = _components._goSprStar1.GetComponent<AudioSource>();
		_audioStar2 = _components._goSprStar2.GetComponent<AudioSource>();
		_audioStar3 = _components._goSprStar3.GetComponent<AudioSource>();
		
	}
	
	private void initScripts(){
		_scrBtnLevels.Init();
		_scrBtnNextOrRestart.Init();
		_scrBtnRestartOrHome.Init();
		_scrUnvWindow.Init();
		/*Add scripts to _scrAnimationElement*/
		RegisterAnimationElement(_scrUnvWindow);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}
	
	public void SetGameOverProperties(
		eGameMode _mode, bool _bWin, 
		int _iEarnedScore, int _iEarnedStars
	){
		_bWinLevel 					= _bWin;
		// The displayed score restarts at 0 and the whole earned score waits in _iTmpScore, so the
		// count-up shows it rising from zero.
		_iScore 					= 0;
		_iTmpScore 					= _iEarnedScore;
		// The best score is loaded before any save, so the comparison and the best text below use
		// the previous best.
		_iScoreBest 				= Data.LoadLevelScore(TmpData._iLevelId);
		_iLevelEarnedStars			= _iEarnedStars;
		// Only a strictly higher score is saved, together with the stars earned. An equal score
		// keeps the stored entry and plays no best-score update.
		if(_iEarnedScore > _iScoreBest){
			Data.SaveLevelScore(TmpData._iLevelId,""+_iEarnedScore,_iEarnedStars);
			_bPlayBest= true;
		}
		// On a win the next level, up to level 60, is unlocked by saving a score of 1 with no stars,
		// but only if it has no score yet, so an earned score there is never overwritten.
		if(_bWin && TmpData._iLevelId + 1 <= 60){
			if(Data.LoadLevelScore(TmpData._iLevelId + 1) <= 0){
				Data.SaveLevelScore(TmpData._iLevelId + 1,""+1,0);
			}
		}
		
		// These font sizes are fixed here. The best-score font is resized from the config only
		// when a new best is shown.
		_fntLevel.Size = 0.85f;
		if(IsWinLevel()){
			// A win shows the configured level word plus the level id. A loss shows fixed text
			// that is not taken from the config.
			_fntLevel.Text = _appController.GetConfigTexts().getString(TextConfig._TEXT_LEVEL) + " " + TmpData._iLevelId;
		}
		else
			_fntLevel.Text = "LEVEL FAILED !!!";
		
		_fntScore.Size = 0.6f;
		_fntScore.Text = _appController.GetConfigTexts().getString(TextConfig._TEXT_SCORE) + "\n" + _iScore;
		
		_fntBestScore.Size = 0.7f;
		_fntBestScore.Text = _appController.GetConfigTexts().getString(TextConfig._TEXT_BEST_SCORE) + "\n" + _iScoreBest;
		
		setButtonSprites();
	}
	
	private IEnumerator WaitForDelay(){
		// The count-up begins 0.7 seconds after this coroutine starts, whatever delay was passed
		// to ShowWithDealey.
		yield return new WaitForSeconds(0.7f);
		startWithDelay();
	}
	
	private void startWithDelay(){
		_bPlayScore = true;
	}
	
	/// <summary>
	/// First puts all three stars on the /1 sprite at zero scale. It then switches the first
	/// _iCount stars to the /0 sprite and schedules each one. A count of 0, or above 3, schedules
	/// nothing and leaves all three at zero scale.
	/// </summary>
	private void setStarsSprites(int _iCount){
		_tk2dSprStar1.SetSprite("SPR_levelstars/1");
		_tk2dSprStar2.SetSprite("SPR_levelstars/1");
		_tk2dSprStar3.SetSprite("SPR_levelstars/1");
		_tk2dSprStar1.transform.localScale = Vector3.zero;
		_tk2dSprStar2.transform.localScale = Vector3.zero;
		_tk2dSprStar3.transform.localScale = Vector3.zero;
		if(_iCount == 1){
			_tk2dSprStar1.SetSprite("SPR_levelstars/0");
			StartCoroutine(showStarWithDelay(1,_psStar1,_animationStar1,_audioStar1));
		}
		else if(_iCount == 2){
			_tk2dSprStar1.SetSprite("SPR_levelstars/0");
			_tk2dSprStar2.SetSprite("SPR_levelstars/0");
			StartCoroutine(showStarWithDelay(1,_psStar1,_animationStar1,_audioStar1));
			StartCoroutine(showStarWithDelay(2,_psStar2,_animationStar2,_audioStar2));
		}
		else if(_iCount == 3){
			_tk2dSprStar1.SetSprite("SPR_levelstars/0");
			_tk2dSprStar2.SetSprite("SPR_levelstars/0");
			_tk2dSprStar3.SetSprite("SPR_levelstars/0");
			StartCoroutine(showStarWithDelay(1,_psStar1,_animationStar1,_audioStar1));
			StartCoroutine(showStarWithDelay(2,_psStar2,_animationStar2,_audioStar2));
			StartCoroutine(showStarWithDelay(3,_psStar3,_animationStar3,_audioStar3));
		}
	}
	
	private IEnumerator showStarWithDelay(int _iOrder, ParticleSystem _ps, Animation anim, AudioSource audio){
		// Star n waits n * 0.65 seconds. With 3 stars, started in the same frame, they appear at
		// 0.65, 1.3 and 1.95 seconds.
		yield return new WaitForSeconds(_iOrder * 0.65f);
		showStar(_ps, anim, audio);
	}
	
	private void showStar(ParticleSystem _ps, Animation anim, AudioSource audio){
		anim.Play();
		// The star sound plays only when music is enabled and that star's source is not already
		// playing. The particles follow 0.25 seconds after the animation.
		if(_appController.IsEnableMusic() && !audio.isPlaying){
			audio.Play();
		}
		StartCoroutine(WaitForParticle(_ps));
	}
	
	private IEnumerator WaitForParticle(ParticleSystem _ps){
		yield return new WaitForSeconds(0.25f);
		_ps.Play();
	}
	
	private void setButtonSprites(){
		// A win below level 60 (the same cap as the unlock in SetGameOverProperties) uses the
		// arrow sprite and scales the second button to 0.30. A win at level 60 and a loss use the
		// other two sprites, and a loss also scales both buttons to 0.7.
		if(IsWinLevel()){
			if(TmpData._iLevelId < 60){
				_tk2dSprBtnNextOrRestart.SetSprite("IMG_buttonArrow");
				_tk2dSprBtnRestartOrHome.SetSprite("SPR_button/1");
				_tk2dSprBtnRestartOrHome.scale = Vector3.one * 0.30f;
			}
			else{
				_tk2dSprBtnNextOrRestart.SetSprite("SPR_button/1");
				_tk2dSprBtnRestartOrHome.SetSprite("SPR_button2/2");
			}
		}
		else{
			_tk2dSprBtnNextOrRestart.SetSprite("SPR_button/1");
			_tk2dSprBtnNextOrRestart.scale = Vector3.one * 0.7f;
			_tk2dSprBtnRestartOrHome.SetSprite("SPR_button2/2");
			_tk2dSprBtnRestartOrHome.scale = Vector3.one * 0.7f;
		}
	}
	
	private void Update(){
		// Runs every frame but works only between startWithDelay and the end of the count-up.
		if(!_bPlayScore)
			return;
		updateScore();
	}
	
	private void updateScore(){
		// The count-up has finished. The block below clears _bPlayScore and so runs once; the
		// best-score block runs in the same call. If the earned score is 0, this happens on the
		// first frame. Here _iScore equals the earned score, because the count-up added all of it.
		if(_iTmpScore == 0){
			if(_bPlayScore){
				_bPlayScore = false;
				_psScore.Play();
				if(_bWinLevel)
					PlayAudio(_components._auxWin);
				else
					PlayAudio(_components._auxLose);
			}
			if(_bPlayBest){
				_fntBestScore.Size = _appController.GetConfigTexts().getTextHeight(TextConfig._TEXT_BEST_SCORE);
				_fntBestScore.Text = _appController.GetConfigTexts().getString(TextConfig._TEXT_BEST_SCORE) + "\n" + _iScore;
				_bPlayBest = false;
				_psBestScore.Play();
			}
			return;	
		}
		// An even remainder adds half of it, and an odd remainder adds 1. Example with 7: +1 (6
		// left), +3 (3), +1 (2), +1 (1), +1 (0), so 7 is reached in five frames.
		if(_iTmpScore % _iTmpScoreDelimiter == 0){
			incScoreLocal(_iTmpScore / _iTmpScoreDelimiter);
			_iTmpScore -= _iTmpScore / _iTmpScoreDelimiter;
		}
		else{
			incScoreLocal(_iTmpScore % _iTmpScoreDelimiter);
			_iTmpScore -= _iTmpScore % _iTmpScoreDelimiter;
 		}
	}
	
	private void incScoreLocal(int _iValue){
		_iScore += _iValue;
		setScoreText();
	}
	
	private void setScoreText(){
		_fntScore.Text = _appController.GetConfigTexts().getString(TextConfig._TEXT_SCORE) + "\n" + _iScore;
		playAnimScoreInc();
	}
	
	private void playAnimScoreInc(){
		// While the bump animation is playing, a new request is dropped, so a fast count-up does
		// not restart it on every frame.
		if(_animationScoreInc.isPlaying){
			return;	
		}
		_animationScoreInc.Play("textScaleUp");
	}
	
	public bool IsWinLevel(){
		return _bWinLevel;
	}
	
	public override void ShowWithDealey(float _fDelay){
		base.ShowWithDealey(_fDelay);
		// The count-up timer and the star schedule start immediately on this call; they do not
		// wait for _fDelay.
		StartCoroutine(WaitForDelay());
		setStarsSprites(_iLevelEarnedStars);
	}
	
	public void PlayAudio(AudioClip _clip){
		// Does nothing when music is disabled. It reuses the scene's single AudioSource, so a new
		// clip replaces any clip already playing.
		if(!_appController.IsEnableMusic())
			return;
		_audioSource.clip = _clip;
		_audioSource.Play();
	}
	
	public override void Show(){
		Activate();
		base.Show();
		ShowAllElements();
		// Unlike ShowWithDealey, this path starts the count-up but does not call setStarsSprites.
		StartCoroutine(WaitForDelay());
	}
	
	public override void Hide(){
		_bSet = false;
		HideAllElements();
		base.Hide();
	}
}
