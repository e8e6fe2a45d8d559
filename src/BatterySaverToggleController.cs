/*
 * Keeps a toggle and its label in step with the graphics quality setting: checked means Poor,
 * unchecked means Good, and the label is rebuilt from localized strings after every change.
 */
using UnityEngine;
using UnityEngine.UI;
using RenvaNia;

public class BatterySaverToggleController : MonoBehaviour
{
	[SerializeField] private Toggle _toggle;
	[SerializeField] private Text _text;
	
	void Start()
	{
		// The listener is added before isOn is set, so if that assignment changes the toggle's
		// state the handler runs and writes back the same quality.
		this._toggle.onValueChanged.AddListener(ToggleValueHasChanged);
		
		this._toggle.isOn = LocalSettings.GraphicsQuality == LocalSettings.GraphicsQualityEnum.Poor;
		
		RefreshText();
	}
	
	void OnDestroy()
	{
		this._toggle.onValueChanged.RemoveListener(ToggleValueHasChanged);
	}
	
	private void ToggleValueHasChanged(bool value)
	{
		LocalSettings.GraphicsQuality = value ? LocalSettings.GraphicsQualityEnum.Poor : LocalSettings.GraphicsQualityEnum.Good;
		
		RefreshText();
	}
	
	private void RefreshText()
	{
		_text.text = LocalizationManager.LocalizedString("SettingsBatterySaveModeTitle") + " - " + (_toggle.isOn ? LocalizationManager.LocalizedString("SettingsBatterySaveModeOn") : LocalizationManager.LocalizedString("SettingsBatterySaveModeOff"));
	}
}
