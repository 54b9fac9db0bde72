/*
 * Holds the editor's configuration through .NET application settings. One shared instance is
 * reached through Default, and each property reads or writes its value through the base class's
 * string-keyed indexer. ExcelHeader is application-scoped and read-only. FontName and FontSize are
 * user-scoped and can be changed at run time.
 */
namespace ParamEditor.Properties
{
    /// <summary>
    /// The user's settings, kept per user by the .NET settings store.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that property access from several threads is
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Written first into every Excel export: it opens the SpreadsheetML workbook and defines
        /// the style sStr; the exports add the worksheets and the closing tag.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n" +
            "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" " +
            "xmlns:x=\"urn:schemas-microsoft-com:office:excel\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n" +
            "<Styles><Style ss:ID=\"sStr\"><Alignment ss:Vertical=\"Center\"/></Style></Styles>\n")]
        public string ExcelHeader
        {
            get
            {
                // The indexer returns object, so the value is cast; until a value is stored, it
                // comes from the default attribute string.
                return ((string)(this["ExcelHeader"]));
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tahoma")]
        public string FontName
        {
            get
            {
                return ((string)(this["FontName"]));
            }
            set
            {
                // Setting changes only the in-memory value; the settings store keeps user-scoped
                // values only after Save on the base class.
                this["FontName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public float FontSize
        {
            get
            {
                // The default string "12" is converted to float, so this cast gets 12f.
                return ((float)(this["FontSize"]));
            }
            set
            {
                this["FontSize"] = value;
            }
        }
    }
}
