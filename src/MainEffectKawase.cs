/*
 * Renders a depth-of-field blur as an opaque image effect. Each frame it publishes the source
 * image and focus settings as global shader values. It then draws a depth view, runs a chain of
 * downsampled blur passes finished by a compositing pass, or copies the frame unchanged. BlurAll
 * and the serialized flags choose the path, and the shader must provide the three pass indices
 * used here.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MainEffectKawase : MonoBehaviour
{
    [SerializeField]
    [Header("Effect")]
    private Shader _shader;
    [SerializeField]
    private float _focusOffset = 10.0f;
    [SerializeField]
    private float _focusDepth = 1.0f;
    [SerializeField]
    private float _focusFalloff = 0.3f;
    [SerializeField]
    private bool _showDepth;
    [SerializeField]
    private bool _disableDFO;
    private int _focusOffsetID;
    private int _focusDepthID;
    private int _focusFalloffID;
    private int _screenTexID;
    private int _offsetID;
    /// <summary>
    /// When true, the focus depth sent to the shader is zero instead of _focusDepth.
    /// </summary>
    private bool _blurAll;
    /// <summary>
    /// Only ever switched off, by _disableDFO in Awake or OnValidate, so unticking that flag later
    /// does not bring the effect back during the same run.
    /// </summary>
    private bool _DOFEffect = true;

    private RenderTexture _mainRenderTexture;
    /// <summary>
    /// Per-pass sample distances in downsampled pixels; 0.5 is added to each, so the four passes
    /// sample at 0.5, 1.5, 1.5 and 2.5 pixels.
    /// </summary>
    private readonly int[] _kernel = { 0, 1, 1, 2 };
    private Material _material;

    public bool BlurAll
    {
        set { _blurAll = value; }
        get { return _blurAll; }
    }

    void Awake()
    {
        _material = new Material(_shader);
        if (_disableDFO)
        {
            _DOFEffect = false;
        }

        _focusOffsetID = Shader.PropertyToID("_FocusOffset");
        _focusDepthID = Shader.PropertyToID("_FocusDepth");
        _focusFalloffID = Shader.PropertyToID("_FocusFalloff");
        _screenTexID = Shader.PropertyToID("_ScreenTex");
        _offsetID = Shader.PropertyToID("_Offset");
    }

    void OnValidate()
    {
        if (_disableDFO)
        {
            _DOFEffect = false;
        }
    }

    [ImageEffectOpaque]
    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        // Setting these globally lets every pass read the unblurred frame through _ScreenTex,
        // including the final pass, whose direct input is the blurred texture.
        Shader.SetGlobalTexture(_screenTexID, src);
        Shader.SetGlobalFloat(_focusOffsetID, _focusOffset);
        Shader.SetGlobalFloat(_focusDepthID, _blurAll ? 0.0f : _focusDepth);
        Shader.SetGlobalFloat(_focusFalloffID, _focusFalloff);

        if (_showDepth)
        {
            Graphics.Blit(src, dest, _material, 0);
        }
        else
        {
            if (_DOFEffect)
            {
                // Shifting right by 2 divides by four, so a 1920x1080 screen gives 480x270 working
                // textures.
                int width = Screen.width, height = Screen.height;
                int downSample = 2;
                RenderTexture rt = RenderTexture.GetTemporary(width >> downSample, height >> downSample, 0);

                for (int i = 0; i < _kernel.Length; i++)
                {
                    RenderTexture tmpRT = RenderTexture.GetTemporary(width >> downSample, height >> downSample, 0);

                    // For 480x270 and i = 1, offset is 1.5, giving _Offset = (1.5/480, 1.5/270,
                    // -1.5/480, 1.5/270): two diagonal sample directions.
                    float offset = _kernel[i] + 0.5f;
                    Vector2 pixel = new Vector2(1.0f / (width >> downSample), 1.0f / (height >> downSample));

                    _material.SetVector(_offsetID, new Vector4(offset * pixel.x, offset * pixel.y, -offset * pixel.x, offset * pixel.y));

                    // The first iteration reads src, and the rt allocated before the loop is
                    // released without being read; each later pass reads the previous result.
                    Graphics.Blit((i == 0) ? src : rt, tmpRT, _material, 2);

                    RenderTexture.ReleaseTemporary(rt);
                    rt = tmpRT;
                }
                
                // Pass 1 composites the last blurred texture into dest, and that temporary is then
                // returned to the pool.
                Graphics.Blit(rt, dest, _material, 1);
                RenderTexture.ReleaseTemporary(rt);
            }
            else
            {
                Graphics.Blit(src, dest);
            }
        }
    }
}
