/*
 * Holds serialized start delay and retry interval settings; its Start coroutine yields for a
 * single frame.
 */
using UnityEngine;
using System.Collections;

public class ReplayThumbnailMaker : MonoBehaviour
{
    [SerializeField]
    private float _startDelay = 5.0f;
    [SerializeField]
    private float _retryInterval = 1.0f;

    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;
    }
}
