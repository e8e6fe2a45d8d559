using System.Text;

public static class StringBuilderExtensions
{
    /// <summary>
    /// Appends the number's digits one char at a time, so no string is made each frame.
    /// </summary>
    public static StringBuilder AppendNumber(this StringBuilder builder, int number)
    {
        int divisor = 1;
        while (number / divisor >= 10)
        {
            divisor *= 10;
        }
        for (; divisor > 0; divisor /= 10)
        {
            builder.Append((char)('0' + number / divisor % 10));
        }
        return builder;
    }
}
