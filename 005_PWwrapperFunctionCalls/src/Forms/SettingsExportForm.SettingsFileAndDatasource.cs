/*
 * Localizes the datasource settings form, fills lookup editors with document metadata tags and
 * audit-trail choices, and wires the settings-file and datasource controls. Opening or saving a
 * settings file through the button edit replaces or writes the working copy
 * `_projectWiseSettingsXMLClone`, records the chosen path in the current-user registry under the
 * project name, and marks the form savable. When the button edit's text resolves to an existing
 * file, the datasource lookup is rebuilt by pairing each entry of `_dataSourceInfos` with the
 * clone's datasource of the same name. Choosing a datasource binds its environments to the grid
 * after removing duplicate folders and seeding default additional settings. Adding environments is
 * enabled only when the ProjectWise datasource activation returns a non-zero handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bratenix.NamingConvention.Api;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using YesNoCancel = System.Windows.Forms.DialogResult;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using GenericHelperFunctions = Bratenix.Common.Classes.GenericHelperFunctions;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using DevExpress.Spreadsheet;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid;
using PWwrapper.FunctionCalls.Classes;
using System.ComponentModel.Design;
using System.Data;
using Bratenix.LanguageResources.Properties;

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsExportForm : XtraForm
    {
        #region language resources, metadata and data sources

        /// <summary>
        /// Sets every caption, tooltip and supertip from the resource strings, so the form shows
        /// the current UI language.
        /// </summary>
        private void InitializeLanguageResources()
        {

            this.Text = Resources.BRATENIX_RES_DATASOURCE_SETTINGS;
            this.layoutControlItemDatasource.Text = Resources.BRATENIX_RES_DATASOURCE;
            this.layoutControlItemRichProject.Text = Resources.BRATENIX_RES_WORK_AREA;
            // The supertip is cleared before the title and text are added, so a second call does
            // not append duplicate entries.
            this.buttonEditRichProject.Properties.Buttons.First().SuperTip.Items.Clear();
            this.buttonEditRichProject.Properties.Buttons.First().SuperTip.Items.AddTitle(Resources.BRATENIX_RES_WORK_AREA);
            this.buttonEditRichProject.Properties.Buttons.First().SuperTip.Items.Add(Resources.BRATENIX_RES_SELECT_WORK_AREA);

            this.layoutControlItemDatasourceInfo.Text = Resources.BRATENIX_RES_SETTINGS_PW_INFO;
            this.simpleButtonApply.Text = Resources.BRATENIX_RES_SETTINGS_APPLY;
            this.simpleButtonCancel.Text = Resources.BRATENIX_RES_CLOSE;
            var info= Resources.BRATENIX_RES_SETTINGS_DOC_CODE_INFO;
            this.simpleLabelItemMsg.Text = Resources.BRATENIX_RES_SETTINGS_DOC_CODE_INFO;
            this.simpleButtonAddEvironment.Text = Resources.BRATENIX_RES_SETTINGS_ADD + "...";
            this.simpleButtonDeleteEnvironment.Text = Resources.BRATENIX_RES_SETTINGS_DELETE;
            this.simpleButtonUpdateAttributes.Text = Resources.BRATENIX_RES_SETTINGS_UPDATE;
            this.simpleButtonAutoMapping.Text = Resources.BRATENIX_RES_SETTINGS_AUTO_MAPP;
            this.simpleButtonFolders.Text = Resources.BRATENIX_RES_SETTINGS_ADD + "...";
            this.simpleButtonDeleteFolder.Text = Resources.BRATENIX_RES_SETTINGS_DELETE + "...";
            this.simpleButtonShowPWValueList.Text = Resources.BRATENIX_RES_SETTINGS_SHOW;

            this.layoutControlGroupAttributes.Text = Resources.BRATENIX_RES_SETTINGS_ATTRIBUTES;
            // This group caption is built from a fixed prefix plus a resource string instead of
            // coming from a single resource.
            this.layoutControlGroupFolders.Text = $"Chaos desktop {Resources.BRATENIX_RES_FOLDERS}";
            this.layoutControlGroupTestMetdata.Text = Resources.BRATENIX_RES_SETTINGS_PW_VALUE_LIST;

            this.buttonPreview.ToolTip = Resources.BRATENIX_RES_PRINT_PREVIEW;

            this.layoutGroupSettingsFile.Text = Resources.BRATENIX_RES_STORAGE_SETTINGS;
            this.layoutControlItemSettingsFile.Text = Resources.BRATENIX_RES_SETTINGS_FILE;
            this.buttonEditSettingsFile.Properties.Buttons[0].ToolTip = Resources.BRATENIX_RES_SELECTED_CONFIG_FILE;
            this.buttonEditSettingsFile.Properties.Buttons[1].ToolTip = Resources.BRATENIX_RES_SELECTED_LOCATION_CONFIG_FILE;
            this.layoutGroupProjectWise.Text = Resources.BRATENIX_RES_PROJECTWISE_GLOBALLY;
            this.buttonLoadFromProjectWise.Text = Resources.BRATENIX_RES_CHECK_UPDATE;
            this.buttonSaveToProjectWise.Text = Resources.BRATENIX_RES_SAVE_CONFIG_GLOBALLY + "...";
            this.checkAutoLoadToClient.Text = Resources.BRATENIX_RES_AUTO_UPDATE_CLIENT;
            this.labelDateLastSaved.Text = Resources.BRATENIX_RES_LAST_SAVED_DATE;
            this.labelUserLastSaved.Text = Resources.BRATENIX_RES_SAVED_BY_USER;
            this.labelUpToDate.Text = Resources.BRATENIX_RES_LOCAL_CONFIG_UPTODATE;
            this.layoutlGroupInterface.Text = Resources.BRATENIX_RES_ACTIVE_INTERFACE;

        }


        /// <summary>
        /// Outlines the focused grid row in red, but only when at most one row is selected.
        /// </summary>
        private void GridControl_Paint(object sender, PaintEventArgs e)
        {
            GridView view;
            view = (sender as GridControl).FocusedView as GridView;
            // With several rows selected, no single row is outlined.
            if (view.GetSelectedRows().Length > 1)
                return;


            // The row info comes from the view's current layout, so it is null when the focused
            // row has no layout info, and nothing is drawn then.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridRowInfo info = (view.GetViewInfo() as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo).GetGridRowInfo(view.FocusedRowHandle);
            if (info == null) return;
            if (view.FocusedRowHandle == -1)
            {
                // A focused handle of -1 draws nothing.
                return;
            }
            Rectangle bounds = Rectangle.Empty;

            bounds = info.Bounds;
            if (bounds != Rectangle.Empty)
            {
                // A one-pixel pen draws Width+1 by Height+1 pixels, so shrinking keeps the stroke
                // inside the row: a 100x20 row becomes 98x18 and the outline covers 99x19 pixels.
                bounds.Height -= 2;
                bounds.Width -= 2;
                e.Graphics.DrawRectangle(Pens.Red, bounds);
            }
        }

        /// <summary>
        /// Refits the settings grid columns after a description value changes, because the new text
        /// may be wider than the column.
        /// </summary>
        private void RepoSystemInfoDescription_EditValueChanged(object sender, EventArgs e)
        {
            this.viewProjectWiseSettingsXML.BestFitColumns();
        }

        /// <summary>
        /// Fills the description lookup with the metadata tags of the focused environment's Chaos
        /// document type, each paired with its description.
        /// </summary>
        private void LoadMetadata()
        {
            // Resets the lookup to an empty list first, so no stale tags remain when a guard below
            // fails.
            repoSystemInfoDescription.DataSource = new BindingList<ChaosMetadata>();

            if (_focusedEnvironment != null && _PROJECT != null && _PROJECT.Configuration != null && _focusedEnvironment.ChaosDocType != null)
            {
                // The document type name is matched case-insensitively by lowering both sides, and
                // only the first match is used.
                var dType = _PROJECT.Configuration.docTypes.Where(x => x.name.ToLower() == _focusedEnvironment.ChaosDocType.ToLower()).FirstOrDefault();

                if (dType != null)
                {
                    var metaTagSource = new BindingList<ChaosMetadata>();
                    foreach (var meta in dType.docMetaTypes)
                    {
                        // Metadata entries without a tag are skipped. For a tagged entry with no
                        // matching meta type, the description stays null.
                        if (meta.tag != null)
                        {
                            var metaType = _PROJECT.Configuration.metaTypes.metaType.Where(x => x.tag == meta.tag).FirstOrDefault();
                            metaTagSource.Add(new ChaosMetadata { Tag = meta.tag, Description = metaType?.description });
                        }
                    }
                    // The repository is configured before its data source is assigned.
                    SetupRepositoryForSystemInfo(repoSystemInfoDescription);
                    repoSystemInfoDescription.DataSource = metaTagSource;
                }
            }
        }

        /// <summary>
        /// Fills the audit-trail lookup with three fixed tags, each with an English description.
        /// </summary>
        private void LoadComboAuditTrail()
        {
            var source = new BindingList<ChaosMetadata>();
            source.Add(new ChaosMetadata { Tag = "LAST_REVISION_DESCRIPTION", Description = "Latest revision description" });
            source.Add(new ChaosMetadata { Tag = "LAST_REVISION_CHARACTER_AND_DESCRIPTION", Description = "Latest revision character and description" });
            source.Add(new ChaosMetadata { Tag = "LAST_REVISION_(ALL)", Description = "Latest revision with all fields" });
            SetupRepositoryForFilePropertyValue(repositoryItemLookUpEditChaosMetadata);
            this.repoSystemInfoAuditTrail.DataSource = source;
        }

        /// <summary>
        /// Only combo box senders are handled. Button index 1 commits the editor value to the grid
        /// row and enables saving.
        /// </summary>
        void _repoSystemInfoDescription_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (sender is ComboBoxEdit == false) return;
            if (e.Button.Index == 1)
            {
                this.viewProjectWiseSettingsXML.PostEditor();
                EnableSave(true);
            }
        }

        /// <summary>
        /// Same as the description handler, except that button index 0 triggers the commit here.
        /// </summary>
        void _repoSystemInfoAuditTrail_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (sender is ComboBoxEdit == false) return;
            if (e.Button.Index == 0)
            {
                this.viewProjectWiseSettingsXML.PostEditor();
                EnableSave(true);
            }
        }

        /// <summary>
        /// Builds one entry per item of `_dataSourceInfos`, carrying view and datasource names.
        /// Each entry is linked to the settings datasource whose Name matches exactly
        /// (case-sensitive).
        /// </summary>
        public BindingList<DatasourceWithSettings> SetupDatasourceConfiguration(List<DataSourceInfo> dataSourceInfos, ProjectWiseSettingsXML projectWiseSettingsXML)
        {
            var datasourcesWithSettings = new BindingList<DatasourceWithSettings>();
            foreach (var dataSourceInfo in _dataSourceInfos)
            {

                var datasourceWithSettings = new DatasourceWithSettings(dataSourceInfo.ViewName, dataSourceInfo.DatasourceName);
                if (projectWiseSettingsXML != null && projectWiseSettingsXML.Datasources != null)
                {
                    // When no name matches, the entry's XMLDatasource stays null. Later, choosing
                    // that datasource shows an empty grid.
                    var first = projectWiseSettingsXML.Datasources.Where(x => x.Name == dataSourceInfo.DatasourceName).FirstOrDefault();
                    datasourceWithSettings.XMLDatasource = first;
                }
                datasourcesWithSettings.Add(datasourceWithSettings);
            }
            return datasourcesWithSettings;
        }

        /// <summary>
        /// Handles the OPEN and SAVE buttons of the settings-file edit, using the clone's current
        /// path to seed the file dialogs.
        /// </summary>
        private void buttonEditSettingsFile_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The stored path may hold an environment-style form, so it is resolved to a real path
            // before its directory is checked.
            var editValue = GenericHelperFunctions.SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);
            if (e.Button.Tag.ToString() == "OPEN")
            {
                var dlg = new XtraOpenFileDialog();
                dlg.Title = Resources.BRATENIX_RES_SELECTED_CONFIG_FILE;
                dlg.Multiselect = false;
                dlg.Filter = "Settings files (*.xml)|*.xml";
                // A current path seeds the dialog only if its directory exists. With no path, the
                // project folder and the default name "ProjectWiseSettings.xml" are offered.
                if (!string.IsNullOrEmpty(editValue))
                {
                    if (Directory.Exists(Path.GetDirectoryName(editValue)))
                    {
                        dlg.InitialDirectory = Path.GetDirectoryName(editValue);
                        dlg.FileName = Path.GetFileName(editValue);
                    }
                }
                else
                {
                    if (Directory.Exists(_PROJECT.Path))
                    {
                        dlg.InitialDirectory = _PROJECT.Path;
                        dlg.FileName = "ProjectWiseSettings.xml";
                    }

                }

                var result = dlg.ShowDialog();
                // Cancelling returns before any state changes, so EnableSave is not called.
                if (result == YesNoCancel.Cancel) return;
                // The text box shows the path converted by SetIfEnvironmentPath, while the
                // registry receives the raw file name.
                this.buttonEditSettingsFile.Text = GenericHelperFunctions.SystemClientEnvironment.SetIfEnvironmentPath(dlg.FileName);
                WindowsRegistry.SetCurrentUserRegistryValue("Bratenix\\ProjectWise\\Settings\\", _PROJECT.Name + ".XmlFile", dlg.FileName);
                // The clone is replaced by the loaded file, and its Path is set afterward to the
                // raw chosen file name.
                _projectWiseSettingsXMLClone= ProjectWiseSettingsXML.LoadFromFile(dlg.FileName);
                _projectWiseSettingsXMLClone.Path= dlg.FileName;
                // Controls are refreshed only after the new clone is in place.
                SetupConfigurationToControls();
            }
            else if (e.Button.Tag.ToString() == "SAVE")
            {
                var dlg = new XtraSaveFileDialog();
                dlg.Title = Resources.BRATENIX_RES_SELECTED_LOCATION_CONFIG_FILE;
                dlg.Filter = "Settings files (*.xml)|*.xml";
                if (!string.IsNullOrEmpty(editValue))
                {
                    if (Directory.Exists(Path.GetDirectoryName(editValue)))
                    {
                        dlg.InitialDirectory = Path.GetDirectoryName(editValue);
                        dlg.FileName = Path.GetFileName(editValue);
                    }
                }
                else
                {
                    if (Directory.Exists(_PROJECT.Path))
                    {
                        dlg.InitialDirectory = _PROJECT.Path;
                        dlg.FileName = "ProjectWiseSettings.xml";
                    }

                }

                var result = dlg.ShowDialog();
                if (result == YesNoCancel.Cancel) return;
                // On save, the clone keeps the converted path while the file is written to the raw
                // chosen name.
                _projectWiseSettingsXMLClone.Path = GenericHelperFunctions.SystemClientEnvironment.SetIfEnvironmentPath(dlg.FileName);
                this.buttonEditSettingsFile.Text = _projectWiseSettingsXMLClone.Path;
                WindowsRegistry.SetCurrentUserRegistryValue("Bratenix\\ProjectWise\\Settings\\", _PROJECT.Name + ".XmlFile", dlg.FileName);
                _projectWiseSettingsXMLClone.Save(dlg.FileName);
            }
            // Reached after either branch completes, and also for any other button tag.
            EnableSave(true);
        }

        /// <summary>
        /// Rebuilds the datasource list only when the edit text resolves to an existing file.
        /// Otherwise only the grid is emptied and the lookup keeps its previous list.
        /// </summary>
        private void buttonEditSettingsFile_EditValueChanged(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(GenericHelperFunctions.SystemClientEnvironment.GetIfEnvironmentPath(this.buttonEditSettingsFile.Text)))
            {
                _datasourcesWithSettings = SetupDatasourceConfiguration(_dataSourceInfos, _projectWiseSettingsXMLClone);
                this.lookUpEditDatasource.Properties.DataSource = _datasourcesWithSettings;
            }
            else
                gridProjectWiseSettingsXML.DataSource = new BindingList<XMLEnvironment>();
        }

        /// <summary>
        /// Shows the chosen datasource's environments in the grid and prepares the document type
        /// editor.
        /// </summary>
        private void lookUpEditDatasource_EditValueChanged(object sender, EventArgs e)
        {
            // All three actions are disabled first, and only Add can be re-enabled below, after a
            // successful activation.
            layoutControlItemAddEvironment.Enabled = false;
            layoutControlItemUpdateAttributes.Enabled = false;
            layoutControlItemAutoMapping.Enabled = false;
            var datasourceWithSettings = (this.lookUpEditDatasource.EditValue as DatasourceWithSettings);
            if (datasourceWithSettings != null)
            {
                this.lookUpEditDatasource.Properties.Buttons.First().Visible = true;
                if (datasourceWithSettings.XMLDatasource != null)
                {
                    if (datasourceWithSettings.XMLDatasource.Environments != null)
                    {
                        // Each environment is normalized in place, so the grid edits the same
                        // objects that belong to the datasource.
                        foreach (var environment in datasourceWithSettings.XMLDatasource.Environments)
                        {
                            if (environment.Folders != null)
                            {
                                //Clean DOuble Folders Name
                                var distinct = new BindingList<string>(environment.Folders.Distinct().ToList<string>());
                                // For example, folders ["A", "B", "A"] become ["A", "B"], keeping
                                // first-seen order.
                                environment.Folders = distinct;

                            }
                            // A missing list is created. Four default rows are added only when the
                            // list is empty, so existing settings are never overwritten.
                            if (environment.Additional == null) environment.Additional = new BindingList<PWAdditionalSetting>();
                            if (environment.Additional.Count == 0)
                            {
                                environment.Additional.Add(new PWAdditionalSetting { AttributeData = "Description (on document)", Value = "", InputType = SystemInputType.ACTIVE_ENVIRONMENT_DESC.ToString() });
                                environment.Additional.Add(new PWAdditionalSetting { AttributeData = "Audit Trail (new version)", Value = "", InputType = SystemInputType.ACTIVE_ENVIRONMENT_DESC.ToString() });
                                environment.Additional.Add(new PWAdditionalSetting { AttributeData = "Revision Character", Value = "", InputType = SystemInputType.METADATA.ToString() });
                                environment.Additional.Add(new PWAdditionalSetting { AttributeData = "Revision Description", Value = "", InputType = SystemInputType.METADATA.ToString() });
                            }
                        }
                    }
                    gridProjectWiseSettingsXML.DataSource = datasourceWithSettings.XMLDatasource.Environments;
                }
                else
                {
                    // With no settings datasource, the grid is emptied and column setup and
                    // activation are skipped.
                    gridProjectWiseSettingsXML.DataSource = new BindingList<XMLEnvironment>();
                    return;
                }

                // Columns are regenerated from the bound type before the ChaosDocType editor is
                // attached, so the editor is set on the new column.
                viewProjectWiseSettingsXML.PopulateColumns();
                this.viewProjectWiseSettingsXML.BestFitColumns();

                if (datasourceWithSettings.XMLDatasource != null)
                {
                    // Document types named "*", "$", "@" or "§" are excluded from the choices.
                    repositoryItemLookUpEditChaosDocType.DataSource = _PROJECT.Configuration.docTypes.Where(x => x.name != "*" && x.name != "$" && x.name != "@" && x.name != "§").ToList();
                    viewProjectWiseSettingsXML.Columns["ChaosDocType"].ColumnEdit = repositoryItemLookUpEditChaosDocType;


                    // The session's datasource is activated by handle, and a non-zero return
                    // enables adding environments.
                    var api_result = PWConnection.aaApi_ActivateDatasourceByHandle(_PWSession.DataSourceHandle);

                    if (api_result != IntPtr.Zero)
                    {
                        layoutControlItemAddEvironment.Enabled = true;
                    }
                }
            }
        }

        #endregion

    }
}
