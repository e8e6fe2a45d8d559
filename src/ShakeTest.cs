/*
 * Shakes the referenced shaker for _shakeDuration whenever the left mouse button is pressed.
 */
using UnityEngine;

public class ShakeTest : MonoBehaviour {
	public Shaker _shaker;

	public float _shakeDuration = 0.2f;

	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			_shaker.Shake(_shakeDuration);
		}
	}
}
