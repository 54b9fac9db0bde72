/*
 * Pairs an integer offset with a comment byte buffer that starts as 50 zero bytes; the setter may
 * replace it with any array.
 */
namespace MLCEditor
{
    public class SegmentCommentReocrd
    {
        private int _offset;
        private byte[] _comment;

        public SegmentCommentReocrd()
        {
            _comment = new byte[50];
        }

        public int offset
        {
            get { return _offset; }
            set {_offset = value;}
        }

        public byte[] comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
    }
}
