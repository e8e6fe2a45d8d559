// Scene IconCreator.
using UnityEngine;

namespace Player
{
    public static class IconCreatorScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
