/*
 * Pans and pinch-zooms the level editor camera from touch drags, then lets a flick coast. Drag
 * events move the camera by how far the averaged touch point shifts relative to it, and they
 * smooth a velocity as they go. On release, that velocity feeds a coroutine that steps a physics
 * position each fixed step, and LateUpdate interpolates that position using TimeManager's
 * InterpolationParam. Every camera write goes through CameraPos, which clamps the camera to the
 * editing box.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class LevelEditorScrolling : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler, IBeginDragHandler {
	/// <summary>
	/// A flick coasts only if the last drag came within 0.1 s of release and its squared speed
	/// exceeds 4, that is, a speed above 2 units per second.
	/// </summary>
	private const float kMaxTimeBeforeReleaseToTriggerDeceleration = 0.1f;
	private const float kMinVelocitySqrMagnitudeForDeceleration = 4f;

	[SerializeField]
	private Camera _camera;

	[SerializeField]
	private float _minX;

	[SerializeField]
	private float _minY;

	[SerializeField]
	private float _minZ = 2f;

	[SerializeField]
	private float _width = 100f;

	[SerializeField]
	private float _height = 50f;

	[SerializeField]
	private float _depth = 15f;

	private Vector2 _prevCameraOffset;
	private float? _prevTouchPerimeter;

	private bool _decelerating;
	private Vector2 _draggingVelocity;
	private float _prevDragTime;

	private int _prevNumberOfTouches;

	private Vector3 _prevCameraPhysicsPos;
	private Vector3 _cameraPhysicsPos;

	private TimeManager _timeManager;

#region Properties
	private Vector3 CameraPos
	{
		get
		{
			return _camera.transform.position;
		}
		set
		{
			// With the defaults, x stays in 0..100, y in 0..50 and z in -17..-2.
			value.x = Mathf.Clamp(value.x, _minX, _minX + _width);
			value.y = Mathf.Clamp(value.y, _minY, _minY + _height);
			value.z = Mathf.Clamp(value.z, -_minZ - _depth, -_minZ);

			_camera.transform.position = value;
		}
	}

	private Vector3 TouchWorldPos
	{
		get
		{
			if (Input.touchCount == 0)
			{
				return Vector3.zero;
			}

			// Averages all touches, so panning follows the centre of several fingers.
			Vector2 avgTouchPos = Vector2.zero;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				avgTouchPos += touch.position;
			}
			avgTouchPos /= Input.touchCount;
			
			return _camera.ScreenToWorldPoint(new Vector3(avgTouchPos.x, avgTouchPos.y, _camera.transform.position.z));
		}
	}

	private float TouchPerimeter
	{
		get
		{
			if (Input.touchCount < 2)
			{
				return 0f;
			}

			Touch touch0 = Input.GetTouch(0);
			Touch touch1 = Input.GetTouch(1);

			return Vector2.Distance(touch0.position, touch1.position);
		}
	}
#endregion

    private void Awake()
    {
		_timeManager = Singleton<TimeManager>.Instance;		
    }

    private void LateUpdate()
    {
		if (_decelerating)
		{
			CameraPos = Vector3.Lerp(_prevCameraPhysicsPos, _cameraPhysicsPos, _timeManager.InterpolationParam);
		}
    }

	public void OnPointerDown(PointerEventData eventData)
	{
		// A new touch stops any coasting.
		_decelerating = false;
		this.StopUniqueCoroutine<Vector2>(Decelerate);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (Input.touchCount > 0)
		{
			_prevCameraOffset = TouchWorldPos - CameraPos;
		}

		_draggingVelocity = Vector2.zero;
		_prevDragTime = Time.timeSinceLevelLoad;
		_prevTouchPerimeter = null;
		_prevNumberOfTouches = Input.touchCount;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (Time.timeSinceLevelLoad - _prevDragTime > kMaxTimeBeforeReleaseToTriggerDeceleration)
		{
			_draggingVelocity = Vector2.zero;
		}

		if (_draggingVelocity.sqrMagnitude > kMinVelocitySqrMagnitudeForDeceleration)
		{
			this.StartUniqueCoroutine(Decelerate, _draggingVelocity);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		float dragTime = Time.timeSinceLevelLoad;

		if (Input.touchCount > 0)
		{
			// The cast to Vector2 drops z, so panning only moves x and y.
			Vector2 cameraOffset = TouchWorldPos - CameraPos;
			// Adding or lifting a finger shifts the average; rebasing here stops that jump from
			// panning the camera.
			if (_prevNumberOfTouches != Input.touchCount)
			{
				_prevCameraOffset = cameraOffset;
			}

			if (dragTime > _prevDragTime)
			{
				// Blends 70% toward the newest per-second sample to smooth jitter between drag
				// events.
				_draggingVelocity = Vector2.Lerp(_draggingVelocity, (cameraOffset - _prevCameraOffset) / (dragTime - _prevDragTime), 0.7f);
			}
			CameraPos += (Vector3)(cameraOffset - _prevCameraOffset);

			_prevCameraOffset = cameraOffset;
			_prevDragTime = dragTime;
		}

		if (Input.touchCount > 1)
		{
			float touchPerimeter = TouchPerimeter;
			if (_prevTouchPerimeter != null)
			{
				// The new z is z × (2 − P/prevP). At z = -10, spreading the fingers from 100 to
				// 120 px gives -8, which moves the camera in before clamping.
				CameraPos -= new Vector3(0f, 0f, _camera.transform.position.z / ((float)_prevTouchPerimeter) * touchPerimeter - _camera.transform.position.z);
			}

			_prevTouchPerimeter = touchPerimeter;
		}
		else
		{
			// Fewer than two touches clear the pinch baseline, so the next pinch starts fresh.
			_prevTouchPerimeter = null;
		}

		_prevNumberOfTouches = Input.touchCount;
	}

	private IEnumerator Decelerate(Vector2 startVelocity)
	{
		_decelerating = true;
		Vector3 velocity = startVelocity;
		YieldInstruction yieldInstruction = new WaitForFixedUpdate();

		_cameraPhysicsPos = CameraPos;

		// Speed drops 8% per fixed step until the squared speed falls to 0.1; starting from a
		// speed of 2, that takes about 22 steps.
		while (velocity.sqrMagnitude > kMaxTimeBeforeReleaseToTriggerDeceleration)
		{
			_prevCameraPhysicsPos = _cameraPhysicsPos;
			_cameraPhysicsPos += velocity * Time.fixedDeltaTime;

			velocity *= 0.92f;

			yield return yieldInstruction;
		}

		_decelerating = false;
	}
}
