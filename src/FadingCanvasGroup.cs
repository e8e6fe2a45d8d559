/*
 * Eases a CanvasGroup's alpha toward the Alpha target every frame.
 */
using UnityEngine;

public class FadingCanvasGroup : MonoBehaviour
{
    public CanvasGroup _canvasGroup;
    public float _smooth = 4.0f;
    public float Alpha { get; set; }

    void Awake()
    {

    }

    void Update()
    {
        // Lerp only approaches its target, so a fade-out snaps to exactly zero once alpha drops
        // below 0.01.
        if (Alpha == 0 && _canvasGroup.alpha < 0.01f)
        {
            _canvasGroup.alpha = 0;
        }
        else
        {
            // With _smooth 4 at 60 fps, each frame closes about 6.7% of the remaining gap.
            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, Alpha, Time.deltaTime * _smooth);
        }
    }
}
