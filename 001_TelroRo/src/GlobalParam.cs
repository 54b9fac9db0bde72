using System.Drawing;

namespace TelroRo
{
    /// <summary>
    /// The font chosen on the settings tab, shared by the whole program and handed to the editor.
    /// </summary>
    public static class GlobalParam
    {
        public static Font font;
    }
}
