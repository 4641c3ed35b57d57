#region IMPORTS OF NAMESPACES


#endregion
#region USINGs

using Bratenix.Common.Classes;
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;
using Bratenix.NamingConvention.Api;
using System.Xml.Schema;
using Bratenix.LanguageResources;
using DevExpress.XtraGrid.Columns;

#endregion

namespace PWwrapper.FunctionCalls.Forms
{
    public partial class SettingsImportForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Pairs a setting's label with the attribute name of its data source; XMLDatasource stays
        /// null until assigned after construction.
        /// </summary>
        public class DatasourceWithSettings
        {
            /// <summary>
            /// The name of the view in the PW UI. Where the setting was next to. Just needed for label
            /// </summary>
            private string _ViewName;
            /// <summary>
            /// The name of the attribute in the XML which references the view name in the PW UI. The name of the setting (dropdown, multiselect, checkbox)
            /// </summary>
            private string _DatasourceName;
            /// <summary>
            /// The chaos XML element object for later refernce when deciding whether the name part is still valid or not.
            /// </summary>
            private XMLDatasource _XMLDatasource;
            /// <summary>
            /// Neither argument is checked, so null or empty names are stored as given.
            /// </summary>
            public DatasourceWithSettings(string viewName, string datasourceName)
            {
                ViewName = viewName;
                DatasourceName = datasourceName;
            }
            public string ViewName { get => _ViewName; set => _ViewName = value; }
            public string DatasourceName { get => _DatasourceName; set => _DatasourceName = value; }
            /// <summary>
            /// Holds the entry only by reference; nothing here creates or validates it.
            /// </summary>
            public XMLDatasource XMLDatasource { get => _XMLDatasource; set => _XMLDatasource = value; }
            /// <summary>
            /// Lists call this to show the item, so they display the label; a null ViewName makes
            /// that entry show empty.
            /// </summary>
            public override string ToString()
            {
                return ViewName;
            }
        }
    }
}
