/*
 * Level-select button that works out its level number from its own and its parent's GameObject
 * names, shows that number, and on Reload reads saved stars and score to set the lock state and
 * star sprites. Init must run first: it caches the sprite and text components and computes the
 * number that Reload, GetLevelNum and GetLevelPath use. SetPropertiesFromPrefab copies layout and
 * colors from a template button whose child hierarchy has the same paths.
 */
using System;
using UnityEngine;

[Serializable]
public class BtnLvlComponents {

	public GameObject 	_goUnlock				= null;
	public GameObject 	_goLock					= null;
	
	public GameObject	_goStar1				= null;
	public GameObject	_goStar2				= null;
	public GameObject	_goStar3				= null;
	
	public GameObject	_goFntLvlNum			= null;

}

public class ButtonLevel : Button {	
	
	public BtnLvlComponents			_components;

	/// <summary>
	/// Set by loadData: true when the saved score is above zero, or always for level 1.
	/// </summary>
	private bool		_bIsUnlocked;
	
	/// <summary>
	/// Saved star count; only 1, 2 or 3 light any stars.
	/// </summary>
	private int			_iEarnedStars;
	private int			_iLevelNum;
	
	private string		_sStarEarned;
	private string		_sStarLosed;

	
	//Level's sprite tk2d components
	private tk2dSprite			_tk2dSprStar1;
	private tk2dSprite			_tk2dSprStar2;
	private tk2dSprite			_tk2dSprStar3;
	private EasyFontTextMesh	_fntLevelNum;
	

	/// <summary>
	/// InitComponents runs first, then the component cache, and setLevelNum last because it writes
	/// to the cached text component.
	/// </summary>
	public void Init() {
		InitComponents();
		intiLevelComponents();		
		setLevelNum();
	}
	
	private void intiLevelComponents() {
		_tk2dSprStar1 	= _components._goStar1.GetComponent<tk2dSprite>();
		_tk2dSprStar2 	= _components._goStar2.GetComponent<tk2dSprite>();
		_tk2dSprStar3 	= _components._goStar3.GetComponent<tk2dSprite>();
		
		_fntLevelNum	= _components._goFntLvlNum.GetComponent<EasyFontTextMesh>();
		
		_sStarEarned	= "SPR_levelstars/0";
		_sStarLosed		= "SPR_levelstars/1";		
	}
	
	private void setLevelNum() {
		int _iLevel 	= 0;
		int _iSubLevel	= 0;		
		
		//Take only lvl's num from lvl-button name as level-num and level-node num as sub-level-num
		int.TryParse(name.Split('.')[0], out _iLevel);
		// With a button named "3.Btn" under a parent named "2.Node", level is 3 and sub-level 2,
		// so the full number is 20*(2-1)+3 = 23; a name whose first part is not an integer leaves
		// 0.
		int.TryParse(transform.parent.name.Split('.')[0], out _iSubLevel);
		
		//Calculate pretty full lvl-num from this lvl and sub-lvl nums
		_iLevelNum = (20 * (_iSubLevel-1)) + _iLevel;
		
		_fntLevelNum.Text = string.Empty + _iLevelNum;
	}

	/// <summary>
	/// Call only after Init, since loadData looks saves up by _iLevelNum and setStars uses the
	/// cached sprites; both branches set the same two objects from _bIsUnlocked.
	/// </summary>
	public void Reload() {
		loadData();
		
		if(_bIsUnlocked) {
			unlockLevel();
		} else {
			lockLevel();
		}
	}
	
	private void loadData() {
		//---Load data from saves
		_iEarnedStars 	= Data.LoadLevelEarnedStars(_iLevelNum);
		_bIsUnlocked	= Data.LoadLevelScore(_iLevelNum) > 0;
		
		//---Unlock first lvl - allways
		if(_iLevelNum == 1) {
			_bIsUnlocked = true;
		}		
		
		// Stars are refreshed here so they match the unlock state just loaded.
		setStars();	
	}
	
	private void unlockLevel() {
		_components._goUnlock.SetActive(_bIsUnlocked);
		_components._goLock.SetActive(!_bIsUnlocked);
	}
	
	private void lockLevel() {
		_components._goUnlock.SetActive(_bIsUnlocked);
		_components._goLock.SetActive(!_bIsUnlocked);
	}

	private void setStars() {
		// A locked level shows every star unearned, whatever star count was saved.
		if(!_bIsUnlocked) {
			_tk2dSprStar1.SetSprite(_sStarLosed);
			_tk2dSprStar2.SetSprite(_sStarLosed);
			_tk2dSprStar3.SetSprite(_sStarLosed);
			return;
		}
		//Select stars state by earned-stars nums
		if(_iEarnedStars == 3) {
			_tk2dSprStar1.SetSprite(_sStarEarned);
			_tk2dSprStar2.SetSprite(_sStarEarned);
			_tk2dSprStar3.SetSprite(_sStarEarned);			
		} else if(_iEarnedStars == 2) {
			_tk2dSprStar1.SetSprite(_sStarEarned);
			_tk2dSprStar2.SetSprite(_sStarEarned);
			_tk2dSprStar3.SetSprite(_sStarLosed);				
		} else if(_iEarnedStars == 1) {
			_tk2dSprStar1.SetSprite(_sStarEarned);
			_tk2dSprStar2.SetSprite(_sStarLosed);
			_tk2dSprStar3.SetSprite(_sStarLosed);
		} else {
			// Zero, negative or above-three counts end here, so a count of 4 shows no earned star.
			_tk2dSprStar1.SetSprite(_sStarLosed);
			_tk2dSprStar2.SetSprite(_sStarLosed);
			_tk2dSprStar3.SetSprite(_sStarLosed);
		}
	}
	
	//Get local lvl-num
	public int GetLevelNum() {
		return _iLevelNum;
	}
	//Get lvl-path from full-lvl-num
	public string GetLevelPath() {
		return string.Empty + _iLevelNum;
	}
	//Is lvl has been unlocked
	public bool IsUnlocked() {
		return _bIsUnlocked;
	}


	public void ShowMe() {
		Show();
	}

	public void HideMe() {
		Hide();
	}
	
	/// <summary>
	/// Each path is looked up under both t and this button, so both must share that hierarchy; a
	/// missing path makes FindChild return null and the next access throws. Star positions and
	/// rotations go to each star's parent, while sprite scales go to the star graphics.
	/// </summary>
	public void SetPropertiesFromPrefab(Transform t) {
		
		//Send base button properties from choosed pref-button's properties
		//Sprites
		tk2dSprite tk2dSprPrefground = t.FindChild("1.Content/1.Background/Graphics").gameObject.GetComponent<tk2dSprite>();
		tk2dSprite tk2dSprPrefLock = t.FindChild("1.Content/2.Lock/Graphics").gameObject.GetComponent<tk2dSprite>();
		transform.FindChild("1.Content/1.Background/Graphics").gameObject.GetComponent<tk2dSprite>().scale = tk2dSprPrefground.scale;		
		transform.FindChild("1.Content/2.Lock/Graphics").gameObject.GetComponent<tk2dSprite>().scale = tk2dSprPrefLock.scale;		
		_components._goStar1.transform.parent.localPosition = t.FindChild("1.Content/4.Stars/1.Star").localPosition;
		_components._goStar1.transform.parent.localRotation = t.FindChild("1.Content/4.Stars/1.Star").localRotation;
		_components._goStar1.GetComponent<tk2dSprite>().scale = t.FindChild("1.Content/4.Stars/1.Star/1.Graphics").gameObject.GetComponent<tk2dSprite>().scale;

		_components._goStar2.transform.parent.localPosition = t.FindChild("1.Content/4.Stars/2.Star").localPosition;
		_components._goStar2.transform.parent.localRotation = t.FindChild("1.Content/4.Stars/2.Star").localRotation;
		_components._goStar2.GetComponent<tk2dSprite>().scale = t.FindChild("1.Content/4.Stars/2.Star/1.Graphics").gameObject.GetComponent<tk2dSprite>().scale;
		
		_components._goStar3.transform.parent.localPosition = t.FindChild("1.Content/4.Stars/3.Star").localPosition;
		_components._goStar3.transform.parent.localRotation = t.FindChild("1.Content/4.Stars/3.Star").localRotation;
		_components._goStar3.GetComponent<tk2dSprite>().scale = t.FindChild("1.Content/4.Stars/3.Star/1.Graphics").gameObject.GetComponent<tk2dSprite>().scale;
		
		// The number text takes its colors and scale from the template's unlocked-state text.
		_components._goFntLvlNum.GetComponent<EasyFontTextMesh>().FontColorTop = t.FindChild("1.Content/3.Unlock/TxtFnt").GetComponent<EasyFontTextMesh>().FontColorTop;
		_components._goFntLvlNum.GetComponent<EasyFontTextMesh>().FontColorBottom = t.FindChild("1.Content/3.Unlock/TxtFnt").GetComponent<EasyFontTextMesh>().FontColorBottom;
		_components._goFntLvlNum.transform.localScale = t.FindChild("1.Content/3.Unlock/TxtFnt").localScale;
	}

}
