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

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            // Mono stacks a child that is shown below the windows a list view draws its items in,
            // and BringToFront leaves it there. Parenting the box again stacks it above them.
            Control parent = Parent;
            if (value && parent is ListView)
            {
                Parent = null;
                Parent = parent;
            }
        }
    }
}
