/*
 * Part of the settings import form that applies localized captions and tooltips, draws a red frame
 * around the focused grid row, and pairs each data source with its document-type settings from the
 * loaded settings XML. The working copy _projectWiseSettingsXMLClone is shared state: the
 * settings-file button opens or saves it and records the chosen path in the current user's
 * registry, and the data source lookup then binds its document types to the grid. Adding a
 * document type mutates the selected data source's XMLDatasource in place and then re-selects it
 * so the grid rebinds. Focus changes in the grid enable the environment and meta-type buttons and
 * reload the ProjectWise attribute list for the focused document type's environment.
 */
using Bratenix.Common.Classes;
using Bratenix.LanguageResources.Properties;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ChaosProjectKernal = Bratenix.ChaosProjectKernal;
using GenericHelperFunctions = Bratenix.Common.Classes.GenericHelperFunctions;

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsImportForm : XtraForm
    {
        #region language resources

        /// <summary>
        /// Assigns every visible caption, group title and tooltip from the shared resource strings;
        /// captions ending in "..." open a further dialog.
        /// </summary>
        private void InitializeLanguageResources()
        {
            Text = Resources.BRATENIX_RES_DATASOURCE_SETTINGS;
            layoutControlItemDatasource.Text = Resources.BRATENIX_RES_DATASOURCE;
            layoutControlItemRichProject.Text = Resources.BRATENIX_RES_WORK_AREA;
            // The SuperTip items are cleared before the title and text are added, so running this
            // method again replaces the tip instead of appending a second copy.
            buttonEditRichProject.Properties.Buttons.First().SuperTip.Items.Clear();
            buttonEditRichProject.Properties.Buttons.First().SuperTip.Items.AddTitle(Resources.BRATENIX_RES_WORK_AREA);
            buttonEditRichProject.Properties.Buttons.First().SuperTip.Items.Add(Resources.BRATENIX_RES_SELECT_WORK_AREA);
            layoutControlItemCDInfo.Text = Resources.BRATENIX_RES_SETTINGS_CHAOS_DESKTOP_INFO;
            layoutControlItemSettingsFile.Text = Resources.BRATENIX_RES_SETTINGS_FILE;
            buttonPreview.SuperTip.Items.Clear();
            buttonPreview.SuperTip.Items.AddTitle(Resources.BRATENIX_RES_PRINT_PREVIEW);
            simpleButtonApply.Text = Resources.BRATENIX_RES_SETTINGS_APPLY;
            simpleButtonCancel.Text = Resources.BRATENIX_RES_CLOSE;
            layoutControlGroupEnvironment.Text = Resources.BRATENIX_RES_SETTINGS_DOCUMENT_TYPES;
            layoutControlGroupMetaTyps.Text = Resources.BRATENIX_RES_SETTINGS_META_TYPES;
            simpleButtonAddDocumentType.Text = Resources.BRATENIX_RES_SETTINGS_ADD + "...";
            simpleButtonDeleteDocumentType.Text = Resources.BRATENIX_RES_SETTINGS_DELETE;
            simpleButtonUpdateMetaTypes.Text = Resources.BRATENIX_RES_SETTINGS_UPDATE;
            simpleButtonImport.Text = Resources.BRATENIX_RES_SETTINGS_IMPORT + "...";
            layoutControlGroupLookups.Text = Resources.BRATENIX_RES_SETTINGS_LOOKUPS;
            simpleButtonLookups.Text = Resources.BRATENIX_RES_LOOKUP_TEXT_REPLACEMENT;
            layoutControlGroupLoadLatestPath.Text = Resources.BRATENIX_RES_RELOAD;
            checkEditLoadLatestPath.Text = Resources.BRATENIX_RES_LOAD_LATEST_PATH;
            buttonPreview.ToolTip = Resources.BRATENIX_RES_PRINT_PREVIEW;
            layoutGroupSettingsFile.Text = Resources.BRATENIX_RES_STORAGE_SETTINGS;
            layoutControlItemSettingsFile.Text = Resources.BRATENIX_RES_SETTINGS_FILE;
            buttonEditSettingsFile.Properties.Buttons[0].ToolTip = Resources.BRATENIX_RES_SELECTED_CONFIG_FILE;
            buttonEditSettingsFile.Properties.Buttons[1].ToolTip = Resources.BRATENIX_RES_SELECTED_LOCATION_CONFIG_FILE;
            layoutGroupProjectWise.Text = Resources.BRATENIX_RES_PROJECTWISE_GLOBALLY;
            buttonLoadFromProjectWise.Text = Resources.BRATENIX_RES_CHECK_UPDATE;
            buttonSaveToProjectWise.Text = Resources.BRATENIX_RES_SAVE_CONFIG_GLOBALLY + "...";
            checkAutoLoadToClient.Text = Resources.BRATENIX_RES_AUTO_UPDATE_CLIENT;
            labelDateLastSaved.Text = Resources.BRATENIX_RES_LAST_SAVED_DATE;
            labelUserLastSaved.Text = Resources.BRATENIX_RES_SAVED_BY_USER;
            labelUpToDate.Text = Resources.BRATENIX_RES_LOCAL_CONFIG_UPTODATE;
            layoutlGroupInterface.Text = Resources.BRATENIX_RES_ACTIVE_INTERFACE;
        }
        #endregion

        /// <summary>
        /// Paint handler that outlines the focused row in red on top of the grid's normal drawing;
        /// it draws only when at most one row is selected.
        /// </summary>
        private void GridControl_Paint(object sender, PaintEventArgs e)
        {
            // The cast assumes the sender is a GridControl whose focused view is a GridView; the
            // view info below is only available for that view type.
            var focusedView = (sender as DevExpress.XtraGrid.GridControl).FocusedView as GridView;

            if (focusedView.GetSelectedRows().Length > 1) return;

            var gridViewInfo = focusedView.GetViewInfo() as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo;
            // GetGridRowInfo returns null when the focused row is not currently laid out, for
            // example when it is scrolled out of view, so nothing is drawn then.
            var gridRowInfo = gridViewInfo.GetGridRowInfo(focusedView.FocusedRowHandle);
            if (gridRowInfo == null) return;

            // A focused handle of -1 means no data row has focus; nothing is drawn.
            if (focusedView.FocusedRowHandle == -1)
            { return; }
            System.Drawing.Rectangle bounds = System.Drawing.Rectangle.Empty;
            bounds = gridRowInfo.Bounds;
            if (bounds != System.Drawing.Rectangle.Empty)
            {
                // DrawRectangle paints one pixel past the width and height, so shrinking by 2
                // keeps the right and bottom edges inside the row; a 400 by 20 row is outlined as
                // 398 by 18.
                bounds.Height = bounds.Height - 2;
                bounds.Width = bounds.Width - 2;
                e.Graphics.DrawRectangle(System.Drawing.Pens.Red, bounds);
            }
        }

        /// <summary>
        /// Builds one DatasourceWithSettings per entry of the form's _dataSourceInfos list and
        /// attaches the settings XML entry whose DatasourceName matches exactly.
        /// </summary>
        public BindingList<DatasourceWithSettings> SetupDatasourceConfiguration(List<DataSourceInfo> dataSourceInfos, ChaosProjectKernal.ProjectWiseSettingsXML projectWiseSettingsXML)
        {
            BindingList<DatasourceWithSettings> datasourcesWithSettings = new BindingList<DatasourceWithSettings>();
            foreach (var dataSource in _dataSourceInfos)
            {
                var datasourceWithSettings = new DatasourceWithSettings(dataSource.ViewName, dataSource.DatasourceName);
                // With no settings XML, or no Datasources in it, each wrapper keeps a null
                // XMLDatasource; the lookup handler then shows an empty grid for it.
                if (projectWiseSettingsXML != null)
                {
                    if (projectWiseSettingsXML.Datasources != null)
                    {
                        // If several XML entries share a name, only the first is used.
                        var xmlDatasource = projectWiseSettingsXML.Datasources.Where(i => i.DatasourceName == dataSource.DatasourceName)
                                                                              .FirstOrDefault();
                        datasourceWithSettings.XMLDatasource = xmlDatasource;
                    }
                }

                datasourcesWithSettings.Add(datasourceWithSettings);
            }
            return datasourcesWithSettings;
        }

        /// <summary>
        /// Handles the two buttons of the settings-file editor, identified by their Tag values
        /// "OPEN" and "SAVE".
        /// </summary>
        private void buttonEditSettingsFile_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The stored path may be in environment-variable form; GetIfEnvironmentPath turns it
            // into a real path so its folder can be checked on disk.
            string path = GenericHelperFunctions.SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);
            if (e.Button.Tag.ToString() == "OPEN")
            {
                XtraOpenFileDialog openFileDialog = new XtraOpenFileDialog()
                {
                    Title = Resources.BRATENIX_RES_SELECTED_CONFIG_FILE,
                    Multiselect = false,
                    Filter = "Settings files (*.xml)|*.xml",
                };
                // The dialog starts in the folder of the current settings file when that folder
                // exists; with no current path it falls back to the project folder and the default
                // file name ProjectWiseSettings.xml.
                if (!string.IsNullOrEmpty(path))
                {
                    if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                    {
                        openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(path);
                        openFileDialog.FileName = System.IO.Path.GetFileName(path);
                    }
                }
                else
                {
                    if (System.IO.Directory.Exists(_PROJECT.Path))
                    {
                        openFileDialog.InitialDirectory = _PROJECT.Path;
                        openFileDialog.FileName = "ProjectWiseSettings.xml";
                    }
                }
                // Cancelling returns before EnableSave, so the save state is left unchanged.
                if (openFileDialog.ShowDialog() == DialogResult.Cancel) return;
                buttonEditSettingsFile.Text = GenericHelperFunctions.SystemClientEnvironment.SetIfEnvironmentPath(openFileDialog.FileName);
                // The registry value is keyed by project name plus ".XmlFile", so each project
                // remembers its own settings file.
                ChaosProjectKernal.WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\Settings\", _PROJECT.Name + ".XmlFile", openFileDialog.FileName);
                // The working copy is replaced by the file's contents; its Path is then set to the
                // chosen file and the controls are refilled from it.
                _projectWiseSettingsXMLClone = ChaosProjectKernal.ProjectWiseSettingsXML.LoadFromFile(openFileDialog.FileName);
                _projectWiseSettingsXMLClone.Path = openFileDialog.FileName;
                SetupConfigurationToControls();
            }
            else if (e.Button.Tag.ToString() == "SAVE")
            {
                XtraSaveFileDialog saveFileDialog = new XtraSaveFileDialog()
                {
                    Title = Resources.BRATENIX_RES_SELECTED_LOCATION_CONFIG_FILE,
                    Filter = "Settings files (*.xml)|*.xml",
                };
                if (!string.IsNullOrEmpty(path))
                {
                    if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                    {
                        saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(path);
                        saveFileDialog.FileName = System.IO.Path.GetFileName(path);
                    }
                }
                else
                {
                    if (System.IO.Directory.Exists(_PROJECT.Path))
                    {
                        saveFileDialog.InitialDirectory = _PROJECT.Path;
                        saveFileDialog.FileName = "ProjectWiseSettings.xml";
                    }
                }
                if (saveFileDialog.ShowDialog() == DialogResult.Cancel) return;
                // On save the stored Path is kept in environment-variable form, while the file
                // itself is written to the real path the user picked.
                _projectWiseSettingsXMLClone.Path = GenericHelperFunctions.SystemClientEnvironment.SetIfEnvironmentPath(saveFileDialog.FileName);
                buttonEditSettingsFile.Text = _projectWiseSettingsXMLClone.Path;
                ChaosProjectKernal.WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\Settings\", _PROJECT.Name + ".XmlFile", saveFileDialog.FileName);
                _projectWiseSettingsXMLClone.Save(saveFileDialog.FileName);
                SetupConfigurationToControls();
            }
            // Reached after a completed open or save, and also for a button whose tag is neither
            // value.
            EnableSave(true);
        }

        /// <summary>
        /// Rebuilds the data source list from the current working copy whenever the settings-file
        /// text names an existing file; otherwise the document-type grid is unbound.
        /// </summary>
        private void buttonEditSettingsFile_EditValueChanged(object sender, EventArgs e)
        {
            string path = GenericHelperFunctions.SystemClientEnvironment.GetIfEnvironmentPath(buttonEditSettingsFile.Text);
            if (System.IO.File.Exists(path))
            {
                _datasourcesWithSettingsClone = SetupDatasourceConfiguration(_dataSourceInfos, _projectWiseSettingsXMLClone);
                lookUpEditDatasource.Properties.DataSource = _datasourcesWithSettingsClone;
            }
            else
            {
                gridProjectWiseSettingsXML.DataSource = null;
            }
        }

        /// <summary>
        /// Binds the grid to the selected data source's document types and enables adding a
        /// document type only when the data source has settings and ProjectWise activation
        /// succeeds.
        /// </summary>
        private void lookUpEditDatasource_EditValueChanged(object sender, EventArgs e)
        {
            // Adding is disabled first, so every early return below leaves it disabled.
            layoutControlItemAddDocumentType.Enabled = false;
            var datasourceWithSettings = lookUpEditDatasource.EditValue as DatasourceWithSettings;
            if (datasourceWithSettings != null)
            {
                // Shows the lookup's first button once a data source is selected.
                lookUpEditDatasource.Properties.Buttons.First().Visible = true;
                if (datasourceWithSettings.XMLDatasource != null)
                    gridProjectWiseSettingsXML.DataSource = datasourceWithSettings.XMLDatasource.DocumentTypes;
                else
                {
                    gridProjectWiseSettingsXML.DataSource = null;
                    return;
                }
                // PopulateColumns recreates the grid columns, so the PWEnvironment editor must be
                // assigned after it or the assignment would be lost.
                viewProjectWiseSettingsXML.PopulateColumns();
                viewProjectWiseSettingsXML.BestFitColumns();
                if (datasourceWithSettings.XMLDatasource != null)
                {
                    repositoryItemLookUpEditPWEnvironment.DataSource = _environments;
                    // Requires the bound document-type objects to expose a property named
                    // PWEnvironment, otherwise the column lookup fails.
                    viewProjectWiseSettingsXML.Columns["PWEnvironment"].ColumnEdit = repositoryItemLookUpEditPWEnvironment;
                    // A non-zero handle from activating the session's data source is taken as
                    // success and enables the add button.
                    IntPtr workareaPtr = PWConnection.aaApi_ActivateDatasourceByHandle(_PWSession.DataSourceHandle);
                    if (workareaPtr != IntPtr.Zero) layoutControlItemAddDocumentType.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Lets the user pick a project document type, adds it with one mapping per meta type, and
        /// re-selects the data source so the grid shows the new entry.
        /// </summary>
        private void simpleButtonAddDocumentType_Click(object sender, EventArgs e)
        {
            DatasourceWithSettings datasourceWithDocumentType = lookUpEditDatasource.EditValue as DatasourceWithSettings;
            if (datasourceWithDocumentType == null) return;

            // Cleared only once a data source is selected, before the dialog can be cancelled.
            _initializeDialog = false;

            // Missing settings containers are created on demand, so a data source that had no
            // entry in the settings XML can receive its first document type.
            if (datasourceWithDocumentType.XMLDatasource == null)
                datasourceWithDocumentType.XMLDatasource = new ChaosProjectKernal.XMLDatasource();
            if (datasourceWithDocumentType.XMLDatasource.DocumentTypes == null)
                datasourceWithDocumentType.XMLDatasource.DocumentTypes = new BindingList<ChaosProjectKernal.XMLDocumentType>();

            //look up document types
            var allDocumentTypes = _PROJECT.Configuration.docTypes
                                            .Where(x => x.name != "*" && x.name != "$" && x.name != "@" && x.name != "§")
                                            .OrderBy(z => z.name).ToList();
            allDocumentTypes.Sort();
            PWInterface.GetInterfaceNameById(PWInterface.aaApi_GetActiveInterface());
            InterfaceFunctions.SetProjectWiseInterface();
            // Sets the ProjectWise interface and shows the name of the interface that is active
            // afterwards.
            string interfaceActive = PWInterface.GetInterfaceNameById(PWInterface.aaApi_GetActiveInterface());
            textInterfaceName.Text = interfaceActive;
            List<string> documentTypesAvailable = new List<string>();
            foreach (var documentType in allDocumentTypes) documentTypesAvailable.Add(documentType.name);
            DocumentTypeAddForm documentTypeAddForm = new DocumentTypeAddForm(documentTypesAvailable);
            // Any result other than OK leaves the document-type list untouched, though containers
            // created above stay attached.
            if (documentTypeAddForm.ShowDialog() != DialogResult.OK) return;
            // Detail rows are collapsed before the list changes so no expanded detail view stays
            // tied to the old row layout.
            viewProjectWiseSettingsXML.CollapseAllDetails();
            viewProjectWiseSettingsXML.CollapseMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);

            var xmlDocumentType = new ChaosProjectKernal.XMLDocumentType();
            xmlDocumentType.Name = documentTypeAddForm.SelectedDocumentType;
            var docType = _PROJECT.Configuration.docTypes
                                .Where(i => i.name == xmlDocumentType.Name)
                                .FirstOrDefault();
            if (docType != null)
            {
                // One mapping per meta type tag of the chosen document type; a tag with no entry
                // in the project's metaTypes gets an empty description.
                foreach (var meta in docType.docMetaTypes)
                {
                    var metaType = _PROJECT.Configuration.metaTypes.metaType
                                    .Where(i => i.tag == meta.tag)
                                    .FirstOrDefault();

                    xmlDocumentType.Mappings.Add(new ChaosProjectKernal.MetaTypeMapping()
                    {
                        Tag = meta.tag,
                        Description = (metaType != null) ? metaType.description : ""
                    });
                }
            }


            //add new documents tpye in list
            datasourceWithDocumentType.XMLDatasource.DocumentTypes.Add(xmlDocumentType);

            // Re-selecting forces a rebind: the value is set to null with the handler detached so
            // no run sees null, then the same object is set again with the handler attached, which
            // counts as a change and rebinds the grid.
            lookUpEditDatasource.RefreshEditValue();
            lookUpEditDatasource.EditValueChanged -= lookUpEditDatasource_EditValueChanged;
            lookUpEditDatasource.EditValue = null;
            lookUpEditDatasource.EditValueChanged += lookUpEditDatasource_EditValueChanged;
            lookUpEditDatasource.EditValue = datasourceWithDocumentType;
            gridProjectWiseSettingsXML.RefreshDataSource();
            viewProjectWiseSettingsXML.RefreshData();
            EnableSave(true);
        }

        /// <summary>
        /// Enables or disables the environment and meta-type buttons for the focused row and
        /// reloads the attribute list only when a differently named document type gains focus;
        /// nothing happens without a logged-in session.
        /// </summary>
        private void viewProjectWiseSettingsXML_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView == null) return;

            var row = gridView.GetRow(gridView.FocusedRowHandle);
            if (_PWSession != null)
            {
                if (_PWSession.LoggedInOK)
                {
                    // Only XMLDocumentType rows enable the buttons; any other row, or no row at
                    // all, disables them.
                    var rowDocType = row as ChaosProjectKernal.XMLDocumentType;
                    if (rowDocType != null)
                    {
                        EnableEnvironmentButtons(true);
                        simpleButtonUpdateMetaTypes.Enabled = true;
                        // The comparison is by name, so moving between two rows both named "A"
                        // keeps the attributes already loaded; with no earlier focus the
                        // null-conditional yields null and any named row triggers a load.
                        if (rowDocType.Name != _focusedDocumentType?.Name)
                        {
                            _focusedDocumentType = rowDocType;
                            if (rowDocType.PWEnvironment != null)
                            {
                                // The environment is matched by exact name against _environments,
                                // and its ID selects the attribute columns to load.
                                var environment = _environments.Where(i => i.Name == rowDocType.PWEnvironment)
                                                                            .FirstOrDefault();
                                if (environment != null)
                                    _PWattributesAndDescriptions = PWAttributes.GetAttributeColumnNamesFromEnvironment(-1, -1, environment.ID);
                                else
                                    _PWattributesAndDescriptions.Clear();
                                // A blank attribute entry is appended after the lookup. If no
                                // environment matches, it is appended to an emptied list.
                                _PWattributesAndDescriptions.Add(new BratenixAttribute());
                            }
                            else
                                _PWattributesAndDescriptions?.Clear();

                        }
                    }
                    else
                    {
                        simpleButtonUpdateMetaTypes.Enabled = false;
                        EnableEnvironmentButtons(false);

                    }
                }
            }
        }
    }
}
