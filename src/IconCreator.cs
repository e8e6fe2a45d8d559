/*
 * Debug camera rig for framing icons. Each frame, Update orbits the camera around the world origin
 * and aims it at the target plus an offset. OnGUI sliders edit orbit angle, distance, height,
 * target offset, field of view and time scale, and OnGUI also writes Time.timeScale.
 */
using UnityEngine;

public class IconCreator : MonoBehaviour {
	[SerializeField]
	private Camera _camera;

	[SerializeField]
	private Transform _target;

	private float _zCameraOffset;
	private float _radius = 0.3f;
	private float _fi = Mathf.PI;
	private Vector3 _targetOffset = Vector3.zero;
	private float _timeScale = 0.5f;



	// Update is called once per frame
	void Update () {
		// The orbit centres on the world origin, not on the target, and _zCameraOffset sets the
		// camera's height (y). The default angle π with radius 0.3 puts the camera at (0, 0,
		// -0.3).
		_camera.transform.position = new Vector3(Mathf.Sin(_fi) * _radius, _zCameraOffset, Mathf.Cos(_fi) * _radius);
		_camera.transform.LookAt(_target.position + _targetOffset);
	}

	void OnGUI() {
		GUI.Label(new Rect(25, 5, 100, 20), "Rotation");
		_fi = GUI.HorizontalSlider(new Rect(25, 25, 100, 30), _fi, 0f, Mathf.PI * 2);

		GUI.Label(new Rect(135, 5, 100, 20), "Target Offset X");
		_targetOffset.x = GUI.HorizontalSlider(new Rect(135, 25, 100, 30), _targetOffset.x, -0.1f, 0.1f);

		GUI.Label(new Rect(25, 45, 100, 20), "Distance");
		_radius = GUI.HorizontalSlider(new Rect(25, 65, 100, 30), _radius, 0.1f, 0.8f);

		GUI.Label(new Rect(135, 45, 100, 20), "Target Offset Y");
		_targetOffset.y = GUI.HorizontalSlider(new Rect(135, 65, 100, 30), _targetOffset.y, -0.1f, 0.1f);

		GUI.Label(new Rect(25, 85, 100, 20), "Camera Offset Z");
		_zCameraOffset = GUI.HorizontalSlider(new Rect(25, 105, 100, 30), _zCameraOffset, -0.2f, 0.2f);

		GUI.Label(new Rect(135, 85, 100, 20), "Target Offset Z");
		_targetOffset.z = GUI.HorizontalSlider(new Rect(135, 105, 100, 30), _targetOffset.z, -0.1f, 0.1f);

		GUI.Label(new Rect(25, 125, 100, 20), "Camera FOV");
		_camera.fieldOfView = GUI.HorizontalSlider(new Rect(25, 145, 100, 30), _camera.fieldOfView, 50f, 120f);

		GUI.Label(new Rect(25, 165, 100, 20), "Time Scale");
		_timeScale = GUI.HorizontalSlider(new Rect(25, 185, 100, 30), _timeScale, 0f, 1f);

		// RepeatButton returns true while held, giving a slow 0.05 time scale. Because _timeScale
		// is zeroed, time stays frozen after release until Play restores 0.5.
		if(GUI.RepeatButton(new Rect(25, 205, 200, 30), "Time step forward")) {
			_timeScale = 0f;

			Time.timeScale = 0.05f;
		}
		else {
			Time.timeScale = _timeScale;
		}

		if(GUI.Button(new Rect(25, 240, 200, 30), "Play")) {
			_timeScale = 0.5f;
		}
	}
}
