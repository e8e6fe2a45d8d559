/*
 * Camera post effect that blurs the image by depth around a focus distance. Each frame it sets
 * global focus values and the source texture, then chooses depth view (pass 0), pass 5, or the
 * blur method picked once in Awake. Low graphics quality uses a quarter-then-eighth resolution
 * downsample, blur and combine chain. Other settings use four quarter-resolution Kawase passes.
 * Both chains borrow temporary render textures and release each one once the next pass has
 * consumed it.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MainEffect : MonoBehaviour {
    [Header("Effect")]
    [SerializeField] private Shader _simpleDOFShader;
    [SerializeField] private Shader _kawaseDOFShader;
    [SerializeField] private Texture2D _noiseTexture;
    [SerializeField] private float _focusOffset = 10f;
    [SerializeField] private float _focusDepth = 1f;
    [SerializeField] private float _focusFalloff = 0.3f;
    [SerializeField] private float _blurDistance = 1f;
    [SerializeField] private bool _showDepth;
    [SerializeField] private bool _disableDFO;
    
    private int _focusOffsetID;
    private int _focusDepthID;
    private int _focusFalloffID;
    private int _texelSizeID;
    private int _screenTexID;
    private int _offsetID;
    private int _noiseParamsID;
    
    private Material _simpleDOFMaterial;
    private Material _kawaseDOFMaterial;
    
    /// <summary>
    /// When set, the shaders get a focus depth of 0 instead of _focusDepth.
    /// </summary>
    private bool _blurAll;
    
    /// <summary>
    /// Per-pass sample distances in texels. With the +0.5 added later, these become 0.5, 1.5, 1.5
    /// and 2.5.
    /// </summary>
    private readonly int[] _kawaseKernel = new int[] {
        0, 1, 1, 2
    };
    
    private bool _useDithering;
    
    /// <summary>
    /// Bound once in Awake, so a graphics quality change takes effect only for a newly created
    /// component.
    /// </summary>
    private delegate void MainEffectDelegate(RenderTexture src, RenderTexture dest);
    private MainEffectDelegate _mainEffectMethod;
    
    
    public bool BlurAll {
        get {
            return _blurAll;
        }
        set {
            _blurAll = value;
        }
    }
    
    
    private void Awake() {
        // Shader material
        _simpleDOFMaterial = new Material(_simpleDOFShader);
        _kawaseDOFMaterial = new Material(_kawaseDOFShader);
        
        // Get property ids
        _focusOffsetID = Shader.PropertyToID("_FocusOffset");
        _focusDepthID = Shader.PropertyToID("_FocusDepth");
        _focusFalloffID = Shader.PropertyToID("_FocusFalloff");
        _texelSizeID = Shader.PropertyToID("_TexelSize");
        _screenTexID = Shader.PropertyToID("_ScreenTex");
        _offsetID = Shader.PropertyToID("_Offset");
        _noiseParamsID = Shader.PropertyToID("_NoiseParams");
        
        _kawaseDOFMaterial.SetTexture("_NoiseTex", _noiseTexture);
        
        // Set effect method
        if (LocalSettings.GraphicsQuality == LocalSettings.GraphicsQualityEnum.Poor) {
            _mainEffectMethod = DOFSimple;
            _useDithering = false;
        }
        else {
            _mainEffectMethod = DOFKawase;
            _useDithering = false;
        }
    }
    
    private void OnDestroy() {
        Destroy(_simpleDOFMaterial);
        Destroy(_kawaseDOFMaterial);
    }
    
    /// <summary>
    /// Runs after opaque geometry and before transparent objects, so transparent objects are drawn
    /// over the blurred image.
    /// </summary>
    [ImageEffectOpaque]
    private void OnRenderImage(RenderTexture src, RenderTexture dest) {
        // Exposes the full-resolution source globally, so passes that blit from a smaller texture
        // can still read the original image, as the final combine does.
        Shader.SetGlobalTexture(_screenTexID, src);
        
        // Apply variables to the shader
        Shader.SetGlobalFloat(_focusOffsetID, _focusOffset);
        Shader.SetGlobalFloat(_focusDepthID, _blurAll ? 0f : _focusDepth);
        Shader.SetGlobalFloat(_focusFalloffID, _focusFalloff);
        
        // The depth view and _disableDFO each take a single pass straight to dest and skip the
        // blur chain.
        if (_showDepth) {
            // Rendering depth effect
            Graphics.Blit(src, dest, _simpleDOFMaterial, 0);
        } else if (_disableDFO) {

            // Rendering depth effect
            Graphics.Blit(src, dest, _simpleDOFMaterial, 5);
        }
        else {
            // Rendering DOF
            _mainEffectMethod(src, dest);
        }
    }
    
    /// <summary>
    /// For 1920x1080: masked downsample to 480x270 (pass 2), then to 240x135 (pass 3), blur at
    /// 240x135 (pass 4), and combine into dest (pass 1). Sizes come from Screen, not src. The texel
    /// step is _blurDistance divided by the target size, for example 1/480 at the first stage.
    /// </summary>
    private void DOFSimple(RenderTexture src, RenderTexture dest) {
        
        // Creating temp textures
        int width = Screen.width;
        int height = Screen.height;
        
        RenderTexture rt = RenderTexture.GetTemporary(width / 4, height / 4, 0);
        
        // Marks the old contents as unneeded, since the following blit overwrites the whole
        // texture.
        rt.DiscardContents();
        
        _simpleDOFMaterial.SetVector(_texelSizeID, new Vector4(_blurDistance / rt.width, _blurDistance / rt.height, 0f, 0f));
        
        // Downsampling with a weighted mask
        Graphics.Blit(src, rt, _simpleDOFMaterial, 2);
        
        RenderTexture rt2 = RenderTexture.GetTemporary(width / 8, height / 8, 0);
        
        rt2.DiscardContents();
        
        _simpleDOFMaterial.SetVector(_texelSizeID, new Vector4(_blurDistance / rt2.width, _blurDistance / rt2.height, 0f, 0f));
        
        // Downsampling original downsampled image with mask
        Graphics.Blit(rt, rt2, _simpleDOFMaterial, 3);
        
        RenderTexture.ReleaseTemporary(rt);
        
        // Creating second temp textures
        RenderTexture rt3 = RenderTexture.GetTemporary(width / 8, height / 8, 0);
        
        rt3.DiscardContents();
        
        _simpleDOFMaterial.SetVector(_texelSizeID, new Vector4(_blurDistance / rt3.width, _blurDistance / rt3.height, 0f, 0f));
        
        // Blur downsampled image
        Graphics.Blit(rt2, rt3, _simpleDOFMaterial, 4);
        
        RenderTexture.ReleaseTemporary(rt2);
        
        // Combine original image with downsampled
        Graphics.Blit(rt3, dest, _simpleDOFMaterial, 1);
        
        RenderTexture.ReleaseTemporary(rt3);
    }

    /// <summary>
    /// Ping-pongs through quarter-size textures, with 1920 &gt;&gt; 2 = 480 wide. After each pass
    /// the previous texture is released and the new one becomes the input, so only one temporary
    /// texture is left for the final blit.
    /// </summary>
    private void DOFKawase(RenderTexture src, RenderTexture dest) {
        
        // Creating temp textures
        int width = Screen.width;
        int height = Screen.height;
        
        int downsampleDelta = 2;
        RenderTexture rt = RenderTexture.GetTemporary(width >> downsampleDelta, height >> downsampleDelta, 0);
        
        for (int i = 0; i < _kawaseKernel.Length; i++) {
            RenderTexture rt2 = RenderTexture.GetTemporary(width >> downsampleDelta, height >> downsampleDelta, 0);
            float offset = _kawaseKernel[i] + 0.5f;
            Vector2 texelSize = new Vector2(1f / (width >> downsampleDelta), 1f / (height >> downsampleDelta));
            // Packs two diagonal sample offsets, (+x, +y) and (-x, +y). At 480 wide, offset 1.5
            // gives 1.5 / 480 = 0.003125 in x.
            _kawaseDOFMaterial.SetVector(_offsetID, new Vector4(offset * texelSize.x, offset * texelSize.y, -offset * texelSize.x, offset * texelSize.y));
            
            // Only the first pass reads the camera image; later passes read the previous pass's
            // result.
            Graphics.Blit(i == 0 ? src : rt, rt2, _kawaseDOFMaterial, 2);
            
            RenderTexture.ReleaseTemporary(rt);
            rt = rt2;
        }
        
        if (_useDithering) {
            // Passing the variable below to shader
            _kawaseDOFMaterial.SetVector(_noiseParamsID, new Vector4((float)src.width / (float)_noiseTexture.width,
                                                                     (float)src.height / (float)_noiseTexture.height,
                                                                     Random.value,
                                                                     0f));
            Graphics.Blit(rt, dest, _kawaseDOFMaterial, 3);
        } else {
            Graphics.Blit(rt, dest, _kawaseDOFMaterial, 1);
        }
        
        RenderTexture.ReleaseTemporary(rt);
    }
}
