/*
 * An empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class Downfall : MonoBehaviour {

	private void Start(){
	}

	private void Update(){
	}

}
