/*
 * Builds a language-by-text table of UI strings from a TextConfigData asset and serves entries for
 * the device language. loadConfig stores the asset, picks the language row from
 * Application.systemLanguage and fills the table; init repeats the last two steps on the stored
 * asset. An entry may carry a height after a '~': getString returns the part before it,
 * getTextHeight parses the part after it, and getFullString returns both. A lookup that fails a
 * guard returns the marker string "NaN".
 */
using UnityEngine;

public class TextConfig : MonoBehaviour
{
	/// <summary>
	/// Row indices into _sAllTexts; they must match the element order of every per-text array in
	/// TextConfigData.
	/// </summary>
	public const int _LANG_SK = 0;
	public const int _LANG_EN = 1;
	public const int _LANG_DE = 2;
	public const int _LANG_FR=3;
	public const int _LANG_PT=4;
	public const int _LANG_ES=5;
	public const int _LANG_IT=6;
	const int _LANG_TOTAL=7;

	// All language texts
	public const int _TEXT_RESTART = 1;
	public const int _TEXT_INSTRUCTIONS = 2;
	public const int _TEXT_CONTROLS_TOUCH = 3;
	public const int _TEXT_REALLY_QUIT=4;
	public const int _TEXT_LEVEL=5;
	public const int _TEXT_COMPLETED=6;
	public const int _TEXT_SCORE = 7;
	public const int _TEXT_TIMES_UP=8;
	public const int _TEXT_NO_MORE_MOVES=9;
	public const int _TEXT_GAME_OVER=10;
	public const int _TEXT_NEW_RECORD=11;
	public const int _TEXT_WIN=12;
	public const int _TEXT_LOSE=13;
	public const int _TEXT_TRY_AGAIN = 14;
	public const int _TEXT_BEST_SCORE=15;
	public const int _TEXT_GET=16;
	public const int _TEXT_BREAK=17;
	public const int _TEXT_BRING=18;

	public const int _TEXT_COLOR_CUBES=19;
	public const int _TEXT_STEEL_CUBES=20;
	public const int _TEXT_GOLAS=21;
	public const int _TEXT_POINTS=22;
	public const int _TEXT_CATCH=23;
	public const int _TEXT_RULES_MOVE=24;
	public const int _TEXT_RULES_TIME=25;
	public const int _TEXT_RULES_BLOCK=26;
	public const int _TEXT_RULES_DOWNFALL=27;
	public const int _TEXT_RULES_ESCAPE=28;
	public const int _TEXT_RULES=29;
	/// <summary>
	/// One past the highest text index, 29. Indices start at 1, so column 0 of the table is never
	/// filled.
	/// </summary>
	public const int _TEXT_TOTAL=30;
	

	private int _iDeviceLanguage;
	private bool _bInited = false;
	
	/// <summary>
	/// Indexed [language, text] and sized from the asset's counts, so _iTotoalTexts must be at
	/// least 30 for every column written in initVar to fit.
	/// </summary>
	private string [,] _sAllTexts;
	
	private TextConfigData _configTexts;

	public void init()
	{
		_bInited = true;
		initDeviceLanguage ();
		initVar ();
	}
	
	private void initDeviceLanguage()
	{
		// Matches on the name of the system language. Slovak and English both select the English
		// row, Dutch selects the German row, and any language not listed falls back to English.
		switch(Application.systemLanguage.ToString())
		{
		case "Slovak":
			_iDeviceLanguage = _LANG_EN;
			break;
			
		case "English":
			_iDeviceLanguage = _LANG_EN;
			break;
			
		case "Dutch":
			_iDeviceLanguage = _LANG_DE;
			break;
		
		case "French":
			_iDeviceLanguage = _LANG_FR;
			break;
			
		case "German":
			_iDeviceLanguage = _LANG_DE;
			break;
			
		case "Italian":
			_iDeviceLanguage = _LANG_IT;
			break;
			
		case "Portuguese":
			_iDeviceLanguage = _LANG_PT;
			break;
			
		case "Spanish":
			_iDeviceLanguage = _LANG_ES;
			break;
			
		default:
			_iDeviceLanguage = _LANG_EN;
			break;
		}
	}
	
	private void initVar()
	{
		// Reads _configTexts, so loadConfig must have supplied an asset first. Each array must
		// hold at least _iTotalSupportLanguages elements.
		_sAllTexts = new string[_configTexts._iTotalSupportLanguages,_configTexts._iTotoalTexts];
		for(int i=0; i<_configTexts._iTotalSupportLanguages;i++)
		{
			// Row i takes element i of every per-text array.
			_sAllTexts[i,_TEXT_RESTART] = _configTexts._sRestart[i];
			_sAllTexts[i,_TEXT_INSTRUCTIONS] = _configTexts._sInstructions[i];
			_sAllTexts[i,_TEXT_CONTROLS_TOUCH] = _configTexts._sControlsTouch[i];
			_sAllTexts[i,_TEXT_REALLY_QUIT] = _configTexts._sReallyQuit[i];
			_sAllTexts[i,_TEXT_LEVEL] = _configTexts._sLevel[i];
			_sAllTexts[i,_TEXT_COMPLETED] = _configTexts._sCompleted[i];
			_sAllTexts[i,_TEXT_SCORE] = _configTexts._sScore[i];
			_sAllTexts[i,_TEXT_TIMES_UP] = _configTexts._sTimesup[i];
			_sAllTexts[i,_TEXT_NO_MORE_MOVES] = _configTexts._sNoMoreMoves[i];
			_sAllTexts[i,_TEXT_GAME_OVER] = _configTexts._sGameOver[i];
			_sAllTexts[i,_TEXT_NEW_RECORD] = _configTexts._sNewRecord[i];
			_sAllTexts[i,_TEXT_WIN] = _configTexts._sWin[i];
			_sAllTexts[i,_TEXT_LOSE] = _configTexts._sLose[i];
			_sAllTexts[i,_TEXT_TRY_AGAIN] = _configTexts._sTryAgain[i];
			_sAllTexts[i,_TEXT_BEST_SCORE] = _configTexts._sBestScore[i];
			_sAllTexts[i,_TEXT_GET] = _configTexts._sGet[i];
			_sAllTexts[i,_TEXT_POINTS] =  _configTexts._sPoints[i];
			_sAllTexts[i,_TEXT_BREAK] =  _configTexts._sBreak[i];
			_sAllTexts[i,_TEXT_BRING] =  _configTexts._sBring[i];
			_sAllTexts[i,_TEXT_CATCH] =  _configTexts._sCatch[i];
			_sAllTexts[i,_TEXT_COLOR_CUBES] =  _configTexts._sColorCubes[i];
			_sAllTexts[i,_TEXT_STEEL_CUBES] =  _configTexts._sSteelCubes[i];
			_sAllTexts[i,_TEXT_GOLAS] =  _configTexts._sGoals[i];
			_sAllTexts[i,_TEXT_RULES] =  _configTexts._sRules[i];
			_sAllTexts[i,_TEXT_RULES_MOVE] =  _configTexts._sRulesMoves[i];
			_sAllTexts[i,_TEXT_RULES_TIME] =  _configTexts._sRulesTime[i];
			_sAllTexts[i,_TEXT_RULES_BLOCK] =  _configTexts._sRulesBlock[i];
			_sAllTexts[i,_TEXT_RULES_DOWNFALL] =  _configTexts._sRulesDownfall[i];
			_sAllTexts[i,_TEXT_RULES_ESCAPE] =  _configTexts._sRulesEscape[i];
		}
	}
	
	/// <summary>
	/// Rebuilds the table straight away, so a later call to init rebuilds the same table again.
	/// </summary>
	public void loadConfig(TextConfigData _dataTexts)
	{
		_configTexts = _dataTexts;
		initDeviceLanguage ();
		initVar ();
	}
	
	public string getString(int _iTxtIdx)
	{
		string szResult = "NaN";

		// language not supported
		if(_iDeviceLanguage > _LANG_TOTAL)
			return szResult;
		
		// texts not supported
		if(_iTxtIdx > _TEXT_TOTAL)
			return szResult;

		// empty text as default = don't touch
		if(_sAllTexts[_iDeviceLanguage, _iTxtIdx].Equals(string.Empty))
			return szResult;
		
		szResult = _sAllTexts[_iDeviceLanguage, _iTxtIdx];
		// Only the part before the first '~' is returned, so "Restart~1.5" gives "Restart". Text
		// without a '~' comes back whole.
		string[] sTemp = szResult.Split ('~');
		
		return sTemp[0];
	}

	public string getFullString(int _iTxtIdx)
	{
		string szResult = "NaN";

		// language not supported
		if(_iDeviceLanguage > _LANG_TOTAL)
			return szResult;
		
		// texts not supported
		if(_iTxtIdx > _TEXT_TOTAL)
			return szResult;

		// empty text as default = don't touch
		if(_sAllTexts[_iDeviceLanguage, _iTxtIdx].Equals(string.Empty))
			return szResult;
		
		szResult = _sAllTexts[_iDeviceLanguage, _iTxtIdx];

		return szResult;
	}

	public float getTextHeight(int _iTmpIdx)
	{
		float fResult = 0;
		// Uses the full entry so that the suffix after '~' is still present.
		string szResult = getFullString(_iTmpIdx);

		if(!(_iTmpIdx.Equals("NaN")))
		{
			// For "Restart~1.5" the second part parses to 1.5. With no '~', or with text that
			// float.TryParse cannot read in the current culture, the result stays 0. A "NaN"
			// result has no '~', so it also gives 0.
			string[] sTemp = szResult.Split ('~');
			if(sTemp.Length > 1)
			{
				float.TryParse(sTemp[1], out fResult);
			}
		}
		
		return fResult;
	}
}
