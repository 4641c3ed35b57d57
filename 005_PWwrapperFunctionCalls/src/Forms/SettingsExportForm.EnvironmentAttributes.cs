/*
 * Manages the ProjectWise environments stored in the XML settings of the datasource selected in
 * lookUpEditDatasource, and the attribute mappings each environment carries. The add and focus
 * handlers share the _PWattributesOnEnvironments cache of attribute lists keyed by environment ID,
 * filling it on a miss; the add handler clears the cache when switching the active interface
 * changes its name. The update handler reads attributes straight from the server and merges them
 * into the existing mappings. After the add and update handlers change the data, they rebind the
 * grid and call EnableSave(true).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;


using Bratenix.LanguageResources.Properties;
using Bratenix.PWwrapper;
using Bratenix.ChaosProjectKernal;


using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;


namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsExportForm : XtraForm
    {
        /// <summary>
        /// Offers only environments not yet in this datasource's XML, then builds a new
        /// XMLEnvironment whose mappings are copied from that environment's attribute list.
        /// </summary>
        private void simpleButtonAddEvironment_Click(object sender, EventArgs e)
         {
            DatasourceWithSettings currentDatasource = lookUpEditDatasource.EditValue as DatasourceWithSettings;
            if (currentDatasource == null) return;

            // Both containers are created on demand, so the Where and Add calls below never see
            // null.
            if (currentDatasource.XMLDatasource == null)
                currentDatasource.XMLDatasource = new XMLDatasource();

            if (currentDatasource.XMLDatasource.Environments == null)
                currentDatasource.XMLDatasource.Environments = new BindingList<XMLEnvironment>();


            //fill with existing environments form dramtainer not in xml:
            List<string> environments = new List<string>();
            SortedList<string, int> allEnvironments = PWEnvironment.GetEnvironmentsByName();

            // Exclusion is by exact Name match; e.g. with "Default" already in the XML and
            // "Default" and "Civil" on the server, only "Civil" is offered.
            foreach (KeyValuePair<string, int> kvp in allEnvironments)
            {
                if (currentDatasource.XMLDatasource.Environments.Where(xEnv => ( xEnv.Name == kvp.Key)).FirstOrDefault() == null)
                    environments.Add(kvp.Key);
            }


           // get all attributes fro current environment
            string iname = PWInterface.GetInterfaceNameById(                PWInterface.aaApi_GetActiveInterface());
            
            // The interface name is read before and after switching; if it changed, cached
            // attribute lists belong to the previous interface and are discarded.
            InterfaceFunctions.SetProjectWiseInterface();
            string newIname = PWInterface.GetInterfaceNameById(PWInterface.aaApi_GetActiveInterface());
            textInterfaceName.Text = newIname;
           if (iname != newIname)
               _PWattributesOnEnvironments = new AttributesOnEnvironmentsList();

            EnvironmentAddForm f = new EnvironmentAddForm(environments);

            // On cancel the datasource is left untouched, but the interface switch and the
            // interface label update have already happened.
            if ( f.ShowDialog() != DialogResult.OK ) return;
            
            viewProjectWiseSettingsXML.CollapseAllDetails();
            viewProjectWiseSettingsXML.CollapseMasterRow(viewProjectWiseSettingsXML.FocusedRowHandle);

            XMLEnvironment newEnvironment = new XMLEnvironment();

            newEnvironment.Name = f.SelectedEnvironment;
            // The ID comes from the same sorted list the dialog's choices were built from.
            newEnvironment.ID = (int)allEnvironments[newEnvironment.Name];


            // The cache is checked first; a miss loads the attributes with -1 for both leading
            // arguments and stores them for later focus changes.
            AttributesOnEnvironment currentAttribs = _PWattributesOnEnvironments.FindByID(newEnvironment.ID);

            if (currentAttribs == null)
            {
            currentAttribs = new AttributesOnEnvironment() { EnvironmentID = newEnvironment.ID};
            currentAttribs.Attributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(-1, -1, newEnvironment.ID);

            _PWattributesOnEnvironments.AttributesOnEnvironmentList.Add(currentAttribs);
            }

            // Only document code definitions with an OrderNumber above zero are kept in
            // _PW_docCodes.
            _PW_docCodes = BratenixDocCode.GetDocumentCodeDefsForEnvironment(newEnvironment.ID).Where(x=>x.OrderNumber > 0).ToList();

            foreach ( BratenixDocCode code in _PW_docCodes)
            {
                var v = currentAttribs.Attributes.Where(z => z.FieldName == code.FieldName).FirstOrDefault();
                if (v!= null)
                   code.FieldName = v.FieldName;
            }

            foreach (BratenixAttribute bratenixAttribute in currentAttribs.Attributes)
            {
                // Each attribute becomes one mapping; DocumentCode is true whenever the attribute
                // has any DocumentCode object, and Value is not set here.
                newEnvironment.Mappings.Add(new PWAttribute()
                {
                    FieldName = bratenixAttribute.FieldName,
                    Label = bratenixAttribute.Label,
                    ValueListType = bratenixAttribute.ValueListType.ToString(),
                    ReadOnly = bratenixAttribute.ReadOnly,
                    Required = bratenixAttribute.Required,
                    DefaultValueType = bratenixAttribute.DefaultValueType.ToString(),
                    DocumentCode = (bratenixAttribute.DocumentCode == null) ? false : true,
                    PWGui = bratenixAttribute.PWGui
                });
            }

            currentDatasource.XMLDatasource.Environments.Add(newEnvironment);


            //Dev express shit
            lookUpEditDatasource.RefreshEditValue();

            // With the handler detached, setting null raises nothing; re-attaching and then
            // assigning the same datasource raises EditValueChanged once, so dependent controls
            // rebind to the new environment.
            lookUpEditDatasource.EditValueChanged -= lookUpEditDatasource_EditValueChanged;
            lookUpEditDatasource.EditValue = null;
            lookUpEditDatasource.EditValueChanged += lookUpEditDatasource_EditValueChanged;
            lookUpEditDatasource.EditValue = currentDatasource;

            gridProjectWiseSettingsXML.RefreshDataSource();
            viewProjectWiseSettingsXML.RefreshData();
            EnableSave(true);
        }

        /// <summary>
        /// Acts only with a logged-in session; when not logged in, the environment buttons keep
        /// their current state.
        /// </summary>
        private void viewProjectWiseSettingsXML_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null) return;

            var myRow = view.GetRow(view.FocusedRowHandle);

            if (_PWSession != null)
                if (_PWSession.LoggedInOK)
                {
                   
                    XMLEnvironment xMLEnvironment = myRow as XMLEnvironment;
                    if (xMLEnvironment != null)
                    {
                        // Rows that are not XMLEnvironment, such as detail rows, disable the
                        // environment buttons instead.
                        EnableEnvironmentButtons(true);

                        #region get attrbutes

                        // Attribute loading runs only when focus moves to a different environment
                        // ID, so refocusing the same row makes no server call.
                        if (_focusedEnvironment == null || (xMLEnvironment.ID != _focusedEnvironment.ID))
                        {
                            _focusedEnvironment = xMLEnvironment;

                        AttributesOnEnvironment currentAttribs = _PWattributesOnEnvironments.FindByID(_focusedEnvironment.ID);

                        if (currentAttribs == null)
                        {
                            currentAttribs = new AttributesOnEnvironment() { EnvironmentID = _focusedEnvironment.ID };
                            // Unlike the add handler, this load passes _selectedProjectID as the
                            // first argument.
                            currentAttribs.Attributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(_selectedProjectID, -1, _focusedEnvironment.ID);

                            _PWattributesOnEnvironments.AttributesOnEnvironmentList.Add(currentAttribs);
                        }
                        }
                        #endregion
                    }
                    else EnableEnvironmentButtons(false);
                }

        }

        /// <summary>
        /// Returns column name to column ID for the document class table of the given environment,
        /// compared case-insensitively.
        /// </summary>
        static SortedList<string, int> GetAttributesByTable(int iEnvId)
        {
            int iTableId = 0;

            int iTableCount = 0, iCount;
            string sName;
            int iColumnId;

            SortedList<string, int> t = new SortedList<string, int>(StringComparer.CurrentCultureIgnoreCase);

            // If selecting the environment does not return 1, the empty list is returned.
            if (1 ==
                PWEnvironment.aaApi_SelectEnv(iEnvId))
            {
                iTableId = PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.EnvProp_DocClassID, 0);
                iCount = 0;

                iTableCount = PWAttributes.aaApi_SelectColumnsByTable(iTableId);

                // Columns are read by index from 0 to the count minus one; the index advances
                // before the ID check, so skipped columns don't stall the loop.
                while (iCount < iTableCount)
                {
                    sName = PWAttributes.aaApi_GetColumnStringProperty((PWConstants.ColumnProperty.ColumnProp_Name), iCount);
                    iColumnId = PWAttributes.aaApi_GetColumnNumericProperty((PWConstants.ColumnProperty.ColumnProp_ID), iCount);
                    iCount++;
                    // Columns with ID 0 are left out; two names differing only in case would make
                    // SortedList.Add throw ArgumentException.
                    if (iColumnId != 0)
                        t.Add(sName, iColumnId);
                }
            }

            return t;
        }

        /// <summary>
        /// Merges the server's current attributes into the focused environment's mappings, adding
        /// new fields and refreshing flags on existing ones.
        /// </summary>
        private void simpleButtonUpdateAttributes_Click(object sender, EventArgs e)
        {
            DatasourceWithSettings currentDatasource = lookUpEditDatasource.EditValue as DatasourceWithSettings;
            if (currentDatasource == null) return;


            XMLEnvironment environment = new XMLEnvironment();
            bool open = false;

            var myRow = viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle);


            // When logged in but the focused row is not an environment, the button is disabled and
            // nothing is merged; when not logged in, open stays false and the handler does
            // nothing.
            if (_PWSession != null)
                if (_PWSession.LoggedInOK)
                {
                    if (myRow is XMLEnvironment)
                    {
                        environment = myRow as XMLEnvironment;
                        open = true;
                    }
                    else
                    {
                        layoutControlItemUpdateAttributes.Enabled = false;
                        return;
                    }

                }

            if (open)
            {

                XMLEnvironment activeEnvironment = currentDatasource.XMLDatasource.Environments.Where(x => x.ID == environment.ID).FirstOrDefault();

                // Attributes are fetched fresh here, bypassing the _PWattributesOnEnvironments
                // cache.
                List<BratenixAttribute> PWAttributeList = PWAttributes.GetAttributeColumnNamesFromEnvironment(-1, -1, environment.ID);

                foreach (BratenixAttribute bratenixAttribute in PWAttributeList)
                {
                    string val = "";

                    PWAttribute curr = null;
                    if (activeEnvironment != null)
                    {
                        curr = activeEnvironment.Mappings.Where(x => x.FieldName == bratenixAttribute.FieldName).FirstOrDefault();

                        if (curr != null)
                        {
                            // The stored type is tested before it is overwritten below; for a
                            // system variable the value is replaced by the value list's default
                            // source, or null when there is no value list, otherwise the stored
                            // value is kept.
                            if (curr.DefaultValueType == "SystemVariable")
                            {
                                val = bratenixAttribute?.PWValueList?.DefaultValueSource;
                                curr.Value = val;
                            }
                            else
                                val = curr.Value;

                            curr.ValueListType = bratenixAttribute.ValueListType.ToString();
                            curr.ReadOnly = bratenixAttribute.ReadOnly;
                            curr.Required = bratenixAttribute.Required;
                            curr.DefaultValueType = bratenixAttribute.DefaultValueType.ToString();
                            curr.PWGui = bratenixAttribute.PWGui;
                        }
                    }

                    // New fields get val, which is still "" because no existing mapping supplied
                    // one.
                    if (curr == null)
                    {
                        environment.Mappings.Add(new PWAttribute()
                        {
                            FieldName = bratenixAttribute.FieldName,
                            Label = bratenixAttribute.Label,
                            ValueListType = bratenixAttribute.ValueListType.ToString(),
                            ReadOnly = bratenixAttribute.ReadOnly,
                            Required = bratenixAttribute.Required,
                            Value = val,
                            DefaultValueType = bratenixAttribute.DefaultValueType.ToString(),
                            PWGui = bratenixAttribute.PWGui
                        });
                    }
                    else
                    {
                        // Mappings whose field no longer exists on the server are not removed;
                        // only matching ones are updated.
                        curr.Label = bratenixAttribute.Label;
                        curr.ValueListType = bratenixAttribute.ValueListType.ToString();
                        curr.ReadOnly = bratenixAttribute.ReadOnly;
                        curr.Required = bratenixAttribute.Required;

                    }
                }

                // If no environment with this ID exists in the datasource, the focused row object
                // itself is appended.
                if (activeEnvironment == null) currentDatasource.XMLDatasource.Environments.Add(environment);


                // Reassigning the data source makes the grid rebind to the environment list.
                gridProjectWiseSettingsXML.DataSource = currentDatasource.XMLDatasource.Environments;

                try
                {
                    // Any exception from refreshing the detail view, for example when the focused
                    // row has none open, is ignored.
                    viewProjectWiseSettingsXML.GetDetailView(viewProjectWiseSettingsXML.FocusedRowHandle, 0).RefreshData();
                }
                catch
                { }

                EnableSave(true);
            }
        }



        /// <summary>
        /// Checks the focused row, not e.RowHandle, and only shows a warning when no document type
        /// is set; the event args are not changed, so expansion still proceeds.
        /// </summary>
        private void viewProjectWiseSettingsXML_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs e)
        {
            if (string.IsNullOrEmpty((viewProjectWiseSettingsXML.GetRow(viewProjectWiseSettingsXML.FocusedRowHandle) as XMLEnvironment).ChaosDocType))
            {
                XtraMessageBox.Show(new XtraMessageBoxArgs(this, Resources.BRATENIX_RES_SELECT_DOC_TYPE, Resources.BRATENIX_RES_MESSAGE, new[] { DialogResult.OK }, SystemIcons.Warning, 0));
            }
        }
    }
}
