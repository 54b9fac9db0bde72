using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Everything one ladder undo step restores: a deep copy of the ladder memory, labels,
    /// tables and edit ranges, with the cursor and scroll position at the time.
    /// </summary>
    [Serializable]
    public class Ladder_UndoRedo_Command_Data
    {
        public LadderDataStruct LdData;
        public int mem_x;
        public int mem_y;
        public int cu_x;
        public int cu_y;
        public int VerticalScroll_Value;
        public int HorizontalScroll_Value;
        public TBLStructCollection TblDataList;
        public List<TLadRange> EditRangeList;
    }

    /// <summary>
    /// Undo and redo history of the ladder. Each entry is a LadderCommand holding a snapshot; a
    /// new snapshot discards the redo history.
    /// </summary>
    public class Ladder_UndoRedo
    {
        private Ladder LDB;
        private Stack<ICommand> UndoCommands = new Stack<ICommand>();
        private Stack<ICommand> RedoCommands = new Stack<ICommand>();

        public Ladder_UndoRedo(Ladder ld)
        {
            LDB = ld;
        }

        /// <summary>
        /// The scroll position is read from the open ladder window, or 0 when there is none.
        /// </summary>
        public void InsertInUndoRedoForLadder()
        {
            int vScroll = 0, hScroll = 0;
            if (LadderForm.Control != null && !LadderForm.Control.IsDisposed)
            {
                vScroll = LadderForm.Control.VerticalScroll.Value;
                hScroll = LadderForm.Control.HorizontalScroll.Value;
            }
            InsertInUndoRedoForLadder(vScroll, hScroll);
        }

        public void InsertInUndoRedoForLadder(int iVerticalScrollValue, int iHorizontalScrollValue)
        {
            UndoCommands.Push(CreateCommand(iVerticalScrollValue, iHorizontalScrollValue));
            RedoCommands.Clear();
        }

        public void Undo()
        {
            if (!AbleToUndo()) return;
            RedoCommands.Push(CreateCommand(CurrentVScroll(), CurrentHScroll()));
            UndoCommands.Pop().UnExecute();
        }

        public void Undo(VScrollProperties VScroll, HScrollProperties HScroll)
        {
            if (!AbleToUndo()) return;
            RedoCommands.Push(CreateCommand(VScroll.Value, HScroll.Value));
            UndoCommands.Pop().UnExecute(ref VScroll, ref HScroll);
        }

        public void Redo()
        {
            if (!AbleToRedo()) return;
            UndoCommands.Push(CreateCommand(CurrentVScroll(), CurrentHScroll()));
            RedoCommands.Pop().Execute();
        }

        public void Redo(VScrollProperties VScroll, HScrollProperties HScroll)
        {
            if (!AbleToRedo()) return;
            UndoCommands.Push(CreateCommand(VScroll.Value, HScroll.Value));
            RedoCommands.Pop().Execute(VScroll, HScroll);
        }

        public bool AbleToUndo()
        {
            return UndoCommands.Count > 0;
        }

        public bool AbleToRedo()
        {
            return RedoCommands.Count > 0;
        }

        private int CurrentVScroll()
        {
            if (LadderForm.Control != null && !LadderForm.Control.IsDisposed)
                return LadderForm.Control.VerticalScroll.Value;
            return 0;
        }

        private int CurrentHScroll()
        {
            if (LadderForm.Control != null && !LadderForm.Control.IsDisposed)
                return LadderForm.Control.HorizontalScroll.Value;
            return 0;
        }

        private ICommand CreateCommand(int vScroll, int hScroll)
        {
            Ladder_UndoRedo_Command_Data data = new Ladder_UndoRedo_Command_Data();
            data.LdData = LDB.LdData.DeepClone();
            data.mem_x = LDB.mem_x;
            data.mem_y = LDB.mem_y;
            data.cu_x = LDB.cu_x;
            data.cu_y = LDB.cu_y;
            data.VerticalScroll_Value = vScroll;
            data.HorizontalScroll_Value = hScroll;
            data.TblDataList = MainData.TblDataList.DeepClone();
            data.EditRangeList = LDB.LadderEdit == null ? new List<TLadRange>() : LDB.LadderEdit.EditRangeList.DeepClone();
            return new LadderCommand(LDB, data);
        }
    }

    /// <summary>
    /// Undo and redo history of the row comments, kept as copies of the row-comment data set.
    /// </summary>
    public class RowComment_UnRedo
    {
        private Stack<System.Data.DataSet> UndoRowComment = new Stack<System.Data.DataSet>();
        private Stack<System.Data.DataSet> RedoRowComment = new Stack<System.Data.DataSet>();

        /// <summary>
        /// A new edit discards the redo history.
        /// </summary>
        public void Push(System.Data.DataSet dsRowCmt)
        {
            UndoRowComment.Push(dsRowCmt.Copy());
            RedoRowComment.Clear();
        }

        /// <summary>
        /// Returns the data set to use now; with nothing to undo it is the current one.
        /// </summary>
        public System.Data.DataSet Undo(System.Data.DataSet dsRowCmt)
        {
            if (UndoRowComment.Count == 0) return dsRowCmt;
            RedoRowComment.Push(dsRowCmt.Copy());
            return UndoRowComment.Pop();
        }

        public System.Data.DataSet Redo(System.Data.DataSet dsRowCmt)
        {
            if (RedoRowComment.Count == 0) return dsRowCmt;
            UndoRowComment.Push(dsRowCmt.Copy());
            return RedoRowComment.Pop();
        }
    }
}
