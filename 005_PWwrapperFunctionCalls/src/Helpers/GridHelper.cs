using DevExpress.XtraGrid.Views.Grid;

namespace PWwrapper.FunctionCalls.Helpers
{
    public static class GridHelper
    {
        /// <summary>
        /// Expands the row's detail of the named relation, so that detail is the one shown.
        /// </summary>
        public static void ShowDetailView(GridView view, int rowHandle, string relationName)
        {
            int relationIndex = view.GetRelationIndex(rowHandle, relationName);
            if (relationIndex < 0) return;
            view.CollapseMasterRow(rowHandle);
            view.ExpandMasterRow(rowHandle, relationIndex);
        }
    }
}
