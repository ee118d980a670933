/*
 * Inspector-grouped references to the quick-view tile prefab and its container object.
 */
using System;
using UnityEngine;

[Serializable]
public class ViewComponents {

	[Header("Quick View Prefabs")]
	public GameObject 		_goPrefTile 				= null;
	
	[Header("GameObj Containers")]
	public GameObject		_goContainerTiles			= null;
	
}
