// Scene Betatest.
using UnityEngine;

namespace Player
{
    public static class BetatestScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
