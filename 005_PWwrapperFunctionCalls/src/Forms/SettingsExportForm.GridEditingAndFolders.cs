/*
 * Drives the grids of the settings export form. On the detail levels ("Mappings" and
 * "Additional"), events pick per-row lookup editors, grey out non-editable cells, and block edits
 * on read-only attributes, or on document-code attributes when _checkPWDocCodeCDNamingConvention
 * is set. On the master environment grid, edits, lookup-button clears and folder dialogs call
 * EnableSave(true). The folder buttons work on the focused XMLEnvironment row and refresh the grid
 * after the dialog. A builder pairs each _PW_docCodes entry with the document type's name-rule
 * parts in position order.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Bratenix.PWwrapper;
using Bratenix.Common.Classes;
using PWwrapper.FunctionCalls.Helpers;

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsExportForm : XtraForm
    {
        #region detailview events
        /// <summary>
        /// Picks the editor for the "Value" cell from the row's AttributeData text and, for the
        /// first two cases, its InputType. Rows that match no case keep the column's default
        /// editor. The description and the two revision rows share repoSystemInfoDescription.
        /// </summary>
        private void Detailview_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {

            if (e.Column.FieldName == "Value")
            {
                var oDetailRow = ((GridView)sender).GetRow(e.RowHandle) as PWAdditionalSetting;
                if (oDetailRow != null)
                {
                    // InputType holds the enum member's name as a string, so it is compared
                    // against ToString() of the SystemInputType value.
                    if (oDetailRow.AttributeData == "Description (on document)" && oDetailRow.InputType == SystemInputType.VALUES_BY_XML.ToString())
                        e.RepositoryItem = repoSystemInfoDescription;
                    else if (oDetailRow.AttributeData == "Audit Trail (new version)" && oDetailRow.InputType == SystemInputType.METADATA.ToString())
                        e.RepositoryItem = repoSystemInfoAuditTrail;
                    else if (oDetailRow.AttributeData == "Revision Description" || oDetailRow.AttributeData == "Revision Character")
                        e.RepositoryItem = repoSystemInfoDescription;
                }
            }
        }
        private void Detailview_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {

            GridView view = sender as GridView;
            // When more than two rows are selected, the handler returns before styling, so cells
            // keep their default appearance.
            if (view.GetSelectedRows().Length > 2) return;

            Color C_GREYDARK = GUIColors.SetDisabledForeColor();
            Color C_GREYBACK = GUIColors.SetDisabledBackColor();

            // LevelName is the relation name of the detail level, so each branch styles only the
            // grid it names.
            if (view.LevelName == "Mappings")
            {
                // In "Mappings" only the Value and Column cells are left looking editable. Value
                // is greyed as well when the attribute is ReadOnly or DocumentCode, whether or not
                // a naming-convention check is present.
                if (e.Column.FieldName != "Value" && e.Column.FieldName != "Column")
                {

                    e.Appearance.ForeColor = C_GREYDARK;
                    e.Appearance.BackColor = C_GREYBACK;
                }
                else if (e.Column.FieldName == "Value")
                {

                    var mapping = view.GetRow(e.RowHandle) as PWAttribute;
                    if (mapping != null)
                    {
                        // The greying uses DocumentCode alone, while the editing handlers below
                        // also require _checkPWDocCodeCDNamingConvention to be non-null.
                        if (mapping.ReadOnly || mapping.DocumentCode)
                        {
                            e.Appearance.ForeColor = C_GREYDARK;
                            e.Appearance.BackColor = C_GREYBACK;
                        }
                    }
                }
            }
            else if (view.LevelName == "Additional")
            {
                if (e.Column.FieldName == "AttributeData")
                {
                    e.Appearance.ForeColor = C_GREYDARK;
                    e.Appearance.BackColor = C_GREYBACK;
                }
            }
        }
        /// <summary>
        /// Cancels the inline editor for a blocked attribute, but only while the master grid's
        /// focused row is an XMLEnvironment.
        /// </summary>
        private void Detailview_ShowingEditor(object sender, CancelEventArgs e)
        {
            PWAttribute pwAttribute;

            PWAttribute selectedPW = ((GridView)sender).GetRow(((GridView)sender).FocusedRowHandle) as PWAttribute;

            // This check reads the master view's focused row, not the parent row of the detail
            // view that raised the event.
            if (viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLEnvironment != null)
            {
                if ((pwAttribute = selectedPW) != null)
                {
                    // An attribute is blocked when it is ReadOnly, or when it is a document code
                    // and a naming-convention check object exists. The same test is repeated in
                    // ShownEditor and EditFormShowing.
                    if (pwAttribute.ReadOnly || (pwAttribute.DocumentCode && this._checkPWDocCodeCDNamingConvention != null))
                    {
                        e.Cancel = true;
                    }

                }
            }

        }
        private void Detailview_ShownEditor(object sender, EventArgs e)
        {
            PWAttribute pwAttribute;

            if ((pwAttribute = ((GridView)sender).GetRow(((GridView)sender).FocusedRowHandle) as PWAttribute) != null)
            {
                if (pwAttribute.ReadOnly || (pwAttribute.DocumentCode && this._checkPWDocCodeCDNamingConvention != null))
                {

                    // ShowingEditor already cancels the inline editor for these attributes; this
                    // warning is a fallback and does not close an editor that is open.
                    string systemMessage = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE;

                    // The enclosing condition guarantees one branch assigns args. When both flags
                    // are true, the read-only message wins.
                    XtraMessageBoxArgs args = null;
                    if(pwAttribute.ReadOnly) args = new XtraMessageBoxArgs(this, "Attribute is Read-Only", systemMessage, new DialogResult[] { DialogResult.OK }, System.Drawing.SystemIcons.Warning, 0);
                    else if(pwAttribute.DocumentCode) args = new XtraMessageBoxArgs(this, "Attribute is Document Code and there is a Naming Convention in the project", systemMessage, new DialogResult[] { DialogResult.OK }, System.Drawing.SystemIcons.Warning, 0);

                    XtraMessageBox.Show(args);
                }
            }

        }
        /// <summary>
        /// Blocks the edit form for the same attributes and warns at once. Unlike ShowingEditor, it
        /// does not check the master grid's focused row.
        /// </summary>
        private void Detailview_EditFormShowing(object sender, EditFormShowingEventArgs e)
        {
            PWAttribute pwAttribute;

            if ((pwAttribute = ((GridView)sender).GetRow(((GridView)sender).FocusedRowHandle) as PWAttribute) != null)
            {
                if (pwAttribute.ReadOnly || (pwAttribute.DocumentCode && this._checkPWDocCodeCDNamingConvention != null))
                {
                    e.Allow = false;
                    if (pwAttribute.ReadOnly) XtraMessageBox.Show("Attribute is Read-Only", Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (pwAttribute.DocumentCode) XtraMessageBox.Show("Attribute is Document Code and there is a Naming Convention in the project", Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        #endregion
        #region setup repositories
        /// <summary>
        /// Clears the columns first, so repeated calls do not duplicate them. Tag is stored as the
        /// value, and no DisplayMember is set here. Incremental search runs only inside the popup,
        /// against column 0 (Tag).
        /// </summary>
        public static void SetupRepositoryForFilePropertyValue(RepositoryItemLookUpEdit repo)
        {
            repo.Columns.Clear();

            repo.Columns.Add(new LookUpColumnInfo { FieldName = "Tag", Caption = "Tag" });
            repo.Columns.Add(new LookUpColumnInfo { FieldName = "Description", Caption = "Description" });

            repo.ValueMember = "Tag";
            repo.AutoSearchColumnIndex = 0;
            repo.SearchMode = SearchMode.OnlyInPopup;
        }
        /// <summary>
        /// A single "name" column serves as value, display text and search column.
        /// </summary>
        public static void SetupRepositoryForChaosDocumentType(RepositoryItemLookUpEdit repo)
        {
            repo.Columns.Clear();

            repo.Columns.Add(new LookUpColumnInfo { FieldName = "name", Caption = "Name" });

            repo.ValueMember = "name";
            repo.DisplayMember = "name";
            repo.AutoSearchColumnIndex = 0;
            repo.SearchMode = SearchMode.OnlyInPopup;
        }
        /// <summary>
        /// Same configuration as SetupRepositoryForFilePropertyValue: Tag as the value, with Tag
        /// and Description shown.
        /// </summary>
        public static void SetupRepositoryForSystemInfo(RepositoryItemLookUpEdit repo)
        {
            repo.Columns.Clear();

            repo.Columns.Add(new LookUpColumnInfo { FieldName = "Tag", Caption = "Tag" });
            repo.Columns.Add(new LookUpColumnInfo { FieldName = "Description", Caption = "Description" });

            repo.ValueMember = "Tag";
            repo.AutoSearchColumnIndex = 0;
            repo.SearchMode = SearchMode.OnlyInPopup;
        }
        #endregion
        /// <summary>
        /// Widens the edited column to its best width and never narrows it. Any exception from
        /// measuring is swallowed, so the save button is still enabled after every edit.
        /// </summary>
        private void viewProjectWiseSettingsXML_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                int iWidth = e.Column.GetBestWidth();
                if (iWidth > e.Column.Width)
                {
                    e.Column.Width = iWidth;
                }
            }
            catch { }
            EnableSave(true);
        }

        private void viewProjectWiseSettingsXML_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            // Calling the focus handler with null args makes a click on the already-focused row
            // rerun it, so that handler must not read its event args.
            viewProjectWiseSettingsXML_FocusedRowChanged(sender, null);
        }
        private void ProjectWiseSettingsForm_ResizeEnd(object sender, System.EventArgs e)
        {
            // Only records that a resize finished; no layout work happens here.
            _FormResizeEvent = true;
        }
        private void viewProjectWiseSettingsXML_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;

            if (e.Column.FieldName == "FieldName" || e.Column.FieldName == "Label" || e.Column.FieldName == "Required")//column is ready only column
            {
                // Uses the data-source index rather than the row handle, so the first four
                // underlying rows (indexes 0–3) stay greyed in these columns after sorting or
                // filtering.
                if (view.GetDataSourceRowIndex(e.RowHandle) < 4)

                {
                    e.Appearance.ForeColor = GUIColors.SetDisabledForeColor();
                    e.Appearance.BackColor = GUIColors.SetDisabledBackColor();
                }
            }
            //Highlight
            if (_iRowColorized > -1 && e.RowHandle == _iRowColorized && e.Column.FieldName == "ChaosDocType")
            {
                // Highlights the ChaosDocType cell of row handle _iRowColorized. A value of -1
                // turns the highlight off. Here the comparison is against the row handle, not the
                // data-source index.
                e.Appearance.ForeColor = GUIColors.SetHighlightForeColor();
                e.Appearance.BackColor = GUIColors.SetHighlightBackColor();
            }
        }
        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            // Writes the whole settings object; no validation or dirty check happens first.
            _projectWiseSettingsXML.Save();
        }

        private void repositoryItemLookUpEditChaosMetadata_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            LookUpEdit lookUpEdit = sender as LookUpEdit;

            if(lookUpEdit == null) return;

            // Button index 1 clears the mapping. PostEditor pushes the null into the master row
            // before the save button is enabled. Other buttons fall through to the editor's
            // default behaviour.
            if (e.Button.Index == 1) // Mapping Off/On
            {
                lookUpEdit.EditValue = null;
                viewProjectWiseSettingsXML.PostEditor();
                EnableSave(true);
            }
        }

        private void repositoryItemButtonEditFolderPath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (!(sender is DevExpress.XtraEditors.ButtonEdit)) return;

            XMLEnvironment xMLEnvironment;
            if ((xMLEnvironment = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLEnvironment) != null)
            {
                FoldersAddForm folderForm = new FoldersAddForm(_PROJECT, xMLEnvironment, _folderAndFilesToProcess);
                // On Cancel the handler returns before refreshing and leaves the save state
                // untouched.
                if (folderForm.ShowDialog() == DialogResult.Cancel) return;
                viewProjectWiseSettingsXML.RefreshData();

                EnableSave(true);
            }
        }

        private void gridProjectWiseSettingsXML_ViewRegistered(object sender, DevExpress.XtraGrid.ViewOperationEventArgs e)
        {
            // Every detail view gets drag-and-drop behavior as the grid creates it, and the
            // matching ViewRemoved handler detaches it.
            if(e.View.IsDetailView) this.behaviorManager1.Attach<DevExpress.Utils.DragDrop.DragDropBehavior>(e.View);
        }

        private void gridProjectWiseSettingsXML_ViewRemoved(object sender, DevExpress.XtraGrid.ViewOperationEventArgs e)
        {
            if (e.View.IsDetailView) this.behaviorManager1.Detach<DevExpress.Utils.DragDrop.DragDropBehavior>(e.View);
        }

        private void simpleButtonFolders_Click(object sender, EventArgs e)
        {
            XMLEnvironment xMLEnvironment;
            if ((xMLEnvironment = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLEnvironment) != null)
            {
                FoldersAddForm folderForm = new FoldersAddForm(_PROJECT, xMLEnvironment, _folderAndFilesToProcess);
                if (folderForm.ShowDialog() == DialogResult.Cancel) return;
                // Both the data source and the view are refreshed, so the master rows and their
                // detail relations are rebuilt from the updated environment.
                gridProjectWiseSettingsXML.RefreshDataSource();
                viewProjectWiseSettingsXML.RefreshData();
                //need to expand folder that it displays zero mapping message
                if (viewProjectWiseSettingsXML.GetMasterRowExpanded(viewProjectWiseSettingsXML.FocusedRowHandle))
                {
                    // Collapsing and re-expanding an already expanded row forces its detail views
                    // to be recreated against the refreshed data.
                    viewProjectWiseSettingsXML.CollapseMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
                    viewProjectWiseSettingsXML.ExpandMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);
                }
                // Switches the expanded row to its "Folders" detail, so the folders just added are
                // visible.
                Helpers.GridHelper.ShowDetailView(this.viewProjectWiseSettingsXML, viewProjectWiseSettingsXML.FocusedRowHandle, "Folders");

                EnableSave(true);
            }
            
        }

        private void simpleButtonDeleteFolder_Click(object sender, EventArgs e)
        {
            XMLEnvironment xMLEnvironment;
            if ((xMLEnvironment = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLEnvironment) != null)
            {
                // The save button is enabled before the dialog opens, so it stays enabled even if
                // the user cancels.
                EnableSave(true);
                FoldersDeleteForm folderForm = new FoldersDeleteForm(xMLEnvironment);
                if (folderForm.ShowDialog() == DialogResult.Cancel) return;
                viewProjectWiseSettingsXML.RefreshData();
            }
        }

        /// <summary>
        /// Builds the list of code-check parts for one document type. Each _PW_docCodes entry is
        /// paired with a name-rule part sorted by pos. A NamePart whose sequence equals that pos
        /// supplies the Length. ChaosDocType is always set, and ChaosNamingConvention only when the
        /// rule has parts.
        /// </summary>
        private PWDocCodeCheckCDNamingConvention SetupDocCodeWithChaosNamingConventionNK1(NamePart[] nameParts, DocType documentDocType)
        {
            // Returns null rather than an empty list when there are no document codes, so callers
            // can tell that case apart.
            if (_PW_docCodes == null) return null;

            // Nr is both the Id given to the next part and the count of parts emitted so far. An
            // entry with a connect string emits two parts and advances Nr twice; any other entry
            // emits one part and advances it once.
            int Nr = 0;
            PWDocCodeCheckCDNamingConvention newChaosMappingList = new PWDocCodeCheckCDNamingConvention();

            if (documentDocType.docNameRule.docNameRuleParts != null)
            {
                if(documentDocType.docNameRule.docNameRuleParts.Count() > 0)
                {
                    var docNameRuleParts = documentDocType.docNameRule.docNameRuleParts;

                    // Ordering by pos lets the doc-code loop index the rule parts positionally, 0,
                    // 1, 2 and so on.
                    var partsByPos = docNameRuleParts.OrderBy(x => x.pos);

                    var partsInOrderByPos = partsByPos.ToArray();
                    // iCounter indexes the doc codes independently of Nr and starts at -1 because
                    // it is incremented before its first use.
                    int iCounter = -1;
                    foreach (var member in _PW_docCodes)
                    {
                        var item = member;
                        try
                        {
                            iCounter++;
                            // Doc codes beyond the number of rule parts are still iterated but add
                            // nothing.
                            if (iCounter <= partsInOrderByPos.Count() - 1)
                            {
                                var part = partsInOrderByPos[iCounter];
                                // If no NamePart has this sequence, the Length of the part built
                                // for it keeps its default.
                                var CSatributePart = nameParts.Where(x => x.sequence == part.pos).FirstOrDefault();

                                //first and following metadata part
                                if (Nr > 0 && !string.IsNullOrEmpty(item.ConnectString))
                                {

                                    // The separator part carries only the connect string, with no
                                    // Pos, Length or metadata name.
                                    CodeCheckPart iCBcp = new CodeCheckPart { Id = Nr, PWDocumentCode = item, PWAttributePart = item.ConnectString };
                                    newChaosMappingList.codeCheckParts.Add(iCBcp);
                                    Nr++;

                                    if (partsInOrderByPos.Count() > Nr)
                                    {
                                        // The follow-up part takes the rule part at index Nr, the
                                        // running part count, not at iCounter.
                                        var nextPart = partsInOrderByPos[Nr];
                                        var nextCSatributePart = nameParts.Where(x => x.sequence == nextPart.pos).FirstOrDefault();

                                        iCBcp = new CodeCheckPart { Id = Nr, PWDocumentCode = item, Pos = nextPart.pos, PWAttributePart = item.FieldName, ChaosGuidExtDocNamePart = "", ChaosNamingConventionMetadataName = nextPart != null ? nextPart.part : "" };
                                        if (nextCSatributePart != null) iCBcp.Length = nextCSatributePart.length;
                                        newChaosMappingList.codeCheckParts.Add(iCBcp);
                                    }
                                    else
                                    {
                                        // When no rule part remains at index Nr, a placeholder
                                        // with Pos -1 and an empty metadata name is added instead.
                                        iCBcp = new CodeCheckPart { Id = Nr, PWDocumentCode = item, Pos = -1, PWAttributePart = item.FieldName, ChaosGuidExtDocNamePart = "", ChaosNamingConventionMetadataName = "" };
                                        newChaosMappingList.codeCheckParts.Add(iCBcp);
                                    }
                                }
                                else
                                {
                                   
                                    CodeCheckPart cb = new CodeCheckPart { Id = Nr, Pos = part.pos, PWDocumentCode = item, PWAttributePart = item.FieldName, ChaosGuidExtDocNamePart = "", ChaosNamingConventionMetadataName = part != null ? part.part : "" };
                                    if (CSatributePart != null) cb.Length = CSatributePart.length;
                                    newChaosMappingList.codeCheckParts.Add(cb);
                                }
                                Nr++;
                            }

                        }
                        catch (Exception)
                        {
                            // Any exception stops the loop. The parts built so far are kept, and
                            // both names are still set below.
                            break;
                        }
                    }

                    // Set only when the rule has at least one part. ChaosDocType below is set in
                    // every case.
                    newChaosMappingList.ChaosNamingConvention = documentDocType.name;
                }
                
            }

            newChaosMappingList.ChaosDocType = documentDocType.name;

            return newChaosMappingList;

        }
    }


}
