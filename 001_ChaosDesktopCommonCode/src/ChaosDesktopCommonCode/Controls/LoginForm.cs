using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes.GenericHelperFunctions;
using Bratenix.Common.Classes.User_Controls;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;
using PWwrapper.FunctionCalls;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Bratenix.ProjectWiseIntegration
{
    /// <summary>
    /// ProjectWise login: the user picks a datasource (the one the document names is preselected)
    /// and the selector's Log In opens a session on it, kept in _PWSession.
    /// </summary>
    public class LoginForm : XtraForm
    {
        public PWSession _PWSession;
        private readonly DatasourceSelector datasourceSelector;

        public LoginForm(Project project, string datasource)
        {
            Text = "ProjectWise";
            ClientSize = new System.Drawing.Size(500, 120);
            StartPosition = FormStartPosition.CenterScreen;
            datasourceSelector = new DatasourceSelector { Dock = DockStyle.Fill };
            var dataSources = ProjectWiseConnection.LoadProjectWiseDataSources(out bool isPWInstalled);
            datasourceSelector.DataSources(dataSources);
            datasourceSelector.lookUpEditDataSources.EditValue = dataSources.FirstOrDefault(d => d.DatasourceName == datasource) ?? dataSources.FirstOrDefault();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new SimpleButton { Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_CANCEL, DialogResult = DialogResult.Cancel };
            datasourceSelector.lookUpEditDataSources.ButtonClick += LogIn_ButtonClick;
            buttons.Controls.Add(cancel);
            Controls.Add(datasourceSelector);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        private void LogIn_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if ((string)e.Button.Tag != "LOGIN") return;
            try
            {
                // The account and temporary password the selector stored at the last login.
                _PWSession = new PWSession(Handle, datasourceSelector.GetSelectedDataSource(), CommonWindowsRegistry.GetValue("Account", ""), StoredTempPassword(), datasourceSelector.LogInAs.Checked);
                datasourceSelector.FillLogInInfo(_PWSession);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The selector stores the temporary password encrypted for this user; one that can't be
        /// decrypted (none, or one stored as plain text before) gives "".
        /// </summary>
        private static string StoredTempPassword()
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(CommonWindowsRegistry.GetValue("TempPassword", "")), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
