/*
 * Init caches the back button, the centre panel and the instruction text. It initializes the panel
 * and the button and registers both with RegisterAnimationElement, then fills in the text. Show
 * activates the scene before the base Show and ShowAllElements. Hide hides the elements before the
 * base Hide.
 */
using UnityEngine;

/// <summary>
/// Each object is wired in the inspector. initComponents reads a component from every one, so none
/// may be left unassigned.
/// </summary>
[System.Serializable]
public class InstructionComponents{
	public GameObject _goBtnBack;
	public GameObject _goUnvCenter;
	public GameObject _goFntInstructions;
}

/// <summary>
/// Instructions screen; the text and its height are set once at init, from the controls text.
/// </summary>
public class SceneInstruction : Scene{
	/*Components*/
	public InstructionComponents _components;
	private ButtonFuncion _scrBtnBack;
	private UniversalAVComponents _scrUnvCenter;
	private EasyFontTextMesh _fntInstruction;
	
	public override void Init(AppController _controller){
		base.Init(_controller);
		initVars();
		initComponents();
		initScripts();
		// Runs last because it needs _fntInstruction, which initComponents caches.
		setTexts();
	}
	
	private void initVars(){
		SetReverseAnimation(false);
	}
	
	private void initComponents(){
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrUnvCenter = _components._goUnvCenter.GetComponent<UniversalAVComponents>();
		_fntInstruction = _components._goFntInstructions.GetComponent<EasyFontTextMesh>();
	}
	
	private void initScripts(){
		_scrBtnBack.Init();
		_scrUnvCenter.Init();
		RegisterAnimationElement(_scrUnvCenter);
		RegisterAnimationElement(_scrBtnBack);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}
	
	private void setTexts(){
		// Size and text are both looked up with the same text key.
		_fntInstruction.Size = _appController.GetConfigTexts().getTextHeight(TextConfig._TEXT_CONTROLS_TOUCH);
		_fntInstruction.Text = _appController.GetConfigTexts().getString(TextConfig._TEXT_CONTROLS_TOUCH);
	}
	
	public override void Show(){
		Activate();
		base.Show();
		ShowAllElements();
	}
	
	public override void Hide(){
		HideAllElements();
		base.Hide();
	}
}
