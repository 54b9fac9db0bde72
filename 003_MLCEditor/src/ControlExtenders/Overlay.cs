/*
 * A borderless form at 0.3 opacity in the active caption color, shown outside the taskbar at a
 * manual position, with public Dock and DockHostControl fields.
 */
using System.Windows.Forms;

namespace ControlExtenders
{
	internal sealed class Overlay : Form
	{
		// Public Fields:
		public DockStyle Dock;
		public Control   DockHostControl;

		private System.ComponentModel.IContainer components;

		// Construction/Destruction:
		public Overlay()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			
			this.BackColor       = System.Drawing.SystemColors.ActiveCaption;
			this.ControlBox      = false;
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox     = false;
			this.MinimizeBox     = false;
			this.Name            = "Overlay";
			this.Opacity         = 0.3;
			this.ShowIcon        = false;
			this.ShowInTaskbar   = false;
			this.StartPosition   = FormStartPosition.Manual;
			this.Text            = "Overlay";

			this.ResumeLayout(false);
		}
	}
}
