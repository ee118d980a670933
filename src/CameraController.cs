using UnityEngine;

[System.Serializable]
public class SupportedCameras
{
	[Header("All supported cameras")]
	public GameObject _goMainCameraPortrait;
	public GameObject _goMainCameraLandscape;
}

/// <summary>
/// Tracks the active camera; the portrait and landscape setters have no body, so switching changes
/// nothing here.
/// </summary>
public class CameraController : MonoBehaviour {
	
	public SupportedCameras _cameras;
	public eCamera _eCamera;

	private AppController _appController;
	private Camera _camera;

	public void Init(AppController _AppController)
	{
		_appController = _AppController;
		setDefaultCamera ();
	}
	
	void setDefaultCamera()
	{
	}

	public void SwitchCamera()
	{	
		// Only the two listed orientations switch; any other value leaves the camera as is.
		if(_eCamera == eCamera._eCameraLadscape)
		{
			SetPortait ();
		}
		else if(_eCamera == eCamera._eCameraPortrait)
		{
			SetLandscape ();
		}
	}
	
	public void SetPortait()
	{
	}
	
	public void SetLandscape()
	{
	}
	
	
	// Activate camera
	public void ActivateCamera(GameObject _goCamera)
	{
		// Both helpers skip SetActive when the object is already in the requested state.
		if (_goCamera.activeSelf)
			return;
		
		_goCamera.SetActive (true);
	}
	
	// Deactivete camera
	public void DeactivateCamera(GameObject _goCamera)
	{
		if (!_goCamera.activeSelf)
			return;
		
		_goCamera.SetActive (false);
	}

	/// <summary>
	/// Nothing here assigns _camera, so this returns null unless set elsewhere.
	/// </summary>
	public Camera GetCamera()
	{
		// Return allready controled camera
		return _camera;
	}
}
