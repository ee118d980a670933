/*
 * Inspector-set references to the objects that carry the buttons, camera, music and scene
 * controllers.
 */
using UnityEngine;

[System.Serializable]
public class Controllers
{
	[Header("Application Controllers")]
	public GameObject _goControllerButtons;
	public GameObject _goControllerCamera;
	public GameObject _goControllerMusic;
	public GameObject _goControllerScenes;
}
