using System.Configuration;
using System.Drawing;

namespace HugeTextEditor.Properties
{
    /// <summary>
    /// User settings of the editor: the editor font and colour, and the encoding choice
    /// (0 for the system default, 1 for ASCII).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        public Font Font
        {
            get { return (Font)this["Font"]; }
            set { this["Font"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public uint Encoding
        {
            get { return (uint)this["Encoding"]; }
            set { this["Encoding"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Black")]
        public Color FontColor
        {
            get { return (Color)this["FontColor"]; }
            set { this["FontColor"] = value; }
        }
    }
}
