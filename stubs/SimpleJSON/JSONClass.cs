// Stand-in for the rest of the SimpleJSON library: JSONClass, an object node whose members are
// kept by string key in insertion order.
using System;
using System.Collections.Generic;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private OrderedDictionary<string, JSONNode> m_Dict = new OrderedDictionary<string, JSONNode>();
        public JSONClass()
        {
        }
        // Reading a missing key returns a lazy creator that adds the key when asked for an array or added to;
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
    }
}
