/*
 * Tests the mask's bit for the layer; layer 3 tests value 8.
 */
using UnityEngine;

public static class LayerMaskExtensions
{
    public static bool ContainsLayer(this LayerMask layerMask, int layer)
    {
        return (layerMask.value & (1 << layer)) != 0;
    }
}
