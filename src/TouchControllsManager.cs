/*
 * Answers two touch queries split at the screen's horizontal middle. Each is computed on its first
 * read in a frame and cached in a nullable bool, which LateUpdate clears for the next frame.
 */
using UnityEngine;

public class TouchControllsManager : MonoBehaviour {
	private bool? _leftTouchDidBegin;
	private bool? _rightTouchIsActive;

    private void Start()
    {
		Input.multiTouchEnabled = true;
    }

    private void LateUpdate()
    {
		_leftTouchDidBegin = null;
		_rightTouchIsActive = null;
    }

	public bool LeftTouchDidBegin
	{
		get
		{
			if (_leftTouchDidBegin != null)
			{
				return (bool)_leftTouchDidBegin;
			}

			float middleX = Screen.width * 0.5f;

			_leftTouchDidBegin = false;
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					// A touch exactly on the middle counts for neither side, because both tests
					// are strict.
					if (touch.position.x < middleX)
					{
						_leftTouchDidBegin = true;
					}
				}
			}

			return (bool)_leftTouchDidBegin;
		}
	}

	public bool RightTouchIsActive
	{
		get
		{
			if (_rightTouchIsActive != null)
			{
				return (bool)_rightTouchIsActive;
			}

			float middleX = Screen.width * 0.5f;

			_rightTouchIsActive = false;
			foreach (Touch touch in Input.touches)
			{
				// Touches lifting this frame no longer hold the right side.
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					continue;
				}

				if (touch.position.x > middleX)
				{
					_rightTouchIsActive = true;
				}
			}

			return (bool)_rightTouchIsActive;
		}
	}
}
