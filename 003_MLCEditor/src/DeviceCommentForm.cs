/*
 * Shows one tab per table of a supplied DataSet, each holding a bound grid of device name, symbol
 * and comment plus a computed "Used" check column. The Load handler builds the tabs and grids,
 * CustomizeDataGridView defines the columns, and CellValueNeeded fills the Used column by
 * searching the ladder editor for each device name. Copy, paste and delete, reached through the
 * shared context menu or keys, act on the grid of the selected tab, which they find by the name
 * "dgvDevCmt". Edits set MainData.DataChangeFg and refresh the main form's state, and window
 * placement is restored from and saved to application settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MLCEditor.Properties;
namespace MLCEditor
{
  public class DeviceCommentForm : Form
  {
    /// <summary>
    /// Set by the constructor and read on Load; one grid is bound to each of its tables, using the
    /// table name as the grid's DataMember.
    /// </summary>
    private DataSet ds;
    /// <summary>
    /// True when any MDI child of the main form was maximized at construction; Load then skips
    /// restoring the saved placement.
    /// </summary>
    private bool IsMaximizedWindowState;
    private IContainer components;
    private DataGridView dgvDevCmt;
    private TabControl tabControl1;
    private TabPage tabPage1;
    private TabPage tabPage2;
    private ContextMenuStrip cmsCopyPaste;
    private ToolStripMenuItem cmsItem_Copy;
    private ToolStripMenuItem cmsItem_Paste;
    private ToolStripMenuItem cmsItem_Delete;

    /// <summary>
    /// The maximized check runs before InitializeComponent, and ds is only read later on Load, so
    /// assigning it after component setup is enough.
    /// </summary>
    public DeviceCommentForm(DataSet dsDevCmt)
    {
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      this.UpdateStyles();
      this.Font = SystemInformation.MenuFont;
      if (MainForm.Control.MdiChildren.Length != 0)
      {
        foreach (Form mdiChild in MainForm.Control.MdiChildren)
        {
          if (mdiChild.WindowState == FormWindowState.Maximized)
          {
            this.IsMaximizedWindowState = true;
            break;
          }
        }
      }
      this.InitializeComponent();
      this.ds = dsDevCmt;
    }

    /// <summary>
    /// Column order is relied on elsewhere: index 0 is Used and index 1 is DevName, both read-only,
    /// and paste, delete and the context menu treat any column index of 1 or less as not editable.
    /// The fill weights 15, 25, 60 and 100 sum to 200, so the Comment column takes half the grid
    /// width.
    /// </summary>
    private void CustomizeDataGridView(DataGridView dgvDevCmt)
    {
      dgvDevCmt.AutoGenerateColumns = false;
      // With virtual mode on, the unbound Used column gets its values from CellValueNeeded rather
      // than from the data source.
      dgvDevCmt.VirtualMode = true;
      dgvDevCmt.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dgvDevCmt.RowTemplate.Resizable = DataGridViewTriState.False;
      dgvDevCmt.AllowUserToAddRows = false;
      dgvDevCmt.AllowUserToDeleteRows = false;
      dgvDevCmt.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      dgvDevCmt.Dock = DockStyle.Fill;
      dgvDevCmt.RowHeadersVisible = false;
      dgvDevCmt.RowHeadersWidth = 20;
      dgvDevCmt.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      dgvDevCmt.RowTemplate.Height = 24;
      dgvDevCmt.SelectionMode = DataGridViewSelectionMode.CellSelect;
      dgvDevCmt.TabIndex = 0;
      DataGridViewCheckBoxColumn viewCheckBoxColumn = new DataGridViewCheckBoxColumn();
      viewCheckBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      viewCheckBoxColumn.HeaderText = MainData.rmLang.GetString("Used");
      viewCheckBoxColumn.Name = "Used";
      viewCheckBoxColumn.ReadOnly = true;
      viewCheckBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
      viewCheckBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      viewCheckBoxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      viewCheckBoxColumn.DefaultCellStyle.BackColor = SystemColors.Control;
      viewCheckBoxColumn.FillWeight = 15f;
      dgvDevCmt.Columns.Add((DataGridViewColumn) viewCheckBoxColumn);
      DataGridViewTextBoxColumn viewTextBoxColumn1 = new DataGridViewTextBoxColumn();
      viewTextBoxColumn1.DataPropertyName = "DevName";
      viewTextBoxColumn1.HeaderText = MainData.rmLang.GetString("Device Name");
      viewTextBoxColumn1.Name = "DevName";
      viewTextBoxColumn1.ReadOnly = true;
      viewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
      viewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      viewTextBoxColumn1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      viewTextBoxColumn1.DefaultCellStyle.BackColor = SystemColors.Control;
      viewTextBoxColumn1.FillWeight = 25f;
      dgvDevCmt.Columns.Add((DataGridViewColumn) viewTextBoxColumn1);
      DataGridViewTextBoxColumn viewTextBoxColumn2 = new DataGridViewTextBoxColumn();
      viewTextBoxColumn2.DataPropertyName = "Symbol";
      viewTextBoxColumn2.HeaderText = MainData.rmLang.GetString("Device Symbol");
      viewTextBoxColumn2.Name = "DevSym";
      viewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
      viewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      viewTextBoxColumn2.FillWeight = 60f;
      viewTextBoxColumn2.MaxInputLength = 20;
      dgvDevCmt.Columns.Add((DataGridViewColumn) viewTextBoxColumn2);
      DataGridViewTextBoxColumn viewTextBoxColumn3 = new DataGridViewTextBoxColumn();
      viewTextBoxColumn3.DataPropertyName = "Comment";
      viewTextBoxColumn3.HeaderText = MainData.rmLang.GetString("Device Comment");
      viewTextBoxColumn3.Name = "Comment";
      viewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
      viewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      viewTextBoxColumn3.FillWeight = 100f;
      viewTextBoxColumn3.MaxInputLength = 60;
      dgvDevCmt.Columns.Add((DataGridViewColumn) viewTextBoxColumn3);
      // Handlers are attached to each generated grid, so every tab reports changes and computes
      // Used in the same way.
      dgvDevCmt.CellValueChanged += new DataGridViewCellEventHandler(this.dgvDevCmt_CellValueChanged);
      dgvDevCmt.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dgvDevCmt_CellValueNeeded);
    }

    /// <summary>
    /// Placement is restored only when no MDI child is maximized; the restored values are written
    /// straight back to the settings.
    /// </summary>
    private void DeviceCommentForm_Load(object sender, EventArgs e)
    {
      if (!this.IsMaximizedWindowState)
      {
        this.Location = Settings.Default.DevCommentLocation;
        this.ClientSize = Settings.Default.DevCommentClientSize;
        this.WindowState = FormWindowState.Normal;
        Settings.Default.DevCommentLocation = new Point(this.Location.X, this.Location.Y);
        Settings.Default.DevCommentClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height);
      }
      // When the top-left corner lies outside the primary screen and only one screen exists, the
      // form is moved to a quarter of the screen size, e.g. 1920x1080 gives (480, 270). With
      // several screens the position is left as loaded.
      if (this.Location.X < 0 || this.Location.X > Screen.PrimaryScreen.Bounds.Width || (this.Location.Y < 0 || this.Location.Y > Screen.PrimaryScreen.Bounds.Height))
      {
        if (Screen.AllScreens.Length <= 1)
        {
          this.Location = new Point(Screen.PrimaryScreen.Bounds.Width / 4, Screen.PrimaryScreen.Bounds.Height / 4);
        }
      }
      // The designer's placeholder tabs are removed; each new tab's text is the table name and is
      // reused as the DataMember below, so both must match exactly.
      this.tabControl1.TabPages.Clear();
      foreach (DataTable table in this.ds.Tables)
        this.tabControl1.TabPages.Add(table.TableName);
      foreach (TabPage tabPage in this.tabControl1.TabPages)
      {
        DataGridView control = new DataGridView();
        control.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
        control.KeyDown += new KeyEventHandler(this.dgvDevCmt_KeyDown);
        control.ContextMenuStrip = this.cmsCopyPaste;
        // This name is how the copy, paste, delete and menu-opening handlers locate the grid
        // inside the selected tab.
        control.Name = "dgvDevCmt";
        this.CustomizeDataGridView(control);
        // AutoGenerateColumns is already false, so only the four defined columns appear, bound
        // through their DataPropertyName.
        control.DataSource = this.ds;
        control.DataMember = tabPage.Text;
        tabPage.Controls.Add(control);
      }
    }

    /// <summary>
    /// Only column 0 is computed: the row's DevName is passed as a one-element list to
    /// LadderSearchforDevice, and any result other than -1 shows as checked. The search positions
    /// are discarded. This runs whenever a Used cell needs its value, so every visible row triggers
    /// a search.
    /// </summary>
    private void dgvDevCmt_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      DataGridView dataGridView = sender as DataGridView;
      if (e.ColumnIndex != 0 || !dataGridView.Columns.Contains("DevName"))
        return;
      List<string> strList = new List<string>(1);
      strList.Add((string) dataGridView["DevName", e.RowIndex].Value);
      int srchX = 0;
      int srchY = 0;
      int found = MainForm.Control.LDB.LadderEdit.LadderSearchforDevice(strList, 0, ref srchX, ref srchY, true);
      if (found != -1)
        e.Value = true;
      else
        e.Value = false;
    }

    private void DeviceCommentForm_Activated(object sender, EventArgs e) => MainForm.Control.UpdateState();

    /// <summary>
    /// Any committed edit in any grid marks the project data as changed.
    /// </summary>
    private void dgvDevCmt_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      MainData.DataChangeFg = true;
      MainForm.Control.UpdateState();
    }

    private void DeviceCommentForm_FormClosed(object sender, FormClosedEventArgs e) => MainForm.Control.UpdateState();

    private void DeviceCommentForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Placement is saved unless the window is minimized; the window state is stored as its
      // numeric enum value.
      if (this.WindowState != FormWindowState.Minimized)
      {
        Settings.Default.DevCommentLocation = new Point(this.Location.X, this.Location.Y);
        Settings.Default.DevCommentClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height);
        Settings.Default.DeviceCmtFormWindowState = (uint) this.WindowState;
      }
      // Settings are saved on every close, including when minimized, though the placement is then
      // left as it was.
      Settings.Default.Save();
    }

    /// <summary>
    /// Copies the selected cells of the current tab's grid without header text; nothing happens
    /// when no cell is selected. An ExternalException from the clipboard being unavailable is
    /// swallowed, so the copy fails silently.
    /// </summary>
    private void cmsItem_Copy_Click(object sender, EventArgs e)
    {
      if (!(this.tabControl1.TabPages[this.tabControl1.SelectedIndex].Controls.Find("dgvDevCmt", true).FirstOrDefault<Control>() is DataGridView dataGridView) || dataGridView.GetCellCount(DataGridViewElementStates.Selected) <= 0)
        return;
      try
      {
        Clipboard.SetDataObject(dataGridView.GetClipboardContent());
      }
      catch (ExternalException)
      {
      }
    }

    /// <summary>
    /// Pastes tab-separated fields across columns and newline-separated lines down rows, starting
    /// at the last entry of SelectedCells. For example, "a\tb\nc" anchored at row 3, column 2 sets
    /// row 3 Symbol to a and Comment to b, then row 4 Symbol to c.
    /// </summary>
    private void cmsItem_Paste_Click(object sender, EventArgs e)
    {
      if (!(this.tabControl1.TabPages[this.tabControl1.SelectedIndex].Controls.Find("dgvDevCmt", true).FirstOrDefault<Control>() is DataGridView dataGridView) || dataGridView.SelectedCells.Count == 0)
        return;
      // CRLF is folded to LF first so that splitting on '\n' leaves no stray '\r' at the end of a
      // pasted field. The newline that ends the last line, as in text copied from the grid, starts
      // no line of its own.
      string str = Clipboard.GetText().Replace("\r\n", "\n");
      if (str.EndsWith("\n"))
        str = str.Substring(0, str.Length - 1);
      string[] lines = str.Split('\n');
      int row = dataGridView.SelectedCells[dataGridView.SelectedCells.Count - 1].RowIndex;
      int startColumn = dataGridView.SelectedCells[dataGridView.SelectedCells.Count - 1].ColumnIndex;
      // A paste anchored in Used or DevName is ignored entirely.
      if (startColumn <= 1)
        return;
      bool changed = false;
      foreach (string text in lines)
      {
        // Lines past the last row stop the paste; fields past the last column are dropped in the
        // inner loop.
        if (row >= dataGridView.RowCount)
          break;
        int column = startColumn;
        string[] fields = text.Split('\t');
        for (int field = 0; field < fields.Length; ++field)
        {
          if (column < dataGridView.ColumnCount)
          {
            dataGridView[column, row].Value = fields[field];
            // Each cell is committed as soon as it is written.
            dataGridView[column, row].DataGridView.EndEdit(DataGridViewDataErrorContexts.Commit);
            ++column;
            changed = true;
          }
        }
        ++row;
      }
      if (!changed)
        return;
      MainData.DataChangeFg = true;
      MainForm.Control.UpdateState();
      dataGridView.EndEdit(DataGridViewDataErrorContexts.Commit);
      // Ending the current edit on the binding pushes the pending row change into the underlying
      // DataTable.
      dataGridView.BindingContext[dataGridView.DataSource, dataGridView.DataMember].EndCurrentEdit();
    }

    /// <summary>
    /// Clears the editable selected cells of the current tab's grid to an empty string, then flags
    /// the data as changed if any cell was cleared.
    /// </summary>
    private void cmsItem_Delete_Click(object sender, EventArgs e)
    {
      // The last selected cell's column is checked first, and cells in Used or DevName are skipped.
      if (!(this.tabControl1.TabPages[this.tabControl1.SelectedIndex].Controls.Find("dgvDevCmt", true).FirstOrDefault<Control>() is DataGridView dataGridView) || dataGridView.SelectedCells.Count == 0 || dataGridView.SelectedCells[dataGridView.SelectedCells.Count - 1].ColumnIndex <= 1)
        return;
      bool changed = false;
      foreach (DataGridViewCell selectedCell in dataGridView.SelectedCells)
      {
        if (selectedCell.ColumnIndex <= 1)
          continue;
        selectedCell.Value = string.Empty;
        changed = true;
      }
      if (!changed)
        return;
      MainData.DataChangeFg = true;
      MainForm.Control.UpdateState();
    }

    /// <summary>
    /// Ctrl+V and Delete reuse the context-menu handlers through PerformClick; Ctrl+C is left to
    /// the grid's built-in copy, which follows ClipboardCopyMode.
    /// </summary>
    private void dgvDevCmt_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Control && e.KeyCode == Keys.V)
      {
        this.cmsItem_Paste.PerformClick();
      }
      else
      {
        if (e.KeyCode != Keys.Delete)
          return;
        this.cmsItem_Delete.PerformClick();
      }
    }

    /// <summary>
    /// Cancels the menu only when a grid is found and its current cell is in Used or DevName; with
    /// no grid or no current cell the menu opens.
    /// </summary>
    private void cmsCopyPaste_Opening(object sender, CancelEventArgs e)
    {
      if ((!(this.tabControl1.TabPages[this.tabControl1.SelectedIndex].Controls.Find("dgvDevCmt", true).FirstOrDefault<Control>() is DataGridView dataGridView) ? 0 : (dataGridView.CurrentCell != null && dataGridView.CurrentCell.ColumnIndex <= 1 ? 1 : 0)) == 0)
        return;
      e.Cancel = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a designer grid, two tabs and the context menu; Load later clears these tabs, while
    /// the context menu and its handlers are kept and shared by every generated grid.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (IContainer) new System.ComponentModel.Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (DeviceCommentForm));
      this.dgvDevCmt = new DataGridView();
      this.cmsCopyPaste = new ContextMenuStrip(this.components);
      this.cmsItem_Copy = new ToolStripMenuItem();
      this.cmsItem_Paste = new ToolStripMenuItem();
      this.cmsItem_Delete = new ToolStripMenuItem();
      this.tabControl1 = new TabControl();
      this.tabPage1 = new TabPage();
      this.tabPage2 = new TabPage();
      ((ISupportInitialize) this.dgvDevCmt).BeginInit();
      this.cmsCopyPaste.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.SuspendLayout();
      componentResourceManager.ApplyResources(this.dgvDevCmt, "dgvDevCmt");
      this.dgvDevCmt.AllowUserToAddRows = false;
      this.dgvDevCmt.AllowUserToDeleteRows = false;
      this.dgvDevCmt.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.dgvDevCmt.ContextMenuStrip = this.cmsCopyPaste;
      this.dgvDevCmt.Name = "dgvDevCmt";
      this.dgvDevCmt.RowHeadersVisible = false;
      this.dgvDevCmt.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dgvDevCmt.RowTemplate.Height = 24;
      this.dgvDevCmt.SelectionMode = DataGridViewSelectionMode.CellSelect;
      this.dgvDevCmt.CellValueChanged += new DataGridViewCellEventHandler(this.dgvDevCmt_CellValueChanged);
      this.dgvDevCmt.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dgvDevCmt_CellValueNeeded);
      this.dgvDevCmt.KeyDown += new KeyEventHandler(this.dgvDevCmt_KeyDown);
      componentResourceManager.ApplyResources(this.cmsCopyPaste, "cmsCopyPaste");
      this.cmsCopyPaste.Items.AddRange(new ToolStripItem[3]
      {
        (ToolStripItem) this.cmsItem_Copy,
        (ToolStripItem) this.cmsItem_Paste,
        (ToolStripItem) this.cmsItem_Delete
      });
      this.cmsCopyPaste.Name = "cmsCopyPaste";
      this.cmsCopyPaste.Opening += new CancelEventHandler(this.cmsCopyPaste_Opening);
      componentResourceManager.ApplyResources(this.cmsItem_Copy, "cmsItem_Copy");
      this.cmsItem_Copy.Name = "cmsItem_Copy";
      this.cmsItem_Copy.Click += new EventHandler(this.cmsItem_Copy_Click);
      componentResourceManager.ApplyResources(this.cmsItem_Paste, "cmsItem_Paste");
      this.cmsItem_Paste.Name = "cmsItem_Paste";
      this.cmsItem_Paste.Click += new EventHandler(this.cmsItem_Paste_Click);
      componentResourceManager.ApplyResources(this.cmsItem_Delete, "cmsItem_Delete");
      this.cmsItem_Delete.Name = "cmsItem_Delete";
      this.cmsItem_Delete.Click += new EventHandler(this.cmsItem_Delete_Click);
      componentResourceManager.ApplyResources(this.tabControl1, "tabControl1");
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.HotTrack = true;
      this.tabControl1.Multiline = true;
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      componentResourceManager.ApplyResources(this.tabPage1, "tabPage1");
      this.tabPage1.Controls.Add(this.dgvDevCmt);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.UseVisualStyleBackColor = true;
      componentResourceManager.ApplyResources(this.tabPage2, "tabPage2");
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.UseVisualStyleBackColor = true;
      componentResourceManager.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.tabControl1);
      this.DoubleBuffered = true;
      this.KeyPreview = true;
      this.Name = nameof (DeviceCommentForm);
      this.Activated += new EventHandler(this.DeviceCommentForm_Activated);
      this.FormClosing += new FormClosingEventHandler(this.DeviceCommentForm_FormClosing);
      this.FormClosed += new FormClosedEventHandler(this.DeviceCommentForm_FormClosed);
      this.Load += new EventHandler(this.DeviceCommentForm_Load);
      ((ISupportInitialize) this.dgvDevCmt).EndInit();
      this.cmsCopyPaste.ResumeLayout(false);
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
