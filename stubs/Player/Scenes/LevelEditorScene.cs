// Tool scene LevelEditor (no scene of the game loads it): the level editor's camera, which drags on
// Editor pan, pinches zoom and a flick coasts (LevelEditorScrolling), inside its editing box.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class LevelEditorScene
    {
        public static void Build()
        {
            Camera camera = Kit.Camera();
            camera.transform.position = new Vector3(10f, 10f, -10f);
            Kit.Add<TimeManager>("TimeManager");
            GameObject canvas = Kit.Canvas();
            GameObject editor = Kit.Ui("Editor", canvas.transform);
            ((RectTransform)editor.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            editor.AddComponent<Image>();
            Kit.Set(editor.AddComponent<LevelEditorScrolling>(), "_camera", camera);
            CameraView.Add(camera, canvas.transform);
        }
    }

    /// <summary>Nothing is drawn: the tool scenes print their camera as a text, `View`.</summary>
    internal class CameraView : MonoBehaviour
    {
        private Camera _camera;
        private Text _text;

        internal static void Add(Camera camera, Transform parent)
        {
            Text text = Kit.Text("View", parent);
            CameraView view = text.gameObject.AddComponent<CameraView>();
            view._camera = camera;
            view._text = text;
        }

        private void OnGUI()
        {
            Vector3 p = _camera.transform.position, f = _camera.transform.forward;
            _text.text = string.Format(CultureInfo.InvariantCulture, "camera at ({0:0.00}, {1:0.00}, {2:0.00}) facing ({3:0.00}, {4:0.00}, {5:0.00}), time scale {6:0.##}",
                p.x, p.y, p.z, f.x, f.y, f.z, Time.timeScale);
        }
    }
}
