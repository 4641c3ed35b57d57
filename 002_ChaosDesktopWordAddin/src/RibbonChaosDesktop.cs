/*
 * Ribbon that connects the active Word document to a project and job model, to a PW
 * document-management datasource, and to job-documents tables inside the document. Button handlers
 * check that a document is open, then hand work to AddInEngine, WordObject, PWConnection/PWSession
 * and several dialogs, and report failures in message boxes. The ribbon and the document share
 * state: AddInEngine.Project holds the chosen project, and custom document properties hold the
 * project name, project path and datasource that login and logout read back later. The
 * metaDataTypes dropdown is filled from the project configuration when a document opens or loads,
 * and the insert-column-header button reads it. Metadata exchange matches the document template to
 * mapping property sets, rewrites values through lookup tables and masks, and writes the chosen
 * values into document properties, PW attributes or both.
 */
namespace ChaosDesktopWordAddin
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Bratenix.ChaosKernel.Api;
    using Bratenix.ChaosProjectKernal;
    using Bratenix.Common.Classes;
    using Bratenix.LanguageResources;
    using Bratenix.PWwrapper;
    using PWwrapper.FunctionCalls;
    using ChaosDesktopCommonCode.Classes;
    using Lookup = ChaosDesktopCommonCode.Classes.Lookup;
    using ChaosDesktopCommonCode.Forms;
    using ChaosDesktopWordAddin.Forms;
    using ChaosDesktopWordAddin.Properties;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTab;
    using ListAllChaosDesktopProjects.Controls;
    using Microsoft.Office.Core;
    using Microsoft.Office.Tools.Ribbon;
    using Microsoft.Win32;
    using Bratenix.ProjectWiseIntegration;
    using ChaosDesktopWordAddin.ProjectWise;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;

    public partial class RibbonChaosDesktop : RibbonBase
    {
        /// <summary>
        /// Builds the ribbon through the VSTO ribbon factory and applies the language choice before
        /// any controls exist.
        /// </summary>
        public RibbonChaosDesktop()
            : base(Globals.Factory.GetRibbonFactory())
        {
            // Runs before InitializeComponent so that control labels loaded from resources use the
            // chosen UI culture of this thread.
            SetCulture();

            InitializeComponent();
        }

        /// <summary>
        /// Ribbon load handler: sets the hyperlink checkbox first, then fills the column-header
        /// dropdown only when Word has a document open.
        /// </summary>
        private void RibbonChaosDesktop_Load(object sender, RibbonUIEventArgs e)
        {
            try
            {
                // Runs before the document checks, so the checkbox reflects the registry even when
                // Word starts with no document.
                InitButtonStates();

                // With no documents open there is no ActiveDocument to read, so the dropdown is
                // left as it is.
                if (Globals.ThisAddIn.Application.Documents.Count < 1)
                {
                    return;
                }

                if (Globals.ThisAddIn.Application.ActiveDocument != null)
                {
                    LoadComboboxFileInProject();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Public entry point for document-open events; it refills the column-header dropdown for
        /// the newly active document.
        /// </summary>
        public void OnDocumentOpen()
        {
            LoadComboboxFileInProject();
        }

        /// <summary>
        /// Starts the metadata program from AddInEngine, but only when a document is open and
        /// active.
        /// </summary>
        private void buttonMetaData_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.Documents.Count < 1)
                {
                    return;
                }

                if (Globals.ThisAddIn.Application.ActiveDocument != null)
                {
                    AddInEngine.StartProgram();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Refreshes the dropdown and engine state on a worker thread, so the click handler returns
        /// at once.
        /// </summary>
        private void buttonFileInProject_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.Documents.Count < 1)
                {
                    return;
                }

                if (Globals.ThisAddIn.Application.ActiveDocument == null)
                {
                    return;
                }

                // Any exception on this thread is not caught by the surrounding try, which only
                // covers creating and starting the thread.
                Thread thread = new Thread(RefreshFileInProjectButtonState);
                thread.Start();
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Hands the insert action to AddInEngine for the active document.
        /// </summary>
        private void buttonInsert_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.Documents.Count < 1)
                {
                    return;
                }

                if (Globals.ThisAddIn.Application.ActiveDocument != null)
                {
                    AddInEngine.Insert();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Updates the job-documents table using the three ribbon checkboxes: update all, include
        /// sub-jobs and include empty parent.
        /// </summary>
        private void buttonUpdateTable_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.Documents.Count < 1)
                {
                    return;
                }

                if (Globals.ThisAddIn.Application.ActiveDocument != null)
                {
                    // The include-empty-parent box can only be checked while include-sub-jobs is
                    // checked, because checkBoxIncludeSubJobs_Click clears it otherwise.
                    AddInEngine.UpdateJobDocumentsTable(checkBoxUpdateAll.Checked, checkBoxIncludeSubJobs.Checked, checkBoxIncludeEmptyParent.Checked);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Toggles hidden-text display in the active window and leaves the Normal template's saved
        /// flag as it found it.
        /// </summary>
        private void buttonSettings_Click(object sender, RibbonControlEventArgs e)
        {
            // Captured before the toggle, because changing the view can mark the Normal template
            // as modified.
            bool savdTempl = Globals.ThisAddIn.Application.NormalTemplate.Saved;

            try
            {
                if (Globals.ThisAddIn.Application.Documents.Count >= 1 && Globals.ThisAddIn.Application.ActiveDocument != null)
                {
                    Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText = !Globals.ThisAddIn.Application.ActiveWindow.View.ShowHiddenText;

                    // Restoring the flag keeps Word from treating the Normal template as changed
                    // just because hidden text was toggled.
                    Globals.ThisAddIn.Application.NormalTemplate.Saved = savdTempl;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Opens the mapping editor for the current project. It loads the project's mapping XML, or
        /// asks the user to pick a project when none is known, then preselects the property set and
        /// template that match the document's template.
        /// </summary>
        private void buttonMappings_Click(object sender, RibbonControlEventArgs e)
        {
            MetadataLookup projectSettings;
            ChaosProjectsTabData tabData = new ChaosProjectsTabData();
            List<ChaosProjectsTabData> tabsData = new List<ChaosProjectsTabData>();

            projectSettings = new MetadataLookup();

            // Tries the project recorded in the document before falling back to the selection
            // dialog.
            if (AddInEngine.Project == null)
            {
                AddInEngine.Project = WordObject.GetChaosProject();
            }

            if (AddInEngine.Project != null)
            {
                // The mapping file sits in the project folder under the fixed name
                // PWMethods.PWMetadataMappingXML.
                string filename = Path.Combine(AddInEngine.Project.Path, PWMethods.PWMetadataMappingXML);
                if (File.Exists(filename))
                {
                    try
                    {
                        // If loading fails, the error is shown and projectSettings keeps the empty
                        // MetadataLookup created above.
                        projectSettings = MetadataLookup.LoadFromFile(filename);
                    }

                    catch (Exception exc)
                    {
                        XtraMessageBox.Show(exc.Message, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                else
                {
                    // With no mapping file, the editor starts from an empty list of property sets.
                    projectSettings.PropertySets = new BindingList<PropertySet>();
                }
            }

            else
            {
                // Fills the root tab and child tabs for the project picker.
                AddInEngine.GetChaosDesktopProjects(out tabData, out tabsData);

                try
                {
                    // The stored project path may be missing or invalid; the exception is
                    // swallowed and Project keeps its previous value.
                    AddInEngine.Project = new Project(WordObject.GetCustomDocumentPropertyValue("ChaosProjectPath"));
                }
                catch { }

                // Local dialog, so it is separate from the formSelectProject field that login and
                // the double-click handler use; no double-click handlers are attached here.
                FormSelectChaosProject2 formSelectProject = new FormSelectChaosProject2();
                formSelectProject.tabControlProjects.TabPages.Clear();

                var proj = AddTabPage(formSelectProject, tabData);
                proj.SetupTabGridView(tabData);

                foreach (var tab in tabsData)
                {
                    var items = AddTabPage(formSelectProject, tab);
                    items.SetupTabGridView(tab);
                }

                if (formSelectProject.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // The dialog's settings field becomes the mapping source; it can be null, which
                // the next check catches.
                projectSettings = formSelectProject._metadataExchangeSettings;
            }

            // Null can only come from the dialog branch, since the file branch always starts from
            // a constructed MetadataLookup.
            if (projectSettings == null)
            {
                XtraMessageBox.Show(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MISSING_CONFIGURATION);
                return;
            }

            Template template = null;
            PropertySet propertySet = null;

            // A template name without an extension gets ".dotx", so "Report" is compared as
            // "Report.dotx" against each TemplateID.
            string tempName = WordObject.GetTemplateName();

            if (string.IsNullOrEmpty(Path.GetExtension(tempName)))
            {
                tempName = tempName + ".dotx";
            }
            if (projectSettings.PropertySets != null)
            {
                foreach (PropertySet metapropSet in projectSettings.PropertySets)
                {
                    // A null template list is replaced with an empty one in the settings object,
                    // so the editor later receives non-null lists.
                    if (metapropSet.Templates == null)
                    {
                        metapropSet.Templates = new BindingList<Template>();
                    }

                    // Case-insensitive comparison: a TemplateID of "REPORT.DOTX" matches the name
                    // "Report.dotx".
                    Template match = metapropSet.Templates.Where(t => t.TemplateID != null && t.TemplateID.ToLower() == tempName.ToLower()).FirstOrDefault();

                    // The loop does not stop at the first match, so if several sets list the
                    // template, the last one preselects the set and template.
                    if (match != null)
                    {
                        template = match;
                        propertySet = metapropSet;
                    }
                }
            }

            // Hands the editor delegates for reading the template name and custom properties, plus
            // the Word template extension and file filter for browsing.
            FormMetadataExchangeSettings frm = new FormMetadataExchangeSettings(AddInEngine.Project, projectSettings, propertySet, template)
            {
                GetTemplateName = WordObject.GetTemplateName, GetCustomProperties = WordObject.GetCustomProperties, TemplateExtension = ".dotx",
                TemplateTitle = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SELECT_TEMPLATE_WORD, TemplateFilter = "Word template files (*.dotx)|*.dotx"
            };
            frm.ShowDialog();
        }

        /// <summary>
        /// Sets a custom document property, or adds it as a string property if no property has that
        /// name, and saves the document after either case.
        /// </summary>
        private static void UpdateCustomDocumentProperties(string name, string val)
        {
            try
            {
                // Names are matched ignoring case, so an existing "chaosprojectpath" is updated
                // instead of a second property being added.
                foreach (Microsoft.Office.Core.DocumentProperty m in Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties)
                {
                    if (m.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        m.Value = val;
                        // Marks the document as changed before Save, so the property change is
                        // written out to the file.
                        Globals.ThisAddIn.Application.ActiveDocument.Saved = false;
                        Globals.ThisAddIn.Application.ActiveDocument.Save();
                        return;
                    }
                }

                // Reached only when no existing property matched; the new property holds a plain
                // string value and is not linked to content.
                Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties.Add(Name: name, LinkToContent: false, Type: MsoDocProperties.msoPropertyTypeString, Value: val);
                Globals.ThisAddIn.Application.ActiveDocument.Saved = false;
                Globals.ThisAddIn.Application.ActiveDocument.Save();
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Sets an existing custom property without saving, so the user decides when the exchanged
        /// values are stored. A name with no matching property is ignored, unlike
        /// UpdateCustomDocumentProperties.
        /// </summary>
        private static void UpdateMetadataExchangeDocProperties(string name, string val)
        {
            try
            {
                // Case-insensitive match, as in UpdateCustomDocumentProperties.
                foreach (Microsoft.Office.Core.DocumentProperty m in Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties)
                {
                    if (m.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        m.Value = val;
                        Globals.ThisAddIn.Application.ActiveDocument.Saved = false;
                        // Only the dirty flag is set; nothing is saved here.
                        return;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Logs out of the PW datasource and sets the ribbon buttons from the connection state that
        /// remains. When the session is still alive, it shows the PW error details instead of
        /// marking the user as logged out.
        /// </summary>
        private void buttonLogoff_Click(object sender, RibbonControlEventArgs e)
        {
            // The datasource name stored by a successful login selects which session to log out of
            // first.
            string dataSource = WordObject.GetCustomDocumentPropertyValue("ChaosDataSource");
            try
            {
                PWSession.aaApi_Logout(new StringBuilder(dataSource, 256));
            }
            catch (Exception)
            {
            }

            // If the connection still looks alive after the named logout, a second logout is tried
            // using the active datasource handle.
            if (PWConnection.aaApi_IsConnectionLost() == false)
            {
                // GC.Collect after this logout runs any pending finalizers before the connection
                // state is read again.
                PWSession.aaApi_LogoutByHandle(PWConnection.aaApi_GetActiveDatasource());
                GC.Collect();

                IntPtr connection = new IntPtr();
                string datasource = string.Empty;
                string username = string.Empty;
                string datasviewn = string.Empty;
                connection = IntPtr.Zero;
                // A zero handle afterwards means no connection is left, so the ribbon switches to
                // the logged-out state.
                PWConnection.GetConnectionInfo(out connection, out datasource, out username, out datasviewn);

                if (connection == IntPtr.Zero)
                {
                    buttonLogin.Enabled = true;
                    buttonLogout.Enabled = false;
                    buttonMetadataExchange.Enabled = false;
                    buttonMappings.Enabled = false;
                    myLogin.Label = "Not logged in";
                }
                else if (PWConnection.aaApi_IsConnectionLost() == false)
                {
                    // The view name is used as the message text when PW returns an empty error
                    // message.
                    string dataSourceViewName = PWConnection.GetActiveDataSourceViewName();

                    // Reads the error entries keyed "message" and "extended" from the dictionary
                    // that PWMessage.ShowPWError returns.
                    Dictionary<string,string> pwErrors = PWMessage.ShowPWError();

                    string msg = pwErrors.Where(t => t.Key == "message").First().Value;
                    string extendedMessage = pwErrors.Where(t => t.Key == "extended").First().Value; 


                    if (string.IsNullOrEmpty(msg))
                    {
                        msg = dataSourceViewName;
                    }

                    XtraMessageBox.Show("Fail to Logout from ProjectWise datasource: " + msg + "\n \nPossible cause: Unsaved documents.\n\n" + "PW error code: " + extendedMessage, "ProjectWise Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Login is re-enabled on both outcomes of the handle logout before the method
                // returns early.
                buttonLogin.Enabled = true;
                return;
            }

            // Reached only when the connection was already reported lost before the handle logout;
            // the ribbon is reset to logged out.
            if (PWConnection.aaApi_IsConnectionLost() == true)
            {
                buttonLogin.Enabled = true;
                buttonLogout.Enabled = false;
                buttonMetadataExchange.Enabled = false;
                buttonMappings.Enabled = false;
                myLogin.Label = "Not logged in";
            }
        }

        private void comboMetaDataHeaders_DropDownOpen(object sender, RibbonControlEventArgs e)
        {
        }

        /// <summary>
        /// Creates a job-documents table through a wizard, and refuses if the document already has
        /// one.
        /// </summary>
        private void buttonCreateJobIndexTable_Click(object sender, RibbonControlEventArgs e)
        {
            if (AddInEngine.JobDocumentTableExists())
            {
                MessageBox.Show(Resources.JOB_DOCUMENT_TABLE_EXISTS);
                return;
            }

            // The wizard starts from the job and metadata that WordObject reads from the document.
            FormCreateJobDocumentsTableWizard f = new FormCreateJobDocumentsTableWizard(WordObject.GetJob(), WordObject.GetMetadata())
            {
                Text = Resources.CREATE_JOB_DOCUMENTS_TABLE
            };

            if (f.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            IJob selectedJob = f.SelectedJob;
            List<IMetaType> selectedMetatypes = f.SelectedMetatypes;

            // The table is built from the job and the metadata columns chosen in the wizard.
            AddInEngine.CreateJobDocumentsTable(selectedJob, selectedMetatypes);

            // Update table if choice
            if (f.UpdateTable)
            {
                // The optional fill right after creation passes false for update-all, with the
                // wizard's sub-job and empty-parent choices.
                AddInEngine.UpdateJobDocumentsTable(false, f.IncludeSubJobs, f.IncludeEmptyParent);
            }
        }

        /// <summary>
        /// Lets the user pick which job-documents tables to update, then updates them on a worker
        /// thread while a modal indeterminate progress dialog is shown.
        /// </summary>
        private void buttonUpdateJobDocumentsTable_Click(object sender, RibbonControlEventArgs e)
        {
            var selectedTables = AddInEngine.GetJobDocumentTableNames();
            // The dialog starts from every table name in the document; on cancel nothing is
            // updated.
            SelectUpdateJobDocumentTables selectTables = new SelectUpdateJobDocumentTables(selectedTables);
            if (selectTables.ShowDialog() == DialogResult.OK)
            {
                selectedTables = selectTables.SelectedTables;
            }
            else
            {
                return;
            }

            // The dialog blocks the UI thread until the worker hides it.
            ProgressDialog p = new ProgressDialog();
            p.SetIndeterminate(true);

            // Captured on the worker and read after ShowDialog returns, so the error box is shown
            // on the UI thread.
            Exception error = null;
            Thread t = new Thread(new ThreadStart(
                delegate ()
                {
                    try
                    {
                        UpdateJobDocumentsTable(selectedTables);
                    }
                    catch (Exception exc)
                    {
                        error = exc;
                    }
                    finally
                    {
                        // Runs in finally, so the dialog closes even when an update throws;
                        // otherwise ShowDialog would never return. Invoke marshals the call to the
                        // dialog's thread.
                        p.Invoke(new MethodInvoker(p.HideDialog));
                    }
                }));

            // The worker starts only once the dialog is shown, so its window exists when the
            // worker later calls Invoke on it.
            p.Shown += delegate { t.Start(); };
            p.ShowDialog();

            // Only the exception from the first failing table is reported; the tables after it in
            // the loop are not updated.
            if (error != null)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + error.Message);
            }
        }

        /// <summary>
        /// Updates each named table in order, with all three update flags set to true.
        /// </summary>
        private static void UpdateJobDocumentsTable(IEnumerable<string> selectedTables)
        {
            foreach (string tableName in selectedTables)
            {
                AddInEngine.UpdateJobDocumentsTable(tableName, true, true, true);
            }
        }

        /// <summary>
        /// Opens table settings through AddInEngine on a separate thread and returns immediately.
        /// </summary>
        private void buttonJobDocumentTableSettings_Click(object sender, RibbonControlEventArgs e)
        {
            Thread thread = new Thread(AddInEngine.JobDocumentTableSettings);
            thread.Start();
        }

        /// <summary>
        /// Shows the table-styles dialog modally.
        /// </summary>
        private void buttonSetTableStyles_Click(object sender, RibbonControlEventArgs e)
        {
            FormSetTableStyles f = new FormSetTableStyles()
            {
                Text = Resources.SET_TABLE_STYLES
            };
            f.ShowDialog();
        }

        /// <summary>
        /// Inserts a column header for the metadata type selected in the dropdown, but only when
        /// the active document maps to a job in its project.
        /// </summary>
        private void buttonInsertColumnHeader_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.Documents.Count < 1)
                {
                    return;
                }

                if (Globals.ThisAddIn.Application.ActiveDocument == null)
                {
                    return;
                }

                // The local path of the document is resolved to a folder item; documents outside a
                // project root stop here.
                string localFile = AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveDocument.FullName);
                IFolderItem folderItem = AddInEngine.GetInstance().DocMan.FolderItemFromPath(localFile);
                if (folderItem?.ProjectRoot == null)
                {
                    return;
                }

                // The job name is the file name with the Word document extension removed, or
                // failing that with the job file extension removed.
                IJob selectedJob = folderItem.ProjectRoot.Jobs.Find(folderItem.Name.Replace(AddInEngine.WORDDOCEXT, string.Empty)) ??
                                   folderItem.ProjectRoot.Jobs.Find(folderItem.Name.Replace(CJob.FileExt, string.Empty));

                if (selectedJob == null)
                {
                    return;
                }

                // An empty dropdown means LoadComboboxFileInProject found no metadata types, so
                // the user is told that no headers are defined.
                if (metaDataTypes.Items.Count == 0)
                {
                    MessageBox.Show(Resources.NO_COLUMN_HEADERS_DEFINED);
                    return;
                }
                if (metaDataTypes.SelectedItem == null)
                {
                    return;
                }

                // LoadComboboxFileInProject stored each IMetaType in its dropdown item's Tag; its
                // Tag and Description become the field tag and column title.
                IMetaType selectedMetaType = (IMetaType)metaDataTypes.SelectedItem.Tag;
                string metaData = selectedMetaType.Tag;
                string colName = selectedMetaType.Description;
                AddInEngine.InsertColumnHeader(metaData, colName);
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// Chooses nb-NO or en-US for this thread's culture and UI culture, defaulting to nb-NO.
        /// </summary>
        private static void SetCulture()
        {
            string registrySubKey = "BratenixRibbonNO";
            var language = string.Empty;

            // The machine-wide Language value names which per-user value to read next.
            var subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Bratenix\", false);
            if (subKey != null)
            {
                language = subKey.GetValue("Language")?.ToString();
            }

            // With no machine-wide language, the default nb-NO is kept.
            if (string.IsNullOrEmpty(language) == false)
            {
                var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Bratenix");
                if (key != null)
                {
                    // The per-user value named by that language must equal one of the two ribbon
                    // identifiers; any other value leaves the default.
                    var regVal = key.GetValue(language)?.ToString();
                    if (string.Compare(regVal, "BratenixRibbonNO") == 0)
                    {
                        registrySubKey = "BratenixRibbonNO";
                    }

                    else if (string.Compare(regVal, "BratenixRibbonUS") == 0)
                    {
                        registrySubKey = "BratenixRibbonUS";
                    }
                }
            }

            // Culture and UI culture are set together, so formatting and resource lookup use the
            // same language.
            if (string.Compare(registrySubKey, "BratenixRibbonNO") == 0)
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("nb-NO");
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("nb-NO");
            }

            else if (string.Compare(registrySubKey, "BratenixRibbonUS") == 0)
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            }

            else
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(string.Empty);
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(string.Empty);
            }
        }

        /// <summary>
        /// Picks a project and then makes sure the ribbon is logged in to the document's PW
        /// datasource. An existing connection is reused when its datasource name matches the one
        /// stored in the document; otherwise the login form is shown.
        /// </summary>
        private void buttonLogin_Click(object sender, RibbonControlEventArgs e)
        {
            ChaosProjectsTabData ad = new ChaosProjectsTabData();
            List<ChaosProjectsTabData> adChildren = new List<ChaosProjectsTabData>();
            // Fills the root tab and child tabs, as in buttonMappings_Click.
            AddInEngine.GetChaosDesktopProjects(out ad, out adChildren);

            AddInEngine.Project = null;

            // Project is cleared first, so a missing or invalid stored path leaves it null instead
            // of keeping an earlier project.
            try
            {
                AddInEngine.Project = new Project(WordObject.GetCustomDocumentPropertyValue("ChaosProjectPath"));
            }
            catch { }

            // Stored in a field because grids_MouseDoubleClick adds tabs to this same dialog.
            formSelectProject = new FormSelectChaosProject2();
            formSelectProject.tabControlProjects.TabPages.Clear();

            var proj = AddTabPage(formSelectProject, ad);
            proj.SetupTabGridView(ad);

            // Only the grids created here drill into subfolders on double-click; tabs added by the
            // drill-down do not get this handler.
            proj.GridView.DoubleClick += new EventHandler(grids_MouseDoubleClick);

            foreach (var tab in adChildren)
            {
                var items = AddTabPage(formSelectProject, tab);
                items.SetupTabGridView(tab);

                items.GridView.DoubleClick += new EventHandler(grids_MouseDoubleClick);
            }

            // Cancel leaves the document properties and connection untouched.
            if (formSelectProject.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // The chosen project is written back as name and path properties, and each write saves
            // the document.
            if (AddInEngine.Project != null)
            {
                if (AddInEngine.Project.Name != null)
                {
                    UpdateCustomDocumentProperties("ChaosProjectName", AddInEngine.Project.Name);
                    UpdateCustomDocumentProperties("ChaosProjectPath", AddInEngine.Project.Path);
                }
            }

            // Read after the project properties are written; this is the datasource recorded at
            // the last successful login.
            string dataSource = WordObject.GetCustomDocumentPropertyValue("ChaosDataSource");

            // The handle query can throw when no session exists; it is treated as no active
            // datasource.
            IntPtr DsHandle = IntPtr.Zero;
            try
            {
                DsHandle = PWConnection.aaApi_GetActiveDatasource();
            }
            catch (Exception)
            {
                
            }
            
            // An active connection is kept only if GetConnectionInfo succeeds and its datasource
            // name equals the stored one.
            if (DsHandle != IntPtr.Zero)
            {
                string CurrentDataSourceViewName = PWConnection.GetActiveDataSourceViewName();
                IntPtr DsHandle2 = new IntPtr();
                string DataSourceName = string.Empty;
                string CurrentUserName = string.Empty;
                string CurrentDataSourceViewName2 = string.Empty;
                DsHandle2 = IntPtr.Zero;
                // If GetConnectionInfo returns false, DsHandle keeps its non-zero value and
                // neither the buttons nor the login form are touched.
                if (PWConnection.GetConnectionInfo(out DsHandle2, out DataSourceName, out CurrentUserName, out CurrentDataSourceViewName2))
                {
                    // A connection to a different datasource is not reused; zeroing the handle
                    // sends the flow to the login form below.
                    if (dataSource != DataSourceName)
                        DsHandle = IntPtr.Zero;
                    else
                    {
                        DsHandle = DsHandle2;
                        buttonLogin.Enabled = false;
                        buttonLogout.Enabled = true;
                        buttonMetadataExchange.Enabled = true;
                        buttonMappings.Enabled = true;
                        myLogin.Label = Resources.LOGGED_IN_AS + CurrentDataSourceViewName;
                    }
                }
            }
            // Reached when nothing was connected or the connection pointed elsewhere.
            if (DsHandle == IntPtr.Zero)
            {
                // The login form receives the project and the stored datasource name.
                LoginForm pwCredentials = new LoginForm(AddInEngine.Project, dataSource);
                if (pwCredentials.ShowDialog() == DialogResult.Cancel)
                    return;
                // Success is judged by whether a datasource is active after the form closes, not
                // by the form's result.
                DsHandle = PWConnection.aaApi_GetActiveDatasource();
                if (DsHandle != IntPtr.Zero)
                {
                    string dataSourceViewName = PWConnection.GetActiveDataSourceViewName();
                    buttonLogin.Enabled = false;
                    buttonLogout.Enabled = true;
                    buttonMetadataExchange.Enabled = true;
                    buttonMappings.Enabled = true;
                    myLogin.Label = Resources.LOGGED_IN_AS + dataSourceViewName;
                    // Records the datasource actually used, so the next login and logoff find it.
                    UpdateCustomDocumentProperties("ChaosDataSource", pwCredentials._PWSession.ActiveDataSource.ToString());
                }
            }
        }

        /// <summary>
        /// Drills into a project folder from the picker. If the focused row is a plain folder
        /// without the project configuration file, its immediate subfolders are listed in a tab
        /// named after it, which is reused if a tab with that name already exists.
        /// </summary>
        private void grids_MouseDoubleClick(object sender, EventArgs e)
        {
            var gridView = sender as GridView;
            // Group rows and empty areas yield null here and are ignored.
            ChaosProject project = gridView.GetRow(gridView.FocusedRowHandle) as ChaosProject;

            if (project == null)
                return;

            // A folder that contains CDiskFolder.CfgFileName counts as a project itself, so there
            // is nothing to drill into.
            string fsfile = Path.Combine(project.Path, CDiskFolder.CfgFileName);
            if (File.Exists(fsfile))
                return;

            if (Directory.Exists(project.Path) == false)
                return;

            // Only the first level of subdirectories is listed, without checking whether each one
            // is a project.
            List<string> sw = Directory.GetDirectories(project.Path).ToList();
            ChaosProjectsTabData adChildren = new ChaosProjectsTabData();
            List<ChaosProject> projectsl = new List<ChaosProject>();
            foreach (string s in sw)
            {
                // The name drops anything after the last dot, so a folder "Site.North" is listed
                // as "Site".
                ChaosProject proj = new ChaosProject()
                {
                    Name = Path.GetFileNameWithoutExtension(s),
                    Path = s
                };

                projectsl.Add(proj);
            }

            adChildren = new ChaosProjectsTabData
            {
                TabName = project.Name,
                Projects = projectsl
            };

            // Tabs are matched by their text, so two folders with the same name share one tab.
            var tp = formSelectProject.tabControlProjects.TabPages.Where(t => t.Text == adChildren.TabName).FirstOrDefault();
            if (tp == null)
            {
                var fgds = AddTabPage(formSelectProject, adChildren);
                fgds.SetupTabGridView(adChildren);

                var favtp = formSelectProject.tabControlProjects.TabPages.Where(t => t.Text == adChildren.TabName).FirstOrDefault();
                if (favtp != null)
                {
                    formSelectProject.tabControlProjects.SelectedTabPage = favtp;
                    favtp.Focus();
                    // The first column is widened to its best fit plus a fixed 60 so the names are
                    // not cut off.
                    fgds.GridView.Columns.First().Width = fgds.GridView.Columns.First().GetBestWidth() + 60;
                }
            }
            else
            {
                formSelectProject.tabControlProjects.SelectedTabPage = tp;
                tp.Focus();

                // In an existing tab, only the grid control with this exact name gets the width
                // adjustment.
                foreach (Control a in tp.Controls)
                {
                    if (a.Name == "GridViewBratenixFiles")
                    {
                        var fgds = a as ProjectsGridControl;
                        if (fgds != null)
                        {
                            fgds.GridView.Columns.First().Width = fgds.GridView.Columns.First().GetBestWidth() + 60;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a tab titled with the data's tab name and fills it with a projects grid that has a
        /// check column and resizes with the page. The caller still has to call SetupTabGridView on
        /// the returned grid to load rows.
        /// </summary>
        private ProjectsGridControl AddTabPage(FormSelectChaosProject2 child, ChaosProjectsTabData dataSource)
        {
            XtraTabPage xTabPage = new XtraTabPage { Text = dataSource.TabName };
            child.tabControlProjects.TabPages.Add(xTabPage);

            ProjectsGridControl projects = new ProjectsGridControl(child, enableCheckColumn: true)
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Width = xTabPage.Width,
                Height = xTabPage.Height,
            };
            xTabPage.Controls.Add(projects);
            // The Tag lets other code get from a tab page to its grid.
            xTabPage.Tag = projects;
            return projects;
        }

        /// <summary>
        /// Compares the document's custom properties with the PW attributes of the same file and
        /// lets the user choose a direction per value, then applies the choices. Lookup
        /// replacements and edit masks are applied before the dialog, and lookups again after it.
        /// </summary>
        private void buttonMetadataExchange_Click(object sender, RibbonControlEventArgs e)
        {
            // The metadata exchange needs an active PW session; without one the user is asked to
            // log in first.
            if (PWMethods.CheckSignInProjectWise() == false)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_FIRST_LOGG_IN, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            // The document is found in PW by the full path of the open file; a missing record or
            // name means it was not opened from PW.
            BratenixDocument pwDoc = PWMethods.LoadDocumentData(Globals.ThisAddIn.Application.ActiveDocument.FullName);

            if (pwDoc == null || pwDoc.Name == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_NOT_FOUND_IN_PW + "\n" + Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OPEN_FROM_PW, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            // Same project resolution as in buttonMappings_Click.
            if (AddInEngine.Project == null)
            {
                AddInEngine.Project = WordObject.GetChaosProject();
            }

            if (AddInEngine.Project != null)
            {
                // A null result means the project has no mapping configuration, handled by the
                // final else.
                MetadataLookup mappings = PWMethods.GetProjectWiseMetadataMappings(AddInEngine.Project.Path);

                if (mappings != null)
                {
                    BindingList<MetadataExchange> sourcesIn = new BindingList<MetadataExchange>();

                    PropertySet ps = null;

                    // Same template-name rule as in buttonMappings_Click: ".dotx" is added when
                    // there is no extension.
                    string tempName = WordObject.GetTemplateName();
                    if (string.IsNullOrEmpty(Path.GetExtension(tempName)))
                    {
                        tempName = tempName + ".dotx";
                    }
                    // Every property set whose templates include this template adds rows, while ps
                    // ends up as the last matching set.
                    foreach (PropertySet metapropSet in mappings.PropertySets)
                    {
                        if (metapropSet.Templates != null && metapropSet.Templates.Where(t => t.TemplateID != null && t.TemplateID.ToLower() == tempName.ToLower()).FirstOrDefault() != null)
                        {

                            // ps is assigned before any row is added, so it is non-null whenever
                            // sourcesIn has rows.
                            ps = metapropSet;
                            foreach (Property customDocProp in ps.Properties)
                            {
                                MetadataExchange source;
                                // Properties without a PW attribute are not offered for exchange.
                                if (customDocProp.DmsProperty != null)
                                {
                                    // Properties whose attribute does not exist on the PW document
                                    // are skipped too.
                                    BratenixProperty bratenixProperty = pwDoc.Attributes.Where(a => a.ProjectWiseName == customDocProp.DmsProperty).FirstOrDefault();

                                    if (bratenixProperty != null)
                                    {
                                        // True when the document has no custom property of this
                                        // name; the row is still listed.
                                        bool isMissing = !WordObject.FindCustomDocumentProperty(customDocProp.Name);

                                        source = new MetadataExchange()
                                        {
                                            DocProperty = customDocProp.Name,
                                            DocLabel = customDocProp.ReadableName,
                                            DocValue = WordObject.GetCustomDocumentPropertyValue(customDocProp.Name),
                                            PWAttribute = customDocProp.DmsProperty,
                                            PWLabel = bratenixProperty != null ? bratenixProperty.Description : string.Empty,
                                            PWValue = bratenixProperty != null ? bratenixProperty.Value : string.Empty,
                                            SyncDirection = SyncDirection.None,
                                            Visible = customDocProp.Visible,
                                            Editable = customDocProp.Editable,
                                            IsMissing = isMissing
                                        };

                                        // Lookups are chosen by property name ignoring case and
                                        // applied to the PW value in pass 0 and the document value
                                        // in pass 1.
                                        List<Lookup> lookups = ps.Lookups.Where(l => l.LookupProperty.ToLower() == customDocProp.Name.ToLower()).ToList();
                                        if (lookups != null && lookups.Count > 0)
                                        {
                                            for (int i = 0; i < 2; i++)
                                            {
                                                string value = string.Empty;
                                                if (i == 0)
                                                {
                                                    value = source.PWValue;
                                                }
                                                else
                                                {
                                                    value = source.DocValue;
                                                }

                                                // The first lookup that applies wins. An exact match
                                                // replaces the whole value, so "A" with replacement
                                                // "Approved" becomes "Approved"; a ValueContains
                                                // lookup replaces the substring, so "Rev A" becomes
                                                // "Rev Approved".
                                                foreach (Lookup lookup in lookups)
                                                {
                                                    if (lookup.LookupValue == value)
                                                    {
                                                        value = lookup.ReplacementValue;
                                                        break;
                                                    }
                                                    else if (lookup.ValueContains && value.Contains(lookup.LookupValue))
                                                    {
                                                        // Replace changes every occurrence of the lookup
                                                        // text, not just the first.
                                                        value = value.Replace(lookup.LookupValue, lookup.ReplacementValue);
                                                        break;
                                                    }
                                                }

                                                if (i == 0)
                                                {
                                                    source.PWValue = value;
                                                }
                                                else
                                                {
                                                    source.DocValue = value;
                                                }
                                            }
                                        }

                                        // Differing, editable rows get the property set's default
                                        // direction; equal or read-only rows stay at None.
                                        if (source.IsEqual == false
                                            && customDocProp.Editable == true)
                                        {
                                            source.SyncDirection = FormMetadataExchange.GetDefaultSyncDirectionXML(metapropSet.DefaultSyncDirection);

                                        }

                                        // An edit mask first tries to read each value as a date
                                        // and rewrite it in the mask's format.
                                        if (!string.IsNullOrEmpty(customDocProp.EditMask))
                                        {
                                            // These start at year 1 and stay there if parsing
                                            // fails or is skipped; the checks below use that to
                                            // tell which values did not parse.
                                            DateTime docTime = new DateTime(1, 1, 1);
                                            DateTime dmsTime = new DateTime(1, 1, 1);

                                            try
                                            {
                                                if (!string.IsNullOrEmpty(source.DocValue))
                                                {
                                                    docTime = Convert.ToDateTime(source.DocValue);
                                                    // A failed parse leaves the value unchanged and the
                                                    // timestamp at its starting value.
                                                    source.DocValue = docTime.ToString(customDocProp.EditMask);
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                if (!string.IsNullOrEmpty(source.PWValue))
                                                {
                                                    dmsTime = Convert.ToDateTime(source.PWValue);
                                                    source.PWValue = dmsTime.ToString(customDocProp.EditMask);
                                                }
                                            }
                                            catch { }

                                            // A non-empty value that did not parse as a date is
                                            // formatted with the mask instead, using '#' as the
                                            // mask's placeholder character.
                                            if (!string.IsNullOrEmpty(source.DocValue)
                                                && docTime.Equals(new DateTime(1, 1, 1)))
                                            {
                                                source.DocValue = Extensions.Mask(source.DocValue, customDocProp.EditMask, '#');
                                            }

                                            if (!string.IsNullOrEmpty(source.PWValue)
                                                && dmsTime.Equals(new DateTime(1, 1, 1)))
                                            {
                                                source.PWValue = Extensions.Mask(source.PWValue, customDocProp.EditMask, '#');
                                            }
                                        }


                                        // After masking, equality is checked again; a differing,
                                        // editable row is set to UpdateDoc when that is the set's
                                        // default.
                                        if (FormMetadataExchange.GetDefaultSyncDirectionXML(metapropSet.DefaultSyncDirection) == SyncDirection.UpdateDoc
                                            && source.IsEqual == false
                                            && customDocProp.Editable == true)
                                        {
                                            source.SyncDirection = SyncDirection.UpdateDoc;
                                        }

                                        sourcesIn.Add(source);
                                    }
                                }
                            }
                        }
                    }


                    // The dialog edits the rows in sourcesIn; cancel applies nothing.
                    FormMetadataExchange f = new FormMetadataExchange(sourcesIn, ps);
                    if (f.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    string err = string.Empty;
                    // Only rows that are both visible and editable are applied, whatever direction
                    // they show.
                    foreach (MetadataExchange source in sourcesIn)
                    {
                        // Lookups run again so values typed in the dialog are mapped the same way
                        // as the loaded ones.
                        if (source.Visible == true && source.Editable == true)
                        {
                            //sync the replace-with values:

                            List<Lookup> lookups = ps.Lookups.Where(l => l.LookupProperty.ToLower() == source.DocProperty.ToLower()).ToList();

                            // This repeats the lookup pass above with the same first-match rules,
                            // now taking lookups from ps, the last matching set.
                            if (lookups != null && lookups.Count > 0)
                            {
                                for (int i = 0; i < 2; i++)
                                {
                                    string value = string.Empty;
                                    if (i == 0)
                                    {
                                        value = source.PWValue;
                                    }
                                    else
                                    {
                                        value = source.DocValue;
                                    }

                                    foreach (Lookup lookup in lookups)
                                    {
                                        if (lookup.LookupValue == value)
                                        {
                                            value = lookup.ReplacementValue;
                                            break;
                                        }
                                        else if (lookup.ValueContains && value.Contains(lookup.LookupValue))
                                        {
                                            value = value.Replace(lookup.LookupValue, lookup.ReplacementValue);
                                            break;
                                        }
                                    }

                                    if (i == 0)
                                    {
                                        source.PWValue = value;
                                    }
                                    else
                                    {
                                        source.DocValue = value;
                                    }
                                }
                            }

                            // UpdateDoc copies the PW value into the document property; the
                            // document is marked changed but not saved.
                            if (source.SyncDirection == SyncDirection.UpdateDoc)
                            {
                                UpdateMetadataExchangeDocProperties(source.DocProperty, source.PWValue);
                            }
                            else if (source.SyncDirection == SyncDirection.OnlyDoc)
                            {
                                // OnlyDoc writes the document value back to the document property
                                // and leaves PW untouched.
                                UpdateMetadataExchangeDocProperties(source.DocProperty, source.DocValue);
                            }
                            else if (source.SyncDirection == SyncDirection.UpdateDMS)
                            {
                                // UpdateDMS writes the document value to both the document
                                // property and the PW attribute.
                                UpdateMetadataExchangeDocProperties(source.DocProperty, source.DocValue);

                                string errorMessage = string.Empty;
                                // Failures are collected so one bad attribute does not stop the
                                // rest; all messages are shown together at the end.
                                if (!Methods.SetAttributeValue(pwDoc.ProjectID, pwDoc.ID, source.PWAttribute, source.DocValue, out errorMessage))
                                {
                                    err = err + Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_COULDNT_SET_ATT + source.PWAttribute + Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_TO + source.DocValue + "\n" + errorMessage + "\r\n\r\n";
                                }
                            }
                        }
                    }

                    // Fields are refreshed so document content that shows these properties
                    // displays the new values.
                    Globals.ThisAddIn.Application.ActiveDocument.Fields.Update();
                    AddInEngine.GetInstance().OfficeAppObj.UpdateDocumentFields();
                    // An empty error string means every PW attribute write succeeded.
                    if (err != string.Empty)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(err, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
                else
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MISSING_CONFIG_FOR_SYNC + "\n" + Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MAPP_BUTTON_SETUP
                                                                                , Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Refills the metaDataTypes dropdown with the metadata types of the project that contains
        /// the current file, sorted by description. It runs only while the dropdown is enabled, and
        /// only when the file maps to a job.
        /// </summary>
        private void LoadComboboxFileInProject()
        {
            string localFile = string.Empty;
            // A document open in Protected View is not the ActiveDocument, so its path is read
            // from the protected view window.
            if (Globals.ThisAddIn.Application.ActiveProtectedViewWindow != null)
            {
                localFile = AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveProtectedViewWindow.Document.FullName);
            }
            else
            {
                localFile = AddInEngine.GetFileLocalFullName(Globals.ThisAddIn.Application.ActiveDocument.FullName);
            }

            try
            {
                // A disabled dropdown is left untouched.
                if (metaDataTypes.Enabled)
                {
                    IJob selectedJob = null;

                    IFolderItem folderItem = null;

                    folderItem = AddInEngine.GetInstance().DocMan.FolderItemFromPath(localFile);
                    if (folderItem != null)
                    {
                        if (folderItem.ProjectRoot != null)
                        {
                            // The job is looked up by file name minus the Word document extension,
                            // falling back to the job file extension.
                            selectedJob = folderItem.ProjectRoot.Jobs.Find(folderItem.Name.Replace(AddInEngine.WORDDOCEXT, string.Empty));

                            if (selectedJob == null)
                            {
                                selectedJob = folderItem.ProjectRoot.Jobs.Find(folderItem.Name.Replace(CJob.FileExt, string.Empty));
                            }

                            if (selectedJob != null)
                            {
                                // Items are cleared only after a job is found, so a file outside
                                // any job keeps the previous list.
                                metaDataTypes.Items.Clear();

                                // The configuration is reloaded so types added since the project
                                // was opened appear.
                                folderItem.ProjectRoot.Config.Refresh();

                                RibbonDropDownItem drpItem;

                                List<IMetaType> typ = new List<IMetaType>();
                                for (int i = 0; i < folderItem.ProjectRoot.Config.MetaTypes.Count; i++)
                                {
                                    typ.Add(folderItem.ProjectRoot.Config.MetaTypes[i]);
                                }

                                // Sorted by Description, which is also the label shown to the
                                // user.
                                foreach (IMetaType elem in typ.OrderBy(e => e.Description))
                                {
                                    drpItem = Factory.CreateRibbonDropDownItem();
                                    // buttonInsertColumnHeader_Click reads the IMetaType back from
                                    // this Tag.
                                    drpItem.Tag = elem;

                                    drpItem.Label = elem.Description;
                                    metaDataTypes.Items.Add(drpItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ERROR_MESSAGE + "\n\n" + exc.Message);
            }
        }

        /// <summary>
        /// The empty-parent option only applies together with sub-jobs, so turning sub-jobs off
        /// clears and disables it.
        /// </summary>
        private void checkBoxIncludeSubJobs_Click(object sender, RibbonControlEventArgs e)
        {
            if (checkBoxIncludeSubJobs.Checked)
            {
                checkBoxIncludeEmptyParent.Enabled = true;
            }
            else
            {
                checkBoxIncludeEmptyParent.Checked = false;
                checkBoxIncludeEmptyParent.Enabled = false;
            }
        }

        /// <summary>
        /// Reads the hyperlink setting from the add-in's registry values, treating a missing value
        /// as true.
        /// </summary>
        public static bool CreateHyperLinksEnabled
        {
            get
            {
                return AddInEngine.GetRegistryWordAddinValue(AddInEngine.CREATE_HYPERLINKS_EXPLICITLY_DISABLED, true);
            }
        }

        /// <summary>
        /// Sets the hyperlink checkbox from the same registry value and default as
        /// CreateHyperLinksEnabled.
        /// </summary>
        private void InitButtonStates()
        {
            createHyperlinks.Checked = AddInEngine.GetRegistryWordAddinValue(AddInEngine.CREATE_HYPERLINKS_EXPLICITLY_DISABLED, true);
        }

        /// <summary>
        /// Writes the checkbox state to the registry only when it differs from the stored value.
        /// </summary>
        private void buttonOpenHyperLink_Click(object sender, RibbonControlEventArgs e)
        {
            bool b = AddInEngine.GetRegistryWordAddinValue(AddInEngine.CREATE_HYPERLINKS_EXPLICITLY_DISABLED, true);

            if (createHyperlinks.Checked != b)
            {
                AddInEngine.SetRegistryWordAddinValue(AddInEngine.CREATE_HYPERLINKS_EXPLICITLY_DISABLED, createHyperlinks.Checked);
            }
        }

        /// <summary>
        /// Disposes designer components when disposing is true, then lets the base class release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the worker thread started by buttonFileInProject_Click: it refills the dropdown
        /// and then updates the engine state.
        /// </summary>
        private void RefreshFileInProjectButtonState()
        {
            LoadComboboxFileInProject();
            AddInEngine.Update();
        }
    }
}
