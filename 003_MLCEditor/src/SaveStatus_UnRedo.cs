/*
 * Keeps undo and redo history for lists of saved line states and tells the caller whether a
 * restored state differs from the last recorded snapshot. Push stores a deep copy of the state
 * before an edit and clears redo, while RecordCurrentDiffList stores the state after an operation
 * in listBtDiff. Undo and Redo pop their own stack and save a copy of the current list on the
 * other stack. They then compare the popped list with listBtDiff entry by entry and return true at
 * the first difference. The popped list itself is not returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MLCEditor {
    /// <summary>
    /// Serializable so that whole lists of entries can be copied by DeepClone.
    /// </summary>
    [Serializable]
    class SaveStatusCompare 
    {
        public byte[] btArray;
        public string strLabel;
        public TblDataStruct tblDS;
        public SaveStatusCompare(int iArrayLen)
        {
            btArray=new byte[iArrayLen];
            strLabel = string.Empty;
            tblDS = new TblDataStruct();
        }
    }
    class SaveStatus_UnRedo  
    {
        Stack<List<SaveStatusCompare>> UndoStatus;//history
        Stack<List<SaveStatusCompare>> RedoStatus;

        List<SaveStatusCompare> listBtDiff;//Save and load the snapshot after the operation

        public SaveStatus_UnRedo()
        {
            UndoStatus = new Stack<List<SaveStatusCompare>>();
            RedoStatus = new Stack<List<SaveStatusCompare>>();
            listBtDiff = new List<SaveStatusCompare>();
        }
        /// <summary>
        /// Undo
        /// </summary>
        /// <param name="listCurrent">CurrentData</param>
        /// <returns>isChanged</returns>
        public bool Undo(List<SaveStatusCompare> listCurrent)
        {
            // Pop comes before the push, so an empty undo stack throws InvalidOperationException
            // without changing the redo stack.
            List<SaveStatusCompare> List = UndoStatus.Pop();
            RedoStatus.Push(listCurrent.DeepClone());
            // A different entry count counts as a change without any comparison of contents.
            if (listBtDiff.Count != List.Count) return true;
            for (int x = 0; x < List.Count; x++)
            {
                byte[] A = List[x].btArray;
                byte[] B = listBtDiff[x].btArray;
                if (!A.SequenceEqual(B))
                {
                    return true;
                }
                if (listBtDiff[x].strLabel != List[x].strLabel)
                {
                    return true;
                }
                // DVrtFg selects which table is compared: ftable when set, table otherwise. When
                // the popped entry's selected table is null, no table is compared and only the
                // bytes and the label decide for that entry.
                if (List[x].tblDS.DVrtFg)
                {
                    if (List[x].tblDS.ftable != null)
                    {
                        if (listBtDiff[x].tblDS.ftable == null || !List[x].tblDS.ftable.SequenceEqual(listBtDiff[x].tblDS.ftable))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (List[x].tblDS.table != null)
                    {
                        if (listBtDiff[x].tblDS.table == null || !List[x].tblDS.table.SequenceEqual(listBtDiff[x].tblDS.table))
                        {
                            return true;
                        }
                    }
                }
                
            }
            // Reached only when the counts, bytes, labels and selected tables all match.
            return false;

        }
        /// <summary>
        /// Redo
        /// </summary>
        /// <param name="listCurrent">CurrentData</param>
        /// <returns>isChanged</returns>
        public bool Redo(List<SaveStatusCompare> listCurrent)
        {
            List<SaveStatusCompare> list = RedoStatus.Pop();
            UndoStatus.Push(listCurrent.DeepClone());
            // Same comparison as Undo, made against the popped redo entry.
            if (listBtDiff.Count != list.Count) return true;
            for (int x = 0; x < list.Count; x++)
            {
                byte[] A = list[x].btArray;
                byte[] B = listBtDiff[x].btArray;
                if (!A.SequenceEqual(B))
                {
                    return true;
                }
                if (listBtDiff[x].strLabel != list[x].strLabel)
                {
                    return true;
                }
                if (list[x].tblDS.DVrtFg)
                {
                    if (list[x].tblDS.ftable != null)
                    {
                        if (listBtDiff[x].tblDS.ftable == null || !list[x].tblDS.ftable.SequenceEqual(listBtDiff[x].tblDS.ftable))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (list[x].tblDS.table != null)
                    {
                        if (listBtDiff[x].tblDS.table == null || !list[x].tblDS.table.SequenceEqual(listBtDiff[x].tblDS.table))
                        {
                            return true;
                        }
                    }
                }
                
            }
            return false;
        }
        /// <summary>
        /// PushUndoData Save in listBtDiff
        /// </summary>
        /// <param name="list">CurrentData</param>
        public void Push(List<SaveStatusCompare> list)
        {
            UndoStatus.Push(list.DeepClone());
            // A new edit discards the states that could have been redone.
            RedoStatus.Clear();
        }
        /// <summary>
        /// Save snapshot after operation.
        /// </summary>
        /// <param name="list">CurrentData</param>
        public void RecordCurrentDiffList(List<SaveStatusCompare> list)
        {
            // Stored as a copy, so later changes to the caller's list do not move the reference
            // point used by Undo and Redo.
            listBtDiff = list.DeepClone<List<SaveStatusCompare>>();
        }
    }
}
