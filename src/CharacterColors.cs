/*
 * Tints the shared chameleon material with the red or blue material's color adjusted by
 * ColorWithValue using _colorValue. The player's color is applied once in Awake and again on every
 * PlayerColorDidChangeEvent.
 */
using UnityEngine;

/* Using PlayerColor.cs -> switch character meshrenderer color 
*/
public class CharacterColors : MonoBehaviour
{
    public Material _redMaterial;
    public Material _blueMaterial;
    public PlayerColor _playerColor;
    public Material _chameleonMaterial;

    public float _colorValue = 0.7f;

    private Color _redColor;
    private Color _blueColor;

    private void Awake() 
    {
        _redColor = _redMaterial.color.ColorWithValue(_colorValue);
        _blueColor = _blueMaterial.color.ColorWithValue(_colorValue);

        UpdateMaterialColor(_playerColor.CurrentColor);
        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;
    }

    private void HandlePlayerColorDidChangeEvent(ChameleonColor chameleonColor, bool initialChange)
    {
        UpdateMaterialColor(chameleonColor);
    }

    private void UpdateMaterialColor(ChameleonColor chameleonColor) 
    {
        // Any color other than Blue falls back to the red tint.
        _chameleonMaterial.color = (chameleonColor == ChameleonColor.Blue ? _blueColor : _redColor);
    }
}
