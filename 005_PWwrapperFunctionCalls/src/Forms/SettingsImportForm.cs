/*
 * A dialog for editing a project's ProjectWise settings, working on a copy rather than on the
 * project's own object. The constructor makes sure the project has settings, creating one
 * datasource entry from the session if needed, and then takes the copy. When the form is shown, it
 * builds the list of datasources with their settings and binds it to the datasource lookup. It
 * then compares the copy with global ProjectWise storage, which may reload the settings, and
 * refills the controls from the result. The window's position and size are saved to user settings
 * on close and restored on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes.GenericHelperFunctions;
using Bratenix.LanguageResources.Properties;
using Bratenix.NamingConvention.Api;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using PWwrapper.FunctionCalls.Helpers;
using PWwrapper.FunctionCalls.Properties;
using Action = System.Action;
using Exception = System.Exception;
using Resources = Bratenix.LanguageResources.Properties.Resources;

namespace PWwrapper.FunctionCalls.Forms
{
	public partial class SettingsImportForm : DevExpress.XtraEditors.XtraForm
	{
		#region Private member

		public bool _SettingsSaved;
		private ButtonHelper _buttonHelper = new ButtonHelper();
		private bool _showSelectDocSetButton = true;
		private List<DataSourceInfo> _dataSourceInfos = new List<DataSourceInfo>();
		/// <summary>
		/// The working copy is taken in the constructor and read by SetupConfigurationToControls.
		/// It is passed by ref to IsLocalSettingsUpToDate, so after SetPWControlText runs it may be
		/// a different object.
		/// </summary>
		private ProjectWiseSettingsXML _projectWiseSettingsXML;
		private ProjectWiseSettingsXML _projectWiseSettingsXMLClone;
		/// <summary>
		/// Replaced, not changed in place, on every rebuild in Shown and
		/// SetupConfigurationToControls, so the lookup's DataSource is assigned again each time.
		/// </summary>
		private BindingList<DatasourceWithSettings> _datasourcesWithSettingsClone = new BindingList<DatasourceWithSettings>();
		/// <summary>
		/// The entry whose DatasourceName matches the session's active datasource, or null when
		/// none matches.
		/// </summary>
		private DatasourceWithSettings _selectedDatasourceWithSettings;
		private List<BratenixAttribute> _PWattributesAndDescriptions = new List<BratenixAttribute>();
		private bool _styleChangedStandalone = false;
		private IntPtr _dataSourceHandle = IntPtr.Zero;
		private bool _popupdone = false;
		private PWSession _PWSession;
		private Project _PROJECT;
		private bool _FormResizeEvent;
		private int _iRowColorized = -1;
		private XMLDocumentType _focusedDocumentType;
		private List<BratenixEnvironment> _environments = new List<BratenixEnvironment>();
		private bool _cancelClosing;
		private BindingList<FolderInfo> _folderAndFilesToProcess;
		private List<PWDocCodeCheckCDNamingConvention> _checkDocCodeList;
		private List<BratenixDocCode> _PW_docCodes;
		private PWDocCodeCheckCDNamingConvention _checkPWDocCodeCDNamingConvention;
		/// <summary>
		/// Set in the constructor and cleared as the very last step of Shown, so it is true only
		/// while the form is still being filled.
		/// </summary>
		private bool _initializeDialog;

		#endregion

		#region Controls

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAddDocumentType;
		private DevExpress.XtraGrid.GridControl gridProjectWiseSettingsXML;
		private DevExpress.XtraGrid.Views.Grid.GridView viewProjectWiseSettingsXML;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCDInfo;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemClose;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAddDocumentType;
		private DevExpress.XtraEditors.ButtonEdit buttonEditSettingsFile;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSettingsFile;
		private DevExpress.XtraEditors.LookUpEdit lookUpEditDatasource;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDatasource;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditPWAttributeData;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditPWEnvironment;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupMappings;
		private DevExpress.XtraEditors.SimpleButton simpleButtonDeleteDocumentType;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDeleteDocumentType;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupEnvironment;
		private DevExpress.XtraEditors.SimpleButton simpleButtonApply;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemApply;
		private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraEditors.SimpleButton simpleButtonUpdateMetaTypes;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupMetaTyps;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemUpdateMetaTypes;
		private DevExpress.XtraEditors.SimpleButton simpleButtonImport;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemImport;
		private DevExpress.XtraEditors.SimpleButton buttonPreview;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraEditors.SimpleButton simpleButtonLookups;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupLookups;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLookups;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
		private DevExpress.XtraEditors.CheckEdit checkEditLoadLatestPath;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupLoadLatestPath;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraEditors.SimpleButton buttonLoadFromProjectWise;
		private DevExpress.XtraEditors.SimpleButton buttonSaveToProjectWise;
		private DevExpress.XtraEditors.CheckEdit checkAutoLoadToClient;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupProjectWise;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlLoadFromProjectWise;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlSaveToProjectWise;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlAutoLoadToClient;
		private DevExpress.XtraLayout.SimpleLabelItem labelUpToDate;
		private DevExpress.XtraLayout.SimpleLabelItem textDateLastSaved;
		private DevExpress.XtraLayout.SimpleLabelItem textUserLastSaved;
		private DevExpress.XtraLayout.SimpleLabelItem labelDateLastSaved;
		private DevExpress.XtraLayout.SimpleLabelItem labelUserLastSaved;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupSettingsFile;
		private DevExpress.XtraEditors.ButtonEdit buttonEditRichProject;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemRichProject;
		private DevExpress.XtraEditors.TextEdit textInterfaceName;
		private DevExpress.XtraLayout.LayoutControlItem layoutInterfaceName;
		private DevExpress.XtraLayout.LayoutControlGroup layoutlGroupInterface;

		#endregion

		#region Contructor

		/// <summary>
		/// InitializeComponent has to run first, because later lines here use controls that it
		/// creates, such as layoutGroupSettingsFile and the grid.
		/// </summary>
		public SettingsImportForm(PWSession pwSession, Project project, List<DataSourceInfo> dataSourceInfos, BindingList<FolderInfo> folderAndFilesToProcess, List<PWDocCodeCheckCDNamingConvention> checkDocCodeList)
		{
			InitializeComponent();
			InitializeLanguageResources();
			_initializeDialog = true;
			_cancelClosing = false;
			this._dataSourceInfos = dataSourceInfos;
			_PROJECT = project;
			_PWSession = pwSession;
			_folderAndFilesToProcess = folderAndFilesToProcess;
			_checkDocCodeList = checkDocCodeList;

			// With no settings on the project, a default with exactly one datasource is built from
			// the session, so pwSession must be non-null in that case.
			if (_PROJECT.ProjectWiseSettings == null)
			{
				_PROJECT.ProjectWiseSettings = new ProjectWiseSettingsXML();
				_PROJECT.ProjectWiseSettings.Datasources = new BindingList<XMLDatasource>();
				XMLDatasource newDatasource = new XMLDatasource
				{
					Name = _PWSession.DatasourceName,
					DatasourceName = _PWSession.ActiveDataSource.ToString(),
					DataSourceHandle = _PWSession.DataSourceHandle.ToString(),
					Environments = new BindingList<XMLEnvironment>(),
					DocumentTypes = new BindingList<XMLDocumentType>()
				};
				_PROJECT.ProjectWiseSettings.Datasources.Add(newDatasource);
			}
			// The copy is taken after the default is created, so the working copy always has
			// settings, even for a new project.
			this._projectWiseSettingsXMLClone = _PROJECT.ProjectWiseSettings.Clone();

			// The name-to-id pairs become the BratenixEnvironment list offered by the environment
			// lookup.
			foreach (KeyValuePair<string, int> envEntry in PWEnvironment.GetEnvironmentsByName())
			{
				// The arguments are in swapped order: the id (Value) goes first and the name (Key)
				// second.
				var env = new BratenixEnvironment(envEntry.Value, envEntry.Key);
				_environments.Add(env);
			}
			layoutGroupSettingsFile.Expanded=false;

			// The paint handler and style-change handler are attached once here, for the form's
			// whole lifetime.
			gridProjectWiseSettingsXML.Paint += GridControl_Paint;
			repositoryItemLookUpEditPWAttributeData.LookAndFeel.StyleChanged += LookAndFeel_StyleChanged;
		}

		#endregion

		/// <summary>
		/// An empty stored value falls back to the form's current bound. Parse errors are swallowed
		/// part way through: if width is "abc", Location is already applied but Size is not, and
		/// the on-screen check is skipped. If left is bad, nothing is applied.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				var left = Properties.Settings.Default.FormSettingsLeft != "" ? Properties.Settings.Default.FormSettingsLeft : Left.ToString();
				var top = Properties.Settings.Default.FormSettingsTop != "" ? Properties.Settings.Default.FormSettingsTop : Top.ToString();
				var width = Properties.Settings.Default.FormSettingsWidth != "" ? Properties.Settings.Default.FormSettingsWidth : Width.ToString();
				var height = Properties.Settings.Default.FormSettingsHeight != "" ? Properties.Settings.Default.FormSettingsHeight : Height.ToString();
				Location = new Point(int.Parse(left), int.Parse(top));
				Size = new Size(int.Parse(width), int.Parse(height));
				// The form is recentred when its rectangle does not lie wholly inside one screen's
				// working area.
				if (!isOnScreen(this))
				{
					CenterFormToScreen();

				}
			}
			catch { }
		}

		/// <summary>
		/// Bounds are stored only in the Normal window state, so a maximized or minimized close
		/// keeps the last normal bounds from an earlier session.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			if (WindowState == FormWindowState.Normal)
			{
				try
				{
					Properties.Settings.Default.FormSettingsLeft = Left.ToString();
					Properties.Settings.Default.FormSettingsTop = Top.ToString();
					Properties.Settings.Default.FormSettingsWidth = Width.ToString();
					Properties.Settings.Default.FormSettingsHeight = Height.ToString();
					Properties.Settings.Default.Save();
				}
				catch { }
			}
		}

		/// <summary>
		/// The check is true only if a single screen's working area fully contains the form. For
		/// example, a form at Left 1900 and Width 400, across two side-by-side 1920-wide screens,
		/// fits neither screen and returns false.
		/// </summary>
		public bool isOnScreen(Form form)
		{
			foreach (Screen screen in Screen.AllScreens)
			{
				Rectangle formRectangle = new Rectangle(form.Left, form.Top, form.Width, form.Height);

				if (screen.WorkingArea.Contains(formRectangle))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Math.Max keeps the top-left corner inside the working area when the form is larger than
		/// the screen. For example, with Width 1920 and a form 2000 wide, (1920-2000)/2 = -40, so X
		/// becomes workingArea.X.
		/// </summary>
		protected void CenterFormToScreen()
		{

			//Get Current Screen 
			Rectangle workingArea = Screen.FromControl(this).WorkingArea;

			var location = new Point();

			// Set the Location 
			location.X = Math.Max(workingArea.X, workingArea.X + (workingArea.Width - this.Width) / 2);
			location.Y = Math.Max(workingArea.Y, workingArea.Y + (workingArea.Height - this.Height) / 2);

			this.Location = location;
		}

		/// <summary>
		/// When the registry value is missing, the default "1" is used, so the checkbox starts
		/// checked.
		/// </summary>
		private void SettingsImportForm_Load(object sender, EventArgs e)
		{
			// Attribut-name,  Description
			SetupRepositoryForFilePropertyValue(repositoryItemLookUpEditPWAttributeData);
			SetupRepositoryForChaosDocumentType(repositoryItemLookUpEditPWEnvironment);
			if (CommonWindowsRegistry.GetValue("RemeberLastSelectedPath", "1") == "1")
			{
				checkEditLoadLatestPath.Checked = true;
			}
			else
			{
				checkEditLoadLatestPath.Checked = false;
			}
		}




		/// <summary>
		/// Every step up to the interface name is repeated inside SetPWControlText through
		/// SetupConfigurationToControls. That second pass makes the lookup reflect the working copy
		/// after it may have been replaced.
		/// </summary>
		private void SettingsImportForm_Shown(object sender, EventArgs e)
		{
			layoutControlItemAddDocumentType.Enabled = true;

			buttonEditSettingsFile.Text = _projectWiseSettingsXMLClone.Path;

			if (_dataSourceInfos == null || _dataSourceInfos.Count == 0)
			{
				bool status = true;
				// Datasources are loaded here only when the caller passed null or an empty list.
				_dataSourceInfos = ProjectWiseConnection.LoadProjectWiseDataSources(out status);
			}

			this._datasourcesWithSettingsClone = this.SetupDatasourceConfiguration(this._dataSourceInfos, this._projectWiseSettingsXMLClone);
			lookUpEditDatasource.Properties.DataSource = this._datasourcesWithSettingsClone;
			IntPtr dsActive = PWConnection.aaApi_GetActiveDatasource();

			// Selection happens only when there is an active datasource handle and a session.
			// Otherwise the lookup is left without a value.
			if (dsActive != System.IntPtr.Zero)
			{
				if (_PWSession != null)
				{
					// FirstOrDefault gives null when no entry matches the active datasource. The
					// lookup is then cleared, yet the environment buttons are still enabled.
					this._selectedDatasourceWithSettings = this._datasourcesWithSettingsClone.Where(x => x.DatasourceName == this._PWSession.ActiveDataSource.ToString()).FirstOrDefault();
					lookUpEditDatasource.EditValue = this._selectedDatasourceWithSettings;
					EnableEnvironmentButtons(true);
				}
			}

			SetPWControlText();
			string intefaceName = PWInterface.GetInterfaceNameById(PWInterface.aaApi_GetActiveInterface());
			textInterfaceName.Text = intefaceName;

			simpleButtonAddDocumentType.Focus();
			// Cleared only now, after all the programmatic control changes above.
			_initializeDialog = false;
		}

		/// <summary>
		/// Sets the autoload checkbox and the last-saved labels from global storage, then chooses
		/// one of three paths: global storage not set, local copy up to date, or local copy out of
		/// date. Each path ends by refilling the controls.
		/// </summary>
		private void SetPWControlText()
		{
			// Lines below read AutoloadToClient, so a missing storage object is created first.
			if (_projectWiseSettingsXMLClone.StorageGlobalSettings == null)
			{
				_projectWiseSettingsXMLClone.StorageGlobalSettings = new PWSettingsStorage();
			}
			// The handler is detached while Checked is set from code, so the handler does not
			// react to loading the stored value.
			checkAutoLoadToClient.CheckedChanged -= checkAutoLoadToClient_CheckedChanged;
			checkAutoLoadToClient.Checked = _projectWiseSettingsXMLClone.StorageGlobalSettings.AutoloadToClient;
			checkAutoLoadToClient.CheckedChanged += checkAutoLoadToClient_CheckedChanged;

			// The copy is passed by reference because this call may replace it. Every later read
			// uses the object that comes back.
			var lastSavedInfo = GlobalSettingsProjectWiseStorage.IsLocalSettingsUpToDate(ref _projectWiseSettingsXMLClone);
			if (lastSavedInfo.IsGlobalStorageSet == false)
			{
				SetupConfigurationToControls();
				textDateLastSaved.Text = "-";
				textUserLastSaved.Text = "-";
				labelUpToDate.ImageOptions.Image = DXErrorProvider.GetErrorIconInternal(DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
				labelUpToDate.Text = Resources.BRATENIX_RES_GLOBAL_CONFIG_NOT_SET;
				return;
			}

			string dateLastSaved = lastSavedInfo.DateLastSaved;

			try
			{
				// The date is parsed with the current culture and shown as short date plus short
				// time. If parsing fails, the raw stored string is shown unchanged.
				DateTime dateTime = DateTime.Parse(lastSavedInfo.DateLastSaved);
				dateLastSaved = $"{dateTime.ToShortDateString()} {dateTime.ToShortTimeString()}";
			}
			catch { }
			textDateLastSaved.Text = dateLastSaved;
			textUserLastSaved.Text = lastSavedInfo.UserLastSaved;

			// Set the local settings if not equal to project wise storage
			if (lastSavedInfo.IsLocalSettingUpToDate == true)
			{
				labelUpToDate.ImageOptions.Image = Properties.Resources.Success;
				labelUpToDate.Text = Resources.BRATENIX_RES_LOCAL_CONFIG_UPTODATE;

				// While up to date, the settings path, as returned by GetIfEnvironmentPath, is
				// written under the current user's key with a value name made from the project
				// name plus ".XmlFile".
				var setLocalEnvironmentPathInRegistry = SystemClientEnvironment.GetIfEnvironmentPath(_projectWiseSettingsXMLClone.Path);

				WindowsRegistry.SetCurrentUserRegistryValue("Bratenix\\ProjectWise\\Settings\\", $"{_PROJECT.Name}.XmlFile", setLocalEnvironmentPathInRegistry);

				Cursor.Current = Cursors.WaitCursor;
				SetupConfigurationToControls();
				Cursor.Current = Cursors.Default;
				return;
			}

			labelUpToDate.ImageOptions.Image = DXErrorProvider.GetErrorIconInternal(DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
			labelUpToDate.Text = Resources.BRATENIX_RES_LOCAL_CONFIG_NOT_UPTODATE;
			// When the copy is out of date and autoload is on, global settings are loaded before
			// the controls are filled. When autoload is off, the controls show the local copy and
			// the warning stays.
			if (_projectWiseSettingsXMLClone.StorageGlobalSettings.AutoloadToClient)
			{
				Cursor.Current = Cursors.WaitCursor;
				LoadGlobalProjectWiseSettings(); // Load from Project WISE
				SetupConfigurationToControls();
				Cursor.Current = Cursors.Default;
				return;
			}

			Cursor.Current = Cursors.WaitCursor;
			SetupConfigurationToControls();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Rebuilds the datasource list from the current working copy, selects the active
		/// datasource again, and sets whether the rich project field can be edited.
		/// </summary>
		private void SetupConfigurationToControls()
		{
			buttonEditSettingsFile.Text = _projectWiseSettingsXMLClone.Path;

			if (_dataSourceInfos == null || _dataSourceInfos.Count == 0)
			{
				bool status = true;
				_dataSourceInfos = ProjectWiseConnection.LoadProjectWiseDataSources(out status);
			}

			this._datasourcesWithSettingsClone = this.SetupDatasourceConfiguration(this._dataSourceInfos, this._projectWiseSettingsXMLClone);
			lookUpEditDatasource.Properties.DataSource = this._datasourcesWithSettingsClone;
			IntPtr dsActive = PWConnection.aaApi_GetActiveDatasource();

			if (dsActive != System.IntPtr.Zero)
			{
				if (_PWSession != null)
				{
					this._selectedDatasourceWithSettings = this._datasourcesWithSettingsClone.Where(x => x.DatasourceName == this._PWSession.ActiveDataSource.ToString()).FirstOrDefault();
					lookUpEditDatasource.EditValue = this._selectedDatasourceWithSettings;
					EnableEnvironmentButtons(true);
				}
			}

			// The rich project field is read-only only when the selected datasource has a rich
			// project name. An empty string, or no selection at all, leaves it editable. A null
			// name fails the == "" test and so becomes read-only.
			if (_selectedDatasourceWithSettings?.XMLDatasource != null)
			{
				buttonEditRichProject.Text = _selectedDatasourceWithSettings.XMLDatasource.RichProjectName;
				if (_selectedDatasourceWithSettings.XMLDatasource.RichProjectName == "")
				{
					buttonEditRichProject.ReadOnly = false;
				}
				else
				{
					buttonEditRichProject.ReadOnly = true;
				}
			}
			else
			{
				buttonEditRichProject.ReadOnly = false;
			}
		}
	}
}
