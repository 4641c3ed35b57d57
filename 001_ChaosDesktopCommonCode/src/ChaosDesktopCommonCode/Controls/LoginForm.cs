using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes.User_Controls;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;
using PWwrapper.FunctionCalls;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Bratenix.ProjectWiseIntegration
{
    /// <summary>
    /// ProjectWise login: the user picks a datasource (the one the document names is preselected)
    /// and OK opens a session on it, kept in _PWSession.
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
            var ok = new SimpleButton { Text = "OK" };
            ok.Click += OkButton_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(datasourceSelector);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                _PWSession = new PWSession(Handle, datasourceSelector.GetSelectedDataSource(), "", "", datasourceSelector.LogInAs.Checked);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
