/*
 * A dialog that asks either for a new document set's name and description or for an existing set's
 * number. The caller reads NewDocSet to know which inputs apply.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Asks for a new document set (name, description) or the id of an existing one.
    /// </summary>
    public class DocSetInputBox : XtraForm
    {
        RadioButton radioNew = new RadioButton { Text = "New document set", Checked = true, AutoSize = true };
        TextBox textName = new TextBox { Width = 300 };
        TextBox textDescription = new TextBox { Width = 300 };
        RadioButton radioExisting = new RadioButton { Text = "Existing document set (ID)", AutoSize = true };
        /// <summary>
        /// The box starts at -1, its minimum, so an untouched box reads -1. The int.MaxValue
        /// maximum keeps the cast in InputExistingDocSetID within int range.
        /// </summary>
        NumericUpDown numberExisting = new NumericUpDown { Minimum = -1, Maximum = int.MaxValue, Value = -1 };

        public DocSetInputBox(int projectId)
        {
            Text = "Document Set";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(360, 300);
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new SimpleButton { Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_CANCEL, DialogResult = DialogResult.Cancel };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            // Both radio buttons sit in the same panel, so WinForms lets only one be checked at a
            // time. The controls stack top-down in this array's order.
            panel.Controls.AddRange(new Control[] { radioNew, new Label { Text = "Name" }, textName, new Label { Text = "Description" }, textDescription, radioExisting, numberExisting, ok, cancel });
            Controls.Add(panel);
            // Enter presses OK and Escape presses Cancel; each button's DialogResult closes the
            // dialog with that result.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The name, description and ID stay readable whatever is checked; only this flag tells
        /// which of them apply.
        /// </summary>
        public bool NewDocSet => radioNew.Checked;
        public string InputValue { get => textName.Text; set => textName.Text = value; }
        public string InputValueDescription { get => textDescription.Text; set => textDescription.Text = value; }
        public int InputExistingDocSetID => (int)numberExisting.Value;
    }
}
