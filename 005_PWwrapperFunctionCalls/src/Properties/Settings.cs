/*
 * User-scoped settings FormSettingsLeft, Top, Width and Height, plus SelectedProjectWiseID, behind
 * a synchronized Default instance. Each property reads and writes the settings indexer under its
 * own name, so renaming a property changes its stored key. The four strings default to empty, so
 * readers must handle an empty value before parsing; the ID defaults to -1.
 */
using System.Configuration;

namespace PWwrapper.FunctionCalls.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")]
        public string FormSettingsLeft { get => (string)this[nameof(FormSettingsLeft)]; set => this[nameof(FormSettingsLeft)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FormSettingsTop { get => (string)this[nameof(FormSettingsTop)]; set => this[nameof(FormSettingsTop)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FormSettingsWidth { get => (string)this[nameof(FormSettingsWidth)]; set => this[nameof(FormSettingsWidth)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FormSettingsHeight { get => (string)this[nameof(FormSettingsHeight)]; set => this[nameof(FormSettingsHeight)] = value; }

        [UserScopedSetting, DefaultSettingValue("-1")]
        public int SelectedProjectWiseID { get => (int)this[nameof(SelectedProjectWiseID)]; set => this[nameof(SelectedProjectWiseID)] = value; }
    }
}
