/*
 * Inspector-set references to one root GameObject per app screen, from menu and level select to
 * game, pause and game over.
 */
using UnityEngine;

[System.Serializable]
public class ApplicationScenes
{
	[Header("Application Scenes")]
	public GameObject _goSceneMenu;
	public GameObject _goSceneSelectLevel;
	public GameObject _goSceneGame;
	public GameObject _goSceneGamePause;
    public GameObject _goSceneGameOver;
	public GameObject _goSceneInstruction;
	public GameObject _goSceneAbout;
    public GameObject _goSceneLevel;
}
