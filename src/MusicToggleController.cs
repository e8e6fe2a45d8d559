/*
 * Shows the music volume as an on/off toggle: any volume above 0 is on, switching on sets 0.4, and
 * switching off sets 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggleController : MonoBehaviour
{
	[SerializeField] private Toggle _toggle;
	
	void Start()
	{
		this._toggle.onValueChanged.AddListener(ToggleValueHasChanged);
		
		this._toggle.isOn = LocalSettings.MusicVolume > 0.0f;
	}
	
	void OnDestroy()
	{
		this._toggle.onValueChanged.RemoveListener(ToggleValueHasChanged);
	}
	
	private void ToggleValueHasChanged(bool isOn)
	{
		LocalSettings.MusicVolume = isOn ? 0.4f : 0.0f;
	}
}
