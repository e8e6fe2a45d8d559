/*
 * The chameleon's colour. It takes _startColor in Awake unless a caller set one already, and in a
 * level switches between red and blue on each press of GameControlsManager's switch button. The
 * change event's bool is true for the first, initial setting.
 */
using System;
using UnityEngine;

public class PlayerColor : MonoBehaviour
{
    public event Action<ChameleonColor, bool> PlayerColorDidChangeEvent;

    [SerializeField]
    private ChameleonColor _startColor = ChameleonColor.Blue;

    private ChameleonColor _currentColor;

    public ChameleonColor CurrentColor
    {
        get
        {
            return _currentColor;
        }
    }

    public void SetColor(ChameleonColor color)
    {
        if (_currentColor == color)
        {
            return;
        }

        bool initialChange = _currentColor == ChameleonColor.Undefined;
        _currentColor = color;

        if (PlayerColorDidChangeEvent != null)
        {
            PlayerColorDidChangeEvent(color, initialChange);
        }
    }

    private void Awake()
    {
        if (_currentColor == ChameleonColor.Undefined)
        {
            SetColor(_startColor);
        }
    }

    private void Start()
    {
        // Menus show a chameleon too, without controls.
        GameControlsManager gameControlsManager = Singleton<GameControlsManager>.Instance;
        if (gameControlsManager != null)
        {
            gameControlsManager.SwitchButtonWasPressedEvent += HandleSwitchButtonWasPressedEvent;
        }
    }

    private void HandleSwitchButtonWasPressedEvent()
    {
        SetColor(_currentColor == ChameleonColor.Blue ? ChameleonColor.Red : ChameleonColor.Blue);
    }
}
