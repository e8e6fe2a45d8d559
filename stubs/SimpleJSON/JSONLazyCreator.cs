// Stand-in for the rest of the SimpleJSON library: JSONLazyCreator, the placeholder returned when
// reading a missing member or index. It compares equal to null and reads as empty ("" / 0 /
// false / no children) until something is assigned through it; then it creates the matching node
// (a JSONClass for a key, a JSONArray for an index or keyless Add, a JSONData for Value), adds it
// to its parent (under its key, or appended when it has none) and forwards to it from then on.
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Parent;
        private string m_Key;
        private JSONNode m_Node;

        // A null parent gives a detached placeholder: assigning through it builds nodes that are
        // attached nowhere.
        public JSONLazyCreator(JSONNode aParent)
        {
            m_Parent = aParent;
        }
        public JSONLazyCreator(JSONNode aParent, string aKey)
        {
            m_Parent = aParent;
            m_Key = aKey;
        }

        internal override bool IsMissing
        {
            get { return m_Node is null; }
        }
        private JSONNode Create(JSONNode aNode)
        {
            if (m_Node is null)
            {
                m_Node = aNode;
                if (!(m_Parent is null))
                    m_Parent.Add(m_Key, aNode);
            }
            return m_Node;
        }

        public override JSONNode this[int aIndex]
        {
            get { return m_Node is null ? new JSONLazyCreator(this) : m_Node[aIndex]; }
            set { Create(new JSONArray())[aIndex] = value; }
        }
        public override JSONNode this[string aKey]
        {
            get { return m_Node is null ? new JSONLazyCreator(this, aKey) : m_Node[aKey]; }
            set { Create(new JSONClass())[aKey] = value; }
        }
        public override string Value
        {
            get { return m_Node is null ? "" : m_Node.Value; }
            set
            {
                if (m_Node is null)
                    Create(new JSONData(value));
                else
                    m_Node.Value = value;
            }
        }
        public override int Count
        {
            get { return m_Node is null ? 0 : m_Node.Count; }
        }
        public override void Add(string aKey, JSONNode aItem)
        {
            if (m_Node is null)
                Create(aKey == null ? (JSONNode)new JSONArray() : new JSONClass());
            m_Node.Add(aKey, aItem);
        }
        public override JSONNode Remove(int aIndex)
        {
            return m_Node is null ? null : m_Node.Remove(aIndex);
        }
        public override JSONNode Remove(JSONNode aNode)
        {
            return m_Node is null ? aNode : m_Node.Remove(aNode);
        }
        public override IEnumerable<JSONNode> Childs
        {
            get { return m_Node is null ? new JSONNode[0] : m_Node.Childs; }
        }
        // Asking a placeholder for an array creates an empty one in the parent, so a missing
        // array reads as empty and can be added to.
        public override JSONArray AsArray
        {
            get { return m_Node is null ? (JSONArray)Create(new JSONArray()) : m_Node.AsArray; }
        }
        public override string ToString()
        {
            return m_Node is null ? "null" : m_Node.ToString();
        }
        public override string ToString(string aPrefix)
        {
            return m_Node is null ? "null" : m_Node.ToString(aPrefix);
        }
        public override void Serialize(BinaryWriter aWriter)
        {
            if (m_Node is null)
                aWriter.Write((byte)JSONBinaryTag.Null);
            else
                m_Node.Serialize(aWriter);
        }
    }
}
