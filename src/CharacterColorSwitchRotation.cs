/*
 * Turns the character about its Y axis on every player color change, flipping the target angle
 * between 359.9 and 0.1 degrees and easing the current Y rotation toward it each frame at rate
 * _smooth.
 */
using UnityEngine;

/* Using PlayerColor.cs to rotate character on color change 
*/
public class CharacterColorSwitchRotation : MonoBehaviour
{
    [SerializeField]
    private PlayerColor _playerColor;

    [SerializeField]
    private float _smooth = 8f;
    
    private float _targetRotationY;

    private void Awake()
    {
        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;
    }

    private void Update()
    {
        var eulerAngles = transform.eulerAngles;

        eulerAngles.y = Mathf.Lerp(eulerAngles.y, _targetRotationY, Time.deltaTime * _smooth);

        transform.eulerAngles = eulerAngles;
    }

    private void HandlePlayerColorDidChangeEvent(ChameleonColor chameleonColor, bool initialChange)
    {
        // The target starts at 0, so the first change targets 359.9.
        if (_targetRotationY < 180.0f) {
            _targetRotationY = 359.9f;
        } else {
            _targetRotationY = 0.1f;
        }
    }
}
