/*
 * Switches between the two camera objects held in SupportedCameras: it activates one, deactivates
 * the other, records the choice in _eCamera and caches that object's Camera for GetCamera.
 * SwitchCamera flips to the other one.
 */
using UnityEngine;

public enum eCamera {_eCameraPortrait, _eCameraLadscape}

[System.Serializable]
public class SupportedCameras
{
	[Header("All supported cameras")]
	public GameObject _goMainCameraPortrait;
	public GameObject _goMainCameraLandscape;
}

/// <summary>
/// Tracks the active camera; the portrait camera is the default, and each setter switches its
/// camera on and the other off.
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
		SetPortait ();
	}

	/// <summary>
	/// Flips based on the recorded _eCamera, not on which object is currently active.
	/// </summary>
	public void SwitchCamera()
	{	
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
		ActivateCamera (_cameras._goMainCameraPortrait);
		DeactivateCamera (_cameras._goMainCameraLandscape);
		_eCamera = eCamera._eCameraPortrait;
		_camera = _cameras._goMainCameraPortrait.GetComponent<Camera> ();
	}
	
	public void SetLandscape()
	{
		ActivateCamera (_cameras._goMainCameraLandscape);
		DeactivateCamera (_cameras._goMainCameraPortrait);
		_eCamera = eCamera._eCameraLadscape;
		_camera = _cameras._goMainCameraLandscape.GetComponent<Camera> ();
	}
	
	
	// Activate camera
	public void ActivateCamera(GameObject _goCamera)
	{
		// SetActive is skipped when the object is already in the wanted state.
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
	/// Null until Init or one of the setters has run.
	/// </summary>
	public Camera GetCamera()
	{
		// Return allready controled camera
		return _camera;
	}
}
