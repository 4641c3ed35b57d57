/*
 * Configures the detail grids of the settings export form each time a master row of
 * viewProjectWiseSettingsXML expands. The expanded detail view is set up by its level name
 * ("Mappings", "Folders" or "Additional"), its event handlers are wired, and the buttons and
 * message groups around the grid are switched on or off. For a Mappings level, the focused
 * environment's attribute columns are cached in _PWattributesOnEnvironments, its document code
 * definitions are loaded into _PW_docCodes, and a naming convention check object is rebuilt in
 * _checkPWDocCodeCDNamingConvention. Detailview_CustomDrawCell reads that shared check object on
 * every paint, so it is subscribed only after the check has been rebuilt. The other handlers react
 * to focus and value changes inside a detail view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsExportForm : XtraForm
    {
        /// <summary>
        /// The sender is the master view and e names the expanded row and relation, so the detail
        /// view is fetched through GetDetailView instead of a stored reference.
        /// </summary>
        private void viewProjectWiseSettingsXML_MasterRowExpanded(object sender, DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventArgs e)
        {
            // The error label is hidden first so that a mismatch message left by an earlier expand
            // disappears. Only the part count check further down shows it again.
            simpleLabelItemMsgError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            DevExpress.XtraGrid.Views.Grid.GridView masterView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)masterView.GetDetailView(e.RowHandle, e.RelationIndex);
            // The last expanded detail view is kept in a form field, and the auto mapping item is
            // enabled for every level.
            _focusDetailView = view;
            layoutControlItemAutoMapping.Enabled = true;
            try
            {
                view.BestFitColumns();
                // Each handler is removed before it is added, so expanding the same row again
                // leaves one subscription per handler instead of firing it several times.
                view.RowCellStyle -= new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(Detailview_RowCellStyle);
                view.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(Detailview_RowCellStyle);
                view.ShowingEditor -= new System.ComponentModel.CancelEventHandler(Detailview_ShowingEditor);
                view.ShowingEditor += new System.ComponentModel.CancelEventHandler(Detailview_ShowingEditor);

                view.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(Detailview_FocusedRowChanged);
                view.CustomRowCellEdit -= new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(Detailview_CustomRowCellEdit);
                view.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(Detailview_CustomRowCellEdit);
                view.CellValueChanged -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(Detailview_CellValueChanged);
                view.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(Detailview_CellValueChanged);
#pragma warning disable CS0618 // Type or member is obsolete
                // CustomDrawCell is only removed here. It is added back at the very end, after
                // _checkPWDocCodeCDNamingConvention has been rebuilt for this expand.
                view.CustomDrawCell -= Detailview_CustomDrawCell;
#pragma warning restore CS0618 // Type or member is obsolete
            }
            catch
            {
                // Any exception thrown while fitting columns or wiring handlers is ignored, and
                // the level setup below still runs.
                ;
            }

            // LevelName is the name of the detail relation. Each of the three branches decides
            // which button groups, editors and editable columns that level gets.
            if (view?.LevelName == "Mappings")
            {                
                // The document code message group is shown for Mappings only when the project has
                // a naming convention other than None. The Folders and Additional branches hide it
                // under the same condition.
                if (_PROJECT.IsNamingConvention != Bratenix.ChaosProjectKernal.Project.NamingConvention.None)
                {                    
                    layoutControlGroupDocCodeMsg.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                }
                                
                EnableFolderButtons(false);
                layoutControlItemTestMetadata.Enabled = true;
                // Environment buttons depend on the master's focused row, not on e.RowHandle, and
                // also need a PW session that reports LoggedInOK.
                object row = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle);
                if (_PWSession != null)
                {
                    if (row is Bratenix.ChaosProjectKernal.XMLEnvironment && _PWSession.LoggedInOK)
                    {                      
                        EnableEnvironmentButtons(true);                        
                    }
                }
                //Show the LookUpEdit of valuebutton on the detailview editing item
                view.Columns["Value"].VisibleIndex = 2;
                // The Value column gets the metadata lookup editor, whose DataSource is filled
                // near the end of this method.
                view.Columns["Value"].ColumnEdit = repositoryItemLookUpEditChaosMetadata;
                var e2 = row as Bratenix.ChaosProjectKernal.XMLEnvironment;
                // Folder buttons are enabled when the environment has no folders. _iRowColorized
                // then stores the expanded row handle if ChaosDocType is empty, and -1 if it is
                // set.
                if (e2.Folders == null || e2.Folders.Count == 0)
                {
                    EnableFolderButtons(true);
                    if (string.IsNullOrEmpty(e2.ChaosDocType))
                    {
                        _iRowColorized = e.RowHandle;
                    }
                    else
                    {
                        _iRowColorized = -1;
                    }
                }
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.Columns)
                {
                    // Only the Value and Column fields stay editable in the mapping grid. Every
                    // other column is set both read only and not editable.
                    if (column.FieldName != "Value" && column.FieldName != "Column")
                    {
                        column.OptionsColumn.ReadOnly = true;
                        column.OptionsColumn.AllowEdit = false;
                    }
                }
            }
            else if (view.LevelName == "Folders")
            {
                // For folder rows, the environment buttons and the metadata test item are switched
                // off, and the folder buttons are switched on.
                if (_PROJECT.IsNamingConvention != Bratenix.ChaosProjectKernal.Project.NamingConvention.None)
                {
                    layoutControlGroupDocCodeMsg.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                }
                EnableEnvironmentButtons(false);
                EnableFolderButtons(true);
                layoutControlItemTestMetadata.Enabled = false;                
                if (viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) is Bratenix.ChaosProjectKernal.XMLEnvironment)
                {
                    EnableFolderButtons(true);
                }
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.Columns)
                {
                    // The Column field is relabelled and given the folder path button editor. It
                    // is the only column this branch makes editable.
                    if (column.FieldName == "Column")
                    {
                        column.Caption = "Subtracted Path";
                        view.OptionsView.ColumnAutoWidth = true;
                        column.OptionsColumn.ReadOnly = false;
                        column.OptionsColumn.AllowEdit = true;
                        column.ColumnEdit = repositoryItemButtonEditFolderPath;
                    }
                }
            }
            else if (view.LevelName == "Additional")
            {
                // For the Additional level, both button groups and the metadata test item are
                // switched off.
                if (_PROJECT.IsNamingConvention != Bratenix.ChaosProjectKernal.Project.NamingConvention.None)
                {
                    layoutControlGroupDocCodeMsg.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                }
                EnableEnvironmentButtons(false);
                EnableFolderButtons(false);
                layoutControlItemTestMetadata.Enabled = false;
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.Columns)
                {
                    // AttributeData is locked and fitted to its content, and InputType gets the
                    // input type combo editor.
                    if (column.FieldName == "AttributeData")
                    {
                        column.OptionsColumn.ReadOnly = true;
                        column.OptionsColumn.AllowEdit = false;
                        column.BestFit();
                    }
                    if (column.FieldName == "InputType")
                    {
                        column.ColumnEdit = repositoryItemComboBoxInputType;
                    }
                }
                // The audit trail combo, the system info repositories and the metadata are
                // reloaded on every expand of an Additional level.
                LoadComboAuditTrail();
                SetupRepositoryForSystemInfo(repoSystemInfoAuditTrail);
                LoadMetadata();
                SetupRepositoryForSystemInfo(repoSystemInfoDescription);
            }
            // When the expand comes from a form resize, the flag is cleared and the method returns
            // here. This skips the focus refresh, the naming convention check and the final
            // CustomDrawCell subscription.
            if (_FormResizeEvent)
            {
                _FormResizeEvent = false;
                return;
            }

            // The master focus handler is called directly, with null event arguments, so that its
            // focus-dependent state is refreshed for the current row.
            viewProjectWiseSettingsXML_FocusedRowChanged(sender, null);
            
            if (view.LevelName == "Mappings")
            {
                // This reads the focused row from masterView, the sender, whereas the lookups
                // above read from viewProjectWiseSettingsXML.
                var rowEnv = masterView.GetRow(masterView.FocusedRowHandle) as Bratenix.ChaosProjectKernal.XMLEnvironment;
                _checkPWDocCodeCDNamingConvention = null;
                if (rowEnv != null && _PWSession != null)
                {
                    // The session's datasource is activated before any of the attribute or
                    // document code queries below.
                    Bratenix.PWwrapper.PWConnection.aaApi_ActivateDatasourceByHandle(_PWSession.DataSourceHandle);                   
                    // Attribute columns are looked up only when the focused environment changes.
                    // _PWattributesOnEnvironments works as a cache keyed by environment ID, and an
                    // entry is added the first time an ID is seen. For example, expanding
                    // environment 7, then 9, then 7 again queries at most once per ID.
                    if (rowEnv.ID != _focusedEnvironment?.ID)
                    {
                        _focusedEnvironment = rowEnv;                        
                        Bratenix.PWwrapper.AttributesOnEnvironment AttrOnEnv = _PWattributesOnEnvironments.FindByID(_focusedEnvironment.ID);
                        if (AttrOnEnv == null)
                        {
                            AttrOnEnv = new Bratenix.PWwrapper.AttributesOnEnvironment();
                            AttrOnEnv.EnvironmentID = _focusedEnvironment.ID;
                            AttrOnEnv.Attributes = Bratenix.PWwrapper.PWAttributes.GetAttributeColumnNamesFromEnvironment(-1, -1, _focusedEnvironment.ID);                            
                            _PWattributesOnEnvironments.AttributesOnEnvironmentList.Add(AttrOnEnv);
                        }
                    }                    

                    // Metadata choices are built only when ChaosDocType matches a docType name in
                    // the configuration. Otherwise the lookup keeps its previous DataSource.
                    if (!string.IsNullOrEmpty(rowEnv.ChaosDocType))
                    {
                        var docCodeDocType = _PROJECT.Configuration.docTypes.Where(x => x.name == rowEnv.ChaosDocType).FirstOrDefault();
                        if (docCodeDocType != null)
                        {
                            // metadataChoices becomes the lookup's data source. It first holds
                            // the document type's metadata tags, and later the name part tags
                            // that are not yet in the list.
                            var metadataChoices = new BindingList<PWwrapper.FunctionCalls.Classes.ChaosMetadata>();

                            foreach (var meta in docCodeDocType.docMetaTypes)
                            {
                                if (meta.tag != null)
                                {
                                    // Description is null when no metaType carries the same tag.
                                    var metaType = _PROJECT.Configuration.metaTypes.metaType.Where(x => x.tag == meta.tag).FirstOrDefault();
                                    metadataChoices.Add(new PWwrapper.FunctionCalls.Classes.ChaosMetadata { Tag = meta.tag, Description = metaType?.description });
                                }
                            }

                            // Only document code definitions with an OrderNumber above zero are
                            // kept.
                            _PW_docCodes = Bratenix.PWwrapper.BratenixDocCode.GetDocumentCodeDefsForEnvironment(_focusedEnvironment.ID).Where(x => x.OrderNumber > 0).ToList();                            
                            foreach (var PWcode in _PW_docCodes)
                            {
                                // Each kept definition receives the FieldName of the environment
                                // attribute with the same AttributeName. This relies on the cache
                                // entry ensured above for this environment ID.
                                var foundAttr = _PWattributesOnEnvironments.FindByID(_focusedEnvironment.ID).Attributes.Where(x => x.AttributeName == PWcode.AttributeName).FirstOrDefault();
                                if (foundAttr != null)
                                {
                                    PWcode.FieldName = foundAttr.FieldName;                                    
                                }                             
                            }
                            // The check object is rebuilt only for N1 and N2. Under any other
                            // convention, _checkPWDocCodeCDNamingConvention stays null for this
                            // expand.
                            if (_PROJECT.IsNamingConvention == Bratenix.ChaosProjectKernal.Project.NamingConvention.NK1)
                            {
                                // NK1 builds the check from the configured docNameParts and the
                                // doc type. NK2 builds it from the doc type name alone.
                                _checkPWDocCodeCDNamingConvention = SetupDocCodeWithChaosNamingConventionNK1(_PROJECT.Configuration.docNameParts, docCodeDocType);
                            }
                            else if (_PROJECT.IsNamingConvention == Bratenix.ChaosProjectKernal.Project.NamingConvention.NK2)
                            {
                                _checkPWDocCodeCDNamingConvention = SetupDocCodeWithChaosNamingConventionNK2(docCodeDocType.name);
                            }

                            if (_checkPWDocCodeCDNamingConvention != null && _checkPWDocCodeCDNamingConvention.codeCheckParts != null)
                            {
                                // mandatoryPartCount counts only the parts that do not allow an
                                // empty value. For example, with 5 parts of which 2 allow empty
                                // values, mandatoryPartCount is 3.
                                // ToList never returns null, so the count is always replaced.
                                int mandatoryPartCount = _checkPWDocCodeCDNamingConvention.codeCheckParts.Count;
                                var mandatoryParts = _checkPWDocCodeCDNamingConvention.codeCheckParts.Where(x => (x.PWDocumentCode.AllowEmptyValue == false)).ToList();
                                if (mandatoryParts != null)
                                {
                                    mandatoryPartCount = mandatoryParts.Count();
                                }
                                
                                // When at least one mandatory part exists, its count is compared
                                // with the number of name parts defined for this doc type.
                                // Example: 3 mandatory codes against 4 rule parts shows the error
                                // label with both numbers.
                                if (mandatoryPartCount > 0)
                                {
                                    if (_PROJECT.IsNamingConvention == Bratenix.ChaosProjectKernal.Project.NamingConvention.NK1)
                                    {
                                        // For NK1, the expected count is the length of the doc
                                        // type's docNameRuleParts.
                                        int iChaosDocNameParts = docCodeDocType.docNameRule.docNameRuleParts.Length;
                                        if (mandatoryPartCount != iChaosDocNameParts)
                                        {
                                            simpleLabelItemMsgError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                                            // The message joins three resource strings, with the
                                            // mandatory count after the first and the name part
                                            // count after the second, each in parentheses.
                                            string sMessage = string.Format("{0} ({1}) ", Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_MISSMATCH_DOCCODE_PARTS1, mandatoryPartCount);
                                            sMessage += string.Format("{0} ({1}) ", Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_MISSMATCH_DOCCODE_PARTS2, iChaosDocNameParts);
                                            sMessage += Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_MISSMATCH_DOCCODE_PARTS3;
                                            simpleLabelItemMsgError.Text = sMessage;
                                        }
                                    }
                                    else if (_PROJECT.IsNamingConvention == Bratenix.ChaosProjectKernal.Project.NamingConvention.NK2)
                                    {
                                        // For NK2, the expected count is the Items count of the
                                        // configured naming convention whose Name equals the doc
                                        // type name. No message appears when that list is null,
                                        // empty or has no matching entry.
                                        var nc_con = _PROJECT.NamingConventionConfiguration.ConfigNamingConventions.Items;
                                        if (nc_con != null)
                                        {
                                            if (nc_con.Count > 0)
                                            {
                                                var value = nc_con.Where(x => (x.Name == docCodeDocType.name)).FirstOrDefault();
                                                if (value != null)
                                                {
                                                    int iChaosDocNameParts = value.Items.Count;
                                                    if (mandatoryPartCount != iChaosDocNameParts)
                                                    {
                                                        simpleLabelItemMsgError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                                                        string sMessage = string.Format("{0} ({1}) ", Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_MISSMATCH_DOCCODE_PARTS1, mandatoryPartCount);
                                                        sMessage += string.Format("{0} ({1}) ", Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_MISSMATCH_DOCCODE_PARTS2, iChaosDocNameParts);
                                                        sMessage += Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_MISSMATCH_DOCCODE_PARTS3;
                                                        simpleLabelItemMsgError.Text = sMessage;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The mapping rows of the master's focused environment are updated so
                            // that their values follow the name parts.
                            var focusedEnvironmentRow = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as Bratenix.ChaosProjectKernal.XMLEnvironment;
                            if (_checkPWDocCodeCDNamingConvention != null)
                            {
                                // Each mapping flagged DocumentCode whose FieldName equals a
                                // part's AttributeName has its Value overwritten with that part's
                                // metadata name. Mappings without a matching part are left
                                // unchanged.
                                foreach (var attr in focusedEnvironmentRow.Mappings.Where(x => x.DocumentCode == true).ToList())
                                {
                                    var matchingPart = _checkPWDocCodeCDNamingConvention.codeCheckParts.Where(x => x.PWDocumentCode.AttributeName == attr.FieldName).FirstOrDefault();
                                    if (matchingPart != null)
                                    {
                                        attr.Value = matchingPart.ChaosNamingConventionMetadataName;
                                    }
                                }
                                // Name part tags that are not yet choices are appended. Their
                                // description is the metaType description followed by the name
                                // parts resource text after "(* ". Tags with no metaType are
                                // skipped, so every choice has a known tag.
                                foreach (var part in _checkPWDocCodeCDNamingConvention.codeCheckParts)
                                {
                                    if (!string.IsNullOrEmpty(part.ChaosNamingConventionMetadataName))
                                    {
                                        if (metadataChoices.Where(x => x.Tag == part.ChaosNamingConventionMetadataName).FirstOrDefault() == null)
                                        {
                                            var partMetaType = _PROJECT.Configuration.metaTypes.metaType.Where(x => x.tag == part.ChaosNamingConventionMetadataName).FirstOrDefault();
                                            string sDescriptionName = "";
                                            if (partMetaType != null)
                                            {
                                                sDescriptionName = partMetaType.description + " (* " + Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_NAME_PARTS + ")";
                                                metadataChoices.Add(new PWwrapper.FunctionCalls.Classes.ChaosMetadata { Tag = part.ChaosNamingConventionMetadataName, Description = sDescriptionName });
                                            }
                                        }
                                    }
                                }
                            }

                            // The lookup repository is configured before its DataSource is
                            // replaced with the new choices.
                            SetupRepositoryForFilePropertyValue(repositoryItemLookUpEditChaosMetadata);
                            repositoryItemLookUpEditChaosMetadata.DataSource = metadataChoices;
                        }
                    }
                }
            }
            else if (view.LevelName == "Folders")
            {
                // The second level check sets the same button states as the first one for Folders
                // and Additional.
                EnableEnvironmentButtons(false);
                EnableFolderButtons(true);
                layoutControlItemTestMetadata.Enabled = false;
            }
            else if (view.LevelName == "Additional")
            {
                EnableEnvironmentButtons(false);
                EnableFolderButtons(false);
                layoutControlItemTestMetadata.Enabled = false;
            }
                  
            // The handler was removed near the top, so this leaves exactly one subscription.
            // RefreshData then repaints the detail rows with the new lookup source and check
            // state.
            view.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(Detailview_CustomDrawCell);
            view.RefreshData();                
        }

        /// <summary>
        /// Draws Value cells of document code attributes using the shared check object and the
        /// master's focused environment.
        /// </summary>
        private void Detailview_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view;

            DevExpress.XtraGrid.Views.Grid.GridView view_Detail = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            view = view_Detail;
            if (view == null) return;

            // vi is the editor view info of the cell being drawn. It is null when the grid returns
            // no cell info.
            DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo vi = ((view.GetViewInfo() as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo).GetGridCellInfo(e.RowHandle, e.Column))?.ViewInfo;

            var errorIco = PWwrapper.FunctionCalls.Properties.Resources.doccode;
            
            var rowAtt = view.GetRow(e.RowHandle);
            var rowEnv = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as Bratenix.ChaosProjectKernal.XMLEnvironment;
            var attribute = rowAtt as Bratenix.ChaosProjectKernal.PWAttribute;
            if (rowEnv != null)
            {
                if (attribute != null)
                {
                    // Only Value cells are decorated, and only for attributes flagged DocumentCode
                    // whose ValueListType is not DocCodePlaceHolder. A check object with a
                    // ChaosDocType must also exist.
                    if (e.Column.FieldName == "Value" && attribute.DocumentCode && attribute.ValueListType != "DocCodePlaceHolder")
                    {
                        if (_checkPWDocCodeCDNamingConvention != null)
                        {
                            if (_checkPWDocCodeCDNamingConvention.ChaosDocType != null)
                            {
                                // The error icon is set and the view info recalculated before the
                                // tooltip text and display text are changed.
                                vi.ShowErrorIcon = true;
                                vi.ErrorIcon = errorIco;
                                vi.CalcViewInfo(e.Graphics);
                                vi.ErrorIconText = "The attribute is a Document Code and will be mapped to a Name Part";
                                // The part is matched by the attribute's FieldName. A mapped part
                                // shows its metadata name in italics. An unmapped mandatory part
                                // gets a pink background and a different tooltip. An unmapped
                                // optional part keeps the first tooltip.
                                var value = _checkPWDocCodeCDNamingConvention.codeCheckParts.Where(x => (x.PWDocumentCode.AttributeName == attribute.FieldName)).FirstOrDefault();
                                if (value != null)
                                {
                                    if (!string.IsNullOrEmpty(value.ChaosNamingConventionMetadataName))
                                    {
                                        vi.SetDisplayText(value.ChaosNamingConventionMetadataName);
                                        e.Appearance.Font = new Font(e.Appearance.GetFont(), FontStyle.Italic);
                                    }
                                    else if (value.PWDocumentCode.AllowEmptyValue == false)
                                    {
                                        vi.ErrorIconText = "The Document Code in ProjectWise cannot be mapped to a Name Part in Chaos desktop";
                                        e.Appearance.BackColor = Color.LightPink;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void Detailview_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// The value list button is enabled when DefaultValueType is SystemVariable or Select, or
        /// when ValueListType is FixedList or SQLSelect, and disabled otherwise. Focusing a row
        /// that is not a PWAttribute leaves the button as it was.
        /// </summary>
        private void Detailview_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            Bratenix.ChaosProjectKernal.PWAttribute rowPW = ((sender as DevExpress.XtraGrid.Views.Grid.GridView).GetRow(e.FocusedRowHandle) as Bratenix.ChaosProjectKernal.PWAttribute);
            if (rowPW != null)
            {
                if (rowPW.DefaultValueType == "SystemVariable")
                {
                    simpleButtonShowPWValueList.Enabled = true;
                    return;
                }
                if (rowPW.DefaultValueType == "Select")
                {
                    simpleButtonShowPWValueList.Enabled = true;
                    return;
                }
                if (rowPW.ValueListType == "FixedList" || rowPW.ValueListType == "SQLSelect")
                {
                    simpleButtonShowPWValueList.Enabled = true;
                    return;
                }

                simpleButtonShowPWValueList.Enabled = false;
            }
        }

        private void Detailview_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Columns only ever widen. For example, a width of 80 with a best width of 120 becomes
            // 120, while a best width of 60 leaves it at 80. Sizing errors are ignored.
            int iWidth = 0;
            try
            {
                int intBestWidth = e.Column.GetBestWidth();
                iWidth = intBestWidth;
                if (iWidth > e.Column.Width)
                {
                    e.Column.Width = iWidth;
                }
            }
            catch
            {
                ;
            }

            // Saving is enabled after every cell change, whether or not the width step succeeded.
            EnableSave(true);
        }
    }
}
