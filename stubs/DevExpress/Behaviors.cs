// Stand-in for DevExpress (behaviors): a DragDropBehavior attached to a grid view lets the user move its rows by dragging.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Utils.Behaviors
{
    public interface IViewBehavior
    {
        void Attach(BaseView view);
        void Detach(BaseView view);
    }

    public class BehaviorManager : Component, ISupportInitialize
    {
        private readonly Dictionary<BaseView, IViewBehavior> _attached = new Dictionary<BaseView, IViewBehavior>();
        public BehaviorManager(IContainer container) { container?.Add(this); }

        public void Attach<T>(BaseView view) where T : IViewBehavior, new()
        {
            Detach<T>(view);
            var behavior = new T();
            behavior.Attach(view);
            _attached[view] = behavior;
        }

        /// <summary>
        /// Detach ignores T and removes whatever behavior the view has, and Attach replaces it, so
        /// a view holds one behavior here; DevExpress's BehaviorManager can attach behaviors of
        /// several types to one view.
        /// </summary>
        public void Detach<T>(BaseView view) where T : IViewBehavior
        {
            if (_attached.TryGetValue(view, out var behavior)) behavior.Detach(view);
            _attached.Remove(view);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils.DragDrop
{
    public class DragDropBehavior : DevExpress.Utils.Behaviors.IViewBehavior
    {
        private ColumnView _view;
        private int _downRow = -1;
        private Point _downPoint;

        public void Attach(BaseView view)
        {
            _view = view as ColumnView;
            if (_view == null) return;
            _view.Grid.AllowDrop = true;
            _view.Grid.MouseDown += OnMouseDown;
            _view.Grid.MouseMove += OnMouseMove;
            _view.Grid.DragOver += OnDragOver;
            _view.Grid.DragDrop += OnDragDrop;
        }

        public void Detach(BaseView view)
        {
            if (_view == null) return;
            _view.Grid.MouseDown -= OnMouseDown;
            _view.Grid.MouseMove -= OnMouseMove;
            _view.Grid.DragOver -= OnDragOver;
            _view.Grid.DragDrop -= OnDragDrop;
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            _downRow = _view.Grid.HitTest(e.X, e.Y).RowIndex;
            _downPoint = e.Location;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || _downRow < 0) return;
            var size = SystemInformation.DragSize;
            if (Math.Abs(e.X - _downPoint.X) < size.Width && Math.Abs(e.Y - _downPoint.Y) < size.Height) return;
            _downRow = -1;
            _view.Grid.DoDragDrop(this, DragDropEffects.Move);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DragDropBehavior)) == this) e.Effect = DragDropEffects.Move;
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DragDropBehavior)) != this) return;
            var p = _view.Grid.PointToClient(new Point(e.X, e.Y));
            int target = _view.Grid.HitTest(p.X, p.Y).RowIndex;
            int source = _view.FocusedRowHandle;
            if (target < 0 || source < 0 || target == source) return;
            var list = _view.List;
            int from = _view.Rows[source], to = _view.Rows[target];
            object item = list[from];
            list.RemoveAt(from);
            list.Insert(to, item);
            _view.Reload();
            _view.FocusedRowHandle = target;
        }
    }
}
