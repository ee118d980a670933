/*
 * Plain holder of GameObject references, serializable so Unity can show and save it inside another
 * component.
 */
using UnityEngine;

[System.Serializable]
public class SelectLevelsComponenet
{
	public GameObject _goBtnBack;
	public GameObject _goUnvCenter;
	public GameObject _goBtnLevelPrefab;
	
	public GameObject[] _goBtnLevels = null;
}
