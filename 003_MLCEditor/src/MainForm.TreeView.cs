/*
 * Handles mouse events from the program tree view on the MDI main form. A double-click on a
 * level-1 node named Ladder, Comment, Title or RowComment runs the matching toolbar or menu
 * command, but only when that command is enabled. A double-click on a level-2 node under
 * Subroutine or Interrupt finds the node's text in that manager's label list, opens the ladder
 * window and scrolls it to the label's start line. A single click selects the node under the
 * pointer and drops the tree's context menu unless the click was a right-click on a level-1 or
 * level-2 node.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CNCNetLib.MDBClass;
using CNCNetLib.MDBManage;
using BitConverter = System.BitConverter;
using ListDictionary = System.Collections.Specialized.ListDictionary;
using Stream = System.IO.Stream;

namespace MLCEditor
{
    public partial class MainForm : Form
    {
#region __tree view function__
        /// <summary>
        /// open syntax specific form
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            
            // Double-clicks on level-0 root nodes do nothing.
            if (e.Node.Level != 0)
            {
                if (e.Node.Level == 1)
                {
                    // CompareTo returns zero only when the node name equals the literal, so each
                    // branch runs only on an exact name match.
                    if (e.Node.Name.CompareTo("Ladder") == 0)
                    {
                        // The ladder window is opened only through its button, and only when that
                        // button is enabled; otherwise the code works with whatever LadderForm
                        // child already exists.
                        if (BnLadWin.Enabled)
                        {
                            BnLadWin.PerformClick();
                        }

                        foreach(Form fFormLooper in MdiChildren)
                        {
                            if(fFormLooper is LadderForm)
                            {
                                // Scrolling to zero shows the main ladder from its first row, and
                                // PerformLayout and Invalidate apply the new position and repaint;
                                // the break limits this to the first LadderForm child.
                                fFormLooper.VerticalScroll.Value = 0;
                                fFormLooper.PerformLayout();
                                fFormLooper.Invalidate();
                                break;
                            }
                        }
                    } 
                    else if (e.Node.Name.CompareTo("Comment") == 0)
                    {
                        if (MmCmtWin.Enabled)
                        {
                            MmCmtWin.PerformClick();
                        }
                    }
                    else if(e.Node.Name.CompareTo("Title") == 0)
                    {
                        if (MmPrgTitle.Enabled)
                        {
                            MmPrgTitle.PerformClick();
                        }
                    }
                    else if (e.Node.Name.CompareTo("RowComment")==0)
                    {
                            if (MmLineCmt.Enabled)
                            {
                                foreach (Form fFormLooper in MdiChildren)
                                {
                                    if (fFormLooper is LadderForm)
                                    {
                                        // A hidden label is briefly added, the form's first
                                        // control is made active and the form is activated before
                                        // the label is removed, so the ladder form has focus when
                                        // the line comment command runs; this loop has no break,
                                        // so every LadderForm child is treated this way.
                                        Label lblLineComment = new Label();
                                        lblLineComment.Visible = false;
                                        lblLineComment.Name = "lbl1";
                                        fFormLooper.Controls.Add(lblLineComment);
                                        fFormLooper.ActiveControl = fFormLooper.Controls[0];
                                        fFormLooper.Activate();
                                        fFormLooper.Controls.Remove(lblLineComment);
                                    }
                                }
                                // This runs after the loop so that the command acts on the ladder
                                // form just activated.
                                MmLineCmt.PerformClick();
                            }
                    }
   
                }
                else if (e.Node.Level == 2)
                {
                    if (e.Node.Parent.Name.CompareTo("Subroutine") == 0)
                    {
                        // Only the first iSubroutineNum entries are checked; if two labels share
                        // the node's text, each match scrolls again and the last one decides the
                        // final position.
                        for (int i = 0; i < SubLadManger.iSubroutineNum; i++)
                        {
                            if (e.Node.Text.CompareTo(SubLadManger.listSubLadLabelName[i]) == 0)
                            {
                                if (BnLadWin.Enabled)
                                {
                                    BnLadWin.PerformClick();
                                }

                                foreach (Form fFormLooper in MdiChildren)
                                {
                                    if (fFormLooper is LadderForm)
                                    {
                                        // The ladder is drawn on the form's graphics before the
                                        // focus and scroll steps that follow.
                                        LDB.Draw(fFormLooper.CreateGraphics(), (LadderForm)fFormLooper);
                                        Label lblLineComment = new Label();
                                        lblLineComment.Visible = false;
                                        lblLineComment.Name = "lbl1";
                                        fFormLooper.Controls.Add(lblLineComment);
                                        fFormLooper.ActiveControl = fFormLooper.Controls[0];
                                        fFormLooper.Activate();
                                        fFormLooper.Focus();
                                        fFormLooper.Controls.Remove(lblLineComment);
                                        fFormLooper.PerformLayout();
                                        fFormLooper.VerticalScroll.Value =
                                        Math.Abs(SubLadManger.listSubLadStartLine[i] * LDB.getTokenHeight());
                                        fFormLooper.PerformLayout();
                                        fFormLooper.Invalidate();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (e.Node.Parent.Name.CompareTo("Interrupt") == 0)
                    {
                        // This is the same lookup, focus and scroll sequence as the subroutine
                        // branch, using the interrupt manager's lists.
                        for (int i = 0; i < InterruptLadManger.iSubroutineNum; i++)
                        {
                            if (e.Node.Text.CompareTo(InterruptLadManger.listSubLadLabelName[i]) == 0)
                            {
                                if (BnLadWin.Enabled)
                                {
                                    BnLadWin.PerformClick();
                                }

                                foreach (Form fFormLooper in MdiChildren)
                                {
                                    if (fFormLooper is LadderForm)
                                    {
                                        LDB.Draw(fFormLooper.CreateGraphics(), (LadderForm)fFormLooper);
                                        Label lblLineComment = new Label();
                                        lblLineComment.Visible = false;
                                        lblLineComment.Name = "lbl1";
                                        fFormLooper.Controls.Add(lblLineComment);
                                        fFormLooper.ActiveControl = fFormLooper.Controls[0];
                                        fFormLooper.Activate();
                                        fFormLooper.Focus();
                                        fFormLooper.Controls.Remove(lblLineComment);
                                        fFormLooper.PerformLayout();
                                        fFormLooper.VerticalScroll.Value =
                                        Math.Abs(InterruptLadManger.listSubLadStartLine[i] * LDB.getTokenHeight());
                                        fFormLooper.PerformLayout();
                                        fFormLooper.Invalidate();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)

        {
            // Any exception raised while handling the click is caught and ignored.
            try
            {
                TreeView item1 = (TreeView) sender;
                // The node is looked up at the click location, and nothing happens when no node
                // lies under the pointer.
                TreeNode item2 = item1.GetNodeAt(e.Location);
                if (item2 != null)
                {
                    // The node is selected for every mouse button, so a right-click also moves the
                    // selection before any context menu appears.
                    item1.SelectedNode = item2;
                    // The context menu is kept only for right-clicks on level-1 or level-2 nodes,
                    // and this handler never restores it once it is cleared.
                    if (!(e.Button == MouseButtons.Right && (e.Node.Level == 1 || e.Node.Level == 2)))
                    {
                        if (item1.ContextMenuStrip != null)
                        {
                            item1.ContextMenuStrip = null;
                        }
                    }
                }
            }
            catch
            {
            }
        }
#endregion
    }
}
