/*
 * Builds one fixed ladder through the editor's own element writer and checks the Ladder model
 * directly, without a window: reading elements back, block selection, cursor keys and zoom. Build
 * sets the static MainData fields the writer depends on before it creates a new Ladder, so each
 * test starts from the same globals and layout. Each Fact only hands its body to Ui.OnUiThread, so
 * the Ladder is created and used on that thread. The zoom test changes the static SizeStyle and
 * then sets it back to 2, the value Build uses.
 */
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using MLCEditor;
using Xunit;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// The ladder rules the view rests on: reading back what the editor writes into ladder
    /// memory, the block selection, cursor moves over functions and the used-line count.
    /// </summary>
    public class LadderTests
    {
        /// <summary>
        /// Element kinds passed to input_process as its last argument. Each Put names the kind of
        /// text it writes.
        /// </summary>
        private const int LdOpen = 0, LdClose = 1, LdPulse = 2, AppSign = 4, OutSign = 5, CmpSign = 10, LabP = 11, LabI = 12;

        /// <summary>
        /// A ladder with, through the editor's own writer:
        /// 0: LD X0, AND X1, DMOV K100000 D10V1 (head at 25)
        /// 1: LDI M5, ORP M6
        /// 2: LD X3, AND>= D0 K-5, OUT Y0
        /// 3: P3, LD X4, MOV K2X10 D20
        /// 4: segment comment
        /// 5: label IR01 only
        /// </summary>
        private static Ladder Build()
        {
            // MainData is static and shared, so every Build sets it again: text encoding, message
            // resources, overwrite rather than insert mode, and zoom step 2.
            MainData.MLCEncoding = Encoding.Default;
            MainData.rmLang = new ResourceManager("MLCEditor.MessageResources.Message", typeof(Ladder).Assembly);
            MainData.InsertMode = false;
            MainData.SizeStyle = 2;
            Ladder ld = new Ladder();
            Put(ld, 0, 0, "LD X0", LdOpen);
            Put(ld, 0, 5, "AND X1", LdOpen);
            Put(ld, 0, 10, "DMOV K100000 D10V1", AppSign);
            Put(ld, 1, 0, "LDI M5", LdClose);
            Put(ld, 1, 5, "ORP M6", LdPulse);
            Put(ld, 2, 0, "LD X3", LdOpen);
            Put(ld, 2, 5, "AND>= D0 K-5", CmpSign);
            Put(ld, 2, 20, "OUT Y0", OutSign);
            Put(ld, 3, -5, "P3", LabP);
            Put(ld, 3, 0, "LD X4", LdOpen);
            Put(ld, 3, 5, "MOV K2X10 D20", AppSign);
            ld.mem_x = 4;
            // The segment comment is written at row 4 through the ref cursor fields, which the
            // call may move.
            ld.LadderEdit.input_SegmentComment(ref ld.mem_x, ref ld.mem_y, ref ld.cu_x, ref ld.cu_y, "Pump control");
            Put(ld, 5, -5, "IR01", LabI);
            return ld;
        }

        private static void Put(Ladder ld, int x, int y, string text, int type)
        {
            // Places the cursor at row x, column y and writes the text there. The ref fields let
            // the writer move the cursor the way a keyboard edit would.
            ld.mem_x = x;
            ld.mem_y = y;
            ld.LadderEdit.input_process(ref ld.mem_x, ref ld.mem_y, ref ld.cu_x, ref ld.cu_y, text, type);
        }

        [Fact]
        public void WrittenElementsReadBackAsTheirInstructions()
        {
            Ui.OnUiThread(WrittenElementsReadBackAsTheirInstructionsOn);
        }

        private static void WrittenElementsReadBackAsTheirInstructionsOn()
        {
            Ladder ld = Build();
            Assert.Equal("LD X0", ld.ConvertLadderTokentoInstruction(0, 0));
            Assert.Equal("AND X1", ld.ConvertLadderTokentoInstruction(0, 5));
            // A function reads back from any column it covers. DMOV written at 10 has its head at
            // 25 and still reads back at 40, while RelayName is empty at 35.
            Assert.Equal("DMOV K100000 D10V1", ld.ConvertLadderTokentoInstruction(0, 25));
            Assert.Equal("DMOV K100000 D10V1", ld.ConvertLadderTokentoInstruction(0, 40));
            Assert.Equal("", ld.RelayName(0, 35));
            Assert.Equal("LDI M5", ld.ConvertLadderTokentoInstruction(1, 0));
            Assert.Equal("ORP M6", ld.ConvertLadderTokentoInstruction(1, 5));
            Assert.Equal("AND>= D0 K-5", ld.ConvertLadderTokentoInstruction(2, 5));
            // OUT written at column 20 reads back at 45.
            Assert.Equal("OUT Y0", ld.ConvertLadderTokentoInstruction(2, 45));
            Assert.Equal("P3", ld.ConvertLadderTokentoInstruction(3, -5));
            Assert.Equal("MOV K2X10 D20", ld.ConvertLadderTokentoInstruction(3, 35));
            // The first two characters of the device name are cut off before the compare.
            Assert.Equal("X10", ld.ConvertLadderTokentoDevName(3, 35).Substring(2));
            Assert.True(ld.isLadderCommentState(4));
            Assert.Equal("Pump control", ld.ConvertLadderTokentoInstruction(4, 15));
            // Row 5 holds only the label. Row 6 has none, so its name is empty.
            Assert.Equal("IR01", ld.CallLabeLineMatch(5));
            Assert.Equal("", ld.CallLabeLineMatch(6));
            Assert.Equal(5u, ld.GetLineEnd(false));

            // Overwriting from the cell left of a compare clears all of that compare.
            Put(ld, 2, 0, "LD= D1 K2", CmpSign);
            Assert.Equal("LD= D1 K2", ld.ConvertLadderTokentoInstruction(2, 0));
        }

        [Fact]
        public void BlockRunsInMemoryOrderAndTakesWholeElements()
        {
            Ui.OnUiThread(BlockRunsInMemoryOrderAndTakesWholeElementsOn);
        }

        private static void BlockRunsInMemoryOrderAndTakesWholeElementsOn()
        {
            Ladder ld = Build();
            // A mode 1 call on its own leaves no block. It takes the later mode 2 and 3 calls at
            // (0, 35) to make one.
            ld.SetBlockRange(2, 45, 1);
            Assert.False(ld.bBlocking);
            ld.SetBlockRange(0, 35, 2);
            ld.SetBlockRange(0, 35, 3);
            Assert.True(ld.bBlocking);
            // Both ends grow to cover whole elements. (0, 35) is inside DMOV, so the start becomes
            // its head at 25, and the OUT cell at 45 pushes the end to 50.
            Assert.Equal(new Point(0, 25), ld.ptBlkBeg);
            Assert.Equal(new Point(2, 50), ld.ptBlkEnd);
            // The length counts memory order with 50 columns per row: (2 * 50 + 50) - (0 * 50 +
            // 25) = 125.
            Assert.Equal(125, ld.GetBlockRangeLen(ld.ptBlkBeg, ld.ptBlkEnd));

            // Dragging upward still makes the earlier point ptBlkBeg, and the end at (1, 0) grows
            // to 5 to take the whole cell.
            ld.SetBlockRange(1, 0, 1);
            ld.SetBlockRange(0, 25, 3);
            Assert.Equal(new Point(0, 25), ld.ptBlkBeg);
            Assert.Equal(new Point(1, 5), ld.ptBlkEnd);
            Point a = ld.ptBlkEnd, b = ld.ptBlkBeg;
            // resetBlockRange puts the pair in order, with the earlier point in the first
            // argument.
            ld.resetBlockRange(ref a, ref b);
            Assert.Equal(ld.ptBlkBeg, a);
            ld.resetBlockRange(ref a, ref b);
            Assert.Equal(ld.ptBlkEnd, b);

            // A block whose two ends are the same point is not a block.
            ld.SetBlockRange(3, 10, 1);
            ld.SetBlockRange(3, 10, 3);
            Assert.False(ld.bBlocking);
            ld.SetBlockRangeAll();
            // Select all runs to column 50 of the last used row, which is 5.
            Assert.Equal(new Point(5, 50), ld.ptBlkEnd);
        }

        [Fact]
        public void CursorKeysStepOverFunctionsAndStayInTheLadder()
        {
            Ui.OnUiThread(CursorKeysStepOverFunctionsAndStayInTheLadderOn);
        }

        private static void CursorKeysStepOverFunctionsAndStayInTheLadderOn()
        {
            Ladder ld = Build();
            // Right from 20 jumps to the DMOV head at 25, and a second Right stays there.
            ld.MoveCurrsortoPostion(0, 20);
            ld.KeyDown_Direction_Action(Keys.Right);
            Assert.Equal(25, ld.mem_y);
            ld.KeyDown_Direction_Action(Keys.Right);
            Assert.Equal(25, ld.mem_y);
            ld.MoveCurrsortoPostion(1, 35);
            // Up from column 35 lands on the head of the DMOV that covers it, screen cell 25 / 5 +
            // 1 = 6.
            ld.KeyDown_Direction_Action(Keys.Up);
            Assert.Equal(new Point(0, 25), new Point(ld.mem_x, ld.mem_y));
            Assert.Equal(new Point(6 * ld.whorzlen, 0), new Point(ld.cu_x, ld.cu_y));
            ld.KeyDown_Direction_Action(Keys.Up);
            Assert.Equal(0, ld.mem_x);
            // Home and then two Lefts stop at the label column -5, screen cell 0, without leaving
            // the ladder.
            ld.KeyDown_PageUpDown_Action(Keys.Home);
            ld.KeyDown_Direction_Action(Keys.Left);
            ld.KeyDown_Direction_Action(Keys.Left);
            Assert.Equal(-5, ld.mem_y);
            Assert.Equal(0, ld.cu_x);
            ld.KeyDown_PageUpDown_Action(Keys.End);
            Assert.Equal(25, ld.mem_y);
            ld.MoveCurrsortoPostion(2, 45);
            // Down from the output column lands on the MOV head of row 3, at 35.
            ld.KeyDown_Direction_Action(Keys.Down);
            Assert.Equal(new Point(3, 35), new Point(ld.mem_x, ld.mem_y));
        }

        [Fact]
        public void ZoomStaysWithinItsSteps()
        {
            Ui.OnUiThread(ZoomStaysWithinItsStepsOn);
        }

        private static void ZoomStaysWithinItsStepsOn()
        {
            Ladder ld = Build();
            // Zoom steps run from 0 to 6, with whorzlen = 30 + 15 * SizeStyle. Zooming past either
            // end leaves the step as it is.
            ld.LadderZoomToAction(0);
            ld.LadderZoomOutAction();
            Assert.Equal(0, MainData.SizeStyle);
            Assert.Equal(30, ld.whorzlen);
            ld.LadderZoomToAction(6);
            ld.LadderZoomInAction();
            Assert.Equal(6, MainData.SizeStyle);
            Assert.Equal(120, ld.whorzlen);
            // Puts back the static step that Build and the other tests expect.
            MainData.SizeStyle = 2;
        }
    }
}
