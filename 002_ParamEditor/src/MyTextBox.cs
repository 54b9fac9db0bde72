using System.Windows.Forms;

namespace ParamEditor
{
    class MyTextBox : TextBox
    {
        public MyTextBox() : base()
        {
            // Double buffering keeps the box from flickering when its text is updated often.
            this.DoubleBuffered = true;
        }
    }
}
