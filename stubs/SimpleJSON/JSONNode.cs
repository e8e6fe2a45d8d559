// Stand-in for the rest of the SimpleJSON library: the JSONNode base class shared by all node kinds
// and the JSONBinaryTag values that lead each node in the binary form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        Literal = 4,
        Null = 5
    }

    public abstract class JSONNode
    {
        // Leaves have no members: reading one returns a detached lazy creator (== null, Value ""),
        // and writing one is ignored.
        public virtual JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(null); }
            set { }
        }
        public virtual JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(null); }
            set { }
        }
        public virtual string Value
        {
            get { return ""; }
            set { }
        }
        public virtual int Count
        {
            get { return 0; }
        }
        public virtual void Add(string aKey, JSONNode aItem)
        {
        }
        // Appends without a key: arrays append, objects store the item under a generated key.
        public void Add(JSONNode aItem)
        {
            Add(null, aItem);
        }
        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }
        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }
        public virtual IEnumerable<JSONNode> Childs
        {
            get { yield break; }
        }
        public abstract override string ToString();
        public abstract string ToString(string aPrefix);
        public abstract void Serialize(BinaryWriter aWriter);

        // True only for a lazy creator that has not been assigned through yet.
        internal virtual bool IsMissing
        {
            get { return false; }
        }

        // Unparsable text reads as 0 / false; numbers in any JSON form are accepted.
        public int AsInt
        {
            get
            {
                double d;
                if (!double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) || double.IsNaN(d))
                    return 0;
                return (int)Math.Clamp(Math.Truncate(d), int.MinValue, int.MaxValue);
            }
        }
        public float AsFloat
        {
            get
            {
                float f;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
            }
        }
        // Null unless the node is an array; a lazy creator turns into an empty array in its parent.
        public virtual JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        // Reference equality, except that an unassigned lazy creator compares equal to null.
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
                return true;
            bool aNull = a is null || a.IsMissing;
            bool bNull = b is null || (b is JSONNode n && n.IsMissing);
            return aNull && bNull;
        }
        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }
        public override bool Equals(object obj)
        {
            return this == obj;
        }
        public override int GetHashCode()
        {
            return IsMissing ? 0 : RuntimeHelpers.GetHashCode(this);
        }

        // Quotes and escapes a string as a JSON string literal.
        internal static string Quote(string aText)
        {
            StringBuilder sb = new StringBuilder(aText.Length + 2);
            sb.Append('"');
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
            return sb.ToString();
        }
    }
}
