namespace MLCEditor.Properties
{
    /// <summary>
    /// The editor's user settings (window placement, view options, colours, recent files,
    /// addresses), kept per user and written by Save.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SystemLanguage
        {
            get
            {
                return ((string)(this["SystemLanguage"]));
            }
            set
            {
                this["SystemLanguage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public short SystemVersion
        {
            get
            {
                return ((short)(this["SystemVersion"]));
            }
            set
            {
                this["SystemVersion"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastFileName
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastFileName"]));
            }
            set
            {
                this["LastFileName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowCommentCheck
        {
            get
            {
                return ((bool)(this["ShowCommentCheck"]));
            }
            set
            {
                this["ShowCommentCheck"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowSymbolCheck
        {
            get
            {
                return ((bool)(this["ShowSymbolCheck"]));
            }
            set
            {
                this["ShowSymbolCheck"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        public int Width
        {
            get
            {
                return ((int)(this["Width"]));
            }
            set
            {
                this["Width"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("768")]
        public int Height
        {
            get
            {
                return ((int)(this["Height"]));
            }
            set
            {
                this["Height"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public ushort ZoomSize
        {
            get
            {
                return ((ushort)(this["ZoomSize"]));
            }
            set
            {
                this["ZoomSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PromptCommentEdit
        {
            get
            {
                return ((bool)(this["PromptCommentEdit"]));
            }
            set
            {
                this["PromptCommentEdit"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint CheckMultipleOutput
        {
            get
            {
                return ((uint)(this["CheckMultipleOutput"]));
            }
            set
            {
                this["CheckMultipleOutput"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CompileCompletedMessage
        {
            get
            {
                return ((bool)(this["CompileCompletedMessage"]));
            }
            set
            {
                this["CompileCompletedMessage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color LadderBackgroundColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderBackgroundColor"]));
            }
            set
            {
                this["LadderBackgroundColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color LadderColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderColor"]));
            }
            set
            {
                this["LadderColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color LadderTextColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderTextColor"]));
            }
            set
            {
                this["LadderTextColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Blue")]
        public global::System.Drawing.Color LadderSymbolColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderSymbolColor"]));
            }
            set
            {
                this["LadderSymbolColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Blue")]
        public global::System.Drawing.Color LadderCursorColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderCursorColor"]));
            }
            set
            {
                this["LadderCursorColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LimeGreen")]
        public global::System.Drawing.Color LadderMonitorColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderMonitorColor"]));
            }
            set
            {
                this["LadderMonitorColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DarkGreen")]
        public global::System.Drawing.Color LadderSegmentColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderSegmentColor"]));
            }
            set
            {
                this["LadderSegmentColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Green")]
        public global::System.Drawing.Color LadderLineCommentColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderLineCommentColor"]));
            }
            set
            {
                this["LadderLineCommentColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Brown")]
        public global::System.Drawing.Color LadderDeviceCommentColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderDeviceCommentColor"]));
            }
            set
            {
                this["LadderDeviceCommentColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Drawing.Color LadderValueColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderValueColor"]));
            }
            set
            {
                this["LadderValueColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Purple")]
        public global::System.Drawing.Color LadderNCSpecialDeviceColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderNCSpecialDeviceColor"]));
            }
            set
            {
                this["LadderNCSpecialDeviceColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Teal")]
        public global::System.Drawing.Color LadderMLCSpecialDeviceColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["LadderMLCSpecialDeviceColor"]));
            }
            set
            {
                this["LadderMLCSpecialDeviceColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserUICulture
        {
            get
            {
                return ((string)(this["UserUICulture"]));
            }
            set
            {
                this["UserUICulture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TransferComment
        {
            get
            {
                return ((bool)(this["TransferComment"]));
            }
            set
            {
                this["TransferComment"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalIPAddr
        {
            get
            {
                return ((string)(this["LocalIPAddr"]));
            }
            set
            {
                this["LocalIPAddr"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CNCIPAddr
        {
            get
            {
                return ((string)(this["CNCIPAddr"]));
            }
            set
            {
                this["CNCIPAddr"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point LadderFormLastLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["LadderFormLastLocation"]));
            }
            set
            {
                this["LadderFormLastLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 600")]
        public global::System.Drawing.Size LadderFormClientSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["LadderFormClientSize"]));
            }
            set
            {
                this["LadderFormClientSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint LadderFormWindowState
        {
            get
            {
                return ((uint)(this["LadderFormWindowState"]));
            }
            set
            {
                this["LadderFormWindowState"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point DevCommentLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["DevCommentLocation"]));
            }
            set
            {
                this["DevCommentLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600, 400")]
        public global::System.Drawing.Size DevCommentClientSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["DevCommentClientSize"]));
            }
            set
            {
                this["DevCommentClientSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint DeviceCmtFormWindowState
        {
            get
            {
                return ((uint)(this["DeviceCmtFormWindowState"]));
            }
            set
            {
                this["DeviceCmtFormWindowState"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point EditCmtFormLastLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["EditCmtFormLastLocation"]));
            }
            set
            {
                this["EditCmtFormLastLocation"] = value;
            }
        }
    }
}
