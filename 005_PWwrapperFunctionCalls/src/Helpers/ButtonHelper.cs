/*
 * Adds buttons along a popup's bottom edge and raises ButtonClick for every button click, with the
 * button as sender. It then lays the buttons out from left to right.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PWwrapper.FunctionCalls.Helpers
{
    /// <summary>
    /// Puts extra buttons into a popup window along its bottom edge and reports their clicks.
    /// </summary>
    public class ButtonHelper
    {
        private readonly List<Control> _buttons = new List<Control>();

        public event EventHandler ButtonClick;

        public void AddButtons(Control popup, Control[] buttons)
        {
            foreach (var button in buttons)
            {
                button.Click += (s, e) => ButtonClick?.Invoke(s, e);
                _buttons.Add(button);
                popup.Controls.Add(button);
                button.BringToFront();
            }
            UpdateButtonsSizeAndLocation(popup);
        }

        public void UpdateButtonsSizeAndLocation(Control popup)
        {
            int x = 2;
            foreach (var button in _buttons)
            {
                if (button.Parent != popup) continue;
                // Each button is 22 pixels high and 10 pixels wider than its preferred width,
                // placed 2 pixels above the bottom and 2 pixels apart. Preferred widths 40 and 60
                // give buttons at x 2 and x 54. Call this again after the popup resizes.
                button.Size = new System.Drawing.Size(button.PreferredSize.Width + 10, 22);
                button.Location = new System.Drawing.Point(x, popup.ClientSize.Height - button.Height - 2);
                x += button.Width + 2;
            }
        }
    }
}
