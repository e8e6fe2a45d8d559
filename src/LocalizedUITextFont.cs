/*
 * On Awake, swaps only the font of the attached Text when a language font exists, leaving its
 * content untouched.
 */
using RenvaNia;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedUITextFont : MonoBehaviour
{
    void Awake()
    {
        Text txt = GetComponent<Text>();

        if(LocalizationManager.CurrentLanguageFont != null)
        {
            txt.font = LocalizationManager.CurrentLanguageFont;
        }
    }
}
