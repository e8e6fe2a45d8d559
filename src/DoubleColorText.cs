/*
 * Wraps two- or three-word strings in alternating colour tags for a rich-text Text; any other word
 * count is shown as given.
 */
using RenvaNia;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DoubleColorText : MonoBehaviour
{
    private Text _text;
    public Color _color0 = Color.red;
    public Color _color1 = Color.black;

    public string Text
    {
        get
        {
            return _text.text;
        }
        set
        {
            // Splitting on single spaces means a double space adds an empty word and changes the
            // count.
            var words = value.Split(' ');

            if (words.Length == 2)
            {
                // With the default colours, "GAME OVER" becomes "<color=#FF0000>GAME</color>
                // <color=#000000>OVER</color>".
                _text.text = string.Format("<color=#{0}>{1}</color> <color=#{2}>{3}</color>", ColorUtility.ToHtmlStringRGB(_color0), words[0], ColorUtility.ToHtmlStringRGB(_color1), words[1]);
            }
            else if (words.Length == 3)
            {
                // Three words use _color0, _color1, then _color0 again.
                _text.text = string.Format("<color=#{0}>{1}</color> <color=#{2}>{3}</color> <color=#{4}>{5}</color>", ColorUtility.ToHtmlStringRGB(_color0), words[0], ColorUtility.ToHtmlStringRGB(_color1), words[1], ColorUtility.ToHtmlStringRGB(_color0), words[2]);
            }
            else
            {
                _text.text = value;
            }
        }
    }

    void Awake()
    {
        // Assigned in Awake, so the Text setter needs Awake to have run.
        _text = GetComponent<Text>();
    }
}
