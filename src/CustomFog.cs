/*
 * Publishes fog colour, start and end as global shader values for fog-aware shaders. The colour is
 * picked by the environment manager's environment type and multiplied by the exposure. It runs in
 * Start and on every inspector change, and ExecuteInEditMode also lets Start run in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CustomFog : MonoBehaviour {
    [SerializeField] private float _fogStart;
    [SerializeField] private Color _oceanFogColor = Color.white;
    [SerializeField] private Color _jungleFogColor = Color.white;
    [SerializeField] private Color _halloweenFogColor = Color.white;
    [SerializeField] private float _fogExposure = 1f;
    [SerializeField] private float _fogEnd = 50f;
    
    private void Start() {
        UpdateFogColor();
    }
    
    private void OnValidate() {
        UpdateFogColor();
    }
    
    private void UpdateFogColor() {
        // Ocean is the fallback when there is no environment manager or the type is not listed.
        Color color = _oceanFogColor;
        EnvironmentManager environmentManager = Singleton<EnvironmentManager>.Instance;
        
        if (environmentManager != null) {
            switch (environmentManager._environmentType) {
                case EnvironmentManager.EnvironmentTypeEnum.Ocean: {
                    color = _oceanFogColor;
                    break;
                }
                
                case EnvironmentManager.EnvironmentTypeEnum.Jungle: {
                    color = _jungleFogColor;
                    break;
                }
                
                case EnvironmentManager.EnvironmentTypeEnum.Halloween: {
                    color = _halloweenFogColor;
                    break;
                }
            }
        }
        
        // Colour times float scales all four channels, alpha included. Exposure 2 on (0.4, 0.5,
        // 0.6, 1) gives (0.8, 1, 1.2, 2).
        Shader.SetGlobalColor("_FogColor", color * _fogExposure);
        
        Shader.SetGlobalFloat("_FogStart", _fogStart);
        Shader.SetGlobalFloat("_FogEnd", _fogEnd);
    }
}
