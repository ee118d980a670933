/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class WindowLevelSave : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}
}
