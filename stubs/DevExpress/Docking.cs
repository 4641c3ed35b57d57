// Stand-in for DevExpress (dock panels): a DockPanel in an auto-hide strip slides out when asked or clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
    public class DockPanelCancelEventArgs : CancelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
    }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager(IContainer container) { container?.Add(this); }
        /// <summary>
        /// Form and TopZIndexControls are only stored; DevExpress's DockManager docks its panels in
        /// Form and keeps the listed controls above them.
        /// </summary>
        public ContainerControl Form { get; set; }
        public List<AutoHideContainer> AutoHideContainers { get; } = new List<AutoHideContainer>();
        public List<string> TopZIndexControls { get; } = new List<string>();
        public void BeginInit() { }
        public void EndInit() { }
    }

    // The strip at the form's edge; a click on it slides its panel out or back in.
    public class AutoHideContainer : Panel
    {
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            foreach (Control c in Controls)
                if (c is DockPanel panel) { if (panel.Expanded) panel.HideSliding(); else panel.ShowSliding(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Control c in Controls)
                if (c is DockPanel panel && !panel.Expanded)
                {
                    e.Graphics.TranslateTransform(Width - 3, 4);
                    e.Graphics.RotateTransform(90);
                    e.Graphics.DrawString(panel.Text, Font, SystemBrushes.ControlText, 0, 0);
                    e.Graphics.ResetTransform();
                }
        }
    }

    public class ControlContainer : Panel { }

    public class DockPanel : Panel
    {
        private DockVisibility _visibility;
        private int _stripWidth;
        internal bool Expanded;

        /// <summary>
        /// Setting Dock only stores the value; in DevExpress it docks the panel to that side or
        /// floats it.
        /// </summary>
        public new DockingStyle Dock { get; set; }
        public Guid ID { get; set; }
        public Size OriginalSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public event DockPanelCancelEventHandler Expanding;

        public DockVisibility Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                Visible = value == DockVisibility.Visible || Expanded;
                if (Parent is AutoHideContainer strip) strip.Visible = value != DockVisibility.Hidden;
                if (value == DockVisibility.Visible) base.Dock = DockStyle.Fill;
            }
        }

        public void ShowSliding()
        {
            var e = new DockPanelCancelEventArgs(this);
            Expanding?.Invoke(this, e);
            if (e.Cancel || !(Parent is AutoHideContainer strip)) return;
            Expanded = true;
            _stripWidth = strip.Width;
            strip.Width = Math.Max(OriginalSize.Width, _stripWidth);
            base.Dock = DockStyle.Fill;
            Visible = true;
        }

        internal void HideSliding()
        {
            Expanded = false;
            Visible = false;
            if (Parent is AutoHideContainer strip) { strip.Width = _stripWidth; strip.Invalidate(); }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (Expanded) HideSliding();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Dock = DockStyle.Fill;
        }
    }
}
