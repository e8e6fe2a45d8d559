/*
 * Turns gameplay state changes into audio actions. Awake caches the shared sound and music
 * managers and subscribes to the GameplayManager's state event. Each new state then pauses,
 * resumes or winds down in-game sound and music.
 */
using UnityEngine;

public class GameSoundController : MonoBehaviour 
{
    [SerializeField]
    GameplayManager _gameplayManager;

    GameSoundManager _gameSoundManager;
    MusicManager _musicManager;

    void Awake ()
    {
        _gameSoundManager = Singleton<GameSoundManager>.Instance;
        _musicManager = PersistentSingleton<MusicManager>.Instance;

        _gameplayManager.GameStateDidChangeEvent += HandleGameStateDidChangeEvent;
    }

	private void HandleGameStateDidChangeEvent(GameplayManager.GameStateEnum gameState)
	{
        if (gameState == GameplayManager.GameStateEnum.Playing)
        {
            _gameSoundManager.ResumeAllSounds();
        }
        else if (gameState == GameplayManager.GameStateEnum.Paused)
        {
            _gameSoundManager.PauseAllSounds();
        }

        // Finished and OutTransition both stop the flying loop and fade the music out, but only
        // Finished also plays the finish sound.
        if (gameState == GameplayManager.GameStateEnum.Finished)
        {
            _gameSoundManager.PlayFinishSound();
            _gameSoundManager.StopFlyingSound();
            _musicManager.FadeToNothing();
        }
        else if (gameState == GameplayManager.GameStateEnum.OutTransition)
        {
            _gameSoundManager.StopFlyingSound();
            _musicManager.FadeToNothing();
        }
	}
}
