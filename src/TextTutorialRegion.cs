/*
 * Tutorial region carrying a localization key whose text is shown while the player is inside it.
 */
using UnityEngine;
using RenvaNia;

public class TextTutorialRegion : TutorialRegion
{
    [TextArea(2,2)]
    [SerializeField]
    string _text;
    [SerializeField]
    private string _key;

    private string _localizedString;

    public string LocalizedText
    {
        get
        {
            // A null or empty key yields empty text; otherwise both colour placeholders become
            // fixed hex codes.
            if(_key == null || _key.Length == 0) {
                return string.Empty;
            }
            return LocalizationManager.LocalizedString(_key).Replace("#COLOR1", "#D49911").Replace("#COLOR2", "#FF3390");
        }
    }
}
