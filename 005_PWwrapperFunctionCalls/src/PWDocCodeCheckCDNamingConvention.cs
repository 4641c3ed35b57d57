using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using Bratenix.PWwrapper;
using PWwrapper.FunctionCalls.Classes;


using Bratenix.LanguageResources;
using PWwrapper.FunctionCalls.Forms;

namespace PWwrapper.FunctionCalls
{
    /// <summary>
    /// Holds one file's name, path, document type and naming convention together with its code
    /// parts, so a naming-convention check can run on that file.
    /// </summary>
    public class PWDocCodeCheckCDNamingConvention
    {
        private string _filename;
        private string _filepath;
        private string _docType;
        private string _ncname;

        public List<CodeCheckPart> codeCheckParts = new List<CodeCheckPart>();

        public string FileName { get => _filename; set => _filename = value; }
        public string FilePath { get => _filepath; set => _filepath = value; }
        public string ChaosDocType { get => _docType; set => _docType = value; }
        public string ChaosNamingConvention { get => _ncname; set => _ncname = value; }


    }
}
