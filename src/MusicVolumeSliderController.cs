/*
 * Binds a slider to the music volume setting: Start loads the stored value, and every slider
 * change writes it straight back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicVolumeSliderController : MonoBehaviour
{
	[SerializeField] private Slider _slider;
	
	void Start()
	{
		this._slider.onValueChanged.AddListener(SliderValueHasChanged);
		
		this._slider.value = LocalSettings.MusicVolume;
	}
	
	void OnDestroy()
	{
		this._slider.onValueChanged.RemoveListener(SliderValueHasChanged);
	}
	
	private void SliderValueHasChanged(float value)
	{
		LocalSettings.MusicVolume = value;
	}
}
