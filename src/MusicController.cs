/*
 * Plays menu or game music on this object's AudioSource and crossfades between the two. PlayGame
 * or PlayMenu arms one transition flag, and Update then lowers the volume each frame until it
 * falls below 0.25, swaps the clip and raises the volume back to 1. The music and sound flags are
 * loaded from Data in Init and saved by SwitchMusic and SwitchSounds. The sounds flag is only
 * stored here; button presses read it through the AppController.
 */
using UnityEngine;

[System.Serializable]
public class MusicSources
{
	public AudioClip _clipMenu;
	public AudioClip _clipGame;
}

public class MusicController : MonoBehaviour {

	private enum Volume {_eVolumeUp, _eVolumeDown}
	private Volume _eVolumeState;
	
	/// <summary>
	/// Fade volume; it is 1 whenever no transition is running.
	/// </summary>
	private float _fActVol=1;
	
	public MusicSources _musicSources;
	
	private AppController _appController;
	private AudioSource _audioSource;
	
	public bool _bEnableMusic;
	private bool _bEnableSounds;

	private bool _bFromGameToMenu;
	private bool _bFromMenuToGame;

	public void Init(AppController _AppController)
	{
		_appController = _AppController;
		_audioSource = GetComponent<AudioSource> ();

		loadAudioData ();
		
		if (_bEnableMusic)
		{
			playAudioClip(_musicSources._clipMenu);
		}
	}
	
	void Update()
	{
		updateFromMenuToGame ();
		updateFromGameToMenu ();
	}

	#region updates
	void updateFromMenuToGame()
	{
		if (!_bFromMenuToGame)
						return;

		if (_eVolumeState == Volume._eVolumeDown)
		{
			// Steps happen per frame, not per second. From 1, about 60 steps of 0.0125 bring the
			// volume below 0.25, and about 60 more bring it back up to 1.
			_fActVol -= 0.0125f;
			_audioSource.volume = _fActVol;
			if(_fActVol < 0.25f)
			{
				_eVolumeState = Volume._eVolumeUp;
				playMusicGame();
			}
		}
		else
		{
			_fActVol += 0.0125f;
			_audioSource.volume = _fActVol;
			// The volume is set to exactly 1 at the end because the last step can go past it.
			if(_fActVol >= 1.00f)
			{
				_bFromMenuToGame = false;
				_fActVol=1f;
				_audioSource.volume = _fActVol;
			}
		}		
	}
	
	void updateFromGameToMenu()
	{
		if (!_bFromGameToMenu)
						return;

		if (_eVolumeState == Volume._eVolumeDown)
		{
			_fActVol -= 0.0125f;
			_audioSource.volume = _fActVol;
			if(_fActVol < 0.25f)
			{
				_eVolumeState = Volume._eVolumeUp;
				playMusicMenu();
			}
		}
		else
		{
			_fActVol += 0.0125f;
			_audioSource.volume = _fActVol;
			if(_fActVol >= 1.00f)
			{
				_bFromGameToMenu = false;
				_fActVol=1f;
				_audioSource.volume = _fActVol;
			}
		}
	}
	#endregion

	#region audio handling
	void loadAudioData()
	{
		_bEnableMusic = Data.LoadMusicSettings ();
		_bEnableSounds = Data.LoadSoundsSettings ();
	}
	
	void saveMusicData()
	{
		Data.SaveMusicSettings (IsEnableMusic());
	}
	
	void saveSoundsData()
	{
		Data.SaveSoundsSettings (IsEnableSounds());
	}

	void playMusicMenu()
	{
		playAudioClip (_musicSources._clipMenu);
	}

	void playMusicGame()
	{
		playAudioClip (_musicSources._clipGame);
	}
	#endregion

	#region public functions
	public bool IsEnableMusic()
	{
		return _bEnableMusic;
	}

	public bool IsEnableSounds()
	{
		return _bEnableSounds;
	}

	void turnOnMusic()
	{
		// The flag is set before playing because playAudioClip does nothing while music is
		// disabled.
		_bEnableMusic = true;

		if (_appController.GetSceneController ().IsGameScene ())
		{
			playMusicGame();
		}
		else
		{
			playMusicMenu();
		}
	}

	void turnOffMusic()
	{
		_bEnableMusic = false;

		stopAudio ();
	}

	void turnOnSounds ()
	{
		// Both sound helpers invert the flag. SwitchSounds calls each one only in the matching
		// state, so the net effect is a toggle.
		_bEnableSounds = !_bEnableSounds;
	}

	void turnOffSounds()
	{
		_bEnableSounds = !_bEnableSounds;
	}
	#endregion

	#region music transitions
	public void PlayGame()
	{
		// With music off no fade starts and the clip is not swapped; turning music on later picks
		// the clip for the current scene.
		if (!IsEnableMusic())
						return;

		_eVolumeState = Volume._eVolumeDown;
		// Clearing the other flag stops a fade that is heading the other way. The new fade starts
		// from the current volume.
		_bFromGameToMenu = false;
		_bFromMenuToGame = true;
	}

	public void PlayMenu()
	{
		if (!IsEnableMusic())
						return;

		_eVolumeState = Volume._eVolumeDown;
		_bFromGameToMenu = true;
		_bFromMenuToGame = false;
	}
	#endregion

	#region public functions
	public bool SwitchMusic()
	{
		if (IsEnableMusic ()) 
		{
			turnOffMusic ();
		}
		else
		{
			turnOnMusic ();
		}
		
		saveMusicData ();
		
		// The new state is returned; the music button uses it to choose its sprite.
		return _bEnableMusic;
	}
	
	public bool SwitchSounds()
	{
		if (IsEnableSounds ()) 
		{
			turnOffSounds ();
		}
		else
		{
			turnOnSounds ();
		}
		
		saveSoundsData ();
		
		return _bEnableSounds;
	}
	#endregion

	#region private functions
	void playAudioClip(AudioClip _clip)
	{
		if (!IsEnableMusic ())
			return;
		
		_audioSource.clip = _clip;
		_audioSource.Play ();
	}
	
	void stopAudio()
	{
		_audioSource.Stop ();
	}
	#endregion
}
