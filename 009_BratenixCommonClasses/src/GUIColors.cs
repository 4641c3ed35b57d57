/*
 * Reads colors from the active DevExpress skin of the default look-and-feel so controls can be
 * drawn in disabled or highlighted states that match the current theme. The ref-pair methods fill
 * text and back colors in one call, while the Set methods each return one color. Which text color
 * a disabled control gets depends on substrings of the skin name.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System.Drawing;

namespace Bratenix.Common.Classes
{
    public static class GUIColors
    {
        public static void GetSkinColorsDisable(ref Color textColor, ref Color backColor)
        {
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            // Skins whose names contain "Dark" or "Black" get the disabled-text color, except the
            // exact name "Office 2013 Dark Gray", which keeps the normal control text.
            if((skin.Name.Contains("Dark") || skin.Name.Contains("Black")) && skin.Name != "Office 2013 Dark Gray" )
            {
                textColor = skin.Colors.GetColor(CommonColors.DisabledText); // works well for ToolTips, better visibility for darter gray skin
            }
            else
            {
                textColor = skin.Colors.GetColor(CommonColors.ControlText);
            }
            backColor = skin.Colors.GetColor(CommonColors.DisabledControl);
        }

        public static void GetSkinColorsHighlight(ref Color textColor, ref Color backColor)
        {
            SkinColors skinColors = CommonSkins.GetSkin(UserLookAndFeel.Default).Colors;
            textColor = skinColors.GetColor(CommonColors.HighlightText);
            backColor = skinColors.GetColor(CommonColors.Highlight);
        }

        public static Color SetHighlightForeColor()
        {
            return CommonSkins.GetSkin(UserLookAndFeel.Default).Colors.GetColor(CommonColors.HighlightText);
        }

        public static Color SetHighlightBackColor()
        {
            return CommonSkins.GetSkin(UserLookAndFeel.Default).Colors.GetColor(CommonColors.Highlight);
        }

        public static Color SetDisabledBackColor()
        {
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel);
            return skin.Colors[CommonColors.DisabledControl];
        }

        public static Color SetDisabledForeColor()
        {
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel);

            // No skin is excluded here, so "Office 2013 Dark Gray" returns DisabledText, unlike
            // GetSkinColorsDisable.
            if (!skin.Name.Contains("Dark"))
            {
                if (!skin.Name.Contains("Black"))
                {
                    return skin.Colors[CommonColors.ControlText];
                }
            }
            return skin.Colors[CommonColors.DisabledText];
        }
    }
}
