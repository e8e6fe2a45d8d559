/*
 * Pools copies of a prefab: Spawn activates an inactive copy or makes a new one, Recycle deactivates
 * a copy and gives it back to its prefab's pool.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    /// <summary>
    /// One stack of inactive copies per prefab, made on that prefab's first Spawn.
    /// </summary>
    private static readonly Dictionary<GameObject, Stack<GameObject>> _pools = new Dictionary<GameObject, Stack<GameObject>>();
    /// <summary>
    /// Links each copy made by Spawn to its prefab, so Recycle can find the right stack.
    /// </summary>
    private static readonly Dictionary<GameObject, GameObject> _prefabOfCopy = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab)
    {
        return prefab.Spawn(prefab.transform.position);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        Stack<GameObject> pool;
        if (!_pools.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            _pools[prefab] = pool;
        }

        GameObject copy = null;
        // Skips entries that compare equal to null, as destroyed Unity objects do, so only a live
        // copy is reused.
        while (copy == null && pool.Count > 0)
        {
            copy = pool.Pop();
        }
        if (copy == null)
        {
            copy = Object.Instantiate(prefab, position, prefab.transform.rotation);
            _prefabOfCopy[copy] = prefab;
        }
        // Reused copies are moved here too. Their rotation is left as it was, while new copies
        // take the prefab's rotation.
        copy.transform.position = position;
        copy.SetActive(true);
        return copy;
    }

    public static void Recycle(this GameObject copy)
    {
        copy.SetActive(false);
        GameObject prefab;
        // An object that Spawn did not make is only deactivated and never pooled.
        if (_prefabOfCopy.TryGetValue(copy, out prefab))
        {
            _pools[prefab].Push(copy);
        }
    }
}
