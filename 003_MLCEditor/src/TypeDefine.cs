using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Device kinds. The order follows DeviceCollection.DeviceType, whose index is cast to this
    /// type when DeviceRange.txt is read.
    /// </summary>
    public enum TDevType
    {
        X = 0, Y, M, A, T, C, D, P, I, N, V, Z
    }

    /// <summary>
    /// One operand of a decoded instruction. A struct, so ElementState can fill its array in place.
    /// KnNum and VZNum hold 0xff when unset.
    /// </summary>
    public struct TokenState
    {
        public byte DevType;
        public byte D_Hex;
        public byte[] DevNum;
        public byte KnNum;
        public byte VZNum;
    }

    /// <summary>
    /// Number format of monitored register values.
    /// </summary>
    public enum eMonitFormat
    {
        DEC_FORMAT = 0,
        DEC_NONSGLFORMAT,
        HEX_FORMAT,
        FLOAT_FORMAT
    }

    /// <summary>
    /// End of a continuation line pair: the leaving marker (Head) or the arriving one (Tail).
    /// </summary>
    public enum eRelineLink
    {
        Head,
        Tail
    }

    /// <summary>
    /// What the command edit dialog asks for.
    /// </summary>
    public enum InputCmdType
    {
        LadderCmd,
        LadderSegCmt,
        LadderGoToLine
    }

    /// <summary>
    /// Direction of a program transfer with the controller.
    /// </summary>
    public enum TransferType
    {
        PCtoCNC,
        CNCtoPC
    }

    /// <summary>
    /// A span of ladder lines. A class, because the edit-range code changes the list entries in place.
    /// </summary>
    [Serializable]
    public class TLadRange
    {
        public int StartLine;
        public int EndLine;
    }

    /// <summary>
    /// One address group of a device kind, as read from DeviceRange.txt.
    /// </summary>
    [Serializable]
    public class TDevRangeGroup
    {
        public string Name;
        public int StartNum;
        public int EndNum;
    }

    /// <summary>
    /// One instruction line produced from a ladder network by the compiler's CodeTree.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct pILInf
    {
        public int row;
        public int col;
        public string inst_code;
        public int inst_length;
    }

    /// <summary>
    /// Node of the chain CodeTree returns: the record and the next node.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTRetStruct
    {
        public IntPtr node;
        public IntPtr next;
    }

    /// <summary>
    /// Cell of the alignment matrix used to compare two ladders.
    /// </summary>
    public class Cell
    {
        public enum PrevcellType { Left, Above, Diagonal }

        public int CellRow;
        public int CellColumn;
        public int CellScore;
        public Cell CellPointer;
        public PrevcellType Type;

        public Cell()
        {
        }

        public Cell(int row, int col, int score)
        {
            CellRow = row;
            CellColumn = col;
            CellScore = score;
        }

        public Cell(int row, int col, int score, Cell prev, PrevcellType type)
            : this(row, col, score)
        {
            CellPointer = prev;
            Type = type;
        }
    }

    /// <summary>
    /// A device used by an exported subroutine, with its comment and symbol.
    /// </summary>
    public class Relay
    {
        public string Name;
        public string Comment;
        public string Symbol;
    }

    /// <summary>
    /// A label inside an exported subroutine and the ladder line it stands on.
    /// </summary>
    public class LabelInfo
    {
        public string Name;
        public int Line;
        public string Comment;
    }

    /// <summary>
    /// The subroutines (or interrupts) found in the ladder after FEND: label, comment, lines and a
    /// copy of their ladder memory. -1 marks a FEND or END line that does not exist.
    /// </summary>
    public class SubLadManager
    {
        public List<string> listSubLadLabelName = new List<string>();
        public List<string> listSubLadLabelComment = new List<string>();
        public List<int> listSubLadStartLine = new List<int>();
        public List<int> listSubLadEndLine = new List<int>();
        public List<byte[]> listSubroutineLdmem = new List<byte[]>();
        public int iSubroutineNum = 0;
        public int iMainLadEndLine = -1;
        public int iProjLadEndLine = -1;

        public void Clear()
        {
            listSubLadLabelName.Clear();
            listSubLadLabelComment.Clear();
            listSubLadStartLine.Clear();
            listSubLadEndLine.Clear();
            listSubroutineLdmem.Clear();
            iSubroutineNum = 0;
            iMainLadEndLine = -1;
            iProjLadEndLine = -1;
        }
    }

    /// <summary>
    /// An undoable step. Execute and UnExecute each restore the step's saved state.
    /// </summary>
    public interface ICommand
    {
        void Execute();
        void UnExecute();
        void Execute(VScrollProperties VScroll, HScrollProperties HScroll);
        void UnExecute(ref VScrollProperties VScroll, ref HScrollProperties HScroll);
    }
}
