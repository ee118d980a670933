/*
 * Checks TextConfig lookup and Data persistence without driving any screen. Texts sets LANG first,
 * then resets and loads the engine and builds a fresh manager whose ConfigManager.Init yields the
 * text config.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the menus rest on: text lookup and heights, and the saved settings and progress.
/// </summary>
public class SettingsTests
{
	private static TextConfig Texts(string lang)
	{
		System.Environment.SetEnvironmentVariable("LANG", lang);
		Engine.Reset();
		Engine.Load();
		GameObject manager = new GameObject("Manager");
		manager.AddComponent<TextConfig>();
		ConfigManager configs = manager.AddComponent<ConfigManager>();
		configs.Init();
		return configs._confText;
	}

	[Fact]
	public void TextLookupCutsTheHeightOffAndReadsItWithADot()
	{
		// "Level~0.85": getString cuts at '~' and getTextHeight reads 0.85 with a dot even under a
		// German LANG. An entry with no height gives 0, and an id past _TEXT_TOTAL gives "NaN".
		TextConfig texts = Texts("de_DE.UTF-8");
		Assert.Equal("Level", texts.getString(TextConfig._TEXT_LEVEL));
		Assert.Equal("Level~0.85", texts.getFullString(TextConfig._TEXT_LEVEL));
		Assert.Equal(0.85f, texts.getTextHeight(TextConfig._TEXT_LEVEL));
		Assert.Equal(0f, texts.getTextHeight(TextConfig._TEXT_SCORE));
		Assert.Equal("NaN", texts.getString(TextConfig._TEXT_TOTAL + 1));
	}

	[Fact]
	public void SettingsAreOnByDefaultAndSavedValuesOutliveAReload()
	{
		string prefs = TestHost.NewPrefs();
		PlayerPrefs.path = prefs;
		// Both settings read as on, and an unsaved level scores 0.
		Assert.True(Data.LoadMusicSettings());
		Assert.True(Data.LoadSoundsSettings());
		Assert.Equal(0, Data.LoadLevelScore(4));
		Data.SaveMusicSettings(false);
		Data.SaveSoundsSettings(false);
		Data.SaveLevelScore(4, "1250", 2);

		// Pointing PlayerPrefs at the same file again is the reload the saved values must outlive;
		// the score was saved as the string "1250" and reads back as 1250.
		PlayerPrefs.path = prefs;
		Assert.False(Data.LoadMusicSettings());
		Assert.False(Data.LoadSoundsSettings());
		Assert.Equal(1250, Data.LoadLevelScore(4));
		Assert.Equal(2, Data.LoadLevelEarnedStars(4));
	}
}
