using UnityEngine;

/// <summary>
/// Loads and keeps the configs: the texts, the game's and the app's settings, and the level that is
/// being played.
/// </summary>
public class ConfigManager : MonoBehaviour {

	public AppConfig _confApp;
	public GameConfig _confGame;
	public LevelConfig _confLevel;
	public TextConfig _confText;

	public void Init(){
		TextConfigData _dataTexts = ScriptableObject.CreateInstance<TextConfigData>();
		JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Texts").text, _dataTexts);
		_confText = GetComponent<TextConfig>();
		_confText.loadConfig(_dataTexts);

		_confApp = new AppConfig();
		_confGame = new GameConfig();
		_confLevel = new LevelConfig();
	}

	/// <summary>
	/// Reads a level file from Resources; with _bSetActual it becomes the level being played.
	/// </summary>
	public LevelConfig loadLevelWithPath(string _sPath, bool _bSetActual){
		LevelConfig _confLoaded = JsonUtility.FromJson<LevelConfig>(Resources.Load<TextAsset>(_sPath).text);
		if (_bSetActual) {
			_confLevel = _confLoaded;
		}
		return _confLoaded;
	}
}
