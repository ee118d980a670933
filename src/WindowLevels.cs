/*
 * Window whose Init writes the base log line, then calls InitComponents.
 */
using UnityEngine;

public class WindowLevels : Window {
	
	public override void Init () {
		base.Init ();
		InitComponents();
	}
}
