/*
 * Edits the metadata mappings held in _metadataLookup. A lookup editor picks one PropertySet, and
 * that set's Properties and Templates lists are bound to two grids. The buttons change those
 * in-memory objects directly: they add and remove rows, rename, create and delete sets, and import
 * a whole lookup from an XML file. Only the OK button writes the whole lookup to disk. After add
 * and remove actions, row IDs are renumbered from 1, and EnableSave/EnableControls update the
 * form's state after most actions.
 */
using ChaosDesktopCommonCode.Classes;
using Bratenix.ChaosProjectKernal;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanguageResources = Bratenix.LanguageResources;
using Lookup = ChaosDesktopCommonCode.Classes.Lookup;
using PWwrapper.FunctionCalls.Forms;


namespace ChaosDesktopCommonCode.Forms
{
    public partial class FormMetadataExchangeSettings : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Writes a dragged string into a grid cell, but only into the DmsProperty column. If the
        /// drag started in this same view (the source field), the original cell at sourceCell (X is
        /// the column index, Y the row handle) is cleared, so the value moves instead of being
        /// copied.
        /// </summary>
        private void grid_DragDrop(object sender, DragEventArgs e)
        {
            GridControl grid = sender as GridControl;
            string data = (string)e.Data.GetData(typeof(string));
            DevExpress.XtraGrid.Views.Grid.GridView view = grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            // Drop coordinates arrive in screen space, so they are converted to grid client
            // coordinates before hit testing.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(grid.PointToClient(new Point(e.X, e.Y)));
            // A drop on any other column, or outside the columns, is refused and leaves the data
            // unchanged.
            if (hitInfo.Column == null || hitInfo.Column.FieldName != "DmsProperty")
            { e.Effect = DragDropEffects.None; return; }
            view.SetRowCellValue(hitInfo.RowHandle, hitInfo.Column, data);
            // When the drag came from a different view, only the target cell changes, so the value
            // is copied.
            if (source == view)
            {
                source.SetRowCellValue(sourceCell.Y, source.Columns[sourceCell.X], null);
            }
            EnableSave(true);
        }

        private void lookUpMappingName_EditValueChanged(object sender, EventArgs e)
        {
            // The set that was just loaded has no edits yet, so saving is switched off until
            // something changes.
            LoadDataToControls();
            EnableControls(true);
            EnableSave(false);
        }

        /// <summary>
        /// Rebinds both grids and the sync-direction combo to the PropertySet in the lookup's
        /// EditValue, and sets _startup to true while it does so. It returns early when nothing is
        /// selected.
        /// </summary>
        private void LoadDataToControls()
        {
            _startup = true;

            layoutReadPWAttributes.Enabled = true;
            PropertySet ps = lookUpMappingName.EditValue as PropertySet;
            if (ps == null) return;
            _propertySet = ps;
            // A property is flagged HasLookups when any entry in ps.Lookups has a LookupProperty
            // equal to the property's Name. A missing Lookups list is created first so the query
            // cannot hit null.
            foreach (Property prop in ps.Properties)
            {
                if (ps.Lookups == null) ps.Lookups = new BindingList<Lookup>();
                Lookup lookup = ps.Lookups.Where(k => k.LookupProperty == prop.Name).FirstOrDefault();
                if (lookup != null) prop.HasLookups = true;
                else prop.HasLookups = false;
            }
            gcMetadataExchangeSettings.DataSource = ps.Properties;
            gcMetadataExchangeSettings.ForceInitialize();
            // PopulateColumns rebuilds the columns from the bound item type. The "TemplateID"
            // lookup further down depends on this having run, because the column must exist before
            // it gets the file-picker editor.
            gvMetadataExchangeSettings.PopulateColumns();
            gvMetadataExchangeSettings.BestFitColumns();

            gcTemplates.DataSource = ps.Templates;
            gcTemplates.ForceInitialize();
            gvTemplates.PopulateColumns();
            gvTemplates.BestFitColumns();
            gvTemplates.Columns["TemplateID"].ColumnEdit = repositoryItemButtonEditSelectTemplateFile;

            int idx = 0;
            // Maps the stored string to a combo index: "UpdateDoc" gives 1, "UpdateDMS" gives 2
            // and "OnlyDoc" gives 3. "None", null or any unknown value stays 0.
            switch (ps.DefaultSyncDirection)
            {
                case "UpdateDoc" : idx = 1; break;
                case "UpdateDMS" : idx = 2; break;
                case "OnlyDoc" : idx = 3; break;
                case "None" : break;
            }
            comboBoxMainSyncDirection.SelectedIndex = idx;

            // Tries to focus the template row whose TemplateID matches _template. If no row
            // matches, focus is left where it is.
            int focusedRowHandle = gvTemplates.LocateByValue("TemplateID", _template?.TemplateID);
            if (focusedRowHandle != GridControl.InvalidRowHandle)
            {
                gvTemplates.FocusedRowHandle = focusedRowHandle;
            }
            _startup = false;
        }

        /// <summary>
        /// Handles the button inside a TemplateID cell of the focused template row. A null or empty
        /// path from SelectTemplateFile leaves the row untouched.
        /// </summary>
        private void repositoryItemButtonEditSelectTemplateFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            object row = gvTemplates.GetRow(gvTemplates.FocusedRowHandle);
            if (row == null) return;
            Template templateRow = row as Template;
            if (templateRow == null) return;

            var templateFilePath = SelectTemplateFile(templateRow.TemplateID);
            if (string.IsNullOrEmpty(templateFilePath)) return;

            templateRow.TemplatePath = templateFilePath;
            // The full path goes into TemplatePath, while TemplateID keeps only the file name with
            // its extension. For example, C:\t\a.dot gives "a.dot".
            templateRow.TemplateID = Path.GetFileName(templateFilePath);
            gvTemplates.RefreshRow(gvTemplates.FocusedRowHandle);

            EnableSave(true);
        }

        private void buttonAddPropertyRow_Click(object sender, EventArgs e) // Eigenschaft hinzufügen
        {
            // Appends a blank Property to the selected set and then renumbers all IDs.
            PropertySet ps = lookUpMappingName.Properties.GetDataSourceRowByKeyValue(lookUpMappingName.EditValue) as PropertySet;
            if (ps == null) return;
            ps.Properties.Add(new Property());
            RewritePropertiesIDs();
            // If the grid showed no rows before the add, it is rebound through LoadDataToControls
            // so the new row appears.
            if (gvMetadataExchangeSettings.DataRowCount == 0) LoadDataToControls();
            gcMetadataExchangeSettings.Refresh();
        }

        private void buttonRemovePropertyRow_Click(object sender, EventArgs e) // Eigenschaft entfernen
        {
            // Removes the selected rows and then renumbers the rest. For example, deleting the
            // second of three rows leaves IDs 1 and 2.
            gvMetadataExchangeSettings.DeleteSelectedRows();
            RewritePropertiesIDs();
            gcMetadataExchangeSettings.Refresh();
            EnableSave(true);
        }

        private void buttonAddTemplateRow_Click(object sender, EventArgs e) // Vorlage hinzufügen
        {
            // The new row is added through the grid view, which is bound to the set's Templates
            // list, and is then numbered along with the existing rows.
            gvTemplates.AddNewRow();
            GetPropertySet();
            RewriteTempletsIDs();
            gcTemplates.Refresh();
        }

        private void buttonRemoveTemplateRow_Click(object sender, EventArgs e) // Vorlage entfernen
        {
            gvTemplates.DeleteSelectedRows();
            RewriteTempletsIDs();
            gcTemplates.Refresh();
            EnableSave(true);
        }

        /// <summary>
        /// Resolves the selected set through the lookup's data source by its key value. Returns
        /// null when no row matches.
        /// </summary>
        private PropertySet GetPropertySet()
        {
            PropertySet ps = lookUpMappingName.Properties.GetDataSourceRowByKeyValue(lookUpMappingName.EditValue) as PropertySet;
            if (ps != null) return ps;
            return null;
        }

        private void lookUpMappingName_Properties_Click(object sender, EventArgs e)
        {

        }

        private void lookUpMappingName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Dispatches on the button's Tag text: "NEW", "EDIT" or "DELETE". A null Tag or any
            // other text is ignored.
            if (e.Button.Tag != null)
            {
                if (e.Button.Tag.ToString() == "NEW")
                {
                    CreateNewMappingConfig();
                }
                else if (e.Button.Tag.ToString() == "EDIT")
                {
                    EditMappingConfig();
                }
                else if (e.Button.Tag.ToString() == "DELETE")
                {
                    DeleteMappingConfig();
                }
            }
        }

        private void CreateNewMappingConfig()
        {
            // A null or empty answer, for example from cancelling the box, ends the method without
            // creating anything.
            string mappingName = XtraInputBox.Show(LanguageResources.Properties.Resources.BRATENIX_RES_NAME_OF_NEW_MAPPING, LanguageResources.Properties.Resources.BRATENIX_RES_NEW_MAPPING, "");
            if (!string.IsNullOrEmpty(mappingName))
            {
                if (_metadataLookup.PropertySets == null) _metadataLookup.PropertySets = new BindingList<PropertySet>();
                // Names are compared with exact, case-sensitive equality. A matching name shows a
                // message and stops.
                if (_metadataLookup.PropertySets.Count > 0 && _metadataLookup.PropertySets.Where(k => k.Name == mappingName).FirstOrDefault() != null)
                {
                    XtraMessageBox.Show("'" + mappingName + "' " + LanguageResources.Properties.Resources.BRATENIX_RES_MAPPING_NAME_EXISTS, LanguageResources.Properties.Resources.BRATENIX_RES_DUPLICATE_NAME);
                    return;
                }
            }
            else
            {
                return;
            }
            // The new set is given empty Properties and Templates lists, then becomes the selected
            // value, and its empty Properties list is bound to the grid.
            PropertySet newPropertySet = new PropertySet() { Name = mappingName.ToString() };
            _metadataLookup.PropertySets.Add(newPropertySet);
            newPropertySet.Properties = new BindingList<Property>();
            newPropertySet.Templates = new BindingList<Template>();
            lookUpMappingName.EditValue = newPropertySet;

            gcMetadataExchangeSettings.DataSource = newPropertySet.Properties;
            gcMetadataExchangeSettings.ForceInitialize();
            gvMetadataExchangeSettings.PopulateColumns();
            gvMetadataExchangeSettings.BestFitColumns();
            EnableControls(true);
            EnableSave(true);
        }


        /// <summary>
        /// Renames the selected set. A null or whitespace-only answer, or an unchanged name, leaves
        /// the set as it is.
        /// </summary>
        private void EditMappingConfig()
        {
            PropertySet ps = lookUpMappingName.Properties.GetDataSourceRowByKeyValue(lookUpMappingName.EditValue) as PropertySet;
            if (ps == null) return;
            string newName = XtraInputBox.Show(LanguageResources.Properties.Resources.BRATENIX_RES_NAME_OF_MAPPING, LanguageResources.Properties.Resources.BRATENIX_RES_RENAME_MAPPING, ps.Name);
            if (!string.IsNullOrWhiteSpace(newName))
            {
                if (newName != ps.Name)
                {
                    ps.Name = newName;
                    // Assigning the data source again inside BeginUpdate/EndUpdate makes the
                    // lookup display the new Name.
                    lookUpMappingName.Properties.BeginUpdate();
                    lookUpMappingName.Properties.DataSource = _metadataLookup.PropertySets;
                    lookUpMappingName.Properties.EndUpdate();
                    lookUpMappingName.RefreshEditValue();
                    lookUpMappingName.Refresh();
                }
            }
            EnableSave(true);
        }

        private void DeleteMappingConfig()
        {
            PropertySet ps = lookUpMappingName.EditValue as PropertySet;
            // Removes the set only after a Yes in the confirmation box. The first remaining set is
            // then selected; if none remains, both grids are cleared.
            if (ps != null && XtraMessageBox.Show(LanguageResources.Properties.Resources.BRATENIX_RES_REMOVING_MAPPING_QUESTION + " '" + lookUpMappingName.Text + "'",
                LanguageResources.Properties.Resources.BRATENIX_RES_REMOVING_MAPPING,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _metadataLookup.PropertySets.Remove(ps);
                if (_metadataLookup.PropertySets.Count > 0)
                {
                    lookUpMappingName.EditValue = _metadataLookup.PropertySets.First();
                }
                else
                {
                    lookUpMappingName.EditValue = null;
                    gcMetadataExchangeSettings.DataSource = null;
                    gcTemplates.DataSource = null;
                    gcMetadataExchangeSettings.RefreshDataSource();
                    gcTemplates.RefreshDataSource();
                }
            }
            // This check runs whatever the answer was, so controls are disabled whenever no sets
            // are left.
            if (_metadataLookup.PropertySets.Count == 0)
            {
                EnableControls(false);
            }
            EnableSave(true);
        }

        /// <summary>
        /// IDs are 1-based and follow list order, so they stay consecutive after any insert or
        /// delete.
        /// </summary>
        private void RewritePropertiesIDs()
        {
            PropertySet ps = GetPropertySet();
            for (int i = 0; i < ps.Properties.Count; i++)
            {
                ps.Properties[i].ID = i + 1;
            }
        }

        /// <summary>
        /// Renumbers the templates of the selected set in the same 1-based way.
        /// </summary>
        private void RewriteTempletsIDs()
        {
            PropertySet ps = GetPropertySet();
            for (int i = 0; i < ps.Templates.Count; i++)
            {
                ps.Templates[i].ID = i + 1;
            }
        }

        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            // Saves the entire lookup, all sets included, as ProjectWiseMetadataMapping.xml in the
            // project path.
            string docFolder = System.IO.Path.Combine(AddInEngine.Project.Path, "ProjectWiseMetadataMapping.xml");
            _metadataLookup.Save(docFolder);
            EnableSave(false);
        }

        /// <summary>
        /// Replaces the whole lookup with one loaded from a chosen file. Cancelling the dialog
        /// returns before any state changes.
        /// </summary>
        private void buttonReadFromXmlFile_Click(object sender, EventArgs e)
        {
            XtraOpenFileDialog dlg = new XtraOpenFileDialog();
            dlg.InitialDirectory = _project.Path;
            if (dlg.ShowDialog() == DialogResult.Cancel) return;
            if (File.Exists(dlg.FileName))
            {
                try
                {
                    // _metadataLookup is only replaced if loading succeeds. On an exception the
                    // previous lookup stays in place and the message is shown.
                    _metadataLookup = MetadataLookup.LoadFromFile(dlg.FileName);
                    lookUpMappingName.Properties.DataSource = _metadataLookup.PropertySets;
                    // If the loaded file has no sets, the lookup's EditValue is left as it was.
                    if (_metadataLookup.PropertySets.Count > 0)
                    {
                        lookUpMappingName.EditValue = _metadataLookup.PropertySets.First();
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message, LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Controls and save are enabled even if the file was missing or loading failed.
            EnableControls(true);
            EnableSave(true);
        }


        /// <summary>
        /// Copies the chosen date format into the focused Property's EditMask. Nothing happens when
        /// no property row is focused.
        /// </summary>
        private void comboBoxEditDateFormat_SelectedValueChanged(object sender, EventArgs e)
        {
            string dateFormat = comboBoxEditDateFormat.EditValue as string;
            Property prop = gvMetadataExchangeSettings.GetRow(gvMetadataExchangeSettings.FocusedRowHandle) as Property;
            if (prop == null) return;
            prop.EditMask = dateFormat;
            gcMetadataExchangeSettings.RefreshDataSource();
            gvMetadataExchangeSettings.RefreshRow(gvMetadataExchangeSettings.FocusedRowHandle);
            EnableSave(true);
        }

        private void gvMetadataExchangeSettings_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            Property prop = gvMetadataExchangeSettings.GetRow(gvMetadataExchangeSettings.FocusedRowHandle) as Property;
            if (prop == null) return;
            // Keeps the date-format combo showing the mask of whichever property row is focused.
            comboBoxEditDateFormat.EditValue = prop.EditMask;
        }

        /// <summary>
        /// Opens the lookups editor on field-by-field copies of the set's lookups, so cancelling
        /// leaves ps.Lookups untouched.
        /// </summary>
        private void simpleButtonLookups_Click(object sender, EventArgs e)
        {
            PropertySet ps = lookUpMappingName.Properties.GetDataSourceRowByKeyValue(lookUpMappingName.EditValue) as PropertySet;
            if (ps == null) return;
            if (ps.Lookups == null) ps.Lookups = new BindingList<Lookup>();
            BindingList<Lookup> lookups = new BindingList<Lookup>();
            foreach (Lookup lookup in ps.Lookups)
            {
                Lookup newLookup = new Lookup() { LookupProperty = lookup.LookupProperty, LookupValue = lookup.LookupValue, ReplacementValue = lookup.ReplacementValue, ValueContains = lookup.ValueContains };
                lookups.Add(newLookup);
            }
            object obj = gvMetadataExchangeSettings.GetRow(gvMetadataExchangeSettings.FocusedRowHandle);
            // When no row is focused, an empty Property is passed as the active one.
            Property activeProperty = new Property();
            if (obj != null) activeProperty = (obj as Property);

            LookupsForm form = new LookupsForm(lookups, activeProperty);
            if (form.ShowDialog() == DialogResult.Cancel) return;
            // On accept, the edited copy replaces the set's lookups and every property's
            // HasLookups flag is recomputed.
            ps.Lookups = lookups;
            foreach (Property prop in ps.Properties)
            {
                Lookup sl = ps.Lookups.Where(k => k.LookupProperty == prop.Name).FirstOrDefault();
                if (sl != null) prop.HasLookups = true;
                else prop.HasLookups = false;
            }
            lookUpMappingName.EditValue = ps;
            lookUpMappingName.RefreshEditValue();
            LoadDataToControls();
            ps.Lookups = lookups;
            EnableSave(true);
        }

        /// <summary>
        /// Masks the modifier state, so combinations such as Ctrl+Shift also count as Control being
        /// down.
        /// </summary>
        public static bool IsControlDown()
        {
            return (Control.ModifierKeys & Keys.Control) == Keys.Control;
        }
    }
}
