// Scene RateOnTheAppStore.
using UnityEngine;

namespace Player
{
    public static class RateOnTheAppStoreScene
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
