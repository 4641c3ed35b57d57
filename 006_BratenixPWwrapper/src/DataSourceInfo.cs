/*
 * Holds a view name and a data source name given to the constructor, plus an IsSetup string that
 * is filled in later through its property; ToString shows only the view name.
 */
namespace Bratenix.PWwrapper
{
    public class DataSourceInfo
    {
        #region Private Members
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        private string _isSetup;
        private string _viewName;
        private string _datasourceName;
        #endregion

        public DataSourceInfo(string viewName, string datasourceName)
        {
            _viewName = viewName;
            _datasourceName = datasourceName;
        }

        #region public Properties
        public string IsSetup
        {
            get
            {
                return _isSetup;
            }
            set
            {
                _isSetup = value;
            }
        }
        public string ViewName
        {
            get
            {
                return _viewName;
            }
            set
            {
                _viewName = value;
            }
        }
        public string DatasourceName
        {
            get
            {
                return _datasourceName;
            }
            set
            {
                _datasourceName = value;
            }
        }
        #endregion

        /// <summary>
        /// Lets the object show as its view name wherever it is turned into text; a null ViewName
        /// makes this return null.
        /// </summary>
        public override string ToString()
        {
            return ViewName;
        }
    }
}
