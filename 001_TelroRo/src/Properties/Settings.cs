/*
 * Declares per-user settings kept through ApplicationSettingsBase. Each property reads and writes
 * its value by name through the base indexer. A property's attribute default applies until another
 * value is stored.
 */
using System.Configuration;

namespace CNCNetwork.Properties
{
    /// <summary>
    /// User settings: the last CNC folder, the shared root, the chosen network adapter, the
    /// language index, and the font name and size.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so its indexer can be used from more than one
        /// thread, and every caller reaches it through Default.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string m_strDefaultRemoteDir
        {
            get { return (string)this["m_strDefaultRemoteDir"]; }
            set { this["m_strDefaultRemoteDir"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string m_strDefaultShareRoot
        {
            get { return (string)this["m_strDefaultShareRoot"]; }
            set { this["m_strDefaultShareRoot"] = value; }
        }

        /// <summary>
        /// The indexer returns object, so these casts depend on the stored value matching the
        /// property type. The string defaults "0" and "9" are converted to int according to the
        /// property type.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int m_nSelectedNetAdaptorIndex
        {
            get { return (int)this["m_nSelectedNetAdaptorIndex"]; }
            set { this["m_nSelectedNetAdaptorIndex"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int m_nCurLanSel
        {
            get { return (int)this["m_nCurLanSel"]; }
            set { this["m_nCurLanSel"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Tahoma")]
        public string FontName
        {
            get { return (string)this["FontName"]; }
            set { this["FontName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("9")]
        public int FontSize
        {
            get { return (int)this["FontSize"]; }
            set { this["FontSize"] = value; }
        }
    }
}
