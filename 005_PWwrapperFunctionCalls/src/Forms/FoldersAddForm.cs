/*
 * Lets the user pick folders from a grid in which each row is one relative folder path, split at
 * backslashes into "Level N" columns. The grid can be filled in three ways: from the environment's
 * stored folders when the form is shown, from a recursive scan under a chosen root, or from the
 * sub-root folders passed in. All three routes write into one shared DataTable, whose columns grow
 * to fit the deepest path, unless the check box is cleared before a scan, which starts a new
 * table. When OK is pressed, each selected cell becomes a path made of its row's cells from the
 * first column up to that cell, and these paths are merged, without duplicates, into the
 * environment's folder list.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Bratenix.ChaosProjectKernal;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace PWwrapper.FunctionCalls.Forms
{
    public class FoldersAddForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Its Folders list is read when the form is shown and rewritten by the OK handler.
        /// </summary>
        XMLEnvironment    _env                    = null;
        /// <summary>
        /// Backing table for the grid; columns are only ever added, so rows from different sources
        /// build up until a scan replaces the table.
        /// </summary>
        DataTable         _dt                     = new DataTable();
        /// <summary>
        /// Only each entry's SubRootFolder is read, by the loaded-files button.
        /// </summary>
        BindingList<FolderInfo> _folderAndFilesToProcess;
        Project           _project                = null;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraGrid.GridControl gridControlFolders;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFolders;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGridFolders;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSelectRootFolder;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOK;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSelectRootFolder;
        private DevExpress.XtraEditors.CheckEdit checkEditAddFolders;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAddNewOnes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupHint;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemInfo1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemInfo2;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItemInfo3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLoadedFiles;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLoadedFiles;

        /// <summary>
        /// InitializeComponent must run first, because the caption assignments below touch controls
        /// it creates.
        /// </summary>
        public FoldersAddForm(Project project, XMLEnvironment env, BindingList<FolderInfo> folderAndFilesToProcess)
        {
            InitializeComponent();
            _env    = env;
            _folderAndFilesToProcess = folderAndFilesToProcess;
            _project = project;

            Text                                = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_ADD;
            simpleButtonSelectRootFolder.Text   = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_SELECT_ROOT_FOLDER;
            simpleButtonLoadedFiles.Text        = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_SELECT_LOADED_FILES;
            checkEditAddFolders.Text            = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_ADD_NEW_ONES;
            simpleButtonCancel.Text             = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_CANCEL;

            layoutControlGroupHint.Text         = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_HINT;
            simpleLabelItemInfo1.Text           = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_ADD_FOLDER_HELP1;
            simpleLabelItemInfo2.Text           = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_ADD_FOLDER_HELP2;
            simpleLabelItemInfo3.Text           = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_ADD_FOLDER_HELP3;
        }
        private void FoldersAddForm_Shown(object sender, EventArgs e)
        {
            // The add-new-ones option stays disabled unless at least one stored folder was loaded.
            layoutControlItemAddNewOnes.Enabled = false;
            // ToList copies the list; a null Folders returns before binding, leaving the grid
            // empty.
            List<string>  clippedPath = _env.Folders?.ToList();             
            if (clippedPath == null) return;

            // Columns must exist before rows are added, because DataTable.Rows.Add throws when
            // given more values than there are columns.
            int columnCount = GetColumnMaxCount(clippedPath);
            CreateColumnsInDataTable(_dt, columnCount);
            AddRowsToDataTable(_dt, clippedPath);

            gridControlFolders.DataSource = _dt;
            // PopulateColumns rebuilds the grid columns from the table, so newly added Level
            // columns appear.
            gridViewFolders.PopulateColumns();
            gridViewFolders.BestFitColumns();

            if (clippedPath.Count > 0) layoutControlItemAddNewOnes.Enabled = true;
        }

        private void simpleButtonSelectRootFolder_Click(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.XtraFolderBrowserDialog    folderDialog = new XtraFolderBrowserDialog();

            folderDialog.SelectedPath = _project.Path;
            if (folderDialog.ShowDialog() == DialogResult.Cancel) return;

            // With the box cleared, a fresh table drops earlier rows and columns; checked (the
            // designer default), the scan result is appended to the current table.
            if (checkEditAddFolders.CheckState == System.Windows.Forms.CheckState.Unchecked) _dt = new DataTable();

            string[] filter = new[] { "*.*"};
            string[] folderPaths = null;

            try
            {
                // The single "*.*" pattern makes the scan return every folder below the root at
                // any depth; exceptions are rethrown unchanged.
                folderPaths = filter.SelectMany(f => GetDirectoriesSkippingUnreadable(folderDialog.SelectedPath, f)).ToArray();
            }
            catch (Exception ex)
            {
                throw;
            }
            // A root with no readable subfolders becomes the only entry, which
            // GetClippedPathAsList turns into the root's own name.
            if (folderPaths.Length == 0) folderPaths = new[] { folderDialog.SelectedPath };
            
            // For example, root C:\Data with C:\Data\A and C:\Data\A\B gives "A" and "A\B", and
            // therefore two columns.
            List<string> clippedPath = GetClippedPathAsList(folderDialog.SelectedPath, folderPaths);
            int          columnCount = GetColumnMaxCount(clippedPath);

            CreateColumnsInDataTable(_dt, columnCount);
            AddRowsToDataTable(_dt, clippedPath);

            gridControlFolders.DataSource = _dt;
            gridViewFolders.PopulateColumns();
            gridViewFolders.BestFitColumns();
        }
        /// <summary>
        /// Walks the tree depth-first with an explicit stack instead of recursion. Each folder is
        /// listed twice: once with the pattern, to collect matches, and once unfiltered, so the
        /// descent does not depend on the pattern. A folder that throws UnauthorizedAccessException
        /// is skipped together with its whole subtree. The root itself is not in the result, and
        /// results come back in stack order, not sorted.
        /// </summary>
        private static List<string> GetDirectoriesSkippingUnreadable(string root, string pattern)
        {
            List<string>  result  = new List<string>();
            Stack<string> pending = new Stack<string>();
            pending.Push(root);

            while (pending.Count > 0)
            {
                string   current = pending.Pop();
                string[] matched;
                string[] subDirs;
                try
                {
                    matched = Directory.GetDirectories(current, pattern);
                    subDirs = Directory.GetDirectories(current);
                }
                catch (UnauthorizedAccessException)
                {
                    continue;
                }
                result.AddRange(matched);
                foreach (string dir in subDirs) pending.Push(dir);
            }
            return result;
        }
        private void AddRowsToDataTable(DataTable dt, List<string> clippedPath)
        {
            if (dt == null || clippedPath == null) return;

            for (int i = 0; i < clippedPath.Count; i++)
            {
                // Empty pieces are dropped, so "A\B\" yields Level 0 = "A" and Level 1 = "B";
                // columns beyond a row's length stay empty.
                string[] row = clippedPath[i].Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                dt.Rows.Add(row);
            }
        }
        /// <summary>
        /// Names run from "Level 0" to "Level n-1". Existing names are skipped, so a repeat call
        /// with an equal or smaller count changes nothing and a larger count adds only the missing
        /// levels.
        /// </summary>
        private void CreateColumnsInDataTable(DataTable dt, int columnCount)
        {
            if (dt == null) return;

            for (int index = 0; index < columnCount; index++)
            {
                string columnName = "Level " + index;
                if (dt.Columns.Contains(columnName) == false) dt.Columns.Add(columnName, typeof(string));
            }
        }
        private List<string> GetClippedPathAsList(string rootPath, string[] dirArray)
        {
            List<string>  clippedPath = new List<string>();

            for (int i = 0; i < dirArray.Length; i++)
            {
                string    clippedDir = "";

                // Every other entry is assumed to start with rootPath followed by one separator,
                // which the Substring removes.
                if (dirArray[i] == rootPath) clippedDir = Path.GetFileNameWithoutExtension(rootPath);
                else                         clippedDir = dirArray[i].Substring(rootPath.Length + 1);

                if (clippedDir != "") clippedPath.Add(clippedDir);
            }
            return clippedPath;
        }
        /// <summary>
        /// Counts backslashes plus one for each path: "A\B\C" gives 3. A stored path like "A\B\"
        /// also gives 3, while AddRowsToDataTable fills only 2 cells from it. A null or empty list
        /// gives 0.
        /// </summary>
        private int GetColumnMaxCount(List<string> clippedPath)
        {
            if (clippedPath == null) return 0;
            int          columnCount = 0;

            foreach (string path in clippedPath)
            {
                int curCount = path.Count(x => x == '\\') + 1;
                if (curCount > columnCount) columnCount = curCount;
            }
            return columnCount;
        }

        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Base.GridCell[] cells = gridViewFolders.GetSelectedCells();
            string path = "";

            for (int row = 0; row < cells.Length; row++)
            {
                path = "";
                int colIndex = 0;

                // Concatenates the row's cells from column 0 through the selected cell's column,
                // each followed by a backslash. For example, row A|B|C with a cell selected in
                // Level 1 gives "A\B\". The loop bound is a visible index, but columns are looked
                // up by collection position, so the two orders have to agree.
                while (colIndex < cells[row].Column.VisibleIndex + 1)
                {
                    string rowValue = gridViewFolders.GetRowCellDisplayText(cells[row].RowHandle, gridViewFolders.Columns[colIndex]);
                    if (cells.Count() > 1)
                    {
                        if (colIndex < cells[row].Column.VisibleIndex + 1) path += rowValue + "\\";
                        else                                                                                path += rowValue;
                    }
                    else path += rowValue + "\\";
                    colIndex++;
                }
                // The list is created lazily on the first selection, and every added entry is
                // forced to end with a separator.
                if (_env.Folders == null) _env.Folders = new BindingList<string>();
                if (path.EndsWith("\\") == false) path += "\\";
                _env.Folders.Add(path);
            }
            if (_env.Folders != null)
            {
                // Distinct keeps the first occurrence of each entry in order. Because a new
                // BindingList replaces the old one, anything still holding the previous instance
                // does not see the merge.
                BindingList<string> folders = new BindingList<string>(_env.Folders.Distinct().ToList());                
                _env.Folders = folders;
            }            
        }

        private void gridViewFolders_Click(object sender, EventArgs e)
        {
            // The OK item starts disabled in the designer, and only this handler and the
            // focused-row handler turn it on.
            layoutControlItemOK.Enabled = true;
        }

        private void gridViewFolders_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            layoutControlItemOK.Enabled = true;
        }

        /// <summary>
        /// Appends each SubRootFolder as a row to the current table without clearing it, whatever
        /// the check box says.
        /// </summary>
        private void simpleButtonLoadedFiles_Click(object sender, EventArgs e)
        {
            List<string> rows = new List<string>();
            foreach (FolderInfo folderInfo in _folderAndFilesToProcess)
            {
                rows.Add(folderInfo.SubRootFolder);
            }
            int  max = GetColumnMaxCount(rows);

            CreateColumnsInDataTable(_dt, max);
            AddRowsToDataTable(_dt, rows);

            gridControlFolders.DataSource = _dt;
            gridViewFolders.PopulateColumns();
            gridViewFolders.BestFitColumns();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the layout, this sets the grid to read-only with multi-cell selection, the check
        /// box to checked, and the OK and add-new-ones items to disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoldersAddForm));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonLoadedFiles = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditAddFolders = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButtonSelectRootFolder = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlFolders = new DevExpress.XtraGrid.GridControl();
            this.gridViewFolders = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemGridFolders = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSelectRootFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAddNewOnes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupHint = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItemInfo1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemInfo2 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemInfo3 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItemOK = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemLoadedFiles = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAddFolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectRootFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAddNewOnes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemInfo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemInfo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemInfo3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLoadedFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.simpleButtonLoadedFiles);
            this.layoutControl1.Controls.Add(this.checkEditAddFolders);
            this.layoutControl1.Controls.Add(this.simpleButtonSelectRootFolder);
            this.layoutControl1.Controls.Add(this.gridControlFolders);
            this.layoutControl1.Controls.Add(this.simpleButtonOK);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(826, 204, 873, 630);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(644, 400);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // simpleButtonLoadedFiles
            // 
            this.simpleButtonLoadedFiles.Location = new System.Drawing.Point(486, 38);
            this.simpleButtonLoadedFiles.Name = "simpleButtonLoadedFiles";
            this.simpleButtonLoadedFiles.Size = new System.Drawing.Size(146, 22);
            this.simpleButtonLoadedFiles.StyleController = this.layoutControl1;
            this.simpleButtonLoadedFiles.TabIndex = 8;
            this.simpleButtonLoadedFiles.Text = "Select Loaded Files";
            this.simpleButtonLoadedFiles.Click += new System.EventHandler(this.simpleButtonLoadedFiles_Click);
            // 
            // checkEditAddFolders
            // 
            this.checkEditAddFolders.EditValue = true;
            this.checkEditAddFolders.Location = new System.Drawing.Point(486, 64);
            this.checkEditAddFolders.Name = "checkEditAddFolders";
            this.checkEditAddFolders.Properties.Caption = "Add new ones";
            this.checkEditAddFolders.Size = new System.Drawing.Size(146, 20);
            this.checkEditAddFolders.StyleController = this.layoutControl1;
            this.checkEditAddFolders.TabIndex = 7;
            // 
            // simpleButtonSelectRootFolder
            // 
            this.simpleButtonSelectRootFolder.Location = new System.Drawing.Point(486, 12);
            this.simpleButtonSelectRootFolder.Name = "simpleButtonSelectRootFolder";
            this.simpleButtonSelectRootFolder.Size = new System.Drawing.Size(146, 22);
            this.simpleButtonSelectRootFolder.StyleController = this.layoutControl1;
            this.simpleButtonSelectRootFolder.TabIndex = 1;
            this.simpleButtonSelectRootFolder.Text = "Select Root Folder";
            this.simpleButtonSelectRootFolder.Click += new System.EventHandler(this.simpleButtonSelectRootFolder_Click);
            // 
            // gridControlFolders
            // 
            this.gridControlFolders.Location = new System.Drawing.Point(12, 12);
            this.gridControlFolders.MainView = this.gridViewFolders;
            this.gridControlFolders.Name = "gridControlFolders";
            this.gridControlFolders.Size = new System.Drawing.Size(470, 290);
            this.gridControlFolders.TabIndex = 4;
            this.gridControlFolders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFolders});
            // 
            // gridViewFolders
            // 
            this.gridViewFolders.GridControl = this.gridControlFolders;
            this.gridViewFolders.Name = "gridViewFolders";
            this.gridViewFolders.OptionsBehavior.ReadOnly = true;
            this.gridViewFolders.OptionsSelection.MultiSelect = true;
            this.gridViewFolders.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridViewFolders.OptionsView.ColumnAutoWidth = false;
            this.gridViewFolders.OptionsView.ShowGroupPanel = false;
            this.gridViewFolders.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewFolders_FocusedRowChanged);
            this.gridViewFolders.Click += new System.EventHandler(this.gridViewFolders_Click);
            // 
            // simpleButtonOK
            // 
            this.simpleButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonOK.Location = new System.Drawing.Point(486, 365);
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.Size = new System.Drawing.Size(66, 23);
            this.simpleButtonOK.StyleController = this.layoutControl1;
            this.simpleButtonOK.TabIndex = 5;
            this.simpleButtonOK.Text = "OK";
            this.simpleButtonOK.Click += new System.EventHandler(this.simpleButtonOK_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Location = new System.Drawing.Point(566, 365);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(66, 23);
            this.simpleButtonCancel.StyleController = this.layoutControl1;
            this.simpleButtonCancel.TabIndex = 6;
            this.simpleButtonCancel.Text = "Cancel";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlItemGridFolders,
            this.layoutControlItemSelectRootFolder,
            this.layoutControlItemAddNewOnes,
            this.layoutControlGroupHint,
            this.layoutControlItemOK,
            this.emptySpaceItem3,
            this.layoutControlItem3,
            this.layoutControlItemLoadedFiles});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(644, 400);
            this.Root.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(474, 76);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(150, 277);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemGridFolders
            // 
            this.layoutControlItemGridFolders.Control = this.gridControlFolders;
            this.layoutControlItemGridFolders.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemGridFolders.Name = "layoutControlItemGridFolders";
            this.layoutControlItemGridFolders.Size = new System.Drawing.Size(474, 294);
            this.layoutControlItemGridFolders.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemGridFolders.TextVisible = false;
            // 
            // layoutControlItemSelectRootFolder
            // 
            this.layoutControlItemSelectRootFolder.Control = this.simpleButtonSelectRootFolder;
            this.layoutControlItemSelectRootFolder.Location = new System.Drawing.Point(474, 0);
            this.layoutControlItemSelectRootFolder.Name = "layoutControlItemSelectRootFolder";
            this.layoutControlItemSelectRootFolder.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItemSelectRootFolder.Text = "Select Root Folder";
            this.layoutControlItemSelectRootFolder.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSelectRootFolder.TextVisible = false;
            // 
            // layoutControlItemAddNewOnes
            // 
            this.layoutControlItemAddNewOnes.Control = this.checkEditAddFolders;
            this.layoutControlItemAddNewOnes.Enabled = false;
            this.layoutControlItemAddNewOnes.Location = new System.Drawing.Point(474, 52);
            this.layoutControlItemAddNewOnes.Name = "layoutControlItemAddNewOnes";
            this.layoutControlItemAddNewOnes.Size = new System.Drawing.Size(150, 24);
            this.layoutControlItemAddNewOnes.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAddNewOnes.TextVisible = false;
            // 
            // layoutControlGroupHint
            // 
            this.layoutControlGroupHint.ExpandButtonVisible = true;
            this.layoutControlGroupHint.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleLabelItemInfo1,
            this.simpleLabelItemInfo2,
            this.simpleLabelItemInfo3});
            this.layoutControlGroupHint.Location = new System.Drawing.Point(0, 294);
            this.layoutControlGroupHint.Name = "layoutControlGroupHint";
            this.layoutControlGroupHint.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupHint.Size = new System.Drawing.Size(474, 86);
            this.layoutControlGroupHint.Text = "Hint";
            // 
            // simpleLabelItemInfo1
            // 
            this.simpleLabelItemInfo1.AllowHotTrack = false;
            this.simpleLabelItemInfo1.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItemInfo1.Name = "simpleLabelItemInfo1";
            this.simpleLabelItemInfo1.Size = new System.Drawing.Size(460, 17);
            this.simpleLabelItemInfo1.Text = "To select a folder, select the cell with the last folder in the path";
            this.simpleLabelItemInfo1.TextSize = new System.Drawing.Size(360, 13);
            // 
            // simpleLabelItemInfo2
            // 
            this.simpleLabelItemInfo2.AllowHotTrack = false;
            this.simpleLabelItemInfo2.Location = new System.Drawing.Point(0, 17);
            this.simpleLabelItemInfo2.Name = "simpleLabelItemInfo2";
            this.simpleLabelItemInfo2.Size = new System.Drawing.Size(460, 17);
            this.simpleLabelItemInfo2.Text = "One or more cells can be selected";
            this.simpleLabelItemInfo2.TextSize = new System.Drawing.Size(360, 13);
            // 
            // simpleLabelItemInfo3
            // 
            this.simpleLabelItemInfo3.AllowHotTrack = false;
            this.simpleLabelItemInfo3.Location = new System.Drawing.Point(0, 34);
            this.simpleLabelItemInfo3.Name = "simpleLabelItemInfo3";
            this.simpleLabelItemInfo3.Size = new System.Drawing.Size(460, 17);
            this.simpleLabelItemInfo3.Text = "For easier selection, filtering can be done via column headings (funnel icon)";
            this.simpleLabelItemInfo3.TextSize = new System.Drawing.Size(360, 13);
            // 
            // layoutControlItemOK
            // 
            this.layoutControlItemOK.Control = this.simpleButtonOK;
            this.layoutControlItemOK.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemOK.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItemOK.Enabled = false;
            this.layoutControlItemOK.Location = new System.Drawing.Point(474, 353);
            this.layoutControlItemOK.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.Name = "layoutControlItemOK";
            this.layoutControlItemOK.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemOK.Text = "layoutControlItem1";
            this.layoutControlItemOK.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemOK.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOK.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem3.Location = new System.Drawing.Point(544, 353);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.Text = "emptySpaceItem1";
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.simpleButtonCancel;
            this.layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem3.Location = new System.Drawing.Point(554, 353);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Text = "layoutControlItem2";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItemLoadedFiles
            // 
            this.layoutControlItemLoadedFiles.Control = this.simpleButtonLoadedFiles;
            this.layoutControlItemLoadedFiles.Location = new System.Drawing.Point(474, 26);
            this.layoutControlItemLoadedFiles.Name = "layoutControlItemLoadedFiles";
            this.layoutControlItemLoadedFiles.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItemLoadedFiles.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemLoadedFiles.TextVisible = false;
            // 
            // FoldersAddForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 400);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("FoldersAddForm.IconOptions.SvgImage")));
            this.Name = "FoldersAddForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Folders ";
            this.Shown += new System.EventHandler(this.FoldersAddForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAddFolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectRootFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAddNewOnes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemInfo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemInfo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemInfo3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLoadedFiles)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
