/*
 * Event handlers and helpers of the settings import dialog. They edit the meta type mappings and
 * lookups of the focused document type, and they load or store the whole settings object as a
 * ProjectWise document. Mapping and lookup edits change `_focusedDocumentType` or the selected
 * data source in place, refresh the master-detail grid, and call `EnableSave(true)` to mark
 * pending changes. Loading downloads the document named by `StorageGlobalSettings` into the temp
 * folder and deserializes it. It then replaces both `_projectWiseSettingsXMLClone` and the
 * project's settings, writes them to a local XML path remembered per project in the current-user
 * registry, and refills the controls. Saving uploads that local file into a ProjectWise folder the
 * user picks, either as a new document or as an update of an existing one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes.GenericHelperFunctions;
using Bratenix.NamingConvention.Api;
using Bratenix.PWwrapper;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace PWwrapper.FunctionCalls.Forms
{
    using Properties = Bratenix.LanguageResources.Properties;
    public partial class SettingsImportForm : XtraForm
    {
        /// <summary>
        /// Rebuilds the focused document type's mappings so they follow the project configuration's
        /// meta types in order. Existing mappings are kept by matching their Tag to the
        /// configuration tag, and new tags get an empty mapping with the configured description.
        /// Save is enabled only when something was added or removed.
        /// </summary>
        private void simpleButtonUpdateMetaTypes_Click(object sender, EventArgs e)
        {
            // Like the import and lookup handlers, this clears `_initializeDialog` before it edits
            // any data.
            _initializeDialog = false;
            Cursor.Current = Cursors.WaitCursor;
            var add = 0;
            var remove = 0;
            // A new `Project` is built from the same `Path`, so the configuration meta types
            // compared below are read fresh, not taken from the earlier `_PROJECT` instance.
            _PROJECT = new Project(_PROJECT.Path);
            // Both lookups compare names through `ToLower`, so "Drawing" and "DRAWING" match. If
            // either side is not found, the handler shows nothing and changes nothing.
            var docType = _PROJECT.Configuration.docTypes.Where(x => x.name.ToLower() == _focusedDocumentType.Name.ToLower()).FirstOrDefault();
            var focusedDocumentType = _selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(x => x.Name.ToLower() == _focusedDocumentType.Name.ToLower()).FirstOrDefault();
            if (docType != null)
            {
                if (focusedDocumentType != null)
                {
                    // The new list follows the order of `docMetaTypes`, not the old order of the
                    // mappings.
                    var newmaps = new BindingList<MetaTypeMapping>();

                    foreach (var meta in docType.docMetaTypes)
                    {
                        // Mappings are found by Tag, so a mapping keeps its assigned Value
                        // while its Tag equals the configuration tag.
                        var existingMapping = focusedDocumentType.Mappings.Where(x => x.Tag == meta.tag).FirstOrDefault();
                        if (existingMapping != null)
                        {
                            newmaps.Add(existingMapping);
                        }
                        else
                        {
                            add++;
                            // The description comes from the global meta type list and is an empty
                            // string when the tag is not listed there.
                            var desc = _PROJECT.Configuration.metaTypes.metaType.Where(x => x.tag == meta.tag).FirstOrDefault();
                            newmaps.Add(new MetaTypeMapping() { Tag = meta.tag, Description = desc != null ? desc.description : "" });
                        }
                    }

                    // This counts mappings whose Tag is no longer a configured tag. They are
                    // dropped because newmaps only holds configured tags. Example: configuration
                    // tags A,B,C and mappings A,D give add = 2 (B,C) and remove = 1 (D).
                    foreach (var mapping in focusedDocumentType.Mappings)
                    {
                        if (docType.docMetaTypes.Where(x => x.tag == mapping.Tag).FirstOrDefault() == null)
                        {
                            remove++;
                        }
                    }

                    // The list object is replaced rather than edited, which is why the grid is
                    // rebound and the detail row reopened below.
                    focusedDocumentType.Mappings = newmaps;

                    // Only additions or removals enable Save. For example, mappings B,A against
                    // configuration tags A,B give add = 0 and remove = 0, so Save is not enabled
                    // even though the order changed.
                    if (add > 0 || remove > 0)
                    {
                        EnableSave(true);
                    }

                    // Any exception thrown while refreshing is discarded, so the summary message
                    // below still appears.
                    try
                    {
                        // The refresh runs only while a master row is focused, meaning the handle
                        // is above -1.
                        if (viewProjectWiseSettingsXML.FocusedRowHandle > -1)
                        {
                            gridProjectWiseSettingsXML.RefreshDataSource();
                            viewProjectWiseSettingsXML.RefreshData();
                            // This uses relation index 0, while the import handler looks up the
                            // index of the "Mappings" relation by name.
                            viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, 0).RefreshData();
                            // Collapsing and then expanding the focused master row rebuilds its
                            // detail view on the new `Mappings` list.
                            viewProjectWiseSettingsXML.CollapseMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
                            viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
                        }
                    }
                    catch (Exception exception) { }

                    Cursor.Current = Cursors.Default;
                    // With the example above, this reports "New meta types = 2" and "Removed meta
                    // types = 1".
                    XtraMessageBox.Show("Update information for [ " + _focusedDocumentType.Name + " ]" + "\n\n" + string.Format("New meta types = {0}\nRemoved meta types = {1}\n\n", add, remove), "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void viewProjectWiseSettingsXML_DataSourceChanged(object sender, EventArgs e)
        {
            // Any change of the master grid's data source sets this flag, and nothing in these
            // handlers clears it.
            _showSelectDocSetButton = true;
        }

        private void simpleButtonImport_Click(object sender, EventArgs e)
        {
            _initializeDialog = false;
            // The note is shown every time, before the user can choose or cancel a source type.
            XtraMessageBox.Show(Properties.Resources.BRATENIX_RES_NOTE
            + "\n\n" + Properties.Resources.BRATENIX_RES_SETTING_IMPORT_MSG1 + "\n" +
            Properties.Resources.BRATENIX_RES_SETTING_IMPORT_MSG2 + "\n\n", Properties.Resources.BRATENIX_RES_MESSAGE
            , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            var selectedDatasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;
            var copy = new List<XMLDocumentType>();
            // The candidates are the document types of the data source chosen in the lookup edit,
            // minus those whose `PWEnvironment` equals that of the focused type.
            foreach (var xmlDocumentType in selectedDatasourceWithSettings.XMLDatasource.DocumentTypes)
            {
                if (xmlDocumentType.PWEnvironment != _focusedDocumentType.PWEnvironment)
                {
                    copy.Add(xmlDocumentType);
                }
            }

            var importForm = new ImportMetaTypesForm(copy);
            // Cancel leaves everything unchanged. A null `SelectedDocumentType` after OK also
            // changes nothing and does not enable Save.
            if (importForm.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            if (importForm.SelectedDocumentType != null)
            {
                // For each mapping of the focused type, a mapping with the same Tag is taken
                // from the chosen type, and its Value and FromDocSet are copied over. Mappings
                // without a match are left unchanged.
                foreach (var mapping in _focusedDocumentType.Mappings)
                {
                    var sourceMapping = importForm.SelectedDocumentType.Mappings.Where(x => x.Tag == mapping.Tag).FirstOrDefault();
                    if (sourceMapping != null)
                    {
                        // If the copied `Value` is not yet a known attribute, it is added with the
                        // target mapping's description as its label. That way the grid's attribute
                        // lookup editor can still display it.
                        var exist = _PWattributesAndDescriptions.Where(x => x.FieldName == sourceMapping.Value).FirstOrDefault();
                        if (exist == null)
                        {
                            var item = new BratenixAttribute() { FieldName = sourceMapping.Value, Label = mapping.Description };
                            _PWattributesAndDescriptions.Add(item);
                        }

                        mapping.Value = sourceMapping.Value;
                        mapping.FromDocSet = sourceMapping.FromDocSet;
                    }
                }

                // Save is enabled after any non-cancelled import, even when no tags matched.
                EnableSave(true);
                // The repository lookup is rebound to the same list so that attributes added above
                // appear in the editor.
                repositoryItemLookUpEditPWAttributeData.DataSource = _PWattributesAndDescriptions;
                gridProjectWiseSettingsXML.RefreshDataSource();
                viewProjectWiseSettingsXML.RefreshData();
                var relationName = "Mappings";
                // The detail view is found through the index of the "Mappings" relation of the
                // focused master row.
                var index = viewProjectWiseSettingsXML.GetRelationIndex(viewProjectWiseSettingsXML.FocusedRowHandle, relationName);
                var view = (GridView)viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, index);
                // When the focused row has no open detail view, the cast gives null and only the
                // master grid is refreshed.
                if (view != null)
                {
                    view.RefreshData();
                    view.RefreshRow(view.FocusedRowHandle);
                }
            }
        }

        private void simpleButtonPrint_Click(object sender, EventArgs e)
        {
            viewProjectWiseSettingsXML.ShowPrintPreview();
        }

        private void simpleButtonLookups_Click(object sender, EventArgs e)
        {
            _initializeDialog = false;
            // An empty list is created first so that the copy loop and the later assignment never
            // work on null.
            if (_focusedDocumentType.Lookups == null)
            {
                _focusedDocumentType.Lookups = new BindingList<Lookup>();
            }

            // The dialog edits field-by-field copies of the lookups. After Cancel the original
            // objects and list stay untouched.
            var temp = new BindingList<Lookup>();
            foreach (var item in _focusedDocumentType.Lookups)
            {
                var lk = new Lookup { LookupProperty = item.LookupProperty, LookupValue = item.LookupValue, ReplacementValue = item.ReplacementValue, ValueContains = item.ValueContains };
                temp.Add(lk);
            }

            //get selected mapping
            var view = (GridView)viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, 0);
            // If the first detail view is missing or is not the "Mappings" level, the Mappings
            // relation is expanded and the view is fetched again.
            if (view == null || view?.LevelName != "Mappings")
            {
                viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle, "Mappings");
                view = (GridView)viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, 0);
            }
            if (view != null)
            {
                int rowHandle = view.FocusedRowHandle;
                var row1 = view.GetRow(rowHandle);
                // A blank mapping is passed to the dialog when the detail view has no focused row.
                MetaTypeMapping metaTypeMapping = new MetaTypeMapping();
                if (row1 != null)
                {
                    metaTypeMapping = row1 as MetaTypeMapping;
                }

                var lookupsForm = new LookupsForm(temp, metaTypeMapping);
                // Every dialog result other than Cancel counts as accepted.
                if (lookupsForm.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // The edited copies replace the whole lookup list of the focused type.
                _focusedDocumentType.Lookups = temp;
                EnableSave(true);
            }
        }

        private void checkEditLoadLatestPath_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling this box only marks the settings as changed. Its value is not copied here.
            EnableSave(true);
        }

        private void LoadGlobalProjectWiseSettings()
        {
            if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null)
            {
                _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();
            }

            // The Ctrl state is read once. It decides both whether the document picker opens and
            // whether the save dialog opens later, even if the key is released in between.
            bool ctrl = IsControlDown();

            var selectedDocument = new BratenixDocument() { ProjectID = _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID, ID = _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID };
            var result = PWDocument.aaApi_SelectDocument(selectedDocument.ProjectID, selectedDocument.ID);
            // A result of 0 for the stored IDs, or a held Ctrl, lets the user pick the
            // configuration document. The stored IDs serve as its starting point.
            if (result == 0 || ctrl)
            {
                int ProjectID = -1;
                int DocumentID = -1;
                if (BratenixDialog.SelectSingelFileInProjectWise(this.Handle, _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID,
                   _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID, "Select Configuration File", out ProjectID, out DocumentID) == null)
                {
                    return;
                }

                selectedDocument.ProjectID = ProjectID;
                selectedDocument.ID = DocumentID;
                result = PWDocument.aaApi_SelectDocument(selectedDocument.ProjectID, selectedDocument.ID);
            }

            // Only a positive selection result goes on to download.
            if (result > 0)
            {
                // Index 0 reads the first document of the selection made by the
                // `aaApi_SelectDocument` call above, so these reads must follow that call.
                selectedDocument.Name = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.Name, 0);
                selectedDocument.FileName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.FileName, 0);
                selectedDocument.GetSystemProperties();
                string localpath = Path.GetTempPath();
                var filename = "";
                string targetFiullfilename = Path.Combine(localpath, Path.GetFileName(selectedDocument.FileName));
                if (File.Exists(targetFiullfilename))//existing files are not overwritten!!
                    File.Delete(targetFiullfilename);

                // The download gets only the temp directory and reports the real local path
                // through `filename`.
                if (PWDocument.DownloadDocument(selectedDocument.ProjectID, selectedDocument.ID, localpath, out filename))
                {
                    try
                    {
                        if (filename != "" && File.Exists(filename))
                        {
                            var serializedObject = ProjectWiseSettingsXML.LoadFromFile(filename);
                            // A file that does not deserialize ends loading silently, leaving the
                            // current settings in place.
                            if (serializedObject == null)
                            {
                                return;
                            }

                            // The loaded object replaces the clone. It is then stamped with the
                            // selected document's IDs and file update time, so a later global save
                            // targets the same document.
                            _projectWiseSettingsXMLClone = serializedObject;
                            if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null)
                            {
                                _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();
                            }
                            _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID = selectedDocument.ProjectID;
                            _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID = selectedDocument.ID;
                            _projectWiseSettingsXMLClone.StorageGlobalSettings.DateLastSaved = selectedDocument.GetSystemProperty("DOC_PROP_FILE_UPDATE_TIME");
                            // From here on, the project and the clone share one object, so setting
                            // the clone's `Path` below also decides where `Save` writes.
                            _PROJECT.ProjectWiseSettings = _projectWiseSettingsXMLClone;
                            //set local path 
                            var xmlFile = WindowsRegistry.GetCurrentUserRegistryValue(@"Bratenix\ProjectWise\Settings\", _PROJECT.Name + ".XmlFile");
                            // The default local path is ProjectWiseSettings.xml in the project
                            // folder. Its resolved form only seeds the save dialog.
                            _projectWiseSettingsXMLClone.Path = Path.Combine(_PROJECT.Path, "ProjectWiseSettings.xml");
                            var filepath = SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);
                            // The save dialog opens when Ctrl is held or no path is remembered.
                            // Otherwise the remembered path is used as stored.
                            if (ctrl || string.IsNullOrEmpty(xmlFile))
                            {
                                var dlg1 = new XtraSaveFileDialog
                                {
                                    Title = Properties.Resources.BRATENIX_RES_SELECTED_LOCATION_CONFIG_FILE,
                                    Filter = "Settings files (*.xml)|*.xml"
                                };
                                // The dialog's starting point is chosen in order: the remembered
                                // file, then the default file, then the project folder. Each is
                                // used only if its directory exists.
                                if (!string.IsNullOrEmpty(xmlFile))
                                {
                                    if (Directory.Exists(Path.GetDirectoryName(xmlFile)))
                                    {
                                        dlg1.InitialDirectory = Path.GetDirectoryName(xmlFile);
                                        dlg1.FileName = Path.GetFileName(xmlFile);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(filepath))
                                {
                                    if (Directory.Exists(Path.GetDirectoryName(filepath)))
                                    {
                                        dlg1.InitialDirectory = Path.GetDirectoryName(filepath);
                                        dlg1.FileName = Path.GetFileName(filepath);
                                    }
                                }
                                else if (Directory.Exists(_PROJECT.Path))
                                {
                                    dlg1.InitialDirectory = _PROJECT.Path;
                                    dlg1.FileName = "ProjectWiseSettings.xml";
                                }

                                if (dlg1.ShowDialog() == DialogResult.Cancel)
                                {
                                    return;
                                }

                                // `Path` keeps the chosen file after `SetIfEnvironmentPath`, while
                                // the registry stores the file name exactly as picked.
                                _projectWiseSettingsXMLClone.Path = SystemClientEnvironment.SetIfEnvironmentPath(dlg1.FileName);
                                filepath = SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);
                                buttonEditSettingsFile.Text = _projectWiseSettingsXMLClone.Path;
                                WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\Settings\", _PROJECT.Name + ".XmlFile", dlg1.FileName);
                            }
                            else
                            {
                                _projectWiseSettingsXMLClone.Path = xmlFile;
                            }

                            // The path is resolved again because either branch may have replaced
                            // it. The file is written before the controls are refilled from the
                            // new settings.
                            filepath = SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);
                            _PROJECT.ProjectWiseSettings.Save(filepath);
                            SetPWControlText();
                            SetupConfigurationToControls();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from deserializing, saving or filling the controls are reported
                        // as an invalid configuration file. A failed download shows no message.
                        XtraMessageBox.Show(Properties.Resources.BRATENIX_RES_NOT_VALID_CONFIG_FILE + "\n" + ex.Message, Properties.Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private static bool IsControlDown()
        {
            // This tests a single bit, so it is also true when other modifiers are held together
            // with Ctrl, as in Ctrl+Shift.
            return ((Control.ModifierKeys & Keys.Control) == Keys.Control);
        }

        private void SaveGlobalProjectWiseSettings()
        {
            int ProjectId;
            var Name = "";
            int DocumentId;
            string DocId = "";
            // The form's window handle becomes the owner of the ProjectWise folder dialog.
            var billid = Handle;
            if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null)
            {
                _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();
            }

            ProjectId = _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID;
            DocumentId = _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID;
            // The checkbox state is copied into the in-memory settings before upload, and the
            // stored IDs are written back unchanged.
            _projectWiseSettingsXMLClone.StorageGlobalSettings.AutoloadToClient = checkAutoLoadToClient.Checked;
            _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID = ProjectId;
            _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID = DocumentId;
            Name = "Bratenix ProjectWise module - Configuration";
            // The folder dialog starts at the stored project and returns the chosen one through
            // `ProjectId`. Any return value other than 1 cancels the save.
            if (PWProject.aaApi_SelectProjectDlg2(billid, Properties.Resources.BRATENIX_RES_CONFIRM_SELECTED_FOLDER, null, 2, IntPtr.Zero, ref ProjectId) != 1)
            {
                return;
            }

            var filepath = SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);

            if (String.IsNullOrEmpty(filepath))
            {
                XtraMessageBox.Show("Path error", Properties.Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var file = new FileInfo(filepath);
            // A result of 0 leads to uploading a new document. Any other result leads to updating
            // the document identified through `DocumentId`.
            if (Methods.CheckIfDocumentVersionExists(file, ProjectId, ref DocumentId) == 0)
            {
                if (Methods.UploadDocument(file, ProjectId, ref DocumentId, ref DocId, Name) == FunctionResult.SUCCESS)
                {
                    // Only a new upload stores the resulting project and document IDs back into
                    // the settings.
                    _projectWiseSettingsXMLClone.StorageGlobalSettings.ProjectID = ProjectId;
                    _projectWiseSettingsXMLClone.StorageGlobalSettings.DocumentID = DocumentId;
                    XtraMessageBox.Show(Properties.Resources.BRATENIX_RES_SAVED_TO_GLOBALLY_PW, Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return;
                }

                // The error details are listed one pair per line, as "Key: k, Value: v".
                var dic1 = PWMessage.ShowPWError();
                string str = "";
                for (var i = 0; i < dic1.Count; i++)
                {
                    str = str + "Key: " + dic1.ElementAt(i).Key + ", Value: " + dic1.ElementAt(i).Value + "\n";
                }

                XtraMessageBox.Show(str, Properties.Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An update keeps the stored IDs as they were before the folder dialog, even if
            // another folder was chosen.
            if (Methods.UpdateExitingDocument(file, ProjectId, ref DocumentId, ref DocId, Name) == FunctionResult.SUCCESS)
            {
                XtraMessageBox.Show(Properties.Resources.BRATENIX_RES_SAVED_TO_GLOBALLY_PW, Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var dic = PWMessage.ShowPWError();
            string str1 = "";
            for (var i = 0; i < dic.Count; i++)
            {
                str1 = str1 + "Key: " + dic.ElementAt(i).Key + ", Value: " + dic.ElementAt(i).Value + "\n";
            }

            XtraMessageBox.Show(str1, Properties.Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void checkAutoLoadToClient_CheckedChanged(object sender, EventArgs e)
        {
            // The storage object is created on demand, because loaded or new settings may lack it.
            if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null)
            {
                _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();
            }

            // Here the checkbox value is stored at once and Save is enabled, unlike the
            // load-latest-path checkbox, which only enables Save.
            _projectWiseSettingsXMLClone.StorageGlobalSettings.AutoloadToClient = checkAutoLoadToClient.Checked;
            EnableSave(true);
        }
    }
}
