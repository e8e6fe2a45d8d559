/*
 * Shows the sound volume as an on/off toggle: any volume above 0 is on, switching on sets 1.0, and
 * switching off sets 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggleController : MonoBehaviour
{
	[SerializeField] private Toggle _toggle;
	
	void Start()
	{
		this._toggle.onValueChanged.AddListener(ToggleValueHasChanged);

		this._toggle.isOn = LocalSettings.SoundVolume > 0.0f;
	}
	
	void OnDestroy()
	{
		this._toggle.onValueChanged.RemoveListener(ToggleValueHasChanged);
	}
	
	private void ToggleValueHasChanged(bool isOn)
	{
		LocalSettings.SoundVolume = isOn ? 1.0f : 0.0f;
	}
}
