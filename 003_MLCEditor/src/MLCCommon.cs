/*
 * Declares a search-info pair of a name and a type byte, plus an empty message class.
 */
namespace MLCEditor
{
    public struct strLadSrchInfo
    {
        public string SrchName;
        public byte SrchType;

        public strLadSrchInfo(string name, byte type)
        {
            SrchName = name;
            SrchType = type;
        }
    }

    class MessageCollection
    {
    }
}
