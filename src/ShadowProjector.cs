/*
 * Keeps a shadow projector 0.52 units above the player and stretches its far clip plane down to
 * the platform below.
 */
using UnityEngine;

public class ShadowProjector : MonoBehaviour {
    [SerializeField] private Transform _playerTransform;
    [SerializeField] private Projector _shadowProjector;
    [SerializeField] private LayerMask _platformsLayerMask;
    
    private RaycastHit2D[] _raycastHits = new RaycastHit2D[1];
    
    private const float kOffset = 0.52f;

    void Awake() {}
    
    void LateUpdate() {
        Vector3 playerPos = _playerTransform.position;
        
        float platformYPos = 0f;
        
        // Casts at most 5 units straight down against the platform layers. With no hit,
        // platformYPos stays 0, so depth is measured to world y = 0.
        if (Physics2D.RaycastNonAlloc(playerPos, new Vector2(0f, -1f), _raycastHits, 5f, _platformsLayerMask) > 0) {
            platformYPos = _raycastHits[0].point.y;
        }
        
        // Covers the distance from the projector down to the platform plus a 0.1 margin. For
        // example, player y 3 and platform y 1 give 3 - 1 + 0.52 + 0.1 = 2.62.
        _shadowProjector.farClipPlane = playerPos.y - platformYPos + kOffset + 0.1f;
        
        transform.position = playerPos + new Vector3(0f, kOffset, 0f);
    }
}
