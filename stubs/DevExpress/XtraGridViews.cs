// Stand-in for DevExpress (grid views): rows of the data source, columns, focus, selection, master-detail and the view events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        internal readonly ViewGrid Grid = new ViewGrid
        {
            VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, Dock = DockStyle.Fill,
            AutoGenerateColumns = false, RowHeadersWidth = 36, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2
        };
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public bool IsDetailView { get; internal set; }
        public string LevelName { get; internal set; }
        public object SourceRow { get; internal set; }
        public string ViewCaption { get; set; }
        public abstract void RefreshData();
        internal abstract void SetDataSource(object dataSource);
        internal abstract void Reload();
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, unlike DevExpress, whose views hold back
        /// updates between the two calls.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    // Mono's DataGridView moves its current cell to the first row when its binding context changes.
    internal class ViewGrid : DataGridView
    {
        internal bool Rebinding;
        internal Action Restore;
        protected override void OnBindingContextChanged(EventArgs e)
        {
            Rebinding = true;
            try { base.OnBindingContextChanged(e); } finally { Rebinding = false; }
            Restore?.Invoke();
        }
    }

    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
        public int FocusedRowHandle { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public GridColumn Column { get; internal set; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; internal set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public class CustomColumnDataEventArgs : EventArgs
    {
        public object Row { get; internal set; }
        public object Value { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public Graphics Graphics { get; internal set; }
        public Rectangle Bounds { get; internal set; }
        public AppearanceObject Appearance { get; internal set; }
        public object CellValue { get; internal set; }
        public string DisplayText { get; set; }
        public object Cell { get; internal set; }
        public bool Handled { get; set; }
    }

    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public Graphics Graphics { get; internal set; }
        public Rectangle Bounds { get; internal set; }
        public bool Handled { get; set; }
    }

    public class ColumnView : BaseView
    {
        internal IList List;
        private PropertyDescriptorCollection _props;
        internal List<int> Rows = new List<int>();
        private int _focused = GridControl.InvalidRowHandle;
        private bool _loading;
        private BaseEdit _editor;

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            Grid.CellValueNeeded += (s, e) => e.Value = GetRowCellValue(e.RowIndex, ColumnAt(e.ColumnIndex));
            Grid.CellValuePushed += (s, e) => { if (Convert.ToString(e.Value) != Convert.ToString(GetRowCellValue(e.RowIndex, ColumnAt(e.ColumnIndex)))) SetRowCellValue(e.RowIndex, ColumnAt(e.ColumnIndex), e.Value); };
            Grid.CurrentCellDirtyStateChanged += (s, e) => { if (Grid.CurrentCell is DataGridViewCheckBoxCell) Grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            Grid.CurrentCellChanged += (s, e) => { if (!_loading && !Grid.Rebinding && Grid.CurrentCell != null) ChangeFocus(Grid.CurrentCell.RowIndex); };
            Grid.Restore = () => { bool loading = _loading; _loading = true; if (_focused >= 0) FocusedRowHandle = _focused; _loading = loading; };
            Grid.SelectionChanged += (s, e) => { if (!_loading) SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs()); };
            Grid.Enter += (s, e) => { if (GridControl != null) GridControl.FocusedView = this; };
            Grid.Click += (s, e) => Click?.Invoke(this, e);
            Grid.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
            Grid.MouseDown += (s, e) => MouseDown?.Invoke(this, new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            Grid.MouseMove += (s, e) => { MouseMove?.Invoke(this, new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta)); GridControl?.RaiseMouseMove(Grid, e); };
            Grid.MouseUp += (s, e) => MouseUp?.Invoke(this, new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            Grid.CellBeginEdit += (s, e) =>
            {
                var column = ColumnAt(e.ColumnIndex);
                var args = new CancelEventArgs(!Editable || column.OptionsColumn.ReadOnly || !column.OptionsColumn.AllowEdit);
                if (!args.Cancel) ShowingEditor?.Invoke(this, args);
                e.Cancel = args.Cancel;
                var item = args.Cancel ? null : EditorFor(e.RowIndex, column);
                if (item == null) return;
                e.Cancel = true;
                OpenEditor(e.RowIndex, column, item);
            };
            Grid.DragOver += (s, e) => GridControl?.RaiseDrag(e, false);
            Grid.DragDrop += (s, e) => GridControl?.RaiseDrag(e, true);
        }

        public GridColumnCollection Columns { get; }
        public int DataRowCount => Rows.Count;
        public int SelectedRowsCount => GetSelectedRows().Length;
        protected virtual bool Editable => true;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CancelEventHandler ShowingEditor;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event EventHandler DataSourceChanged;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseUp;

        internal GridColumn ColumnAt(int index) => index < 0 ? null : Grid.Columns[index].Tag as GridColumn;

        internal override void SetDataSource(object dataSource)
        {
            if (List is IBindingList old) old.ListChanged -= OnListChanged;
            List = dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
            _props = List == null ? null : ListBindingHelper.GetListItemProperties(List);
            if (List is IBindingList bl) bl.ListChanged += OnListChanged;
            if (Columns.Count == 0) PopulateColumns();
            else Reload();
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && Rows.Count == List.Count) Grid.Invalidate();
            else Reload();
        }

        internal bool IsRelation(PropertyDescriptor p) => typeof(IList).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray;
        private bool IsSimpleList => _props == null || _props.Count == 0 || ListBindingHelper.GetListItemType(List) == typeof(string);

        public void PopulateColumns()
        {
            Columns.Clear();
            if (List != null && IsSimpleList) Columns.AddField("Column").Visible = true;
            else if (_props != null)
                foreach (PropertyDescriptor p in _props)
                    if (!IsRelation(p) && p.IsBrowsable)
                        Columns.Add(new GridColumn { FieldName = p.Name, Caption = p.DisplayName != p.Name ? p.DisplayName : Regex.Replace(p.Name, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " "), VisibleIndex = Columns.Count });
            Reload();
        }

        internal override void Reload()
        {
            _loading = true;
            int focused = _focused;
            if (_editor != null) Grid.Controls.Remove(_editor);
            _editor = null;
            Grid.CancelEdit();
            Grid.RowCount = 0;
            SyncColumns();
            Rows = new List<int>();
            if (List != null)
                for (int i = 0; i < List.Count; i++)
                    if (Columns.All(c => c.FilterInfo == null || c.FilterInfo.Fits(GetListValue(i, c))))
                        Rows.Add(i);
            Grid.RowCount = Rows.Count;
            FocusedRowHandle = Rows.Count == 0 ? GridControl.InvalidRowHandle : Math.Min(Math.Max(focused, 0), Rows.Count - 1);
            _loading = false;
            if (Rows.Count > 0) ChangeFocus(_focused, focused);
            else if (focused != GridControl.InvalidRowHandle) ChangeFocus(GridControl.InvalidRowHandle, focused);
        }

        internal void SyncColumns()
        {
            foreach (var dc in Grid.Columns.Cast<DataGridViewColumn>().Where(dc => !Columns.Contains(dc.Tag as GridColumn)).ToList())
                Grid.Columns.Remove(dc);
            var shown = Columns.Where(c => c.VisibleIndex >= 0).OrderBy(BandIndex).ThenBy(c => c.VisibleIndex).ToList();
            foreach (var c in Columns)
            {
                c.Property = _props?.Find(c.FieldName ?? "", false);
                if (c.Shown == null || c.Shown.DataGridView != Grid)
                {
                    c.Shown = c.Property?.PropertyType == typeof(bool) ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                    c.Shown.Tag = c;
                    // Every column is made not sortable, so clicking a header never sorts here,
                    // unlike DevExpress, where header clicks sort by default.
                    c.Shown.SortMode = DataGridViewColumnSortMode.NotSortable;
                    Grid.Columns.Add(c.Shown);
                }
                c.Shown.HeaderText = c.ToString();
                c.Shown.Visible = shown.Contains(c);
            }
            for (int i = 0; i < shown.Count; i++) shown[i].Shown.DisplayIndex = i;
        }

        internal virtual int BandIndex(GridColumn column) => 0;

        // A column given a visible index takes that place; the columns after it move one on.
        internal void MoveColumn(GridColumn column)
        {
            var shown = Columns.Where(c => c != column && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
            if (column.VisibleIndex >= 0) shown.Insert(Math.Min(column.VisibleIndex, shown.Count), column);
            for (int i = 0; i < shown.Count; i++) shown[i].SetVisibleIndex(i);
            SyncColumns();
        }

        public override void RefreshData() => Reload();
        public void RefreshRow(int rowHandle) { if (rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.InvalidateRow(rowHandle); }
        public void RefreshRowCell(int rowHandle, GridColumn column) { if (rowHandle >= 0 && rowHandle < Grid.RowCount && column?.Shown != null) Grid.InvalidateCell(column.Shown.Index, rowHandle); }
        /// <summary>
        /// The argument is ignored and only the open cell edit is refreshed, unlike DevExpress,
        /// which reloads the editor's value from the data source only when the argument is true.
        /// </summary>
        public void RefreshEditor(bool updateEditorValue) => Grid.RefreshEdit();
        internal virtual RepositoryItem EditorFor(int rowHandle, GridColumn column) => column.ColumnEdit;

        // A cell with a repository item is edited in that item's editor, laid over the cell.
        private void OpenEditor(int rowHandle, GridColumn column, RepositoryItem item)
        {
            PostEditor();
            var editor = item.CreateEditor();
            editor.EditValue = GetRowCellValue(rowHandle, column);
            editor.EditValueChanged += (s, e) => { if (_editor == editor) SetRowCellValue(rowHandle, column, editor.EditValue); };
            editor.Leave += (s, e) => PostEditor();
            _editor = editor;
            Grid.Controls.Add(editor); // may lay the columns out anew (auto width), so the cell's bounds are taken after
            editor.Bounds = Grid.GetCellDisplayRectangle(column.Shown.Index, rowHandle, false);
            editor.Focus();
        }

        /// <summary>
        /// This stub always returns true, unlike DevExpress, where PostEditor returns false when
        /// the editor's value fails validation.
        /// </summary>
        public bool PostEditor()
        {
            Grid.EndEdit();
            var editor = _editor;
            _editor = null;
            if (editor != null) Grid.Controls.Remove(editor);
            return true;
        }
        public void BeginUpdate() => Grid.SuspendLayout();
        public void EndUpdate() { Grid.ResumeLayout(); Reload(); }
        public void BestFitColumns() => Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        /// <summary>
        /// This stub removes the sort of the bound IBindingList, unlike DevExpress, which clears
        /// the sort settings of the view's columns and leaves the data source alone.
        /// </summary>
        public void ClearSorting() { if (List is IBindingList bl && bl.SupportsSorting) bl.RemoveSort(); }

        public int FocusedRowHandle
        {
            get => _focused;
            set
            {
                if (value < 0 || value >= Rows.Count || Grid.Columns.Count == 0) { ChangeFocus(value); return; }
                var cell = Grid.CurrentCell?.ColumnIndex >= 0 && Grid.Columns[Grid.CurrentCell.ColumnIndex].Visible ? Grid.CurrentCell.ColumnIndex : Grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible)?.Index ?? -1;
                if (cell < 0) { ChangeFocus(value); return; }
                try { Grid.CurrentCell = Grid[cell, value]; } catch (InvalidOperationException) { }
                ChangeFocus(value);
            }
        }

        private void ChangeFocus(int rowHandle, int? prev = null)
        {
            if ((prev ?? _focused) == rowHandle) return;
            _focused = rowHandle;
            if (!_loading) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(rowHandle));
        }

        public GridColumn FocusedColumn => Grid.CurrentCell == null ? null : ColumnAt(Grid.CurrentCell.ColumnIndex);
        public int GetDataSourceRowIndex(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : GridControl.InvalidRowHandle;
        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count ? List[Rows[rowHandle]] : null;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);

        private object GetListValue(int listIndex, GridColumn column)
        {
            object row = List[listIndex];
            if (column.Property != null) return column.Property.GetValue(row);
            if (IsSimpleList && column.FieldName == "Column") return row;
            var e = new CustomColumnDataEventArgs { Row = row };
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) => rowHandle >= 0 && rowHandle < Rows.Count && column != null ? GetListValue(Rows[rowHandle], column) : null;
        public object GetRowCellValue(int rowHandle, string fieldName) => GetRowCellValue(rowHandle, Columns[fieldName]);

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            var e = new CustomColumnDisplayTextEventArgs { Column = column, DisplayText = column?.ColumnEdit?.GetDisplayText(value) ?? Convert.ToString(value), ListSourceRowIndex = GetDataSourceRowIndex(rowHandle) };
            CustomColumnDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }

        /// <summary>
        /// For a column with neither a matching property nor the simple-list field, the value is
        /// dropped and no event follows, unlike DevExpress, which raises CustomUnboundColumnData
        /// with IsSetData for unbound columns.
        /// </summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (rowHandle < 0 || rowHandle >= Rows.Count || column == null) return;
            int index = Rows[rowHandle];
            if (column.Property != null)
            {
                var type = Nullable.GetUnderlyingType(column.Property.PropertyType) ?? column.Property.PropertyType;
                if (value is string s && type != typeof(string) && type != typeof(object))
                    try { value = s.Length == 0 ? null : TypeDescriptor.GetConverter(type).ConvertFromString(s); }
                    catch (Exception) { RefreshRow(rowHandle); return; }
                column.Property.SetValue(List[index], value == DBNull.Value ? null : value);
            }
            else if (IsSimpleList && column.FieldName == "Column") List[index] = value;
            else return;
            RefreshRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);

        public int LocateByValue(string fieldName, object value)
        {
            for (int h = 0; h < Rows.Count; h++)
                if (Equals(GetRowCellValue(h, fieldName), value)) return h;
            return GridControl.InvalidRowHandle;
        }

        public int[] GetSelectedRows()
        {
            var rows = Grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderBy(r => r).ToArray();
            return rows.Length == 0 && FocusedRowHandle >= 0 ? new[] { FocusedRowHandle } : rows;
        }

        public GridCell[] GetSelectedCells() =>
            Grid.SelectedCells.Cast<DataGridViewCell>().OrderBy(c => c.RowIndex).ThenBy(c => c.ColumnIndex).Select(c => new GridCell(c.RowIndex, ColumnAt(c.ColumnIndex))).ToArray();

        public void SelectRow(int rowHandle) { if (rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.Rows[rowHandle].Selected = true; }
        public void SelectAll() => Grid.SelectAll();

        public void DeleteRow(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= Rows.Count) return;
            var row = List[Rows[rowHandle]];
            if (row is System.Data.DataRowView drv) drv.Delete(); else List.RemoveAt(Rows[rowHandle]);
            if (!(List is IBindingList)) Reload();
        }

        public void DeleteSelectedRows() { foreach (int h in GetSelectedRows().OrderByDescending(h => h)) DeleteRow(h); }

        public void AddNewRow()
        {
            // The new item is ended and committed at once, unlike DevExpress, where AddNewRow
            // leaves the new row in editing until it is posted.
            if (List is IBindingList bl && bl.AllowNew) { var row = bl.AddNew(); (row as IEditableObject)?.EndEdit(); (bl as ICancelAddNew)?.EndNew(bl.Count - 1); }
            else List?.Add(Activator.CreateInstance(ListBindingHelper.GetListItemType(List)));
            if (!(List is IBindingList)) Reload();
            FocusedRowHandle = Rows.Count - 1;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum EditFormBindingMode { Default, Direct, Cached }
    public enum FindPanelBehavior { Default, Filter, Search }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject GroupButton { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class GridOptionsView { public bool ShowGroupPanel { get; set; } = true; public bool ColumnAutoWidth { get; set; } = true; public bool ShowFooter { get; set; } public bool ShowDetailButtons { get; set; } = true; }
    public class GridOptionsBehavior { public bool Editable { get; set; } = true; public bool ReadOnly { get; set; } public DefaultBoolean AllowAddRows { get; set; } }
    public class GridOptionsSelection { public bool MultiSelect { get; set; } public GridMultiSelectMode MultiSelectMode { get; set; } public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceFocusedRow { get; set; } = true; public bool UseIndicatorForSelection { get; set; } = true; }
    public class GridOptionsDetail { public bool AllowOnlyOneMasterRowExpanded { get; set; } public bool SmartDetailHeight { get; set; } }
    public class GridOptionsFind { public bool AlwaysVisible { get; set; } public FindPanelBehavior Behavior { get; set; } }
    public class GridOptionsScrollAnnotations { public DefaultBoolean ShowFocusedRow { get; set; } }
    public class GridOptionsEditForm { public EditFormBindingMode BindingMode { get; set; } }
    public class GridOptionsCustomization { public bool AllowBandMoving { get; set; } = true; public bool AllowColumnMoving { get; set; } = true; public bool AllowQuickHideColumns { get; set; } = true; }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public class RowClickEventArgs : DXMouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public AppearanceObject Appearance { get; internal set; }
    }

    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
    public class MasterRowCanExpandEventArgs : CustomMasterRowEventArgs
    {
        public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
    }

    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
    public class CustomMasterRowEventArgs : EventArgs
    {
        public CustomMasterRowEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
        public int RowHandle { get; }
        public int RelationIndex { get; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public class EditFormShowingEventArgs : EventArgs
    {
        public int RowHandle { get; internal set; }
        public bool Allow { get; set; } = true;
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public GridHitInfo HitInfo { get; internal set; }
        public DXPopupMenu Menu { get; internal set; }
    }

    public class GridView : ColumnView
    {
        private readonly Dictionary<int, GridView> _details = new Dictionary<int, GridView>();
        private readonly GridViewInfo _viewInfo;

        public GridView()
        {
            _viewInfo = new GridViewInfo(this);
            Grid.CellFormatting += OnCellFormatting;
            Grid.CellPainting += OnCellPainting;
            Grid.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex >= 0) RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta), e.RowIndex));
                if (e.Button == MouseButtons.Right && PopupMenuShowing != null) ShowMenu(Grid.PointToClient(Cursor.Position));
            };
            Grid.MouseClick += (s, e) => // Mono's DataGridView raises no RowHeaderMouseClick
            {
                var hit = Grid.HitTest(e.X, e.Y);
                if (hit.Type == DataGridViewHitTestType.RowHeader && OptionsView.ShowDetailButtons && Relations(hit.RowIndex).Count > 0) { if (GetMasterRowExpanded(hit.RowIndex)) CollapseMasterRow(hit.RowIndex); else ExpandMasterRow(hit.RowIndex); }
            };
            Grid.RowPostPaint += (s, e) =>
            {
                if (OptionsView.ShowDetailButtons && Relations(e.RowIndex).Count > 0)
                    TextRenderer.DrawText(e.Graphics, GetMasterRowExpanded(e.RowIndex) ? "-" : "+", Grid.Font, new Rectangle(e.RowBounds.X + Grid.RowHeadersWidth - 14, e.RowBounds.Y, 12, e.RowBounds.Height), Color.Black);
            };
        }

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsScrollAnnotations OptionsScrollAnnotations { get; } = new GridOptionsScrollAnnotations();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public int DefaultRelationIndex => 0;
        protected override bool Editable => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;

        public event RowClickEventHandler RowClick;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowObjectCustomDrawEventHandler CustomDrawFooter;
        /// <summary>
        /// This event is declared but never raised in this stub, unlike DevExpress, which raises it
        /// so handlers can paint row footers.
        /// </summary>
        public event RowObjectCustomDrawEventHandler CustomDrawRowFooter;
        public event MasterRowCanExpandEventHandler MasterRowExpanding;
        public event CustomMasterRowEventHandler MasterRowExpanded;
        public event CustomMasterRowEventHandler MasterRowCollapsed;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        internal override void SetDataSource(object dataSource)
        {
            CollapseAllDetails();
            base.SetDataSource(dataSource);
        }

        internal override void Reload()
        {
            Grid.ReadOnly = !Editable;
            Grid.MultiSelect = OptionsSelection.MultiSelect;
            Grid.SelectionMode = OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            Grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (!Appearance.Row.BackColor.IsEmpty) Grid.DefaultCellStyle.BackColor = Appearance.Row.BackColor;
            if (!Appearance.Empty.BackColor.IsEmpty) Grid.BackgroundColor = Appearance.Empty.BackColor;
            if (Appearance.Row.Font != null) Grid.DefaultCellStyle.Font = Appearance.Row.Font;
            if (Appearance.HeaderPanel.Font != null) Grid.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.Font;
            if (!Appearance.EvenRow.BackColor.IsEmpty) Grid.AlternatingRowsDefaultCellStyle.BackColor = Appearance.EvenRow.BackColor;
            if (GridControl?.MainView == this) { GridControl.Footer.Visible = OptionsView.ShowFooter; GridControl.Footer.Invalidate(); }
            base.Reload();
            if (Grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None && Grid.Columns.Count > 0) BestFitColumns();
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            if (e.RowIndex < 0 || column == null) return;
            if (!(e.Value is bool)) { e.Value = GetRowCellDisplayText(e.RowIndex, column); e.FormattingApplied = true; }
            var cellLook = column.AppearanceCell;
            var appearance = new AppearanceObject { BackColor = cellLook.BackColor.IsEmpty ? e.CellStyle.BackColor : cellLook.BackColor, ForeColor = cellLook.ForeColor.IsEmpty ? e.CellStyle.ForeColor : cellLook.ForeColor, Font = e.CellStyle.Font ?? Grid.Font };
            if (cellLook.TextOptions.HAlignment == HorzAlignment.Center) e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            else if (cellLook.TextOptions.HAlignment == HorzAlignment.Far) e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs { RowHandle = e.RowIndex, Column = column, Appearance = appearance });
            e.CellStyle.BackColor = appearance.BackColor;
            e.CellStyle.ForeColor = appearance.ForeColor;
            e.CellStyle.Font = appearance.Font;
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            if (e.RowIndex < 0 || column == null || CustomDrawCell == null) return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            var appearance = new AppearanceObject { BackColor = selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor, ForeColor = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            var cell = _viewInfo.NewCell(e.RowIndex, column, e.CellBounds);
            string shown = cell.ViewInfo.DisplayText;
            var args = new RowCellCustomDrawEventArgs { RowHandle = e.RowIndex, Column = column, Graphics = e.Graphics, Bounds = e.CellBounds, Appearance = appearance, CellValue = e.Value, DisplayText = Convert.ToString(e.FormattedValue), Cell = cell };
            CustomDrawCell(this, args);
            e.Handled = true;
            if (args.Handled) return;
            using (var back = new SolidBrush(appearance.BackColor)) e.Graphics.FillRectangle(back, e.CellBounds);
            e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
            var text = e.CellBounds;
            var vi = cell.ViewInfo;
            if (vi.ShowErrorIcon && vi.ErrorIcon != null)
            {
                e.Graphics.DrawImage(vi.ErrorIcon, new Rectangle(text.Right - text.Height, text.Y, text.Height - 2, text.Height - 2));
                text.Width -= text.Height;
            }
            if (!(e.Value is bool))
                TextRenderer.DrawText(e.Graphics, vi.DisplayText != shown ? vi.DisplayText : args.DisplayText, appearance.Font ?? Grid.Font, text, appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
                    | (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleRight ? TextFormatFlags.Right : TextFormatFlags.Left));
            else e.Paint(e.CellBounds, DataGridViewPaintParts.ContentForeground);
        }

        internal void DrawFooter(Graphics g, Rectangle bounds)
        {
            var args = new RowObjectCustomDrawEventArgs { Graphics = g, Bounds = bounds };
            CustomDrawFooter?.Invoke(this, args);
            if (!args.Handled) TextRenderer.DrawText(g, ViewCaption ?? "", Grid.Font, bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter);
        }

        private void ShowMenu(Point p)
        {
            var args = new PopupMenuShowingEventArgs { HitInfo = CalcHitInfo(p), Menu = new DXPopupMenu() };
            PopupMenuShowing(this, args);
            if (args.Menu.Items.Count == 0) return;
            var menu = new ContextMenuStrip();
            foreach (var item in args.Menu.Items)
            {
                var menuItem = new ToolStripMenuItem(item.Caption, item.Image) { Enabled = item.Enabled };
                menuItem.Click += (s, e) => item.PerformClick();
                menu.Items.Add(menuItem);
            }
            menu.Show(Grid, p);
        }

        internal override RepositoryItem EditorFor(int rowHandle, GridColumn column)
        {
            var e = new CustomRowCellEditEventArgs { RowHandle = rowHandle, Column = column, RepositoryItem = column.ColumnEdit };
            CustomRowCellEdit?.Invoke(this, e);
            return e.RepositoryItem;
        }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            var local = GridControl == null || Grid.Parent == GridControl ? pt : Grid.PointToClient(GridControl.PointToScreen(pt));
            var hit = Grid.HitTest(local.X, local.Y);
            return new GridHitInfo
            {
                HitPoint = pt,
                RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle,
                Column = ColumnAt(hit.ColumnIndex),
                InRowCell = hit.Type == DataGridViewHitTestType.Cell,
                IsValid = hit.Type != DataGridViewHitTestType.None
            };
        }

        public BaseViewInfo GetViewInfo() => _viewInfo;

        internal List<PropertyDescriptor> Relations(int rowHandle)
        {
            var row = GetRow(rowHandle);
            return row == null || row is string ? new List<PropertyDescriptor>() : TypeDescriptor.GetProperties(row).Cast<PropertyDescriptor>().Where(IsRelation).ToList();
        }

        public int GetRelationIndex(int rowHandle, string relationName) => Relations(rowHandle).FindIndex(p => p.Name == relationName);
        public bool GetMasterRowExpanded(int rowHandle) => _details.ContainsKey(rowHandle);
        public BaseView GetDetailView(int rowHandle, int relationIndex) =>
            _details.TryGetValue(rowHandle, out var view) && view.LevelName == Relations(rowHandle).ElementAtOrDefault(relationIndex)?.Name ? view : null;

        public void ExpandMasterRow(int rowHandle, string relationName) => ExpandMasterRow(rowHandle, GetRelationIndex(rowHandle, relationName));

        public void ExpandMasterRow(int rowHandle, int relationIndex = 0)
        {
            var relation = Relations(rowHandle).ElementAtOrDefault(relationIndex);
            if (relation == null || GetDetailView(rowHandle, relationIndex) != null) return;
            // Handlers cannot stop the expansion here, since these arguments have no Allow
            // property, unlike DevExpress, where setting Allow to false cancels it.
            MasterRowExpanding?.Invoke(this, new MasterRowCanExpandEventArgs(rowHandle, relationIndex));
            if (OptionsDetail.AllowOnlyOneMasterRowExpanded || _details.ContainsKey(rowHandle))
                foreach (int h in _details.Keys.ToList()) CollapseMasterRow(h);
            // The detail is a new GridView with default options, unlike DevExpress, which builds
            // detail views from the pattern view registered for the level.
            var detail = new GridView { IsDetailView = true, LevelName = relation.Name, SourceRow = GetRow(rowHandle), GridControl = GridControl, Name = relation.Name };
            _details[rowHandle] = detail;
            detail.SetDataSource(relation.GetValue(GetRow(rowHandle)));
            GridControl?.OnViewRegistered(detail);
            GridControl?.ShowDetail(detail);
            Grid.InvalidateRow(rowHandle);
            MasterRowExpanded?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, relationIndex));
        }

        public void CollapseMasterRow(int rowHandle)
        {
            if (!_details.TryGetValue(rowHandle, out var detail)) return;
            int relationIndex = GetRelationIndex(rowHandle, detail.LevelName);
            _details.Remove(rowHandle);
            GridControl?.ShowDetail(_details.Values.LastOrDefault());
            GridControl?.OnViewRemoved(detail);
            if (rowHandle < Grid.RowCount) Grid.InvalidateRow(rowHandle);
            MasterRowCollapsed?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, relationIndex));
        }

        public void CollapseAllDetails() { foreach (int h in _details.Keys.ToList()) CollapseMasterRow(h); }

        // The rows as a printed page would show them, in a window (no printer is needed).
        public void ShowPrintPreview()
        {
            var shown = Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
            var lines = new[] { string.Join("\t", shown) }.Concat(Enumerable.Range(0, DataRowCount).Select(h => string.Join("\t", shown.Select(c => GetRowCellDisplayText(h, c)))));
            var page = new Bitmap(827, 1169);
            using (var g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                g.DrawString(string.Join(Environment.NewLine, lines), Grid.Font, Brushes.Black, new RectangleF(50, 50, 727, 1069));
            }
            using (var preview = new Form { Text = ViewCaption ?? Name, Size = new Size(870, 900), AutoScroll = true })
            {
                preview.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.AutoSize });
                preview.ShowDialog(GridControl?.FindForm());
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class BaseViewInfo { }

    public class GridHitInfo
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public Point HitPoint { get; internal set; }
        public bool InRowCell { get; internal set; }
        public bool IsValid { get; internal set; }
    }

    public class GridRowInfo
    {
        public Rectangle Bounds { get; internal set; }
    }

    public class GridCellInfo
    {
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
        public Rectangle Bounds { get; internal set; }
        public BaseEditViewInfo ViewInfo { get; internal set; }
    }

    public class GridViewInfo : BaseViewInfo
    {
        private readonly GridView _view;
        private GridCellInfo _painting;
        internal GridViewInfo(GridView view) { _view = view; }

        internal GridCellInfo NewCell(int rowHandle, GridColumn column, Rectangle bounds) => _painting = Cell(rowHandle, column, bounds);

        private GridCellInfo Cell(int rowHandle, GridColumn column, Rectangle bounds) =>
            new GridCellInfo { RowHandle = rowHandle, Column = column, Bounds = bounds, ViewInfo = new BaseEditViewInfo(column.ColumnEdit ?? new RepositoryItem()) { EditValue = _view.GetRowCellValue(rowHandle, column), Bounds = bounds } };

        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            if (_painting != null && _painting.RowHandle == rowHandle && _painting.Column == column) return _painting;
            if (rowHandle < 0 || rowHandle >= _view.Grid.RowCount || column?.Shown?.Visible != true) return null;
            return Cell(rowHandle, column, _view.Grid.GetCellDisplayRectangle(column.Shown.Index, rowHandle, false));
        }

        public GridRowInfo GetGridRowInfo(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= _view.Grid.RowCount || !_view.Grid.Rows[rowHandle].Displayed) return null;
            return new GridRowInfo { Bounds = _view.Grid.GetRowDisplayRectangle(rowHandle, false) };
        }
    }
}
