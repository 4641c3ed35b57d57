using System.ComponentModel;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using DevExpress.XtraEditors;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Edits the lookups in place; the caller keeps the list on OK. The settings forms of 005 (project Lookups of a
    /// mapping) and of the add-ins (their Lookups of a property) both open it; a BindingList allows new rows.
    /// </summary>
    public class LookupsForm : XtraForm
    {
        public LookupsForm(IBindingList lookups, object mapping)
        {
            Text = "Lookups - " + ((mapping as MetaTypeMapping)?.Tag ?? mapping);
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
