/*
 * Aligns two sequences of fixed-size byte lines with a global dynamic-programming alignment, so
 * that matching lines face each other and unmatched lines face inserted gap lines.
 * Intialization_Step fills a score matrix with a row for each element of the second sequence and a
 * column for each element of the first. It seeds row 0 and column 0 with cumulative gap scores,
 * then fills every other cell through Get_Max. Traceback_Step walks the chosen predecessor links
 * back from the bottom-right cell, emitting aligned pairs and one gap flag per step. The section
 * classes only hold line ranges and flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MLCEditor
{
    class LdCompLineCont//some code,is the smallest unit to participate in the comparison
    {
        /// <summary>
        /// the content of this line
        /// </summary>
        public byte[] btContent;
        /// <summary>
        /// Set only on placeholder lines that Traceback_Step creates opposite an unmatched line.
        /// </summary>
        bool bIsGap;
        public LdCompLineCont()
        {
            bIsGap = false;
            // Lines are compared as whole 50-byte arrays, so two lines match only when every byte,
            // zero padding included, is equal.
            btContent = new byte[50];
            Array.Clear(btContent, 0, btContent.Length);
        }
        /// <summary>
        /// does this line need to be splited,accrotion to the contrast result
        /// </summary>
        public bool IsGap
        {
            get { return bIsGap; }
            set { bIsGap = value; }
        }

    }
    class VRTDiffSection
    {
        int iStartLine;//start line
        int iLineNum;//the number of sections
        public VRTDiffSection()
        {
            iStartLine = 0;
            iLineNum = 0;
        }
        /// <summary>
        /// start line
        /// </summary>
        public int Start
        {
            get { return iStartLine; }
            set { iStartLine = value; }
        }
        /// <summary>
        /// the number of sections
        /// </summary>
        public int RowNum
        {
            get { return iLineNum; }
            set { iLineNum = value; }
        }
    }
    /// <summary>
    /// An section of different
    /// </summary>
    [Serializable]
    public class DiffSection
    {
        /// <summary>
        /// The class is marked serializable so that DeepClone can copy its fields into undo and
        /// redo history.
        /// </summary>
        int iStartLine;
        int iLineNum;
        bool bOnlyVRTTableDiff;//only diff on vrt table
        bool bChanged;
        int iChangedStatus;//the section of difference between the row position, missing position + 1

        public DiffSection()
        {
            iStartLine = 0;
            iLineNum = 0;
            isOnlyVRTTableDiff = false;
            isChanged = false;
            iChangedStatus = 0;
        }
        /// <summary>
        /// start line
        /// </summary>
        public int StartLine
        {
            get { return iStartLine; }
            set { iStartLine = value; }
        }
        /// <summary>
        /// are the number of lines
        /// </summary>
        public int LineNum
        {
            get { return iLineNum; }
            set { iLineNum = value; }
        }
        public bool isOnlyVRTTableDiff
        {
            get { return bOnlyVRTTableDiff; }
            set { bOnlyVRTTableDiff = value; }
        }
        public bool isChanged
        {
            get { return bChanged; }
            set { bChanged = value; }
        }

        public int SyncDir
        {
            get { return iChangedStatus; }
            set { iChangedStatus = value; }
        }
    }

    class DynamicProgramming
    {
        public static Cell[,] Intialization_Step(List<LdCompLineCont> Seq1, List<LdCompLineCont> Seq2, int Sim, int NonSimilar, int Gap)
        {
            int iRowNum = Seq1.Count;

            // Indexed [row, column], so cell [r, c] holds the best score for aligning Seq2 up to
            // element r with Seq1 up to element c.
            Cell[,] Matrix = new Cell[Seq2.Count, iRowNum];
            #region Initialize the Zero row
            for (int Columns = 0; Columns < Matrix.GetLength(1); Columns++)
            {
                if (Columns == 0)
                {
                    Matrix[0, Columns] = new Cell(0, Columns, Columns*Gap);
                }
                else
                {
                    // Each row-0 cell points left and scores Columns*Gap; with Gap = -2, cell
                    // [0,3] scores -6 and traces back through [0,2] and [0,1] to [0,0].
                    Matrix[0, Columns] = new Cell(0, Columns, Columns*Gap, Matrix[0, Columns - 1], Cell.PrevcellType.Left);
                }
            }
            #endregion
            #region Initialize the Zero Column
            for (int Rows = 0; Rows < Matrix.GetLength(0); Rows++)
            {
                if (Rows == 0)
                {
                    // Cell [0,0] is created again here with score 0 and no predecessor, and its
                    // null pointer is what stops Traceback_Step.
                    Matrix[Rows, 0] = new Cell(Rows, 0, Rows*Gap);
                }
                else
                {
                    Matrix[Rows, 0] = new Cell(Rows, 0, Rows*Gap, Matrix[Rows - 1, 0], Cell.PrevcellType.Above);
                }
            }
            #endregion
            #region Compute the Max Score Each Cell
            for (int Rows = 1; Rows < Matrix.GetLength(0); Rows++)
            {
                for (int Columns = 1; Columns < Matrix.GetLength(1); Columns++)
                {
                    // Arguments go column first, then row, matching Get_Max's i and j. Cells are
                    // filled row by row, so the left, above and diagonal neighbours already exist.
                    Matrix[Rows, Columns] = Get_Max(Columns, Rows, Seq1, Seq2, Matrix, Sim, NonSimilar, Gap);
                }
            }
            #endregion
            return Matrix;

        }
        public static Cell Get_Max(int i, int j, List<LdCompLineCont> Seq1, List<LdCompLineCont> Seq2, Cell[,] Matrix, int Similar, int NonSimilar, int GapPenality)
        {
            Cell MaxElement = new Cell();
            int MatchorOrMisMatch;
            int Gap = GapPenality;//gap penality
            byte[] AH = Seq1[i].btContent;
            byte[] BH = Seq2[j].btContent;

            if (AH.SequenceEqual(BH))
            {
                MatchorOrMisMatch = Similar;
            }
            else
            {
                MatchorOrMisMatch = NonSimilar;
            }
            int Diagonal = Matrix[j- 1, i - 1].CellScore + MatchorOrMisMatch;

            int Left = Matrix[j, i - 1].CellScore + Gap;

            int Above = Matrix[j - 1, i].CellScore + Gap;

            // Ties go to Diagonal, then Left, then Above, because the checks below test Diagonal
            // first. Example: with Similar 1, NonSimilar -1, Gap -2 and neighbour scores of 0
            // diagonal, -2 left and -2 above, equal lines give Diagonal 1, Left -4 and Above -4,
            // so the cell scores 1 and points diagonally.
            int Max1 = (Diagonal >= Left) ? Diagonal : Left;
            int Max2 = (Above >= Max1) ? Above : Max1;

            if (Max2 == Diagonal)
            {
                MaxElement = new Cell(j, i, Diagonal, Matrix[j - 1, i - 1], Cell.PrevcellType.Diagonal);
            }
            else if (Max2 == Left)
            {
                MaxElement = new Cell(j, i, Left, Matrix[j, i - 1], Cell.PrevcellType.Left);
            }
            else if (Max2 == Above)
            {
                MaxElement = new Cell(j, i, Above, Matrix[j - 1, i], Cell.PrevcellType.Above);
            }
            return MaxElement;
        }
        public static void Traceback_Step(Cell[,] Matrix, List<LdCompLineCont> Sq1, List<LdCompLineCont> Sq2, List<LdCompLineCont> Seq1, List<LdCompLineCont> Seq2, List<bool> list_bGapLine)
        {
            // Starts at the bottom-right cell, which scores the alignment of both full sequences.
            Cell cNode = Matrix[Sq2.Count - 1, Sq1.Count - 1];
            while (cNode.CellPointer != null)
            {
                // Diagonal pairs the two lines, Left keeps the Seq1 line against a new gap line,
                // and Above keeps the Seq2 line against a gap line.
                if (cNode.Type == Cell.PrevcellType.Diagonal)
                {
                    Seq1.Add(Sq1[cNode.CellColumn]);
                    Seq2.Add(Sq2[cNode.CellRow]);
                    // Seq1 and Seq2 are appended while walking backwards, so they end up last pair
                    // first. The flag list is inserted at index 0, so it reads first to last.
                    list_bGapLine.Insert(0, false);
                }
                if (cNode.Type == Cell.PrevcellType.Left)
                {
                    Seq1.Add(Sq1[cNode.CellColumn]);
                    LdCompLineCont ldLine = new LdCompLineCont();
                    ldLine.IsGap = true;
                    Seq2.Add(ldLine);

                    list_bGapLine.Insert(0, true);
                }
                if (cNode.Type == Cell.PrevcellType.Above)
                {
                    LdCompLineCont ldLine = new LdCompLineCont();
                    ldLine.IsGap = true;
                    Seq1.Add(ldLine);
                    Seq2.Add(Sq2[cNode.CellRow]);
                    list_bGapLine.Insert(0, true);
                }
                cNode = cNode.CellPointer;
            }
        }
    }
}
