/*
 * Starts a random clip from its list through the persistent MusicManager when its object starts.
 * With the only-if-not-playing flag set, it first checks the queued clip, falling back to the
 * current one. It requests a new track only when that clip is not in its own list, so a list
 * shared across scenes lets the music keep running.
 */
using UnityEngine;
using System;

public class MusicStarter : MonoBehaviour 
{
    [SerializeField]
    AudioClip[] _musicAudioClips;

    [SerializeField]
    float _volume;

    [SerializeField]
    bool _startOnlyIfNotAlreadyPlaying;

    [SerializeField]
    bool _loop = true;

    [SerializeField]
    bool _randomStartPosition = true;

    void Start ()
    {
        if (_startOnlyIfNotAlreadyPlaying)
        {
            AudioClip audioClip = PersistentSingleton<MusicManager>.Instance.NextMusicAudioClip != null ?
                                                                            PersistentSingleton<MusicManager>.Instance.NextMusicAudioClip : 
                                                                            PersistentSingleton<MusicManager>.Instance.CurrentMusicAudioClip;

            int index = Array.IndexOf(_musicAudioClips, audioClip);

            if (index == -1)
            {
                // The array needs at least one clip; the integer Range excludes its upper bound,
                // so the index always lands inside the array.
                AudioClip newAudioClip = _musicAudioClips[UnityEngine.Random.Range(0, _musicAudioClips.Length)];
                PersistentSingleton<MusicManager>.Instance.FadeToMusic(newAudioClip, _volume, _loop, _randomStartPosition);
            }
        }
        else
        {
            AudioClip newAudioClip = _musicAudioClips[UnityEngine.Random.Range(0, _musicAudioClips.Length)];
            PersistentSingleton<MusicManager>.Instance.FadeToMusic(newAudioClip, _volume, _loop, _randomStartPosition);
        }
    }
}
