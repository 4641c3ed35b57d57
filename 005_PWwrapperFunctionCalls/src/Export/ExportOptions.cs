/*
 * Holds the settings CreatePackage reads: the output folder, whether to save the workbook and the
 * zip (both on unless turned off), and the per-document-type header settings, which start as an
 * empty list.
 */
using System.Collections.Generic;
using Bratenix.ChaosProjectKernal;

namespace PWwrapper.FunctionCalls.Export
{
    public class ExportOptions
    {
        private string _targetDir;
        private bool _createExcelFile = true;
        private bool _createZip = true;
        private List<ExportHeadersSettings> _excelHeadersSettings = new List<ExportHeadersSettings>();

        public string TargetDir { get => _targetDir; set => _targetDir = value; }
        public bool CreateExcelFile { get => _createExcelFile; set => _createExcelFile = value; }
        public bool CreateZip { get => _createZip; set => _createZip = value; }
        public List<ExportHeadersSettings> ExcelHeadersSettings { get => _excelHeadersSettings; set => _excelHeadersSettings = value; }

    }
}
