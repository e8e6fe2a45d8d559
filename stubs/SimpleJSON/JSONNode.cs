// Stand-in for the rest of the SimpleJSON library: the JSONNode base class shared by all node kinds
// and the JSONBinaryTag value that leads an array in the binary form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array = 1
    }

    public abstract class JSONNode
    {
        // Leaves have no members: reading one returns a detached lazy creator (Value ""),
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
        // Only arrays emit text and serialize.
        public virtual string ToString(string aPrefix)
        {
            return ToString();
        }
        public virtual void Serialize(BinaryWriter aWriter)
        {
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
    }
}
