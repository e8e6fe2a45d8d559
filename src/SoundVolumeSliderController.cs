/*
 * Binds a slider to the sound volume setting and plays button clicks while it keeps changing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundVolumeSliderController : MonoBehaviour
{
	[SerializeField] private Slider _slider;
	
	private float _lastSoundTime;
	private float _lastValueChangedTime;
	private int _numberOfValueChanges;
	
	void Start()
	{	
		this._slider.onValueChanged.AddListener(SliderValueHasChanged);
		
		this._slider.value = LocalSettings.SoundVolume;
	}
	
	void OnDestroy()
	{
		this._slider.onValueChanged.RemoveListener(SliderValueHasChanged);
	}
	
	void Update()
	{
		// Clicks need more than one change, a change within the last 0.4 seconds and 0.3 seconds
		// since the last click; the count never resets, so a change caused by Start's assignment
		// also counts.
		if(this._numberOfValueChanges > 1 && Time.timeSinceLevelLoad - this._lastValueChangedTime < 0.4f && Time.timeSinceLevelLoad - _lastSoundTime > 0.3f)
		{
			this._lastSoundTime = Time.timeSinceLevelLoad;
			PersistentSingleton<MenuSoundManager>.Instance.PlayButtonClick();
		}
	}
	
	private void SliderValueHasChanged(float value)
	{	
		LocalSettings.SoundVolume = value;
		
		this._lastValueChangedTime = Time.timeSinceLevelLoad;
		
		this._numberOfValueChanges++;
	}
}
