/*
 * A toolbar separator that starts disabled and exposes Enabled as a direct pass-through to the
 * base property.
 */
using System.Windows.Forms;

namespace MLCEditor
{
    class MyToolStripSeparator : ToolStripSeparator
    {
        public MyToolStripSeparator()
        {
            base.Enabled = false;
        }
        new public bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
    }
}
