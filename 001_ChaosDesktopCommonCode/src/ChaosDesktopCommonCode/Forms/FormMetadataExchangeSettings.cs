/*
 * Edits the metadata exchange configurations held in a MetadataLookup for one template, and
 * remembers where the dialog sits on screen. The constructor stores the project, lookup, current
 * configuration and template after the controls are built and given localized texts. OnLoad
 * restores the saved bounds and recenters the form if they fall outside every screen; OnClosed
 * saves them again. The Load handler binds the configuration lookup, fills the date format choices
 * and wires two grids: the attributes grid is a read-only drag source, and the metadata grid is an
 * editable drop target. A drag starts from the FieldName column and may only land on the
 * DmsProperty column.
 */
using Bratenix.ChaosKernel.Api;
using Bratenix.ChaosProjectKernal;
using Bratenix.Common.Classes;
using Bratenix.LanguageResources.Properties;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls;
using ChaosDesktopCommonCode.Classes;
using ChaosDesktopExcelAddin.Properties;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Controls = DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Localization;
using Resources = Bratenix.LanguageResources.Properties.Resources;
using Settings = ChaosDesktopExcelAddin.Properties.Settings;

namespace ChaosDesktopCommonCode.Forms
{
    public partial class FormMetadataExchangeSettings : XtraForm
    {
        GridHitInfo _downHitInfo = null;
        #region win api

        /// <summary>
        /// Standard Win32 error codes: a file already opened by another process without sharing
        /// (32), or a locked region of a file (33).
        /// </summary>
        private const int ERROR_SHARING_VIOLATION = 32;
        private const int ERROR_LOCK_VIOLATION = 33;
        #endregion
        private PropertySet _propertySet = null;
        /// <summary>
        /// Configuration store edited by the form; the Load handler gives it an empty PropertySets
        /// list when none exists, so later code can count and bind it.
        /// </summary>
        public MetadataLookup _metadataLookup = null;
        /// <summary>
        /// Configuration already attached to the template. It becomes the lookup editor's starting
        /// value, and null makes the Load handler disable the editing controls.
        /// </summary>
        private PropertySet _setupForThisTemplate = null;
        private Project _project;


        private Template _template;

        /// <summary>
        /// How the host reads its templates: Excel's, unless the Word add-in sets its own.
        /// </summary>
        public Func<string> GetTemplateName = ChaosDesktopExcelAddin.ExcelObject.GetTemplateName;
        /// <summary>
        /// Reads a template's custom property names for a given argument; it defaults to the Excel
        /// implementation and, like GetTemplateName, can be reassigned by the host.
        /// </summary>
        public Func<string, System.Collections.Generic.List<string>> GetCustomProperties = ChaosDesktopExcelAddin.ExcelObject.GetCustomProperties;
        /// <summary>
        /// Excel defaults for choosing template files: the extension, the dialog title and a file
        /// dialog filter in "description|pattern" form; a host reassigns them together with the
        /// delegates.
        /// </summary>
        public string TemplateExtension = ".xltx", TemplateTitle = Resources.BRATENIX_RES_SELECT_TEMPLATE_EXCEL, TemplateFilter = "Excel template files (*.xltx)|*.xltx";

        private string _activeEnvironmentName;
        private string _activeInterfaceName;

        /// <summary>
        /// Drag state shared by the mouse handlers: downHitInfo is the pending press, cleared on
        /// mouse up or once a drag starts; source is the pressed view; sourceCell holds (visible
        /// column index, row handle).
        /// </summary>
        GridHitInfo downHitInfo;
        GridView source;
        Point sourceCell;

        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private GridControl gcMetadataExchangeSettings;
        private GridView gvMetadataExchangeSettings;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutMetadataExchangeSettings;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private LookUpEdit lookUpMappingName;
        private LayoutControlItem layoutMappingName;
        private ComboBoxEdit comboBoxMainSyncDirection;
        private LayoutControlItem layoutMainSyncDirection;
        private GridControl gcTemplates;
        private GridView gvTemplates;
        private LayoutControlItem layoutTemplates;
        private SplitterItem splitterItem1;
        private EmptySpaceItem emptySpaceItem4;
        private RepositoryItemButtonEdit repositoryItemButtonEditSelectTemplateFile;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem6;
        private EmptySpaceItem emptySpaceItem7;
        private EmptySpaceItem emptySpaceItem8;
        private EmptySpaceItem emptySpaceItem9;
        private SimpleButton buttonLoadFromProjectWise;
        private SimpleButton buttonSaveToProjectWise;
        private LayoutControlGroup layoutProjectWiseGlobalStorage;
        private LayoutControlItem layoutControlLoadFromProjectWise1;
        private LayoutControlItem layoutControlSaveToProjectWise1;
        private SimpleButton buttonLoadPWAttributes;
        private SimpleButton buttonReadProperties;
        private LayoutControlItem layoutReadProperties;
        private LayoutControlItem layoutReadPWAttributes;
        private EmptySpaceItem emptySpaceItem10;
        private ComboBoxEdit comboBoxEditDateFormat;
        private SimpleButton buttonLookups;
        private LayoutControlItem layoutSetDateformat;
        private LayoutControlItem layoutLookups;
        private SimpleSeparator simpleSeparator1;
        private SimpleButton buttonAddPropertyRow;
        private SimpleButton buttonRemovePropertyRow;
        private SimpleButton buttonUp;
        private SimpleButton buttonDown;
        private SimpleButton buttonAddTemplateFile;
        private SimpleButton buttonRemoveTemplateRow;
        private SimpleButton buttonReadFromXmlFile;
        private SimpleButton buttonApply;
        private SimpleButton buttonClose;
        private LayoutControlItem layoutAddPropertyRow;
        private EmptySpaceItem emptySpaceItem11;
        private LayoutControlItem layoutRemovePropertyRow;
        private LayoutControlItem layoutUp;
        private LayoutControlItem layoutDown;
        private LayoutControlItem layoutAddTemplateFile;
        private LayoutControlItem layoutRemoveTemplateRow;
        private LayoutControlItem layoutControlItem9;
        private EmptySpaceItem emptySpaceItem12;
        private LayoutControlItem layoutOK;
        private LayoutControlItem layoutClose;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelProjectWiseAttributes;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private GridControl gcPwAttributes;
        private GridView gvPwAttributes;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
       

        /// <summary>
        /// In diesem Konstruktor wird der Konfigurations Formular erstellt. Die Übergabeparamater sind: Project welches die Einstellungen bereit hält, 
        /// der MetadataLookup welcher im Formular bearbeitet werden kann, die aktuell im Template gesetzte Konfiguration sowie das Excel Template an welches die 
        /// erstellte Konfiguration angehängt werden soll.
        /// </summary>
        /// <param name="project">Projektobjekt</param>
        /// <param name="lookup">Lookup mit direkt beim Öffnen des Formulars gesetzten Konfigurationen</param>
        /// <param name="setupForThisTemplate">Uebergabe der bereits für das Template gesetzte Konfiguration</param>
        /// <param name="template">Uebergabe des Templates in welches die MetadataExchangeSettings eingetragen werden sollen der Referenz, bei manipulation des Objekten ohne Speichern des Formulars wird der Uebergabewert nicht verändert.</param>
        public FormMetadataExchangeSettings(Project project, MetadataLookup lookup, PropertySet setupForThisTemplate, Template template)
        {
            // InitializeComponent must run first, because InitializeLanguageResources writes texts
            // and tooltips onto the controls it creates.
            InitializeComponent();
            InitializeLanguageResources();
            _project = project;
            _metadataLookup = lookup;
            _setupForThisTemplate = setupForThisTemplate;
            _template = template;
        }

        #region Resizing Handling Sys.Settings
        /// <summary>
        /// Each stored bound is a string, and an empty string means nothing was saved yet, so the
        /// current value is used instead. A value that int.Parse rejects ends in the empty catch,
        /// leaving the designer position. Example: a saved Left of "-2000" from a monitor no longer
        /// attached fails isOnScreen, so the form is centered.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                var left = Settings.Default.FormSettingsExchangeLeft == "" ? this.Left.ToString() : Settings.Default.FormSettingsExchangeLeft;
                var top = Settings.Default.FormSettingsExchangeTop == "" ? this.Top.ToString() : Settings.Default.FormSettingsExchangeTop;
                var width = Settings.Default.FormSettingsExchangeWidth == "" ? this.Width.ToString() : Settings.Default.FormSettingsExchangeWidth;
                var height = Settings.Default.FormSettingsExchangeHeight == "" ? this.Height.ToString() : Settings.Default.FormSettingsExchangeHeight;

                this.Location = new System.Drawing.Point(int.Parse(left), int.Parse(top));
                this.Size = new System.Drawing.Size(int.Parse(width), int.Parse(height));
                //Form not visible on any screen then open form in center of screen
                if (!isOnScreen(this))
                {
                    CenterFormToScreen();
                }
            }
            catch { }
        }

        /// <summary>
        /// Bounds are saved only in Normal state, so maximized or minimized bounds never replace
        /// the last normal position; failures while saving are ignored.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (this.WindowState == FormWindowState.Normal)
            {
                try
                {
                    Settings.Default.FormSettingsExchangeLeft = this.Left.ToString();
                    Settings.Default.FormSettingsExchangeTop = this.Top.ToString();
                    Settings.Default.FormSettingsExchangeWidth = this.Width.ToString();
                    Settings.Default.FormSettingsExchangeHeight = this.Height.ToString();
                    Settings.Default.Save();
                }
                catch { }
            }
        }

        /// <summary>
        /// True only when the whole form rectangle lies inside a single screen's working area. A
        /// form that straddles two monitors, or overlaps the taskbar, returns false and is
        /// recentered by OnLoad.
        /// </summary>
        public bool isOnScreen(Form form)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle formRectangle = new Rectangle(form.Left, form.Top,
                                                         form.Width, form.Height);

                if (screen.WorkingArea.Contains(formRectangle))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The form is centered in the working area of the screen Screen.FromControl picks for it.
        /// Math.Max keeps the top-left corner inside that area when the form is larger. Example: an
        /// area at X=0 with Width 1920 and a form Width of 1000 gives X=460; a form Width of 2400
        /// gives -240, which is clamped to 0.
        /// </summary>
        protected void CenterFormToScreen()
        {
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            Point center = new Point();
            center.X = Math.Max(workingArea.X, workingArea.X + (workingArea.Width - this.Width) / 2);
            center.Y = Math.Max(workingArea.Y, workingArea.Y + (workingArea.Height - this.Height) / 2);
            this.Location = center;
        }
        #endregion

        #region Form Handling Control Events

        private void FormMetadataExchangeSettings_Load(object sender, EventArgs e)
        {
            // _startup is false only while EnableSave(false) runs and is true from then on.
            _startup = false;
            EnableSave(false);
            _startup = true;

            // Both read buttons start disabled; EnableControls(true) is the only code here that
            // turns them on.
            layoutReadProperties.Enabled = false;
            layoutReadPWAttributes.Enabled = false;

            // A missing list is replaced with an empty BindingList so the lookup has a data source
            // and the Count checks below do not fail.
            if (this._metadataLookup.PropertySets == null)
            {
                this._metadataLookup.PropertySets = new BindingList<PropertySet>();
            }
            lookUpMappingName.Properties.DataSource = _metadataLookup.PropertySets;
            lookUpMappingName.EditValue = _setupForThisTemplate;

            // The empty first entry allows no date format; the others are .NET custom date
            // patterns, for example a four-digit year first, or the weekday and month written out.
            comboBoxEditDateFormat.Properties.Items.Clear();
            comboBoxEditDateFormat.Properties.Items.Add("");
            comboBoxEditDateFormat.Properties.Items.Add("yyyy-MM-dd");
            comboBoxEditDateFormat.Properties.Items.Add("yy-MM-dd");
            comboBoxEditDateFormat.Properties.Items.Add("MM/dd/yyyy");
            comboBoxEditDateFormat.Properties.Items.Add("dddd, MMMM d, yyyy");

            // The attributes grid becomes the drag source and the metadata grid the drop target;
            // each setup method attaches its own handlers.
            SetUpGrid(gcPwAttributes);
            SetUpGrid2(gcMetadataExchangeSettings);

            // Without any configuration everything but the New button is disabled, and the editor
            // shows a red prompt to create one.
            if (_metadataLookup.PropertySets == null || _metadataLookup.PropertySets.Count == 0)
            {
                EnableControls(false);
                //button new
                lookUpMappingName.Properties.Buttons[1].Enabled = true;
            }
            // Configurations exist but none is set for this template. Editing stays disabled, but
            // the red create prompt set by EnableControls(false) is replaced with the black select
            // prompt.
            if (_metadataLookup.PropertySets.Count > 0 && _setupForThisTemplate == null)
            {
                EnableControls(false);
                //button new
                lookUpMappingName.Properties.Buttons[1].Enabled = true;
                lookUpMappingName.Properties.NullText = "[" + Resources.BRATENIX_RES_CONFIGURATION_SELECT + "]";
                lookUpMappingName.ForeColor = Color.Black;
            }

        }

        /// <summary>
        /// Buttons[1] to Buttons[3] of the lookup editor are New, Edit and Remove, so the editor
        /// must have at least four buttons. Each SuperTip is cleared before its title and body are
        /// added, so they appear only once.
        /// </summary>
        private void InitializeLanguageResources()
        {
            this.Text = Resources.BRATENIX_RES_DATASOURCE_SETTINGS;

            this.layoutMappingName.Text = Resources.BRATENIX_RES_CONFIGURATION;
            this.layoutMainSyncDirection.Text = Resources.BRATENIX_RES_SYNC_DIRECTION_DEFAULT;
            this.buttonApply.Text = Resources.BRATENIX_RES_SETTINGS_APPLY;
            this.buttonClose.Text = Resources.BRATENIX_RES_CLOSE;
            this.buttonLookups.Text = Resources.BRATENIX_RES_LOOKUP_TEXT_REPLACEMENT;

            this.lookUpMappingName.Properties.Buttons[1].ToolTip = Resources.BRATENIX_RES_TOOLTIP_CONFIGURATION_NEW;
            this.lookUpMappingName.Properties.Buttons[2].ToolTip = Resources.BRATENIX_RES_TOOLTIP_CONFIGURATION_EDIT;
            this.lookUpMappingName.Properties.Buttons[3].ToolTip = Resources.BRATENIX_RES_TOOLTIP_CONFIGURATION_REMOVE;
            this.buttonReadProperties.Text = Resources.BRATENIX_RES_ADD_METADATA;
            this.buttonReadProperties.SuperTip.Items.Clear();
            this.buttonReadProperties.SuperTip.Items.AddTitle(Resources.BRATENIX_RES_ADD_METADATA);
            this.buttonReadProperties.SuperTip.Items.Add(Resources.BRATENIX_RES_TOLLTIP_ADD_METADATA);

            this.buttonLoadPWAttributes.Text = Resources.BRATENIX_RES_LOAD_PW_ATTRIBUTES;
            this.buttonLoadPWAttributes.SuperTip.Items.Clear();
            this.buttonLoadPWAttributes.SuperTip.Items.AddTitle(Resources.BRATENIX_RES_LOAD_PW_ATTRIBUTES);
            this.buttonLoadPWAttributes.SuperTip.Items.Add(Resources.BRATENIX_RES_TOOLTIP_LOAD_PW_ATTRIBUTES);

            this.buttonAddPropertyRow.ToolTip = Resources.BRATENIX_RES_TOOLTIP_ADD_ROW;
            this.buttonRemovePropertyRow.ToolTip = Resources.BRATENIX_RES_TOOLTIP_REMOVE_ROW;
            this.buttonUp.ToolTip = Resources.BRATENIX_RES_TOOLTIP_MOVE_ROW_UP;
            this.buttonDown.ToolTip = Resources.BRATENIX_RES_TOOLTIP_MOVE_ROW_DOWN;

            this.layoutSetDateformat.Text = Resources.BRATENIX_RES_SET_DATE_FORMAT;
            this.buttonLookups.Text = Resources.BRATENIX_RES_LOOKUP_TEXT_REPLACEMENT;

            this.layoutMetadataExchangeSettings.Text = Resources.BRATENIX_RES_METADATA_CUSTOM_PROPERTIES;
            this.layoutTemplates.Text = Resources.BRATENIX_RES_TEMPLATES;

            this.buttonAddTemplateFile.Text = Resources.BRATENIX_RES_ADD_TEMPLATE;
            this.buttonRemoveTemplateRow.Text = Resources.BRATENIX_RES_ADD_TEMPLATE_REMOVE;
            this.buttonReadFromXmlFile.Text = Resources.BRATENIX_RES_LOAD_FROM_XML + "...";

            this.layoutProjectWiseGlobalStorage.Text = Resources.BRATENIX_RES_PROJECTWISE_GLOBALLY;
            this.buttonLoadFromProjectWise.Text = Resources.BRATENIX_RES_CHECK_UPDATE;
            this.buttonSaveToProjectWise.Text = Resources.BRATENIX_RES_SAVE_CONFIG_GLOBALLY + "...";
        }

        /// <summary>
        /// New (Buttons[1]) stays enabled in both states, so a configuration can always be created.
        /// Edit, Remove and the layout items follow enable; disabling a layout item also disables
        /// the control it holds. The prompt switches between black "select" and red "create".
        /// </summary>
        private void EnableControls(bool enable)
        {
            if (enable)
            {
                lookUpMappingName.Properties.NullText = "[" + Resources.BRATENIX_RES_CONFIGURATION_SELECT + "]";
                lookUpMappingName.ForeColor = Color.Black;
            }

            else
            {
                lookUpMappingName.Properties.NullText = "[" + Resources.BRATENIX_RES_CONFIGURATION_CREATE + "]";
                lookUpMappingName.ForeColor = Color.Red;
            }
            //button new
            lookUpMappingName.Properties.Buttons[1].Enabled = true;
            //button edit
            lookUpMappingName.Properties.Buttons[2].Enabled = enable;
            //button delete
            lookUpMappingName.Properties.Buttons[3].Enabled = enable;

            layoutMainSyncDirection.Enabled = enable;
            layoutReadProperties.Enabled = enable;
            layoutReadPWAttributes.Enabled = enable;
            layoutAddPropertyRow.Enabled = enable;
            layoutRemovePropertyRow.Enabled = enable;
            layoutUp.Enabled = enable;
            layoutDown.Enabled = enable;
            layoutSetDateformat.Enabled = enable;
            layoutLookups.Enabled = enable;
            this.layoutAddTemplateFile.Enabled = enable;
            this.layoutRemoveTemplateRow.Enabled = enable;
        }

        /// <summary>
        /// Prepares the source grid: with AllowDrop false it accepts no drops, so its DragOver and
        /// DragDrop handlers do not fire. The view is not editable, so pressing a cell selects it
        /// instead of opening an editor. The mouse handlers drive dragging.
        /// </summary>
        public void SetUpGrid(GridControl grid)
        {
            grid.AllowDrop = false;
            grid.DragOver += new DragEventHandler(grid_DragOver);
            grid.DragDrop += new DragEventHandler(grid_DragDrop);

            GridView view = grid.MainView as GridView;
            view.OptionsBehavior.Editable = false;

            view.MouseMove += new MouseEventHandler(view_MouseMove);
            view.MouseDown += new MouseEventHandler(view_MouseDown);
            view.MouseUp += new MouseEventHandler(View_MouseUp);
        }

        /// <summary>
        /// Prepares the target grid: drops are allowed and the cells stay editable. grid2_DragOver
        /// limits drops to the DmsProperty column, and the drop handler is the same one the source
        /// grid uses.
        /// </summary>
        public void SetUpGrid2(GridControl grid)
        {
            grid.AllowDrop = true;
            grid.DragOver += new DragEventHandler(grid2_DragOver);
            grid.DragDrop += new DragEventHandler(grid_DragDrop);

            GridView view = grid.MainView as GridView;
            view.OptionsBehavior.Editable = true;
        }

        /// <summary>
        /// Releasing the button cancels any pending drag, so a later move with the button down
        /// again cannot start one from the old press.
        /// </summary>
        private void View_MouseUp(object sender, MouseEventArgs e)
        {
            downHitInfo = null;
            gcMetadataExchangeSettings.Refresh();
        }

        /// <summary>
        /// Holding any modifier key suppresses the drag. Only a left press on a data row (row
        /// handle 0 or more) in the FieldName column starts one; source is set for any press in
        /// that column, even when no drag is pending.
        /// </summary>
        private void view_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            downHitInfo = null;
            GridHitInfo hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));
            if (ModifierKeys != Keys.None)
                return;
            if (hitInfo.Column != null && hitInfo.Column.FieldName == "FieldName")
            {
                if (e.Button == MouseButtons.Left && hitInfo.RowHandle >= 0)
                    downHitInfo = hitInfo;
                source = view;
                if (downHitInfo != null)
                    sourceCell = new Point(downHitInfo.Column.VisibleIndex, downHitInfo.RowHandle);
            }
        }

        /// <summary>
        /// The drag starts only once the pointer leaves a DragSize rectangle centered on the press
        /// point. Example: with DragSize 4x4 and a press at (100,50), the rectangle spans x 98-101
        /// and y 48-51, so moving to (103,50) starts the drag. The dragged data is the pressed
        /// FieldName cell's value. downHitInfo is cleared after DoDragDrop returns so one press
        /// drags once. Handled stops the grid from processing the move itself.
        /// </summary>
        private void view_MouseMove(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            if (e.Button == MouseButtons.Left && downHitInfo != null)
            {
                Size dragSize = SystemInformation.DragSize;
                Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                if (!dragRect.Contains(new Point(e.X, e.Y)))
                {
                    gcMetadataExchangeSettings.Refresh();
                    object data = view.GetRowCellValue(downHitInfo.RowHandle, downHitInfo.Column);
                    view.GridControl.DoDragDrop(data, DragDropEffects.Move);
                    downHitInfo = null;
                    DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        /// <summary>
        /// Any string payload is accepted as a move; every other format is refused.
        /// </summary>
        private void grid_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(string)))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// e.X and e.Y are screen coordinates, so they are converted to grid client coordinates
        /// before the hit test. A string may be dropped only on a cell of the DmsProperty column;
        /// anywhere else, including empty grid space with no column, shows the no-drop cursor.
        /// </summary>
        private void grid2_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(string)))
            {
                GridControl grid = sender as GridControl;
                GridView view = grid.MainView as GridView;
                Point p = grid.PointToClient(new Point(e.X, e.Y));
                GridHitInfo hitInfo = view.CalcHitInfo(p);

                if (hitInfo.Column == null || hitInfo.Column.FieldName != "DmsProperty")
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion
    }
}
