/*
 * Persistent singleton that tracks replay recording state: whether recording is ready and
 * supported, and whether a thumbnail has been taken since the last recording started. The
 * thumbnail handler keeps the texture, marks the thumbnail as taken and raises
 * NewRecordingTextureReadyEvent, so listeners can display the texture.
 */
using System;
using UnityEngine;

public class ReplayRecordingManager : PersistentSingleton<ReplayRecordingManager>
{
    public event Action<Texture2D> NewRecordingTextureReadyEvent;
    private bool _readyForRecording = false;
    public bool IsReadyForRecording { get { return _readyForRecording; } }

    private bool _isRecordingSupported = false;
    public bool IsRecordingSupported { get { return _isRecordingSupported; } }

    const int kThumbnailWidth = 320;

    private Texture2D _lastThumbnailTexture;
    /// <summary>
    /// Returns null whenever no thumbnail has been taken since the last recording start.
    /// </summary>
    public Texture2D LastThumbnailTexture { get { return _thumbnailWasTaken ? _lastThumbnailTexture : null;} }
    private bool _thumbnailWasTaken;

    void Awake()
    {
        // Recording support starts out reported as unsupported.
        _isRecordingSupported = false;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    void HandleReadyForRecording(bool enabled)
    {
        _readyForRecording = enabled;
    }

    void HandleThumbnailTextureReady(Texture2D texture, bool portrait)
    {
        _lastThumbnailTexture = texture;
        _thumbnailWasTaken = true;

        if (NewRecordingTextureReadyEvent != null)
        {
            NewRecordingTextureReadyEvent(texture);
        }
    }
    void HandleRecordingStarted()
    {
        // Clearing the flag hides any earlier thumbnail from LastThumbnailTexture until the next
        // one arrives.
        _thumbnailWasTaken = false;
    }
}
