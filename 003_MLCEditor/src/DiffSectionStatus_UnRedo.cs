/*
 * Keeps undo and redo history of diff-section lists as two stacks of deep copies, so later edits
 * to the live sections cannot alter saved states. Push records a state before an edit and empties
 * redo. Undo and Redo each save a copy of the current list on the opposite stack and return the
 * top of their own stack.
 */
using System.Collections.Generic;

namespace MLCEditor
{
    class DiffSectionStatus_UnRedo
    {
        /// <summary>
        /// Each entry is a whole list cloned section by section, and the top of the stack is the
        /// most recent state.
        /// </summary>
        Stack<List<DiffSection>> UndoDiffSection;//history
        Stack<List<DiffSection>> RedoDiffSection;
        public DiffSectionStatus_UnRedo()
        {
            UndoDiffSection = new Stack<List<DiffSection>>();
            RedoDiffSection = new Stack<List<DiffSection>>();
        }
        /// <summary>
        /// Redo
        /// </summary>
        /// <param name="listDiffSec">CurrentData</param>
        /// <returns>restored sections</returns>
        public List<DiffSection> Redo(List<DiffSection> listDiffSec)
        {

            List<DiffSection> listCopy =  new List<DiffSection>();
            for (int x = 0; x < listDiffSec.Count; x++)
            {
                listCopy.Add(listDiffSec[x].DeepClone());
            }

            UndoDiffSection.Push(listCopy);
            // Pop throws InvalidOperationException on an empty stack, so callers must check that
            // redo history exists.
            return RedoDiffSection.Pop();
        }
        /// <summary>
        /// Undo
        /// </summary>
        /// <param name="listDiffSec">CurrentData</param>
        /// <returns>restored sections</returns>
        public List<DiffSection> Undo(List<DiffSection> listDiffSec)
        {
            List<DiffSection> listCopy = new List<DiffSection>();
            for (int x = 0; x < listDiffSec.Count; x++)
            {
                listCopy.Add(listDiffSec[x].DeepClone<DiffSection>());
            }
            RedoDiffSection.Push(listCopy);
            return UndoDiffSection.Pop();

        }
        /// <summary>
        /// PushUndoData
        /// </summary>
        /// <param name="listDiffSec">CurrentData</param>
        public void Push(List<DiffSection> listDiffSec)
        {
            List<DiffSection> listCopy = new List<DiffSection>();
            for (int x = 0; x < listDiffSec.Count; x++)
            {
                listCopy.Add(listDiffSec[x].DeepClone<DiffSection>());
            }
            UndoDiffSection.Push(listCopy);
            // A new edit starts a new branch of history, so states that could have been redone are
            // dropped.
            RedoDiffSection.Clear();
        }

    }
}
