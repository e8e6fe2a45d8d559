// Scene Help.
using UnityEngine;

namespace Player
{
    public static class HelpScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
