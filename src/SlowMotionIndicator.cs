/*
 * Shows a draining slider while a slow-motion boost lasts. The start event records the start time
 * and duration, turns the component on and sets _shown. Update then fades the group toward its
 * target and drains the slider. The finish event only clears _shown, so Update fades out and
 * switches itself and _mainObjects off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlowMotionIndicator : MonoBehaviour {
    [SerializeField]
    SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost;
    [SerializeField]
    CanvasGroup _canvasGroup;
	[SerializeField]
	Slider _slider;
    [SerializeField]
    GameObject _mainObjects;

    bool _shown;
    float _duration;
    float _startTime;

    void Awake() {
        this.enabled = false;
        _mainObjects.SetActive (false);
        _canvasGroup.alpha = 0;
        _speedUpPickupPlayerBoost.SlowMotionDidStartEvent += HandleSlowMotionDidStartEvent;
        _speedUpPickupPlayerBoost.SlowMotionDidFinishEvent += HandleSlowMotionDidFinishEvent;
    }

    void Update() {
		// Goes from 1 down to 0 over _duration. For example, 1.5 seconds into a 6-second boost
		// gives 1 - 0.25 = 0.75.
		_slider.value = 1.0f - Mathf.Clamp01((Time.timeSinceLevelLoad - _startTime) / _duration);
        // Eases alpha toward its target at a rate of 8 per second. Once it drops below 0.01 while
        // hidden, the block below stops updates.
        _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, _shown ? 1.0f : 0.0f, Time.deltaTime * 8.0f);
        if (_canvasGroup.alpha < 0.01f && !_shown) {
            this.enabled = false;
            _mainObjects.SetActive(false);
        }
    }

    void HandleSlowMotionDidStartEvent () {
        _startTime = Time.timeSinceLevelLoad;
        _duration = _speedUpPickupPlayerBoost.SlowTimeDuration;
        this.enabled = true;
        _shown = true;
        _mainObjects.SetActive (true);
    }

    void HandleSlowMotionDidFinishEvent () {
        _shown = false;
    }
}
