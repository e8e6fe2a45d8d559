// Stand-in for the rest of the SimpleJSON library: JSONClass, an object node whose members are
// kept by string key in insertion order.
using System;
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private OrderedDictionary<string, JSONNode> m_Dict = new OrderedDictionary<string, JSONNode>();
        public JSONClass()
        {
        }
        // Reading a missing key returns a lazy creator that adds the key when assigned through;
        // writing a key replaces an existing member in place or appends a new one.
        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                if (aKey != null && m_Dict.TryGetValue(aKey, out node))
                    return node;
                return new JSONLazyCreator(this, aKey);
            }
            set { Add(aKey, value); }
        }
        // By position in insertion order; writing outside the range appends under a generated key.
        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return new JSONLazyCreator(this);
                return m_Dict.GetAt(aIndex).Value;
            }
            set
            {
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    Add(null, value);
                else
                    m_Dict.SetAt(aIndex, value ?? JSONData.CreateNull());
            }
        }
        public override int Count
        {
            get { return m_Dict.Count; }
        }
        // A null key stores the item under a new unique key; an existing key is overwritten.
        public override void Add(string aKey, JSONNode aItem)
        {
            if (aKey == null)
                aKey = Guid.NewGuid().ToString();
            m_Dict[aKey] = aItem ?? JSONData.CreateNull();
        }
        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_Dict.Count)
                return null;
            JSONNode tmp = m_Dict.GetAt(aIndex).Value;
            m_Dict.RemoveAt(aIndex);
            return tmp;
        }
        // Removes the first member holding this exact node; returns the argument either way.
        public override JSONNode Remove(JSONNode aNode)
        {
            for (int i = 0; i < m_Dict.Count; i++)
            {
                if (ReferenceEquals(m_Dict.GetAt(i).Value, aNode))
                {
                    m_Dict.RemoveAt(i);
                    break;
                }
            }
            return aNode;
        }
        public override IEnumerable<JSONNode> Childs
        {
            get
            {
                foreach (KeyValuePair<string, JSONNode> N in m_Dict)
                    yield return N.Value;
            }
        }
        public override string ToString()
        {
            string tmp = "{ ";
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                if (tmp.Length > 2)
                    tmp += ", ";
                tmp += Quote(N.Key) + ": " + N.Value.ToString();
            }
            tmp += " }";
            return tmp;
        }
        public override string ToString(string aPrefix)
        {
            string tmp = "{ ";
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                if (tmp.Length > 3)
                    tmp += ", ";
                tmp += "\n" + aPrefix + "   ";
                tmp += Quote(N.Key) + ": " + N.Value.ToString(aPrefix + "   ");
            }
            tmp += "\n" + aPrefix + "}";
            return tmp;
        }
        // The Class tag byte, the member count as a four-byte int, then each key and its child.
        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Class);
            aWriter.Write(m_Dict.Count);
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                aWriter.Write(N.Key);
                N.Value.Serialize(aWriter);
            }
        }
    }
}
