/*
 * Handles the ProjectWise buttons of the settings import form: loading the global settings from
 * ProjectWise, saving them back, and picking a rich project through the ProjectWise project
 * selection dialog. Saving first applies pending form edits through simpleButtonApply_Click, then
 * saves, reloads and refreshes the ProjectWise control text, in that order. The rich project
 * picker maps the chosen work area to its rich project, selects it, and writes its name and ID
 * into the selected datasource. Edits made here call EnableSave(true) so they can be saved.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

using Bratenix.ChaosProjectKernal;
using Bratenix.LanguageResources.Properties;
using Bratenix.PWwrapper;
using Bratenix.NamingConvention.Api;


namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsImportForm : XtraForm
    {
        private void buttonLoadFromProjectWise_Click(object sender, EventArgs e)
        {
            // The warning icon and updating text are set first, and Refresh repaints the form so
            // the label shows while the load blocks the UI thread.
            this.labelUpToDate.ImageOptions.Image = DXErrorProvider.GetErrorIconInternal(ErrorType.Warning);
            this.labelUpToDate.Text = Resources.BRATENIX_RES_UPDATING + "...";
            this.Refresh();
            Cursor.Current = Cursors.WaitCursor;
            LoadGlobalProjectWiseSettings();
            // Settings just loaded from ProjectWise are treated as saved.
            _SettingsSaved = true;
            Cursor.Current = Cursors.Default;
        }

        private void buttonSaveToProjectWise_Click(object sender, EventArgs e)
        {
            if (this.layoutControlItemApply.Enabled) //if user made changes which were not applied yet, do that first
            {
                // If the user answers No, the handler returns and nothing is applied or uploaded.
                if (
                    XtraMessageBox.Show(Resources.BRATENIX_RES_SAVE_CONFIG_BEFORE_UPLOAD,
                        Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
                    DialogResult.Yes)
                {
                    //sets path to projectwise setting for upload in RichProject to default if unverified
                    string modifiedPathProjectWise = Bratenix.Common.Classes.GenericHelperFunctions.SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);  
                    // When GetIfEnvironmentPath gives null or empty, the settings file falls back
                    // to the project folder, e.g. a project path of C:\Proj gives
                    // C:\Proj\ProjectWiseSettings.xml.
                    if (string.IsNullOrEmpty(modifiedPathProjectWise))
                    {
                        modifiedPathProjectWise = _PROJECT.Path;
                        _projectWiseSettingsXMLClone.Path = modifiedPathProjectWise + "\\ProjectWiseSettings.xml";
                    }

                    _PROJECT.ProjectWiseSettings = _projectWiseSettingsXMLClone;  //apply new changes to project wise settings

                    // Sicherstellen, dass StorageGlobalSettings nicht Null ist
                    if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null)
                    {
                        // An empty PWSettingsStorage is created here so the save that follows
                        // never sees a null storage.
                        _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();
                    }

                    // Called directly with null sender and arguments, so the apply handler must
                    // not rely on either.
                    simpleButtonApply_Click(null, null); //save in _PROJECT changes made for the currently selected datasource on the form
                    SaveGlobalProjectWiseSettings();
                    LoadGlobalProjectWiseSettings();
                    SetPWControlText();
                }
                else
                    return;
            }
            else
            {
                // With no pending changes, the same apply, save, reload and text refresh run
                // without asking.
                simpleButtonApply_Click(null, null);
                SaveGlobalProjectWiseSettings();
                LoadGlobalProjectWiseSettings();
                SetPWControlText();
            }
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Current = Cursors.Default;
        }

        private void buttonEditRichProject_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Stays 0 when no datasource is set; it is passed by ref, so the dialog can start from
            // it and writes the chosen ID back.
            int projectID = 0;
            if (_selectedDatasourceWithSettings.XMLDatasource != null)   //if there is a project in the textfield the dialog will point towards it
                projectID = _selectedDatasourceWithSettings.XMLDatasource.RichProjectID;
            else
                _selectedDatasourceWithSettings.XMLDatasource = new XMLDatasource(); //create an empty xmldatasource, which will be filled in the if part below

            string titel = Resources.BRATENIX_RES_SELECT_WORK_AREA;

            // The dialog returns 1 when a project is chosen; any other result leaves the
            // datasource fields unchanged.
            if (Bratenix.PWwrapper.PWProject.aaApi_SelectProjectDlg2(Process.GetCurrentProcess().MainWindowHandle, titel, null, 2, IntPtr.Zero, ref projectID) != 1) { return; }
            
            projectID = BratenixFolder.GetRichProjectId(projectID);       //ProjectWise wird die gewählte Work Area auf die dazugehörige RichProject Area gemappt.
            // Only if the mapped rich project can be selected are its name and ID stored and
            // saving enabled.
            if (PWProject.aaApi_SelectProject(projectID) == 1)
            {
                // The description property of the selected project serves as the rich project name
                // shown on the button.
                string richprojectname = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.PW_WSPJP_PROJECT_DESCRIPTION, 0);
                _selectedDatasourceWithSettings.XMLDatasource.RichProjectName = richprojectname;
                _selectedDatasourceWithSettings.XMLDatasource.RichProjectID = projectID;
                buttonEditRichProject.Text = richprojectname;
                EnableSave(true);
            }
        }

        private void viewProjectWiseSettingsXML_DoubleClick(object sender, EventArgs e)
        {
        }

        private void checkEditShowAutoFilterRow_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the auto filter row counts as an unsaved change.
            EnableSave(true);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
