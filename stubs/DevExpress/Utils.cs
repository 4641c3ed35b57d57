// Stand-in for the DevExpress UI library: DevExpress.Utils (appearance, tooltips, shortcuts, enums), written from how this project calls it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum ToolTipAnchor { Default, Object, Cursor }
    public enum ContextItemPosition { Default, Left, Right, Center }
    public enum ContextItemPanel { Default, Center }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceObject
    {
        private Font font;
        public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; } }
        public FontStyle FontStyleDelta { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Font GetFont() { return Font; }

        // Puts the values the options switch on onto a plain control.
        public void ApplyTo(Control control)
        {
            if (Options.UseFont && font != null) control.Font = font;
            if (Options.UseBackColor) control.BackColor = BackColor;
            if (Options.UseForeColor) control.ForeColor = ForeColor;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class ImageOptions
    {
        public Image Image { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }
    public class ToolTipTitleItem : ToolTipItem { }

    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public override string ToString() { return string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text)); }
    }
    public class ToolTipItemCollection : System.Collections.Generic.List<ToolTipItem>
    {
        public ToolTipItem Add(string text) { var item = new ToolTipItem { Text = text }; Add(item); return item; }
        public ToolTipTitleItem AddTitle(string text) { var item = new ToolTipTitleItem { Text = text }; Add(item); return item; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        /// <summary>
        /// This stub drops showBeak, iconType and allowHtmlText, which DevExpress uses when it
        /// shows the tip.
        /// </summary>
        public ToolTipControlInfo(object obj, string text, string title, bool showBeak, ToolTipIconType iconType, DefaultBoolean allowHtmlText) : this(obj, text) { Title = title; }
        public object Object { get; }
        public string Text { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point point) { SelectedControl = control; ControlMousePosition = point; }
        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    // Asks its handlers which tip the hovered point of a control shows, and shows it in a plain ToolTip.
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public void Attach(Control control)
        {
            object last = null;
            control.MouseMove += (s, e) =>
            {
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, e.Location);
                GetActiveObjectInfo?.Invoke(this, args);
                object current = args.Info?.Object;
                if (Equals(current, last)) return;
                last = current;
                // The tip is plain text in a WinForms ToolTip, so the beak, icon and HTML
                // formatting of DevExpress tips are never drawn; a super tip is flattened to its
                // item texts joined by new lines.
                string text = args.Info == null ? null : args.Info.SuperTip != null ? args.Info.SuperTip.ToString() : string.IsNullOrEmpty(args.Info.Title) ? args.Info.Text : args.Info.Title + Environment.NewLine + args.Info.Text;
                toolTip.SetToolTip(control, text);
            };
        }
    }

    public class ContextItemAlignmentOptions
    {
        public ContextItemPanel Panel { get; set; }
        public ContextItemPosition Position { get; set; }
    }
    public class ContextItemImageOptions
    {
        public ImageOptions ItemNormal { get; } = new ImageOptions();
    }
    public class SimpleContextButton
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public Guid Id { get; set; }
        public ContextItemAlignmentOptions AlignmentOptions { get; } = new ContextItemAlignmentOptions();
        public ContextItemImageOptions ImageOptionsCollection { get; } = new ContextItemImageOptions();
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(EventArgs e)
        {
            if (e is DXMouseEventArgs dx) return dx;
            var m = e as MouseEventArgs;
            Point p = m != null ? m.Location : Control.MousePosition;
            return new DXMouseEventArgs(m?.Button ?? Control.MouseButtons, m?.Clicks ?? 1, p.X, p.Y, m?.Delta ?? 0);
        }
    }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage { }
}

namespace DevExpress.Utils.Controls
{
    public enum ExpandButtonMode { Normal, Inverted }

    public interface IXtraResizableControl
    {
        bool IsCaptionVisible { get; }
        Size MinSize { get; }
        Size MaxSize { get; }
        event EventHandler Changed;
    }
}
