// Stand-in for the game engine: the UI graphics (Graphic, Text, Image, RawImage): they hold their values and draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;

        public virtual Color color { get { return _color; } set { _color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] private string _text = string.Empty;
        [SerializeField] private Font _font;

        /// <summary>The string shown (rich-text tags included).</summary>
        public virtual string text { get { return _text; } set { _text = value ?? string.Empty; } }
        public Font font { get { return _font; } set { _font = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private float _fillAmount = 1f;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic { }
}
