/*
 * Loads and saves the metadata mapping configuration through ProjectWise, and edits the mapping
 * locally by adding templates, reading a template's custom properties into a property set, listing
 * ProjectWise attribute names and moving property rows. The load and save handlers share the
 * ProjectID and DocumentID values under the current user's Bratenix\ProjectWise\MetadataLookup
 * registry key, so each run starts from the document the previous run used. Adding a template
 * focuses its new grid row and then calls the read-properties handler, which reads whichever
 * template row has focus. Edits call EnableSave, which is gated by _startup, and the cancel
 * handler uses the enabled state of the OK layout to tell whether there is unsaved work.
 */
using ChaosDesktopCommonCode.Classes;
using ChaosDesktopWordAddin.Forms;
using Bratenix.ChaosProjectKernal;
using ChaosDesktopExcelAddin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Bratenix.LanguageResources.Properties;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using System.Windows.Forms;
using Bratenix.Common.Classes.GenericHelperFunctions;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls;
using PWwrapper.FunctionCalls.Forms;
using Environment = System.Environment;
using Settings = ChaosDesktopExcelAddin.Properties.Settings;


namespace ChaosDesktopCommonCode.Forms
{
    public partial class FormMetadataExchangeSettings : XtraForm
    {
        /// <summary>
        /// While true, EnableSave returns without touching layoutOK, so the OK layout's enabled
        /// state is left as it is.
        /// </summary>
        private bool _startup = true;


        /// <summary>
        /// Loads the metadata mapping configuration file from ProjectWise
        /// </summary>
        private void buttonLoadFromProjectWise_Click(object sender, EventArgs e)
        {

            // Every return path below resets the cursor to the default before leaving.
            Cursor.Current = Cursors.WaitCursor;

            // These are the ids stored at the end of the last successful download or save, and
            // they are tried first.
            string projectIdString = WindowsRegistry.GetCurrentUserRegistryValue(@"Bratenix\ProjectWise\MetadataLookup\", "ProjectID");
            string documentIdString = WindowsRegistry.GetCurrentUserRegistryValue(@"Bratenix\ProjectWise\MetadataLookup\", "DocumentID");


            // TryParse leaves the value at 0 when the registry value is missing or not numeric, so
            // a first run starts with ids of 0.
            int.TryParse(projectIdString, out int projectid);
            int.TryParse(documentIdString, out int docId);

            // Holding Control discards the remembered ids, so the lookup starts from 0 instead of
            // the stored document.
            if (IsControlDown())
            {
                projectid = 0;
                docId = 0;
            }

            BratenixDocument pwDoc = new BratenixDocument { ProjectID = projectid, ID = docId };

            // Select a project-wise document
            int result = PWDocument.aaApi_SelectDocument(pwDoc.ProjectID, pwDoc.ID);

            // A result of 0 means the ids selected nothing, so the user picks the file and the
            // selection is retried with the picked ids. A null dialog result is a cancel. A
            // negative result skips both branches and only re-enables the controls.
            if (result == 0)
            {
                // Let the user select the configuration file
                var dlg = BratenixDialog.SelectSingelFileInProjectWise(Handle, pwDoc.ProjectID, pwDoc.ID, "Select Configuration File", out int selectedProjectId, out int selectedDocumentId);

                if (dlg == null)
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                pwDoc.ProjectID = selectedProjectId;
                pwDoc.ID = selectedDocumentId;

                result = PWDocument.aaApi_SelectDocument(pwDoc.ProjectID, pwDoc.ID);

            }

            // Only a positive result goes on to read and download. The name properties are read
            // from the first entry (index 0) of the current selection.
            if (result > 0)
            {
                // Document has been selected, then we should get its property and download it
                pwDoc.Name = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.DOC_PROP_NAME,0);
                pwDoc.FileName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.DOC_PROP_FILENAME, 0);

                // This loads the system properties that are read further down for the update time
                // and the updater's name.
                pwDoc.GetSystemProperties(false);

                string tempFolder = Path.GetTempPath();
                string tempfilename = "";

                // Downloads the configuration file temporarely
                bool isDownloadSuccessfull = PWDocument.DownloadDocument(pwDoc.ProjectID,  pwDoc.ID,tempFolder, out tempfilename);

                if (isDownloadSuccessfull)
                {
                    // A successful download is not enough on its own: the local path must also be
                    // non-empty and exist before it is parsed.
                    if(tempfilename != "" && File.Exists(tempfilename))
                    {
                        // Open and start to process the configuration file

                        MetadataLookup lookup = null;
                        try
                        {
                            // A null result returns silently, while a parse exception shows the
                            // wrong-format message. Neither path updates the registry or
                            // re-enables the controls.
                            lookup = MetadataLookup.LoadFromFile(tempfilename);
                            if (lookup == null)
                            {
                                Cursor.Current = Cursors.Default;
                                return;
                            }

                        }
                        catch (Exception ex)
                        {
                            Cursor.Current = Cursors.Default;
                            XtraMessageBox.Show(Resources.BRATENIX_RES_INPUT_WRONG_FORMAT + "\n" + ex.Message, Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // The form's lookup is replaced only after the file has parsed
                        // successfully.
                        _metadataLookup = lookup;

                        // Find the property set that belongs to the attached template
                        string sTemplate = GetTemplateName();
                        if (string.IsNullOrEmpty(Path.GetExtension(sTemplate)))
                            sTemplate += TemplateExtension;


                        // There is no break, so when several property sets list the template, the
                        // last match wins. If none matches, _setupForThisTemplate keeps its
                        // earlier value. Sets with a null Templates list get an empty one, so the
                        // Where call is safe.
                        foreach (PropertySet _TmpPropertySet in lookup.PropertySets)
                        {
                            if (sTemplate == null)
                                continue;
                            if (_TmpPropertySet.Templates == null)
                                _TmpPropertySet.Templates = new BindingList<Template>();
                            if (_TmpPropertySet.Templates.Where(o => o.TemplateID == sTemplate).FirstOrDefault() != null)
                                _setupForThisTemplate = _TmpPropertySet;
                        }

                        // The lookup editor is rebound to the new property sets and preselects the
                        // set found for this template.
                        lookUpMappingName.Properties.DataSource = _metadataLookup.PropertySets;
                        lookUpMappingName.EditValue = _setupForThisTemplate;


                        string lastSaved = pwDoc.GetSystemProperty("DOC_PROP_FILE_UPDATE_TIME");
                        string lastSavedBy = pwDoc.GetSystemProperty("DOC_PROP_FILE_UPDATER_NAME") + " (" + pwDoc.GetSystemProperty("DOC_PROP_FILE_UPDATER_DESCRIPTION") + ")";

                        // When the update time does not parse as a date, the raw property text is
                        // shown unchanged.
                        try
                        {
                            DateTime d = DateTime.Parse(lastSaved);
                            lastSaved = d.ToShortDateString() + " " + d.ToShortTimeString();
                        }
                        catch { }

                        string message = Resources.BRATENIX_RES_LOCAL_CONFIG_UPTODATE + "\n\n";
                        message += Resources.BRATENIX_RES_LAST_SAVED_DATE + ": " + lastSaved + "\n";
                        message += Resources.BRATENIX_RES_SAVED_BY_USER + ": " + lastSavedBy;

                        XtraMessageBox.Show(message, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        LoadDataToControls();
                    }

                    // The ids are stored whenever the download succeeded, even if the local file
                    // was then missing, so the next load starts from this document.
                    WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\MetadataLookup\", "ProjectID", pwDoc.ProjectID.ToString());
                    WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\MetadataLookup\", "DocumentID", pwDoc.ID.ToString());
                }
            }

            // The EnableSave call has no effect while _startup is still true.
            EnableControls(true);
            EnableSave(true);

            Cursor.Current = Cursors.Default;
        }



        /// <summary>
        /// Saves the metadata mapping configuration file to ProjectWise.
        /// </summary>
        private void buttonSaveToProjectWise_Click(object sender, EventArgs e)
        {
            // The registry folder id preselects the folder in the dialog, and the document id
            // tells the upload helpers which document may already exist.
            string folderIDString = WindowsRegistry.GetCurrentUserRegistryValue(@"Bratenix\ProjectWise\MetadataLookup\", "ProjectID");
            string documentIdString = WindowsRegistry.GetCurrentUserRegistryValue(@"Bratenix\ProjectWise\MetadataLookup\", "DocumentID");

            int.TryParse(folderIDString, out int folderId);
            int.TryParse(documentIdString, out int documentid);

            //Let user select the current documents project folder to place Config file in
            string projectPath = "";
            string projectName = "Bratenix ProjectWise Office module - Metadata Sync";
            // Anything other than 1 from the folder dialog aborts the save. On success, folderId
            // holds the folder the user chose.
            if (PWProject.aaApi_SelectProjectDlg2(Handle, Resources.BRATENIX_RES_CONFIRM_SELECTED_FOLDER, null, 2, IntPtr.Zero, ref folderId) != 1)
                return;

            // The file uploaded is the local ProjectWiseMetadataMapping.xml in the project folder,
            // passed through GetIfEnvironmentPath.
            FileInfo fi = new FileInfo(SystemClientEnvironment.GetIfEnvironmentPath(Path.Combine(AddInEngine.Project.Path, "ProjectWiseMetadataMapping.xml")));

            // A return of 0 from the version check makes a new upload, and any other value updates
            // the existing document. documentid is passed by ref, and the value it holds
            // afterwards is what gets stored in the registry.
            FunctionResult response = Methods.CheckIfDocumentVersionExists(fi, folderId, ref documentid) == 0 ? Methods.UploadDocument(fi, folderId, ref documentid, ref projectPath, projectName, "") : Methods.UpdateExitingDocument(fi, folderId, ref documentid, ref projectPath, projectName, "", null);

            if(response == FunctionResult.SUCCESS)
            { 
                XtraMessageBox.Show(Resources.BRATENIX_RES_SAVED_TO_GLOBALLY_PW, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Each entry of the ProjectWise error dictionary becomes one "Key: k, Value: v"
                // line of the message.
                Dictionary<string, string> error = Bratenix.PWwrapper.PWMessage.ShowPWError();
                string message = "";

                for(int i=0; i<error.Count; i++)
                {
                    message += "Key: " + error.ElementAt(i).Key + ", Value: " + error.ElementAt(i).Value + "\n";
                }

                XtraMessageBox.Show(message, Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The ids are written whether or not the upload succeeded.
            WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\MetadataLookup\", "ProjectID", folderId.ToString());
            WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\MetadataLookup\", "DocumentID", documentid.ToString());

            Settings.Default.showSocketSaveErrorMessage = true;
        }



        /// <summary>
        /// Cancels the window and closes it if no settings should be changed
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // An enabled OK layout marks unsaved changes, so only then is the user asked. On Yes,
            // the OK handler runs with null sender and args after save is switched off.
            if (layoutOK.Enabled == true)
            {
                DialogResult result = XtraMessageBox.Show(Resources.BRATENIX_RES_SETTINGS_SAVE_BEFOR_CLOSE, Resources.BRATENIX_RES_SETTINGS_CONFIRM, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    EnableSave(false);
                    simpleButtonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// This is the single gate for the OK layout. During startup it ignores every call, so
        /// loading data cannot mark the form as changed.
        /// </summary>
        private void EnableSave(bool enable)
        {
            // Don't enable or disable this at startup
            if (_startup)
                return;
            layoutOK.Enabled = enable;
        }


        /// <summary>
        /// Handles the selection of your Excel template file
        /// </summary>
        private void buttonAddTemplateFile_Click(object sender, EventArgs e)
        {
            // A cancelled file dialog returns null and nothing is added.
            string selectedFile = SelectTemplateFile();

            if (selectedFile == null) return;

            // The template goes into the property set currently being edited with ID 0.
            // RewriteTempletsIDs then renumbers the IDs. TemplateID stores only the file name,
            // while TemplatePath keeps the full path.
            GetPropertySet().Templates.Add(new Template
            {
                ID = 0,
                TemplateID = Path.GetFileName(selectedFile),
                TemplatePath = selectedFile,
                ProtectAtStartup = false
            });

            RewriteTempletsIDs();
            gcTemplates.Refresh();

            // LocateByValue returns int.MinValue when no row matches. Focusing the new row matters
            // because buttonReadProperties_Click reads whichever template row has focus.
            int focusedRowHandle = gvTemplates.LocateByValue("TemplateID", Path.GetFileName(selectedFile));

            if (focusedRowHandle != int.MinValue)
                gvTemplates.FocusedRowHandle = focusedRowHandle;

            buttonReadProperties_Click(null, null);

            EnableSave(true);

        }


        /// <summary>
        /// Reads the custom properties in your Excel template file and connects all the properties to the template
        /// </summary>
        private void buttonReadProperties_Click(object sender, EventArgs e)
        {
            //No template in the grid
            bool valid = true;

            // The focused row must be a Template with a non-null TemplatePath. A non-empty path
            // that does not exist also fails the check.
            object o = gvTemplates.GetRow(gvTemplates.FocusedRowHandle);
            if (o == null)
                valid = false;

            Template t = o as Template;
            if (t == null)
                valid = false;

            // No template file selected
            if (t != null && t.TemplatePath == null)
                valid = false;
            // No template file selected or file unavailble
            if (t != null && (!string.IsNullOrEmpty(t.TemplatePath) && !(File.Exists(t.TemplatePath))))
                valid = false;

            if (!valid)
            {
                XtraMessageBox.Show(Resources.BRATENIX_RES_SELECT_TEMPLATE_READ_PROPERTIES + "\n" + Resources.BRATENIX_RES_UNABLE_LOCATE_TEMLATE_FILE, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Get the current propertyset in the editor
            PropertySet set = lookUpMappingName.Properties.GetDataSourceRowByKeyValue(lookUpMappingName.EditValue) as PropertySet;

            // If empty it is the first loop
            if (set == null)
                set = new PropertySet();


            // An empty set is simply overwritten. Otherwise the user chooses the merge method, and
            // cancelling that dialog aborts the read before any change is made.
            ChangeMetadataMethod selectedMethod = ChangeMetadataMethod.Overwrite;
            if (set.Properties.Count > 0)
            {
                // Ask the user which method should be used for adding the new properties read from the template
                FormAddMetadataRows f = new FormAddMetadataRows(t.TemplateID);
                if (f.ShowDialog() != DialogResult.OK) return;
                selectedMethod = f.Method;
            }

            if (File.Exists(t.TemplatePath))
            {
                // Check if the file is readable
                IOException ioex = new IOException();

                if (CheckIfFileIsAccessible(t, ref ioex))
                {

                    // Read the properties from the excel template
                    List<String> properties = ReadCustomProperties(t.TemplatePath);




                    // Loop the excel template properties
                    if (set.Properties == null || selectedMethod == ChangeMetadataMethod.Overwrite)
                        set.Properties = new BindingList<Property>();

                    foreach (string customProperty in properties)
                    {
                        if (selectedMethod != ChangeMetadataMethod.Overwrite)
                        {
                            if (set.Properties.Where(o => o.Name == customProperty).FirstOrDefault() == null)
                            {
                                set.Properties.Add(new Property
                                {
                                    Name = customProperty,
                                    ReadableName = customProperty,
                                    Editable = true,
                                    Visible = true
                                });
                            }
                        }
                        else
                        {
                            set.Properties.Add(new Property
                            {
                                Name = customProperty,
                                ReadableName = customProperty,
                                Editable = true,
                                Visible = true
                            });
                        }
                    }
                    // Bind the new propertyset to the datagrid
                    gcMetadataExchangeSettings.DataSource = set.Properties;

                    // Update the PropertySetIDs
                    RewritePropertiesIDs();

                    // When the bound grid shows no rows, the controls are reloaded from the form's
                    // data.
                    if (gvMetadataExchangeSettings.DataRowCount == 0)
                        LoadDataToControls();

                    gcMetadataExchangeSettings.Refresh();
                }
                else
                {
                    XtraMessageBox.Show(ioex.Message, Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // These lines run even when the file was missing or locked. They regenerate the
            // columns from the bound list and size them to fit.
            gcMetadataExchangeSettings.ForceInitialize();
            gvMetadataExchangeSettings.PopulateColumns();
            gvMetadataExchangeSettings.BestFitColumns();

            EnableControls(true);
            EnableSave(true);
        }


        /// <summary>
        /// Opens the file for reading with FileShare.Read and closes it in finally. The method
        /// returns false, and hands the exception back, only when the IOException is a sharing or
        /// lock violation. Any other IOException still returns true, and exceptions of other types
        /// propagate to the caller.
        /// </summary>
        private bool CheckIfFileIsAccessible(Template template, ref IOException exception)
        {
            IOException ioExceptionHolder = new IOException();

            FileInfo templateFile = new FileInfo(template.TemplatePath);

            FileStream stream = null;

            try
            {
                stream = File.Open(template.TemplatePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (IOException e)
            {
                ioExceptionHolder = e;
                if (IsFileLocked(ioExceptionHolder))
                {
                    exception = ioExceptionHolder;
                    return false;
                }
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return true;

        }

        /// <summary>
        /// Masking with (1 &lt;&lt; 16) - 1, which is 0xFFFF, keeps the low word of the HRESULT,
        /// where a Win32 error code sits. For example, 0x80070020 masks to 0x20.
        /// </summary>
        private static bool IsFileLocked(Exception exception)
        {
            int errorCode = Marshal.GetHRForException(exception) & ((1 << 16) - 1);
            return errorCode == ERROR_SHARING_VIOLATION || errorCode == ERROR_LOCK_VIOLATION;
        }


        /// <summary>
        /// The project folder is the starting directory when it exists, and a given file name is
        /// preselected. Cancel returns null; any other dialog result returns the chosen path.
        /// </summary>
        private string SelectTemplateFile(string filename = null)
        {
            XtraOpenFileDialog ofd = new XtraOpenFileDialog
            {
                Title = TemplateTitle,
                Multiselect = false,
                Filter = TemplateFilter
            };

            //select the project folder as initial directory when the directory is valid
            if (Directory.Exists(_project.Path))
                ofd.InitialDirectory = _project.Path;

            if (filename != null)
                ofd.FileName = filename;
            if (ofd.ShowDialog() == DialogResult.Cancel) return null;

            return ofd.FileName;
        }


        /// <summary>
        /// Reads all the custom properties in the excel template and returns them as a list
        /// </summary>
        private List<string> ReadCustomProperties(string templateFile)
        {
            List<string> propertyList = GetCustomProperties(templateFile);
            return propertyList;
        }


        /// <summary>
        /// Reads the ProjectWise environment table attribute names
        /// </summary>
        private void buttonReadPWAttributes_Click(object sender, EventArgs e)
        {
            // The folder dialog starts from the last folder saved in settings. A new choice is
            // saved only after the interface dialog is confirmed.
            int projectid = Settings.Default.ProjectWiseLastSelectedProjectID;
            if (PWProject.aaApi_SelectProjectDlg2(Process.GetCurrentProcess().MainWindowHandle, Resources.BRATENIX_RES_SELECT_FOLDER, null, 2, IntPtr.Zero, ref projectid) != 1)
                return;

            List<string> interfaceNames = new List<string>();
            var interfaces = PWInterface.GetAllInterfaces();
            foreach (var item in interfaces)
            {
                interfaceNames.Add(item.Value);
            }

            // Now show all available interfaces for selections

            int currentInterface = PWInterface.aaApi_GetActiveInterface();
            _activeInterfaceName = PWInterface.GetInterfaceNameById(currentInterface);

            var f = new FormPwInterfaces(interfaceNames, _activeInterfaceName);
            if (f.ShowDialog() == DialogResult.Cancel) return;
            // intRes stays 0 unless an interface was matched and activated. A result that is not
            // positive sends control to the no-environment message below.
            int intRes = 0;

            Settings.Default.ProjectWiseLastSelectedProjectID = projectid;
            Settings.Default.Save();

            string selectedInterface = f.listInterfaces.SelectedValue as string;
            // When no interface name matches the selection, FirstOrDefault yields a default pair
            // whose Value is null, and activation is skipped.
            var selectedIf = interfaces.Where(o => o.Value == selectedInterface).FirstOrDefault();



            if (selectedIf.Value != null)
            {
                intRes = PWInterface.aaApi_SetActiveInterface(selectedIf.Key);
            }


            // set environmentg data for autofill binding
            int environmentId = 0;
            int attIndex = 0;
            int ckyIndex = 0;
            // The environment lookup fills environmentId for the chosen folder. It runs only after
            // the interface was activated successfully.
            if (intRes > 0 && PWAttributes.aaApi_GetEnvTableInfoByProject(projectid, ref environmentId, ref attIndex, ref ckyIndex))
            {


                // Make sure the environment is selected before any data calls are made
                PWEnvironment.aaApi_SelectEnv(environmentId);
                _activeEnvironmentName = PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.ENV_PROP_NAME, 0);

                // The id is read back from the environment just selected rather than reusing
                // environmentId.
                int environmentIdSelected = PWEnvironment.aaApi_GetEnvId(0);

                // Fetching all columns available from the environment
                var attributeTables = PWAttributes.GetAttributeColumnNamesFromEnvironment(-1,-1, environmentIdSelected);


                gcPwAttributes.DataSource = attributeTables;

                gcPwAttributes.ForceInitialize();
                gvPwAttributes.PopulateColumns();

                // Only the FieldName and Label columns stay visible out of everything
                // PopulateColumns generated.
                foreach (GridColumn column in gvPwAttributes.Columns)
                {
                    if (column.FieldName != "FieldName" && column.FieldName != "Label")
                    {
                        column.Visible = false;
                    }
                }

                gvPwAttributes.BestFitColumns();               


                // A hidden panel is switched to AutoHide first so that ShowSliding can slide it
                // into view.
                if (dockPanelProjectWiseAttributes.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
                    dockPanelProjectWiseAttributes.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                dockPanelProjectWiseAttributes.ShowSliding();
            }
            else
            {
                // The folder name is shown without its extension, wrapped in backslashes, in the
                // information message.
                string projectName = BratenixFolder.GetProjectNamePath2(projectid);
                XtraMessageBox.Show(Resources.BRATENIX_RES_NO_ENVIRONMENT_TO_FOLDER + " \\" + System.IO.Path.GetFileNameWithoutExtension(projectName) + "\\.", Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }


        /// <summary>
        /// Moves the selected row up 
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            // Need the settings logic to be able to move propertysetrows
            PropertySet set = GetPropertySet();

            // Sorting is cleared so that grid row handles line up with positions in
            // set.Properties, because the loop uses them directly as indexes.
            gvMetadataExchangeSettings.ClearSorting();
            if (gvMetadataExchangeSettings.SelectedRowsCount == 0)
                return;

            Property prop = gvMetadataExchangeSettings.GetFocusedRow() as Property;
            if (prop == null)
                return;

            // Each selected row is swapped one place up and then selected at its new index. For
            // example, rows 2 and 3 move to 1 and 2. A selected row 0 stops the loop, and no later
            // selected rows are moved.
            foreach (int selectedIndex in gvMetadataExchangeSettings.GetSelectedRows())
            {
                if (selectedIndex == 0)
                    break;

                Property selectedItem = set.Properties[selectedIndex];
                set.Properties.RemoveAt(selectedIndex);
                set.Properties.Insert(selectedIndex - 1, selectedItem);

                gvMetadataExchangeSettings.SelectRow(selectedIndex - 1);
            }

            // Focus follows the originally focused property to its new position, which is found
            // with IndexOf.
            if (prop != null)
                gvMetadataExchangeSettings.FocusedRowHandle = set.Properties.IndexOf(prop);


            EnableSave(true);

        }
    }
}
