// Scene Settings.
using UnityEngine;

namespace Player
{
    public static class SettingsScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
