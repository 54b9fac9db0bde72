/*
 * A Panel that enables double buffering when constructed, reducing flicker.
 */
using System.Windows.Forms ;

namespace MLCEditor
{
    class MyDisplay :Panel 
    {
        public MyDisplay()
        {
            DoubleBuffered = true;
            UpdateStyles();
        }
    }    
}
