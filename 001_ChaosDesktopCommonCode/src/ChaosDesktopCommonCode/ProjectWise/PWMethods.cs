using Bratenix.PWwrapper;
using ChaosDesktopCommonCode.Classes;
using ChaosDesktopExcelAddin;
using System;
using System.IO;

namespace ChaosDesktopCommonCode.ProjectWise
{
    /// <summary>
    /// The ProjectWise calls of the Excel ribbon's metadata sync.
    /// </summary>
    public class PWMethods
    {
        public const string PWMetadataMappingXML = "ProjectWiseMetadataMapping.xml";

        /// <summary>
        /// The ProjectWise document stored under the workbook's file name, with its system properties and
        /// attributes; an empty document when there is none.
        /// </summary>
        public static BratenixDocument LoadDocumentData(string file)
        {
            var docResult = new BratenixDocument();
            var projectId = PWProject.aaApi_GetProjectIdFromFileName2(file);
            int documentVersionNr = -1;
            if (global::PWwrapper.FunctionCalls.Methods.CheckIfDocumentVersionExists(new FileInfo(file), projectId, ref documentVersionNr) > 0)
            {
                docResult.ProjectID = projectId;
                docResult.ID = documentVersionNr;
                if (PWDocument.aaApi_SelectDocument(docResult.ProjectID, docResult.ID) > 0)
                {
                    docResult.Name = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.DOC_PROP_NAME, 0);
                    docResult.FileName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.DOC_PROP_FILENAME, 0);
                }

                docResult.GetSystemProperties();
                docResult.GetEnvironmentAttributes();
            }
            return docResult;
        }

        /// <summary>
        /// True when a datasource is active and, if the workbook names a server, it is that one.
        /// </summary>
        public static bool CheckSignInProjectWise()
        {
            var serverName = ExcelObject.GetCustomDocumentPropertyValue("SignedServerName");
            if (PWConnection.aaApi_GetActiveDatasource() == IntPtr.Zero) return false;
            if (!PWConnection.GetConnectionInfo(out IntPtr handle, out string actServerName, out string userName, out string dataSourceName))
                return false;
            if (!string.IsNullOrEmpty(serverName)) return actServerName == serverName;
            return actServerName != string.Empty;
        }

        /// <summary>
        /// The mapping file of the project folder, or null when it has none.
        /// </summary>
        public static MetadataLookup GetProjectWiseMetadataMappings(string selectedPath)
        {
            string fullMetadataMappingPath = Path.Combine(selectedPath, PWMetadataMappingXML);
            return File.Exists(fullMetadataMappingPath) ? MetadataLookup.LoadFromFile(fullMetadataMappingPath) : null;
        }
    }
}
