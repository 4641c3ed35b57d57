namespace ChaosDesktopExcelAddin.Properties
{
    /// <summary>
    /// The add-in's user settings: form bounds, the last ProjectWise folder and the save message switch.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FormMetadataExchangeLeft
        {
            get => (string)this["FormMetadataExchangeLeft"];
            set => this["FormMetadataExchangeLeft"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FormMetadataExchangeTop
        {
            get => (string)this["FormMetadataExchangeTop"];
            set => this["FormMetadataExchangeTop"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FormMetadataExchangeWidth
        {
            get => (string)this["FormMetadataExchangeWidth"];
            set => this["FormMetadataExchangeWidth"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FormMetadataExchangeHeight
        {
            get => (string)this["FormMetadataExchangeHeight"];
            set => this["FormMetadataExchangeHeight"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FormSettingsExchangeLeft
        {
            get => (string)this["FormSettingsExchangeLeft"];
            set => this["FormSettingsExchangeLeft"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FormSettingsExchangeTop
        {
            get => (string)this["FormSettingsExchangeTop"];
            set => this["FormSettingsExchangeTop"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FormSettingsExchangeWidth
        {
            get => (string)this["FormSettingsExchangeWidth"];
            set => this["FormSettingsExchangeWidth"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FormSettingsExchangeHeight
        {
            get => (string)this["FormSettingsExchangeHeight"];
            set => this["FormSettingsExchangeHeight"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("0")]
        public int ProjectWiseLastSelectedProjectID
        {
            get => (int)this["ProjectWiseLastSelectedProjectID"];
            set => this["ProjectWiseLastSelectedProjectID"] = value;
        }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool showSocketSaveErrorMessage
        {
            get => (bool)this["showSocketSaveErrorMessage"];
            set => this["showSocketSaveErrorMessage"] = value;
        }
    }
}
