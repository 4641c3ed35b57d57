/*
 * Event handlers of the metadata exchange settings form. They edit the current PropertySet's
 * property list and its default sync direction. Each change to the mapping calls EnableSave(true)
 * so the user can save it. The grid shows the list in its own order, and row handles equal list
 * indices only while the grid is unsorted. That is why the row move clears sorting before it uses
 * handles as indices.
 */
using ChaosDesktopCommonCode.Classes;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ChaosDesktopCommonCode.Forms
{
    public partial class FormMetadataExchangeSettings : XtraForm
    {
        /// <summary>
        /// Moves the selected rows down, the mirror of buttonUp_Click.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            PropertySet set = GetPropertySet();
            // After sorting is cleared, each row handle equals its index in set.Properties, which
            // the move below needs.
            gvMetadataExchangeSettings.ClearSorting();
            if (gvMetadataExchangeSettings.SelectedRowsCount == 0)
                return;

            Property prop = gvMetadataExchangeSettings.GetFocusedRow() as Property;
            if (prop == null)
                return;

            foreach (int selectedIndex in gvMetadataExchangeSettings.GetSelectedRows().Reverse())
            {
                // The last row can't move down. Reaching it ends the loop, and any selected rows
                // not yet handled stay where they are.
                if (selectedIndex == set.Properties.Count - 1)
                    break;

                Property selectedItem = set.Properties[selectedIndex];
                // Removing the row and inserting it one place lower swaps it with its lower
                // neighbour. For example, A,B,C with B at index 1 becomes A,C,B.
                set.Properties.RemoveAt(selectedIndex);
                set.Properties.Insert(selectedIndex + 1, selectedItem);
                gvMetadataExchangeSettings.SelectRow(selectedIndex + 1);
            }

            // Focus follows the Property that was focused before the move, found by reference at
            // its new index.
            gvMetadataExchangeSettings.FocusedRowHandle = set.Properties.IndexOf(prop);
            EnableSave(true);
        }

        /// <summary>
        /// Stores the combo's direction in the mapping, in the words LoadDataToControls reads back.
        /// </summary>
        private void comboBoxMainSyncDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            PropertySet ps = GetPropertySet();
            // SelectedIndex is -1 when nothing is chosen in the combo.
            if (ps == null || comboBoxMainSyncDirection.SelectedIndex < 0)
                return;
            // Combo index 0 stores "None", 1 stores "UpdateDoc", 2 stores "UpdateDMS" and 3 stores
            // "OnlyDoc", for example index 2 writes "UpdateDMS". The combo's items must be listed
            // in this order.
            ps.DefaultSyncDirection = new[] { "None", MyResourceNames.ToDocument, MyResourceNames.ToZalsaVel, MyResourceNames.OnlyDocument }[comboBoxMainSyncDirection.SelectedIndex];
            EnableSave(true);
        }

        private void dockPanelProjectWiseAttributes_Expanding(object sender, DockPanelCancelEventArgs e)
        {
            // The caption is rebuilt each time the panel expands, so it shows the environment and
            // interface names current at that moment.
            gvPwAttributes.ViewCaption = "Environment: " + _activeEnvironmentName + " - Interface: " + _activeInterfaceName;
        }

        private void gvMetadataExchangeSettings_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            EnableSave(true);
        }

        private void gvMetadataExchangeSettings_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
        }

        private void gvMetadataExchangeSettings_MouseDown(object sender, MouseEventArgs e)
        {
            // Records where the mouse press landed, so handlers that run later can use it.
            _downHitInfo = gvMetadataExchangeSettings.CalcHitInfo(new Point(e.X, e.Y));
        }

        private void gvMetadataExchangeSettings_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Removing rows is possible only while at least one row is selected.
            layoutRemovePropertyRow.Enabled = gvMetadataExchangeSettings.SelectedRowsCount > 0;
        }

        private void gvPwAttributes_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
        }

        private void gvPwAttributes_CustomDrawFooter(object sender, RowObjectCustomDrawEventArgs e)
        {
        }

        private void gvPwAttributes_CustomDrawRowFooter(object sender, RowObjectCustomDrawEventArgs e)
        {
        }
    }
}
