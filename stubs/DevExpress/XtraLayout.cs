// Stand-in for the DevExpress UI library: DevExpress.XtraLayout (a layout control placing captioned controls, groups and empty space), written from how this project calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public Padding(int all) : this(all, all, all, all) { }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum LayoutType { Horizontal, Vertical }
    public class LayoutGroupEventArgs : EventArgs
    {
        public LayoutGroupEventArgs(LayoutControlGroup group) { Group = group; }
        public LayoutControlGroup Group { get; }
    }
    public delegate void LayoutGroupEventHandler(object sender, LayoutGroupEventArgs e);
}

namespace DevExpress.XtraLayout
{
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, UseParentOptionsWithoutCustomSize }
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class LayoutItemImageOptions : ImageOptions
    {
        public ContentAlignment Alignment { get; set; }
    }

    // An item of the layout at its Location and Size inside its group (design units; the control scales them to its size).
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        private string text;
        private LayoutVisibility visibility;
        internal LayoutControlGroup ParentGroup;
        public string Name { get; set; }
        public string Text { get { return text; } set { text = value; Owner?.Relayout(); } }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        /// <summary>
        /// MinSize and MaxSize are stored, but nothing in this stub reads them. In DevExpress,
        /// setting SizeConstraintsType to Custom makes these two values limit the item's size.
        /// </summary>
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public Locations TextLocation { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public bool AllowHotTrack { get; set; }
        public Utils.Padding Padding { get; set; }
        public Utils.Padding Spacing { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public LayoutItemImageOptions ImageOptions { get; } = new LayoutItemImageOptions();
        public LayoutVisibility Visibility { get { return visibility; } set { visibility = value; Owner?.Relayout(); } }
        public bool IsHidden { get { return visibility == LayoutVisibility.Never || visibility == LayoutVisibility.OnlyInCustomization; } }
        public int Width { get { return Size.Width; } set { Size = new Size(value, Size.Height); } }
        public int Height { get { return Size.Height; } set { Size = new Size(Size.Width, value); } }
        internal virtual LayoutControl Owner { get { return ParentGroup?.Owner; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;
        private bool enabled = true;
        public Control Control { get { return control; } set { control = value; if (value != null && !enabled) value.Enabled = false; if (value != null && Owner != null && value.Parent != Owner) Owner.Controls.Add(value); Owner?.Relayout(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; if (control != null) control.Enabled = value; } }
        public ContentAlignment ControlAlignment { get; set; }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
    }

    public class SimpleLabelItem : BaseLayoutItem { }

    public class SimpleSeparator : BaseLayoutItem
    {
        public SimpleSeparator() { TextVisible = false; }
    }

    public class SplitterItem : BaseLayoutItem
    {
        public SplitterItem() { TextVisible = false; }
    }

    public class LayoutGroupItemCollection : IEnumerable<BaseLayoutItem>
    {
        private readonly LayoutControlGroup group;
        private readonly List<BaseLayoutItem> list = new List<BaseLayoutItem>();
        internal LayoutGroupItemCollection(LayoutControlGroup group) { this.group = group; }
        public int Count { get { return list.Count; } }
        public BaseLayoutItem this[int index] { get { return list[index]; } }
        public void Add(BaseLayoutItem item) { item.ParentGroup = group; list.Add(item); if (item is LayoutControlItem li) li.Control = li.Control; group.Owner?.Relayout(); }
        public void AddRange(BaseLayoutItem[] items) { foreach (var item in items) Add(item); }
        public void Remove(BaseLayoutItem item) { list.Remove(item); item.ParentGroup = null; group.Owner?.Relayout(); }
        public IEnumerator<BaseLayoutItem> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        private bool expanded = true;
        internal LayoutControl RootOwner;
        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); }
        public LayoutGroupItemCollection Items { get; }
        public bool Expanded { get { return expanded; } set { if (expanded == value) return; expanded = value; Owner?.OnGroupExpandChanged(this); } }
        public bool ExpandButtonVisible { get; set; }
        public DevExpress.Utils.Controls.ExpandButtonMode ExpandButtonMode { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public LayoutType DefaultLayoutType { get; set; }
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public ImageOptions CaptionImageOptions { get { return ImageOptions; } }
        /// <summary>
        /// CustomButtonClick is never raised in this stub. DevExpress raises it when a custom
        /// button in the group's header is clicked.
        /// </summary>
        public event DevExpress.XtraBars.Docking2010.BaseButtonEventHandler CustomButtonClick;
        public event EventHandler Click;
        internal override LayoutControl Owner { get { return RootOwner ?? base.Owner; } }
        internal bool HasCaption { get { return GroupBordersVisible && TextVisible; } }
        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }
    public class OptionsItemText
    {
        public int TextToControlDistance { get; set; }
    }
    public class OptionsFocus
    {
        public bool MoveFocusRightToLeft { get; set; }
    }

    // Places every item of Root at its design place, scaled to the control's width (and height when larger); groups show a caption, a frame
    // and, when they can, expand and collapse on a click of the caption; a collapsed group hides its items and the items below move up.
    public class LayoutControl : ScrollableControl, ISupportInitialize, IStyleController
    {
        private const int CaptionHeight = 22;
        private LayoutControlGroup root;
        private readonly Dictionary<BaseLayoutItem, Label> captions = new Dictionary<BaseLayoutItem, Label>();
        private readonly List<Rectangle> frames = new List<Rectangle>();
        private bool initializing;

        public LayoutControl() { AutoScroll = true; Root = new LayoutControlGroup { GroupBordersVisible = false, TextVisible = false }; }
        public LayoutControlGroup Root
        {
            get { return root; }
            set { if (root != null) root.RootOwner = null; root = value; if (root != null) root.RootOwner = this; Relayout(); }
        }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsFocus OptionsFocus { get; } = new OptionsFocus();
        public event LayoutGroupEventHandler GroupExpandChanged;

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Relayout(); }
        public void BeginUpdate() { initializing = true; }
        public void EndUpdate() { EndInit(); }

        internal void Relayout() { if (!initializing) { PerformLayout(); Invalidate(); } }
        internal void OnGroupExpandChanged(LayoutControlGroup group)
        {
            GroupExpandChanged?.Invoke(this, new LayoutGroupEventArgs(group));
            Relayout();
        }

        private readonly Dictionary<BaseLayoutItem, int> heights = new Dictionary<BaseLayoutItem, int>(), tops = new Dictionary<BaseLayoutItem, int>();

        // Space between a group's frame and its items, from the design sizes (the caption band on top).
        private static Point Inset(LayoutControlGroup group)
        {
            int w = group.Items.Select(i => i.Location.X + i.Size.Width).DefaultIfEmpty(0).Max();
            int h = group.Items.Select(i => i.Location.Y + i.Size.Height).DefaultIfEmpty(0).Max();
            int x = Math.Max(0, (group.Size.Width - w) / 2);
            return group.HasCaption ? new Point(x, Math.Min(40, Math.Max(CaptionHeight, group.Size.Height - h - x))) : new Point(x, Math.Max(0, (group.Size.Height - h) / 2));
        }

        // Height the item takes now (a group grows to hold its items when expanded, shrinks to its caption when collapsed).
        private int ActualHeight(BaseLayoutItem item)
        {
            var group = item as LayoutControlGroup;
            if (group == null) return item.Size.Height;
            if (group.ExpandButtonVisible && !group.Expanded) return CaptionHeight + 4;
            if (heights.TryGetValue(group, out int known)) return known;
            Point inset = Inset(group);
            int content = group.Items.Where(i => !i.IsHidden).Select(i => Top(group, i) + ActualHeight(i)).DefaultIfEmpty(0).Max();
            return heights[group] = Math.Max(group.Size.Height, content + inset.Y + (group.HasCaption ? inset.X : inset.Y));
        }

        // An item's top inside its group: pushed down as far as the grown items above it that share its columns (never up).
        private int Top(LayoutControlGroup group, BaseLayoutItem item)
        {
            if (tops.TryGetValue(item, out int known)) return known;
            int delta = 0;
            foreach (var other in group.Items)
                if (other != item && !other.IsHidden && other.Location.Y + other.Size.Height <= item.Location.Y
                    && other.Location.X < item.Location.X + item.Size.Width && item.Location.X < other.Location.X + other.Size.Width)
                    delta = Math.Max(delta, Top(group, other) - other.Location.Y + ActualHeight(other) - other.Size.Height);
            return tops[item] = item.Location.Y + delta;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (root == null || initializing || Width == 0) return;
            frames.Clear();
            heights.Clear();
            tops.Clear();
            int designWidth = root.Size.Width > 0 ? root.Size.Width : root.Items.Select(i => i.Location.X + i.Size.Width).DefaultIfEmpty(Width).Max();
            int height = ActualHeight(root);
            // This stub scales every design rectangle by the same factors, taken from the
            // control's width and height. DevExpress instead sizes each item by its own size
            // constraints, so items do not all grow in proportion.
            float sx = (float)Width / designWidth, sy = Math.Max(1f, (float)Height / Math.Max(1, height));
            AutoScrollMinSize = new Size(0, sy > 1 ? 0 : height);
            Point inset = Inset(root);
            PlaceGroup(root, new PointF(inset.X * sx, inset.Y * sy), sx, sy, true);
        }

        private Label Caption(BaseLayoutItem item)
        {
            if (!captions.TryGetValue(item, out Label label))
            {
                label = new Label { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft };
                if (item is LayoutControlGroup g) label.Click += (s, e) => { if (g.ExpandButtonVisible) g.Expanded = !g.Expanded; g.RaiseClick(); };
                captions[item] = label;
                Controls.Add(label);
            }
            return label;
        }

        private void PlaceGroup(LayoutControlGroup group, PointF origin, float sx, float sy, bool visible)
        {
            bool open = visible && (!group.ExpandButtonVisible || group.Expanded);
            foreach (var item in group.Items)
            {
                bool shown = open && !item.IsHidden;
                var rect = new Rectangle((int)(origin.X + item.Location.X * sx), (int)(origin.Y + Top(group, item) * sy), (int)(item.Size.Width * sx), (int)(ActualHeight(item) * (item is LayoutControlGroup g && g.ExpandButtonVisible && !g.Expanded ? 1 : sy)));
                if (item is LayoutControlGroup sub)
                {
                    // Here an expandable group's state shows only as a "- " or "+ " prefix on a
                    // Label caption. DevExpress draws its own expand button in the group header
                    // and does not use a child Label.
                    PlaceCaption(sub, shown && sub.HasCaption, new Rectangle(rect.X + 4, rect.Y + 2, rect.Width - 8, CaptionHeight - 4), (sub.ExpandButtonVisible ? (sub.Expanded ? "- " : "+ ") : "") + sub.Text, sub.AppearanceGroup);
                    if (shown && sub.HasCaption) frames.Add(rect);
                    Point inset = Inset(sub);
                    var inner = new PointF(rect.X + inset.X * sx, rect.Y + inset.Y * (sub.HasCaption ? 1 : sy));
                    PlaceGroup(sub, inner, sx, sy, shown);
                    continue;
                }
                bool withText = item.TextVisible && !string.IsNullOrEmpty(item.Text) && !(item is EmptySpaceItem);
                Rectangle controlRect = rect;
                if (withText)
                {
                    Size textSize = item.TextSize.Width > 0 ? item.TextSize : TextRenderer.MeasureText(item.Text, item.AppearanceItemCaption.Font);
                    Rectangle textRect;
                    if (item is SimpleLabelItem) textRect = rect;
                    else if (item.TextLocation == Locations.Top) { textRect = new Rectangle(rect.X + 2, rect.Y + 2, rect.Width - 4, textSize.Height + 2); controlRect = Rectangle.FromLTRB(rect.X, textRect.Bottom + item.TextToControlDistance, rect.Right, rect.Bottom); }
                    else { textRect = new Rectangle(rect.X + 2, rect.Y, (int)(textSize.Width * Math.Min(1f, sx)) + 2, rect.Height); controlRect = Rectangle.FromLTRB(textRect.Right + item.TextToControlDistance, rect.Y, rect.Right, rect.Bottom); }
                    PlaceCaption(item, shown, textRect, item.Text, item.AppearanceItemCaption);
                    Caption(item).Image = item.ImageOptions.Image;
                    Caption(item).TextAlign = item is SimpleLabelItem ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft;
                }
                else if (captions.ContainsKey(item)) captions[item].Visible = false;
                if (item is LayoutControlItem li && li.Control != null)
                {
                    if (li.Control.Parent != this) Controls.Add(li.Control);
                    controlRect.Inflate(-2, -2);
                    li.Control.Bounds = controlRect;
                    li.Control.Visible = shown;
                }
            }
        }

        private void PlaceCaption(BaseLayoutItem item, bool shown, Rectangle rect, string text, AppearanceObject appearance)
        {
            if (!shown && !captions.ContainsKey(item)) return;
            Label label = Caption(item);
            label.Text = text;
            if (item.ImageOptions.Image != null) label.Text = "     " + text;
            label.Bounds = rect;
            label.Visible = shown;
            appearance.ApplyTo(label);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var frame in frames) { var r = frame; r.Inflate(-1, -1); e.Graphics.DrawRectangle(SystemPens.ControlDark, r); }
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); Relayout(); }
    }
}
