namespace MLCEditor
{
    /// <summary>
    /// Wiring-line node; both link references start null and every coordinate and neighbour index
    /// starts at -1, meaning unset.
    /// </summary>
    public class Linkline
    {
        public Linkline connectLine;   //水平线头，水平线位于偶链表
        public Linkline verticalLine;  //垂直线头，垂直线位于奇链表

        public int ox;                         //网络：行   备注：line* center_x + center_y
        public int oy;                         //网络：列   备注：line* center_x + center_y

        public int nx;                         //网络：行   备注：line* center_x + center_y
        public int ny;                         //网络：列   备注：line* center_x + center_y

        /// <summary>
        /// Neighbour indexes rather than references; -1 marks no previous or next line.
        /// </summary>
        public int Nextline;
        public int Preline;

        public int blocksize;
   
        public Linkline()
        {
            ox = oy = -1;
            nx = ny = -1;

            Preline = Nextline = -1;
            connectLine = verticalLine = null;

            blocksize = 0;
        }
    }
}
