/*
 * Turns a checkmark image on when a face-cam session starts and off when it stops, so the image
 * follows the session state.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaceCamButtonController : MonoBehaviour
{
	[SerializeField] private Image _faceCamCheckmarkImage;
	[SerializeField] private Button _faceCamButton;
	
	private bool _shouldStartFaceCamRecording;
	
	void Start()
	{
	}
	
	void OnDestroy()
	{
	}
	
	private void HandleFaceCamSessionStarted()
	{
		_faceCamCheckmarkImage.enabled = true;
	}
	
	private void HandleFaceCamSessionStopped()
	{
		_faceCamCheckmarkImage.enabled = false;
	}
	
	private void HandleFaceCamRecordingPermission(bool granted)
	{
		if(granted && _shouldStartFaceCamRecording)
		{
		}
	}

	public void FaceCamButtonPressed()
	{
	}
}
