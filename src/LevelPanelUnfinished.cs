/*
 * Holds a progress value and mirrors it into a circle image's fill amount; the owning panel reads
 * it back when animating.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class LevelPanelUnfinished : MonoBehaviour
{
    public float Progress
    {
        get
        {
            return _progress;
        }
        set
        {
            _progress = value;
            _progressCircleImage.fillAmount = value;
        }
    }


    [SerializeField]
    private Image _progressCircleImage;

    private float _progress;


    void Awake()
    {
    }
}
