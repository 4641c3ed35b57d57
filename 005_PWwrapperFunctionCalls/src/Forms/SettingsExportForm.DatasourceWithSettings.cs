/*
 * Pairs a view name with a datasource name for the export form's selection, and matches XML
 * datasources against whichever pair is currently selected, using exact, case-sensitive name
 * comparison.
 */
namespace PWwrapper.FunctionCalls.Forms
{
    using Bratenix.ChaosProjectKernal;
    using Bratenix.Common.Classes;
    using Bratenix.LanguageResources;
    using Bratenix.NamingConvention.Api;
    using Bratenix.PWwrapper;
    using DevExpress.Utils.Extensions;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using PWwrapper.FunctionCalls.Classes;
    using System.Collections.Concurrent;
    using System.Windows.Forms;
    public partial class SettingsExportForm : DevExpress.XtraEditors.XtraForm
    {
        public class DatasourceWithSettings
        {
            public string ViewName { get; set; }
            public string DatasourceName { get; set; }
            /// <summary>
            /// The constructor does not set this, so it stays null until assigned.
            /// </summary>
            public XMLDatasource XMLDatasource { get; set; }

            public DatasourceWithSettings(string viewName, string datasourceName)
            {
                ViewName       = viewName;
                DatasourceName = datasourceName;
            }

            /// <summary>
            /// Returns ViewName so that list and combo controls show the view instead of the type
            /// name.
            /// </summary>
            public override string ToString()
            {
                return ViewName;
            }
        }

        /// <summary>
        /// Fits Predicate&lt;XMLDatasource&gt;; _selectedDatasourceWithSettings must be non-null
        /// when it runs.
        /// </summary>
        private bool FindDatasource(XMLDatasource x)
        {
            return x.DatasourceName == _selectedDatasourceWithSettings.DatasourceName;
        }
    }
}
