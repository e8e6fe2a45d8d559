/*
 * Loads the game's scenes: at once, or after a delay during which the leaving screen's animation
 * plays. The delay runs in real time, so it ends while the game is paused too.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameScenesManager : PersistentSingleton<GameScenesManager>
{
    public const string kSettingsSceneName = "Settings";
    public const string kHelpSceneName = "Help";

    public static bool IsInTransition { get; private set; }

    public static string ActiveSceneName
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static void LoadScene(string sceneName)
    {
        IsInTransition = false;
        SceneManager.LoadScene(sceneName);
    }

    public static void TransitionToScene(string sceneName, float minDuration)
    {
        LoadSceneAfterDelay(sceneName, minDuration);
    }

    public static void LoadSceneAfterDelay(string sceneName, float delay)
    {
        IsInTransition = true;
        Instance.StartCoroutine(Instance.LoadSceneAfterDelayCoroutine(sceneName, delay));
    }

    private IEnumerator LoadSceneAfterDelayCoroutine(string sceneName, float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        LoadScene(sceneName);
    }
}
