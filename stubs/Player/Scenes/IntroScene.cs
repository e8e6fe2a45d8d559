// Scene Intro: the splash whose controller opens the first level on a first launch, else the main menu.
using UnityEngine;

namespace Player
{
    public static class IntroScene
    {
        public static void Build()
        {
            Kit.Camera();
            GameObject intro = Kit.Go("Intro", Kit.Canvas().transform);
            IntroController controller = intro.AddComponent<IntroController>();
            Kit.Set(controller, "_animator", intro.AddComponent<Animator>());
        }
    }
}
