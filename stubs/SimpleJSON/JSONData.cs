// Stand-in for the rest of the SimpleJSON library: JSONData, a leaf holding a string, number,
// bool or null. Numbers and bools are kept as their JSON text and written back unquoted.
using System.IO;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string m_Data;
        // True for numbers, true/false and null, which are written without quotes.
        private bool m_Literal;

        public JSONData(string aData)
        {
            m_Data = aData;
            m_Literal = aData == null;
        }
        internal JSONData(string aData, bool aLiteral)
        {
            m_Data = aData;
            m_Literal = aLiteral || aData == null;
        }
        internal static JSONData CreateNull()
        {
            return new JSONData(null, true);
        }

        // A JSON null reads as ""; setting a value makes the node a string (null makes it null).
        public override string Value
        {
            get { return m_Data ?? ""; }
            set
            {
                m_Data = value;
                m_Literal = value == null;
            }
        }
        public override string ToString()
        {
            if (m_Data == null)
                return "null";
            return m_Literal ? m_Data : Quote(m_Data);
        }
        public override string ToString(string aPrefix)
        {
            return ToString();
        }
        public override void Serialize(BinaryWriter aWriter)
        {
            if (m_Data == null)
            {
                aWriter.Write((byte)JSONBinaryTag.Null);
                return;
            }
            aWriter.Write((byte)(m_Literal ? JSONBinaryTag.Literal : JSONBinaryTag.Value));
            aWriter.Write(m_Data);
        }
    }
}
