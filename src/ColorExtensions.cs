using UnityEngine;

public static class ColorExtensions
{
    /// <summary>
    /// The same hue and saturation with the HSV value v.
    /// </summary>
    public static Color ColorWithValue(this Color color, float v)
    {
        float h, s, oldValue;
        Color.RGBToHSV(color, out h, out s, out oldValue);
        Color result = Color.HSVToRGB(h, s, v);
        result.a = color.a;
        return result;
    }

    public static Color ColorWithAlpha(this Color color, float a)
    {
        color.a = a;
        return color;
    }
}
