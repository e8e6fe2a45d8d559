/*
 * Persistent watcher that reloads the MobileDemo scene once four or more touches are held for over
 * 2 unscaled seconds. It does nothing while a transition is running or MobileDemo is already
 * active.
 */
using UnityEngine;

public class MobileDemoManager : PersistentSingleton<MobileDemoManager>
{
    float _fourFingersPressedTime;

	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount >= 4)
            _fourFingersPressedTime += Time.unscaledDeltaTime;
        else
            _fourFingersPressedTime = 0f;

        if (_fourFingersPressedTime > 2f)
        {
            if (!GameScenesManager.IsInTransition && GameScenesManager.ActiveSceneName != "MobileDemo")
            {
                _fourFingersPressedTime = 0f;
                GameScenesManager.LoadScene("MobileDemo");
            }
        }
    }
}
