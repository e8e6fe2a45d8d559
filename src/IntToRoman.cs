/*
 * Builds Roman numerals greedily, taking the largest value that still fits each time. For example,
 * 1994 gives M, CM, XC and IV, which is MCMXCIV. Zero or a negative number gives an empty string.
 */
using System.Text;

public static class IntToRoman
{
    private static readonly int[] kValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
    private static readonly string[] kNumerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

    public static string Roman(int number)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < kValues.Length; ++i)
        {
            while (number >= kValues[i])
            {
                builder.Append(kNumerals[i]);
                number -= kValues[i];
            }
        }
        return builder.ToString();
    }
}
