/*
 * Holds a line record: 16-bit head and tail values, a grid position, a vertical-link index and a
 * downward-vertical flag. The constructor sets every numeric field to -1 and the flag to false.
 */
using System;

namespace MLCEditor
{
    #region 梯形图阅读
    public class infoReline
    {
        public Int16 Tail;
        public Int16 Head;

        public int x;                         //网络：行   备注：line* center_x + center_y
        public int y;                         //网络：列   备注：line* center_x + center_y

        public bool isDownVerticalLine;
        public int VerticalLink;               //垂直线的下一条对应的线

        public infoReline()
        {
            Head = -1;
            Tail = -1;
            x = y = -1;
            VerticalLink = -1;
            isDownVerticalLine = false;
        }

    }
    #endregion
}
