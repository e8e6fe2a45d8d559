// Scene Demo.
using UnityEngine;

namespace Player
{
    public static class DemoScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
