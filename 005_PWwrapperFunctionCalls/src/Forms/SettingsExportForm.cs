/*
 * Sets up a form for editing a project's ProjectWise settings, working on a copy rather than on
 * `_PROJECT.ProjectWiseSettings` itself. The constructor makes sure the project has settings,
 * adding one datasource built from the session if needed, and then takes the copy. `OnLoad`
 * restores the form's saved position and size, and `OnClosed` stores them again.
 * `SettingsExportForm_Load` prepares the grid editors and calls `SetPWControlText`, which compares
 * the copy with the global storage, shows that status and may reload the global settings. It then
 * calls `SetupConfigurationToControls` to bind the datasource list and select the session's active
 * datasource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using Bratenix.ChaosProjectKernal;
using PWwrapper.FunctionCalls.Classes;
using Bratenix.LanguageResources.Properties;
using Bratenix.PWwrapper;
using Bratenix.Common.Classes;
using GenericHelperFunctions = Bratenix.Common.Classes.GenericHelperFunctions;

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsExportForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Datasources handed in by the caller. `SetupConfigurationToControls` replaces this list
        /// with a fresh load from ProjectWise when it is null or empty.
        /// </summary>
        private List<DataSourceInfo> _dataSourceInfos = new List<DataSourceInfo>();
        /// <summary>
        /// Rows bound to `lookUpEditDatasource`. `SetupDatasourceConfiguration` rebuilds them from
        /// `_dataSourceInfos` and the settings copy each time the configuration is pushed to the
        /// controls.
        /// </summary>
        private BindingList<DatasourceWithSettings> _datasourcesWithSettings = new BindingList<DatasourceWithSettings>();

        private List<BratenixAttribute> _PWattributesAndDescriptions = new List<BratenixAttribute>();
        private AttributesOnEnvironmentsList _PWattributesOnEnvironments = new AttributesOnEnvironmentsList();
       
        private bool _cancelClosing;
        private GridHitInfo _downHitInfo;
        private bool _sameGrid;


        private ProjectWiseSettingsXML _projectWiseSettingsXML;
        /// <summary>
        /// Copy taken in the constructor. The status check and the control setup read this copy,
        /// and the status check may replace it because it is passed by ref.
        /// </summary>
        private ProjectWiseSettingsXML _projectWiseSettingsXMLClone;
        /// <summary>
        /// Datasource row whose name matches the session's active datasource. It stays null when
        /// there is no active datasource or no row matches.
        /// </summary>
        private DatasourceWithSettings _selectedDatasourceWithSettings;
        private IntPtr _dataSourceHandle = IntPtr.Zero;



        private int _iRowColorized = -1;
        private int _selectedProjectID = -1;
        private int _selectedDocumentID = -1;

        private PWSession _PWSession;
        private Project _PROJECT;
        private bool _FormResizeEvent;

        private XMLEnvironment _focusedEnvironment;
        private DevExpress.XtraGrid.Views.Grid.GridView _focusDetailView;

        private BindingList<FolderInfo> _folderAndFilesToProcess;
        private List<PWDocCodeCheckCDNamingConvention> _checkDocCodeList;

        private List<BratenixDocCode> _PW_docCodes;
        private PWDocCodeCheckCDNamingConvention _checkPWDocCodeCDNamingConvention;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddEvironment;
        private DevExpress.XtraGrid.GridControl gridProjectWiseSettingsXML;
        private DevExpress.XtraGrid.Views.Grid.GridView viewProjectWiseSettingsXML;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDatasourceInfo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAddEvironment;
        private DevExpress.XtraEditors.ButtonEdit buttonEditSettingsFile;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSettingsFile;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditDatasource;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDatasource;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonUpdateAttributes;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemUpdateAttributes;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditChaosMetadata;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditChaosDocType;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditFolderPath;
        private DevExpress.XtraEditors.SimpleButton simpleButtonFolders;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFolders;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDeleteFolder;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupFolders;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDeleteFolder;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupMappings;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDeleteEnvironment;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDeleteEnvironment;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupAttributes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupEnvironment;
        private DevExpress.XtraEditors.SimpleButton simpleButtonApply;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemApply;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonShowPWValueList;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemTestMetadata;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupTestMetdata;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repoSystemInfoAuditTrail;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repoSystemInfoDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxInputType;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.TextEdit textInterfaceName;
        private DevExpress.XtraLayout.LayoutControlItem layoutInterfaceName;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemMsg;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupDocCodeMsg;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAutoMapping;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAutoMapping;
        private DevExpress.XtraEditors.SimpleButton buttonPreview;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlPrintPreview;
        private DevExpress.XtraEditors.SimpleButton buttonImport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraEditors.SimpleButton buttonSaveToProjectWise;
        private DevExpress.XtraEditors.SimpleButton buttonLoadFromProjectWise;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlLoadFromProjectWise;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlSaveToProjectWise;
        private DevExpress.XtraEditors.CheckEdit checkAutoLoadToClient;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlAutoLoadToClient;
        private DevExpress.XtraLayout.SimpleLabelItem labelDateLastSaved;
        private DevExpress.XtraLayout.SimpleLabelItem labelUserLastSaved;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupSettingsFile;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupProjectWise;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.SimpleLabelItem labelUpToDate;
        private DevExpress.XtraLayout.SimpleLabelItem textDateLastSaved;
        private DevExpress.XtraLayout.SimpleLabelItem textUserLastSaved;
        private DevExpress.XtraEditors.ButtonEdit buttonEditRichProject;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemRichProject;
        private DevExpress.XtraLayout.LayoutControlGroup layoutlGroupInterface;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemMsgError;


        /// <summary>
        /// Captures the caller's objects and guarantees the project has settings before copying
        /// them. The wait cursor set here stays until the Shown handler resets it.
        /// </summary>
        public SettingsExportForm(PWSession pwSession, Project project, List<DataSourceInfo> dataSourceInfos, BindingList<FolderInfo> folderAndFilesToProcess, List<PWDocCodeCheckCDNamingConvention> checkDocCodeList)
        {
            InitializeComponent();
            InitializeLanguageResources();
            Cursor.Current = Cursors.WaitCursor;

            _cancelClosing = false;
            _dataSourceInfos = dataSourceInfos;
            _PROJECT = project;
            _PWSession = pwSession;
            _folderAndFilesToProcess = folderAndFilesToProcess;
            _checkDocCodeList = checkDocCodeList;


            // A project without settings gets a new object with exactly one datasource, named
            // after the session's active datasource and handle. Its environment and document type
            // lists start empty, so later code that walks them finds empty lists rather than null.
            if (_PROJECT.ProjectWiseSettings == null)
            {
                _PROJECT.ProjectWiseSettings = new ProjectWiseSettingsXML();
                _PROJECT.ProjectWiseSettings.Datasources = new BindingList<XMLDatasource>();

                XMLDatasource datasource = new XMLDatasource
                {
                    Name = _PWSession.DatasourceName,
                    DatasourceName = _PWSession.ActiveDataSource.ToString(),
                    DataSourceHandle = _PWSession.DataSourceHandle.ToString(),
                    Environments = new BindingList<XMLEnvironment>(),
                    DocumentTypes = new BindingList<XMLDocumentType>()
                };

                _PROJECT.ProjectWiseSettings.Datasources.Add(datasource);
            }

            // The copy is taken only after the default settings exist, so it always has a source
            // to copy from.
            _projectWiseSettingsXMLClone = _PROJECT.ProjectWiseSettings.Clone();


            // The description editor starts with an empty list. Its button and value-change events
            // are hooked here, once per form.
            repoSystemInfoDescription.DataSource = new BindingList<ChaosMetadata>();
            repoSystemInfoDescription.ButtonClick += _repoSystemInfoDescription_ButtonClick;
            repoSystemInfoDescription.EditValueChanged += RepoSystemInfoDescription_EditValueChanged;

            // A new combo box item is created that offers exactly two input types, free text and
            // metadata.
            repositoryItemComboBoxInputType = new RepositoryItemComboBox();
            repositoryItemComboBoxInputType.Items.Add(SystemInputType.FREE_TEXT);
            repositoryItemComboBoxInputType.Items.Add(SystemInputType.METADATA);

            gridProjectWiseSettingsXML.Paint += this.GridControl_Paint;
            // The settings file group starts collapsed. `SetPWControlText` expands it when the
            // local settings are not up to date.
            layoutGroupSettingsFile.Expanded = false;
        }

        /// <summary>
        /// Restores the last saved bounds. Each setting that is an empty string falls back to the
        /// form's current value.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                string sLeft = (PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsLeft != "" ? PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsLeft : Left.ToString());
                string sTop = (PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsTop != "" ? PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsTop : Top.ToString());
                string sWidth = (PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsWidth != "" ? PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsWidth : Width.ToString());
                string sHeight = (PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsHeight != "" ? PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsHeight : Height.ToString());

                // If `int.Parse` throws, the empty catch swallows it. Location or size then keeps
                // whatever value was in place when the failure happened.
                Location = new System.Drawing.Point(int.Parse(sLeft), int.Parse(sTop));
                Size = new System.Drawing.Size(int.Parse(sWidth), int.Parse(sHeight));

                // Saved bounds can lie off every screen, for example after a monitor is removed.
                // In that case the form is centred on its current screen.
                if (!isOnScreen(this))
                    CenterFormToScreen();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the bounds only while the window is in the Normal state, so maximised or minimised
        /// geometry is never stored. Errors while saving are ignored.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (WindowState == FormWindowState.Normal)
            {
                try
                {
                    PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsLeft = Left.ToString();
                    PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsTop = Top.ToString();
                    PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsWidth = Width.ToString();
                    PWwrapper.FunctionCalls.Properties.Settings.Default.FormSettingsHeight = Height.ToString();
                    PWwrapper.FunctionCalls.Properties.Settings.Default.Save();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns true only when the whole form rectangle fits inside the working area of a single
        /// screen. A form that straddles two monitors counts as off screen even though it is
        /// visible. For example, with two 1920-wide screens side by side, a form at Left 1800 with
        /// Width 400 spans both and returns false.
        /// </summary>
        public bool isOnScreen(Form form)
        {
            // Check if any screen contains the form
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle formRectangle = new Rectangle(form.Left, form.Top, form.Width, form.Height);
                if (screen.WorkingArea.Contains(formRectangle))
                {
                    return true;
                }
            }
            // If no screen contains the form, it's not on screen
            return false;
        }

        /// <summary>
        /// `Math.Max` keeps the top-left corner inside the working area when the form is larger
        /// than the screen. With X=0 and Width 1920, a 1000-wide form gets X = (1920-1000)/2 = 460.
        /// A 2200-wide form would get -140, which is clamped to 0.
        /// </summary>
        protected void CenterFormToScreen()
        {
            //Centers the form to current screen
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;

            System.Drawing.Point point = new System.Drawing.Point();

            point.X = System.Math.Max(workingArea.X, workingArea.X + (workingArea.Width - this.Width) / 2);
            point.Y = System.Math.Max(workingArea.Y, workingArea.Y + (workingArea.Height - this.Height) / 2);

            Location = point;
        }

        /// <summary>
        /// Sets up the lookup editors for metadata and document type before `SetPWControlText`
        /// fills the controls. The value-list button starts disabled.
        /// </summary>
        private void SettingsExportForm_Load(object sender, EventArgs e)
        {
            SetupRepositoryForFilePropertyValue(this.repositoryItemLookUpEditChaosMetadata);
            SetupRepositoryForChaosDocumentType(this.repositoryItemLookUpEditChaosDocType);
            this.simpleButtonShowPWValueList.Enabled = false;
            this.SetPWControlText();
        }

        /// <summary>
        /// Runs after the form is first displayed. It enables adding environments, disables the
        /// folder buttons and shows the name of the active ProjectWise interface. It ends the wait
        /// cursor set in the constructor.
        /// </summary>
        private void SettingsExportForm_Shown(object sender, EventArgs e)
        {
            layoutControlItemAddEvironment.Enabled = true;
            this.EnableFolderButtons(false);
            simpleButtonAddEvironment.Focus();

            string  textInterfaceNane = PWInterface.GetInterfaceNameById(PWInterface.aaApi_GetActiveInterface());
            textInterfaceName.Text = textInterfaceNane;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows how the local settings compare with the global ProjectWise storage and binds the
        /// controls. There are three cases: no global storage, local settings up to date, or local
        /// settings outdated, with an automatic reload when auto-load is on.
        /// </summary>
        private void SetPWControlText()
        {

            // A missing storage block is created so that `AutoloadToClient` can be read below
            // without a null check.
            if (this._projectWiseSettingsXMLClone.StorageGlobalSettings == null)
                this._projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();

            // The handler is detached while `Checked` is set from the settings. This way the
            // programmatic change does not run `checkAutoLoadToClient_CheckedChanged`, and the
            // handler is attached again afterwards.
            this.checkAutoLoadToClient.CheckedChanged -= checkAutoLoadToClient_CheckedChanged;
            this.checkAutoLoadToClient.Checked = this._projectWiseSettingsXMLClone.StorageGlobalSettings.AutoloadToClient;
            this.checkAutoLoadToClient.CheckedChanged += checkAutoLoadToClient_CheckedChanged;


            // The copy is passed by ref, so this check may hand back a different settings object.
            // Everything below reads the field after the call.
            GenericHelperFunctions.GlobalSettingCheckResult oFileCheckResult = GenericHelperFunctions.GlobalSettingsProjectWiseStorage.IsLocalSettingsUpToDate(ref this._projectWiseSettingsXMLClone);


            // With no global storage there is nothing to compare against. The controls are filled
            // from the copy, both last-saved fields show "-", and a warning says the global
            // configuration is not set.
            if (!oFileCheckResult.IsGlobalStorageSet)
            {
                this.SetupConfigurationToControls();

                this.textDateLastSaved.Text = "-";
                this.textUserLastSaved.Text = "-";
                this.labelUpToDate.ImageOptions.Image = DXErrorProvider.GetErrorIconInternal(ErrorType.Warning);
                this.labelUpToDate.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_GLOBAL_CONFIG_NOT_SET;
                return;
            }

            DateTime dt;
            // The raw saved string is shown as is when it cannot be parsed as a date. Otherwise it
            // is reformatted as short date plus short time in the current culture.
            string dateTime = oFileCheckResult.DateLastSaved;

            try
            {
                dt = DateTime.Parse(oFileCheckResult.DateLastSaved);
                dateTime = dt.ToShortDateString() + " " + dt.ToShortTimeString();
            }
            catch
            {
            }


            this.textDateLastSaved.Text = dateTime;
            this.textUserLastSaved.Text = oFileCheckResult.UserLastSaved;

            // Up to date: a success icon is shown, and the settings file path is written to the
            // current user's registry. The value name is the project name plus ".XmlFile", so a
            // project named "Alpha" writes "Alpha.XmlFile".
            if (oFileCheckResult.IsLocalSettingUpToDate)
            {
                this.labelUpToDate.ImageOptions.Image = PWwrapper.FunctionCalls.Properties.Resources.Success;
                this.labelUpToDate.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LOCAL_CONFIG_UPTODATE;

                //inject this project settings to right registry path
                string sEnv = GenericHelperFunctions.SystemClientEnvironment.GetIfEnvironmentPath(this._projectWiseSettingsXMLClone.Path);
                WindowsRegistry.SetCurrentUserRegistryValue(@"Bratenix\ProjectWise\Settings\", this._PROJECT.Name + ".XmlFile", sEnv);

                Cursor.Current = Cursors.WaitCursor;
                this.SetupConfigurationToControls();
                Cursor.Current = Cursors.Default;
                return;
            }

            // Outdated: a warning is shown and the settings file group is expanded, so the
            // last-saved details are visible.
            this.labelUpToDate.ImageOptions.Image = DXErrorProvider.GetErrorIconInternal(ErrorType.Warning);
            this.labelUpToDate.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_LOCAL_CONFIG_NOT_UPTODATE;
            this.layoutGroupSettingsFile.Expanded = true;


            // With auto-load on, the global settings are loaded before the controls are bound, so
            // the controls show the loaded settings. Without it, the outdated local copy is bound
            // unchanged.
            if (this._projectWiseSettingsXMLClone.StorageGlobalSettings.AutoloadToClient)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.LoadGlobalProjectWiseSettings();
                this.SetupConfigurationToControls();
                Cursor.Current = Cursors.Default;
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            this.SetupConfigurationToControls();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Pushes the settings copy into the controls: the file path, the naming-convention
        /// message, the datasource list and the selection, and whether the rich project can be
        /// edited.
        /// </summary>
        private void SetupConfigurationToControls()
        {
            this.buttonEditSettingsFile.Text = this._projectWiseSettingsXMLClone.Path;
            string strAdCDCheckerActive = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_DOC_CODE_INFO;
            // The message ends with the project's `IsNamingConvention` value in square brackets.
            this.simpleLabelItemMsg.Text = string.Format("{0} [ {1} ]", strAdCDCheckerActive, this._PROJECT.IsNamingConvention);



            // The invalid-datasource flag returned by the load is not used further.
            if (_dataSourceInfos == null || _dataSourceInfos.Count == 0)
            {
                bool HasInvalidDatasource;
                this._dataSourceInfos = ProjectWiseConnection.LoadProjectWiseDataSources(out HasInvalidDatasource);
            }

            _datasourcesWithSettings = SetupDatasourceConfiguration(_dataSourceInfos, _projectWiseSettingsXMLClone);
            lookUpEditDatasource.Properties.DataSource = _datasourcesWithSettings;

            // The session's active datasource is only looked up while ProjectWise reports one as
            // active. Without it, the lookup keeps no selection and the environment buttons stay
            // as they were.
            IntPtr ptrActiveDataSource = Bratenix.PWwrapper.PWConnection.aaApi_GetActiveDatasource();

            if (ptrActiveDataSource != IntPtr.Zero && _PWSession != null)
            {
                // The match is made on the datasource name as a string. `FirstOrDefault` yields
                // null when no row matches, and the lookup is then cleared, although the
                // environment buttons are still enabled.
                this._selectedDatasourceWithSettings = _datasourcesWithSettings
                  .Where(x => x.DatasourceName == _PWSession.ActiveDataSource.ToString()).FirstOrDefault();
                lookUpEditDatasource.EditValue = this._selectedDatasourceWithSettings;

                this.EnableEnvironmentButtons(true);
            }

            // The rich project name can be edited only while it is empty or no datasource is
            // selected. Once a name such as "P1" is stored, the field becomes read-only.
            if (_selectedDatasourceWithSettings != null && _selectedDatasourceWithSettings.XMLDatasource != null)
            {
                buttonEditRichProject.Text = _selectedDatasourceWithSettings.XMLDatasource.RichProjectName;

                if (_selectedDatasourceWithSettings.XMLDatasource.RichProjectName == "")
                    buttonEditRichProject.ReadOnly = false;
                else
                    buttonEditRichProject.ReadOnly = true;
            }
            else
                buttonEditRichProject.ReadOnly = false;


        }




    }
}
