/*
 * Start copies the ScreenRecording setting into the toggle, and
 * ScreenRecordingToggleValueHasChanged writes the toggle's state back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenRecordingToggleController : MonoBehaviour
{
	[SerializeField] private Toggle _screenRecordingToggle;
	
	void Start()
	{
		this._screenRecordingToggle.isOn = LocalSettings.ScreenRecording;
	}
	
	public void ScreenRecordingToggleValueHasChanged()
	{
		LocalSettings.ScreenRecording = _screenRecordingToggle.isOn;
	}
}
