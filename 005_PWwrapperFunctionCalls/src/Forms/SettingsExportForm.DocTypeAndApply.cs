/*
 * Links a document type chosen in the settings grid to the ProjectWise settings of the focused
 * environment row. Picking a type copies stored attribute mappings onto that row, builds a
 * per-part comparison of the document codes against the matching naming convention, and runs the
 * NK1 or NK2 check. Apply writes the cloned settings into the project and then to a file path
 * taken from the registry, the project or a save dialog. Cancel offers to apply pending changes
 * and sets a closing flag when some environments still have no folders. Other handlers toggle
 * layout items, start dragging properties out of the meta types grid, and log in to the selected
 * datasource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.LanguageResources.Properties;
using Bratenix.NamingConvention.Api;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using MessageBox = System.Windows.Forms.MessageBox;

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsExportForm : XtraForm
    {
        #region PWDocCodeWithChaosNamingConvention c
        /// <summary>
        /// returns the NK2 content of the prepared naming convention
        /// </summary>
        /// <param name="documentDocTypeName"></param>
        /// <returns></returns>
        private PWDocCodeCheckCDNamingConvention SetupDocCodeWithChaosNamingConventionNK2(string documentDocTypeName)
        {
            // With no document codes loaded the method returns null instead of an empty result, so
            // _PW_docCodes must be filled before this is called.
            if (_PW_docCodes == null) return null;

            // Running index into the convention's name parts, starting at -1 so the first
            // increment gives 0. Each code adds one, and a code with a connect string (other than
            // the first code) adds one more, so its separator takes its own slot. Example: codes
            // A, B with connect "-", then C: A gets 0, B's separator 1, B 2, C 3.
            int iOverAll = -1;

            PWDocCodeCheckCDNamingConvention docCodeWithCDNamingConvention = new PWDocCodeCheckCDNamingConvention();

            INcNamingConvention namingConvention = null;
            // If Items is null or empty, or no convention matches, the result carries only the
            // document type, with no parts and no convention name.
            if (_PROJECT.NamingConventionConfiguration.ConfigNamingConventions.Items != null)
            {
                if (_PROJECT.NamingConventionConfiguration.ConfigNamingConventions.Items.Count > 0)
                {
                    // Picks the first naming convention whose document type tag is this document type.
                    namingConvention = _PROJECT.NamingConventionConfiguration.ConfigNamingConventions.Items.Where(n => n.DocumentTypeTag == documentDocTypeName).FirstOrDefault();

                    if (namingConvention != null)
                    {
                        foreach (BratenixDocCode docCode in _PW_docCodes)
                        {
                            iOverAll++;

                            // The first code's connect string is never emitted, because nothing
                            // comes before it to separate.
                            if (!string.IsNullOrEmpty(docCode.ConnectString) && _PW_docCodes.First() != docCode)
                            {
                                // A separator part holds the connect string itself and no naming
                                // convention IDs, and it is added before the code's own part.
                                CodeCheckPart codeCheckPart = new CodeCheckPart()
                                {
                                    Id = iOverAll,
                                    PWDocumentCode = docCode,
                                    PWAttributePart = docCode.ConnectString                                    
                                };

                                docCodeWithCDNamingConvention.codeCheckParts.Add(codeCheckPart);

                                iOverAll++;
                            }

                            // When the running index is beyond the convention's name parts, the
                            // code still gets a part, but with Pos -1 and empty IDs.
                            if (namingConvention.NamePartsWithValues.Count > iOverAll)
                            {
                                // A null entry in the list gives empty strings for the part ID and
                                // name, through the ?? fallbacks.
                                var datadictionaryNameExt = namingConvention.NamePartsWithValues[iOverAll];

                                CodeCheckPart codeCheckPart = new CodeCheckPart()
                                {
                                    Id = iOverAll,
                                    PWDocumentCode = docCode,
                                    PWAttributePart = docCode.FieldName,
                                    ChaosGuidExtDocNamePart = datadictionaryNameExt?.NamePart.NamePart.Id ?? "",
                                    ChaosNamingConventionMetadataName = datadictionaryNameExt?.NamePart.NamePart.Name ?? ""
                                };

                                docCodeWithCDNamingConvention.codeCheckParts.Add(codeCheckPart);
                            }
                            else
                            {
                                CodeCheckPart codeCheckPart = new CodeCheckPart()
                                {
                                    Id = iOverAll,
                                    Pos = -1,
                                    PWDocumentCode = docCode,
                                    PWAttributePart = docCode.FieldName,
                                    ChaosGuidExtDocNamePart = "",
                                    ChaosNamingConventionMetadataName = ""
                                };
                                docCodeWithCDNamingConvention.codeCheckParts.Add(codeCheckPart);
                            }
                        }

                        // The convention name is set only when a convention matched the document
                        // type.
                        docCodeWithCDNamingConvention.ChaosNamingConvention = namingConvention.Name;
                    }
                }
            }

            docCodeWithCDNamingConvention.ChaosDocType = documentDocTypeName;

            return docCodeWithCDNamingConvention;
        }
        #endregion

        #region repositoryItemLookUpEditChaosDocType_EditValueChanged
        private void repositoryItemLookUpEditChaosDocType_EditValueChanged(object sender, EventArgs e)
        {
            // Clears the stored colorized row index before the grid is refreshed.
            _iRowColorized = -1;
            object _row = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle);
            if (_row is XMLEnvironment _rowEnv)
            {
                // The selected name is written to the row before it is validated, so it is kept
                // even when the project knows no such document type.
                _rowEnv.ChaosDocType = ((BaseEdit)sender).EditValue.ToString();
                // An unknown document type skips mapping and checking, but the grid is still
                // refreshed and saving is enabled.
                var DocTypeFound = _PROJECT.Configuration.docTypes.Where(n => n.name == ((BaseEdit)sender).EditValue.ToString()).FirstOrDefault();

                bool NamingConventionCheckKnownYet = false;

                if (DocTypeFound != null)
                {

                    DatasourceWithSettings selectedDatasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;
                    // Without a selected datasource the handler returns after storing the type, so
                    // no refresh happens and saving is not enabled.
                    if (selectedDatasourceWithSettings == null)
                        return;
                    // When the datasource has no document type list, the row is only expanded. The
                    // naming convention check and the message are skipped.
                    if (selectedDatasourceWithSettings.XMLDatasource.DocumentTypes != null)
                    {
                        var documentTypeMapping = selectedDatasourceWithSettings.XMLDatasource.DocumentTypes.Where(n => n.Name == ((BaseEdit)sender).EditValue.ToString()).FirstOrDefault();

                        if (documentTypeMapping != null)
                        {
                            NamingConventionCheckKnownYet = true;

                            // For each attribute on the row, the first stored mapping whose Value
                            // equals the attribute's field name supplies the new value.
                            foreach (PWAttribute pW_attr in _rowEnv.Mappings)
                            {
                                var chaosDDMapping = documentTypeMapping.Mappings.Where(n => n.Value == pW_attr.FieldName).FirstOrDefault();
                                if (chaosDDMapping != null)
                                {
                                    // Only attributes that the stored mapping for this document
                                    // type maps to a tag are touched. All others keep their
                                    // current value.
                                    pW_attr.Value = chaosDDMapping.Tag;
                                }
                            }
                        }
                    }
                    else
                    {
                        viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
                        return;
                    }

                    // The comparison is kept in a field so that later steps can use it.
                    _checkPWDocCodeCDNamingConvention = SetupDocCodeWithChaosNamingConventionNK2(DocTypeFound.name);
                    // "*" is passed as the file selection to the check.
                    string[] sfileselected = new[] { "*" };

                    // The check depends on the project's naming convention mode. When the mode is
                    // neither NK1 nor NK2, no check runs.
                    if (_PROJECT.IsNamingConvention == Project.NamingConvention.NK2)
                    {
                        DocumentCodeVsNamingConvention.CheckNK2(_PROJECT, selectedDatasourceWithSettings.XMLDatasource, _PROJECT.NamingConventionConfiguration, _folderAndFilesToProcess, sfileselected);
                    }
                    else if (_PROJECT.IsNamingConvention == Project.NamingConvention.NK1)
                    {
                        DocumentCodeVsNamingConvention.CheckNK1(_PROJECT, selectedDatasourceWithSettings.XMLDatasource, _folderAndFilesToProcess, sfileselected);
                    }

                    // Appends an empty MetaType to the document type's list and binds that list as
                    // the metadata lookup's items.
                    DocTypeFound.docMetaTypes.Add(new MetaType());
                    repositoryItemLookUpEditChaosMetadata.DataSource = DocTypeFound.docMetaTypes;
                }

                // Both the grid control and its view are refreshed so the changed attribute values
                // show.
                gridProjectWiseSettingsXML.RefreshDataSource();
                viewProjectWiseSettingsXML.RefreshData();
                // An expanded detail row is collapsed and re-expanded so it is rebuilt from the
                // updated mappings.
                if (viewProjectWiseSettingsXML.GetMasterRowExpanded(viewProjectWiseSettingsXML.FocusedRowHandle))
                {
                    viewProjectWiseSettingsXML.CollapseMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
                    viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
                }

                EnableSave(true);
                // Makes sure the focused row ends up expanded whether or not it was expanded
                // before.
                if (!viewProjectWiseSettingsXML.GetMasterRowExpanded(viewProjectWiseSettingsXML.FocusedRowHandle))
                    viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);

                // The review message appears only when a stored mapping for this document type was
                // applied.
                if (NamingConventionCheckKnownYet)
                {
                    XtraMessageBox.Show(Resources.BRATENIX_RES_AUTOMAPP_FROM_ENV + "\n" + Resources.BRATENIX_RES_AUTOMAPP_REVIEW, Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
        }
        #endregion

        #region EnableEnvironmentButtons
        /// <summary>
        /// Switches the add, update and delete environment items together.
        /// </summary>
        private void EnableEnvironmentButtons(bool enabled)
        {
            layoutControlItemAddEvironment.Enabled = enabled;
            layoutControlItemUpdateAttributes.Enabled = enabled;
            layoutControlItemDeleteEnvironment.Enabled = enabled;
        }
        #endregion

        #region EnableFolderButtons
        /// <summary>
        /// Switches the folders item and the delete folder item together.
        /// </summary>
        private void EnableFolderButtons(bool enabled)
        {
            layoutControlItemFolders.Enabled = enabled;
            layoutControlItemDeleteFolder.Enabled = enabled;
        }
        #endregion

        #region simpleButtonDeleteEnvironment_Click
        private void simpleButtonDeleteEnvironment_Click(object sender, EventArgs e)
        {
            // Only an environment row can be deleted. With any other row focused, nothing is
            // removed.
            XMLEnvironment selRowEnv = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLEnvironment;

            if (selRowEnv != null)
            {
                DatasourceWithSettings selectedDatasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;

                if (selectedDatasourceWithSettings != null && selectedDatasourceWithSettings.XMLDatasource != null && selectedDatasourceWithSettings.XMLDatasource.Environments != null)
                {
                    // The row is removed from the selected datasource's list. The apply item is
                    // enabled only when removal was attempted.
                    selectedDatasourceWithSettings.XMLDatasource.Environments.Remove(selRowEnv);
                    EnableSave(true);
                }

            }

            // The environment buttons are enabled again whether or not anything was removed.
            EnableEnvironmentButtons(true);
        }
        #endregion

        #region simpleButtonApply_Click
        private void simpleButtonApply_Click(object sender, EventArgs e)
        {
            var datasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;

            if (datasourceWithSettings == null)
                return;

            // Gives the datasource an empty settings object so the checks below can read its
            // fields.
            if (datasourceWithSettings.XMLDatasource == null)
                datasourceWithSettings.XMLDatasource = new XMLDatasource();

            // The datasource is added to the clone only when no entry's Name equals its view name.
            // If the clone has no Datasources list, nothing is added.
            if (_projectWiseSettingsXMLClone.Datasources != null && _projectWiseSettingsXMLClone.Datasources.Where(x => x.Name == datasourceWithSettings.ViewName).FirstOrDefault() == null)
            {
                datasourceWithSettings.XMLDatasource.DatasourceName = datasourceWithSettings.DatasourceName;
                datasourceWithSettings.XMLDatasource.Name = datasourceWithSettings.ViewName;
                // The handle comes from the current session, which the LOGIN button creates.
                datasourceWithSettings.XMLDatasource.DataSourceHandle = _PWSession.DataSourceHandle.ToString();
                _projectWiseSettingsXMLClone.Datasources.Add(datasourceWithSettings.XMLDatasource);
            }

            // Saving to ProjectWise is allowed only when the datasource has at least one
            // environment.
            if (datasourceWithSettings.XMLDatasource.Environments != null && datasourceWithSettings.XMLDatasource.Environments.Count > 0)
            {
                layoutControlSaveToProjectWise.Enabled = true;
            }
            else
            {
                layoutControlSaveToProjectWise.Enabled = false;
            }

            // The project now refers to the clone, so later edits to the clone reach the project.
            _PROJECT.ProjectWiseSettings = _projectWiseSettingsXMLClone;
            // The registry value is keyed by the project name. An empty value falls back to the
            // path stored in the settings.
            string sProjectWiseSettingsFile = WindowsRegistry.GetCurrentUserRegistryValue("Bratenix\\ProjectWise\\Settings\\", _PROJECT.Name + ".XmlFile");
            if (sProjectWiseSettingsFile == "") sProjectWiseSettingsFile = _PROJECT.ProjectWiseSettings.Path;

            // With no path from either source, a default ProjectWiseSettings.xml is written into
            // the project folder if it is missing. Any failure there ends Apply silently, without
            // saving and without clearing the apply item.
            if (string.IsNullOrEmpty(sProjectWiseSettingsFile))
            {
                try
                {
                    if (!File.Exists(_PROJECT.Path + "\\ProjectWiseSettings.xml"))
                    {
                        _PROJECT.ProjectWiseSettings.Save(_PROJECT.Path + "\\ProjectWiseSettings.xml");
                    }
                }
                catch (Exception)
                {
                    return;
                }

                // The user then picks the settings file, with the dialog prefilled with that
                // default file.
                XtraSaveFileDialog f = new XtraSaveFileDialog();
                f.Title = Resources.BRATENIX_RES_OPEN_SETTING_FILE;
                f.InitialDirectory = _PROJECT.Path;
                f.FileName = Path.Combine(_PROJECT.Path, "ProjectWiseSettings.xml");
                f.Filter = "Settings files (*.xml)|*.xml|All files (*.*)|*.*";

                if (f.ShowDialog() == DialogResult.Cancel)
                    return;

                try
                {
                    // Check validity of data
                    ProjectWiseSettingsXML.LoadFromFile(f.FileName);

                    // Reached only when the chosen file loads. Otherwise an error is shown and
                    // nothing is saved. The loaded path becomes the project's settings path and is
                    // shown in the settings file editor.
                    _PROJECT.ProjectWiseSettings.Path = f.FileName;
                    sProjectWiseSettingsFile = f.FileName;
                    buttonEditSettingsFile.Text = f.FileName;
                }
                catch (Exception es)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Resources.BRATENIX_RES_NOT_VALID_CONFIG_FILE + "\n" + es.Message, Resources.BRATENIX_RES_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The project settings are saved to the resolved path. Disabling apply afterwards
            // marks that no changes are pending.
            _PROJECT.ProjectWiseSettings.Save(sProjectWiseSettingsFile);

            EnableSave(false);
        }
        #endregion

        #region simpleButtonCancel_Click
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Stays null unless the user agrees to apply pending changes.
            int? EnvCount = null;

            // The apply item being enabled is what marks unsaved changes, because EnableSave
            // toggles it.
            if (layoutControlItemApply.Enabled)
            {
                if (XtraMessageBox.Show(Resources.BRATENIX_RES_SETTINGS_SAVE_BEFOR_CLOSE,
                                        Resources.BRATENIX_RES_SETTINGS_CONFIRM, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // Apply is called directly with null sender and args. It does not read them.
                    simpleButtonApply_Click(null, null);

                    // Counts the environments that have at least one folder, in the clone's
                    // datasource whose DatasourceName matches _selectedDatasourceWithSettings. An
                    // environment with null Folders counts as having none.
                    var DatasourceCount = _projectWiseSettingsXMLClone.Datasources.Where(x => x.DatasourceName == _selectedDatasourceWithSettings.DatasourceName)
                                                                              .FirstOrDefault()?.Environments?.Where(n => n.Folders?.Count > 0)
                                                                                                             .ToList()
                                                                                                             .Count;

                    EnvCount = _projectWiseSettingsXMLClone.Datasources.Where(x => x.DatasourceName == _selectedDatasourceWithSettings.DatasourceName).FirstOrDefault()?.Environments?.Count;


                    // The comparison is false when either count is null, which clears the flag.
                    // Example: 3 environments, 2 with folders: 2 < 3, so the user is asked. Yes
                    // clears _cancelClosing and No sets it.
                    if (DatasourceCount < EnvCount)
                    {
                        if (XtraMessageBox.Show(Resources.BRATENIX_RES_SETTINGS_MISSING_FOLDER_SETTTINGS + "\n" +
                                                Resources.BRATENIX_RES_SETTINGS_END_CONFIGURATION,
                                                Resources.BRATENIX_RES_SETTINGS_CONFIRM, MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // If the user declines to save, or nothing is pending, _cancelClosing
                            // is left at its previous value.
                            _cancelClosing = false;
                        }
                        else
                        {
                            _cancelClosing = true;
                        }

                    }
                    else _cancelClosing = false;
                }
            }
        }
        #endregion

        #region EnableSave
        /// <summary>
        /// The apply item's enabled state doubles as the unsaved-changes flag that Cancel reads.
        /// </summary>
        private void EnableSave(bool enabled)
        {
            layoutControlItemApply.Enabled = enabled;
        }
        #endregion

        #region gridViewMetaTypes drag n drop imeplementation
        private void gridViewMetaTypes_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
                // The stored press is cleared first, so a press with modifier keys or outside data
                // rows cannot start a drag.
                _downHitInfo = null;
                GridHitInfo hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));
                if (Control.ModifierKeys != Keys.None) return;
                // Only a plain left click on a data row (row handle 0 or more) is recorded as a
                // drag start.
                if (e.Button == MouseButtons.Left && hitInfo.RowHandle >= 0) _downHitInfo = hitInfo;
            }
            catch (Exception ex)
            {
                // Any exception is shown as a message box, not rethrown.
                MessageBox.Show(ex.Message);
            }
        }

        private void gridViewMetaTypes_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
                if (e.Button != MouseButtons.Left) return;
                if (_downHitInfo != null)
                {
                    // Dragging starts only after the pointer leaves a system drag-size rectangle
                    // centred on the press point. Example: a 4x4 size with a press at (100,50)
                    // gives a rectangle at (98,48), and moving to (103,50) starts the drag.
                    Size dragSize = SystemInformation.DragSize;
                    Rectangle dragRect = new Rectangle(new Point(_downHitInfo.HitPoint.X - dragSize.Width / 2,
                        _downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                    if (!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                        // The focused row is dragged, and only when it is a PWProperty.
                        PWProperty pwProp = (sender as GridView).GetFocusedRow() as PWProperty;
                        if (pwProp != null)
                        {
                            view.GridControl.DoDragDrop(pwProp, DragDropEffects.Move);
                            // The press is cleared so one press starts one drag. Marking the event
                            // handled stops the grid's own handling of this move.
                            _downHitInfo = null;
                            DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region gridProjectWiseSettingsXML_DragOver
        private void gridProjectWiseSettingsXML_DragOver(object sender, DragEventArgs e)
        {
            // Only PWProperty or MetaType data gets the Move cursor. This handler changes no data.
            if (e.Data.GetDataPresent(typeof(PWProperty)) ||
                e.Data.GetDataPresent(typeof(MetaType)))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }
        #endregion

        private void repositoryItemLookUpEditChaosMetadata_EditValueChanged(object sender, EventArgs e)
        {
            // Any metadata choice marks the settings as unsaved.
            EnableSave(true);
        }

        private void lookUpEditDatasource_Properties_Click(object sender, EventArgs e)
        {

        }

        private void lookUpEditDatasource_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the editor button tagged "LOGIN" starts a session.
            if (e.Button.Tag != null && e.Button.Tag.ToString() == "LOGIN")
            {
                DatasourceWithSettings selectedDatasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;
                if (selectedDatasourceWithSettings == null) return;

                var ds = new DataSourceInfo(selectedDatasourceWithSettings.ViewName,
                                                selectedDatasourceWithSettings.DatasourceName);

                // A new session with empty credentials replaces any previous one.
                _PWSession = new PWSession(ds, "", "", false);

                if (_PWSession != null)
                {
                    if (_PWSession.LoggedInOK)
                    {
                        // After a successful login, a datasource without settings gets a new
                        // settings object with an empty environment list, so environments can be
                        // added.
                        if (selectedDatasourceWithSettings.XMLDatasource == null)
                        {
                            selectedDatasourceWithSettings.XMLDatasource = new XMLDatasource();
                            selectedDatasourceWithSettings.XMLDatasource.Environments = new BindingList<XMLEnvironment>();
                        }

                        // The handle and names are taken from the active connection and session.
                        selectedDatasourceWithSettings.XMLDatasource.DataSourceHandle = PWConnection.GetActiveDatasource().ToString();
                        selectedDatasourceWithSettings.XMLDatasource.Name = _PWSession.DatasourceName;
                        selectedDatasourceWithSettings.XMLDatasource.DatasourceName = _PWSession.ActiveDataSource.ToString();

                        EnableEnvironmentButtons(true);
                        layoutControlItemAddEvironment.Enabled = true;
                    }
                    else
                    {
                        // A failed login disables the environment buttons.
                        EnableEnvironmentButtons(false);
                    }
                }
            }
        }
    }
}
