/*
 * The level's HUD: the top bar shows the level's elapsed time until the finish, and can be hidden
 * (the tutorials hide it).
 */
using UnityEngine;

public class HUDManager : MonoBehaviour
{
    [SerializeField]
    private HUDTopBar _hudTopBar;

    [SerializeField]
    private GameplayManager _gameplayManager;

    private TimeManager _timeManager;

    public bool ShowTopBar
    {
        set
        {
            _hudTopBar.Hide = !value;
        }
    }

    private void Awake()
    {
        _timeManager = Singleton<TimeManager>.Instance;

        _gameplayManager.GameStateDidChangeEvent += HandleGameStateDidChangeEvent;
    }

    private void Update()
    {
        _hudTopBar.ElapsedTime = _timeManager.LevelElapsedTime;
    }

    private void HandleGameStateDidChangeEvent(GameplayManager.GameStateEnum gameState)
    {
        // The finish time stays shown while the finish effect plays on.
        if (gameState == GameplayManager.GameStateEnum.Finished)
        {
            _hudTopBar.ElapsedTime = _timeManager.LevelElapsedTime;
            enabled = false;
        }
    }
}
