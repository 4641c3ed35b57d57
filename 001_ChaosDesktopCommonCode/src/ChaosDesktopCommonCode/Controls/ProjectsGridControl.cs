/*
 * One tab's read-only DevExpress grid, bound to that tab's project list. The selection form reads
 * FocusedProject to find the row the user picked.
 */
using ChaosDesktopCommonCode.Classes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;

namespace ListAllChaosDesktopProjects.Controls
{
    /// <summary>
    /// One tab's grid of project shortcuts (name and path) in the project selection form.
    /// </summary>
    public class ProjectsGridControl : UserControl
    {
        private readonly GridControl gridControl;

        public GridView GridView { get; }

        public ProjectsGridControl(FormSelectChaosProject2 form, bool enableCheckColumn)
        {
            Name = "ProjectsGridControl";
            gridControl = new GridControl { Dock = DockStyle.Fill };
            GridView = new GridView { GridControl = gridControl };
            // Read-only, so typing in or double-clicking a cell cannot change a shortcut.
            GridView.OptionsBehavior.Editable = false;
            gridControl.MainView = GridView;
            Controls.Add(gridControl);
        }

        public void SetupTabGridView(ChaosProjectsTabData tabData)
        {
            gridControl.DataSource = tabData.Projects;
            // PopulateColumns builds the columns from the bound items' properties, so it has to
            // run after DataSource is set.
            GridView.PopulateColumns();
            GridView.BestFitColumns();
        }

        /// <summary>
        /// Gives null when the focused row isn't a ChaosProject. The selection form's OK handler
        /// treats that as "nothing chosen".
        /// </summary>
        public ChaosProject FocusedProject => GridView.GetRow(GridView.FocusedRowHandle) as ChaosProject;
    }
}
