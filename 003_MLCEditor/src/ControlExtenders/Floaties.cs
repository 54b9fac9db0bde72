/*
 * A list of floaties that returns the entry whose DockState.Container equals the given control, or
 * null when none matches.
 */
using System;
using System.Collections.Generic;

namespace ControlExtenders
{
    public class Floaties : List<IFloaty>
    {
        public IFloaty Find(System.Windows.Forms.Control container)
        {
            foreach (Floaty floaty in this)
            {
                if (floaty.DockState.Container.Equals(container))
                    return floaty;
            }
            return null;
        }
    }
}
