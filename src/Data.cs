using UnityEngine;

/// <summary>
/// Saved settings and progress in PlayerPrefs: music and sounds (on by default), and each level's
/// best score and earned stars.
/// </summary>
public static class Data {

	private const string _sKEY_MUSIC = "Music";
	private const string _sKEY_SOUNDS = "Sounds";
	private const string _sKEY_LEVEL_SCORE = "LevelScore_";
	private const string _sKEY_LEVEL_STARS = "LevelStars_";

	public static bool LoadMusicSettings(){
		return PlayerPrefs.GetInt(_sKEY_MUSIC, 1) == 1;
	}

	public static void SaveMusicSettings(bool _bEnable){
		PlayerPrefs.SetInt(_sKEY_MUSIC, _bEnable ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static bool LoadSoundsSettings(){
		return PlayerPrefs.GetInt(_sKEY_SOUNDS, 1) == 1;
	}

	public static void SaveSoundsSettings(bool _bEnable){
		PlayerPrefs.SetInt(_sKEY_SOUNDS, _bEnable ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 0 for a level with no saved score.
	/// </summary>
	public static int LoadLevelScore(int _iLevel){
		int _iScore;
		int.TryParse(PlayerPrefs.GetString(_sKEY_LEVEL_SCORE + _iLevel, "0"), out _iScore);
		return _iScore;
	}

	public static int LoadLevelEarnedStars(int _iLevel){
		return PlayerPrefs.GetInt(_sKEY_LEVEL_STARS + _iLevel, 0);
	}

	public static void SaveLevelScore(int _iLevel, string _sScore, int _iStars){
		PlayerPrefs.SetString(_sKEY_LEVEL_SCORE + _iLevel, _sScore);
		PlayerPrefs.SetInt(_sKEY_LEVEL_STARS + _iLevel, _iStars);
		PlayerPrefs.Save();
	}
}
