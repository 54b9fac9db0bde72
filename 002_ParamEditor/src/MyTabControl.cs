/*
 * A tab control that turns on double buffering when constructed, to reduce flicker.
 */
using System.Windows.Forms;

namespace ParamEditor
{
    class MyTabControl : TabControl
    {
        public MyTabControl() : base()
        {
            this.DoubleBuffered = true;
        }
    }
}
