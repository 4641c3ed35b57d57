using System.ComponentModel;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using DevExpress.XtraEditors;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Edits the lookups in place; the caller keeps the list on OK.
    /// </summary>
    public class LookupsForm : XtraForm
    {
        public LookupsForm(BindingList<Lookup> lookups, MetaTypeMapping mapping)
        {
            Text = "Lookups - " + mapping?.Tag;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(640, 400);
            var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = lookups };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
