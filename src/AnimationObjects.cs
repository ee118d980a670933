using System;
using UnityEngine;

/// <summary>
/// Serializable so the two sprite objects can be assigned in the Inspector.
/// </summary>
[Serializable]
public class AnimationObjects {
	
	
	//////////////////////////////////////////////
	//				P U B L I C 				//
	//////////////////////////////////////////////	
	
	//Background sprite's GameObject
	public GameObject _goBtnBackground		= null;
	//Foreground sprite's GameObject
	public GameObject _goBtnForeground	 	= null;
	
}
