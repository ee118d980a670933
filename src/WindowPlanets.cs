/*
 * Window whose Init only calls InitComponents, without the base log.
 */
using UnityEngine;

public class WindowPlanets : Window {

	public override void Init ()
	{
		InitComponents();
	}

}
