// Scene LevelEditor.
using UnityEngine;

namespace Player
{
    public static class LevelEditorScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
