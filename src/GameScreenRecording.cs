/*
 * Holds a serialized GameplayManager reference, a flag about handling its state changes, and a
 * handler that takes a game state value.
 */
using UnityEngine;

public class GameScreenRecording : MonoBehaviour {

    [SerializeField]
    private GameplayManager _gameplayManager;

    private bool _handlingGameplayManagerStateChanges;

    // Use this for initialization
    void Start () {

    }

    void OnDestroy()
    {
    }

    void HandleGameStateDidChangeEvent(GameplayManager.GameStateEnum gameState)
    {
        
    }
}
