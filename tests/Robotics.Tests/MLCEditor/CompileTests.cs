/*
 * Drives the MLCEditor main window through Ui.Run. Rows are typed into the Ladder as instruction
 * text and compiled with the Compile menu, and the code bytes, labels, step count and output list
 * are checked. The ladder is then rebuilt from the code by MLCCompile.Code_to_Ladder and compared
 * row by row with the rows as typed. Run turns on the static MainData flags for the
 * multiple-output check and the completion message, and puts them back afterwards. Message boxes
 * are answered, and their texts gathered, with the TelroRo Ui helpers named Boxes here, while Ui
 * is this namespace's own helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MLCEditor;
using Xunit;
using Boxes = Robotics.Tests.TelroRo.Ui;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// Compiling the ladder to code through the main window, its error list, the multiple-output
    /// check, and the ladder rebuilt from the code.
    /// </summary>
    public class CompileTests
    {
        /// <summary>
        /// Each row: label (or null), then the instructions from the left.
        /// </summary>
        private static void Write(Ladder ld, params string[][] rows)
        {
            // Every message box raised during the whole loop is answered OK. A label goes in at
            // column -5, ahead of the row, and the instructions go in from column 0; each must be
            // accepted, and its text serves as the failure message.
            using (Boxes.Answer("MessageBoxForm", box => Boxes.Click(box, "OK")))
            for (int row = 0; row < rows.Length; row++)
            {
                if (rows[row][0] != null)
                {
                    ld.MoveCurrsortoPostion(row, -5);
                    Assert.True(ld.InstructionCommandInput(rows[row][0]), rows[row][0]);
                }
                ld.MoveCurrsortoPostion(row, 0);
                foreach (string line in rows[row].Skip(1))
                    Assert.True(ld.InstructionCommandInput(line), line);
            }
        }

        /// <summary>
        /// The instructions of a row as they read back, the label first.
        /// </summary>
        private static string Row(Ladder ld, int row)
        {
            List<string> items = new List<string>();
            // Scans from the label column -5 up to 45 in steps of 5; an instruction spread over
            // several cells reads the same in each, so a repeat of the previous text is skipped,
            // and empty cells are left out.
            for (int y = -5; y < 50; y += 5)
            {
                string text = ld.ConvertLadderTokentoInstruction(row, y);
                if (text != "" && (items.Count == 0 || items[items.Count - 1] != text))
                    items.Add(text);
            }
            return string.Join(" | ", items);
        }

        /// <summary>
        /// Compiles through the Compile menu and returns the message boxes shown.
        /// </summary>
        private static List<string> Compile(MainForm form)
        {
            List<string> told = new List<string>();
            // The texts of the boxes are collected in told, so the returned list is what the
            // compile reported.
            using (Boxes.Answer("MessageBoxForm", box => Boxes.Click(box, "OK"), told))
                form.MmLadToCode.PerformClick();
            return told;
        }

        /// <summary>
        /// Ui.Run with the multiple-output check on and the completion message shown (the main
        /// window loads both from the settings).
        /// </summary>
        private static void Run(Action<MainForm> body)
        {
            Ui.Run(form =>
            {
                // These MainData values are static and outlive the window, so they are restored in
                // finally even when the body fails.
                uint multi = MainData.CheckMultiOutputInst;
                bool done = MainData.isCompileCompletedMessage;
                try
                {
                    MainData.CheckMultiOutputInst = 1;
                    MainData.isCompileCompletedMessage = true;
                    Ui.NewProject(form);
                    body(form);
                }
                finally
                {
                    MainData.CheckMultiOutputInst = multi;
                    MainData.isCompileCompletedMessage = done;
                }
            });
        }

        [Fact]
        public void ApplicationInstructionsCompileAndComeBackFromTheCode()
        {
            Run(form =>
            {
                Ladder ld = form.LDB;
                // P5 labels row 8 and IX01 labels row 10; Y3 is driven on rows 7 and 8, which is
                // what the warning names.
                Write(ld,
                    new[] { null, "LD X0", "MOV K2X10 D20" },
                    new[] { null, "LD M3071", "DMOV K-100000 D10V1" },
                    new[] { null, "LD X1", "FADD F1.5 D0Z2 D2" },
                    new[] { null, "LD X2", "DCNT C200 K100000" },
                    new[] { null, "LD X3", "DHSCS K70000 C201 Y1" },
                    new[] { null, "LD>= D0 K-5", "AND T3", "OUT Y2" },
                    new[] { null, "LDI X4", "DAND<> K4M0 K4A16", "CJ P5" },
                    new[] { null, "LD X5", "OUT Y3" },
                    new[] { "P5", "LD X6", "OUT Y3" },
                    new[] { null, "FEND" },
                    new[] { "IX01", "LD X7", "TMR T4 D6" },
                    new[] { null, "IRET" });
                // The rows as typed, read back before the compile rebuilds the ladder.
                string[] before = Enumerable.Range(0, 12).Select(r => Row(ld, r)).ToArray();

                Assert.Equal(new[] { "Compiling is complete" }, Compile(form));
                Assert.True(MainData.CompileFg);
                byte[] code = form.INST.InsData.MLCCode;
                uint size = MainData.MLCCodeSize;
                // MLCCodeSize counts bytes, so size - 2 is the last word, END (0xEA00, as listed
                // below); the word at size is checked too.
                Assert.Equal(0xEA00, BitConverter.ToUInt16(code, (int)size - 2));
                Assert.Equal(0xE700, BitConverter.ToUInt16(code, (int)size));
                // Label offsets count 16-bit words, so they are doubled to index the byte array;
                // P4 is used nowhere and stays -1.
                Assert.Equal(0xE805, BitConverter.ToUInt16(code, 2 * form.INST.InsData.Label_P_Offset[5]));
                Assert.Equal(0xE901, BitConverter.ToUInt16(code, 2 * form.INST.InsData.Label_I_Offset[1]));
                Assert.Equal(-1, form.INST.InsData.Label_P_Offset[4]);
                // The status bar counts words as steps: size / 2 out of 10240.
                Assert.Equal((size / 2) + "/10240 Steps", form.tslSizeItem.Text);
                // Y3 is driven on two rows.
                Assert.Equal(new[] { " [ Warning ] Device driven by several outputs ( Device name:    Y3, Row:    7,    8 )" },
                             form.lb_OutputMsg.Items.Cast<string>().ToArray());

                // The compile rebuilds the ladder from the code, and so does a fresh decode.
                Assert.Equal(before, Enumerable.Range(0, 12).Select(r => Row(ld, r)).ToArray());
                // Row 12, after the twelve typed rows, holds the END the code ends with.
                Assert.Equal("END", Row(ld, 12));
                // Init empties the ladder, so this decode works from the code alone.
                ld.LdData.Init();
                new MLCCompile(ld, form.INST).Code_to_Ladder();
                Assert.Equal(before, Enumerable.Range(0, 12).Select(r => Row(ld, r)).ToArray());

                // Code that makes no ladder is refused with a message: OUT Y0 with no contact
                // before it, and LD X0 with ten nested MPS (LD X0 0100, MPS E300, OUT Y0 6D00,
                // MPP E500, END EA00).
                foreach (ushort[] words in new[] { new ushort[] { 0x6D00, 0xEA00 },
                    new ushort[] { 0x0100 }.Concat(Enumerable.Repeat((ushort)0xE300, 10)).Concat(new ushort[] { 0x6D00, 0xE500, 0xEA00 }).ToArray() })
                {
                    // BlockCopy lays the words out in the machine's byte order, the same order
                    // BitConverter reads above; MLCCodeSize is set in bytes to match.
                    Buffer.BlockCopy(words, 0, code, 0, words.Length * 2);
                    MainData.MLCCodeSize = (uint)words.Length * 2;
                    List<string> told = new List<string>();
                    using (Boxes.Answer("MessageBoxForm", box => Boxes.Click(box, "OK"), told))
                        new MLCCompile(ld, form.INST).Code_to_Ladder();
                    Assert.Equal(new[] { "Code to Ladder Error !!" }, told);
                }
            });
        }

        [Fact]
        public void VrtTablesGoIntoTheCodeAndComeBack()
        {
            Run(form =>
            {
                Ladder ld = form.LDB;
                Write(ld, new[] { null, "LD X0", "OUT Y0" });
                ld.MoveCurrsortoPostion(1, 0);
                // Entering VRT opens the table dialog, which is answered with four values, the
                // second left empty.
                InstructionTests.Enter("VRT X10 K2 D7");
                Ui.Answer<TableInputDialog>(d =>
                {
                    DataGridView grid = Ui.Find<DataGridView>(d, "dgvTable");
                    string[] values = { "5", "", "300", "65534" };
                    for (int i = 0; i < values.Length; i++)
                        grid.Rows[i].Cells[1].Value = values[i];
                    Ui.Find<Button>(d, "btnOK").PerformClick();
                });
                form.tsbAPP.PerformClick();
                ld.MoveCurrsortoPostion(3, 0);
                InstructionTests.Enter("DVRT M4 K1 D8");
                Ui.Answer<TableInputDialog>(d =>
                {
                    DataGridView grid = Ui.Find<DataGridView>(d, "dgvTable");
                    grid.Rows[0].Cells[1].Value = "0.5";
                    grid.Rows[1].Cells[1].Value = "-1000.25";
                    Ui.Find<Button>(d, "btnOK").PerformClick();
                });
                form.tsbAPP.PerformClick();
                string[] before = Enumerable.Range(0, 4).Select(r => Row(ld, r)).ToArray();
                Assert.Equal("VRT X10 K2 D7", before[2]);

                Assert.Equal(new[] { "Compiling is complete" }, Compile(form));
                // The VRT table follows its instruction in the code, big-endian.
                byte[] code = form.INST.InsData.MLCCode;
                // The table starts after the first 16 bytes: 5 is 00 05, the empty cell FF FF, 300
                // is 01 2C (1, 44), and 65534 is FF FE.
                Assert.Equal(new byte[] { 0, 5, 0xFF, 0xFF, 1, 44, 0xFF, 0xFE }, code.Skip(4 + 12).Take(8).ToArray());

                // The table list and the ladder are both emptied, so the tables can come back only
                // from the code.
                MainData.TblDataList.Clear();
                ld.LdData.Init();
                new MLCCompile(ld, form.INST).Code_to_Ladder();
                Assert.Equal(before, Enumerable.Range(0, 4).Select(r => Row(ld, r)).ToArray());
                // The empty cell returns as SysDef.VRTEmptyValue; the DVRT floats can be compared
                // exactly, because 0.5 and -1000.25 are exact in binary.
                Assert.Equal(new ushort[] { 5, SysDef.VRTEmptyValue, 300, 65534 }, MainData.TblDataList.GetItem(1, true).table);
                Assert.Equal(new[] { 0.5f, -1000.25f }, MainData.TblDataList.GetItem(3, true).ftable);
            });
        }

        [Fact]
        public void CompileErrorsAreListedWithTheirTextAndLeadToTheirRow()
        {
            Run(form =>
            {
                Ladder ld = form.LDB;
                // A jump to a label that is nowhere.
                Write(ld, new[] { null, "LD X0", "CJ P9" });
                // The failure box appears and CompileFg is false; the list holds the failure line,
                // then C405 with its text.
                Assert.Equal(new[] { "Failed to compile" }, Compile(form));
                Assert.False(MainData.CompileFg);
                Assert.Equal(new[] { "Failed to compile", " [ Error ]  C405\tCJ or CALL jumps to a P label that is not in the program;\n" },
                             form.lb_OutputMsg.Items.Cast<string>().ToArray());
                // The first line is not hidden under the output window's tool strip.
                Assert.True(form.lb_OutputMsg.Top >= form.toolStrip1.Bottom);

                // A label inside a network of two rows: the error names the row.
                ld.MoveCurrsortoPostion(0, 0);
                // Deleting the line at the cursor removes the CJ row, so the new network starts at
                // row 0.
                form.MmDelLine.PerformClick();
                Write(ld, new[] { null, "LD X0", "OUT Y0" }, new[] { "P2", "OR X1" });
                Compile(form);
                Assert.Equal(" [ Error ]  Reference step number Row 1", form.lb_OutputMsg.Items[1]);
                // The cursor is first moved to row 0, column 20, so the double-click on the listed
                // error can be seen to bring it to row 1.
                ld.MoveCurrsortoPostion(0, 20);
                form.lb_OutputMsg.SelectedIndex = 1;
                Ui.Mouse(form.lb_OutputMsg, "OnMouseDoubleClick", 5, 20);
                Assert.Equal(1, ld.mem_x);
            });
        }

        [Fact]
        public void TheCompileOnSaveReplacesTheListAndAnotherProjectClearsIt()
        {
            Run(form =>
            {
                // Saving writes to MainData.OpenFilePath, so that path is noted and its file is
                // removed afterwards.
                string path = MainData.OpenFilePath;
                try
                {
                    // Two rows driving Y0 put a multiple-output warning in the list.
                    Write(form.LDB, new[] { null, "LD X0", "OUT Y0" }, new[] { null, "LD X1", "OUT Y0" });
                    Compile(form);
                    // After an edit, Save compiles again.
                    Write(form.LDB, new[] { null, "LD X2" });
                    using (Boxes.Answer("MessageBoxForm", box => Boxes.Click(box, "OK")))
                    {
                        // Save compiles again after the edit; the list then holds a single item,
                        // so the earlier entries were replaced, and a new project empties it.
                        Assert.True(form.SaveFile());
                        Assert.Equal(1, form.lb_OutputMsg.Items.Count);
                        Ui.NewProject(form);
                    }
                    Assert.Equal(0, form.lb_OutputMsg.Items.Count);
                }
                finally
                {
                    ProjectFileTests.Delete(path);
                }
            });
        }

        [Fact]
        public void EveryErrorCodeTheCompileReportsHasItsText()
        {
            foreach (string code in new[] { "C401", "C403", "C404", "C405", "C406" })
            {
                // The ? placeholder takes the code; each code must have exactly one row, with text
                // in all three language columns.
                System.Data.DataTable table = MLCCompile.GetDataTable("Select * From ErrorMsg Where ErrorCode = ?", code);
                Assert.Equal(1, table.Rows.Count);
                foreach (string column in new[] { "ErrorMessage_ENG", "ErrorMessage_CHT", "ErrorMessage_CHS" })
                    Assert.NotEqual("", table.Rows[0][column].ToString());
            }
        }
    }
}
