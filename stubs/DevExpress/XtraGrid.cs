// Stand-in for DevExpress (grid control): GridControl with its views, shown through a DataGridView in virtual mode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);
    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view) { View = view; }
        public BaseView View { get; }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        private BaseView _mainView;
        private object _dataSource;
        internal readonly Panel DetailPanel = new Panel { Dock = DockStyle.Bottom, Visible = false };
        internal readonly Panel Footer = new Panel { Dock = DockStyle.Bottom, Height = 22, Visible = false };

        public GridControl()
        {
            Size = new Size(400, 200);
            Controls.Add(DetailPanel);
            Controls.Add(Footer);
            Footer.Paint += (s, e) => (MainView as GridView)?.DrawFooter(e.Graphics, Footer.ClientRectangle);
        }

        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        private ToolTipController _toolTip;
        public ToolTipController ToolTipController { get => _toolTip; set { _toolTip = value; value?.Attach(this); } }
        public BaseView FocusedView { get; set; }
        public event ViewOperationEventHandler ViewRegistered;
        public event ViewOperationEventHandler ViewRemoved;

        public BaseView MainView
        {
            get => _mainView;
            set
            {
                if (_mainView?.Grid != null) Controls.Remove(_mainView.Grid);
                _mainView = value;
                FocusedView = value;
                if (value == null) return;
                value.GridControl = this;
                value.Grid.AllowDrop = AllowDrop;
                Controls.Add(value.Grid);
                value.Grid.BringToFront();
                value.Grid.Paint += (s, e) => OnPaint(e);
                value.SetDataSource(_dataSource);
            }
        }

        public object DataSource
        {
            get => _dataSource;
            set { _dataSource = value; _mainView?.SetDataSource(value); }
        }

        public override bool AllowDrop
        {
            get => base.AllowDrop;
            set { base.AllowDrop = value; if (_mainView != null) _mainView.Grid.AllowDrop = value; }
        }

        public void ForceInitialize() => _mainView?.Reload();
        public void RefreshDataSource() => _mainView?.Reload();
        public void BeginInit() { }
        public void EndInit() { }

        internal void ShowDetail(BaseView view)
        {
            DetailPanel.Controls.Clear();
            if (view != null) { view.Grid.Dock = DockStyle.Fill; DetailPanel.Controls.Add(view.Grid); DetailPanel.Height = Height / 2; }
            DetailPanel.Visible = view != null;
        }

        internal void OnViewRegistered(BaseView view) => ViewRegistered?.Invoke(this, new ViewOperationEventArgs(view));
        internal void OnViewRemoved(BaseView view) => ViewRemoved?.Invoke(this, new ViewOperationEventArgs(view));
        internal void RaiseMouseMove(Control from, MouseEventArgs e) => OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, PointToClient(from.PointToScreen(e.Location)).X, PointToClient(from.PointToScreen(e.Location)).Y, e.Delta));
        internal void RaiseDrag(DragEventArgs e, bool drop) { if (drop) OnDragDrop(e); else OnDragOver(e); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private int _width = 75;
        internal DataGridViewColumn Shown;
        public string FieldName { get; set; }
        private string _caption;
        private int _visibleIndex;
        public string Caption { get => _caption; set { _caption = value; View?.SyncColumns(); } }
        public string Name { get; set; }
        public bool Visible { get => _visibleIndex >= 0; set { if (value != Visible) VisibleIndex = value ? int.MaxValue : -1; } }
        public int VisibleIndex { get => _visibleIndex; set { _visibleIndex = value; View?.MoveColumn(this); } }
        public int Width { get => Shown?.Width ?? _width; set { _width = value; if (Shown != null) Shown.Width = value; } }
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public ColumnFilterInfo FilterInfo { get => _filter; set { _filter = value; View?.Reload(); } }
        private ColumnFilterInfo _filter;
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand _band;
        public DevExpress.XtraGrid.Views.BandedGrid.GridBand OwnerBand { get => _band; set { _band = value; View?.SyncColumns(); } }
        public ColumnView View { get; internal set; }
        internal PropertyDescriptor Property;

        internal void SetVisibleIndex(int index) => _visibleIndex = index;
        public void ClearFilter() => FilterInfo = null;
        public int GetBestWidth()
        {
            if (Shown?.DataGridView == null) return _width;
            int width = Shown.Width; // Mono's GetPreferredWidth gives 5 whatever the cells hold: measure by auto-resizing
            Shown.DataGridView.AutoResizeColumn(Shown.Index, DataGridViewAutoSizeColumnMode.AllCells);
            int best = Shown.Width;
            Shown.Width = width;
            return best;
        }
        public void BestFit() => Width = GetBestWidth();
        public override string ToString() => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
    }

    public class OptionsColumn
    {
        public bool ReadOnly { get; set; }
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView _view;
        internal GridColumnCollection(ColumnView view) { _view = view; }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn AddField(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName, Caption = fieldName, VisibleIndex = -1 };
            Add(column);
            return column;
        }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        protected override void InsertItem(int index, GridColumn item) { item.View = _view; base.InsertItem(index, item); }
    }

    public class ColumnFilterInfo
    {
        private readonly string FilterString;
        public ColumnFilterInfo(string filterString) { FilterString = filterString; }

        // "Field = value": keeps the rows whose field shows that value.
        internal bool Fits(object value)
        {
            var parts = FilterString.Split(new[] { '=' }, 2);
            // Unlike the DevExpress criteria language, this ignores the field name before '=' and
            // compares the value as text with case ignored, and a string with no '=' keeps every
            // row. For example, "Status = 'Open'" keeps rows whose value reads open or OPEN.
            return parts.Length < 2 || string.Equals(Convert.ToString(value), parts[1].Trim().Trim('\''), StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
    public class SelectionChangedEventArgs : EventArgs
    {
    }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// An empty internal class in this stub, whereas DevExpress's CriteriaOperator is a public
    /// class for building and parsing filter criteria.
    /// </summary>
    internal class CriteriaOperator { }
}

namespace DevExpress.XtraGrid.Localization
{
    internal class GridLocalizer { }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    internal class LayoutView { }
}
