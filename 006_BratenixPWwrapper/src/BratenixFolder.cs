using System;
using System.Text;
using PWAttributesNet;
using PWConstantsNet;
using PWDMSNet;
using PWDocumentNet;
using PWEnvironmentNet;
using PWMessageNet;
using PWProjectNet;
using PWUserGroupNet;
using PWUserNet;

namespace Bratenix.PWwrapper
{
    public class BratenixFolder
    {
        /// <summary>
        /// This function retrieves the id of the projekt which contains rich project settings
        /// </summary>
        /// <returns>
        /// The id of the project which contains rich project settings
        /// </returns>
        public static int GetRichProjectId(int iProjectId)
        {
            int iRet = 0;
            // Returns 0 when no buffer comes back or the buffer does not hold exactly one row;
            // otherwise it returns the value at property code 1 of row 0. The buffer is freed
            // whenever one was returned.
            IntPtr dmsDataBufPtr = PWProject.aaApi_SelectRichProjectOfFolder(iProjectId);
            if (dmsDataBufPtr != IntPtr.Zero)
            {
                if (PWDmsDataBuffer.aaApi_DmsDataBufferGetCount(dmsDataBufPtr) == 1)
                {
                    iRet = PWDmsDataBuffer.aaApi_DmsDataBufferGetNumericProperty(dmsDataBufPtr, 1, 0);
                }
                PWDmsDataBuffer.aaApi_DmsDataBufferFree(dmsDataBufPtr);
            }

            return iRet;
        }

        public static bool CreatePWFolder(string vaultName, int parentVaultID, int storageID, string userName, int environmentID, out int childVaultID)
        {
            childVaultID = 0;

            // A 70-character name keeps its first 63 characters. BuildPWPath applies the same
            // limit to each path part.
            if (vaultName.Length > 63)
                vaultName = vaultName.Substring(0, 63);
            
            // The owner is the user in row 0 of the selection by user name.
            PWUser.aaApi_SelectUsersByProp(userName, null, null);
            int userID = PWUser.aaApi_GetUserId(0);

            // Creation and the follow-up modify, which sets the environment with flags 3, must
            // both succeed. Because failure throws, the method returns true whenever it returns at
            // all.
            bool result = PWProject.aaApi_CreateProject(ref childVaultID, parentVaultID, storageID, userID, PWConstants.VaultType.Normal, 0, 0, 0, vaultName, "");
            if (result == true)
            {
                var projectDesc = new PWConstants.VaultDescriptor
                {
                    Flags = 3u,
                    EnvironmentID = environmentID,
                    VaultID = childVaultID
                };

                result = PWProject.aaApi_ModifyProject2(ref projectDesc);
            }

            if (result == false)
            {
                PWMessage.ShowPWError();
                throw new ApplicationException("ErrorCreatingVault");
            }

            return result;
        }

        public static bool BuildPWPath(string pwPath, int targetVaultID, string userName, int environmentID, bool doCreateFolders, out int childVaultID)
        {
            bool doCaseInsensitive = true;
            // Name matching is case-insensitive unless the active datasource reports native type
            // 5, 20 or 1.
            if (PWConnection.aaApi_GetActiveDatasourceNativeType() == 5 ||
                PWConnection.aaApi_GetActiveDatasourceNativeType() == 20 ||
                PWConnection.aaApi_GetActiveDatasourceNativeType() == 1)
            {
                doCaseInsensitive = false;
            }

            //Get info about the user
            PWUser.aaApi_SelectUsersByProp(userName, null, null);
            int userID = PWUser.aaApi_GetUserId(0);
            
            //initialize
            string vaultName;
            int partIndex, folderIndex;
            bool result, folderExists, doUseEnvironments;
            int tempStorage, numOfFolders, tempEnv;
            tempStorage = 1;
            doUseEnvironments = false;
            // An environmentID of 0 or less means new folders take the environment found from an
            // existing folder instead of the caller's.
            if (environmentID > 0)
                doUseEnvironments = true;
            tempEnv = 0;


            //split path into strings
            char[] separator = new char[] {'\\','/'};
            // Both separators are accepted and empty segments are dropped, so "\A//B/" gives the
            // parts A and B. An empty path runs no iterations and returns false with childVaultID
            // 0.
            string[] parts = pwPath.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);

            //build structure
            int currentParentID = targetVaultID;
            childVaultID = 0;
            result = false;

            for (partIndex = 0; partIndex < parts.Length; partIndex++)
            {

                vaultName = parts[partIndex].Trim(" ".ToCharArray());
                if (!String.IsNullOrEmpty(vaultName))
                {
                    if (vaultName.Length > 63)
                        vaultName = vaultName.Substring(0, 63);

                    numOfFolders = -1;
                    // A parent id of -1 means the walk starts at the top level. A selection count
                    // of -1 ends the walk with false.
                    if (-1 == currentParentID)
                    {
                        numOfFolders = PWProject.aaApi_SelectTopLevelProjects();
                    }
                    else
                    {
                        numOfFolders = PWProject.aaApi_SelectChildProjects(currentParentID);
                    }
                    if (numOfFolders == -1)
                    {
                        return false;
                    }

                    folderExists = false;
                    for (folderIndex = 0; folderIndex < numOfFolders; folderIndex++)
                    {
                        string existingFolderName = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.Name, folderIndex);
                        // The first child whose name matches exactly, or ignoring case when that
                        // is allowed, is taken. Its id, storage and environment are remembered for
                        // the next folder to be created.
                        if (existingFolderName == vaultName || (doCaseInsensitive && existingFolderName.ToLower() == vaultName.ToLower()))
                        {
                            folderExists = true;
                            childVaultID = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.ID, folderIndex);
                            tempStorage = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.StorageID, folderIndex);
                            tempEnv = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.EnvironmentID, folderIndex);
                            break;
                        }
                    }

                    //create folder if it doesn't exist
                    if (!folderExists & doCreateFolders)
                    {                        
                        // childVaultID is still 0 only when nothing has been matched or created
                        // yet. In that case storage and environment come from row 0 of the
                        // top-level folders, and that selection replaces the child selection.
                        if (childVaultID == 0)
                        {
                            numOfFolders = PWProject.aaApi_SelectTopLevelProjects();
                            tempStorage = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.StorageID, 0);
                            tempEnv = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.EnvironmentID, 0);
                            childVaultID = currentParentID;
                        }
                        result = PWProject.aaApi_CreateProject(ref childVaultID, currentParentID, tempStorage, userID, PWConstants.VaultType.Normal, 0, 0, 0, vaultName, "");
                        if (result == true)
                        {
                            var projectDesc = new PWConstants.VaultDescriptor
                            {
                                Flags = 3u,
                                VaultID = childVaultID
                            };

                            // A positive environmentID from the caller wins. Otherwise the
                            // environment remembered from the last matched folder, or from the
                            // top-level fallback, is used.
                            if (doUseEnvironments)
                            {
                                projectDesc.EnvironmentID = environmentID;
                            }
                            else
                            {
                                projectDesc.EnvironmentID = tempEnv;
                            }

                            result = PWProject.aaApi_ModifyProject2(ref projectDesc);                            
                        }
                        if (result == false)
                        {
                            PWMessage.ShowPWError();
                            throw new ApplicationException("ErrorCreatingVault");
                        }

                    }

                    else if (!folderExists & !doCreateFolders)
                    {
                        // A missing folder with creation off is reported, and the walk stops with
                        // childVaultID cleared.
                        PWMessage.aaApi_SetLastError(PWConstants.AAERR_USERERROR_FIRST + 11, vaultName, "Folder is missing");
                        PWMessage.ShowPWError();
                        childVaultID = 0;
                        return false;
                    }
                    else if (folderExists & doCreateFolders)
                    {
                        // With creation on, an existing folder is reused after this message is
                        // shown, and the walk continues into it.
                        PWMessage.aaApi_SetLastError(58065, vaultName, null);
                        PWMessage.ShowPWError();
                    }
                    else
                    {
                        // With creation off, an existing folder is reported in the same way, and
                        // the walk still continues into it.
                        PWMessage.aaApi_SetLastError(PWConstants.AAERR_USERERROR_FIRST + 12, vaultName, "Folder exists");
                        PWMessage.ShowPWError();
                    }
                    // Each resolved folder becomes the parent for the next part.
                    currentParentID = childVaultID;
                }
            }

            // result becomes true only when a folder is created, and later matches never reset it.
            // A path where every part already exists therefore returns false, even though
            // childVaultID holds the deepest folder's id. For "A/B" with A existing and B created,
            // it returns true with B's id.
            return result;
        }

        public static string GetProjectNamePath2(int iProjectId)
        {
            // The name path uses backslashes between folder names. A failed lookup returns an
            // empty string rather than null.
            StringBuilder sOutBuffer = new StringBuilder(5096);

            if (PWProject.aaApi_GetProjectNamePath2(iProjectId, false, '\\', sOutBuffer, sOutBuffer.Capacity))
            {
                return sOutBuffer.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// This function returns a formated URN for a given document
        /// </summary>
        /// <param name="iProjectId">The project id of the document</param>
        /// <param name="iDocId">The document id of the document</param>
        /// <param name="sDSName">Connection name to the document's datasource</param>
        public static string GetDocumentURN(int iProjectId, int iDocId, string sDSName)
        {
            string sRet = "pw://{0}/Documents/D{1}";
            return string.Format(sRet, sDSName, "{" + GetGuidStringFromIds(iProjectId, iDocId) + "}");
        }

        public static string GetGuidStringFromIds(int iProjectId, int iDocId)
        {
            // The lookup works on arrays, so a single project and document id pair is sent as
            // one-element arrays. The one GUID written back is then formatted as text.
            PWConstants.AaDocItem[] adi = new PWConstants.AaDocItem[1];
            Guid[] guids = new Guid[1];

            adi[0].lProjectId = iProjectId;
            adi[0].lDocumentId = iDocId;

            PWDocument.aaApi_GetDocumentGUIDsByIds(1, adi, guids);

            return guids[0].ToString();
        }

    }
}
