// Stand-in for the rest of the SimpleJSON library: JSONData, a leaf holding a string, number,
// bool or null. Numbers and bools are kept as their JSON text.
namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string m_Data;

        public JSONData(string aData)
        {
            m_Data = aData;
        }
        internal static JSONData CreateNull()
        {
            return new JSONData(null);
        }

        // A JSON null reads as "".
        public override string Value
        {
            get { return m_Data ?? ""; }
        }
    }
}
