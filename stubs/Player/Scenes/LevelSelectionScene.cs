// Scene LevelSelection.
using UnityEngine;

namespace Player
{
    public static class LevelSelectionScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
