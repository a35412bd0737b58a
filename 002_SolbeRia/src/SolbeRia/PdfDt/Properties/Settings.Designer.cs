namespace SolbeRia.PdfDt.Properties {
    /// <summary>
    ///   The user settings that Main restores at start and saves when it closes.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Language {
            get {
                return ((string)(this["Language"]));
            }
            set {
                this["Language"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int OptQuality {
            get {
                return ((int)(this["OptQuality"]));
            }
            set {
                this["OptQuality"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int OptProfile {
            get {
                return ((int)(this["OptProfile"]));
            }
            set {
                this["OptProfile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int OptCompatibility {
            get {
                return ((int)(this["OptCompatibility"]));
            }
            set {
                this["OptCompatibility"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int OptOCR {
            get {
                return ((int)(this["OptOCR"]));
            }
            set {
                this["OptOCR"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowHelpDialog {
            get {
                return ((bool)(this["ShowHelpDialog"]));
            }
            set {
                this["ShowHelpDialog"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowInfo {
            get {
                return ((bool)(this["ShowInfo"]));
            }
            set {
                this["ShowInfo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LayoutWindowMaximized {
            get {
                return ((bool)(this["LayoutWindowMaximized"]));
            }
            set {
                this["LayoutWindowMaximized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        public global::System.Drawing.Size LayoutWindowSize {
            get {
                return ((global::System.Drawing.Size)(this["LayoutWindowSize"]));
            }
            set {
                this["LayoutWindowSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        public global::System.Drawing.Point LayoutWindowPosition {
            get {
                return ((global::System.Drawing.Point)(this["LayoutWindowPosition"]));
            }
            set {
                this["LayoutWindowPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultInputFolder {
            get {
                return ((string)(this["DefaultInputFolder"]));
            }
            set {
                this["DefaultInputFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultOutputFolder {
            get {
                return ((string)(this["DefaultOutputFolder"]));
            }
            set {
                this["DefaultOutputFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PredefindedInputFolder1 {
            get {
                return ((string)(this["PredefindedInputFolder1"]));
            }
            set {
                this["PredefindedInputFolder1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PredefindedInputFolder2 {
            get {
                return ((string)(this["PredefindedInputFolder2"]));
            }
            set {
                this["PredefindedInputFolder2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PredefindedInputFolder3 {
            get {
                return ((string)(this["PredefindedInputFolder3"]));
            }
            set {
                this["PredefindedInputFolder3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PredefindedInputFolder4 {
            get {
                return ((string)(this["PredefindedInputFolder4"]));
            }
            set {
                this["PredefindedInputFolder4"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PredefindedInputFolder5 {
            get {
                return ((string)(this["PredefindedInputFolder5"]));
            }
            set {
                this["PredefindedInputFolder5"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PredefindedInputFolder6 {
            get {
                return ((string)(this["PredefindedInputFolder6"]));
            }
            set {
                this["PredefindedInputFolder6"] = value;
            }
        }
    }
}
