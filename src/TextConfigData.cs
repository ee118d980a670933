/*
 * ScriptableObject asset that holds every UI string as one array per text, indexed by language in
 * the order of TextConfig's language constants. TextConfig copies element i of each array for
 * every i below _iTotalSupportLanguages. It sizes the text dimension of its table from
 * _iTotoalTexts.
 */
using UnityEngine;

public class TextConfigData : ScriptableObject
{
	public int _iTotalSupportLanguages = 0;
	public int _iTotoalTexts 	= 0;
	
	public string _SK;
	public string _EN;
	public string _DE;
	public string _FR;
	public string _PT;
	public string _ES;
	public string _IT;

	public string[] _sRestart;
	public string[] _sInstructions;
	public string[] _sControlsTouch;
	public string[] _sReallyQuit;
	public string[] _sLevel;
	public string[] _sCompleted;
	public string[] _sScore;
	public string[] _sTimesup;
	public string[] _sNoMoreMoves;
	public string[] _sGameOver;
	public string[] _sNewRecord;
	public string[] _sWin;
	public string[] _sLose;
	public string[] _sTryAgain;
	public string[] _sBestScore;
	public string[] _sGet;
	public string[] _sBreak;
	public string[] _sBring;

	public string[] _sColorCubes;
	public string[] _sSteelCubes;
	public string[] _sGoals;
	public string[] _sPoints;
	public string[] _sCatch;
	public string[] _sRules;
	public string[] _sRulesMoves;
	public string[] _sRulesTime;
	public string[] _sRulesBlock;
	public string[] _sRulesDownfall;
	public string[] _sRulesEscape;
}
