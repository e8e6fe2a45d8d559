/*
 * Sets the camera background once, in Awake, from the environment type. Ocean and jungle get their
 * own colours, the ocean colour is used when no EnvironmentManager exists, and other types keep
 * the camera's own colour.
 */
using UnityEngine;

public class CameraBGColorPicker : MonoBehaviour {

	[SerializeField]
	private Camera _camera;

	[SerializeField]
	private Color _oceanBGColor;

	[SerializeField]
	private Color _jungleBGColor;

    private void Awake()
    {
		EnvironmentManager environmentManager = Singleton<EnvironmentManager>.Instance;
		if (environmentManager != null)
		{
			switch (environmentManager._environmentType)
			{
				case EnvironmentManager.EnvironmentTypeEnum.Ocean:
					_camera.backgroundColor = _oceanBGColor;
					break;
				case EnvironmentManager.EnvironmentTypeEnum.Jungle:
					_camera.backgroundColor = _jungleBGColor;
					break;
				default:
					break;
			}
		}
		else
		{
			_camera.backgroundColor = _oceanBGColor;
		}
    }
}
