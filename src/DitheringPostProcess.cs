/*
 * Full-screen pass that blits the camera image through a noise-texture material. Awake builds the
 * material, binds the noise texture, caches the parameter id, and disables the component on low
 * graphics quality, so OnRenderImage is then not called.
 */
using UnityEngine;

public class DitheringPostProcess : MonoBehaviour {
    [SerializeField] private Shader _shader;
    [SerializeField] private Texture2D _noiseTexture;
    
    private Material _material;
    
    private int _noiseParamsID;
    
    
    private void Awake() {
        _material = new Material(_shader);
        _material.SetTexture("_NoiseTex", _noiseTexture);
        
        _noiseParamsID = Shader.PropertyToID("_NoiseParams");
        
        if (LocalSettings.GraphicsQuality == LocalSettings.GraphicsQualityEnum.Poor) {
            enabled = false;
        }
    }

    private void OnDestroy() {
        Destroy(_material);
    }

    /// <summary>
    /// The first two parameters are noise tiles per screen: 1920x1080 over a 64-pixel noise texture
    /// gives (30, 16.875). A fresh random value each frame varies the noise over time.
    /// </summary>
    private void OnRenderImage(RenderTexture src, RenderTexture dest) {
        // Passing the variable below to shader
        _material.SetVector(_noiseParamsID, new Vector4((float)src.width / (float)_noiseTexture.width,
                                                        (float)src.height / (float)_noiseTexture.height,
                                                        Random.value,
                                                        0f));
        
        Graphics.Blit(src, dest, _material);
    }
}
