/*
 * Shows a finished level's time, medal and three objectives. The time is formatted as text, the
 * medal goes to a Medal component, and objective states and pop effects go to an Animator as
 * parameters. Each objective pop stores one completion callback, which TransitionDidFinish
 * releases.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class LevelPanelFinished : MonoBehaviour
{
    public float LevelTime 
    { 
        get { return _levelTime; }
        set 
        {   
            _levelTime = value;

            // Rounds to whole milliseconds before splitting the value. For example, 59.9996
            // becomes 60.000 and shows 1:00.000 instead of a 1000-millisecond field.
            float timeForDisplay = Mathf.RoundToInt(Mathf.Abs(_levelTime) * 1000f) / 1000f;
            int minutes = Mathf.FloorToInt(timeForDisplay) / 60;
            int seconds = Mathf.FloorToInt(timeForDisplay) % 60;
            int milliseconds = Mathf.RoundToInt((timeForDisplay - Mathf.Floor(timeForDisplay)) * 1000);
            // The sign is printed separately from the absolute value. For example, -75.4567 rounds
            // to 75.457 and shows -1:15.457.
            _timeText.text = string.Format("{0}{1}:{2:00}.{3:000}", _levelTime < 0 ? "-" : string.Empty, minutes, seconds, milliseconds);
        }
    }

    public Medal.MedalTypeEnum MedalType
    {
        set
        {
            _medal.MedalType = value;
        }
    }

    public bool Objective0Disabled
    {
        set
        {
            _animator.SetBool("Objective0Disable", value);
        }
    }

    public bool Objective1Disabled
    {
        set
        {
            _animator.SetBool("Objective1Disable", value);
        }
    }

    public bool Objective2Disabled
    {
        set
        {
            _animator.SetBool("Objective2Disable", value);
        }
    }

    
    [SerializeField]
    private Medal _medal;
    [SerializeField]
    private Text _timeText;
    [SerializeField]
    private Animator _animator;

    private float _levelTime;

    private Action _completion;


    void Awake()
    {
    }


    public void PopObjective0(Action completion)
    {
        // A pop requested while another is pending only logs an error; the earlier callback is
        // replaced and never runs.
        if (_completion != null)
        {
            Debug.LogError("Running new transition while old one is still active.");
        }
        
        _completion = completion;
        _animator.SetTrigger("Objective0Pop");
    }


    public void PopObjective1(Action completion)
    {
        if (_completion != null)
        {
            Debug.LogError("Running new transition while old one is still active.");
        }

        _completion = completion;
        _animator.SetTrigger("Objective1Pop");
    }


    public void PopObjective2(Action completion)
    {
        if (_completion != null)
        {
            Debug.LogError("Running new transition while old one is still active.");
        }

        _completion = completion;
        _animator.SetTrigger("Objective2Pop");
    }


    public void TransitionDidFinish()
    {
        // Cleared before the call so the callback can start another pop.
        Action completion = _completion;
        _completion = null;

        if (completion != null)
        {
            completion();
        }
    }
}
