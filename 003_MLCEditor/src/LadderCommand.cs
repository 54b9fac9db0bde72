/*
 * Restores a ladder editor to a saved snapshot held in a Ladder_UndoRedo_Command_Data, for use as
 * an undo or redo step through ICommand. Every method resets the live Ladder, copies the
 * snapshot's ladder memory, label arrays and cursor positions into it, restores scroll positions
 * when they fit the current range, and then rebuilds the shared MainData.TblDataList and the
 * ladder's edit range list. Execute and UnExecute run the same steps, so which state comes back
 * depends only on the snapshot the command was built with.
 */
using System;
using System.Windows.Forms;
namespace MLCEditor
{
	[Serializable()]
	public class LadderCommand : ICommand
	{
		/// <summary>
		/// The live ladder that every method overwrites; the constructor stores the reference and
		/// copies nothing.
		/// </summary>
		private Ladder LDB;
		/// <summary>
		/// The snapshot read by every method; its arrays and lists are read but never changed here.
		/// </summary>
		private Ladder_UndoRedo_Command_Data UnRedoData;

		/// <summary>
		/// Both arguments are kept by reference, so later changes to either object show up when the
		/// command runs.
		/// </summary>
		public LadderCommand(Ladder lad, Ladder_UndoRedo_Command_Data LadderUndoRedo)
		{
			//Recever
			LDB = lad;
			UnRedoData = LadderUndoRedo;
		}

		/// <summary>
		/// Uses LadderForm.Control for scrolling; the overload below takes the scroll bars from the
		/// caller instead.
		/// </summary>
		public void Execute()
		{
			// Init and the two Clear calls come first so nothing from the current state survives
			// into the restored one.
			LDB.LdData.Init();
			//Reset the Range
			LDB.LadderEdit.EditRangeList.Clear();
			MainData.TblDataList.Clear();
			//Copy Ladder Data to LDB CLass Data
			LDB.LdData.LdMemLen = UnRedoData.LdData.LdMemLen;
			// Array.Copy takes the snapshot's length and throws if the live array is shorter. With
			// a 100-element snapshot and a longer live array, only the first 100 elements are
			// overwritten and the rest keep what Init left.
			Array.Copy(UnRedoData.LdData.LdMem, LDB.LdData.LdMem, UnRedoData.LdData.LdMem.Length);

			// The two label arrays follow the same rule: the snapshot's length decides how much is
			// copied.
			Array.Copy(UnRedoData.LdData.Ladder_LABEL_I, LDB.LdData.Ladder_LABEL_I, UnRedoData.LdData.Ladder_LABEL_I.Length);
			Array.Copy(UnRedoData.LdData.Ladder_LABEL_P, LDB.LdData.Ladder_LABEL_P, UnRedoData.LdData.Ladder_LABEL_P.Length);

			// Memory and cursor coordinates are copied as plain values.
			LDB.mem_x = UnRedoData.mem_x;
			LDB.mem_y = UnRedoData.mem_y;
			LDB.cu_x = UnRedoData.cu_x;
			LDB.cu_y = UnRedoData.cu_y;

			// ScrollProperties.Value throws ArgumentOutOfRangeException outside Minimum..Maximum;
			// a saved value outside that range is skipped and the scroll bar stays where it is.
			if (UnRedoData.VerticalScroll_Value <= LadderForm.Control.VerticalScroll.Maximum &&
				UnRedoData.VerticalScroll_Value >= LadderForm.Control.VerticalScroll.Minimum)
			{
				LadderForm.Control.VerticalScroll.Value = UnRedoData.VerticalScroll_Value;
			}
			if (UnRedoData.HorizontalScroll_Value <= LadderForm.Control.HorizontalScroll.Maximum &&
				UnRedoData.HorizontalScroll_Value >= LadderForm.Control.HorizontalScroll.Minimum)
			{
				LadderForm.Control.HorizontalScroll.Value = UnRedoData.HorizontalScroll_Value;
			}

			// Each table entry is added as a new TblDataStruct filled by CopyTblData, not as the
			// snapshot's own object.
			foreach (TblDataStruct tbl in UnRedoData.TblDataList)
			{
				TblDataStruct tbl1 = new TblDataStruct();
				tbl1.CopyTblData(tbl);
				MainData.TblDataList.Add(tbl1);				
			}

			// Edit ranges are added as the same items the snapshot list holds; no new objects are
			// made.
			foreach (TLadRange range in UnRedoData.EditRangeList)
				LDB.LadderEdit.EditRangeList.Add(range);

		}
		/// <summary>
		/// Same restore as Execute(), but it checks against and sets the caller's scroll
		/// properties. With a Maximum of 500, a saved value of 620 is skipped.
		/// </summary>
		public void Execute(VScrollProperties VScroll, HScrollProperties HScroll)
		{
			LDB.LdData.Init();
			//Reset the Range
			LDB.LadderEdit.EditRangeList.Clear();
			MainData.TblDataList.Clear();
			//Copy Ladder Data to LDB CLass Data
			LDB.LdData.LdMemLen = UnRedoData.LdData.LdMemLen;
			Array.Copy(UnRedoData.LdData.LdMem, LDB.LdData.LdMem, UnRedoData.LdData.LdMem.Length);

			Array.Copy(UnRedoData.LdData.Ladder_LABEL_I, LDB.LdData.Ladder_LABEL_I, UnRedoData.LdData.Ladder_LABEL_I.Length);
			Array.Copy(UnRedoData.LdData.Ladder_LABEL_P, LDB.LdData.Ladder_LABEL_P, UnRedoData.LdData.Ladder_LABEL_P.Length);

			LDB.mem_x = UnRedoData.mem_x;
			LDB.mem_y = UnRedoData.mem_y;
			LDB.cu_x = UnRedoData.cu_x;
			LDB.cu_y = UnRedoData.cu_y;

			// A saved value outside the caller's Minimum..Maximum is skipped, as in the overload
			// above.
			if (UnRedoData.VerticalScroll_Value <= VScroll.Maximum &&
				UnRedoData.VerticalScroll_Value >= VScroll.Minimum)
			{
				VScroll.Value = UnRedoData.VerticalScroll_Value;
				VScroll.Value = UnRedoData.VerticalScroll_Value;
			}
			if (UnRedoData.HorizontalScroll_Value <= HScroll.Maximum &&
				UnRedoData.HorizontalScroll_Value >= HScroll.Minimum)
			{
				HScroll.Value = UnRedoData.HorizontalScroll_Value;
				HScroll.Value = UnRedoData.HorizontalScroll_Value;
			}

			foreach (TblDataStruct tbl in UnRedoData.TblDataList)
			{
				TblDataStruct tbl1 = new TblDataStruct();
				tbl1.CopyTblData(tbl);
				MainData.TblDataList.Add(tbl1);
			}

			foreach (TLadRange range in UnRedoData.EditRangeList)
				LDB.LadderEdit.EditRangeList.Add(range);

		}

		/// <summary>
		/// Performs exactly the same steps as Execute(), so the undo state is whatever snapshot
		/// this command carries.
		/// </summary>
		public void UnExecute()
		{
			LDB.LdData.Init();
			//Reset the Range
			LDB.LadderEdit.EditRangeList.Clear();
			MainData.TblDataList.Clear();
			//Copy Ladder Data to LDB CLass Data
			LDB.LdData.LdMemLen = UnRedoData.LdData.LdMemLen;
			Array.Copy(UnRedoData.LdData.LdMem, LDB.LdData.LdMem, UnRedoData.LdData.LdMem.Length);

			Array.Copy(UnRedoData.LdData.Ladder_LABEL_I, LDB.LdData.Ladder_LABEL_I, UnRedoData.LdData.Ladder_LABEL_I.Length);
			Array.Copy(UnRedoData.LdData.Ladder_LABEL_P, LDB.LdData.Ladder_LABEL_P, UnRedoData.LdData.Ladder_LABEL_P.Length);

			LDB.mem_x = UnRedoData.mem_x;
			LDB.mem_y = UnRedoData.mem_y;
			LDB.cu_x = UnRedoData.cu_x;
			LDB.cu_y = UnRedoData.cu_y;

			if (UnRedoData.VerticalScroll_Value <= LadderForm.Control.VerticalScroll.Maximum &&
				UnRedoData.VerticalScroll_Value >= LadderForm.Control.VerticalScroll.Minimum)
			{
				LadderForm.Control.VerticalScroll.Value = UnRedoData.VerticalScroll_Value;
			}
			if (UnRedoData.HorizontalScroll_Value <= LadderForm.Control.HorizontalScroll.Maximum &&
				UnRedoData.HorizontalScroll_Value >= LadderForm.Control.HorizontalScroll.Minimum)
			{
				LadderForm.Control.HorizontalScroll.Value = UnRedoData.HorizontalScroll_Value;
			}

			foreach (TblDataStruct tbl in UnRedoData.TblDataList)
			{
				TblDataStruct tbl1 = new TblDataStruct();
				tbl1.CopyTblData(tbl);
				MainData.TblDataList.Add(tbl1);
			}

			foreach (TLadRange range in UnRedoData.EditRangeList)
				LDB.LadderEdit.EditRangeList.Add(range);

		}
		/// <summary>
		/// Matches the scrolling overload of Execute, applying the saved scroll values to the
		/// scroll properties the caller passes in.
		/// </summary>
		public void UnExecute(ref VScrollProperties VScroll, ref HScrollProperties HScroll)
		{
			LDB.LdData.Init();
			//Reset the Range
			LDB.LadderEdit.EditRangeList.Clear();
			MainData.TblDataList.Clear();
			//Copy Ladder Data to LDB CLass Data
			LDB.LdData.LdMemLen = UnRedoData.LdData.LdMemLen;
			Array.Copy(UnRedoData.LdData.LdMem, LDB.LdData.LdMem, UnRedoData.LdData.LdMem.Length);

			Array.Copy(UnRedoData.LdData.Ladder_LABEL_I, LDB.LdData.Ladder_LABEL_I, UnRedoData.LdData.Ladder_LABEL_I.Length);
			Array.Copy(UnRedoData.LdData.Ladder_LABEL_P, LDB.LdData.Ladder_LABEL_P, UnRedoData.LdData.Ladder_LABEL_P.Length);

			LDB.mem_x = UnRedoData.mem_x;
			LDB.mem_y = UnRedoData.mem_y;
			LDB.cu_x = UnRedoData.cu_x;
			LDB.cu_y = UnRedoData.cu_y;

			if (UnRedoData.VerticalScroll_Value <= VScroll.Maximum &&
				UnRedoData.VerticalScroll_Value >= VScroll.Minimum)
			{
				VScroll.Value = UnRedoData.VerticalScroll_Value;
				VScroll.Value = UnRedoData.VerticalScroll_Value;
			}
			if (UnRedoData.HorizontalScroll_Value <= HScroll.Maximum &&
				UnRedoData.HorizontalScroll_Value >= HScroll.Minimum)
			{
				HScroll.Value = UnRedoData.HorizontalScroll_Value;
				HScroll.Value = UnRedoData.HorizontalScroll_Value;
			}

			// As in the other methods, MainData.TblDataList now holds only the copies of the
			// snapshot's entries, because it was cleared at the start.
			foreach (TblDataStruct tbl in UnRedoData.TblDataList)
			{
				TblDataStruct tbl1 = new TblDataStruct();
				tbl1.CopyTblData(tbl);
				MainData.TblDataList.Add(tbl1);
			}

			// The edit range list ends up holding only the snapshot's ranges, because it was
			// cleared at the start.
			foreach (TLadRange range in UnRedoData.EditRangeList)
				LDB.LadderEdit.EditRangeList.Add(range);

		}
	}
}
