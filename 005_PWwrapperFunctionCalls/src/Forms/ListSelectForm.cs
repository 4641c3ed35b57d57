/*
 * The base dialog of the pick-one forms: a list bound to the given items fills the window above a
 * bottom bar with OK and Cancel. Enter and a double-click on the list both close it with OK.
 */
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// A list to pick one item from, with OK and Cancel; the dialogs below show their items in it.
    /// </summary>
    public class ListSelectForm : XtraForm
    {
        protected ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public ListSelectForm(string title, IList items, string displayMember = "")
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(360, 420);
            // An empty displayMember shows each item's ToString().
            list.DisplayMember = displayMember;
            list.DataSource = items;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new SimpleButton { Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_CANCEL, DialogResult = DialogResult.Cancel };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
            // With RightToLeft flow, the first-added Cancel sits at the right edge and OK sits to
            // its left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // The list is added before the bar, so it is docked last and fills only the space
            // above the bar.
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            list.DoubleClick += (s, e) => DialogResult = DialogResult.OK;
        }
    }
}
