// Stand-in for the DevExpress UI library: DevExpress.LookAndFeel, DevExpress.Skins and the Docking2010 button args, written from how this project calls it; skins give the system colours.
using System;
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    public class UserLookAndFeel
    {
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        private string skinName = "Basic";
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public LookAndFeelStyle Style { get { return style; } set { style = value; StyleChanged?.Invoke(this, EventArgs.Empty); } }
        public string SkinName { get { return skinName; } set { skinName = value; StyleChanged?.Invoke(this, EventArgs.Empty); } }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public UserLookAndFeel ActiveLookAndFeel { get { return UseDefaultLookAndFeel && this != Default ? Default : this; } }
        public string ActiveSkinName { get { return ActiveLookAndFeel.SkinName; } }
        public event EventHandler StyleChanged;
        public void UpdateStyleSettings() { StyleChanged?.Invoke(this, EventArgs.Empty); }
    }
}

namespace DevExpress.Skins
{
    using DevExpress.LookAndFeel;

    public static class CommonColors
    {
        public const string ControlText = "ControlText";
        public const string DisabledText = "DisabledText";
        public const string DisabledControl = "DisabledControl";
        public const string HighlightText = "HighlightText";
        public const string Highlight = "Highlight";
    }

    /// <summary>
    /// Colours come only from the system palette, for the five CommonColors names, and any other
    /// name gives Color.Empty whatever the skin; DevExpress takes them from the active skin.
    /// </summary>
    public class SkinColors
    {
        public Color GetColor(string name) { return this[name]; }
        public Color this[string name]
        {
            get
            {
                switch (name)
                {
                    case CommonColors.ControlText: return SystemColors.ControlText;
                    case CommonColors.DisabledText: return SystemColors.GrayText;
                    case CommonColors.DisabledControl: return SystemColors.Control;
                    case CommonColors.HighlightText: return SystemColors.HighlightText;
                    case CommonColors.Highlight: return SystemColors.Highlight;
                    default: return Color.Empty;
                }
            }
        }
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; }
        public SkinColors Colors { get; } = new SkinColors();
    }

    public static class CommonSkins
    {
        /// <summary>
        /// Each call makes a new Skin that carries only the active skin name.
        /// </summary>
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) { return new Skin(lookAndFeel.ActiveSkinName); }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    public class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(object button) { Button = button; }
        public object Button { get; }
    }
    public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);
}
