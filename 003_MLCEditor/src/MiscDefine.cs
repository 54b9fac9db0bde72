/*
 * Holds two data carriers: a serializable buffer for copied ladder data with its begin and end
 * points, and token details that start from sentinel defaults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MLCEditor
{
    [Serializable]
    public class LadderCopyObject
    {
        public byte[] copyData;
        public TBLStructCollection listTblData;
        public Point ptCopyBeg;
        public Point ptCopyEnd;

        /// <summary>
        /// Allocates len zero-filled bytes and an empty table collection; a negative len throws.
        /// </summary>
        public LadderCopyObject(Point ptBeg, Point ptEnd, int len)
        {
            copyData = new byte[len];
            listTblData = new TBLStructCollection();
            ptCopyBeg = new Point(ptBeg.X, ptBeg.Y);
            ptCopyEnd = new Point(ptEnd.X, ptEnd.Y);
        }
    }

    public class TokenInformation
    {
        public byte DevType;
        public byte[] DevNum;
        public int KnNum;
        public int VZNum;

        /// <summary>
        /// KnNum and VZNum start at -1, while DevNum stays null until assigned.
        /// </summary>
        public TokenInformation()
        {
            DevType = 0;
            KnNum = -1;
            VZNum = -1;
        }
    }

}
