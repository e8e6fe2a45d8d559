// Stand-in for the game engine: Camera (a simple perspective or orthographic projection from its
// transform; it renders nothing) and Projector.
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        private float _fieldOfView = 60f;
        private bool _orthographic;
        private float _orthographicSize = 5f;
        private Color _backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        private CameraClearFlags _clearFlags = CameraClearFlags.Skybox;

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")); }
        }

        public float fieldOfView { get { return _fieldOfView; } set { _fieldOfView = value; } }
        /// <summary>Orthographic: the view is 2 * orthographicSize high in world units.</summary>
        public bool orthographic { get { return _orthographic; } set { _orthographic = value; } }
        public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public Color backgroundColor { get { return _backgroundColor; } set { _backgroundColor = value; } }
        public CameraClearFlags clearFlags { get { return _clearFlags; } set { _clearFlags = value; } }

        // Half the view's height at distance z in front of the camera.
        private float HalfHeight(float z)
        {
            return _orthographic ? _orthographicSize : z * Mathf.Tan(_fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z);
            if (Mathf.Abs(half) < 1e-6f) half = 1e-6f;
            return new Vector3(0.5f + local.x / (2f * half * aspect), 0.5f + local.y / (2f * half), local.z);
        }

        // position: screen pixels in x and y, and the distance in front of the camera in z.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = HalfHeight(position.z);
            float vx = position.x / Screen.width - 0.5f, vy = position.y / Screen.height - 0.5f;
            var local = new Vector3(vx * 2f * half * aspect, vy * 2f * half, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public sealed class Projector : Behaviour
    {
        public float farClipPlane { get; set; } = 100f;
    }
}
