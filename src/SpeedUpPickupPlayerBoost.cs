/*
 * Applies pickup effects reported by the pickup manager, which it subscribes to in Start. Bolt
 * adds a horizontal velocity boost. Skate adds a smaller boost, turns on skate friction and raises
 * the skating-start event; a coroutine later turns it off and raises the finish event. SlowTime
 * tweens the time scale down and raises its start event; a coroutine later tweens back to 1 and
 * raises the finish event. The Skating and SlowMotion flags mirror these active periods for other
 * code.
 */
using UnityEngine;
using System.Collections;


public class SpeedUpPickupPlayerBoost : MonoBehaviour {
	[SerializeField]
	private PlayerMovement _playerMovement;

	[SerializeField]
	private float _boost = 4f;

	[SerializeField]
	private float _skatePickupBoost = 3f;

	[SerializeField]
	private float _skatingDuration = 3f;

	[SerializeField]
	private float _slowTimeScale = 0.5f;

	[SerializeField]
	private float _slowTimeDuration = 10f;

	private bool _skating = false;

	public event System.Action SkatingDidStartEvent;
	public event System.Action SkatingDidFinishEvent;

	public event System.Action SlowMotionDidStartEvent;
	public event System.Action SlowMotionDidFinishEvent;

	private bool _slowMotion = false;

	void Awake () {
	
	}

	void Start() {
		Singleton<SpeedUpPickupManager>.Instance.SpeedUpWasPickedUpEvent += HandleSpeedUpWasPickedUpEvent;
	}

	private void HandleSpeedUpWasPickedUpEvent (SpeedUpPickup.SpeedUpPickupTypeEnum speedUpPickupType) {
		if (speedUpPickupType == SpeedUpPickup.SpeedUpPickupTypeEnum.Bolt) {
			_playerMovement.BoostVelocity(new Vector2(_boost, 0f));
		}
		else if(speedUpPickupType == SpeedUpPickup.SpeedUpPickupTypeEnum.Skate) {
			_playerMovement.BoostVelocity(new Vector2(_skatePickupBoost, 0f));

			_skating = true;

			_playerMovement.UseSkateFriction = true;

			if(null != SkatingDidStartEvent) {
				SkatingDidStartEvent();
			}

			// A new skate pickup restarts the timer, so skating lasts the full duration from the
			// latest pickup.
			this.StartUniqueCoroutine(DisableSkateFrictionAfterDelay, _skatingDuration);
		}
		else if(speedUpPickupType == SpeedUpPickup.SpeedUpPickupTypeEnum.SlowTime) {
			_slowMotion = true;

			// Tweened through the shared time manager rather than set directly.
			Singleton<TimeManager>.Instance.TweenToTimeScale(_slowTimeScale);

			if(null != SlowMotionDidStartEvent) {
				SlowMotionDidStartEvent();
			}

			this.StartUniqueCoroutine(DisableSlowMotionAfterDelay, _slowTimeDuration);
		}
	}

	private IEnumerator DisableSkateFrictionAfterDelay (float delay) {
		// WaitForSeconds counts scaled time. With a 0.5 time scale, a 10 second delay lasts about
		// 20 real seconds.
		yield return new WaitForSeconds(delay);

		_playerMovement.UseSkateFriction = false;
	
		_skating = false;

		if(null != SkatingDidFinishEvent) {
			SkatingDidFinishEvent();
		}
	}

	private IEnumerator DisableSlowMotionAfterDelay (float delay) {
		yield return new WaitForSeconds(delay);

		_slowMotion = false;

		Singleton<TimeManager>.Instance.TweenToTimeScale(TimeManager.kDefaultTimeScale);

		if(null != SlowMotionDidFinishEvent) {
			SlowMotionDidFinishEvent();
		}
	}

	public float SkatingDuration {
		get {
			return _skatingDuration;
		}
	}

	public bool Skating {
		get {
			return _skating;
		}
	}

	public float SlowTimeDuration {
		get {
			return _slowTimeDuration;
		}
	}

	public bool SlowMotion {
		get {
			return _slowMotion;
		}
	}
}
