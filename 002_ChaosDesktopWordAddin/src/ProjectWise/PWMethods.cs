using Bratenix.PWwrapper;
using ChaosDesktopCommonCode.Classes;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.IO;
using System.Linq;

namespace ChaosDesktopWordAddin.ProjectWise
{
    public class PWMethods
    {
        /// <summary>
        /// Loads document data from project wise
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static BratenixDocument LoadDocumentData(string file)
        {
            var docResult = new BratenixDocument();

            // documentVersionNr starts at -1 and is filled by the check. It is used as the
            // document ID only when the check returns more than 0. Otherwise an unfilled
            // BratenixDocument is returned, never null.
            var projectId = PWProject.aaApi_GetProjectIdFromFileName2(file);
            int documentVersionNr = -1;
            if (PWwrapper.FunctionCalls.Methods.CheckIfDocumentVersionExists(new FileInfo(file), projectId, ref documentVersionNr) > 0)
            {
                docResult.ProjectID = projectId;
                docResult.ID = documentVersionNr;
                // If selecting the document fails, Name and FileName keep their defaults, but
                // system properties and attributes are still read below.
                if (PWDocument.aaApi_SelectDocument(docResult.ProjectID, docResult.ID) > 0)
                {
                    docResult.Name = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.ATTR_pdmNAME, 0);
                    docResult.FileName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.ATTR_pdmFILE, 0);
                }

                docResult.GetSystemProperties();
                docResult.GetEnvironmentAttributes();
            }
            return docResult;
        }

        /// <summary>
        /// Checks if the user is logged into the current connection of the document
        /// </summary>
        /// <returns></returns>
        public static bool CheckSignInProjectWise()
        {
            // SignedServerName stores the server the document belongs to. Empty means the document
            // is not yet bound to a server.
            var serverName = WordObject.GetCustomDocumentPropertyValue("SignedServerName");
            var adsPtr = PWConnection.aaApi_GetActiveDatasource();
            // With no active datasource, the user is not signed in.
            if (adsPtr == IntPtr.Zero) return false;
            PWConnection.GetActiveDataSourceViewName();
            string userName = string.Empty;
            string dataSourceName = string.Empty;
            string actServerName = string.Empty;
            IntPtr actPtrUser = IntPtr.Zero;
            if (PWConnection.GetConnectionInfo(out actPtrUser, out actServerName, out userName, out dataSourceName) == false)
                return false;
            // A bound document requires an exact, case-sensitive server match. An unbound document
            // accepts any connection that reports a server name.
            if (serverName != string.Empty && actServerName == serverName) return true;
            return serverName == string.Empty && actServerName !=  string.Empty;
        }

        /// <summary>
        /// ProjectWise meta mappings have to reside in the selected folder
        /// </summary>
        /// <param name="selectedPath"></param>
        /// <returns></returns>
        public static MetadataLookup GetProjectWiseMetadataMappings(string selectedPath)
        {
            // Returns null when the selected folder has no mapping file.
            MetadataLookup result = null;

            string fullMetadataMappingPath = Path.Combine(selectedPath, PWMetadataMappingXML);
            if (File.Exists(fullMetadataMappingPath))
            {
                result = MetadataLookup.LoadFromFile(fullMetadataMappingPath);
            }
            return result;
        }
        /// <summary>
        /// The file name of the ProjectWise mapping file
        /// </summary>
        public const string PWMetadataMappingXML = "ProjectWiseMetadataMapping.xml";
    }
}
