// Scene HintMenu.
using UnityEngine;

namespace Player
{
    public static class HintMenuScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
