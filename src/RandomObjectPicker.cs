/*
 * Picks a random element, at most once every minInterval seconds: a pick asked for sooner, or from
 * no elements, is null.
 */
using UnityEngine;

public class RandomObjectPicker<T> where T : class
{
    private readonly T[] _objects;
    private readonly float _minInterval;
    private float _lastPickTime = float.NegativeInfinity;

    public RandomObjectPicker(T[] objects, float minInterval)
    {
        _objects = objects;
        _minInterval = minInterval;
    }

    public T PickRandomObject()
    {
        if (_objects == null || _objects.Length == 0 || Time.time - _lastPickTime < _minInterval)
        {
            return null;
        }
        _lastPickTime = Time.time;
        return _objects[Random.Range(0, _objects.Length)];
    }
}
