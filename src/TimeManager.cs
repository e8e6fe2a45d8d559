/*
 * Controls game speed by combining a pause flag and a game time scale into Time.timeScale,
 * tweening the scale at a fixed real-time rate, recording level start time, and tracking how far
 * each rendered frame sits between physics steps. RefreshTimeScale is the one place Time.timeScale
 * is written, so every setter and tween step goes through it.
 */
using UnityEngine;
using System.Collections;

public class TimeManager : Singleton<TimeManager> {

	public const float kDefaultTimeScale = 1f;

	private float _gameTimeScale;
	private bool _pause;

	private float _levelStartTime;

	/// <summary>
	/// Holds rendered time minus physics time, offset by one fixed step. Update adds the scaled
	/// frame time and FixedUpdate subtracts each physics step.
	/// </summary>
	private float _accumulator;

	private float _interpolationParam;

#region Properties
	public bool Pause
	{
		get
		{
			return _pause;
		}
		set
		{
			_pause = value;
			RefreshTimeScale();
		}
	}

	public float GameTimeScale
	{
		get
		{
			return _gameTimeScale;
		}
		set
		{
			// Setting the scale directly cancels a running tween, so the tween cannot overwrite
			// the new value on its next frame.
			this.StopUniqueCoroutine<float>(TweenToTimeScaleCoroutine);
			_gameTimeScale = value;
			RefreshTimeScale();
		}
	}

	public float LevelElapsedTime
	{
		get
		{
			return Time.time - _levelStartTime;
		}
	}

	public float InterpolationParam
	{
		get
		{
			return _interpolationParam;
		}
	}
#endregion
    private void Awake()
    {
		ResetGameTimeScale();
    }

    private void OnEnable()
    {
		_accumulator = -Time.fixedDeltaTime;
    }

    private void FixedUpdate()
    {
		_accumulator -= Time.fixedDeltaTime;
    }

    private void Update()
    {
		_accumulator += Time.deltaTime;
    }
	
    private void LateUpdate()
    {
		// This is a fraction of a physics step: 0.01 over a 0.02 step gives 0.5.
		// LevelEditorScrolling lerps between physics positions with it.
		_interpolationParam = _accumulator / Time.fixedDeltaTime;
    }

    public void ResetGameTimeScale()
    {
		this.StopUniqueCoroutine<float>(TweenToTimeScaleCoroutine);
		_gameTimeScale = kDefaultTimeScale;
		RefreshTimeScale();
    }

    public void TweenToTimeScale(float timeScale)
    {
		if (GameTimeScale == timeScale)
		{
			return;
		}

		this.StartUniqueCoroutine(TweenToTimeScaleCoroutine, timeScale);
    }

	public void MarkLevelStartTime()
	{
		_levelStartTime = Time.time;
	}

	public void SetLevelStartTimeHack()
	{
		_levelStartTime = Time.time - 100f;
	}

#region Private
    private void RefreshTimeScale()
    {
		// Pausing leaves _gameTimeScale intact, so unpausing restores it. A tween that runs while
		// paused still moves the stored value.
		Time.timeScale = _pause ? 0f : _gameTimeScale;
    }

	private IEnumerator TweenToTimeScaleCoroutine(float timeScale)
	{
		YieldInstruction yieldInstruction = new WaitForEndOfFrame();
		if (timeScale > _gameTimeScale)
		{
			while (timeScale > _gameTimeScale)
			{
				// The scale changes by 1.5 per real second whatever Time.timeScale is, so going
				// from 1 to 0.25 takes 0.5 s.
				_gameTimeScale += Time.unscaledDeltaTime * 1.5f;
				if (_gameTimeScale > timeScale)
				{
					_gameTimeScale = timeScale;
				}
				RefreshTimeScale();
				yield return yieldInstruction;
			}
		}
		else if (timeScale < _gameTimeScale)
		{
			while (timeScale < _gameTimeScale)
			{
				_gameTimeScale -= Time.unscaledDeltaTime * 1.5f;
				if (_gameTimeScale < timeScale)
				{
					_gameTimeScale = timeScale;
				}
				RefreshTimeScale();
				yield return yieldInstruction;
			}
		}

		GameTimeScale = timeScale;
	}
#endregion
}
