/*
 * Over _duration, moves the top UI bar's lower anchor from the middle to the top and the bottom
 * bar's upper anchor from the middle to the bottom, then destroys the object.
 */
using UnityEngine;

public class StartEffect : MonoBehaviour
{
    [SerializeField]
    private RectTransform _top;
    [SerializeField]
    private RectTransform _bottom;

    [SerializeField]
    private AnimationCurve _animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    [SerializeField]
    private float _duration = 1f;

    private float _elapsedTime;

    private void Start()
    {
        
    }

    private void Update()
    {
        // Halfway through, the default ease curve gives 0.5, which puts the edges at 0.75 and
        // 0.25.
        float t = _elapsedTime / _duration;

        _top.anchorMin = new Vector2(0f, _animationCurve.Evaluate(t) * 0.5f + 0.5f);
        _bottom.anchorMax = new Vector2(1f, 0.5f - _animationCurve.Evaluate(t) * 0.5f);

        _elapsedTime += Time.deltaTime;
        if (_elapsedTime >= _duration)
        {
            Finish();
        }
    }

    public void Finish()
    {
        Destroy(this.gameObject);
    }
}
