// Tool scene IconCreator (no scene of the game loads it): IconCreator's camera orbiting its target.
// Its OnGUI controls are shown as UI sliders and buttons named after their labels without spaces.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class IconCreatorScene
    {
        public static void Build()
        {
            Camera camera = Kit.Camera();
            Transform target = Kit.Go("Target").transform;
            IconCreator creator = Kit.Add<IconCreator>("IconCreator");
            Kit.Set(creator, "_camera", camera);
            Kit.Set(creator, "_target", target);
            Transform canvas = Kit.Canvas().transform;
            float[][] ranges = { new[] { 0f, Mathf.PI * 2f, Mathf.PI }, new[] { 0.1f, 0.8f, 0.3f }, new[] { -0.2f, 0.2f, 0f }, new[] { 50f, 120f, 60f }, new[] { 0f, 1f, 0.5f } };
            string[] labels = { "Rotation", "Distance", "Camera Offset Z", "Camera FOV", "Time Scale", "Target Offset X", "Target Offset Y", "Target Offset Z" };
            for (int i = 0; i < labels.Length; i++)
            {
                float[] range = i < ranges.Length ? ranges[i] : new[] { -0.1f, 0.1f, 0f };
                Slider slider = Kit.Slider(labels[i].Replace(" ", ""), canvas);
                slider.minValue = range[0];
                slider.maxValue = range[1];
                slider.value = range[2];
                string label = labels[i];
                // Unity's GUI keeps no such table: there, the slider call in OnGUI returns the new
                // value, while here each change of the UI slider is stored under its label.
                slider.onValueChanged.AddListener(v => GUI.MovedSliders[label] = v);
            }
            Kit.Button("TimeStepForward", canvas, () => GUI.PressedButtons.Add("Time step forward"));
            Kit.Button("Play", canvas, () => GUI.PressedButtons.Add("Play"));
            CameraView.Add(camera, canvas);
        }
    }
}
