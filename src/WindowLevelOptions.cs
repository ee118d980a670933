/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class WindowLevelOptions : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}
}
