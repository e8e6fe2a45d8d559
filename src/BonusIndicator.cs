/*
 * On every enable, waits _lifeDuration seconds of scaled game time, then calls Recycle on its own
 * GameObject.
 */
using UnityEngine;
using System.Collections;

public class BonusIndicator : MonoBehaviour
{
    public float _lifeDuration = 3f;

    void OnEnable()
    {
        StartCoroutine(RecycleAfterDelay(_lifeDuration));
    }

    IEnumerator RecycleAfterDelay(float delay)
    {
        yield return new WaitForSeconds(_lifeDuration);
        gameObject.Recycle();
    }
}
