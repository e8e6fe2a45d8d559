/*
 * Remembers the last checkpoint the player hit: where, and in which colour, the player respawns.
 * Null until the player hits one.
 */
using UnityEngine;

public class CheckpointManager : Singleton<CheckpointManager>
{
    private Checkpoint _lastCheckpoint;

    public Checkpoint LastCheckpoint
    {
        get
        {
            return _lastCheckpoint;
        }
    }

    public void RegisterCheckpoint(Checkpoint checkpoint)
    {
        checkpoint.CheckpointWasHitByPlayerEvent += HandleCheckpointWasHitByPlayerEvent;
    }

    private void HandleCheckpointWasHitByPlayerEvent(Checkpoint checkpoint)
    {
        _lastCheckpoint = checkpoint;
    }
}
