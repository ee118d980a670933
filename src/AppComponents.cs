/*
 * Inspector-set references to the manager and main camera objects.
 */
using UnityEngine;

[System.Serializable]
public class AppComponents
{
	[Header("Application Components")]
	public GameObject _goManager;
	public GameObject _goMainCamera;
}
