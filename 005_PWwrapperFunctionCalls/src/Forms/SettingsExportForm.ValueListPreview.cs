/*
 * Handles grid events on the settings-export form and opens previews of PW value lists. Changing
 * the input type of either of two named additional settings switches the matching shared lookup
 * editor between free text and a drop-down, and clears the row's value. Popup handlers widen
 * lookup drop-downs to fit their columns, and the display-text and mouse-move handlers change how
 * some cells are shown. The value-list button takes the selected attribute rows of the focused
 * detail view and loads or reuses the cached attributes of the focused environment. It resolves
 * system variables and $EDIT# prerequisites in a local copy of the source text, then opens a modal
 * PWValueListForm for each row. _selectedProjectID and _selectedDocumentID keep their values
 * between clicks, and folder prompts start from the saved setting.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSplashScreen;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsExportForm : XtraForm
    {
        /// <summary>
        /// Runs when the input-type combo box in the additional-settings grid changes. It writes
        /// the name of the chosen SystemInputType into the focused row. For two rows, identified by
        /// their AttributeData text, it also switches the matching lookup editor: TEXT gives a
        /// plain text editor, and any other type gives a drop-down with its button shown.
        /// </summary>
        private void repositoryItemComboBoxInputType_EditValueChanged(object sender, EventArgs e)
        {
            // The pattern match both casts and filters, so edit-value events raised by any other
            // editor are ignored.
            if (!(sender is ComboBoxEdit comboBox)) return;
            object selectedItem = comboBox.EditValue;

            if (selectedItem != null)
            {
                if (selectedItem is SystemInputType systemInputType)
                {
                    // FocusedView is read rather than the top-level view, so the row comes from
                    // whichever grid level has focus. Rows that are not PWAdditionalSetting are
                    // left alone.
                    var gridView = gridProjectWiseSettingsXML.FocusedView as GridView;
                    if (gridView.GetRow(gridView.FocusedRowHandle) is PWAdditionalSetting pWAdditionalSetting)
                    {
                        // The enum is stored by name, so SystemInputType.TEXT becomes "TEXT".
                        pWAdditionalSetting.InputType = systemInputType.ToString();

                        // The two settings are found by exact, case-sensitive label text. For any
                        // other AttributeData, only InputType is updated.
                        if (pWAdditionalSetting.AttributeData == "Description (on document)")
                        {
                            if (systemInputType == SystemInputType.TEXT)
                            {
                                // An empty list replaces any earlier choices, and Value is reset
                                // to "" so that a value picked under the old input type does not
                                // remain. Repository item settings apply to every cell that uses
                                // the item, not only to this row.
                                repoSystemInfoDescription.DataSource = new BindingList<ChaosMetadata>();
                                repoSystemInfoDescription.TextEditStyle = TextEditStyles.Standard;
                                repoSystemInfoDescription.Buttons[0].Visible = false;
                                pWAdditionalSetting.Value = "";
                            }
                            else
                            {
                                repoSystemInfoDescription.DataSource = new BindingList<ChaosMetadata>();
                                // With HideTextEditor the cell can be filled only through the
                                // drop-down, whose first button is made visible here.
                                repoSystemInfoDescription.TextEditStyle = TextEditStyles.HideTextEditor;
                                repoSystemInfoDescription.Buttons[0].Visible = true;
                                pWAdditionalSetting.Value = "";
                            }
                        }
                        else if (pWAdditionalSetting.AttributeData == "Audit Trail (new version)")
                        {
                            // This is the same switch as above, applied to the audit-trail editor.
                            if (systemInputType == SystemInputType.TEXT)
                            {
                                repoSystemInfoAuditTrail.DataSource = new BindingList<ChaosMetadata>();
                                repoSystemInfoAuditTrail.TextEditStyle = TextEditStyles.Standard;
                                repoSystemInfoAuditTrail.Buttons[0].Visible = false;
                                pWAdditionalSetting.Value = "";
                            }
                            else
                            {
                                repoSystemInfoAuditTrail.DataSource = new BindingList<ChaosMetadata>();
                                repoSystemInfoAuditTrail.TextEditStyle = TextEditStyles.HideTextEditor;
                                repoSystemInfoAuditTrail.Buttons[0].Visible = true;
                                pWAdditionalSetting.Value = "";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sizes the drop-down to fit its columns. ForceInitialize and BestFit give the columns
        /// their fitted widths, which are then summed and padded by 4 pixels. For example, columns
        /// 80 and 120 wide give a PopupWidth of 204.
        /// </summary>
        private void repositoryItemLookUpEditChaosMetadata_Popup(object sender, EventArgs e)
        {
            if (sender is LookUpEdit view)
            {
                view.Properties.ForceInitialize();
                view.Properties.BestFit();
                int popupWidth = 0;
                foreach (LookUpColumnInfo col in view.Properties.Columns)
                {
                    popupWidth += col.Width;
                }
                view.Properties.PopupWidth = popupWidth + 4;
            }
        }

        /// <summary>
        /// Uses the same sizing as the metadata popup handler, here for the description editor.
        /// </summary>
        private void repoSystemInfoDescription_Popup(object sender, EventArgs e)
        {
            if (sender is LookUpEdit view)
            {
                view.Properties.ForceInitialize();
                view.Properties.BestFit();
                int popupWidth = 0;
                foreach (LookUpColumnInfo col in view.Properties.Columns)
                {
                    popupWidth += col.Width;
                }
                view.Properties.PopupWidth = popupWidth + 4;
            }
        }

        /// <summary>
        /// Uses the same sizing again, here for the audit-trail editor.
        /// </summary>
        private void repoSystemInfoAuditTrail_Popup(object sender, EventArgs e)
        {
            if (sender is LookUpEdit view)
            {
                view.Properties.ForceInitialize();
                view.Properties.BestFit();
                int popupWidth = 0;
                foreach (LookUpColumnInfo col in view.Properties.Columns)
                {
                    popupWidth += col.Width;
                }
                view.Properties.PopupWidth = popupWidth + 4;
            }
        }

        /// <summary>
        /// Best-fits the columns of the document-type drop-down. PopupWidth is not assigned here.
        /// </summary>
        private void repositoryItemLookUpEditChaosDocType_Popup(object sender, EventArgs e)
        {
            int popupWidth = ((LookUpEdit)sender).Properties.BestFit();
        }

        /// <summary>
        /// Changes only the text shown, not the bound value, so an empty ChaosDocType cell reads
        /// "[Select...]". The result is the same for the row held in _iRowColorized (-1 means none)
        /// and for every other row.
        /// </summary>
        private void viewProjectWiseSettingsXML_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            var aux = e;

            if (aux.Column.FieldName == "ChaosDocType")
            {
                // ListSourceRowIndex is an index into the data source, so it stays tied to the
                // same record when the grid is sorted or filtered.
                if (_iRowColorized > -1 && aux.ListSourceRowIndex == _iRowColorized)
                {
                    if (e.DisplayText == "") e.DisplayText = "[Select...]";
                }
                else
                {
                    if (e.Column.FieldName == "ChaosDocType")
                    {
                        if (e.DisplayText == "")
                        {
                            e.DisplayText = "[Select...]";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a modal value-list preview for each selected attribute row in the detail view of
        /// the focused master row. The dialogs appear one after another. Cancelling any folder or
        /// file prompt returns at once, so the rows not yet shown are skipped.
        /// </summary>
        private void simpleButtonShowPWValueList_Click(object sender, EventArgs e)
        {
            // The detail view exists only while the focused master row is expanded. Otherwise the
            // handler does nothing.
            GridView detailView = viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, viewProjectWiseSettingsXML.DefaultRelationIndex) as GridView;
            if (detailView == null) return;

            // GetSelectedRows returns detail-view row handles, and each row is handled on its own.
            // Rows that are not PWAttribute are skipped.
            foreach (int rowhandle in detailView.GetSelectedRows())
            {
                var rowObject = detailView.GetRow(rowhandle);
                var attribute = rowObject as Bratenix.ChaosProjectKernal.PWAttribute;

                if (attribute == null) continue;

                // Attribute definitions are cached by environment ID in
                // _PWattributesOnEnvironments. On a miss, they are read for the focused
                // environment and added to the cache, so later rows and later clicks reuse the
                // same objects.
                var relevantComponentsList = _PWattributesOnEnvironments.FindByID(_focusedEnvironment.ID);
                if (relevantComponentsList == null)
                {
                    relevantComponentsList = new Bratenix.PWwrapper.AttributesOnEnvironment();
                    relevantComponentsList.EnvironmentID = _focusedEnvironment.ID;

                    relevantComponentsList.Attributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(-1, -1, _focusedEnvironment.ID);
                    _PWattributesOnEnvironments.AttributesOnEnvironmentList.Add(relevantComponentsList);
                }

                if (relevantComponentsList != null)
                {
                    foreach (BratenixAttribute pwAttribute in relevantComponentsList.Attributes)
                    {
                        // Attributes without a value list are skipped before the checks below,
                        // which read members of PWValueList.
                        if (pwAttribute.PWValueList == null) continue;

                        // Only attributes with a value list, no prerequisite lists and a non-empty
                        // source are pre-resolved. Their system variables are replaced in a local
                        // copy, so the cached attribute keeps the variables for later clicks in
                        // the same environment.
                        if (pwAttribute.PWValueList.PrerequisiteValueList != null && pwAttribute.PWValueList.PrerequisiteValueList.Count == 0 && !string.IsNullOrEmpty(pwAttribute.PWValueList.ValueListSource))
                        {
                            List<SortedList<string, string>> additionalValueLists = new List<SortedList<string, string>>();

                            string valueListSource = pwAttribute.PWValueList.ValueListSource;
                            if (pwAttribute.PWValueList != null && pwAttribute.PWValueList.ValueListSource != null)
                            {
                                foreach (string strSysVar in PWSystemVariable.GetSystemVariablesFromString(pwAttribute?.PWValueList?.ValueListSource))
                                {
                                    if (strSysVar.Contains("$EDIT#"))
                                    {
                                        // Turns a token into a field name by removing the prefix
                                        // and every dollar sign. For example, "$EDIT#TITLE$" gives
                                        // "TITLE", which is then matched exactly against
                                        // FieldName.
                                        string strAttribute = strSysVar.Replace("$EDIT#", "").Replace("$", "").Trim();
                                        BratenixAttribute prereqAttr = relevantComponentsList.Attributes.Where(ll => ll.FieldName == strAttribute).FirstOrDefault();
                                        // A prerequisite is fetched only if it is itself a
                                        // SQLSelect or FixedList list and has no prerequisites of
                                        // its own. Chains of dependencies are therefore not
                                        // followed.
                                        if (prereqAttr != null && (prereqAttr.ValueListType == PWAttributes.PWValueListType.SQLSelect || prereqAttr.ValueListType == PWAttributes.PWValueListType.FixedList))
                                        {
                                            string prereqSQLSelectStatement = prereqAttr.PWValueList.ValueListSource;
                                            if (prereqAttr.PWValueList.PrerequisiteValueList.Count == 0)
                                            {
                                                SortedList<string, string> sl = BratenixDocument.GetAttributeValueList(relevantComponentsList, _focusedEnvironment.ID, _selectedProjectID, pwAttribute.PWTableID, pwAttribute.PWColumnID, ref prereqAttr);
                                                additionalValueLists.Add(sl);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        SortedList<string, string> systemVariableList = new SortedList<string, string>();

                                        string strValue = "";
                                        // Resolves the variable against the selected project and
                                        // the focused environment, with no document (-1). Only
                                        // strValue decides whether the token is replaced.
                                        bool slen = PWSystemVariable.SystemVariableGet(_selectedProjectID, -1, _focusedEnvironment.ID, strSysVar, ref strValue, systemVariableList, readFormall: true);

                                        if (strValue != null)
                                        {
                                            // This changes only the local copy. Any later lookup
                                            // of this attribute in the environment still sees
                                            // the variable.
                                            valueListSource = valueListSource.Replace(strSysVar, strValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Matches the selected row to the cached definition by exact FieldName. If
                    // nothing matches, no dialog opens. The branches are tested in order, so a
                    // DefaultValueType of "SystemVariable" wins over any ValueListType. "Select"
                    // is reached only when ValueListType is neither FixedList nor SQLSelect.
                    BratenixAttribute attributeObject = relevantComponentsList.Attributes.Where(ll => ll.FieldName == attribute.FieldName).FirstOrDefault();

                    if (attributeObject != null)
                    {
                        if (attribute.DefaultValueType == "SystemVariable")
                        {
                            // This is a case-sensitive prefix test. Variables that begin with
                            // $PROJECT or $VAULT need a folder, so the user picks one, starting
                            // from the saved setting. Any dialog result other than 1 ends the
                            // handler.
                            if (attributeObject.PWValueList.DefaultValueSource.StartsWith("$PROJECT") || attributeObject.PWValueList.DefaultValueSource.StartsWith("$VAULT"))
                            {
                                _selectedProjectID = Properties.Settings.Default.SelectedProjectWiseID;
                                if (PWProject.aaApi_SelectProjectDlg2(Process.GetCurrentProcess().MainWindowHandle, "The system variable needs a selected folder", null, 2u, IntPtr.Zero, ref _selectedProjectID) != 1) return;
                            }

                            SortedList<string, string> systemVariableList = new SortedList<string, string>();
                            bool slen = PWSystemVariable.aaApi_IsValidSystemVariableName(attributeObject.PWValueList.DefaultValueSource);

                            string strValue = "";
                            slen = PWSystemVariable.SystemVariableGet(_selectedProjectID, -1, _focusedEnvironment.ID, attributeObject.PWValueList.DefaultValueSource, ref strValue, systemVariableList, readFormall: true);

                            SortedList<string, string> sysVar = new SortedList<string, string>();
                            // The preview gets a one-entry list whose key is the resolved text.
                            // SortedList rejects a null key, so a null result gives an empty list
                            // instead of an exception.
                            if (strValue != null) sysVar.Add(strValue, "");

                            // The title suffix names the kind of preview; for example, field TITLE
                            // gives "TITLE - System Variable". The last argument is the unresolved
                            // DefaultValueSource.
                            PWValueListForm f = new PWValueListForm(_selectedProjectID, relevantComponentsList, sysVar, null, attribute.Label, attribute.FieldName + " - System Variable", attributeObject.PWValueList.DefaultValueSource);
                            f.ShowDialog();
                        }
                        else if (attribute.ValueListType == "FixedList")
                        {
                            // FixedList values are read by table and column ID alone, so no source
                            // text is passed.
                            var valueList = BratenixValueList.GetValueList(PWAttributes.PWValueListType.FixedList, _focusedEnvironment.ID, attributeObject.PWTableID, attributeObject.PWColumnID, -1, string.Empty);

                            PWValueListForm f = new PWValueListForm(_selectedProjectID, relevantComponentsList, valueList, null, attribute.Label, attribute.FieldName + " - Fixed List", "");
                            f.ShowDialog();
                        }
                        else if (attribute.ValueListType == "SQLSelect")
                        {
                            // ToUpper makes this test case-insensitive. In this branch the chosen
                            // folder is also saved to the settings, so the next prompt opens on
                            // it.
                            if (attributeObject.PWValueList.ValueListSource.ToUpper().Contains("$PROJECT#") || attributeObject.PWValueList.ValueListSource.ToUpper().Contains("$VAULT$"))
                            {
                                _selectedProjectID = Properties.Settings.Default.SelectedProjectWiseID;
                                if (PWProject.aaApi_SelectProjectDlg2(Process.GetCurrentProcess().MainWindowHandle, "The SQLSelect needs a selected folder", null, 2u, IntPtr.Zero, ref _selectedProjectID) != 1) return;

                                Properties.Settings.Default.SelectedProjectWiseID = _selectedProjectID;
                                Properties.Settings.Default.Save();
                            }

                            // Prerequisite lists found through $EDIT# tokens are collected here
                            // and handed to the preview form together with the main list.
                            BratenixDocument.AdditionalValues additionalValues = new BratenixDocument.AdditionalValues();
                            string valueListSource = attributeObject?.PWValueList?.ValueListSource;
                            if (attributeObject.PWValueList != null && attributeObject.PWValueList.ValueListSource != null)
                            {
                                foreach (string strSysVar in PWSystemVariable.GetSystemVariablesFromString(attributeObject?.PWValueList?.ValueListSource))
                                {
                                    if (strSysVar.Contains("$EDIT#"))
                                    {
                                        string strAttribute = strSysVar.Replace("$EDIT#", "").Replace("$", "").Trim();
                                        BratenixAttribute prereqAttr = relevantComponentsList.Attributes.Where(ll => ll.FieldName == strAttribute).FirstOrDefault();
                                        if (prereqAttr != null && (prereqAttr.ValueListType == PWAttributes.PWValueListType.SQLSelect || prereqAttr.ValueListType == PWAttributes.PWValueListType.FixedList))
                                        {
                                            string prereqSQLSelectStatement = prereqAttr.PWValueList.ValueListSource;
                                            if (prereqAttr.PWValueList.PrerequisiteValueList.Count == 0)
                                            {
                                                // The value list is fetched with the previewed
                                                // attribute's table and column IDs, and the
                                                // prerequisite is passed by ref.
                                                SortedList<string, string> sl = BratenixDocument.GetAttributeValueList(relevantComponentsList, _focusedEnvironment.ID, _selectedProjectID, attributeObject.PWTableID, attributeObject.PWColumnID, ref prereqAttr);
                                                BratenixDocument.AdditionalItem ai = new BratenixDocument.AdditionalItem();
                                                ai.Label = prereqAttr.Label;
                                                ai.Fieldname = prereqAttr.FieldName;
                                                ai.ValueList = sl;
                                                additionalValues.Items.Add(ai);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        SortedList<string, string> systemVariableList = new SortedList<string, string>();

                                        string strValue = "";
                                        bool slen = PWSystemVariable.SystemVariableGet(_selectedProjectID, -1, _focusedEnvironment.ID, strSysVar, ref strValue, systemVariableList, readFormall: true);
                                        // Unlike the other passes, an empty result is ignored as
                                        // well as a null one, so the token stays in the SQL. A
                                        // token that resolves to "" is kept here but would be
                                        // removed in the Select branch.
                                        if (!string.IsNullOrEmpty(strValue))
                                        {
                                            // Only the local copy changes, so the cached source
                                            // keeps the variable for the next preview.
                                            valueListSource = valueListSource.Replace(strSysVar, strValue);
                                        }
                                    }
                                }
                            }

                            // The SQL with its variables replaced is run here and also passed to
                            // the form, along with the environment, table and column IDs.
                            var valueList2 = BratenixValueList.GetValueList(PWAttributes.PWValueListType.SQLSelect, _focusedEnvironment.ID, attributeObject.PWTableID, attributeObject.PWColumnID, -1, valueListSource);

                            PWValueListForm f2 = new PWValueListForm(_selectedProjectID, relevantComponentsList, valueList2, additionalValues, attribute.Label, attribute.FieldName + " - SQL Select Statement", valueListSource, _focusedEnvironment.ID, attributeObject.PWTableID, attributeObject.PWColumnID);
                            f2.ShowDialog();
                        }
                        else if (attribute.DefaultValueType == "Select")
                        {
                            // Previews DefaultValueSource as a SQL statement. It handles $EDIT#
                            // tokens the same way and adds prompts for a document and a folder.
                            BratenixDocument.AdditionalValues additionalValues = new BratenixDocument.AdditionalValues(); ;

                            string defaultValueSource = attributeObject?.PWValueList?.DefaultValueSource;
                            if (attributeObject.PWValueList != null && attributeObject.PWValueList.DefaultValueSource != null)
                            {
                                foreach (string strSysVar in PWSystemVariable.GetSystemVariablesFromString(attributeObject?.PWValueList?.DefaultValueSource))
                                {
                                    if (strSysVar.Contains("$EDIT#"))
                                    {
                                        string strAttribute = strSysVar.Replace("$EDIT#", "").Replace("$", "").Trim();
                                        BratenixAttribute prereqAttr = relevantComponentsList.Attributes.Where(ll => ll.FieldName == strAttribute).FirstOrDefault();
                                        if (prereqAttr != null && (prereqAttr.ValueListType == PWAttributes.PWValueListType.FixedList || prereqAttr.ValueListType == PWAttributes.PWValueListType.SQLSelect))
                                        {
                                            string prereqSQLSelectStatement = prereqAttr.PWValueList.ValueListSource;
                                            // By operator precedence, a $PROJECT prerequisite
                                            // always prompts, while a $VAULT one prompts only when
                                            // no folder is selected yet (-1). The choice made here
                                            // is not saved to the settings.
                                            if (prereqSQLSelectStatement.Contains("$PROJECT") || (prereqSQLSelectStatement.Contains("$VAULT") && _selectedProjectID == -1))
                                            {
                                                _selectedProjectID = Properties.Settings.Default.SelectedProjectWiseID;
                                                if (PWProject.aaApi_SelectProjectDlg2(Process.GetCurrentProcess().MainWindowHandle, "The SQLSelect variable needs a selected folder", null, 2u, IntPtr.Zero, ref _selectedProjectID) != 1) return;
                                            }

                                            if (prereqAttr.PWValueList.PrerequisiteValueList.Count == 0)
                                            {
                                                SortedList<string, string> sl = BratenixDocument.GetAttributeValueList(relevantComponentsList, _focusedEnvironment.ID, _selectedProjectID, attributeObject.PWTableID, attributeObject.PWColumnID, ref prereqAttr);
                                                BratenixDocument.AdditionalItem ai = new BratenixDocument.AdditionalItem();
                                                ai.Label = prereqAttr.Label;
                                                ai.Fieldname = prereqAttr.FieldName;
                                                ai.ValueList = sl;
                                                // The prerequisite's SQL text is attached only when
                                                // its list came back empty. A list of 0 rows sets
                                                // SQL, while a list of 3 rows leaves it null.
                                                ai.SQL = (sl.Count == 0) ? prereqAttr.PWValueList.ValueListSource : null;

                                                additionalValues.Items.Add(ai);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This test checks the whole default source, not
                                        // strSysVar, so it runs again for each non-$EDIT# variable
                                        // while the source still contains $DOCUMENT$. Choosing a
                                        // file sets both the project ID and the document ID.
                                        // Closing the dialog without a file ends the handler.
                                        if (defaultValueSource.ToUpper().Contains("$DOCUMENT$"))
                                        {
                                            int iSelectedProjectID, iSelectedDocumentID = -1;
                                            var documentPath = BratenixDialog.SelectSingelFileInProjectWise(this.Handle, _PROJECT.ProjectWiseSettings.StorageGlobalSettings.ProjectID, _PROJECT.ProjectWiseSettings.StorageGlobalSettings.DocumentID, "The SQLSelect needs a selected file", out iSelectedProjectID, out iSelectedDocumentID);
                                            if (documentPath == null) return;

                                            _selectedProjectID = iSelectedProjectID;
                                            _selectedDocumentID = iSelectedDocumentID;
                                        }

                                        // A folder is asked for only when none is known (-1), so a
                                        // folder chosen by the file prompt above is kept. A new
                                        // choice is saved to the settings.
                                        if (defaultValueSource.ToUpper().Contains("$PROJECT#") || defaultValueSource.ToUpper().Contains("$VAULT$"))
                                        {
                                            if (_selectedProjectID == -1)
                                            {
                                                _selectedProjectID = Properties.Settings.Default.SelectedProjectWiseID;
                                                if (PWProject.aaApi_SelectProjectDlg2(Process.GetCurrentProcess().MainWindowHandle, "The SQLSelect needs a selected folder", null, 2u, IntPtr.Zero, ref _selectedProjectID) != 1) return;
                                                Properties.Settings.Default.SelectedProjectWiseID = _selectedProjectID;
                                                Properties.Settings.Default.Save();
                                            }
                                        }

                                        SortedList<string, string> systemVariableList = new SortedList<string, string>();

                                        string strValue = "";
                                        // Only this lookup passes _selectedDocumentID, so document
                                        // variables can resolve against the file chosen above.
                                        bool slen = PWSystemVariable.SystemVariableGet(_selectedProjectID, _selectedDocumentID, _focusedEnvironment.ID, strSysVar, ref strValue, systemVariableList, readFormall: true);
                                        if (strValue != null)
                                        {
                                            // This changes only the local copy, so a second
                                            // preview still sees the variable, not the old text.
                                            defaultValueSource = defaultValueSource.Replace(strSysVar, strValue);
                                        }
                                    }
                                }
                            }

                            // Even though it comes from a default-value source, the text is run as
                            // an SQLSelect list.
                            var valueList2 = BratenixValueList.GetValueList(PWAttributes.PWValueListType.SQLSelect, _focusedEnvironment.ID, attributeObject.PWTableID, attributeObject.PWColumnID, -1, defaultValueSource);

                            PWValueListForm f2 = new PWValueListForm(_selectedProjectID, relevantComponentsList, valueList2, additionalValues, attribute.Label, attribute.FieldName + " - SQL Select Statement", defaultValueSource, _focusedEnvironment.ID, attributeObject.PWTableID, attributeObject.PWColumnID);
                            f2.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the pointer is over a data cell in a column whose field name starts with
        /// DefaultValueType or ValueListType, that one cell is repainted on each move. Other cells
        /// are not touched.
        /// </summary>
        private void viewProjectWiseSettingsXML_MouseMove(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            GridHitInfo hi = view.CalcHitInfo(e.Location);
            if (hi.InRowCell)
            {
                if (hi.Column.FieldName.StartsWith("DefaultValueType") || hi.Column.FieldName.StartsWith("ValueListType"))
                {
                    view.RefreshRowCell(hi.RowHandle, hi.Column);
                }
            }
        }
    }
}
