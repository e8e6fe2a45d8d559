/*
 * Drives the demo start menu. Start requests the matching demo watcher, fixes frame rate and time
 * scale, and shows a best time for world 0 level 7 from saved progress or a cached PlayerPrefs
 * value. Update opens a hidden menu when both hidden-menu buttons are held; otherwise any key
 * starts training. Each button handler resets progress first. Training loads world 0 level 0,
 * competition marks every level done with all objectives and loads world 0 level 7, and unlock-all
 * marks every level finished without objectives and opens world selection.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class DemoMenuManager : MonoBehaviour
{
    public enum DemoTypeEnum
    {
        Desktop,
        Mobile
    }

    /// <summary>
    /// PlayerPrefs key for the last qualifying best time; it is not touched by ResetProgress, so
    /// the value can still be shown after progress is wiped.
    /// </summary>
    const string kPrevBestTimeKey = "PrevBestTime";
    [SerializeField]
    Animator _animator;

    [SerializeField]
    Text _prevBestTimeText;

    [SerializeField]
    bool _hideCursor;

    [SerializeField]
    DemoTypeEnum _demoType;

    [SerializeField]
    GameObject _hiddenMenu;

    [SerializeField]
    GameObject _startNewGameButton;

    [SerializeField]
    GameObject _pressAnyKeyGO;

    bool _hiddenMenuShown;

    // Use this for initialization
    void Start()
    {
        // Desktop touches DemoManager's instance (Restart or idle reload); Mobile touches
        // MobileDemoManager's (four-finger hold).
        if (_demoType == DemoTypeEnum.Desktop)
            PersistentSingleton<DemoManager>.TouchInstance();
        else
            PersistentSingleton<MobileDemoManager>.TouchInstance();

        if(_hideCursor)
            Cursor.visible = false;

        Application.targetFrameRate = 60;
        Time.timeScale = 1f;
        LevelDynamicData bestLevelDynamicData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(0, 7);
        // Only a finished run under 90 seconds replaces the cached time. For example, 75.5 is
        // shown as "75.500" and stored, and 5.25 shows as "05.250". A slower or unfinished run
        // falls back to the cached value, or hides the text if none exists.
        if (bestLevelDynamicData.IsFinished && bestLevelDynamicData.Time < 90f)
        {
            _prevBestTimeText.text = "Previous Game \"Mind The Gap\" Level Best Time:\n" + string.Format("{0:00.000}", (bestLevelDynamicData.Time));
            PlayerPrefs.SetFloat(kPrevBestTimeKey, bestLevelDynamicData.Time);
        }
        else if (PlayerPrefs.HasKey(kPrevBestTimeKey))
        {
            _prevBestTimeText.text = "Previous Game \"Mind The Gap\" Level Best Time:\n" + string.Format("{0:00.000}", (PlayerPrefs.GetFloat(kPrevBestTimeKey)));
        }
        else
            _prevBestTimeText.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (!_hiddenMenuShown)
        {
            // Holding both hidden-menu buttons opens the hidden menu, hides the prompt and selects
            // the start button for navigation. The flag makes this happen only once.
            if (Input.GetButton("HiddenMenu1") && Input.GetButton("HiddenMenu2"))
            {
                _hiddenMenuShown = true;
                _hiddenMenu.SetActive(true);
                _pressAnyKeyGO.SetActive(false);
                EventSystem.current.SetSelectedGameObject(_startNewGameButton);
            }
            else if (!Input.GetButton("HiddenMenu1") && !Input.GetButton("HiddenMenu2") && Input.anyKey)
                TrainingButtonPressed();
        }
    }

    public void TrainingButtonPressed()
    {
        _animator.SetTrigger("FadeOut");

        // Progress is wiped before setup and loading, so training starts from a fresh record.
        PersistentSingleton<GameDataManager>.Instance.ResetProgress();


        MainGameSetup.Setup(0, 0);
        PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene(0, 0, 0.4f);
        

    }

    // Competition
    public void CompetitionButtonPressed()
    {
        GameDataManager gameDataManager = PersistentSingleton<GameDataManager>.Instance;
        gameDataManager.ResetProgress();
        gameDataManager.GameDynamicData.CurrentPlayerData.SetSpeedUpPickupsHintWasShown();

        for (int worldNum = 0; worldNum < gameDataManager.NumberOfWorlds; ++worldNum)
        {
            int numberOfLevels = gameDataManager.GameStaticData.Worlds[worldNum].Levels.Length;
            for (int levelNum = 0; levelNum < numberOfLevels; ++levelNum)
            {
                // Both the real and presented records of each level get finished, progress 1, all
                // three objectives and time 100, so every level already shows as done.
                gameDataManager.SetLevelDynamicDataForCurrentPlayer(worldNum, levelNum, new LevelDynamicData(true, 1f, true, true, true, 100f));
                gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(worldNum, levelNum, new LevelDynamicData(true, 1f, true, true, true, 100f));
            }
        }

        _animator.SetTrigger("FadeOut");

        MainGameSetup.Setup(0, 7);
        PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene(0, 7, 0.4f);
    }

    public void UnlockAllButtonPressed()
    {
        GameDataManager gameDataManager = PersistentSingleton<GameDataManager>.Instance;
        gameDataManager.ResetProgress();
        gameDataManager.GameDynamicData.CurrentPlayerData.SetSpeedUpPickupsHintWasShown();
        for (int worldNum = 0; worldNum < gameDataManager.NumberOfWorlds; ++worldNum)
        {
            int numberOfLevels = gameDataManager.GameStaticData.Worlds[worldNum].NumberOfLevels;
            for (int levelNum = 0; levelNum < numberOfLevels; ++levelNum)
            {
                // This is the same pass as competition, but with no objectives completed, so
                // objective counts stay zero while every level counts as finished.
                gameDataManager.SetLevelDynamicDataForCurrentPlayer(worldNum, levelNum, new LevelDynamicData(true, 1f, false, false, false, 100f));
                gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(worldNum, levelNum, new LevelDynamicData(true, 1f, false, false, false, 100f));
            }
        }

        _animator.SetTrigger("FadeOut");
        // Unlike the other two handlers, this one goes to the WorldSelection scene rather than
        // into a level.
        GameScenesManager.TransitionToScene("WorldSelection", 0.4f);
    }


}
