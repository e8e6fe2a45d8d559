/*
 * Persistent watcher that reloads the Demo scene when Restart is held or no input is seen for over
 * 40 unscaled seconds. It does nothing while a scene transition is running or Demo is already
 * active.
 */
using UnityEngine;

public class DemoManager : PersistentSingleton<DemoManager>
{
    

    float _nothingPressedTime;

	// Update is called once per frame
	void Update ()
    {
        if (Input.anyKey || Input.touchCount > 0 || Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.1f || Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.1f)
            _nothingPressedTime = 0f;
        else
            _nothingPressedTime += Time.unscaledDeltaTime;

        if (Input.GetButton("Restart") || _nothingPressedTime > 40f)
        {
            if (!GameScenesManager.IsInTransition && GameScenesManager.ActiveSceneName != "Demo")
            {
                _nothingPressedTime = 0f;
                GameScenesManager.LoadScene("Demo");
            }
        }
    }
}
