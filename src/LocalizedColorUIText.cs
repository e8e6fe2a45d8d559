/*
 * Sets the Text once in Awake from a localized string, replacing three colour placeholders with
 * hex codes, and uses the current language font when one is set.
 */
using RenvaNia;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedColorUIText : MonoBehaviour
{

    [SerializeField]
    private string _key;

    void Awake()
    {
        var uiText = GetComponent<Text>();
        uiText.text = LocalizationManager.LocalizedString(_key).Replace("#COLOR1", "#D49911").Replace("#COLOR2", "#FF3390").Replace("#COLOR3", "#5f8db8");

        if (LocalizationManager.CurrentLanguageFont != null)
        {
            uiText.font = LocalizationManager.CurrentLanguageFont;
        }
    }
}
