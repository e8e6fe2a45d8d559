/*
 * Handlers for the test-menu buttons. Each one fires the animator's FadeOut trigger and then calls
 * TransitionToScene with MainMenu and 0.4. Three of the handlers first reset progress. Two of
 * those then write the same level record into every level of every world, as both the stored
 * record and the presented record.
 */
using UnityEngine;
using NorbeDor;

public class BetatestManager : MonoBehaviour
{

    [SerializeField]
    private Animator _animator;

    #region Init
    private void Awake()
    {
    }
    #endregion
    #region Internal
    public void StartFromTheBeginningButtonPressed()
    {
        GameDataManager.Instance.ResetProgress();
        _animator.SetTrigger("FadeOut");
        GameScenesManager.TransitionToScene("MainMenu", 0.4f);
    }

    public void ContinueButtonPressed()
    {
        _animator.SetTrigger("FadeOut");
        GameScenesManager.TransitionToScene("MainMenu", 0.4f);
    }

    public void UnlockAllButtonPressed()
    {
        GameDataManager dataManager = GameDataManager.Instance;
        dataManager.ResetProgress();
        // The flag is set after ResetProgress, on the current player data as it stands after the
        // reset.
        dataManager.GameDynamicData.CurrentPlayerData.SetSpeedUpPickupsHintWasShown();

        for (int worldNum = 0; worldNum < dataManager.NumberOfWorlds; worldNum++)
        {
            for (int levelNum = 0; levelNum < dataManager.GameStaticData.Worlds[worldNum].NumberOfLevels; levelNum++)
            {
                // The constructor order is finished, progress, coins, crystals, noColorSwitch,
                // time. So each level becomes finished, with progress 1 and time 100, but with no
                // objective done.
                dataManager.SetLevelDynamicDataForCurrentPlayer(worldNum, levelNum, new LevelDynamicData(true, 1, false, false, false, 100));
                // The presented record gets an equal record too, so the two sets match for every
                // level.
                dataManager.SetPresentedLevelDynamicDataForCurrentPlayer(worldNum, levelNum, new LevelDynamicData(true, 1, false, false, false, 100));
            }
        }

        _animator.SetTrigger("FadeOut");
        GameScenesManager.TransitionToScene("MainMenu", 0.4f);
    }

    public void CompleteAllButtonPressed()
    {
        GameDataManager dataManager = GameDataManager.Instance;
        dataManager.ResetProgress();
        dataManager.GameDynamicData.CurrentPlayerData.SetSpeedUpPickupsHintWasShown();

        for (int worldNum = 0; worldNum < dataManager.NumberOfWorlds; worldNum++)
        {
            for (int levelNum = 0; levelNum < dataManager.GameStaticData.Worlds[worldNum].NumberOfLevels; levelNum++)
            {
                // This is the same record but with all three objective flags set, so
                // AllObjectivesCompleted is true for every level.
                dataManager.SetLevelDynamicDataForCurrentPlayer(worldNum, levelNum, new LevelDynamicData(true, 1, true, true, true, 100));
                dataManager.SetPresentedLevelDynamicDataForCurrentPlayer(worldNum, levelNum, new LevelDynamicData(true, 1, true, true, true, 100));
            }
        }

        _animator.SetTrigger("FadeOut");
        GameScenesManager.TransitionToScene("MainMenu", 0.4f);
    }
    #endregion
}
