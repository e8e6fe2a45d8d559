/*
 * Gives an array at least length long: a new one for null, the same one if long enough, otherwise
 * an enlarged copy.
 */
using System;

public static class ArrayHelpers
{
    public static T[] CreateOrEnlargeArray<T>(T[] array, int length)
    {
        if (array == null)
        {
            return new T[length];
        }
        if (array.Length < length)
        {
            Array.Resize(ref array, length);
        }
        return array;
    }
}
