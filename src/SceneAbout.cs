/*
 * About screen with a back button and a logo. Init finds and initialises their scripts, registers
 * them and computes the staggered delays. Show switches the object on before starting the element
 * animations.
 */
using UnityEngine;

[System.Serializable]
public class AboutComponents{
	public GameObject _goBtnBack;  
	public GameObject _goUnvLogo;

	~AboutComponents() {}
	
};

public class SceneAbout : Scene {

	public AboutComponents _components;
	
	private ButtonFuncion _scrBtnBack;
	private UniversalAVComponents _scrUnvLogo;


	public override void Init(AppController _controller) {
		
		base.Init(_controller);
		
		initVars();
		initComponents();
		initScripts();
	}

	private void initVars()
	{
		SetReverseAnimation(false);
	}

	private void initComponents() {
		
		_scrBtnBack=_components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrUnvLogo=_components._goUnvLogo.GetComponent<UniversalAVComponents>();
	
    }

	private void initScripts() {
		
		_scrBtnBack.Init();
		_scrUnvLogo.Init();
		
		// Registration order is animation order: the logo first, then the button.
		RegisterAnimationElement(_scrUnvLogo);
		RegisterAnimationElement(_scrBtnBack);

        AutoSetShowElementsDelay();
        AutoSetHideElementsDelay(IsReverse());
		
	}

	public override void Show(){
		
		Activate();
		
		base.Show();
		
		ShowAllElements();
	}
	
	public override void Hide()
	{
		HideAllElements();
		
		base.Hide();
	}
	
}
