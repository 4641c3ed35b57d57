/*
 * Drives editing of a master grid of XML document types and its detail views. Expanding a master
 * row configures its "Mappings" detail view. That setup loads the lookup entries for the Value
 * column from the row's PW environment and from FromDocSet mappings, then hooks the detail-view
 * handlers that grey out, lock and annotate cells. Fields such as _iRowColorized, _FormResizeEvent
 * and _checkPWDocCodeCDNamingConvention carry state from these steps into the style and draw
 * handlers. Any cell change or lookup clear enables saving.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using Bratenix.Common.Classes;
using Bratenix.LanguageResources.Properties;
using Bratenix.NamingConvention.Api;

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsImportForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Runs before a master row expands. Holding Ctrl lets several master rows stay open at
        /// once; without it, only one can be open. The Expanded handler reads that same flag to
        /// decide whether the detail is editable.
        /// </summary>
        private void viewProjectWiseSettingsXML_MasterRowExpanding(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventArgs e)
        {
            var gridView = sender as GridView;
            if (string.IsNullOrEmpty((viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLDocumentType).PWEnvironment))
            {
                // The warning only informs the user; e.Allow is left untouched, so the row still
                // expands without an environment.
                XtraMessageBox.Show(new XtraMessageBoxArgs(this, Resources.BRATENIX_RES_SELECT_ENVIRONMENT, Resources.BRATENIX_RES_MESSAGE, new DialogResult[] { DialogResult.OK }, SystemIcons.Warning, 0));
            }

            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                gridView.OptionsDetail.AllowOnlyOneMasterRowExpanded = false;
            }
            else
            {
                gridView.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            }

            try
            {
                // The grid is forced to initialize so that GetDetailView can return the detail
                // view before it is shown, letting its columns be best-fitted. Any failure here is
                // ignored.
                gridView.GridControl.ForceInitialize();
                GridView detailView = gridView.GetDetailView(e.RowHandle, e.RelationIndex) as GridView;

                if (detailView != null)
                    detailView.BestFitColumns();
            }
            catch {; }
        }

        /// <summary>
        /// Prepares a detail view after it opens. It sets the Value column's editor and
        /// editability, wires the detail handlers, and marks the master row for highlighting. For
        /// the "Mappings" level it also fills the Value lookup with attribute names.
        /// </summary>
        private void viewProjectWiseSettingsXML_MasterRowExpanded(object sender, DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventArgs e)
        {
            var gridView = sender as GridView;
            GridView detailView = (GridView)gridView.GetDetailView(e.RowHandle, e.RelationIndex);
            XMLDocumentType rowDocType;
            rowDocType = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLDocumentType;

            // This runs only when the detail view has a Value column. In single-expand mode, Value
            // is edited through the attribute lookup. In multi-expand (Ctrl) mode, Value becomes
            // read-only with no editor, and the method returns before any handler or lookup setup.
            if (detailView.Columns.Where(x => x.FieldName == "Value")?.FirstOrDefault() != null)
            {
                if (gridView.OptionsDetail.AllowOnlyOneMasterRowExpanded)
                {
                    detailView.Columns["Value"].OptionsColumn.AllowEdit = true;
                    detailView.Columns["Value"].ColumnEdit = repositoryItemLookUpEditPWAttributeData;
                }
                else if (!gridView.OptionsDetail.AllowOnlyOneMasterRowExpanded)
                {
                    detailView.Columns["Value"].OptionsColumn.AllowEdit = false;
                    detailView.Columns["Value"].ColumnEdit = null;
                    detailView.BestFitColumns();

                    return;
                }
            }

            try
            {
                detailView.BestFitColumns();

                // Each handler is detached before it is attached, so expanding the same row again
                // does not add a duplicate subscription.
                detailView.RowCellStyle -= Detailview_RowCellStyle;
                detailView.RowCellStyle += Detailview_RowCellStyle;

                detailView.ShowingEditor -= Detailview_ShowingEditor;
                detailView.ShowingEditor += Detailview_ShowingEditor;

                detailView.FocusedRowChanged += Detailview_FocusedRowChanged;

                detailView.CellValueChanged -= Detailview_CellValueChanged;
                detailView.CellValueChanged += Detailview_CellValueChanged;

                // CustomDrawCell is only detached here and re-attached at the end of the method.
                // The doc-code highlighting therefore comes back only when the method runs to its
                // end.
                detailView.CustomDrawCell -= Detailview_CustomDrawCell;


            }
            catch {; }

            # region PWDOCTYPE, PWNAMINGCONVENTION for file name creation as default data
            if (detailView.LevelName == "Mappings")
            {
                // The environment buttons are enabled only with a live, logged-in session and a
                // focused XML document type.
                if (_PWSession != null && viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) is XMLDocumentType && _PWSession.LoggedInOK)
                {
                    EnableEnvironmentButtons(true);
                }

                detailView.Columns["Value"].VisibleIndex = 2;
                detailView.Columns["Value"].ColumnEdit = repositoryItemLookUpEditPWAttributeData;     // the DataSource with the attribute names is set further below
                // Remembers the master row whose PWEnvironment is empty.
                // viewProjectWiseSettingsXML_RowCellStyle then highlights that row's ChaosDocType
                // cell; -1 turns the highlight off.
                if (string.IsNullOrEmpty(rowDocType?.PWEnvironment))
                {
                    _iRowColorized = e.RowHandle;
                }
                else
                {
                    _iRowColorized = -1;
                }

                // Every column except Value, FromDocSet and Column is locked. This matches the
                // columns that Detailview_RowCellStyle greys out.
                foreach (GridColumn col in detailView.Columns)
                {
                    if (col.FieldName != "Value" && col.FieldName != "FromDocSet" && col.FieldName != "Column")
                    {
                        col.OptionsColumn.ReadOnly = true;
                        col.OptionsColumn.AllowEdit = false;
                    }
                }
            }
            #endregion
            // ProjectWiseSettingsForm_ResizeEnd sets this flag, and it is consumed here once. The
            // first expansion after a resize skips the focused-row refresh, the attribute loading
            // and the re-attaching of CustomDrawCell.
            if (_FormResizeEvent)
            {
                _FormResizeEvent = false;
                return;
            }

            // Re-runs the master view's focused-row handling, passing null in place of event
            // arguments.
            viewProjectWiseSettingsXML_FocusedRowChanged(sender, null);

            #region Kclient Mapping Level
            if (detailView.LevelName == "Mappings")
            {
                var row = gridView.GetRow(gridView.FocusedRowHandle);

                if (rowDocType != null)
                {
                    // PW Connection
                    PWConnection.aaApi_ActivateDatasourceByHandle(_PWSession.DataSourceHandle);

                    _focusedDocumentType = rowDocType;

                    if (rowDocType.PWEnvironment != null)
                    {
                        // Full information from the envrionment
                        var environment = _environments.Where(x => x.Name == rowDocType.PWEnvironment).FirstOrDefault();

                        // Get all possible attributes of an environment; none when the datasource has no such environment
                        if (environment != null)
                            _PWattributesAndDescriptions = PWAttributes.GetAttributeColumnNamesFromEnvironment(-1, -1, environment.ID);
                        else
                            _PWattributesAndDescriptions.Clear();
                        // After the list is reloaded or cleared, one default-constructed attribute
                        // entry is appended to it.
                        _PWattributesAndDescriptions.Add(new BratenixAttribute());
                    }

                    // Document-set attributes are merged in only when the row has an environment
                    // and the project configuration contains a document type with the row's name.
                    // Only in that case does the lookup get its new DataSource.
                    if (!string.IsNullOrEmpty(rowDocType.PWEnvironment) && _PROJECT.Configuration.docTypes.Where(x => x.name == rowDocType.Name).FirstOrDefault() != null)
                    {
                        // Add attributes from Docuhierarchy to gridcolumn Value dropdown entries
                        foreach (MetaTypeMapping mapping in rowDocType.Mappings)
                        {
                            if (mapping.FromDocSet)
                            {
                                // fuer spaeteren PW Attribut zugriff alle PW attribute der doktypen
                                bool bAttributeNameExists = _PWattributesAndDescriptions.Where(x => x.FieldName == mapping.Value).FirstOrDefault() != null;
                                if (!bAttributeNameExists)
                                {
                                    _PWattributesAndDescriptions.Add(new BratenixAttribute { FieldName = mapping.Value, Label = "FromDocSet" });
                                }
                            }
                        }
                        repositoryItemLookUpEditPWAttributeData.DataSource = _PWattributesAndDescriptions;
                    }
                }
            }
            #endregion

            detailView.CustomDrawCell += Detailview_CustomDrawCell;

            // Refreshing the data re-applies the cell styles and drawing with the newly set editor
            // and handlers.
            detailView.RefreshData();
        }

        // Highlight DocCodePart - Chaos Document Types
        private void Detailview_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Marks Value cells of document-code attributes with the doccode icon. Placeholder
            // codes are excluded, and marking only happens once a naming-convention check with a
            // ChaosDocType exists. When a check part matches the attribute's FieldName, the cell
            // shows that name part's name in italics instead of the stored value.
            var gridView = sender as GridView;
            if (gridView == null)
                return;

            BaseEditViewInfo viewInfo = (gridView.GetViewInfo() as GridViewInfo).GetGridCellInfo(e.RowHandle, e.Column)?.ViewInfo;

            System.Drawing.Image icon = PWwrapper.FunctionCalls.Properties.Resources.doccode;

            var attrib = gridView.GetRow(e.RowHandle) as PWAttribute;

            var viewRow = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle);
            if (viewRow is XMLDocumentType)
            {
                if (attrib != null && e.Column.FieldName == "Value" && attrib.DocumentCode && attrib.ValueListType != "DocCodePlaceHolder" &&
                    _checkPWDocCodeCDNamingConvention != null && _checkPWDocCodeCDNamingConvention.ChaosDocType != null)
                {   // Only the document codes need to be highlighted.
                    viewInfo.ShowErrorIcon = true;
                    viewInfo.ErrorIcon = icon;
                    viewInfo.CalcViewInfo(e.Graphics);
                    viewInfo.ErrorIconText = "The attribute is a Document Code and will be mapped to a Name Part";

                    var chaosNamePart = _checkPWDocCodeCDNamingConvention.codeCheckParts.Where(x => x.PWAttributePart == attrib.FieldName)?.FirstOrDefault();
                    if (chaosNamePart != null)
                    {
                        viewInfo.SetDisplayText(chaosNamePart.ChaosNamingConventionMetadataName);
                        e.Appearance.Font = new System.Drawing.Font(e.Appearance.GetFont(), System.Drawing.FontStyle.Italic);
                    }
                }
            }
        }

        private void Detailview_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
        }

        /// <summary>
        /// Widens the edited column to its best width but never narrows it. With a best width of
        /// 120 and a current width of 80, the column becomes 120; with a best width of 60, it stays
        /// at 80. Save is enabled even if measuring throws.
        /// </summary>
        private void Detailview_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            int width;
            try
            {
                width = e.Column.GetBestWidth();
                if (width > e.Column.Width)
                    e.Column.Width = width;
            }
            catch {; }
            EnableSave(true);
        }

        // inner tableview - style to discolor read only attributes
        private void Detailview_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Greys cells in "Mappings" detail views. All columns other than Value, FromDocSet and
            // Column are greyed. Value and FromDocSet are greyed too when the row's attribute is
            // read-only or a document code. This only affects appearance; Detailview_ShowingEditor
            // decides what can be edited.
            var detailView = sender as GridView;
            Color readOnlyColor = GUIColors.SetDisabledForeColor();
            Color readOnlyColorBack = GUIColors.SetDisabledBackColor();

            if (detailView.LevelName == "Mappings")
            {
                if (e.Column.FieldName != "Value" && e.Column.FieldName != "FromDocSet" && e.Column.FieldName != "Column")
                {
                    e.Appearance.ForeColor = readOnlyColor;
                    e.Appearance.BackColor = readOnlyColorBack;
                    return;
                }

                if (e.Column.FieldName == "Value" || e.Column.FieldName == "FromDocSet")
                {
                    PWAttribute attrib = detailView.GetRow(e.RowHandle) as PWAttribute;
                    if (attrib != null)
                    {
                        if (attrib.ReadOnly || attrib.DocumentCode) // Document Codes are automatically fed
                        {
                            e.Appearance.ForeColor = readOnlyColor;
                            e.Appearance.BackColor = readOnlyColorBack;
                        }
                    }
                }
            }
        }

        // Reason: mapping level, where readonly and no readonly attributes are shown, read only attributes should not be changeable
        private void Detailview_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Blocks the cell editor for read-only attributes. It also blocks document-code
            // attributes, but only while a naming-convention check is set. Without that check,
            // document codes stay editable even though they are drawn greyed.
            object v = (sender as GridView).GetRow((sender as GridView).FocusedRowHandle);
            var viewRow = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle);
            if (viewRow is XMLDocumentType)
            {
                PWAttribute attrib = v as PWAttribute;
                if (attrib != null)
                {
                    if (attrib.ReadOnly || (attrib.DocumentCode && _checkPWDocCodeCDNamingConvention != null))
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void Detailview_EditFormShowing(object sender, EditFormShowingEventArgs e)
        {
        }

        /// <summary>
        /// Configures a lookup to list FieldName and Label, store FieldName as its value, and
        /// search on the first column only inside the popup.
        /// </summary>
        public static void SetupRepositoryForFilePropertyValue(RepositoryItemLookUpEdit repo)
        {
            repo.Columns.Clear();
            int index = repo.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo { FieldName = "FieldName", Caption = "Field Name" });
            repo.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo { FieldName = "Label", Caption = "Label" });

            repo.ValueMember = "FieldName";

            repo.AutoSearchColumnIndex = 0;
            repo.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.OnlyInPopup;
        }

        /// <summary>
        /// Configures a lookup with a single Name column that is used both as the stored value and
        /// as the displayed text.
        /// </summary>
        public static void SetupRepositoryForChaosDocumentType(RepositoryItemLookUpEdit repo)
        {
            repo.Columns.Clear();
            int index = repo.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo { FieldName = "Name", Caption = "Name" });
            
            repo.ValueMember = "Name";
            repo.DisplayMember = "Name";

            repo.AutoSearchColumnIndex = 0;
            repo.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.OnlyInPopup;
        }

        /// <summary>
        /// Applies the same widen-only column sizing as the detail view, then enables saving.
        /// </summary>
        private void viewProjectWiseSettingsXML_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            int width;
            try
            {
                width = e.Column.GetBestWidth();
                if (width > e.Column.Width)
                    e.Column.Width = width;
            }
            catch {; }
            EnableSave(true);
        }

        /// <summary>
        /// A click re-runs the focused-row handling even when the focus does not change.
        /// </summary>
        private void viewProjectWiseSettingsXML_RowClick(object sender, RowClickEventArgs e)
        {
            viewProjectWiseSettingsXML_FocusedRowChanged(sender, null);
        }

        /// <summary>
        /// Only sets the flag. The next master-row expansion reads the flag and resets it.
        /// </summary>
        private void ProjectWiseSettingsForm_ResizeEnd(object sender, EventArgs e)
        {
            _FormResizeEvent = true;
        }

        /// <summary>
        /// Uses the data-source index rather than the row handle, so the first four underlying rows
        /// keep their greyed FieldName, Label and Required cells when the view is sorted or
        /// filtered.
        /// </summary>
        private void viewProjectWiseSettingsXML_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var gv = sender as GridView;
            if (e.Column.FieldName == "FieldName")
            {
                if (gv.GetDataSourceRowIndex(e.RowHandle) < 4)
                {
                    Color readOnlyColor = GUIColors.SetDisabledForeColor();
                    Color readOnlyColorBack = GUIColors.SetDisabledBackColor();

                    e.Appearance.ForeColor = readOnlyColor;
                    e.Appearance.BackColor = readOnlyColorBack;
                }
            }

            if (e.Column.FieldName == "Label" || e.Column.FieldName == "Required")
            {
                if (gv.GetDataSourceRowIndex(e.RowHandle) < 4)
                {
                    Color readOnlyColor = GUIColors.SetDisabledForeColor();
                    Color readOnlyColorBack = GUIColors.SetDisabledBackColor();

                    e.Appearance.ForeColor = readOnlyColor;
                    e.Appearance.BackColor = readOnlyColorBack;
                }
            }

            // Highlights only the ChaosDocType cell of the master row recorded in _iRowColorized,
            // which is the expanded row that lacks an environment.
            if (_iRowColorized > -1 && e.RowHandle == _iRowColorized && e.Column.FieldName == "ChaosDocType")
            {
                e.Appearance.ForeColor = GUIColors.SetHighlightForeColor();
                e.Appearance.BackColor = GUIColors.SetHighlightBackColor();
            }
        }

        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            this._projectWiseSettingsXML.Save();
        }

        // Clear button
        private void repositoryItemLookUpEditPWAttributeData_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the editor button at index 1 clears the value; other buttons are not handled
            // here.
            var editor = sender as LookUpEdit;
            if (editor == null)
                return;

            if (e.Button.Index == 1)
            {
                editor.EditValue = null;
                viewProjectWiseSettingsXML.PostEditor(); // -- wichtig sonst bleibt der vorige Wert in der LookupEdit bestehen
                EnableSave(true);
            }
        }

        // DragDropHelper
        void gridProjectWiseSettingsXML_ViewRegistered(object sender, ViewOperationEventArgs e)
        {
            // Each detail view gets drag-and-drop as it is created, and loses it again when the
            // view is removed, keeping the behavior manager in step with the live views.
            if (e.View.IsDetailView)
                this.behaviorManager1.Attach<DevExpress.Utils.DragDrop.DragDropBehavior>(e.View);
        }

        void gridProjectWiseSettingsXML_ViewRemoved(object sender, ViewOperationEventArgs e)
        {
            if (e.View.IsDetailView)
                this.behaviorManager1.Detach<DevExpress.Utils.DragDrop.DragDropBehavior>(e.View);
        }

        /// <summary>
        /// Builds the ordered list of parts for the given document type's name check, or returns
        /// null when no document codes are loaded. If no naming conventions are configured, the
        /// result carries only ChaosDocType and no parts.
        /// </summary>
        private PWDocCodeCheckCDNamingConvention SetupDocCodeWithChaosNamingConvention(String documentDocTypeName)
        {
            if (_PW_docCodes == null)
                return null;

            //build a clue to find the temporary chaos name parts for the occurring document codes
            PWDocCodeCheckCDNamingConvention docCodeCheckCDNamingConvention = new PWDocCodeCheckCDNamingConvention();

            // Set Id for every code - in the right order
            INcNamingConvention chaosCDNamingConvention = null;
            var chaosCDNamingConventions = _PROJECT.NamingConventionConfiguration.ConfigNamingConventions.Items;
            if (chaosCDNamingConventions != null)
            {
                if (chaosCDNamingConventions.Count > 0)
                {
                    // Picks the first convention whose DocumentTypeTag equals the document type
                    // name.
                    chaosCDNamingConvention = chaosCDNamingConventions.Where(x => x.DocumentTypeTag == documentDocTypeName).FirstOrDefault();
                    int i = 0;
                    foreach (BratenixDocCode dC in _PW_docCodes)
                    {
                        i++;
                        // Matches a name part whose name contains the code's DocumentCodeName.
                        // Without a match, the part's Id and metadata name become empty strings.
                        INcNamePartWithValue chaosNamePartValue = chaosCDNamingConvention.NamePartsWithValues.Where(x => x.NamePart.NamePart.Name.Contains(dC.DocumentCodeName)).FirstOrDefault();

                        CodeCheckPart codeCheckPart = new CodeCheckPart
                        {
                            Id = i,
                            PWDocumentCode = dC,
                            PWAttributePart = dC.FieldName,
                            ChaosGuidExtDocNamePart = chaosNamePartValue != null ? chaosNamePartValue.NamePart.NamePart.Id : "",
                            ChaosNamingConventionMetadataName = chaosNamePartValue != null ? chaosNamePartValue.NamePart.NamePart.Name : ""
                        };
                        docCodeCheckCDNamingConvention.codeCheckParts.Add(codeCheckPart);

                        // Ids count codes and connectors together. For codes A, B and C where A
                        // and B have the connector "-", the ids are: A as 1 (its connector is
                        // skipped because A is first), B as 2, B's "-" as 3, and C as 4.
                        if (!String.IsNullOrEmpty(dC.ConnectString) && _PW_docCodes.First() != dC) // the connector is not added for the first code
                        {
                            i++;
                            var codeCheckPartConnectString = new CodeCheckPart
                            {
                                Id = i,
                                PWDocumentCode = dC,
                                PWAttributePart = dC.ConnectString  // special case: connector
                            };
                            docCodeCheckCDNamingConvention.codeCheckParts.Add(codeCheckPartConnectString);
                        }
                    }

                    docCodeCheckCDNamingConvention.ChaosNamingConvention = chaosCDNamingConvention.Name;
                }
            }
            docCodeCheckCDNamingConvention.ChaosDocType = documentDocTypeName;     // This is the crucial value to register at which object the multinamesettings are set
            return docCodeCheckCDNamingConvention;
        }
    }
}
