using UnityEngine;

public enum eGameMode {_eGameModeMoves, _eGameModeTime, _eGameModeBlocks, _eGameModeDownfall, _eGameModeEscape}

/// <summary>
/// Inspector references for the play screen. The rule and label objects come in one set for each
/// game mode: time, moves, blocks, downfall and escape.
/// </summary>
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

	/// <summary>
	/// Star bar, progress bar and one effect object per star for the three star thresholds.
	/// </summary>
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

/// <summary>
/// One indicator animation clip per game mode, matching the rule sets above.
/// </summary>
[System.Serializable]
public class IndicatorAnimInfo{
	public AnimationClip _moves;
	public AnimationClip _block;
	public AnimationClip _escape;
	public AnimationClip _downfall;
	public AnimationClip _time;
}

/// <summary>
/// Sound clips for play events: swaps, destroyed jewels, bomb types, praise messages, each earned
/// star, time and tutorial.
/// </summary>
[System.Serializable]
public class SoundGameInfo
{
	public AudioClip _acSwap;
	public AudioClip _acSwapBack;
	
	/// <summary>
	/// An array, so several destroy sounds can be set rather than one.
	/// </summary>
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
/// The play screen.
/// </summary>
public class SceneGame : Scene{

	public SceneGameComponents _components;

	public override void Init(AppController _controller){
		base.Init(_controller);
	}

	public void StartGame(string _sLevelPath){
	}

	public void RestartGame(){
	}

	public void HideGoal(){
	}

	public void incScore(int _iValue){
	}

	public override void FreeMemory(){
	}
}
