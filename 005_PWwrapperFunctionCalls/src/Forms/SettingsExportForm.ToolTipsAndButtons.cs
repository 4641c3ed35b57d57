/*
 * Supplies the tooltips, editor guards and button handlers for a settings form that shows
 * environments in a master grid, with a "Mappings" detail level under each environment. The
 * tooltips over value-list and default-value cells find the matching attribute in
 * _PWattributesOnEnvironments using the parent environment's ID and the row's FieldName. Auto
 * mapping and import both write mapping values into _focusedEnvironment, refresh the grid and then
 * call EnableSave(true). Both handlers read the shared fields _focusDetailView and
 * _focusedEnvironment, and both call viewProjectWiseSettingsXML_MasterRowExpanded directly. Load
 * and save go through LoadGlobalProjectWiseSettings and SaveGlobalProjectWiseSettings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Data;

using Bratenix.ChaosProjectKernal;

using PWwrapper.FunctionCalls.Classes;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;

using Bratenix.Common.Classes;

using Bratenix.LanguageResources;
using System.Linq.Expressions;
using Bratenix.PWwrapper;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Represents the settings export form for managing ProjectWise settings.
    /// </summary>
    public partial class SettingsExportForm : XtraForm
    {
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The handler acts only when no tooltip has been supplied yet and the pointer is over
            // the settings grid. FocusedView can be a detail view, so the hit test runs against
            // whichever view currently has focus.
            if (e.Info == null && e.SelectedControl == gridProjectWiseSettingsXML)
            {
                GridView view = gridProjectWiseSettingsXML.FocusedView as GridView;

                BratenixAttribute attribute;
                BratenixAttribute pwAttribute;

                // CalcHitInfo turns the mouse position into a row and column. Only data cells get
                // a tooltip, so headers, group rows and empty space fall through with no info.
                GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);
                if (info.InRowCell)
                {
                    string text = view.GetRowCellDisplayText(info.RowHandle, info.Column);
                    // The tooltip id joins the row handle and the column text, so row 3 in a "PW
                    // Value List Type" column gives "3 - PW Value List Type". The branches below
                    // choose their case by searching this id with Contains.
                    string sid = info.RowHandle.ToString() + " - " + info.Column.ToString();
                    // By default the tooltip shows the cell's display text. The branches below
                    // replace it only when the attribute has more detail to show.
                    e.Info = new ToolTipControlInfo(sid, text);

                    if (sid.Contains("PW Value List Type"))
                    {
                        // In the detail view, GetRow gives the attribute for the hovered row, and
                        // SourceRow is the master environment that owns the detail. Both must be
                        // present before the lookup runs.
                        var attr = view.GetRow(info.RowHandle) as PWAttribute;
                        string stringAttribs = "";
                        if (attr != null)
                        {
                            XMLEnvironment row = view.SourceRow as XMLEnvironment;
                            if (row != null)
                            {
                                // If FindByID finds no entry, ?. leaves attribute null, and the
                                // plain display-text tooltip stays in place.
                                attribute =
                                _PWattributesOnEnvironments.FindByID(row.ID)?.Attributes.Where(d => d.FieldName == attr.FieldName).FirstOrDefault();

                                if (attribute != null && attribute.PWValueList != null &&
                                    attribute.PWValueList.ValueListSource != null)
                                {
                                    // ValueListSource takes precedence. It becomes the tooltip
                                    // body, the cell text becomes the title, the tooltip shows
                                    // immediately and HTML is off.
                                    e.Info = new ToolTipControlInfo(sid, attribute.PWValueList.ValueListSource, text,
                                       true, ToolTipIconType.Asterisk, DefaultBoolean.False);
                                }
                                else if (attribute != null && attribute.PWValueList != null &&
                                    attribute.PWValueList.PrerequisiteValueList != null)
                                {
                                    // Each prerequisite becomes one line of the form
                                    // "key\tvalue\n", so {A:1, B:2} gives "A\t1\nB\t2\n". An empty
                                    // dictionary gives a tooltip with an empty body.
                                    foreach (KeyValuePair<string, string> mlist in attribute.PWValueList.PrerequisiteValueList)
                                    {
                                        stringAttribs = stringAttribs + mlist.Key + "\t" + mlist.Value + "\n";
                                    }
                                    e.Info = new ToolTipControlInfo(sid, stringAttribs, text,
                                       true, ToolTipIconType.Asterisk, DefaultBoolean.False);
                                }
                            }
                        }
                    }
                    else if (sid.Contains("PW Def Value Type"))
                    {
                        var attr = view.GetRow(info.RowHandle) as PWAttribute;
                        if (attr != null)
                        {
                            XMLEnvironment row = view.SourceRow as XMLEnvironment;
                            if (row != null)
                            {
                                // This is the same environment-and-field lookup, used here for the
                                // default-value column.
                                pwAttribute =
                                _PWattributesOnEnvironments.FindByID(row.ID)?.Attributes.Where(d => d.FieldName == attr.FieldName).FirstOrDefault();

                                if (pwAttribute != null && pwAttribute.PWValueList != null &&
                                    pwAttribute.PWValueList.DefaultValueSource != null)
                                {
                                    e.Info = new ToolTipControlInfo(sid, pwAttribute.PWValueList.DefaultValueSource, text,
                                        true, ToolTipIconType.Asterisk, DefaultBoolean.False);
                                }
                                else if (pwAttribute != null && pwAttribute.PWValueList != null &&
                                    pwAttribute.Value != null)
                                {
                                    // The fallback shows the attribute's own Value, but only when
                                    // a PWValueList also exists. Without one, the plain cell text
                                    // stays.
                                    e.Info = new ToolTipControlInfo(sid, pwAttribute.Value, text,
                                        true, ToolTipIconType.Asterisk, DefaultBoolean.False);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void viewProjectWiseSettingsXML_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            // After a collapse, the auto-mapping item is disabled and the document-code message
            // group is hidden, so neither stays active while no detail is shown.
            layoutControlItemAutoMapping.Enabled = false;
            layoutControlGroupDocCodeMsg.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Handles the form closing event.
        /// </summary>
        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While _cancelClosing is set, every close request is refused, and this includes the
            // window's close box.
            if (_cancelClosing)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the event when the grid view is about to show the editor.
        /// </summary>
        private void viewProjectWiseSettingsXML_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView view = sender as GridView;

            // The ID and Name columns cannot be edited in the grid. The editor is refused whenever
            // one of them is the focused column.
            if (view.FocusedColumn.FieldName == "ID" || view.FocusedColumn.FieldName == "Name")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the event before the popup of the chaos metadata lookup edit.
        /// </summary>
        private void repositoryItemLookUpEditChaosMetadata_BeforePopup(object sender, EventArgs e)
        {
            PWAttribute mapping;
            String caption;

            // The attribute row is read from whichever view has focus, usually the Mappings
            // detail. The check on the master view confirms that its focused row is an
            // environment.
            GridView _actGridView = (gridProjectWiseSettingsXML.FocusedView as GridView);

            object selectedRow = _actGridView.GetRow(_actGridView.FocusedRowHandle);
            if (viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) is XMLEnvironment)
            {
                var attr = selectedRow as PWAttribute;
                if (attr != null)
                {
                    mapping = attr;
                    // A warning appears for read-only attributes, and for document-code attributes
                    // when _checkPWDocCodeCDNamingConvention is set. If both apply, the read-only
                    // message wins. The popup itself still opens, because this event cannot cancel
                    // it.
                    if (mapping != null && (mapping.ReadOnly
                        || (mapping.DocumentCode && _checkPWDocCodeCDNamingConvention != null)))
                    {
                        caption = "Message";

                        XtraMessageBoxArgs args = null;
                        if (mapping.ReadOnly)
                        {
                            args = new XtraMessageBoxArgs(
                            this, "Attribute is Read-Only", caption,
                            new DialogResult[] { DialogResult.OK },
                            System.Drawing.SystemIcons.Warning, 0);
                        }
                        else if (mapping.DocumentCode)
                        {
                            args = new XtraMessageBoxArgs(this,
                                 "Attribute is Document Code and there is a Naming Convention in the project"
                                 , caption,
                                new DialogResult[] { DialogResult.OK },
                                System.Drawing.SystemIcons.Warning, 0);
                        }
                        var result = DevExpress.XtraEditors.XtraMessageBox.Show(args);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the event when the auto mapping button is clicked.
        /// </summary>
        private void simpleButtonAutoMapping_Click(object sender, EventArgs e)
        {
            // Nothing is filled unless a detail view has focus and that view is the Mappings
            // level.
            if (_focusDetailView == null)
            {
                return;
            }
            if (_focusDetailView.LevelName == "Mappings")
            {
                // The expanded handler runs directly with the focused row handle and the Mappings
                // relation index, just as if the row had just been expanded.
                int intRelationIndex = viewProjectWiseSettingsXML.GetRelationIndex(viewProjectWiseSettingsXML.FocusedRowHandle, "Mappings");

                CustomMasterRowEventArgs e1 = new CustomMasterRowEventArgs(viewProjectWiseSettingsXML.FocusedRowHandle, intRelationIndex);
                viewProjectWiseSettingsXML_MasterRowExpanded(viewProjectWiseSettingsXML, e1);

                // fill with values from other environments
                foreach (XMLEnvironment envSource in _selectedDatasourceWithSettings.XMLDatasource.Environments)
                {
                    // The first pass copies values from every other environment, matched by Name.
                    // Only empty mappings are written, so the first other environment with a
                    // non-empty value for a FieldName wins. For example, if E1 has Title "X" and
                    // E3 has Title "Y", an empty Title in E2 becomes "X".
                    if (envSource.Name == _focusedEnvironment.Name)
                        continue;

                    foreach (var mapping in _focusedEnvironment.Mappings)
                    {
                        if (String.IsNullOrEmpty(mapping.Value))
                        {
                            var mappingOfSameAttributeInSourceEnvironment = envSource.Mappings.Where(m => m.FieldName == mapping.FieldName).FirstOrDefault();
                            if (mappingOfSameAttributeInSourceEnvironment != null)
                                mapping.Value = mappingOfSameAttributeInSourceEnvironment.Value;
                        }
                    }
                }

                // fill from meta types
                BindingList<ChaosMetadata> valuelist = repositoryItemLookUpEditChaosMetadata.DataSource as BindingList<ChaosMetadata>;
                // The second pass fills mappings that are still empty. It matches each mapping's
                // Label against the ChaosMetadata AttributeName in the lookup's data source,
                // ignoring case, and takes the Tag. A null Label never matches.
                foreach (var mapping in _focusedEnvironment.Mappings.ToList())
                {
                    if (String.IsNullOrEmpty(mapping.Value))
                    {
                        var chaosMetadata = valuelist.Where(l => l.AttributeName.ToLower() == mapping.Label?.ToLower()).FirstOrDefault();
                        if (chaosMetadata != null)
                            mapping.Value = chaosMetadata.Tag;
                    }

                }
                // The refresh order is the grid data source, then the grid, then the detail data,
                // then each detail row and the open editor, so that the new values appear in the
                // visible cells.
                gridProjectWiseSettingsXML.RefreshDataSource();
                gridProjectWiseSettingsXML.Refresh();
                _focusDetailView.RefreshData();
                try
                {
                    for (int i = 0; i < _focusDetailView.DataRowCount; i++)
                    {
                        _focusDetailView.RefreshRow(i);
                    }
                    _focusDetailView.RefreshEditor(true);
                }
                catch
                {
                }
                // Saving is enabled after the fill, whether or not any value actually changed.
                EnableSave(true);
            }
        }

        /// <summary>
        /// Handles the event when the preview button is clicked.
        /// </summary>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            viewProjectWiseSettingsXML.ShowPrintPreview();
        }

        /// <summary>
        /// Handles the event when the import button is clicked.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            // If the focused detail is missing or is not Mappings, the focused master row's
            // Mappings relation is expanded, and the detail at relation index 0 is taken as the
            // working view.
            GridView detail = _focusDetailView;
            if (detail == null || detail?.LevelName != "Mappings")
            {
                viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle, "Mappings");
                detail = (GridView)viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, 0);
            }

            _focusDetailView = detail;

            if (detail?.LevelName == "Mappings")
            {
                var env = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLEnvironment;
                if (env != null)
                {
                    // A warning is shown before importing. The user can still cancel in the
                    // selection dialog.
                    DevExpress.XtraEditors.XtraMessageBox.Show(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_NOTE + "\n\n" + Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTING_IMPORT_MSG1 + "\n" +
                        Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTING_IMPORT_MSG2 + "\n\n",
                        Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The candidate sources are the environments of the datasource chosen in
                    // lookUpEditDatasource, minus the focused environment, which is excluded by
                    // Name.
                    var xmlDs = lookUpEditDatasource.EditValue as DatasourceWithSettings;
                    List<XMLEnvironment> envList = new List<XMLEnvironment>();
                    foreach (XMLEnvironment env1 in xmlDs.XMLDatasource.Environments)
                    {
                        if (env1.Name == _focusedEnvironment.Name)
                        {
                            continue;
                        }
                        else
                        {
                            envList.Add(env1);
                        }
                    }
                    ImportMetaTypesForm frm = new ImportMetaTypesForm(envList);
                    // Cancel ends the import without changing anything. Any other result
                    // continues, but values are copied only if an environment was selected.
                    if (frm.ShowDialog() == DialogResult.Cancel) return;
                    if (frm.SelectedEnvironment != null)
                    {
                        // Every focused mapping whose FieldName exists in the selected environment
                        // is overwritten, including mappings that already have a value. This
                        // differs from auto mapping, which fills only empty values.
                        foreach (PWAttribute mapping in this._focusedEnvironment.Mappings)
                        {
                            PWAttribute srcMapping = frm.SelectedEnvironment.Mappings.Where(m => m.FieldName == mapping.FieldName).FirstOrDefault();
                            if (srcMapping != null)
                            {
                                // mapping exists in target env
                                var pwCurrentAttribute = _PWattributesOnEnvironments.FindByID(_focusedEnvironment.ID)?.Attributes.Where(a => a.FieldName == mapping.FieldName).FirstOrDefault();
                                // If the focused environment's attribute set has no entry for this
                                // field, a new attribute carrying the field name and label is
                                // added to _PWattributesAndDescriptions before the value is
                                // copied.
                                if (pwCurrentAttribute == null)
                                {
                                    // mapping does not exist in source env
                                    var pwAttribute = new BratenixAttribute { FieldName = mapping.FieldName, Label = mapping.Label };
                                    _PWattributesAndDescriptions.Add(pwAttribute);
                                }

                                mapping.Value = srcMapping.Value;
                            }
                        }
                        // After the import, saving is enabled, the master and detail data are
                        // refreshed, and the expanded handler runs again for the focused row.
                        EnableSave(true);
                        gridProjectWiseSettingsXML.RefreshDataSource();
                        viewProjectWiseSettingsXML.RefreshData();
                        string stringRelation = "Mappings";
                        int intRelationIndex = viewProjectWiseSettingsXML.GetRelationIndex(viewProjectWiseSettingsXML.FocusedRowHandle, stringRelation);
                        //here have to access the child grid view and refresh data
                        if (detail != null)
                        {
                            detail.RefreshData();
                            detail.RefreshRow(detail.FocusedRowHandle);
                        }
                        intRelationIndex = viewProjectWiseSettingsXML.GetRelationIndex(viewProjectWiseSettingsXML.FocusedRowHandle, "Mappings");

                        CustomMasterRowEventArgs e1 = new CustomMasterRowEventArgs(viewProjectWiseSettingsXML.FocusedRowHandle, intRelationIndex);
                        viewProjectWiseSettingsXML_MasterRowExpanded(viewProjectWiseSettingsXML, e1);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the event when the button to load settings from ProjectWise is clicked.
        /// </summary>
        private void buttonLoadFromProjectWise_Click(object sender, EventArgs e)
        {
            // The status label switches to a warning icon and an "updating" text. Refresh forces a
            // repaint before the blocking load, and a wait cursor is shown while the load runs.
            labelUpToDate.ImageOptions.Image = DXErrorProvider.GetErrorIconInternal(ErrorType.Warning);
            labelUpToDate.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_UPDATING + "...";
            this.Refresh();
            Cursor.Current = Cursors.WaitCursor;
            LoadGlobalProjectWiseSettings();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Handles the event when the button to save settings to ProjectWise is clicked.
        /// </summary>
        private void buttonSaveToProjectWise_Click(object sender, EventArgs e)
        {
            // When the Apply item is enabled, the user must confirm before the upload goes ahead.
            // Answering No returns without applying or saving anything.
            if (this.layoutControlItemApply.Enabled)
            {
                if (XtraMessageBox.Show(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SAVE_CONFIG_BEFORE_UPLOAD, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // If no environment path can be derived from the clone's Path, the project
                    // folder is used instead. A project path of D:\Proj gives
                    // D:\Proj\ProjectWiseSettings.xml.
                    string envPath = Bratenix.Common.Classes.GenericHelperFunctions.SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);
                    if (string.IsNullOrEmpty(envPath))
                    {
                        envPath = _PROJECT.Path;
                        _projectWiseSettingsXMLClone.Path = envPath + "\\ProjectWiseSettings.xml";
                    }

                    // The clone becomes the project's settings, and a storage object is created if
                    // it is missing. Apply, save, reload and the control-text update then follow
                    // in that order.
                    _PROJECT.ProjectWiseSettings = _projectWiseSettingsXMLClone;
                    if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null)
                        _projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();

                    simpleButtonApply_Click(null, null);
                    SaveGlobalProjectWiseSettings();
                    LoadGlobalProjectWiseSettings();
                    SetPWControlText();
                }
                else
                    return;
            }
            else
            {
                // When Apply is disabled, the handler runs the same apply, save, reload and update
                // sequence, without the path and storage preparation.
                simpleButtonApply_Click(null, null);
                SaveGlobalProjectWiseSettings();
                LoadGlobalProjectWiseSettings();
                SetPWControlText();
            }

            // The cursor is reset after either save path. The No answer returns before reaching
            // this line.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns if Control is down.
        /// </summary>
        /// <returns></returns>
        static bool IsControlDown()
        {
            // ModifierKeys reports the currently held keys. The mask tests only the Ctrl bit, so
            // Ctrl+Shift also counts as Control being down.
            return (ModifierKeys & Keys.Control) == Keys.Control;
        }
    }
}
