/*
 * Button whose icon switches between two sprite frames by a music on/off flag, and which, when
 * _bMoreAnimatinos is set, also replays the AutoStartAnimation on its first child after the base
 * delayed show.
 */
using UnityEngine;

public class ButtonFuncion : Button {

	public bool			_bMoreAnimatinos			= false;
	public GameObject 	_goSprIcon					= null;
	

	public void Init() {
		InitComponents();
	}

	public void ChangeButtonMusicSprite(bool _bEnableMusic) {
		if(_bEnableMusic) {
			_goSprIcon.GetComponent<tk2dSprite>().SetSprite("SPR_button3/2");
		} else {
			_goSprIcon.GetComponent<tk2dSprite>().SetSprite("SPR_button3/3");			
		}		
	}
	
	public override void ShowWithDelay() {
		base.ShowWithDelay();
		if(_bMoreAnimatinos && transform.GetChild(0).GetComponent<AutoStartAnimation>() != null) {
			transform.GetChild(0).GetComponent<AutoStartAnimation>().Play();			
		}
	}
	
	public void ShowMe() {
		Show();
	}

	public void HideMe() {
		Hide();
	}
	
}
