/*
 * Polls the Image once per second and enables it only while its colour alpha exceeds 0.001.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//Disables the Image component if no alpha is seen to reduce overdraw

[RequireComponent(typeof(Image))]
public class DisableImageOnZeroAlpha : MonoBehaviour
{
    private Image _image;
    /// <summary>
    /// One cached wait is reused; it runs on scaled time, so a fade-in can stay hidden for up to a
    /// second.
    /// </summary>
    private readonly WaitForSeconds _updateTime = new WaitForSeconds(1.0f);

    private void Awake()
    {
        _image = GetComponent<Image>();
    }
    
    private IEnumerator Start()
    {
        while (true)
        {
            _image.enabled = _image.color.a > 0.001f;
            yield return _updateTime;
        }
    }
}
