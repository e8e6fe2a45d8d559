/*
 * Runs at most one coroutine of a method per behaviour: starting it again stops the one it started
 * before.
 */
using System;
using System.Collections;
using UnityEngine;

public static class UniqueCoroutineExtensions
{
    public static void StartUniqueCoroutine<T>(this MonoBehaviour behaviour, Func<T, IEnumerator> coroutine, T value)
    {
        behaviour.StopCoroutine(coroutine.Method.Name);
        behaviour.StartCoroutine(coroutine.Method.Name, value);
    }

    public static void StopUniqueCoroutine<T>(this MonoBehaviour behaviour, Func<T, IEnumerator> coroutine)
    {
        behaviour.StopCoroutine(coroutine.Method.Name);
    }
}
