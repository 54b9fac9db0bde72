/*
 * Records a position as row, column and offset, plus a command code string; SetData overwrites all
 * four fields in one call.
 */
namespace MLCEditor
{
    public struct IL_Position
    {
        public int Row;               //数据地址
        public int Col;               //数据地址
        public int Offset;            //数据偏移
        public string inst_code;        //当前的令代码

        public void SetData(int row, int col, int offset, string cmd)
        {
            Row = row;
            Col = col;
            Offset = offset;
            inst_code = cmd;
        }
    }
}
