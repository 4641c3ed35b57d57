namespace ChaosDesktopWordAddin.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormMetadataExchangeLeft {
            get {
                return ((string)(this["FormMetadataExchangeLeft"]));
            }
            set {
                this["FormMetadataExchangeLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormMetadataExchangeTop {
            get {
                return ((string)(this["FormMetadataExchangeTop"]));
            }
            set {
                this["FormMetadataExchangeTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormMetadataExchangeWidth {
            get {
                return ((string)(this["FormMetadataExchangeWidth"]));
            }
            set {
                this["FormMetadataExchangeWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormMetadataExchangeHeight {
            get {
                return ((string)(this["FormMetadataExchangeHeight"]));
            }
            set {
                this["FormMetadataExchangeHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormSettingsExchangeLeft {
            get {
                return ((string)(this["FormSettingsExchangeLeft"]));
            }
            set {
                this["FormSettingsExchangeLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormSettingsExchangeTop {
            get {
                return ((string)(this["FormSettingsExchangeTop"]));
            }
            set {
                this["FormSettingsExchangeTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormSettingsExchangeWidth {
            get {
                return ((string)(this["FormSettingsExchangeWidth"]));
            }
            set {
                this["FormSettingsExchangeWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormSettingsExchangeHeight {
            get {
                return ((string)(this["FormSettingsExchangeHeight"]));
            }
            set {
                this["FormSettingsExchangeHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ProjectWiseLastSelectedProjectID {
            get {
                return ((int)(this["ProjectWiseLastSelectedProjectID"]));
            }
            set {
                this["ProjectWiseLastSelectedProjectID"] = value;
            }
        }
    }
}
