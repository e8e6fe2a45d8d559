/*
 * Plays a death transition. Present shows the overlay canvas, makes the overlay transparent and
 * starts a coroutine. Over duration real-time seconds, that coroutine fades a black overlay by
 * _overlayImageCurve. When changeTimeScale is set, it also shakes the camera once and drives the
 * game time scale by _timeCurve. At the end the time scale is reset and the overlay is opaque
 * black, and completionAction runs one frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DeathEffect : MonoBehaviour
{
    #region serialized editor fields

    [SerializeField]
    Image _overlayImage;

    [SerializeField]
    GameObject _overlayCanvasGO;

    [SerializeField]
    AnimationCurve _timeCurve;

    [SerializeField]
    AnimationCurve _overlayImageCurve;

    #endregion

    TimeManager _timeManager;
    Screenshake _mainCameraScreenshake;

    void Awake()
    {
        _mainCameraScreenshake = Singleton<MainGameParts>.Instance._mainCameraScreenshake;
        _timeManager = Singleton<TimeManager>.Instance;
    }

    public void Present(float duration, bool changeTimeScale, System.Action completionAction)
    {
        _overlayCanvasGO.SetActive(true);
        _overlayImage.color = Color.clear;
        StartCoroutine(PresentDeathEffectCoroutine(duration, changeTimeScale, completionAction));
    }

    IEnumerator PresentDeathEffectCoroutine(float duration, bool changeTimeScale, System.Action completionAction)
    {
        if (changeTimeScale)
            _mainCameraScreenshake.Shake(0.2f, 0.08f, 75f);

        // Progress uses unscaled time, so the effect keeps its real length while it slows the game
        // time scale.
        float startTime = Time.unscaledTime;
        YieldInstruction endFrameInstruction = new WaitForEndOfFrame();
        while (Time.unscaledTime - startTime < duration)
        {
            float t = (Time.unscaledTime - startTime) / duration;
            _overlayImage.color = new Color(0f, 0f, 0f, _overlayImageCurve.Evaluate(t));
            if(changeTimeScale)
                _timeManager.GameTimeScale = _timeCurve.Evaluate(t);
            yield return endFrameInstruction;
        }

        _timeManager.ResetGameTimeScale();
        _overlayImage.color = Color.black;

        // One more frame passes so the fully black overlay is drawn before the completion callback
        // runs.
        yield return new WaitForEndOfFrame();
        if (completionAction != null)
            completionAction();
    }
}
