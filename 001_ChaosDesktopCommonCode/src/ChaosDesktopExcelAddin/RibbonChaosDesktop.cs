/*
 * Ribbon handlers for an Excel add-in. At construction it fixes the thread culture from registry
 * values. Its buttons pass work to AddInEngine, let the user pick a project and store that
 * project's name and path as workbook custom properties, and open or close a ProjectWise session.
 * The sync and settings handlers match the workbook's template name against a property-set
 * mapping, compare mapped workbook names or custom properties with ProjectWise document
 * attributes, and write values in the direction chosen per row. AddInEngine.Project and the
 * FORMSelectProject dialog are shared across handlers: the login click builds the dialog, and
 * GridView_DoubleClick adds tabs to that same instance while it is open.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using ChaosDesktopCommonCode;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;
using System.IO;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.ComponentModel;
using ChaosDesktopCommonCode.Forms;
using ChaosDesktopCommonCode.Classes;
using System.Linq;
using Bratenix.PWwrapper;
using Bratenix.ProjectWiseIntegration;
using DevExpress.XtraGrid.Columns;
using ListAllChaosDesktopProjects.Controls;
using DevExpress.XtraEditors;
using Bratenix.LanguageResources;
using ChaosDesktopCommonCode.ProjectWise;
using Bratenix.ChaosProjectKernal;
using ChaosDesktopExcelAddin.Properties;
using ChaosDesktopWordAddin;
using LanguageResources = Bratenix.LanguageResources.Properties.Resources;

namespace ChaosDesktopExcelAddin
{
    public partial class RibbonChaosDesktop : RibbonBase
    {
        /// <summary>
        /// SetLanguage runs before InitializeComponent, so the thread culture is already Swedish or
        /// US English while the ribbon controls are built and any localized text is read.
        /// </summary>
        public RibbonChaosDesktop() : base(Globals.Factory.GetRibbonFactory())
        {
            SetLanguage();
            InitializeComponent();
        }

        private void RibbonChaosDesktop_Load(object sender, RibbonUIEventArgs e)
        {

        }

        /// <summary>
        /// Starts from "SVE" and changes it only when the per-user locale value is exactly "ENU".
        /// The program's exe path, read from the machine-wide key, is used as the value name under
        /// the current user's locale key. A missing key, a missing value or any other text such as
        /// "DEU" leaves "SVE", so the thread ends up with sv-SE or en-US.
        /// </summary>
        private static void SetLanguage()
        {
            var selectedLanguage = "SVE";

            var chaosDesktopPath = "";
            // OpenSubKey returns null when the key is absent, and the ?. handles a key that lacks
            // an "Exepath" value. In both cases the path stays empty or null.
            var chaosDesktopRegistryKey = Registry.LocalMachine.OpenSubKey(@"Software\Bratenix\Chaos Desktop");
            if (chaosDesktopRegistryKey != null)
                chaosDesktopPath = chaosDesktopRegistryKey.GetValue("Exepath")?.ToString();

            // Without an exe path there is no value name to look up under the locale key, so the
            // default language is kept.
            if (!string.IsNullOrEmpty(chaosDesktopPath))
            {
                var localeRegistryKey = Registry.CurrentUser.OpenSubKey(@"Software\Embarcadero\Locales");
                if (localeRegistryKey != null)
                {
                    // The value name here is the full exe path string taken from the machine key,
                    // not a fixed name.
                    var val = localeRegistryKey.GetValue(chaosDesktopPath)?.ToString();
                    // string.Compare treats null as less than any string, so a missing value
                    // matches neither code and the default stays. The comparison is
                    // case-sensitive, so "sve" also leaves the default.
                    if (string.Compare(val, "SVE") == 0)
                        selectedLanguage = "SVE";
                    else if (string.Compare(val, "ENU") == 0)
                        selectedLanguage = "ENU";
                }
            }

            // Both CurrentCulture and CurrentUICulture are set. Later Convert.ToDateTime calls in
            // the metadata sync parse with this culture.
            if (string.Compare(selectedLanguage, "SVE") == 0)
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("sv-SE");
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("sv-SE");
            }
            else if (string.Compare(selectedLanguage, "ENU") == 0)
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("");
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("");
            }
        }

        /// <summary>
        /// Any exception from starting the program is shown in a message box instead of reaching
        /// the Excel host.
        /// </summary>
        private void btnStartChaosDesktop_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                AddInEngine.StartProgram();
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Exception in btnStartChaosDesktop_Click. Message: " + ex.Message);
            }
        }

        private void btnUpdate_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // When no sheet is active, for example with no workbook open, the click does
                // nothing and shows no message.
                if (Globals.ThisAddIn.Application.ActiveSheet != null)
                {
                    AddInEngine.Update();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Exception in btnUpdate_Click. Message: " + ex.Message);
            }
        }

        private void btnInsert_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // The && short-circuits, so ActiveCell is read only after a sheet is known to be
                // active. Insert runs only when at least one cell is selected.
                if (Globals.ThisAddIn.Application.ActiveSheet != null && Globals.ThisAddIn.Application.ActiveCell.Count >= 1)
                {
                    AddInEngine.Insert();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Exception in btnInsert_Click. Message: " + ex.Message);
            }
        }

        private void editMetadataButton_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // Uses the same guard as Insert: an active sheet and a selection of at least one
                // cell. Otherwise the click is silently ignored.
                if (  Globals.ThisAddIn.Application.ActiveSheet != null  && Globals.ThisAddIn.Application.ActiveCell.Count >= 1)
                    AddInEngine.EditMetadata();


            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Exception in editMetadataButton_Click. Message: " + ex.Message);
            }
        }


        /// <summary>
        /// Adds one tab to the given dialog, titled with the tab data's TabName, and fills it with
        /// a new ProjectsGridControl. The grid takes the page's current size and is anchored on all
        /// four sides, so it keeps filling the page when the dialog is resized. The page's Tag
        /// points back to the grid. The caller must still call SetupTabGridView on the returned
        /// grid and attach any event handlers.
        /// </summary>
        private ProjectsGridControl AddNewProjectTab(FormSelectChaosProject2 formSelectProject, ChaosProjectsTabData chaosProjects)
        {
            var tabPage = new DevExpress.XtraTab.XtraTabPage
            {
                Text = chaosProjects.TabName
            };
            formSelectProject.tabControlProjects.TabPages.Add(tabPage);
            var gridControl = new ProjectsGridControl(formSelectProject, true)
            {
                Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
                          System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
            };
            gridControl.Width = tabPage.Width;
            gridControl.Height = tabPage.Height;
            tabPage.Controls.Add(gridControl);
            tabPage.Tag = gridControl;
            return gridControl;
        }

        private void ProjectWiseLoginButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Hitta Excel filen
            var activeExcelWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;

            // Hämta Projektvyer
            var chaosDesktopProjectsTabData = new ChaosProjectsTabData();
            // Both locals are replaced by the out arguments, so their initial values are never
            // used.
            var projectsTabData = new List<ChaosProjectsTabData>();
            AddInEngine.GetChaosDesktopProjects(out chaosDesktopProjectsTabData, out projectsTabData);

            // Cleared first, so if the restore below fails, no project from an earlier workbook is
            // left in AddInEngine.
            AddInEngine.Project = null;
            try
            {
                // Rebuilds the project from the path stored in the workbook by an earlier login.
                // If the property is missing or the Project constructor throws, the bare catch
                // leaves Project null.
                var projectPath = ExcelObject.GetCustomDocumentPropertyValue("CD_Project_Path");
                var addInProject = new Project(projectPath);
                AddInEngine.Project = addInProject;
            }
            catch
            {
                // Do nothing
            }


            // Visa formulär för att välja projekt
            FORMSelectProject = new FormSelectChaosProject2();
            // The designer's tabs are removed, so the dialog shows only the tabs built below: the
            // project list first, then one tab per entry of projectsTabData.
            FORMSelectProject.tabControlProjects.TabPages.Clear();
            var gridControl = AddNewProjectTab(FORMSelectProject, chaosDesktopProjectsTabData);
            gridControl.SetupTabGridView(chaosDesktopProjectsTabData);
            // GridView_DoubleClick is attached to every grid in this dialog, which lets folder
            // rows open extra tabs inside FORMSelectProject.
            gridControl.GridView.DoubleClick += GridView_DoubleClick;

            foreach (var projectsTab in projectsTabData)
            {
                var grid = AddNewProjectTab(FORMSelectProject, projectsTab);
                grid.SetupTabGridView(projectsTab);
                grid.GridView.DoubleClick += GridView_DoubleClick;
            }

            // Cancel returns before the workbook is changed or any login is tried.
            if (FORMSelectProject.ShowDialog() == DialogResult.Cancel)
                return;

            // Project is either the one restored above or whatever the dialog left in AddInEngine.
            // A project without a name leaves the workbook properties unchanged.
            if (AddInEngine.Project != null && AddInEngine.Project.Name != null)
            {
                // The flag from UnprotectSheet is passed back to ProtectSheet after the two
                // property writes, pairing the calls around the change.
                var isSheetUnprotected = ExcelObject.UnprotectSheet(activeExcelWorkbook);
                CreateCustomDocumentProperty(activeExcelWorkbook, "CD_Project_Name", AddInEngine.Project.Name);
                CreateCustomDocumentProperty(activeExcelWorkbook, "CD_Project_Path", AddInEngine.Project.Path);
                ExcelObject.ProtectSheet(activeExcelWorkbook, isSheetUnprotected);
            }

            // This datasource name was written to the workbook by an earlier successful login
            // further down. It decides whether an existing session can be reused.
            var projectWiseDatasource = ExcelObject.GetCustomDocumentPropertyValue("CD_ProjectWise_DB");
            var pwCurrentConnection = IntPtr.Zero;
            // If the native call throws, the handle stays IntPtr.Zero and the flow below shows the
            // login form.
            try
            {
                pwCurrentConnection = PWConnection.aaApi_GetActiveDatasource();
            }
            catch (Exception)
            {
                // Do nothing
            }

            if (pwCurrentConnection != IntPtr.Zero)
            {
                var connectionDataViewName = PWConnection.GetActiveDataSourceViewName();
                var cDatasource = string.Empty;
                var datasource = string.Empty;
                var cServer = string.Empty;
                var pwConnection = IntPtr.Zero;

                // If GetConnectionInfo returns false, pwCurrentConnection keeps the nonzero active
                // handle. The login form is then skipped and the ribbon buttons are left as they
                // are.
                if (PWConnection.GetConnectionInfo(out pwConnection, out cDatasource, out datasource, out cServer))
                {
                    // A session is reused only when its datasource equals the one stored in the
                    // workbook, compared ordinally and case-sensitively. For example, stored "A"
                    // and active "B" zero the handle, so the login form opens.
                    if (projectWiseDatasource != cDatasource)
                        pwCurrentConnection = IntPtr.Zero;
                    else
                    {
                        pwCurrentConnection = pwConnection;
                        ProjectWiseLoginButton.Enabled = false;
                        ProjectWiseLogoutButton.Enabled = true;
                        ProjectWiseMetadataSyncButton.Enabled = true;
                        buttonSettings.Enabled = true;
                        // The group label shows the datasource view name, giving a visible sign
                        // that a session is active.
                        projectWiseGroup.Label = $"{Resources.projectWiseDatasource}: {connectionDataViewName}";
                    }
                }
            }

            // Om vi är inloggade logga inte in igen
            if (pwCurrentConnection == IntPtr.Zero)
            {
                // Logga in i ProjectWise
                var formPWLogin = new LoginForm(AddInEngine.Project, projectWiseDatasource);
                // Cancel leaves the ribbon buttons and the workbook properties untouched.
                if (formPWLogin.ShowDialog() == DialogResult.Cancel)
                    return;

                // Get new connection
                pwCurrentConnection = PWConnection.aaApi_GetActiveDatasource();
                if (pwCurrentConnection != IntPtr.Zero)
                {
                    var connectionNewDataViewName = PWConnection.GetActiveDataSourceViewName();
                    ProjectWiseLoginButton.Enabled = false;
                    ProjectWiseLogoutButton.Enabled = true;
                    ProjectWiseMetadataSyncButton.Enabled = true;
                    buttonSettings.Enabled = true;
                    projectWiseGroup.Label = $"{Resources.projectWiseDatasource}: {connectionNewDataViewName}";

                    var isSheetUnprotected1 = ExcelObject.UnprotectSheet(activeExcelWorkbook);
                    // Storing the session's datasource in the workbook lets the next login reuse
                    // the session, and lets logout pass this name to aaApi_Logout.
                    CreateCustomDocumentProperty(activeExcelWorkbook, "CD_ProjectWise_DB", formPWLogin._PWSession.ActiveDataSource.ToString());
                    ExcelObject.ProtectSheet(activeExcelWorkbook, isSheetUnprotected1);
                }
            }
        }

        /// <summary>
        /// Drills down through folders in the project picker. A row whose folder holds
        /// ChaosDesktop.xml is treated as a project and nothing happens. For any other existing
        /// folder, each immediate subfolder becomes a project row in a tab named after the row. If
        /// a tab with that title already exists it is selected instead of adding a duplicate. In
        /// both cases the first column is widened to its best width plus 60.
        /// </summary>
        private void GridView_DoubleClick(object sender, EventArgs e)
        {
            var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            var project = gridView.GetRow(gridView.FocusedRowHandle) as ChaosProject;
            if (project == null)
                return;

            // The presence of this file marks the folder as a project, so there is nothing to
            // expand.
            var projectFullPath = Path.Combine(project.Path,"ChaosDesktop.xml");
            if (File.Exists(projectFullPath))
                return;

            if (Directory.Exists(project.Path))
            {
                var chaosDesktopProjectsTabData = new ChaosProjectsTabData();
                // GetDirectories returns full paths of the immediate children only; deeper levels
                // need another double-click on the new tab. Those new grids get no DoubleClick
                // handler here.
                var subDirectories = Directory.GetDirectories(project.Path).ToList();
                var projects = new List<ChaosProject>();
                foreach (var subFolder in subDirectories)
                {
                    var projectFile = subFolder;
                    var chaosProject = new ChaosProject()
                    {
                        Name = Path.GetFileNameWithoutExtension(projectFile),
                        Path = projectFile
                    };
                    projects.Add(chaosProject);
                }

                chaosDesktopProjectsTabData =
                    new ChaosProjectsTabData() {TabName = project.Name, Projects = projects };


                // Tabs are matched only by title, so two folders with the same name in different
                // places share one tab.
                var existingTabPage =
                    FORMSelectProject.tabControlProjects.TabPages.Where(
                        x => x.Text == chaosDesktopProjectsTabData.TabName).FirstOrDefault();

                if (existingTabPage == null)
                {
                    var gridProjects = AddNewProjectTab(FORMSelectProject, chaosDesktopProjectsTabData);
                    gridProjects.SetupTabGridView(chaosDesktopProjectsTabData);
                    // The page just added is found again by title so it can be selected and
                    // focused.
                    existingTabPage = FORMSelectProject.tabControlProjects.TabPages.Where(x => x.Text == chaosDesktopProjectsTabData.TabName).FirstOrDefault();
                    if (existingTabPage != null)
                    {
                        FORMSelectProject.tabControlProjects.SelectedTabPage = existingTabPage;
                        existingTabPage.Focus();
                        // The +60 leaves extra room beyond the widest cell text in the first
                        // column.
                        gridProjects.GridView.Columns.First().Width = gridProjects.GridView.Columns.First().GetBestWidth()+60;
                    }
                }
                else
                {
                    FORMSelectProject.tabControlProjects.SelectedTabPage = existingTabPage;
                    existingTabPage.Focus();

                    // Only a child whose Name is exactly "ProjectsGridControl" and that casts to
                    // ProjectsGridControl has its first column resized.
                    foreach (System.Windows.Forms.Control control in existingTabPage.Controls)
                    {
                        if (control.Name == "ProjectsGridControl")
                        {
                            var gridControl = control as ProjectsGridControl;
                            if (gridControl != null)
                            {
                                gridControl.GridView.Columns.First().Width = gridControl.GridView.Columns.First().GetBestWidth() + 60;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a string custom property on the workbook. An existing property whose name matches
        /// case-insensitively is overwritten and the method returns, so "cd_project_name" is
        /// updated in place rather than a second "CD_Project_Name" being added. Otherwise a new,
        /// unlinked string property is added. Errors are shown in a message box and not rethrown.
        /// </summary>
        private static void CreateCustomDocumentProperty(Workbook doc, string name, string value)
        {
            try
            {
                var customProps = doc.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;

                foreach (Microsoft.Office.Core.DocumentProperty prop in customProps)
                {
                    if (prop.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        prop.Value = value;
                        return;
                    }

                }
                // false means the property is not linked to workbook content, so Type.Missing is
                // passed for the link source.
                customProps.Add(name, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, value, Type.Missing);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.chaosDesktopAddinError + " Exception in FormSetTableStyles.CreateCustomDocumentProperty. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Logs out in two steps: first by the datasource name stored in the workbook, then by the
        /// active handle if the connection is not reported as lost. After that it asks for
        /// connection info again. Only a zero handle resets the ribbon to its logged-out state. A
        /// remaining handle leads to a warning built from ProjectWise's message and detail texts.
        /// </summary>
        private void ProjectWiseLogoutButton_Click(object sender, RibbonControlEventArgs e)
        {
            var fileCloseString =
                ExcelObject.GetCustomDocumentPropertyValue("CD_ProjectWise_DB");
            try
            {
                // The stored name is copied into a StringBuilder with initial capacity 256 for the
                // native call. A null property value gives an empty builder, and any exception
                // from the call is swallowed.
                var str = new System.Text.StringBuilder(fileCloseString, 256);
                PWSession.aaApi_Logout(str);
            }
            catch (Exception)
            {
                // Do nothing
            }


            // false means the connection is still up, so the handle-based logout is tried next.
            if (!PWConnection.aaApi_IsConnectionLost())
            {

                PWSession.aaApi_LogoutByHandle(PWConnection.aaApi_GetActiveDatasource());
                GC.Collect();
                var pwCurrentConnection = IntPtr.Zero;
                var cDatasource = string.Empty;
                var datasource = string.Empty;
                var cServer = string.Empty;
                pwCurrentConnection = IntPtr.Zero;
                // GetConnectionInfo reports the handle that remains after logout; IntPtr.Zero
                // means no session is left.
                PWConnection.GetConnectionInfo(out pwCurrentConnection, out cDatasource, out datasource, out cServer);
                if (pwCurrentConnection == IntPtr.Zero)
                {
                    ProjectWiseLoginButton.Enabled = true;
                    ProjectWiseLogoutButton.Enabled = false;
                    ProjectWiseMetadataSyncButton.Enabled = false;
                    buttonSettings.Enabled = false;
                    projectWiseGroup.Label = "ProjectWise";
                }
                else
                {
                    if (!PWConnection.aaApi_IsConnectionLost())
                    {
                        var pwSessionName = PWConnection.GetActiveDataSourceViewName();
                        // ShowPWError returns key/value pairs; the first "Message" and the first
                        // "Detail" entries are taken. An empty message is replaced by the session
                        // view name so the warning still names something.
                        var pwMessages = PWMessage.ShowPWError();
                        var message = pwMessages.Where(x => x.Key == "Message").First();
                        var pwDetailMessage = message.Value;
                        var dict = pwMessages.Where(x => x.Key == "Detail").First();
                        var evenMoreDetails = dict.Value;
                        if (string.IsNullOrEmpty(pwDetailMessage))
                            pwDetailMessage = pwSessionName;

                        XtraMessageBox.Show(
                            "Error:\nMessage: " + pwDetailMessage + "\nDetail: " +
                            evenMoreDetails,
                            "Information",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                // The login button is enabled whatever the outcome above. The logout, sync and
                // settings buttons change only on the zero-handle path.
                ProjectWiseLoginButton.Enabled = true;
            }
            else
            {
                // When the first check already reported a lost connection, the ribbon is reset to
                // its logged-out state.
                if (PWConnection.aaApi_IsConnectionLost())
                {
                    ProjectWiseLoginButton.Enabled = true;
                    ProjectWiseLogoutButton.Enabled = false;
                    ProjectWiseMetadataSyncButton.Enabled = false;
                    buttonSettings.Enabled = false;
                    projectWiseGroup.Label = "ProjectWise";
                }
            }


        }

        /// <summary>
        /// Compares workbook metadata with the attributes of the matching ProjectWise document and
        /// applies the direction chosen per row. It needs an active sign-in, a document found by
        /// the workbook's full path, a project, and a mapping file from that project. Rows come
        /// from every property set whose template list contains the workbook's template name.
        /// Lookups and edit masks are applied before the user sees the rows in
        /// FormMetadataExchange. After the dialog the rows are written to named cells or to
        /// ProjectWise according to each row's SyncDirection, and attribute errors are collected
        /// into one message.
        /// </summary>
        private void ProjectWiseMetadataSyncButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Hitta Excel filen
            var activeExcelWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;

            if (!PWMethods.CheckSignInProjectWise())
            {
                XtraMessageBox.Show(LanguageResources.BRATENIX_RES_FIRST_LOGG_IN, LanguageResources.BRATENIX_RES_MESSAGE,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Open document from source
            BratenixDocument aDoc = PWMethods.LoadDocumentData(Globals.ThisAddIn.Application.ActiveWorkbook.FullName);

            if (aDoc == null || aDoc.Name == null)
            {
                XtraMessageBox.Show(LanguageResources.BRATENIX_RES_NOT_FOUND_IN_PW+ "\n"+ LanguageResources.BRATENIX_RES_OPEN_FROM_PW, LanguageResources.BRATENIX_RES_MESSAGE,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // When no project was chosen in this session, the project is read back from the
            // workbook itself.
            if (AddInEngine.Project == null)
            {
                AddInEngine.Project = ExcelObject.GetChaosProject();
            }

            if (AddInEngine.Project != null)
            {
                // A null mapping jumps to the missing-configuration error at the end of this
                // method.
                MetadataLookup metadataLookup = PWMethods.GetProjectWiseMetadataMappings(AddInEngine.Project.Path);
                if (metadataLookup != null)
                {
                    var sAttachedTemplate = ExcelObject.GetTemplateName();
                    // The user is warned, but the run goes on with an empty name, which becomes
                    // ".xltx" and matches only a template ID of ".xltx".
                    if (string.IsNullOrEmpty(sAttachedTemplate))
                    {
                        sAttachedTemplate = "";
                        XtraMessageBox.Show(LanguageResources.BRATENIX_RES_MISSING_TEMPLATE, LanguageResources.BRATENIX_RES_MESSAGE,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // An extension is added only when none is present: "Report" becomes
                    // "Report.xltx", while "Report.xlsx" stays as it is.
                    if (string.IsNullOrEmpty(Path.GetExtension(sAttachedTemplate)))
                        sAttachedTemplate = sAttachedTemplate + ".xltx";

                    var metadataExchangeList = new BindingList<MetadataExchange>();
                    PropertySet propertySetUsed = null;
                    // The loop does not stop at the first match. Every matching set adds rows, and
                    // propertySetUsed ends as the last match. With no match the list is empty and
                    // propertySetUsed is null when the dialog opens.
                    foreach (PropertySet propertySet in metadataLookup.PropertySets)
                    {
                        // Template IDs are compared case-insensitively through ToLower. A set
                        // whose Templates list is null is skipped.
                        var template = propertySet.Templates?.Where(x => x.TemplateID != null && x.TemplateID.ToLower() == sAttachedTemplate.ToLower()).FirstOrDefault();
                        if (template != null)
                        {
                            propertySetUsed = propertySet;
                            foreach (var prop in propertySet.Properties)
                            {
                                MetadataExchange metadataExchange;

                                // A property with no DmsProperty, or one whose attribute the
                                // document does not have (matched case-insensitively), gets no row
                                // at all.
                                if (prop.DmsProperty != null)
                                {
                                    var projectWiseProperty =
                                        aDoc.Attributes.Where(x => x.Name.ToLower() == prop.DmsProperty.ToLower())
                                            .FirstOrDefault();
                                    if (projectWiseProperty != null)
                                    {
                                        var mismatchingPwAttributes = false;
                                        // A row is flagged IsMissing when the custom property has
                                        // no link source ("") and FindNameField returned false for
                                        // the property name. Otherwise an empty or null link
                                        // source falls back to the property name as the workbook
                                        // name to read.
                                        var nameIsMissing = ExcelObject.FindNameField(activeExcelWorkbook, prop.Name);
                                        var docPropertySource = ExcelObject.GetCustomDocumentPropertyLinkSource(activeExcelWorkbook, prop.Name);
                                        if (docPropertySource == "" && !nameIsMissing)
                                        {
                                            mismatchingPwAttributes = true;
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(docPropertySource))
                                                docPropertySource = prop.Name;
                                        }

                                        // DocValue is read from the cell behind the resolved name,
                                        // which is either the custom property's link source or a
                                        // name equal to prop.Name.
                                        string docValue = ExcelObject.GetValueFromNameCell(activeExcelWorkbook, docPropertySource);
                                        metadataExchange = new MetadataExchange()
                                        {
                                            DocProperty = prop.Name,
                                            DocLabel = prop.ReadableName,
                                            DocValue = docValue,
                                            PWAttribute = prop.DmsProperty,
                                            PWLabel = projectWiseProperty != null ? projectWiseProperty.Description : "",
                                            PWValue = projectWiseProperty != null ? projectWiseProperty.Value : "",
                                            SyncDirection = SyncDirection.None,
                                            Visible = prop.Visible,
                                            Editable = prop.Editable,
                                            IsMissing = mismatchingPwAttributes,
                                        };

                                        var applicableLookups =
                                            propertySetUsed.Lookups.Where(x => x.LookupProperty.ToLower() == metadataExchange.DocProperty.ToLower())
                                                .ToList();
                                        if (applicableLookups != null && applicableLookups.Count > 0)
                                        {
                                            // Two passes: v = 0 rewrites PWValue and v = 1
                                            // rewrites DocValue. In each pass the first lookup
                                            // that applies wins. An exact match replaces the whole
                                            // value. Failing that, a ValueContains lookup whose
                                            // text occurs replaces every occurrence. For example,
                                            // with LookupValue "AB", ReplacementValue "X" and
                                            // ValueContains set, "AB-AB" is not an exact match but
                                            // becomes "X-X".
                                            for (int v = 0; v < 2; ++v)
                                            {
                                                var valueToModify = "";
                                                if (v == 0)
                                                    valueToModify = metadataExchange.PWValue;
                                                else
                                                    valueToModify = metadataExchange.DocValue;

                                                foreach (var lookup in applicableLookups)
                                                {
                                                    if (lookup.LookupValue == valueToModify)
                                                    {
                                                        valueToModify = lookup.ReplacementValue;
                                                        break;
                                                    }
                                                    
                                                    if (lookup.ValueContains)
                                                    {
                                                        if (valueToModify.Contains(lookup.LookupValue))
                                                        {
                                                            valueToModify = valueToModify.Replace(lookup.LookupValue, lookup.ReplacementValue);
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (v == 0)
                                                    metadataExchange.PWValue = valueToModify;
                                                else
                                                    metadataExchange.DocValue = valueToModify;
                                            }
                                        }

                                        // Only differing, editable rows get a direction up front,
                                        // taken from the property set's DefaultSyncDirection.
                                        // Equal or read-only rows stay at None.
                                        if (!metadataExchange.IsEqual && prop.Editable)
                                        {
                                            metadataExchange.SyncDirection = FormMetadataExchange.GetDefaultSyncDirectionXML(propertySetUsed.DefaultSyncDirection);
                                        }

                                        // A value that Convert.ToDateTime accepts under the thread
                                        // culture is reformatted with EditMask as a DateTime
                                        // format. A value it rejects leaves the sentinel
                                        // DateTime(1,1,1), so the value is passed instead to the
                                        // Mask extension with '#' as the placeholder character.
                                        // Empty values are left as they are.
                                        if (prop.EditMask != null && !string.IsNullOrEmpty(prop.EditMask))
                                        {
                                            var  maskBack = new DateTime(1,1,1);

                                            var maskForward = new DateTime(1,1,1);
                                            try
                                            {
                                                if (!string.IsNullOrEmpty(metadataExchange.DocValue))
                                                {
                                                maskBack = Convert.ToDateTime(metadataExchange.DocValue);
                                                metadataExchange.DocValue = maskBack.ToString(prop.EditMask);
                                            }
                                            }
                                            catch 
                                            {

                                            }

                                            try
                                            {
                                                if (!string.IsNullOrEmpty(metadataExchange.PWValue))
                                                {
                                            maskForward = Convert.ToDateTime(metadataExchange.PWValue);
                                            metadataExchange.PWValue = maskForward.ToString(prop.EditMask);
                                        }
                                            }
                                            catch 
                                            {

                                            }

                                            if (!string.IsNullOrEmpty(metadataExchange.DocValue) && maskBack.Equals(new DateTime(1,1,1)))
                                            {
                                                metadataExchange.DocValue  = metadataExchange.DocValue.Mask(prop.EditMask, '#');
                                            }
                                            if (!string.IsNullOrEmpty(metadataExchange.PWValue) && maskForward.Equals(new DateTime(1,1,1)))
                                            { 
                                                 metadataExchange.PWValue  = metadataExchange.PWValue.Mask(prop.EditMask, '#');
                                            }
                                        }
                                        if (FormMetadataExchange.GetDefaultSyncDirectionXML(propertySetUsed.DefaultSyncDirection) == SyncDirection.UpdateDoc && !metadataExchange.IsEqual &&
                                            prop.Editable)
                                        {
                                            metadataExchange.SyncDirection = SyncDirection.UpdateDoc;
                                        }
                                        metadataExchangeList.Add(metadataExchange);
                                    }
                                }
                            }
                        }
                    }

                    // The dialog gets the same list objects, so whatever SyncDirection and values
                    // the rows hold when it closes drive the write-back below.
                    var formMetadataExchange = new FormMetadataExchange(metadataExchangeList,propertySetUsed);
                    if (formMetadataExchange.ShowDialog() == DialogResult.Cancel)
                        return;

                    // Sheet protection is lifted for all the writes and restored once after the
                    // loop.
                    var isSheetUnprotected = ExcelObject.UnprotectSheet(activeExcelWorkbook);

                    var syncErrors = "";

                    foreach (var metadata in metadataExchangeList)
                    {
                        // Rows that are hidden or not editable are never written back, whatever
                        // direction they hold.
                        if (metadata.Visible && metadata.Editable)
                        {
                            // Lookups run again on the values as they stand after the dialog, with
                            // the same first-match rule as before the dialog.
                            var applicableLookups = propertySetUsed.Lookups.Where(x => x.LookupProperty.ToLower() == metadata.DocProperty.ToLower()).ToList();
                            if (applicableLookups != null && applicableLookups.Count > 0)
                            {
                                for (int v = 0; v < 2; ++v)
                                {
                                    var valueToModify = "";
                                    if (v == 0)
                                        valueToModify = metadata.PWValue;
                                    else
                                        valueToModify = metadata.DocValue;
                                    foreach (var lookup in applicableLookups)
                                    {
                                        if (lookup.LookupValue == valueToModify)
                                        {
                                            valueToModify = lookup.ReplacementValue;
                                            break;
                                        }

                                        if (lookup.ValueContains)
                                        {
                                            if (valueToModify.Contains(lookup.LookupValue))
                                            {
                                                valueToModify = valueToModify.Replace(lookup.LookupValue, lookup.ReplacementValue);
                                                break;
                                            }
                                        }
                                    }
                                    if (v == 0)
                                        metadata.PWValue = valueToModify;
                                    else
                                        metadata.DocValue = valueToModify;
                                }
                            }

                            // UpdateDoc copies the ProjectWise value into the workbook. The target
                            // is the custom property's link source or, failing that, a defined
                            // name equal to DocProperty. If neither exists, "" is passed as the
                            // name.
                            if (metadata.SyncDirection == SyncDirection.UpdateDoc)
                            {
                                var workbookVariableForCustomDocumentProperty = ExcelObject.GetCustomDocumentPropertyLinkSource(activeExcelWorkbook, metadata.DocProperty);
                                if (workbookVariableForCustomDocumentProperty == "")
                                {
                                    if (ExcelObject.FindNameField(activeExcelWorkbook, metadata.DocProperty))
                                        workbookVariableForCustomDocumentProperty = metadata.DocProperty;
                                }

                                ExcelObject.SetValueToNameCell(activeExcelWorkbook, workbookVariableForCustomDocumentProperty, metadata.PWValue);

                            }
                            else if (metadata.SyncDirection == SyncDirection.OnlyDoc)
                            {


                                // OnlyDoc writes the row's own DocValue (after lookups and
                                // masking) back to the workbook, using the same target resolution
                                // as UpdateDoc.
                                var workbookVariableForCustomDocumentProperty = ExcelObject.GetCustomDocumentPropertyLinkSource(activeExcelWorkbook, metadata.DocProperty);
                                if (workbookVariableForCustomDocumentProperty == "")
                                {
                                    if (ExcelObject.FindNameField(activeExcelWorkbook, metadata.DocProperty))
                                        workbookVariableForCustomDocumentProperty = metadata.DocProperty;
                                }

                                ExcelObject.SetValueToNameCell(activeExcelWorkbook, workbookVariableForCustomDocumentProperty, metadata.DocValue);

                            }
                            else if (metadata.SyncDirection == SyncDirection.UpdateDMS)
                            {
                                var errorMessage = "";
                                // UpdateDMS sets the attribute on the document identified by its
                                // project and document IDs. A failure is appended to syncErrors
                                // and the loop moves on to the next row.
                                if (!global::PWwrapper.FunctionCalls.Methods.SetAttributeValue(aDoc.ProjectID, aDoc.ID, metadata.PWAttribute, metadata.DocValue, out errorMessage))
                                    syncErrors += "Attribute: "
                                                  + metadata.PWAttribute + " Value: " + metadata.DocValue + "\n" + errorMessage + "\n\n";
                            }
                        }
                    }


                    // Protection is restored before any error is shown, so the sheet does not stay
                    // unprotected while the message box is open.
                    ExcelObject.ProtectSheet(activeExcelWorkbook, isSheetUnprotected);


                    if (syncErrors != "")
                    {
                        // All failed attribute updates are reported together in one dialog.
                        XtraMessageBox.Show(syncErrors, LanguageResources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    XtraMessageBox.Show(LanguageResources.BRATENIX_RES_MISSING_CONFIG_FOR_SYNC + "\n" + LanguageResources.BRATENIX_RES_MAPP_BUTTON_SETUP, LanguageResources.BRATENIX_RES_MESSAGE,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }


        }

        /// <summary>
        /// Opens the mapping editor for the workbook. With a known project, the mapping is loaded
        /// from ProjectWiseMetadataMapping.xml in the project folder, or an empty mapping is used
        /// if the file is absent. Without a project, the user picks one in a new selection dialog
        /// and the mapping is taken from that dialog. The property set and template matching the
        /// workbook's template name are passed to FormMetadataExchangeSettings; with no match both
        /// are null.
        /// </summary>
        private void buttonSettings_Click(object sender, RibbonControlEventArgs e)
        {
            MetadataLookup metadataLookup = new MetadataLookup();
            if (AddInEngine.Project == null)
            {
                AddInEngine.Project = ExcelObject.GetChaosProject();
            }

            if (AddInEngine.Project != null)
            {
                var filePath = System.IO.Path.Combine(AddInEngine.Project.Path, "ProjectWiseMetadataMapping.xml");
                if (File.Exists(filePath))
                {
                    try
                    {
                        // If loading throws, the message is shown and the freshly created
                        // MetadataLookup is kept. Its PropertySets is then whatever that
                        // constructor sets.
                        metadataLookup = MetadataLookup.LoadFromFile(filePath);
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                    metadataLookup.PropertySets = new BindingList<PropertySet>();


            }
            else
            {
                var chaosDesktopProjectsTabData = new ChaosProjectsTabData();
                var projectsTabData = new List<ChaosProjectsTabData>();
                AddInEngine.GetChaosDesktopProjects(out chaosDesktopProjectsTabData, out projectsTabData);

                // Restores the project from the workbook property as the login handler does. A
                // failure leaves Project null.
                try
                {
                    var projectPath = ExcelObject.GetCustomDocumentPropertyValue("CD_Project_Path");
                    var addInProject = new Project(projectPath);
                    AddInEngine.Project = addInProject;
                }
                catch
                {
                    // Do nothing
                }


                // Visa formulär för att välja projekt
                var formSelectChaosProject = new FormSelectChaosProject2();
                // This dialog is a separate instance from FORMSelectProject, and its grids get no
                // DoubleClick handler, so folder drill-down is not offered here.
                formSelectChaosProject.tabControlProjects.TabPages.Clear();
                var gridControl = AddNewProjectTab(formSelectChaosProject, chaosDesktopProjectsTabData);
                gridControl.SetupTabGridView(chaosDesktopProjectsTabData);
                foreach (var projectsTab in projectsTabData)
                {
                    var grid = AddNewProjectTab(formSelectChaosProject, projectsTab);
                    grid.SetupTabGridView(projectsTab);
                }
                if (formSelectChaosProject.ShowDialog() == DialogResult.Cancel)
                    return;

                // The mapping comes from the dialog; a null result stops with the
                // missing-configuration message below.
                metadataLookup = formSelectChaosProject._metadataExchangeSettings;
            }

            if (metadataLookup == null)
            {
                XtraMessageBox.Show(LanguageResources.BRATENIX_RES_MISSING_CONFIGURATION);
                return;
            }
            Template templateUsed = null;
            PropertySet propertySetUsed = null;
            var sAttachedTemplate = ExcelObject.GetTemplateName();
            // A null template name is treated as empty and then becomes ".xltx" below.
            if (sAttachedTemplate == null)
                sAttachedTemplate = "";

            if (string.IsNullOrEmpty(Path.GetExtension(sAttachedTemplate)))
                sAttachedTemplate = sAttachedTemplate + ".xltx";

            if (metadataLookup.PropertySets != null)
            {
                foreach (var currPropertySet in metadataLookup.PropertySets)
                {
                    if (sAttachedTemplate != null)
                    {
                        // A null template list is replaced on the mapping object itself, so the
                        // settings form receives sets with non-null Templates.
                        if (currPropertySet.Templates == null)
                            currPropertySet.Templates = new BindingList<Template>();
                        var template = currPropertySet.Templates.Where(x => x.TemplateID != null && x.TemplateID.ToLower() == sAttachedTemplate.ToLower()).FirstOrDefault();
                        // There is no break, so the last matching set wins. If two sets both list
                        // "Report.xltx", the second one and its template are passed on.
                        if (template != null)
                        {
                            templateUsed = template;
                            propertySetUsed = currPropertySet;
                        }
                    }
                }
            }


            var formMetadataExchangeSettings = new FormMetadataExchangeSettings(AddInEngine.Project, metadataLookup, propertySetUsed, templateUsed);
            // The dialog result is not checked; any saving is left to
            // FormMetadataExchangeSettings.
            formMetadataExchangeSettings.ShowDialog();



        }

        /// <summary>
        /// Disposes the designer-created components container before the base ribbon cleanup. When
        /// disposing is false, only the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
