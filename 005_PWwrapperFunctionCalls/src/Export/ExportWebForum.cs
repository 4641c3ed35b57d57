/*
 * Builds an export package for one document collection. Each file that exists on disk goes into a
 * zip archive. When a header setting matches the collection's document type, the same file also
 * fills one spreadsheet row, with one column per header read from that setting's file.
 * CreatePackage drives the work: it gets headers through getExcelHeadersFromFile, lays out the
 * header row with CreateExcelTemplate, and fills each cell through GetChaosDesktopDefaultValue.
 * Results are saved in TargetDir as the package name with .zip and .xlsx extensions.
 */
using Bratenix.ChaosProjectKernal;
using DevExpress.Spreadsheet;
using DevExpress.XtraEditors;
using static PWwrapper.FunctionCalls.Classes.DocumentSet;
using PWwrapper.FunctionCalls.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PWwrapper.FunctionCalls.Export
{
    public class ExportWebforum
    {
        /// <summary>
        /// Edit types 129 to 133 take a value from mainfile.FilePath, and any other type returns
        /// defaultvalue unchanged. For C:\a\b.pdf: 129 gives "b", 130 "pdf", 131 the full path, 132
        /// "b.pdf", 133 "C:\a".
        /// </summary>
        public static string GetChaosDesktopDefaultValue(MainFile mainfile, int editType, string defaultvalue)
        {
            switch (editType)
            {
                case 129: // The file name without the extension
                    return Path.GetFileNameWithoutExtension(mainfile.FilePath);

                case 130: // The file extension
                    var extension = Path.GetExtension(mainfile.FilePath);
                    // GetExtension returns ".pdf", and Substring(1) drops the dot. An empty or
                    // null extension is returned as is, so Substring is never called on an empty
                    // string.
                    return string.IsNullOrEmpty(extension) ? extension : extension.Substring(1);

                case 131: // The file path
                    return mainfile.FilePath;

                case 132: // The file name with extension
                    return Path.GetFileName(mainfile.FilePath);

                case 133: // Folder path
                    return Path.GetDirectoryName(mainfile.FilePath);

                default:
                    break;
            }
            return defaultvalue;
        }

        /// <summary>
        /// Picks the reader by extension without regard to case. An empty name or another extension
        /// gives an empty list. If reading throws, the message is shown in a dialog and the empty
        /// list is returned.
        /// </summary>
        public static List<string> getExcelHeadersFromFile(ExportHeadersSettings export)
        {
            var excelHeaders = new List<string>();
            var fileName = export.SettingsFile;
            try
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    if (Path.GetExtension(fileName).ToUpper() == ".XSL")
                    {
                        excelHeaders = ExportSettings.ReadHeaders(fileName, FileTypeExportSettings.XSL);
                    }
                    else if (Path.GetExtension(fileName).ToUpper() == ".TXT")
                    {
                        excelHeaders = ExportSettings.ReadHeaders(fileName, FileTypeExportSettings.TXT);
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
            return excelHeaders;
        }

        /// <summary>
        /// Returns true whenever it runs to the end. Exceptions from file access, zipping or saving
        /// are not caught here.
        /// </summary>
        public static bool CreatePackage(Project project, ExportOptions options, CollectionOfDocumentType collection, string packageName)
        {
            Workbook templateWorkbook = default(Workbook);
            Worksheet activeWorksheet = default(Worksheet);

            var excelHeaders = new List<string>();

            MetaTypesMetaType metaTypes;

            //genererar zip objektet och får bort locken pga exceptions o.s.v.
            var zip = new DevExpress.Compression.ZipArchive();
            using (var archive = zip = new DevExpress.Compression.ZipArchive())
            {
                if (options.CreateExcelFile)
                {
                    // Only the first header setting whose document type equals the collection's is
                    // used. With no match, templateWorkbook stays null and no spreadsheet rows are
                    // written.
                    var headersSettings = options.ExcelHeadersSettings.Where(x => x.ChaosDesktopDocumentType == collection.DocumentType).FirstOrDefault();
                    if (headersSettings != null)
                    {
                        excelHeaders = getExcelHeadersFromFile(headersSettings);
                        templateWorkbook = CreateExcelTemplate(excelHeaders);
                    }
                }

                // Starts at row index 1 because CreateExcelTemplate writes the headers into the
                // first row, index 0.
                var localFileIndex = 1;

                var pathZip = Path.Combine(options.TargetDir, packageName + ".zip");
                var pathTemplate = Path.Combine(options.TargetDir, packageName + ".xlsx");

                zip.EncryptionType = DevExpress.Compression.EncryptionType.PkZip;

                foreach (var mainfile in collection.Files)
                {
                    if (File.Exists(mainfile.FilePath))
                    {
                        // Each existing file is added with "\\" as its folder inside the archive.
                        zip.AddFile(mainfile.FilePath, "\\");
                        Logging.Write("", true);
                        Logging.Write("ZipArchive SUCCEEDED: Document Name: [" + mainfile.Name + "]");
                        Logging.Write("ZipArchive SUCCEEDED: Zip Name: [" + Path.GetFileName(pathZip) + "]");
                        Logging.Write("ZipArchive SUCCEEDED: Local Path: [" + mainfile.FilePath + "]");

                        if (templateWorkbook != null)
                        {
                            // The first worksheet is fetched once, on the first file that needs a
                            // row.
                            if (activeWorksheet == null)
                            {
                                activeWorksheet = templateWorkbook.Worksheets[0];
                            }

                            var somethingWritten = false;
                            var somethingNOTWritten = false;
                            var arrayIndex = 0;
                            // arrayIndex is the column, so cell [localFileIndex][arrayIndex] lines
                            // up with the header at the same position.
                            foreach (var header in excelHeaders)
                            {
                                // The metadata sits next to the file as an INI file named path +
                                // ".md". It is read again for each header. The DocType key of the
                                // Document section sets mainfile.DocumentType, falling back to
                                // "Övrigt" when empty.
                                IniFile properties_file = new IniFile(mainfile.FilePath + ".md");
                                var myValueString = properties_file.IniReadValue("Document", "DocType");
                                mainfile.DocumentType = (string.IsNullOrEmpty(myValueString)) ? "Övrigt" : myValueString;

                                properties_file.IniReadAllMetadataValues(project, mainfile, "[Metadata]");

                                // The value is matched by ChaosFieldName equal to the header, and
                                // the edit type by a metaType whose tag equals the header. A
                                // missing metaType becomes edit type 0, which passes the value
                                // through.
                                var metadataRow = mainfile.Metadatas.Where(X => X.ChaosFieldName == header).FirstOrDefault();
                                metaTypes = project.Configuration.metaTypes.metaType.Where(x => x.tag == header).FirstOrDefault();

                                if (metadataRow != null)
                                {
                                    if (metaTypes == null)
                                    {
                                        metaTypes = new MetaTypesMetaType() { editType = 0 };
                                    }

                                    var excelValue = GetChaosDesktopDefaultValue(mainfile, metaTypes.editType, metadataRow.Value);
                                    activeWorksheet.Rows[localFileIndex][arrayIndex].Value = excelValue;
                                    somethingWritten = true;
                                }
                                else
                                {
                                    if (metaTypes == null)
                                    {
                                        metaTypes = new MetaTypesMetaType() { editType = 0 };
                                    }
                                    // Without a metadata row, the cell gets a path-derived value
                                    // for edit types 129 to 133, or an empty string otherwise.
                                    var specialField = GetChaosDesktopDefaultValue(mainfile, metaTypes.editType, "");
                                    activeWorksheet.Rows[localFileIndex][arrayIndex].Value = specialField;
                                    somethingWritten = true;
                                }
                                arrayIndex++;
                            }
                            if (!somethingNOTWritten)
                            {
                                Logging.Write("Export SUCCEEDED: Writing metadata OK");
                            }
                            else if (somethingNOTWritten && somethingWritten)
                            {
                                Logging.Write("Export MESSAGE: Writing metadata NOT complete");
                            }
                            else
                            {
                                Logging.Write("Export ERROR: No metadata was written to Excel file");
                            }
                        }
                        // Only files found on disk move the row on, so rows stay contiguous when
                        // files are missing.
                        localFileIndex += 1;
                    }
                    else
                    {
                        Logging.Write("", true);
                        Logging.Write("Export ERROR: Document Name: [" + mainfile.Name + "]");
                        Logging.Write("Export ERROR: Document Set Name: [" + Path.GetFileNameWithoutExtension(collection.CjName) + "]");
                        Logging.Write("Export ERROR: Local Path: []");
                    }
                }

                if (options.CreateZip && zip != null)
                {
                    // The archive is filled in either case, but it is written to disk only when
                    // CreateZip is set.
                    zip.Save(pathZip);
                    Logging.Write("ZIP file CREATED: Name: [" + pathZip + "]");
                }

                if (options.CreateExcelFile && templateWorkbook != null)
                {
                    templateWorkbook.EndUpdate();
                    // The workbook is saved in OpenXml format to match the .xlsx name.
                    templateWorkbook.SaveDocument(pathTemplate, DocumentFormat.OpenXml);
                    Logging.Write("Excel file CREATED: Name: [" + pathTemplate + "]");
                }
            }
            return true;
        }

        /// <summary>
        /// Writes header i into column i of row "1", the first row. EndUpdate is in finally so
        /// update mode ends even if a write throws.
        /// </summary>
        private static Workbook CreateExcelTemplate(List<string> excelHeaders)
        {
            var i = default(int);
            var template = new Workbook();
            Worksheet worksheet = template.Worksheets[0];
            template.Unit = DevExpress.Office.DocumentUnit.Point;
            template.BeginUpdate();
            try
            {
                for (i = 0; i < excelHeaders.Count; i++)
                {
                    worksheet.Rows["1"][i].Value = excelHeaders[i];
                }
            }
            finally
            {
                template.EndUpdate();
            }
            template.Calculate();
            return template;
        }
    }
}
