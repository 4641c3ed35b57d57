/*
 * A dialog that shows project shortcuts on tabs and, on OK, opens the focused project and loads
 * the metadata mapping from its folder. The caller fills tabControlProjects, and each page's Tag
 * must hold that page's ProjectsGridControl, because that is the only place OkButton_Click looks
 * for the selection. The dialog returns OK only after both the project and its mapping have
 * loaded. After that, _metadataExchangeSettings is never null.
 */
using Bratenix.ChaosProjectKernal;
using ChaosDesktopCommonCode;
using ChaosDesktopCommonCode.Classes;
using ChaosDesktopCommonCode.ProjectWise;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ListAllChaosDesktopProjects.Controls
{
    /// <summary>
    /// Lets the user pick a project from the shortcut tabs. OK opens the focused project into
    /// AddInEngine.Project and reads its metadata mapping into _metadataExchangeSettings.
    /// </summary>
    public class FormSelectChaosProject2 : XtraForm
    {
        /// <summary>
        /// Public so the caller can add the tab pages before it shows the dialog.
        /// </summary>
        public XtraTabControl tabControlProjects;
        /// <summary>
        /// The caller reads this after ShowDialog returns OK. When the folder has no mapping file,
        /// it holds an empty set list.
        /// </summary>
        public MetadataLookup _metadataExchangeSettings;

        public FormSelectChaosProject2()
        {
            Text = "Chaos Desktop";
            ClientSize = new System.Drawing.Size(600, 400);
            StartPosition = FormStartPosition.CenterScreen;
            tabControlProjects = new XtraTabControl { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new SimpleButton { Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_CANCEL, DialogResult = DialogResult.Cancel };
            // OK gets no DialogResult of its own, so pressing it does not close the form. Only the
            // handler closes it, and only after a successful load.
            var ok = new SimpleButton { Text = "OK" };
            ok.Click += OkButton_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(tabControlProjects);
            Controls.Add(buttons);
            // Enter runs OkButton_Click and Esc acts as Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // No selected page, a Tag that isn't a ProjectsGridControl, or no focused project each
            // gives null, and the click then does nothing.
            var project = (tabControlProjects.SelectedTabPage?.Tag as ProjectsGridControl)?.FocusedProject;
            if (project == null)
                return;
            try
            {
                AddInEngine.Project = new Project(project.Path);
                // A null result means the folder has no mapping file. The empty list lets later
                // code bind to it without null checks.
                _metadataExchangeSettings = PWMethods.GetProjectWiseMetadataMappings(AddInEngine.Project.Path) ??
                                            new MetadataLookup { PropertySets = new BindingList<PropertySet>() };
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here leaves DialogResult unset, so the dialog stays open and the user
                // can pick again or cancel.
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
