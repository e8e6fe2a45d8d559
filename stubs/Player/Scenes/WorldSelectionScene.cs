// Scene WorldSelection.
using UnityEngine;

namespace Player
{
    public static class WorldSelectionScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
