// A level scene: a small layout made from the level's data.
using UnityEngine;

namespace Player
{
    public static class LevelScene
    {
        public static void Build(int worldNum, int levelNum, LevelStaticData level)
        {
            Kit.Camera();
        }
    }
}
