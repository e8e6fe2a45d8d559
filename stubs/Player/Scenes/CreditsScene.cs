// Scene Credits.
using UnityEngine;

namespace Player
{
    public static class CreditsScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
