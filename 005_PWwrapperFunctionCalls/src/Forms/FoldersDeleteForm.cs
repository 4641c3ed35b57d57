/*
 * Shows the environment's folder collection in a grid and lets the user remove selected rows from
 * it. The constructor only stores the environment and sets localized texts. Binding waits until
 * the Shown event, and the delete button works on the grid's data source through the view. The
 * Close button carries a Cancel dialog result, so it closes the form when shown modally.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using Bratenix.LanguageResources.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

namespace PWwrapper.FunctionCalls.Forms
{
    public class FoldersDeleteForm : DevExpress.XtraEditors.XtraForm
    {
        #region Fields
        private XMLEnvironment _env;
        private DataTable _dt = new DataTable();

        private IContainer components;
        private LayoutControl layoutControl1;
        private GridControl gridControlFolders;
        private GridView gridViewFolders;
        private LayoutControlGroup Root;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItemGridFolders;
        private SimpleButton simpleButtonDeleteSelectedFolder;
        private SimpleButton simpleButtonClose;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem3;
        private EmptySpaceItem emptySpaceItem4;
        private LayoutControlItem layoutControlItemSelectRootFolder;
        #endregion

        #region Constructor
        public FoldersDeleteForm(XMLEnvironment env)
        {
            InitializeComponent();

            _env = env;

            // The title joins two resource strings with a space and replaces the designer's title.
            Text = Resources.BRATENIX_RES_SETTINGS_DELETE + " " + Resources.BRATENIX_RES_FOLDERS;
            simpleButtonDeleteSelectedFolder.Text = Resources.BRATENIX_RES_SETTINGS_DELETE_FOLDERS;
            simpleButtonClose.Text = Resources.BRATENIX_RES_CLOSE;
        }
        #endregion

        #region Events
        private void FoldersDeletePathForm_Shown(object sender, EventArgs e)
        {
            // The grid binds to the environment's own folder collection, so deletions change that
            // collection directly. A null environment fails here, not in the constructor.
            gridControlFolders.DataSource = _env.Folders;
        }

        private void simpleButtonDeleteSelectedFolder_Click(object sender, EventArgs e)
        {
            // Removes the selected rows with no confirmation prompt.
            gridViewFolders.DeleteSelectedRows();
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            // Nothing in InitializeComponent assigns components, so this check keeps disposal from
            // dereferencing null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FoldersDeleteForm));
            this.layoutControl1 = new LayoutControl();
            this.simpleButtonDeleteSelectedFolder = new SimpleButton();
            this.gridControlFolders = new GridControl();
            this.gridViewFolders = new GridView();
            this.simpleButtonClose = new SimpleButton();
            this.Root = new LayoutControlGroup();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.layoutControlItemGridFolders = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.emptySpaceItem4 = new EmptySpaceItem();
            this.layoutControlItemSelectRootFolder = new LayoutControlItem();
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this.gridControlFolders)).BeginInit();
            ((ISupportInitialize)(this.gridViewFolders)).BeginInit();
            ((ISupportInitialize)(this.Root)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItemGridFolders)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItemSelectRootFolder)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.simpleButtonDeleteSelectedFolder);
            this.layoutControl1.Controls.Add(this.gridControlFolders);
            this.layoutControl1.Controls.Add(this.simpleButtonClose);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(904, 99, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new Size(644, 327);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // simpleButtonDeleteSelectedFolder
            // 
            this.simpleButtonDeleteSelectedFolder.ImageOptions.Image = ((Image)(resources.GetObject("simpleButtonDeleteSelectedFolder.ImageOptions.Image")));
            this.simpleButtonDeleteSelectedFolder.Location = new Point(493, 12);
            this.simpleButtonDeleteSelectedFolder.Name = "simpleButtonDeleteSelectedFolder";
            this.simpleButtonDeleteSelectedFolder.Size = new Size(139, 22);
            this.simpleButtonDeleteSelectedFolder.StyleController = this.layoutControl1;
            this.simpleButtonDeleteSelectedFolder.TabIndex = 1;
            this.simpleButtonDeleteSelectedFolder.Text = "Delete Selected Folders";
            this.simpleButtonDeleteSelectedFolder.Click += new EventHandler(this.simpleButtonDeleteSelectedFolder_Click);
            // 
            // gridControlFolders
            // 
            this.gridControlFolders.Location = new Point(12, 12);
            this.gridControlFolders.MainView = this.gridViewFolders;
            this.gridControlFolders.Name = "gridControlFolders";
            this.gridControlFolders.Size = new Size(477, 277);
            this.gridControlFolders.TabIndex = 4;
            this.gridControlFolders.ViewCollection.AddRange(new BaseView[] {
            this.gridViewFolders});
            // 
            // gridViewFolders
            // 
            this.gridViewFolders.GridControl = this.gridControlFolders;
            this.gridViewFolders.Name = "gridViewFolders";
            this.gridViewFolders.OptionsSelection.MultiSelect = true;
            this.gridViewFolders.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            this.gridViewFolders.OptionsView.ColumnAutoWidth = false;
            this.gridViewFolders.OptionsView.ShowGroupPanel = false;
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.DialogResult = DialogResult.Cancel;
            this.simpleButtonClose.Location = new Point(493, 293);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new Size(139, 22);
            this.simpleButtonClose.StyleController = this.layoutControl1;
            this.simpleButtonClose.TabIndex = 6;
            this.simpleButtonClose.Text = "Close";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlItemGridFolders,
            this.emptySpaceItem2,
            this.layoutControlItem3,
            this.emptySpaceItem4,
            this.layoutControlItemSelectRootFolder});
            this.Root.Name = "Root";
            this.Root.Size = new Size(644, 327);
            this.Root.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(481, 26);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(143, 255);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutControlItemGridFolders
            // 
            this.layoutControlItemGridFolders.Control = this.gridControlFolders;
            this.layoutControlItemGridFolders.Location = new Point(0, 0);
            this.layoutControlItemGridFolders.Name = "layoutControlItemGridFolders";
            this.layoutControlItemGridFolders.Size = new Size(481, 281);
            this.layoutControlItemGridFolders.TextSize = new Size(0, 0);
            this.layoutControlItemGridFolders.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new Point(0, 281);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(262, 26);
            this.emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.simpleButtonClose;
            this.layoutControlItem3.ControlAlignment = ContentAlignment.TopLeft;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem3.Location = new Point(481, 281);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(143, 26);
            this.layoutControlItem3.Text = "layoutControlItem2";
            this.layoutControlItem3.TextLocation = Locations.Left;
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem4.Location = new Point(262, 281);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new Size(219, 26);
            this.emptySpaceItem4.Text = "emptySpaceItem2";
            this.emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // layoutControlItemSelectRootFolder
            // 
            this.layoutControlItemSelectRootFolder.Control = this.simpleButtonDeleteSelectedFolder;
            this.layoutControlItemSelectRootFolder.Location = new Point(481, 0);
            this.layoutControlItemSelectRootFolder.Name = "layoutControlItemSelectRootFolder";
            this.layoutControlItemSelectRootFolder.Size = new Size(143, 26);
            this.layoutControlItemSelectRootFolder.Text = "Select Root Folder";
            this.layoutControlItemSelectRootFolder.TextSize = new Size(0, 0);
            this.layoutControlItemSelectRootFolder.TextVisible = false;
            // 
            // FoldersDeleteForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(644, 327);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("FoldersDeleteForm.IconOptions.SvgImage")));
            this.Name = "FoldersDeleteForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Folders Remove";
            this.Shown += new EventHandler(this.FoldersDeletePathForm_Shown);
            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.gridControlFolders)).EndInit();
            ((ISupportInitialize)(this.gridViewFolders)).EndInit();
            ((ISupportInitialize)(this.Root)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItemGridFolders)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((ISupportInitialize)(this.layoutControlItemSelectRootFolder)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
