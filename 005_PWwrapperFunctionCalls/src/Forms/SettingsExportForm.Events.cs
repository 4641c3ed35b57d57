/*
 * Keeps a project's shared settings file in ProjectWise and loads it back, and handles two editors
 * on the settings export form. LoadGlobalProjectWiseSettings finds the stored project and document
 * pair, or asks the user for one. It downloads the document to the temp folder, parses it into
 * _projectWiseSettingsXMLClone, hands it to _PROJECT and writes it to a local path taken from the
 * registry or a save dialog. SaveGlobalProjectWiseSettings goes the other way: it uploads that
 * local file as a new document or over an existing one, then records the resulting IDs. The two
 * event handlers edit the clone or _selectedDatasourceWithSettings and call EnableSave(true).
 */
using System;
using System.IO;
using System.Linq;
using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes.GenericHelperFunctions;
using Bratenix.LanguageResources.Properties;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Settings export form
    /// Sends the current project settings to selected datasource
    /// </summary>
    public partial class SettingsExportForm : XtraForm
    {
        /// <summary>
        /// Loads the global project wise settings from ProjectWise.
        /// </summary>
        private void LoadGlobalProjectWiseSettings()
        {
            // A settings object can lack its storage section, so an empty one is created before
            // its project and document IDs are read below.
            if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null) _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();
            // The key state is read once, so the same value decides both the reselect prompt here
            // and the save-location prompt further down.
            var ctrlKeyDown = IsControlDown();
            var FileInfo = new BratenixDocument
            {
                ProjectID = _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID,
                ID = _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID
            };
            // The code treats a result of 0 as "stored pair not found" and any positive result as
            // found.
            var Check = PWDocument.aaApi_SelectDocument(FileInfo.ProjectID, FileInfo.ID);
            // Holding Ctrl forces the picker even when the stored document still resolves. Both
            // operands are plain bools, so the non-short-circuit | behaves like ||.
            if (Check == 0 | ctrlKeyDown)
            {
                var selectedFile = BratenixDialog.SelectSingelFileInProjectWise(Handle
                    , _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID
                    , _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID
                    , "Select Configuration File"
                    , out var RichProject
                    , out var DocumentId);
                // Cancelling the picker ends the load with the settings unchanged, apart from the
                // storage created above.
                if (selectedFile == null) return;
                FileInfo.ProjectID = RichProject;
                FileInfo.ID = DocumentId;
                // The picked document is selected again so that the property reads below, which
                // use index 0, refer to it.
                Check = PWDocument.aaApi_SelectDocument(FileInfo.ProjectID, FileInfo.ID);
            }
            if (Check > 0)
            {
                FileInfo.Name = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.DOC_PROP_USER_FILENAME, 0);
                FileInfo.FileName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.DOC_PROP_FILE_NAME, 0);
                FileInfo.GetSystemProperties(false);
                var downloadTempWorkspace = Path.GetTempPath();
                string downloadTempFile = "";
                // Any earlier copy with the same file name in the temp folder is deleted before
                // downloading.
                var downloadTempWorkspaceFile = Path.Combine(downloadTempWorkspace, Path.GetFileName(FileInfo.FileName));
                if (File.Exists(downloadTempWorkspaceFile))
                {
                    File.Delete(downloadTempWorkspaceFile);
                }
                // When the download fails, the method ends without a message. On success,
                // downloadTempFile receives the path that was actually written.
                if (PWDocument.DownloadDocument(FileInfo.ProjectID, FileInfo.ID, downloadTempWorkspace, out downloadTempFile))
                {
                        // Errors from parsing, registry access or saving are all caught below.
                        // _PROJECT may already point at the new settings when a later step throws.
                        try
                        {
                        if (downloadTempFile != "" && File.Exists(downloadTempFile))
                        {
                            var TempProject = ProjectWiseSettingsXML.LoadFromFile(downloadTempFile);
                            // A null parse result also ends the load silently, leaving the current
                            // settings in place.
                            if (TempProject == null) return;
                            _projectWiseSettingsXMLClone = TempProject;

                            if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null) _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();

                            // The IDs the document was really loaded from overwrite whatever IDs
                            // the file itself carried, so a later save targets the same document.
                            _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID = FileInfo.ProjectID;
                            _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID = FileInfo.ID;
                            _projectWiseSettingsXMLClone.StorageGlobalSettings.DateLastSaved = FileInfo.GetSystemProperty("DOC_PROP_FILE_UPDATE_TIME");
                            // From here on, _PROJECT and the clone hold the same object, so later
                            // path changes to the clone are also seen through _PROJECT.
                            _PROJECT.ProjectWiseSettings = _projectWiseSettingsXMLClone;

                            // The per-project registry value, named after the project plus
                            // ".XmlFile", remembers the last local path chosen for the file.
                            var oldConfigPath = WindowsRegistry.GetCurrentUserRegistryValue("Bratenix\\ProjectWise\\Settings\\", _PROJECT.Name + ".XmlFile");
                            ((XmlPath)_projectWiseSettingsXMLClone).Path = Path.Combine(_PROJECT.Path, "ProjectWiseSettings.xml");
                            // This result is the second candidate for the dialog's starting
                            // folder.
                            var oldConfigEnvPath = SystemClientEnvironment.GetIfEnvironmentPath(((XmlPath)_projectWiseSettingsXMLClone).Path);

                            // The user is only asked for a location when Ctrl is held or no path
                            // is remembered. Otherwise the remembered path is reused silently.
                            if (ctrlKeyDown || string.IsNullOrEmpty(oldConfigPath))
                            {
                                var saveFileDialog = new XtraSaveFileDialog
                                {
                                    Title = Resources.BRATENIX_RES_SELECTED_LOCATION_CONFIG_FILE,
                                    Filter = "Settings files (*.xml)|*.xml",
                                };
                                // Starting folder, in order of preference: the remembered path,
                                // then the candidate from the default path, then the project
                                // folder. Each is used only if its directory exists.
                                if (!string.IsNullOrEmpty(oldConfigPath))
                                {

                                    if (Directory.Exists(Path.GetDirectoryName(oldConfigPath)))
                                    {
                                        saveFileDialog.InitialDirectory = Path.GetDirectoryName(oldConfigPath);
                                        saveFileDialog.FileName = Path.GetFileName(oldConfigPath);
                                    }

                                }
                                else if (!string.IsNullOrEmpty(oldConfigEnvPath))
                                {
                                    if (Directory.Exists(Path.GetDirectoryName(oldConfigEnvPath)))
                                    {
                                        saveFileDialog.InitialDirectory = Path.GetDirectoryName(oldConfigEnvPath);
                                        saveFileDialog.FileName = Path.GetFileName(oldConfigEnvPath);
                                    }
                                }
                                else if (Directory.Exists(_PROJECT.Path))
                                {
                                    saveFileDialog.InitialDirectory = _PROJECT.Path;
                                    saveFileDialog.FileName = "ProjectWiseSettings.xml";
                                }
                                // Cancelling here leaves the downloaded settings assigned to
                                // _PROJECT but writes nothing to disk.
                                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
                                ((XmlPath)_projectWiseSettingsXMLClone).Path = SystemClientEnvironment.SetIfEnvironmentPath(saveFileDialog.FileName);
                                oldConfigEnvPath = SystemClientEnvironment.GetIfEnvironmentPath(((XmlPath)_projectWiseSettingsXMLClone).Path);
                                buttonEditSettingsFile.Text = ((XmlPath)_projectWiseSettingsXMLClone).Path;
                                // The registry stores the raw dialog file name, not the
                                // transformed path kept in the settings.
                                WindowsRegistry.SetCurrentUserRegistryValue("Bratenix\\ProjectWise\\Settings\\", _PROJECT.Name + ".XmlFile", saveFileDialog.FileName);
                            }
                            else
                            {
                                ((XmlPath)_projectWiseSettingsXMLClone).Path = oldConfigPath;
                            }

                            // The path is derived again because either branch above may have
                            // changed it.
                            oldConfigEnvPath = SystemClientEnvironment.GetIfEnvironmentPath(((XmlPath)_projectWiseSettingsXMLClone).Path);

                            // The save goes through _PROJECT, which refers to the same object as
                            // the clone.
                            _PROJECT.ProjectWiseSettings.Save(oldConfigEnvPath);

                            // The controls are refreshed only after the local file has been
                            // written.
                            SetPWControlText();
                            SetupConfigurationToControls();
                        }
                    }
                      catch (Exception e)
                      {
                          // The fixed message is combined with the exception text on a second
                          // line.
                          XtraMessageBox.Show(Resources.BRATENIX_RES_NOT_VALID_CONFIG_FILE + "\n" + e.Message, Resources.BRATENIX_RES_ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                      }
                }
            }
        }

        /// <summary>
        /// Saves the Global ProjectWise Settings to ProjectWise.
        /// </summary>
        private void SaveGlobalProjectWiseSettings()
        {
            // The icon is passed by reference to both the upload and the update calls.
            var icon = "";
            var description = "Bratenix ProjectWise module - Configuration";
            // The previously stored folder seeds the dialog. The document ID is in/out for the
            // existence check below.
            var prevRichProject = _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID;
            var prevDocumentId = _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID;

            // Only a result of 1 continues. Any other result abandons the save without changes.
            var doRetry = PWProject.aaApi_SelectProjectDlg2(Handle, Resources.BRATENIX_RES_CONFIRM_SELECTED_FOLDER, null, (uint)PWConstants.SelectProjectFlags.ShowSoftLinks, IntPtr.Zero, ref prevRichProject);
            if (doRetry != 1) return;
            
            // The file uploaded is the local settings file at its derived path, not an in-memory
            // copy.
            var file = new FileInfo(SystemClientEnvironment.GetIfEnvironmentPath(((XmlPath)_projectWiseSettingsXMLClone).Path));
            // Check if the file already exists
            if (Methods.CheckIfDocumentVersionExists(file, prevRichProject, ref prevDocumentId) == 0)
            {
                // Version does not exist. Create a new document in the specified datasource.
                if (Methods.UploadDocument(file, prevRichProject, ref prevDocumentId, ref icon, description, "") == FunctionResult.SUCCESS)
                {
                    // The new IDs are written into the local file only after the upload. The copy
                    // in ProjectWise therefore keeps its earlier IDs, which a load overwrites
                    // anyway.
                    _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID = prevRichProject;
                    _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID = prevDocumentId;
                    var configEnvPath = SystemClientEnvironment.GetIfEnvironmentPath(((XmlPath)_projectWiseSettingsXMLClone).Path);
                    _projectWiseSettingsXMLClone.Save(configEnvPath);
                    XtraMessageBox.Show(Resources.BRATENIX_RES_SAVED_TO_GLOBALLY_PW, Resources.BRATENIX_RES_MESSAGE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    // Each error entry becomes one "Key: …, Value: …" line, so two entries give a
                    // two-line message.
                    var pwErrors = PWMessage.ShowPWError();
                    var errorText = "";
                    for (var i = 0; i < pwErrors.Count; i++)
                    {
                        errorText += "Key: " + pwErrors.ElementAt(i).Key + ", Value: " + pwErrors.ElementAt(i).Value + "\n";
                    }
                    XtraMessageBox.Show(errorText, Resources.BRATENIX_RES_ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            // Version already exists. Overwrite previous version.
            else
            {
                // Mirrors the upload branch, but replaces the existing document whose ID was found
                // by the check.
                if (Methods.UpdateExitingDocument(file, prevRichProject, ref prevDocumentId, ref icon, description, "", null) == FunctionResult.SUCCESS)
                {
                    _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID = prevRichProject;
                    _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID = prevDocumentId;
                    var configEnvPath = SystemClientEnvironment.GetIfEnvironmentPath(((XmlPath)_projectWiseSettingsXMLClone).Path);
                    _projectWiseSettingsXMLClone.Save(configEnvPath);
                    XtraMessageBox.Show(Resources.BRATENIX_RES_SAVED_TO_GLOBALLY_PW, Resources.BRATENIX_RES_MESSAGE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    var pwErrors = PWMessage.ShowPWError();
                    var errorText = "";
                    for (var i = 0; i < pwErrors.Count; i++)
                    {
                        errorText += "Key: " + pwErrors.ElementAt(i).Key + ", Value: " + pwErrors.ElementAt(i).Value + "\n";
                    }
                    XtraMessageBox.Show(errorText, Resources.BRATENIX_RES_ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Event handler. Called by checkAutoLoadToClient for checked changed events.
        /// Enables the autoload.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event information.</param>
        private void checkAutoLoadToClient_CheckedChanged(object sender, EventArgs e)
        {
            // The storage section is created on demand, as in the load method, so the flag can be
            // set.
            if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null) _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();
            // The flag follows the checkbox state, so unchecking turns autoload off.
            _projectWiseSettingsXMLClone.StorageGlobalSettings.AutoloadToClient = checkAutoLoadToClient.Checked;
            // Any change, including unchecking, marks the form as having unsaved changes.
            EnableSave(true);
        }

        /// <summary>
        /// Event handler. Called by buttonEditRichProject for button click events.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event information.</param>
        private void buttonEditRichProject_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // When no datasource exists yet, 0 is passed to the folder dialog as the starting
            // project.
            var projNo = 0;
            if (_selectedDatasourceWithSettings.XMLDatasource != null)
            {
                projNo = _selectedDatasourceWithSettings.XMLDatasource.RichProjectID;
            }
            else
            {
                // The datasource is created before the dialog opens, so it exists even if the user
                // then cancels.
                _selectedDatasourceWithSettings.XMLDatasource = new XMLDatasource();
            }
            // The dialog is owned by the process main window rather than this form's handle.
            if (PWProject.aaApi_SelectProjectDlg2(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, Resources.BRATENIX_RES_SELECT_WORK_AREA, null, (uint)PWConstants.SelectProjectFlags.ShowSoftLinks, IntPtr.Zero, ref projNo) != 1) return;
            // The chosen folder ID is passed through GetRichProjectId before it is stored or
            // selected.
            projNo = BratenixFolder.GetRichProjectId(projNo);
            // Selecting the project lets its description be read at index 0; that description
            // becomes the displayed name.
            if (PWProject.aaApi_SelectProject(projNo) == 1)
            {
                var getProp = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.PROJECT_PROP_DESCRIPTION, 0);
                _selectedDatasourceWithSettings.XMLDatasource.RichProjectName = getProp;
                _selectedDatasourceWithSettings.XMLDatasource.RichProjectID = projNo;
                buttonEditRichProject.Text = getProp;
                EnableSave(true);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer pattern: managed components are released only on an explicit
            // dispose, and the base class always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
