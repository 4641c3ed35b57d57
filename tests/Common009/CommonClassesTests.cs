/*
 * Tests path folding, registry settings, the global-settings freshness check, the datasource
 * selector and skin colours against the PWDatasources fixture. Each test instance points
 * UserProfile, AppData, Temp and ProgramData at folders under the system temp path, so the path
 * tests get predictable folders. Dispose restores the earlier values and logs out of the active
 * datasource. Login opens a session on the "plain" datasource, which the settings and selector
 * tests need before they call ProjectWise functions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes;
using Bratenix.Common.Classes.GenericHelperFunctions;
using Bratenix.Common.Classes.User_Controls;
using Bratenix.PWwrapper;
using DevExpress.LookAndFeel;
using Microsoft.Win32;
using Tests.PWwrapper;
using Xunit;

namespace Tests.Common009
{
    public class CommonClassesTests : IClassFixture<PWDatasources>, IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own home path; the
        /// folder itself is never created here.
        /// </summary>
        private readonly string home = Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Holds each variable's earlier value, or null when it was unset. Dispose writes these
        /// back, and writing null removes the variable again.
        /// </summary>
        private readonly Dictionary<string, string> saved = new Dictionary<string, string>();

        public CommonClassesTests(PWDatasources ds)
        {
            // The folders a Windows client names by %AppData%, %UserProfile%, %ProgramData% and %Temp%.
            SetVariable("UserProfile", home);
            SetVariable("AppData", Path.Combine(home, "AppData", "Roaming"));
            SetVariable("Temp", Path.Combine(home, "AppData", "Local", "Temp"));
            // Unlike the other three, ProgramData is one shared folder under the temp root rather
            // than one per test.
            SetVariable("ProgramData", Path.Combine(Path.GetTempPath(), "ProgramData"));
        }

        private void SetVariable(string name, string value)
        {
            saved[name] = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, value);
        }

        public void Dispose()
        {
            foreach (var variable in saved)
                Environment.SetEnvironmentVariable(variable.Key, variable.Value);
            PWSession.aaApi_LogoutByHandle(PWConnection.aaApi_GetActiveDatasource());
        }

        private static PWSession Login()
        {
            return new PWSession(IntPtr.Zero, new DataSourceInfo("plain", "plain"), "anna", "secret", false);
        }

        [Fact]
        public void PathUnderTempTakesTheTempFormAndExpandsBack()
        {
            string file = Path.Combine(home, "AppData", "Local", "Temp", "cfg", "ProjectWiseSettings.xml");
            string form = SystemClientEnvironment.SetIfEnvironmentPath(file);
            // The file lies under both %Temp% and %UserProfile%, and the longer %Temp% prefix is
            // the one expected. Expanding the result must give back the exact original path.
            Assert.Equal("%Temp%" + Path.DirectorySeparatorChar + "cfg" + Path.DirectorySeparatorChar + "ProjectWiseSettings.xml", form);
            Assert.Equal(file, SystemClientEnvironment.GetIfEnvironmentPath(form));
        }

        [Fact]
        public void PathUnderAppDataEndsAsUserProfileForm()
        {
            string file = Path.Combine(home, "AppData", "Roaming", "x.xml");
            // AppData lies inside the home folder, and the expected form is %UserProfile%, not
            // %AppData%.
            Assert.Equal("%UserProfile%" + file.Substring(home.Length), SystemClientEnvironment.SetIfEnvironmentPath(file));
            // Expansion must match the variable name regardless of case and leave the forward
            // slash as written.
            Assert.Equal(Path.Combine(home, "AppData", "Roaming") + "/y", SystemClientEnvironment.GetIfEnvironmentPath("%appdata%/y"));
            Assert.Equal("", SystemClientEnvironment.GetIfEnvironmentPath(null));
        }

        [Fact]
        public void RegistrySettingRoundTripsAndEmptyGivesDefault()
        {
            CommonWindowsRegistry.SetValue("TestSetting", "C:/settings.xml", RegistryValueKind.String);
            Assert.Equal("C:/settings.xml", CommonWindowsRegistry.GetValue("TestSetting", "none"));
            CommonWindowsRegistry.SetValue("TestSetting", "", RegistryValueKind.String);
            // After an empty string is stored, reading gives the caller's default rather than the
            // empty value.
            Assert.Equal("none", CommonWindowsRegistry.GetValue("TestSetting", "none"));
        }

        [Fact]
        public void GlobalSettingsAreUpToDateOnlyWhenTheSavedDateMatches()
        {
            Login();
            // A random eight-character suffix gives a new folder on each run, so repeated runs do
            // not collide.
            BratenixFolder.CreatePWFolder("G" + Guid.NewGuid().ToString("N").Substring(0, 8), 1, 1, "anna", 1, out int folder);
            string file = Path.Combine(Path.GetTempPath(), "ProjectWiseSettings.xml");
            File.WriteAllText(file, "<settings/>");
            int doc = 0, attr = 0;
            // Stores the settings file as a document in that folder. Its id and folder id are what
            // the settings point at below.
            Assert.True(PWDocument.aaApi_CreateDocument(ref doc, folder, 0, 0, 0, 0, 0, 0, file, "ProjectWiseSettings.xml", "Global settings", "", "", false, 0, out string work, ref attr));

            // "old" cannot match the stored document's date, so the check must report storage as
            // set but the local copy as stale, along with the saving user and role.
            var settings = new ProjectWiseSettingsXML { StorageGlobalSettings = new PWSettingsStorage { ProjectID = folder, DocumentID = doc, DateLastSaved = "old" } };
            GlobalSettingCheckResult result = GlobalSettingsProjectWiseStorage.IsLocalSettingsUpToDate(in settings);
            Assert.True(result.IsGlobalStorageSet);
            Assert.False(result.IsLocalSettingUpToDate);
            Assert.Equal("anna (Designer)", result.UserLastSaved);

            // Copying back the date the check reported makes the two dates match, which must count
            // as up to date.
            settings.StorageGlobalSettings.DateLastSaved = result.DateLastSaved;
            Assert.True(GlobalSettingsProjectWiseStorage.IsLocalSettingsUpToDate(in settings).IsLocalSettingUpToDate);

            // An id the test never created must make the check report no global storage at all.
            settings.StorageGlobalSettings.DocumentID = doc + 1000;
            Assert.False(GlobalSettingsProjectWiseStorage.IsLocalSettingsUpToDate(in settings).IsGlobalStorageSet);
        }

        [Fact]
        public void DatasourceSelectorPicksDatasourceAndFillsTheLoggedInUser()
        {
            var sources = new List<DataSourceInfo> { new DataSourceInfo("plain", "plain"), new DataSourceInfo("sso", "sso") };
            using (var selector = new DatasourceSelector())
            {
                selector.DataSources(sources);
                selector.lookUpEditDataSources.EditValue = sources[0];
                Assert.Same(sources[0], selector.GetSelectedDataSource());

                PWSession session = Login();
                selector.FillLogInInfo(session);
                // After login, the selector's second button must switch its caption to LOGOUT.
                Assert.Equal("LOGOUT", selector.lookUpEditDataSources.Properties.Buttons[1].Caption);
                Assert.Equal("anna", session.UserInfo.Name);
                Assert.Equal("anna@example.org", session.UserInfo.Email);
                Assert.Equal("anna", CommonWindowsRegistry.GetValue("Account", ""));
                // The password is kept in the registry under TempPassword but must not equal the
                // plain password.
                Assert.NotEqual(session.Password, CommonWindowsRegistry.GetValue("TempPassword", ""));
            }
        }

        [Fact]
        public void DarkSkinsGiveTheDisabledTextColour()
        {
            Color text = Color.Empty, back = Color.Empty;
            try
            {
                UserLookAndFeel.Default.SkinName = "Office 2013 Dark Gray";
                GUIColors.GetSkinColorsDisable(ref text, ref back);
                // Under Dark Gray the disabled text colour must be ControlText, and under Black it
                // must be GrayText.
                Assert.Equal(SystemColors.ControlText, text);
                Assert.Equal(SystemColors.GrayText, GUIColors.SetDisabledForeColor());
                UserLookAndFeel.Default.SkinName = "Office 2019 Black";
                GUIColors.GetSkinColorsDisable(ref text, ref back);
                Assert.Equal(SystemColors.GrayText, text);
            }
            finally
            {
                // Resets the shared default skin so that later tests do not run under a dark skin.
                UserLookAndFeel.Default.SkinName = "Basic";
            }
        }
    }
}
