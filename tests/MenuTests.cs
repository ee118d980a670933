/*
 * Checks the menu scenes end to end: when the menu appears and which music plays, the about and
 * instructions screens and the two ways back from them, and quitting. It also checks that the
 * shown language follows LANG, that the music switch persists in prefs, and how the camera
 * controller switches and shakes. Texts are compared against Resources/Texts.json, where each
 * entry holds the text, a '~' and a height, so only the part before '~' is expected on screen.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Start, about, instructions, languages, music switch, quit and the camera controller's start,
/// through the example's scene.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Reads Texts.json from beside the test binaries and returns one field as an array indexed by
	/// the TextConfig language constants.
	/// </summary>
	private static string[] Row(string field)
	{
		string json = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Texts.json"));
		return JsonSerializer.Deserialize<string[]>(JsonDocument.Parse(json).RootElement.GetProperty(field).GetRawText());
	}

	[Fact]
	public void StartShowsTheMenuAfterASecondWithMenuMusic()
	{
		AppController app = Host.Start(1, TestHost.NewPrefs());
		// The menu is still hidden after 0.9 s and shown by 2.9 s.
		Engine.Run(0.9f);
		Assert.Null(TestHost.Shown("1.SceneMenu/BtnPlay/Graphics"));
		Engine.Run(2f);
		Assert.Equal(eScenes._eSceneMenu, app.GetSceneController().GetActualScene());
		foreach (string button in new[] { "BtnPlay", "BtnMusic", "BtnInstructions", "BtnAbout", "BtnQuit" })
			Assert.NotNull(TestHost.Shown("1.SceneMenu/" + button + "/Graphics"));
		Assert.Equal("IMG_logo", TestHost.Shown("1.SceneMenu/Logo/Graphics"));
		AudioSource music = app._controllers._goControllerMusic.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("menu", music.clip.name);
	}

	[Fact]
	public void AboutReturnsToTheMenuByButtonOrBack()
	{
		TestHost.Start();
		TestHost.Run("tap BtnAbout", "wait 3");
		Assert.Equal("IMG_logo", TestHost.Shown("7.SceneAbout/Logo/Graphics"));
		Assert.Null(TestHost.Shown("1.SceneMenu/BtnPlay/Graphics"));
		TestHost.Run("back", "wait 3");
		Assert.NotNull(TestHost.Shown("1.SceneMenu/BtnPlay/Graphics"));
		// About can be left both by the back action and by its own BtnBack button, and each
		// returns to the menu.
		TestHost.Run("tap BtnAbout", "wait 3", "tap BtnBack", "wait 3");
		Assert.NotNull(TestHost.Shown("1.SceneMenu/BtnPlay/Graphics"));
		Assert.Null(TestHost.Shown("7.SceneAbout/Logo/Graphics"));
	}

	[Fact]
	public void InstructionsShowTextThreeSizedFromItsHeight()
	{
		TestHost.Start();
		TestHost.Run("tap BtnInstructions", "wait 3");
		EasyFontTextMesh text = TestHost.Find<EasyFontTextMesh>("6.SceneInstruction/Instructions");
		// The screen shows the English entry with its '~' height part cut off.
		Assert.Equal(Row("_sControlsTouch")[TextConfig._LANG_EN].Split('~')[0], text.Text);
		Assert.Equal(0.4f, text.Size);
		TestHost.Run("back", "wait 3");
		Assert.NotNull(TestHost.Shown("1.SceneMenu/BtnPlay/Graphics"));
	}

	[Fact]
	public void TextsFollowTheDevicesLanguage()
	{
		string[] rows = Row("_sControlsTouch");
		// Each pair is a LANG value and the language expected for it: Dutch falls to German, while
		// Slovak and Japanese fall back to English. Each pass starts a new app under that LANG.
		foreach (var lang in new[] { ("de_DE.UTF-8", TextConfig._LANG_DE), ("nl_NL.UTF-8", TextConfig._LANG_DE),
				("sk_SK.UTF-8", TextConfig._LANG_EN), ("fr_FR.UTF-8", TextConfig._LANG_FR), ("pt_BR.UTF-8", TextConfig._LANG_PT),
				("es_ES.UTF-8", TextConfig._LANG_ES), ("it_IT.UTF-8", TextConfig._LANG_IT), ("ja_JP.UTF-8", TextConfig._LANG_EN) }) {
			TestHost.Start(null, lang.Item1);
			TestHost.Run("tap BtnInstructions", "wait 3");
			Assert.Equal(rows[lang.Item2].Split('~')[0], TestHost.Find<EasyFontTextMesh>("Instructions").Text);
		}
	}

	[Fact]
	public void MusicSwitchStopsTheMusicChangesItsIconAndOutlivesARestart()
	{
		// The same prefs file serves both starts, so the second start reads back the music setting
		// the first one saved.
		string prefs = TestHost.NewPrefs();
		AppController app = TestHost.Start(prefs);
		AudioSource music = app._controllers._goControllerMusic.GetComponent<AudioSource>();
		TestHost.Run("tap BtnMusic", "wait 1");
		Assert.False(music.isPlaying);
		// Icon frame 3 marks music off and frame 2 marks it on.
		Assert.Equal("SPR_button3/3", TestHost.Shown("1.SceneMenu/BtnMusic/Icon"));

		app = TestHost.Start(prefs);
		music = app._controllers._goControllerMusic.GetComponent<AudioSource>();
		Assert.False(app.IsEnableMusic());
		Assert.False(music.isPlaying);
		Assert.Equal("SPR_button3/3", TestHost.Shown("1.SceneMenu/BtnMusic/Icon"));
		TestHost.Run("tap BtnMusic", "wait 1");
		Assert.True(music.isPlaying);
		Assert.Equal("menu", music.clip.name);
		Assert.Equal("SPR_button3/2", TestHost.Shown("1.SceneMenu/BtnMusic/Icon"));
	}

	[Fact]
	public void QuitButtonAndBackOnTheMenuQuit()
	{
		TestHost.Start();
		// Back on About only returns to the menu; a second back, on the menu itself, requests
		// quit.
		TestHost.Run("tap BtnAbout", "wait 3", "back", "wait 3");
		Assert.False(Application.quitRequested);
		TestHost.Run("back");
		Assert.True(Application.quitRequested);
		TestHost.Start();
		TestHost.Run("tap BtnQuit");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void CameraControllerStartsWithThePortraitCameraAndTheShakeEndsWhereItBegan()
	{
		AppController app = TestHost.Start();
		CameraController cameras = app._controllers._goControllerCamera.GetComponent<CameraController>();
		Assert.Equal(eCamera._eCameraPortrait, cameras._eCamera);
		// In portrait the controller's camera is the main camera, whose transform the shake test
		// watches.
		Assert.Same(app._components._goMainCamera.GetComponent<Camera>(), cameras.GetCamera());
		Assert.True(cameras._cameras._goMainCameraPortrait.activeSelf);
		Assert.False(cameras._cameras._goMainCameraLandscape.activeSelf);
		cameras.SwitchCamera();
		Assert.Equal(eCamera._eCameraLadscape, cameras._eCamera);
		Assert.Same(cameras._cameras._goMainCameraLandscape.GetComponent<Camera>(), cameras.GetCamera());
		Assert.False(cameras._cameras._goMainCameraPortrait.activeSelf);
		// Switching again restores portrait before the shake is measured.
		cameras.SwitchCamera();

		Transform camera = app._components._goMainCamera.transform;
		Vector3 before = camera.position;
		// The camera has moved after 0.1 s and is back at its exact start position after 1.1 s.
		app.ShakeCamera();
		Engine.Run(0.1f);
		Assert.NotEqual(before, camera.position);
		Engine.Run(1f);
		Assert.Equal(before, camera.position);
	}
}
