/*
 * Reloads the Intro scene each time the app regains focus, except on the first focus event after
 * start, which only clears the flag.
 */
using UnityEngine;
using NorbeDor;

public class AppleDemoOnStartReset : PersistentSingleton<AppleDemoOnStartReset>
{
    private bool _firstStart = true;

    private void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            if (!_firstStart)
            {
                GameScenesManager.LoadScene("Intro");
            }
            else
            {
                _firstStart = false;
            }
        }
    }
}
