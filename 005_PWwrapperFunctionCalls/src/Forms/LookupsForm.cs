using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using DevExpress.XtraEditors;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Edits the lookups in place; the caller keeps the list on OK. The settings forms of 005 (project Lookups of a
    /// mapping) and of the add-ins (their Lookups of a property) both open it. A new lookup is typed into the blank row at the
    /// end (Mono's DataGridView fails adding rows to a bound list itself); rows left blank are dropped on closing.
    /// </summary>
    public class LookupsForm : XtraForm
    {
        public LookupsForm(IBindingList lookups, object mapping)
        {
            Text = "Lookups - " + ((mapping as MetaTypeMapping)?.Tag ?? mapping);
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(640, 400);
            void AddBlank() => lookups.Add(Activator.CreateInstance(ListBindingHelper.GetListItemType(lookups)));
            AddBlank();
            var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = lookups, AllowUserToAddRows = false };
            grid.CellValueChanged += (s, e) => { if (e.RowIndex == lookups.Count - 1) AddBlank(); };
            FormClosed += (s, e) =>
            {
                foreach (var blank in lookups.Cast<object>().Where(l => TypeDescriptor.GetProperties(l).Cast<PropertyDescriptor>().All(p => p.PropertyType != typeof(string) || string.IsNullOrEmpty((string)p.GetValue(l)))).ToList())
                    lookups.Remove(blank);
            };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
