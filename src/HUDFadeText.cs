/*
 * Changes a HUD label's text by fading the CanvasGroup out, swapping the text, then fading it back
 * in. HideText fades out to an empty, disabled label. Both public methods stop any running fade
 * before they start a new one, so only the latest request finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class HUDFadeText : MonoBehaviour
{
    public Text _text;
    public CanvasGroup _canvasGroup;

    private void Awake()
    {
        enabled = false;
        _text.text = string.Empty;
    }

    public void PresentText(string text)
    {
        // The delegate only supplies the coroutine's name. The string-based Start and Stop pair is
        // used because StopCoroutine by name stops only coroutines that were started by that name.
        Func<string, IEnumerator> coroutine = PresentTextCoroutine;
        // Asking for empty text while the label is already hidden needs no fade, only a cancel.
        if (text == string.Empty && !_text.enabled)
        {
            StopCoroutine(coroutine.Method.Name);
            return;
        }

        StopCoroutine(coroutine.Method.Name);
        StartCoroutine(coroutine.Method.Name, text);
    }

    public void HideText()
    {
        Func<string, IEnumerator> coroutine = PresentTextCoroutine;
        if (!_text.enabled)
        {
            StopCoroutine(coroutine.Method.Name);
            return;
        }

        StopCoroutine(coroutine.Method.Name);
        StartCoroutine(coroutine.Method.Name, string.Empty);
    }

    private IEnumerator PresentTextCoroutine(string text)
    {
        Color textColor = _text.color;

        // Alpha drops by 3 per unscaled second, so a full fade from 1 takes about a third of a
        // second, even when Time.timeScale is 0.
        for (float i = _canvasGroup.alpha; i > 0.0f; i -= Time.unscaledDeltaTime * 3.0f)
        {
            _canvasGroup.alpha = i;
            _text.color = textColor;
            yield return new WaitForEndOfFrame();
        }
        _canvasGroup.alpha = 0;
        _text.color = textColor;

        _text.text = text;

        // Empty text ends hidden: the label is disabled and the group stays at alpha 0.
        if (text == string.Empty)
        {
            _text.enabled = false;
            yield break;
        }
        _text.enabled = true;

        for (float i = 0; i < 1.0f; i +=  Time.unscaledDeltaTime * 3.0f)
        {
            _canvasGroup.alpha = i;
            _text.color = textColor;
            yield return new WaitForEndOfFrame();
        }

        _canvasGroup.alpha = 1;
        _text.color = textColor;
    }
}
