// Stand-in for the rest of the SimpleJSON library: JSON.Parse, a JSON text parser that
// builds JSONClass / JSONArray / JSONData trees.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public static class JSON
    {
        // Parses one JSON value (object, array, string, number, true, false or null) surrounded by
        // optional whitespace. Numbers keep their text; duplicate keys keep the last value.
        // Malformed text throws FormatException; raw control characters inside strings are tolerated.
        public static JSONNode Parse(string aJSON)
        {
            // SimpleJSON's own parser reads tokens loosely and accepts much malformed text, such
            // as unquoted words or a trailing comma, throwing a plain Exception only for
            // unbalanced brackets or quotes. This one checks the JSON grammar and fails with
            // FormatException on any departure, so text the library would take can fail here.
            if (aJSON == null)
                throw new ArgumentNullException("aJSON");
            int pos = 0;
            JSONNode result = ParseValue(aJSON, ref pos);
            SkipWhite(aJSON, ref pos);
            if (pos < aJSON.Length)
                throw Error(aJSON, pos, "unexpected text after the value");
            return result;
        }

        private static void SkipWhite(string s, ref int pos)
        {
            while (pos < s.Length && (s[pos] == ' ' || s[pos] == '\t' || s[pos] == '\n' || s[pos] == '\r'))
                pos++;
        }
        private static FormatException Error(string s, int pos, string aMessage)
        {
            return new FormatException("JSON parse error at position " + pos + ": " + aMessage);
        }
        private static JSONNode ParseValue(string s, ref int pos)
        {
            SkipWhite(s, ref pos);
            if (pos >= s.Length)
                throw Error(s, pos, "unexpected end of text");
            char c = s[pos];
            switch (c)
            {
                case '{': return ParseObject(s, ref pos);
                case '[': return ParseArray(s, ref pos);
                case '"': return new JSONData(ParseString(s, ref pos));
                case 't': return ParseWord(s, ref pos, "true");
                case 'f': return ParseWord(s, ref pos, "false");
                case 'n': return ParseWord(s, ref pos, "null");
            }
            if (c == '-' || (c >= '0' && c <= '9'))
                return ParseNumber(s, ref pos);
            throw Error(s, pos, "unexpected character '" + c + "'");
        }
        private static JSONNode ParseObject(string s, ref int pos)
        {
            JSONClass obj = new JSONClass();
            pos++;
            SkipWhite(s, ref pos);
            if (pos < s.Length && s[pos] == '}')
            {
                pos++;
                return obj;
            }
            while (true)
            {
                SkipWhite(s, ref pos);
                if (pos >= s.Length || s[pos] != '"')
                    throw Error(s, pos, "expected a member name");
                string key = ParseString(s, ref pos);
                SkipWhite(s, ref pos);
                if (pos >= s.Length || s[pos] != ':')
                    throw Error(s, pos, "expected ':'");
                pos++;
                obj[key] = ParseValue(s, ref pos);
                SkipWhite(s, ref pos);
                if (pos >= s.Length)
                    throw Error(s, pos, "unterminated object");
                if (s[pos] == '}')
                {
                    pos++;
                    return obj;
                }
                if (s[pos] != ',')
                    throw Error(s, pos, "expected ',' or '}'");
                pos++;
            }
        }
        private static JSONNode ParseArray(string s, ref int pos)
        {
            JSONArray arr = new JSONArray();
            pos++;
            SkipWhite(s, ref pos);
            if (pos < s.Length && s[pos] == ']')
            {
                pos++;
                return arr;
            }
            while (true)
            {
                arr.Add(ParseValue(s, ref pos));
                SkipWhite(s, ref pos);
                if (pos >= s.Length)
                    throw Error(s, pos, "unterminated array");
                if (s[pos] == ']')
                {
                    pos++;
                    return arr;
                }
                if (s[pos] != ',')
                    throw Error(s, pos, "expected ',' or ']'");
                pos++;
            }
        }
        // Called with pos on the opening quote; leaves pos just past the closing quote.
        private static string ParseString(string s, ref int pos)
        {
            StringBuilder sb = new StringBuilder();
            pos++;
            while (true)
            {
                if (pos >= s.Length)
                    throw Error(s, pos, "unterminated string");
                char c = s[pos++];
                if (c == '"')
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= s.Length)
                    throw Error(s, pos, "unterminated string");
                char e = s[pos++];
                switch (e)
                {
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int code;
                        if (pos + 4 > s.Length || !int.TryParse(s.AsSpan(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                            throw Error(s, pos, "bad \\u escape");
                        // Surrogate pairs arrive as two escapes and are joined by appending both halves.
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default:
                        throw Error(s, pos - 1, "bad escape '\\" + e + "'");
                }
            }
        }
        private static JSONNode ParseWord(string s, ref int pos, string aWord)
        {
            if (string.CompareOrdinal(s, pos, aWord, 0, aWord.Length) != 0)
                throw Error(s, pos, "unexpected word");
            pos += aWord.Length;
            return aWord == "null" ? JSONData.CreateNull() : new JSONData(aWord);
        }
        // Accepts -?(0|[1-9][0-9]*)(.[0-9]+)?([eE][+-]?[0-9]+)? and keeps the text as written.
        private static JSONNode ParseNumber(string s, ref int pos)
        {
            int start = pos;
            if (s[pos] == '-')
                pos++;
            if (pos < s.Length && s[pos] == '0')
                pos++;
            else if (!SkipDigits(s, ref pos))
                throw Error(s, start, "bad number");
            if (pos < s.Length && s[pos] == '.')
            {
                pos++;
                if (!SkipDigits(s, ref pos))
                    throw Error(s, start, "bad number");
            }
            if (pos < s.Length && (s[pos] == 'e' || s[pos] == 'E'))
            {
                pos++;
                if (pos < s.Length && (s[pos] == '+' || s[pos] == '-'))
                    pos++;
                if (!SkipDigits(s, ref pos))
                    throw Error(s, start, "bad number");
            }
            return new JSONData(s.Substring(start, pos - start));
        }
        private static bool SkipDigits(string s, ref int pos)
        {
            int start = pos;
            while (pos < s.Length && s[pos] >= '0' && s[pos] <= '9')
                pos++;
            return pos > start;
        }
    }
}
