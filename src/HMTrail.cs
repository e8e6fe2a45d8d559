/*
 * Builds a ribbon trail behind a followed transform in a separate mesh object that it owns.
 * Segments form a ring buffer. Update ages the active segments, colours and widens their vertex
 * pairs by lifetime, and adds a new head at a fixed interval while the target moves. LateUpdate
 * pins the head to the current position and uploads the mesh. Each segment owns two vertices and
 * six indices that join it to the next segment. ResetTrail restarts the ring.
 */
using UnityEngine;

public class HMTrail : MonoBehaviour
{
    [SerializeField]
    private Transform _followTransform;

    [SerializeField]
    private int _maxSegments = 30;
    [SerializeField]
    private float _startWidth = 0.1f;
    [SerializeField]
    private float _endWidth = 0.5f;

    [SerializeField]
    private float _startSegmentLifeTime = 0.7f;

    [SerializeField]
    private float _addNewSegmentTimeInterval = 0.05f;

    [SerializeField]
    private Gradient _gradient;

    [SerializeField]
    private float _speedSmooth = 3f;
    [SerializeField]
    private float _speedSensitivity = 0.1f;
    [SerializeField]
    private float _speedOffset = 0.1f;

    [SerializeField]
    private Material _material;

    [SerializeField]
    private Vector3 _maxBounds = new Vector3(5f, 5f, 5f);

    [HideInInspector]
    public string _sortingLayerName;
    [HideInInspector]
    public int _sortingOrder;

    private Mesh _mesh;
    private Vector3 _prevPos;

    private float _filteredSpeed;

    private int _lastSegmentNum = 0;

    private Segment[] _segments;

    private Vector3[] _vertices;
    private int[] _triangles;
    private Color32[] _colors;
    private Vector2[] _uv;
    private int _numberOfFramesSinceReset;
    private float _addNewSegmentTimer = 0f;

    /// <summary>
    /// Created in Awake and destroyed in OnDestroy. DontSave keeps it out of the saved scene.
    /// </summary>
    private GameObject _trailGameObject;
    private MeshRenderer _trailMeshRenderer;

    private bool _trianglesChanged;

    /// <summary>
    /// One ring entry. LifeTime counts down from _startSegmentLifeTime and drives the gradient and
    /// width, and Intensity scales alpha from speed.
    /// </summary>
    private struct Segment
    {
        public float LifeTime;
        public float PrevLifeTime;
        public float Intensity;
        public bool ShouldDeactivate;
        public bool Active;

        public Vector3 Pos;
        public Vector3 Normal;
    }

    private void Awake()
    {
        // The mesh sits on its own unparented object, so the vertex positions written each frame
        // act as world positions regardless of this transform.
        _trailGameObject = new GameObject("HMTrailMeshRenderer");
        _trailGameObject.layer = gameObject.layer;
        _trailGameObject.hideFlags = HideFlags.DontSave;
        var meshFilter = _trailGameObject.AddComponent<MeshFilter>();
        _trailMeshRenderer = _trailGameObject.AddComponent<MeshRenderer>();
        _trailMeshRenderer.sharedMaterial = _material;
        _trailMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        _trailMeshRenderer.receiveShadows = false;

        _trailMeshRenderer.sortingLayerName = _sortingLayerName;
        _trailMeshRenderer.sortingOrder = _sortingOrder;

        if (_followTransform == null)
        {
            _followTransform = transform;
        }

        _segments = new Segment[_maxSegments];
        _vertices = new Vector3[_maxSegments * 2];

        _colors = new Color32[_maxSegments * 2];

        _uv = new Vector2[_maxSegments * 2];

        for (int i = 0; i < _maxSegments; i++)
        {
            _uv[i * 2] = new Vector2(0f, 0f);
            _uv[i * 2 + 1] = new Vector2(1f, 1f);
        }

        // All-zero indices make every triangle degenerate, so nothing is drawn until AddNewSegment
        // fills in a segment.
        _triangles = new int[_maxSegments * 6];
        for (int i = 0; i < _triangles.Length; i++)
        {
            _triangles[i] = 0;
        }

        _mesh = new Mesh();
        meshFilter.mesh = _mesh;
        _mesh.MarkDynamic();
        _mesh.vertices = _vertices;
        _mesh.triangles = _triangles;
        _mesh.colors32 = _colors;
        _mesh.uv = _uv;
    }

    private void Start()
    {
        _addNewSegmentTimer = _addNewSegmentTimeInterval;
    }

    private void OnEnable()
    {
        _trailMeshRenderer.enabled = true;
        ResetTrail();
    }

    private void OnDisable()
    {
        if (_trailMeshRenderer != null)
        {
            _trailMeshRenderer.enabled = false;
        }
    }

    private void OnDestroy()
    {
        Destroy(_trailGameObject);
    }

    private void Update()
    {
        UpdateGeometry(Time.deltaTime);
    }

    private void LateUpdate()
    {
        _numberOfFramesSinceReset++;

        // Head drawing starts on the fourth LateUpdate after a reset, the same frame
        // UpdateGeometry first runs its full step.
        if (_numberOfFramesSinceReset > 3)
        {
            // The head re-reads the position here to track movement made after Update, and it is
            // drawn at start width with the newest gradient colour.
            _segments[_lastSegmentNum].Pos = _followTransform.position;

            Color color = _gradient.Evaluate(1f);
            color.a *= _segments[_lastSegmentNum].Intensity;
            _colors[_lastSegmentNum * 2] = color;
            _colors[_lastSegmentNum * 2 + 1] = color;

            _vertices[_lastSegmentNum * 2] = _segments[_lastSegmentNum].Pos + _segments[_lastSegmentNum].Normal * _startWidth * 0.5f;
            _vertices[_lastSegmentNum * 2 + 1] = _segments[_lastSegmentNum].Pos - _segments[_lastSegmentNum].Normal * _startWidth * 0.5f;
        }

        _mesh.vertices = _vertices;
        _mesh.colors32 = _colors;
        // Indices are uploaded only on frames where a segment was added, while vertices and
        // colours are uploaded every frame.
        if (_trianglesChanged)
        {
            _mesh.triangles = _triangles;
        }
        _mesh.bounds = new Bounds(_followTransform.position, _maxBounds);
        _trianglesChanged = false;
    }

    private void UpdateGeometry(float deltaTime)
    {
        if (_numberOfFramesSinceReset < 3)
        {
            _prevPos = _followTransform.position;
            return;
        }

        Vector3 pos = _followTransform.position;

        // Displacement this frame in XY only; the Vector2 conversion drops z.
        Vector2 velocity = (pos - _prevPos);
        float speed = velocity.magnitude;
        // If the target is still, no segment is added and the head keeps its normal and intensity,
        // which avoids dividing by zero.
        if (speed > 0.000001f)
        {
            if (deltaTime > 0.00001f)
            {
                // Smoothed speed in units per second. For example, 0.1 moved in 0.02 s gives 5,
                // blended in at 0.02*3 = 6% per frame.
                _filteredSpeed = Mathf.LerpUnclamped(_filteredSpeed, speed / deltaTime, deltaTime * _speedSmooth);
            }
            var normal = new Vector2(velocity.y, -velocity.x) / speed;

            _addNewSegmentTimer -= deltaTime;
            if (_addNewSegmentTimer < 0f)
            {
                _addNewSegmentTimer = _addNewSegmentTimeInterval;
                AddNewSegment(pos, normal);
                _trianglesChanged = true;
            }
            _segments[_lastSegmentNum].Normal = normal;
            _segments[_lastSegmentNum].Pos = pos;

            // Alpha scale from speed: with the defaults, a filtered speed of 5 gives 0.1*(5-0.1) =
            // 0.49, and speeds at or below 0.1 give 0.
            _segments[_lastSegmentNum].Intensity = Mathf.Clamp01(_speedSensitivity * (_filteredSpeed - _speedOffset));
        }

        for (int i = 0; i < _maxSegments; i++)
        {
            if (!_segments[i].Active) continue;

            _segments[i].PrevLifeTime = _segments[i].LifeTime;

            float lifeTime = _segments[i].LifeTime;

            if (lifeTime > 0f)
            {
                lifeTime -= deltaTime;
                if (lifeTime <= 0f)
                {
                    lifeTime = 0f;
                    _segments[i].ShouldDeactivate = true;
                }
                _segments[i].LifeTime = lifeTime;

                // t runs from 0 to 1 over the lifetime. For example, 0.35 s left of 0.7 gives t =
                // 0.5 and a width of 0.3, or 0.15 on each side.
                float t = 1f - lifeTime / _startSegmentLifeTime;

                Color color = (i == _lastSegmentNum) ? _gradient.Evaluate(1f) : _gradient.Evaluate(t);
                color.a *= _segments[i].Intensity;
                _colors[i * 2] = color;
                _colors[i * 2 + 1] = color;

                float size = Mathf.LerpUnclamped(_startWidth, _endWidth, t) * 0.5f;

                _vertices[i * 2] = _segments[i].Pos + _segments[i].Normal * size;
                _vertices[i * 2 + 1] = _segments[i].Pos - _segments[i].Normal * size;
            }
        }

        // A dying segment is retired only when the next one is also dying or inactive, so the
        // strip shrinks from its old end without a gap. Retiring a segment zeroes its six indices.
        for (int i = 0; i < _maxSegments; i++)
        {
            if (!_segments[i].Active) continue;

            int nextSegmentNum = (i + 1) % _maxSegments;
            if (_segments[i].ShouldDeactivate)
            {
                if (_segments[nextSegmentNum].ShouldDeactivate || !_segments[nextSegmentNum].Active)
                {
                    _segments[i].ShouldDeactivate = false;
                    _segments[i].Active = false;
                    int triI = i * 6;
                    _triangles[triI + 0] = 0;
                    _triangles[triI + 1] = 0;
                    _triangles[triI + 2] = 0;
                    _triangles[triI + 3] = 0;
                    _triangles[triI + 4] = 0;
                    _triangles[triI + 5] = 0;
                }
            }
        }

        _prevPos = pos;
    }

    private void AddNewSegment(Vector3 pos, Vector3 normal)
    {
        // The current head is frozen here and gets triangles to the new head, which becomes
        // _lastSegmentNum with a full lifetime.
        int segmentNum = _lastSegmentNum;
        _segments[segmentNum].Pos = pos;
        _segments[segmentNum].Normal = normal;

        _lastSegmentNum = (_lastSegmentNum + 1) % _maxSegments;
        _segments[_lastSegmentNum].LifeTime = _startSegmentLifeTime;
        _segments[_lastSegmentNum].PrevLifeTime = _startSegmentLifeTime;
        _segments[_lastSegmentNum].Active = true;
        _segments[_lastSegmentNum].ShouldDeactivate = false;

        int triangleIndex = segmentNum * 6;

        int vertexIndex = segmentNum * 2;

        _triangles[triangleIndex + 0] = vertexIndex + 0;
        _triangles[triangleIndex + 1] = vertexIndex + 1;
        // Two triangles span this pair and the next pair and wrap at the end of the ring. With 30
        // segments, segment 29 uses 58, 59, 1 and 58, 1, 0.
        _triangles[triangleIndex + 2] = (vertexIndex + 3) % (_maxSegments * 2);

        _triangles[triangleIndex + 3] = vertexIndex + 0;
        _triangles[triangleIndex + 4] = (vertexIndex + 3) % (_maxSegments * 2);
        _triangles[triangleIndex + 5] = (vertexIndex + 2) % (_maxSegments * 2);
    }

    /// <summary>
    /// Called from OnEnable. It zeroes all indices and lifetimes and restarts the ring at segment 0
    /// with a full lifetime.
    /// </summary>
    public void ResetTrail()
    {
        for (int i = 0; i < _triangles.Length; i++)
        {
            _triangles[i] = 0;
        }

        for (int i = 0; i < _maxSegments; i++)
        {
            _segments[i].LifeTime = 0f;
            _segments[i].PrevLifeTime = 0f;
        }

        _segments[0].Active = true;
        _segments[0].ShouldDeactivate = false;
        _segments[0].LifeTime = _startSegmentLifeTime;
        _segments[0].PrevLifeTime = _startSegmentLifeTime;
        _prevPos = _followTransform.position;

        _lastSegmentNum = 0;
        _numberOfFramesSinceReset = 0;
    }
}
