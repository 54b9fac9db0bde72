/*
 * Stores a block as two corner points plus a current position that tracks movement. The
 * constructor zeroes all six fields, and SetData replaces them together.
 */
namespace MLCEditor
{
    public class LadBlockRange
    {
        public int UR_x;
        public int UR_y;
        public int DL_x;
        public int DL_y;
        public int Cur_x;        //用以控制移动中的当前位置
        public int Cur_y;

        public LadBlockRange()
        {
            UR_x = Cur_x = DL_x = 0;
            UR_y = Cur_y = DL_y = 0;
        }
        public void SetData(int URx, int URy, int DLx, int DLy, int CurX, int CurY)
        {
            UR_x = URx;
            UR_y = URy;
            DL_x = DLx;
            DL_y = DLy;
            Cur_x = CurX;
            Cur_y = CurY;
        }
    }
}
