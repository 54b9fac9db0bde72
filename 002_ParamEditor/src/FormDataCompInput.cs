/*
 * Collects the inputs for a compensation data calculation and hands them back through public
 * fields: reference point, start point, end point, step, interval and calculation type. On Load,
 * InitializeFont applies GlobalParam.font to every control, including nested ones, and fills the
 * texts and the two combo items from CLangGlobal.m_dictLanguage. Load then selects the first item.
 * Apply parses every box and derives the point count and the number of decimal places. Only full
 * success sets DialogResult.OK. Any failure shows a localized message and keeps the dialog open,
 * and the fields parsed before the failure keep their new values.
 */
namespace ParamEditor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormDataCompInput : Form
    {
        private IContainer components;
        /// <summary>
        /// This stays -1 until Apply reaches the combo assignment, which then sets it to 0 or 1.
        /// </summary>
        public short iComputeDirect = -1;
        private Label lblInterval;
        private Label lblEndPoint;
        private Label lblStartPoint;
        private Label lblRefPoint;
        private Label labelStep;
        private TextBox tbRefPoint;
        private TextBox tbStartPoint;
        private TextBox tbEndPoint;
        private TextBox tbStep;
        private TextBox tbInterval;
        private Button btnApply;
        private Button btnCancel;
        private Label lblCompDirect;
        private ComboBox cbCompDirect;
        /// <summary>
        /// The number of points from start to end, counting both ends; Apply computes it.
        /// </summary>
        public int iTargetCounts;
        public float m_fStep;
        public float fRefPoint;
        public float fStartPoint;
        public float fEndPoint;
        public float fInterval;
        /// <summary>
        /// The number of characters after the first '.' in the interval text.
        /// </summary>
        public int iDecPoint;

        public FormDataCompInput()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                float fSpan = 0f;
                // Convert.ToSingle uses the current culture. Empty or malformed text throws and
                // lands in the catch below.
                this.fRefPoint = Convert.ToSingle(this.tbRefPoint.Text);
                this.fStartPoint = Convert.ToSingle(this.tbStartPoint.Text);
                this.fEndPoint = Convert.ToSingle(this.tbEndPoint.Text);
                this.m_fStep = Convert.ToSingle(this.tbStep.Text);
                this.fInterval = Convert.ToSingle(this.tbInterval.Text);
                // The combo is a drop-down list, and Load selects index 0, so this is the index of
                // one of the two items.
                this.iComputeDirect = (short) this.cbCompDirect.SelectedIndex;
                int dotIndex = this.tbInterval.Text.IndexOf('.');
                // Works on the raw text. For example, "0.125" has its dot at index 1 and a length
                // of 5, so the result is 3. "1.50" gives 2, and "5" gives 0.
                this.iDecPoint = (dotIndex < 0) ? 0 : ((this.tbInterval.Text.Length - dotIndex) - 1);
                fSpan = this.fEndPoint - this.fStartPoint;
                if (fSpan < 0f)
                {
                    // The absolute span makes an end point below the start point count the same
                    // way.
                    fSpan *= -1f;
                }
                // Counts both endpoints, with the division truncated. For example, start 0, end
                // 100, step 10 gives 100/10 + 1 = 11. Start 0, end 95, step 10 gives 9 + 1 = 10.
                // The step's sign is dropped, as the span's; a zero step throws.
                this.iTargetCounts = ((int) (((decimal) fSpan) / Math.Abs((decimal) this.m_fStep))) + 1;
                // Setting DialogResult closes the modal dialog. This line is reached only when
                // every conversion and the count succeed.
                base.DialogResult = DialogResult.OK;
            }
            catch
            {
                // Key "151" must exist, or this handler throws from inside the catch.
                MessageBox.Show(CLangGlobal.m_dictLanguage["151"]);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void FormDataCompInput_Load(object sender, EventArgs e)
        {
            this.InitializeFont();
            // This must follow InitializeFont, which adds the items; index 0 on an empty combo
            // would throw.
            this.cbCompDirect.SelectedIndex = 0;
        }

        /// <summary>
        /// Each call appends two more combo items, so it is meant to run once per form.
        /// </summary>
        public void InitializeFont()
        {
            this.Font = GlobalParam.font;
            foreach (Control control in this.Controls)
            {
                control.Font = this.Font;
                // Top-level controls are set here; SetControlFont then reaches their nested
                // children.
                this.SetControlFont(control, this.Font);
            }
            base.Text = CLangGlobal.m_dictLanguage["149"];
            this.lblRefPoint.Text = CLangGlobal.m_dictLanguage["92"];
            this.lblStartPoint.Text = CLangGlobal.m_dictLanguage["93"];
            this.lblEndPoint.Text = CLangGlobal.m_dictLanguage["94"];
            this.labelStep.Text = CLangGlobal.m_dictLanguage["21"];
            this.lblInterval.Text = CLangGlobal.m_dictLanguage["86"] + "(mm)";
            this.lblCompDirect.Text = CLangGlobal.m_dictLanguage["85"];
            // Apply reads SelectedIndex, not MyItem.value, so the order of these two items decides
            // the values 0 and 1.
            this.cbCompDirect.Items.Add(new MyItem(CLangGlobal.m_dictLanguage["82"], "0"));
            this.cbCompDirect.Items.Add(new MyItem(CLangGlobal.m_dictLanguage["150"], "1"));
            this.btnApply.Text = CLangGlobal.m_dictLanguage["70"];
            this.btnCancel.Text = CLangGlobal.m_dictLanguage["71"];
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormDataCompInput));
            this.lblInterval = new Label();
            this.lblEndPoint = new Label();
            this.lblStartPoint = new Label();
            this.lblRefPoint = new Label();
            this.labelStep = new Label();
            this.tbRefPoint = new TextBox();
            this.tbStartPoint = new TextBox();
            this.tbEndPoint = new TextBox();
            this.tbStep = new TextBox();
            this.tbInterval = new TextBox();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.lblCompDirect = new Label();
            this.cbCompDirect = new ComboBox();
            base.SuspendLayout();
            this.lblInterval.AutoSize = true;
            this.lblInterval.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInterval.Location = new Point(14, 0x90);
            this.lblInterval.Margin = new Padding(4, 0, 4, 0);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new Size(0x81, 0x13);
            this.lblInterval.TabIndex = 0x2f;
            this.lblInterval.Text = "補償點單位(mm)";
            this.lblEndPoint.AutoSize = true;
            this.lblEndPoint.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblEndPoint.Location = new Point(14, 80);
            this.lblEndPoint.Margin = new Padding(4, 0, 4, 0);
            this.lblEndPoint.Name = "lblEndPoint";
            this.lblEndPoint.Size = new Size(0x49, 0x13);
            this.lblEndPoint.TabIndex = 0x2e;
            this.lblEndPoint.Text = "補償終點";
            this.lblStartPoint.AutoSize = true;
            this.lblStartPoint.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStartPoint.Location = new Point(14, 0x30);
            this.lblStartPoint.Margin = new Padding(4, 0, 4, 0);
            this.lblStartPoint.Name = "lblStartPoint";
            this.lblStartPoint.Size = new Size(0x49, 0x13);
            this.lblStartPoint.TabIndex = 0x2d;
            this.lblStartPoint.Text = "補償起點";
            this.lblRefPoint.AutoSize = true;
            this.lblRefPoint.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblRefPoint.Location = new Point(14, 0x10);
            this.lblRefPoint.Margin = new Padding(4, 0, 4, 0);
            this.lblRefPoint.Name = "lblRefPoint";
            this.lblRefPoint.Size = new Size(0x59, 0x13);
            this.lblRefPoint.TabIndex = 0x2c;
            this.lblRefPoint.Text = "參考點位置";
            this.labelStep.AutoSize = true;
            this.labelStep.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelStep.Location = new Point(14, 0x70);
            this.labelStep.Margin = new Padding(4, 0, 4, 0);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new Size(0x49, 0x13);
            this.labelStep.TabIndex = 0x2b;
            this.labelStep.Text = "量測間距";
            this.tbRefPoint.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.tbRefPoint.Location = new Point(150, 0x10);
            this.tbRefPoint.Name = "tbRefPoint";
            this.tbRefPoint.Size = new Size(0x7c, 0x1b);
            this.tbRefPoint.TabIndex = 0x30;
            this.tbRefPoint.KeyPress += new KeyPressEventHandler(this.tbRefPoint_KeyPress);
            this.tbStartPoint.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.tbStartPoint.Location = new Point(150, 0x30);
            this.tbStartPoint.Name = "tbStartPoint";
            this.tbStartPoint.Size = new Size(0x7c, 0x1b);
            this.tbStartPoint.TabIndex = 0x31;
            this.tbStartPoint.KeyPress += new KeyPressEventHandler(this.tbStartPoint_KeyPress);
            this.tbEndPoint.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.tbEndPoint.Location = new Point(150, 80);
            this.tbEndPoint.Name = "tbEndPoint";
            this.tbEndPoint.Size = new Size(0x7c, 0x1b);
            this.tbEndPoint.TabIndex = 50;
            this.tbEndPoint.KeyPress += new KeyPressEventHandler(this.tbEndPoint_KeyPress);
            this.tbStep.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.tbStep.Location = new Point(150, 0x70);
            this.tbStep.Name = "tbStep";
            this.tbStep.Size = new Size(0x7c, 0x1b);
            this.tbStep.TabIndex = 0x33;
            this.tbStep.KeyPress += new KeyPressEventHandler(this.tbStep_KeyPress);
            this.tbInterval.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.tbInterval.Location = new Point(150, 0x91);
            this.tbInterval.Name = "tbInterval";
            this.tbInterval.Size = new Size(0x7c, 0x1b);
            this.tbInterval.TabIndex = 0x34;
            this.tbInterval.KeyPress += new KeyPressEventHandler(this.tbInterval_KeyPress);
            this.btnApply.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.btnApply.Location = new Point(0x12, 0xe4);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(0x56, 0x20);
            this.btnApply.TabIndex = 0x35;
            this.btnApply.Text = "確認";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            this.btnCancel.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x88);
            this.btnCancel.Location = new Point(0xbc, 0xe4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x56, 0x20);
            this.btnCancel.TabIndex = 0x36;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.lblCompDirect.AutoSize = true;
            this.lblCompDirect.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCompDirect.Location = new Point(14, 180);
            this.lblCompDirect.Margin = new Padding(4, 0, 4, 0);
            this.lblCompDirect.Name = "lblCompDirect";
            this.lblCompDirect.Size = new Size(0x69, 0x13);
            this.lblCompDirect.TabIndex = 0x37;
            this.lblCompDirect.Text = "資料計算類型";
            this.cbCompDirect.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCompDirect.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cbCompDirect.FormattingEnabled = true;
            this.cbCompDirect.Location = new Point(150, 180);
            this.cbCompDirect.Margin = new Padding(4, 5, 4, 5);
            this.cbCompDirect.Name = "cbCompDirect";
            this.cbCompDirect.Size = new Size(0x7c, 0x1b);
            this.cbCompDirect.TabIndex = 0x38;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x12e, 280);
            base.Controls.Add(this.cbCompDirect);
            base.Controls.Add(this.lblCompDirect);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnApply);
            base.Controls.Add(this.tbInterval);
            base.Controls.Add(this.tbStep);
            base.Controls.Add(this.tbEndPoint);
            base.Controls.Add(this.tbStartPoint);
            base.Controls.Add(this.tbRefPoint);
            base.Controls.Add(this.lblInterval);
            base.Controls.Add(this.lblEndPoint);
            base.Controls.Add(this.lblStartPoint);
            base.Controls.Add(this.lblRefPoint);
            base.Controls.Add(this.labelStep);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "FormDataCompInput";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormDataCompInput";
            base.Load += new EventHandler(this.FormDataCompInput_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Recurses depth-first so that controls inside containers at any depth get the same font.
        /// </summary>
        private void SetControlFont(Control control, Font font)
        {
            foreach (Control control2 in control.Controls)
            {
                control2.Font = font;
                if (control2.HasChildren)
                {
                    this.SetControlFont(control2, font);
                }
            }
        }

        private void tbEndPoint_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, backspace, '-' and '.' get through. Their position and count are not
            // checked, so text such as "1.2.3" still reaches Apply and fails there.
            if ((((e.KeyChar < '0') || (e.KeyChar > '9')) && (e.KeyChar != '\b')) && ((e.KeyChar != '-') && (e.KeyChar != '.')))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same key filter as the end point box.
        /// </summary>
        private void tbInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar < '0') || (e.KeyChar > '9')) && (e.KeyChar != '\b')) && ((e.KeyChar != '-') && (e.KeyChar != '.')))
            {
                e.Handled = true;
            }
        }

        private void tbRefPoint_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar < '0') || (e.KeyChar > '9')) && (e.KeyChar != '\b')) && ((e.KeyChar != '-') && (e.KeyChar != '.')))
            {
                e.Handled = true;
            }
        }

        private void tbStartPoint_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar < '0') || (e.KeyChar > '9')) && (e.KeyChar != '\b')) && ((e.KeyChar != '-') && (e.KeyChar != '.')))
            {
                e.Handled = true;
            }
        }

        private void tbStep_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar < '0') || (e.KeyChar > '9')) && (e.KeyChar != '\b')) && ((e.KeyChar != '-') && (e.KeyChar != '.')))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The combo box shows ToString, so the localized text is displayed while value holds "0"
        /// or "1".
        /// </summary>
        public class MyItem
        {
            public string text;
            public string value;

            public MyItem(string text, string value)
            {
                this.text = text;
                this.value = value;
            }

            public override string ToString()
            {
                return this.text;
            }
        }
    }
}
