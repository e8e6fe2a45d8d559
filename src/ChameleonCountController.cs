/*
 * Counter widget. Count stores the value and writes it to the text, ShowCountChange plays the
 * change animation separately, and ButtonPressed raises ButtonPressedEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChameleonCountController : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Text _countText;

    private int _count;

    void Awake()
    {

    }

    public int Count
    {
        get
        {
            return _count;
        }
        set {
            // The text is rewritten on every set, even when the value is unchanged.
            _count = value;
            _countText.text = value.ToString();
        }
    }

    public void ShowCountChange()
    {
        _animator.SetTrigger("ShowCountChange");
    }

    public event Action ButtonPressedEvent;
    public void ButtonPressed()
    {
        if (ButtonPressedEvent != null)
        {
            ButtonPressedEvent();
        }
    }
}
