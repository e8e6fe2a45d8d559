// Scene LevelComplete.
using UnityEngine;

namespace Player
{
    public static class LevelCompleteScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
