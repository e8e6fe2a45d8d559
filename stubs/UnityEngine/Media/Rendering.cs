// Stand-in for the game engine: rendering assets and components that hold their values and draw
// nothing (Shader, Material, textures, Sprite, Font, Mesh, renderers, Graphics, GL).
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private static readonly Dictionary<int, object> _globals = new Dictionary<int, object>();

        static Shader() { Engine.ResetEvent += () => _globals.Clear(); }

        private Shader() { }

        /// <summary>A shader of that name (there are no real ones to find).</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            if (!_ids.TryGetValue(name, out int id)) _ids[name] = id = _ids.Count + 1;
            return id;
        }

        public static void SetGlobalFloat(string name, float value) { _globals[PropertyToID(name)] = value; }
        public static void SetGlobalFloat(int nameID, float value) { _globals[nameID] = value; }
        public static void SetGlobalColor(string name, Color value) { _globals[PropertyToID(name)] = value; }
        public static void SetGlobalTexture(int nameID, Texture value) { _globals[nameID] = value; }
        public static Color GetGlobalColor(string name) { return _globals.TryGetValue(PropertyToID(name), out object v) && v is Color c ? c : new Color(0f, 0f, 0f, 0f); }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, object> _properties = new Dictionary<int, object>();

        private Material() { }
        public Material(Shader shader) { name = shader != null ? shader.name : string.Empty; }

        public Color color
        {
            get { return _properties.TryGetValue(Shader.PropertyToID("_Color"), out object v) && v is Color c ? c : Color.white; }
            set { _properties[Shader.PropertyToID("_Color")] = value; }
        }

        public void SetTexture(string name, Texture value) { _properties[Shader.PropertyToID(name)] = value; }
        public void SetVector(int nameID, Vector4 value) { _properties[nameID] = value; }
    }

    public class Texture : Object
    {
        internal int _width;
        internal int _height;

        protected Texture() { }

        public int width { get { return _width; } }
        public int height { get { return _height; } }
    }

    public sealed class Texture2D : Texture
    {
        private Texture2D() { _width = _height = 1; }
        public Texture2D(int width, int height) { _width = width; _height = height; }
    }

    public sealed class RenderTexture : Texture
    {
        private RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { _width = width; _height = height; }

        /// <summary>
        /// Always builds a new texture; Unity keeps released temporary textures in a pool and may
        /// hand one back, and ReleaseTemporary here returns nothing to any pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { }
        public void DiscardContents() { }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture != null ? texture.name : string.Empty };
        }
    }

    public sealed class Font : Object
    {
        private Font() { }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private int[] _triangles = new int[0];
        private Color32[] _colors32 = new Color32[0];
        private Vector2[] _uv = new Vector2[0];

        public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
        /// <summary>
        /// Keeps any index array as given; Unity rejects a triangle array whose indices point past
        /// the vertex array, which this stub never checks.
        /// </summary>
        public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
        public Color32[] colors32 { get { return (Color32[])_colors32.Clone(); } set { _colors32 = (Color32[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])_uv.Clone(); } set { _uv = (Vector2[])value.Clone(); } }
        /// <summary>
        /// Holds only what is assigned; Unity recalculates the bounds when triangles are assigned,
        /// which the triangles setter here does not do.
        /// </summary>
        public Bounds bounds { get; set; }

        public void MarkDynamic() { }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh _mesh;

        public Mesh mesh { get { return _mesh; } set { _mesh = value; } }
    }

    public class Renderer : Component
    {
        private bool _enabled = true;
        private Material _sharedMaterial;
        private int _sortingOrder;
        private string _sortingLayerName = "Default";

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public Material sharedMaterial { get { return _sharedMaterial; } set { _sharedMaterial = value; } }
        public int sortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }
        public string sortingLayerName { get { return _sortingLayerName; } set { _sortingLayerName = value; } }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
    }

    public sealed class MeshRenderer : Renderer { }

    public static class Graphics
    {
        /// <summary>
        /// Copies no pixels; in Unity dest receives source drawn through the material, if one is
        /// given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
        public static void SetRenderTarget(RenderTexture rt) { }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }
}
