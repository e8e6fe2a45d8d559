// Stand-in for the rest of the SimpleJSON library: JSONLazyCreator, the placeholder returned when
// reading a missing member or index. It reads as empty ("" / 0 / false) until it is asked for an
// array or added to; then it creates the matching node (a JSONArray for AsArray or a keyless Add, a
// JSONClass for a keyed Add), adds it to its parent (under its key, or appended when it has none)
// and forwards to it from then on.
namespace SimpleJSON
{
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Parent;
        private string m_Key;
        private JSONNode m_Node;

        // A null parent gives a detached placeholder: the nodes created through it are attached
        // nowhere.
        public JSONLazyCreator(JSONNode aParent)
        {
            m_Parent = aParent;
        }
        public JSONLazyCreator(JSONNode aParent, string aKey)
        {
            m_Parent = aParent;
            m_Key = aKey;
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

        public override JSONNode this[string aKey]
        {
            get { return m_Node is null ? new JSONLazyCreator(this, aKey) : m_Node[aKey]; }
        }
        public override string Value
        {
            get { return m_Node is null ? "" : m_Node.Value; }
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
        // Asking a placeholder for an array creates an empty one in the parent, so a missing
        // array reads as empty and can be added to.
        public override JSONArray AsArray
        {
            get { return m_Node is null ? (JSONArray)Create(new JSONArray()) : m_Node.AsArray; }
        }
    }
}
