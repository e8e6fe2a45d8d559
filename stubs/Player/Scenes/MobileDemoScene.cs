// Scene MobileDemo.
using UnityEngine;

namespace Player
{
    public static class MobileDemoScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
