/*
 * Shows a countdown slider while the speed-up boost is skating, fading its canvas group in and
 * out. The start event records the time and duration and enables this component; Update drains the
 * slider and, once skating has finished and alpha is below 0.01, disables itself and hides its
 * objects again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkateIndicator : MonoBehaviour
{
	[SerializeField] private SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost;
	[SerializeField] private CanvasGroup _canvasGroup;
	[SerializeField] private Slider _slider;
	[SerializeField] private GameObject _mainObjects;
	private bool _shown;
	private float _duration;
	private float _startTime;

	void Awake()
	{
		this.enabled = false;
		_mainObjects.SetActive(false);
		_canvasGroup.alpha = 0;
		
		_speedUpPickupPlayerBoost.SkatingDidStartEvent += HandleSkatingDidStartEvent;
		_speedUpPickupPlayerBoost.SkatingDidFinishEvent += HandleSkatingDidFinishEvent;
	}

	void Update()
	{
		// With a duration of 4 and 1 second elapsed the slider shows 1 − 0.25 = 0.75; the clamp
		// holds it at 0 once the duration has passed.
		_slider.value = 1 - Mathf.Clamp01((Time.timeSinceLevelLoad - _startTime) / _duration);

		// Closes deltaTime × 8 of the remaining gap each frame, so the fade slows as it nears its
		// target.
		_canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, _shown ? 1 : 0, Time.deltaTime * 8);

		if(_canvasGroup.alpha < 0.01f && !_shown)
		{
			this.enabled = false;
			_mainObjects.SetActive(false);
		}
	}

	private void HandleSkatingDidStartEvent()
	{
		_startTime = Time.timeSinceLevelLoad;
		_duration = _speedUpPickupPlayerBoost.SkatingDuration;
		this.enabled = true;
		_shown = true;
		_mainObjects.SetActive(true);
	}
	
	private void HandleSkatingDidFinishEvent()
	{
		_shown = false;
	}
}
