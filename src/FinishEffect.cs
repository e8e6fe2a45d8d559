/*
 * Plays the level-finish sequence. Present shows the overlay canvas and runs a coroutine that
 * first moves the follow camera to a close offset. For _duration real seconds, the coroutine then
 * samples curves at t = elapsed / _duration. These drive the fade of a white overlay, the game
 * time scale, the camera field of view, a spin of the camera around z, and the x and y scale of
 * the level-finish object. Afterwards the time scale is reset, the overlay is opaque white and
 * completionAction is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FinishEffect : MonoBehaviour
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

    [SerializeField]
    AnimationCurve _cameraZoomCurve;

    [SerializeField]
    AnimationCurve _levelFinishSizeCurve;

    [SerializeField]
    AnimationCurve _rotationCurve;

    [SerializeField]
    float _duration = 2.0f;

    #endregion

    Camera _mainCamera;
    GameCameraFollow _gameCameraFollow;
    Transform _levelFinishTransform;

    TimeManager _timeManager;

    void Awake()
    {
        _timeManager = Singleton<TimeManager>.Instance;
    }

    void Start()
    {
        // These references are read in Start, which Unity runs after every Awake in the loaded
        // scene.
        _mainCamera = Singleton<MainGameParts>.Instance._mainCamera;
        _gameCameraFollow = Singleton<MainGameParts>.Instance._gameCameraFollow;

        _levelFinishTransform = Singleton<EnvironmentManager>.Instance._levelFinish.transform;
    }

    public void Present(System.Action completionAction)
    {
        _overlayCanvasGO.SetActive(true);
        StartCoroutine(PresentFinishEffectCoroutine(completionAction));
    }

    IEnumerator PresentFinishEffectCoroutine(System.Action completionAction)
    {
        float elapsedTime = 0f;
        // Starting FOV and scale are captured once, so each frame multiplies the original values
        // rather than compounding; with FOV 60 and a curve value of 0.5, the FOV is 30.
        float startFOV = _mainCamera.fieldOfView;
        Vector3 startLevelFinishLocalScale = _levelFinishTransform.localScale;

        // The offset is changed and the camera snapped to it before the loop, so the zoom and spin
        // start from the new position.
        _gameCameraFollow._offset = new Vector3(-0.3f, 0f, -1.3f);
        _gameCameraFollow.ResetCameraPos();


        YieldInstruction endFrameInstruction = new WaitForEndOfFrame();
        while (elapsedTime < _duration)
        {
            float t = elapsedTime / _duration;
            _overlayImage.color = new Color(1f, 1f, 1f, _overlayImageCurve.Evaluate(t));
            _timeManager.GameTimeScale = _timeCurve.Evaluate(t);
            _mainCamera.fieldOfView = startFOV * _cameraZoomCurve.Evaluate(t);
            // A rotation curve value of 1 is one full 360-degree turn around z, and 0.25 is a
            // quarter turn.
            _mainCamera.transform.localEulerAngles = new Vector3(0f, 0f, _rotationCurve.Evaluate(t) * 360f);

            Vector3 levelFinishLocalScale = startLevelFinishLocalScale * _levelFinishSizeCurve.Evaluate(t);
            // z is pinned to 1 so that only x and y follow the size curve.
            levelFinishLocalScale.z = 1f;
            _levelFinishTransform.localScale = levelFinishLocalScale;
            // Elapsed time advances by unscaled delta, so the sequence lasts _duration real
            // seconds even while it slows game time.
            elapsedTime += Time.unscaledDeltaTime;
            yield return endFrameInstruction;
        }

        _timeManager.ResetGameTimeScale();
        _overlayImage.color = Color.white;

        if (completionAction != null)
            completionAction();
    }
}
