/*
 * Shows a sorted value list read-only. Each key becomes a Value cell and its text a Description
 * cell, under a label joining label and source, such as "Status: Environment".
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Shows the values of an attribute's value list, with the source it came from.
    /// </summary>
    public class PWValueListForm : XtraForm
    {
        public PWValueListForm(int projectId, AttributesOnEnvironment attributes, SortedList<string, string> valueList, BratenixDocument.AdditionalValues additionalValues, string label, string title, string source, int environmentId = -1, int tableId = -1, int columnId = -1)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(520, 420);
            // DataGridView binds to public properties, so the pairs are projected into an
            // anonymous type. The rows keep the SortedList's key order.
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = valueList.Select(v => new { Value = v.Key, Description = v.Value }).ToList() };
            Controls.Add(grid);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = label + ": " + source, AutoEllipsis = true });
        }
    }
}
