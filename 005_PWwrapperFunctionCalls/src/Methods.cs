/*
 * Prepares and performs the upload of local folders and files into a DMS vault. It collects files
 * from disk together with their ".md" sidecar metadata, resolves each folder path against the
 * vault's project tree and creates missing folders. It then uploads or versions the documents,
 * writes attribute values and can group the results into a document set. Each step records its
 * outcomes as LogResult entries on the FolderInfo it worked on. The data flow fixes an order:
 * CheckFolderPermissionsPW fills FoldersParts, BuildPWPathRecursively consumes them and settles
 * DmsVaultID, BatchUploadFiles sets PWdocumentID and Processed, and CreateFlatSet and the
 * attribute setters read those ids. Many API reads take no index and read whatever the most recent
 * select call left current, so the order of select and read calls matters throughout.
 */
#region dependencies

using Bratenix.ChaosProjectKernal;
using Bratenix.LanguageResources;
using Bratenix.NamingConvention.Api;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;
using PWwrapper;
using PWwrapper.FunctionCalls.Forms;
using PWwrapper.FunctionCalls.Log;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using static Bratenix.PWwrapper.PWConstants;
using System.Xml.XPath;

#endregion dependencies

namespace PWwrapper.FunctionCalls
{
    #region class Methods

    /// <summary>
    /// Holds no fields; every member is static. All shared state lives in the FolderInfo and
    /// MainFile objects passed in, and in the API's active datasource and current selection.
    /// </summary>
    public class Methods
    {
        #region For folders only

        /// <summary>
        /// Resolves every FolderInfo against the vault without creating anything. It picks an
        /// environment id, splits SubRootFolder into segments and walks them down from
        /// targetVaultID, adding one FolderInfo per segment to FoldersParts. Each segment records
        /// whether it exists, its ids, storage, access mask and whether the user may create
        /// subfolders there. The folder then takes its state from the last segment. doCreateFolders
        /// only changes which id an existing segment records, and whether a FolderAccess log entry
        /// is added.
        /// </summary>
        public static void CheckFolderPermissionsPW(XMLDatasource xmlDatasource, BindingList<FolderInfo> folderInfos, int targetVaultID, string userName, bool doCreateFolders)
        {
            // isLocalDB enables the case-insensitive name match further down. It is switched off
            // for the three native datasource types tested here, so on those only exact-case names
            // match.
            bool isLocalDB = true;
            if (PWConnection.aaApi_GetActiveDatasourceNativeType() == 5 ||
                PWConnection.aaApi_GetActiveDatasourceNativeType() == 20 ||
                PWConnection.aaApi_GetActiveDatasourceNativeType() == 1)
            {
                isLocalDB = false;
            }

            // The user is selected by name and the id is read, but neither returned value is kept
            // in this method.
            PWUser.aaApi_SelectUsersByProp(userName);
            PWUser.aaApi_GetUserId();

            // Declared outside the loop and set to -1 once. A folder that finds no environment of
            // its own therefore keeps the value left by the previous folder in the list.
            int environmentId = -1;

            for (int k = 0; k < folderInfos.Count; k++)
            {
                var folderInfo = folderInfos[k];
                // Starts from the environment of the project the folder currently points at; the
                // configured lookup below can replace this.
                folderInfo.DmsEnvironmentID = PWEnvironment.GetEnvironmentIdByProjectId(folderInfo.DmsVaultID);
                folderInfo.EnvironmentName = PWEnvironment.GetEnvironmentName(folderInfo.DmsEnvironmentID);

                // AttachToEnvironment matches the last path segment against configured environment
                // folders. A result below 1 means no match, so the target project's own
                // environment table is tried next, and if that yields -1, the environment
                // configured for the files' most common document type.
                int envconfid = AttachToEnvironment(xmlDatasource, folderInfo);
                if (envconfid < 1)
                {
                    int envTableId = 0;
                    int folderParentId = 0;
                    int storageId = 0;

                    // Only the first out value is used here. If this call returns false,
                    // environmentId is left untouched.
                    if (PWAttributes.aaApi_GetEnvTableInfoByProject(targetVaultID, ref envTableId, ref folderParentId, ref storageId))
                    {
                        environmentId = envTableId;

                        if (environmentId == -1)
                        {
                            environmentId = AttachToEnvironmentGetMostCommonDocumentType(xmlDatasource, folderInfo);
                        }
                    }                    
                }
                else
                {
                    environmentId = envconfid;
                }

                //Get Relative Folder Structure from Target Vault
                // Ta med en ev. Rich Project Parent Folder i FolderPath
                int richProjectFolderId = BratenixFolder.GetRichProjectId(targetVaultID);
                // An environment is required unless the target is itself the rich project folder;
                // a missing one there is logged as FAILED.
                if (environmentId == -1 && richProjectFolderId != targetVaultID)
                {
                    folderInfo.LogResults.Add(new LogResult(ItemType.Folder)
                    {
                        Item = new LogItem(folderInfo),
                        Message = new LogMessage
                        {
                            Action = "Environment",
                            Result = FunctionResult.FAILED,
                            Path = folderInfo.SubRootFolder,
                            Message = "Missing environment configuration, cannot set default",
                        }
                    });
                }

                // When the target is the rich project folder itself, or no sub-root path was
                // derived, the folder becomes a single segment named after itself directly below
                // the target. For example, Name "Drawings" with SubRootFolder "" gives the path
                // "Drawings".
                if (richProjectFolderId == targetVaultID || folderInfo.SubRootFolder == "")
                {
                    folderInfo.SubRootFolder = folderInfo.Name;
                }

                // Both slash kinds separate segments and empty entries are dropped, so "\A\\B/C\"
                // gives A, B, C.
                string[] folderParts = folderInfo.SubRootFolder.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);

                // iProjectId is the vault id reached so far. A matched segment moves it one level
                // down. A missing segment leaves it on the last existing parent, so later segments
                // are looked up among that parent's children. Example: A exists with id 10 and B
                // is missing, so C is also searched under 10.
                int iProjectId = targetVaultID;
                int parentId = 0;
                folderInfo.FoldersParts = new List<FolderInfo>();

                for (int i = 0; i < folderParts.Length; i++)
                {
                    // Segments are trimmed of spaces and cut to 63 characters. A longer name is
                    // compared, and later created, by its first 63 characters only.
                    string projectname = folderParts[i].Trim(" ".ToCharArray());
                    if (!string.IsNullOrEmpty(projectname))
                    {
                        if (projectname.Length > 63)
                        {
                            projectname = projectname.Substring(0, 63);
                        }

                        //Get name of folder
                        int num_projects = 0;
                        // An iProjectId of -1 lists the top level instead of a child list. This
                        // only happens when targetVaultID itself is -1, because later values come
                        // from matched project ids.
                        if (-1 == iProjectId)
                        {
                            num_projects = PWProject.aaApi_SelectTopLevelProjects();
                        }
                        else
                        {
                            num_projects = PWProject.aaApi_SelectChildProjects(iProjectId);
                        }

                        bool folderexists = false;
                        for (int j = 0; j < num_projects; j++)
                        {
                            string innername = PWProperty.aaApi_GetProjectStringProperty(ProjectProperty.PROJECTNAME, j);
                            // By operator precedence this is "exact match OR (local database AND
                            // match ignoring case)". The first child that matches wins and ends
                            // the search for this segment.
                            if (innername == projectname || isLocalDB == true && innername.ToLower() == projectname.ToLower())
                            {
                                var fpart = new FolderInfo();
                                folderexists = true;
                                parentId = PWProperty.aaApi_GetProjectNumericProperty(ProjectProperty.PROJECTID, j);
                                int envTableId = PWProperty.aaApi_GetProjectNumericProperty(ProjectProperty.TABLEID, j);
                                int storageId = PWProperty.aaApi_GetProjectNumericProperty(ProjectProperty.STORAGEID, j);
                                string envTablename = PWEnvironment.GetEnvironmentName(envTableId);

                                fpart.Name = innername;
                                fpart.Exists = folderexists;
                                fpart.DmsEnvironmentID = envTableId;
                                fpart.EnvironmentName = envTablename;

                                // With doCreateFolders an existing segment records its own id.
                                // Otherwise every found segment records targetVaultID, which is
                                // where uploads without folder creation go.
                                fpart.DmsVaultID = doCreateFolders ? parentId : targetVaultID;
                                fpart.DmsStorageID = storageId;
                                fpart.DmsParentVaultID = iProjectId;
                                // PermissionToCreate for an existing segment is read from its own
                                // access mask and needs every bit of the new-subproject mask.
                                AccessMasks folderPerms = PWProject.aaApi_GetProjectAccess(parentId);
                                fpart.PermissionToCreate = (folderPerms & AccessMasks.AAPROJMASK_NEW_SUBPROJECT) == AccessMasks.AAPROJMASK_NEW_SUBPROJECT;
                                fpart.AccessMasks = folderPerms.ToString();
                                folderInfo.FoldersParts.Add(fpart);

                                iProjectId = parentId;
                                break;
                            }
                        }

                        // A missing segment gets DmsVaultID -1 and uses the environment chosen
                        // above. Its create permission is read from the parent iProjectId, since
                        // that is where it would be created.
                        if (!folderexists)
                        {
                            var fpart = new FolderInfo();
                            folderexists = false;
                            string envTablename = PWEnvironment.GetEnvironmentName(environmentId);

                            fpart.Name = projectname;
                            fpart.Exists = folderexists;
                            fpart.DmsEnvironmentID = environmentId;
                            fpart.EnvironmentName = envTablename;

                            fpart.DmsVaultID = -1;
                            // Selecting the parent makes the unindexed STORAGEID read refer to it.
                            // The new segment inherits the parent's storage.
                            PWProject.aaApi_SelectProject(iProjectId);
                            int storageIdselected = PWProperty.aaApi_GetProjectNumericProperty(ProjectProperty.STORAGEID);
                            fpart.DmsStorageID = storageIdselected;
                            fpart.DmsParentVaultID = iProjectId;
                            AccessMasks prentfolderPerms = PWProject.aaApi_GetProjectAccess(iProjectId);
                            fpart.PermissionToCreate = (prentfolderPerms & AccessMasks.AAPROJMASK_NEW_SUBPROJECT) == AccessMasks.AAPROJMASK_NEW_SUBPROJECT;
                            fpart.AccessMasks = prentfolderPerms.ToString();
                            folderInfo.FoldersParts.Add(fpart);
                        }

                    }
                }

                // A single segment without create permission clears the folder's flag, even when
                // that segment already exists. A folder with no segments at all gets true.
                if (folderInfo.FoldersParts.Where(x => x.PermissionToCreate == false).Count() == 0)
                {
                    folderInfo.PermissionToCreate = true;
                }
                else
                {
                    folderInfo.PermissionToCreate = false;
                }

                // The last segment stands for the folder itself, so its existence, vault id, mask
                // and environment are copied up. With no segments the folder keeps the values set
                // earlier in the loop.
                if (folderInfo.FoldersParts.Count > 0)
                {
                    folderInfo.Exists = folderInfo.FoldersParts.Last().Exists;
                    folderInfo.DmsVaultID = folderInfo.FoldersParts.Last().DmsVaultID;
                    folderInfo.AccessMasks = folderInfo.FoldersParts.Last().AccessMasks;
                    folderInfo.DmsEnvironmentID = folderInfo.FoldersParts.Last().DmsEnvironmentID;
                    folderInfo.EnvironmentName = folderInfo.FoldersParts.Last().EnvironmentName;
                }

                if (doCreateFolders)
                {
                    AddLoggResultCreatePWFolder(folderInfo);
                }
            }
        }

        /// <summary>
        /// Adds one FolderAccess entry per folder, with the last segment's access mask in Detail.
        /// The result is NOWRITEACCESS only when the folder is missing and some segment forbids
        /// creation; otherwise it is INFORMATION. For an existing folder, the message of this entry
        /// is then set to "Folder exists" and its detail is emptied.
        /// </summary>
        private static void AddLoggResultCreatePWFolder(FolderInfo folder)
        {
            string accessMask = "";
            bool exists = false;
            // With no segments the mask stays empty and the folder counts as missing.
            if (folder.FoldersParts.Count > 0)
            {
                accessMask = folder.FoldersParts.Last().AccessMasks;
                exists = folder.FoldersParts.Last().Exists;
            }

            var loggResult = new LogResult(ItemType.Folder)
            {
                Item = new LogItem(folder),
                Message = new LogMessage
                {
                    Action = "FolderAccess",
                    Detail = "AccessMasks: " + accessMask
                }
            };

            if (folder.PermissionToCreate == false && exists == false)
            {
                loggResult.Message.Result = FunctionResult.NOWRITEACCESS;
                loggResult.Message.Message = "User do not have permission to create folders";
                folder.LogResults.Add(loggResult);
            }
            else
            {
                loggResult.Message.Result = FunctionResult.INFORMATION;
                loggResult.Message.Message = "User Folder Access Information";
                folder.LogResults.Add(loggResult);
            }

            if(exists == true)
            {
                loggResult.Message.Message = "Folder exists";
                loggResult.Message.Detail = "";
            }
             
        }

        /// <summary>
        /// Uploads each MainFile of one folder into folderInfo.DmsVaultID. A file that is not found
        /// there is created. An existing one gets a new version when createNewVersion is set. When
        /// only overwriteVersion is set, it is checked out, overwritten and pushed back. Otherwise
        /// it is logged as EXISTS. Successful files get PWdocumentID and Processed, which
        /// CreateFlatSet reads later. Returns the same folderInfo that was passed in.
        /// </summary>
        public static FolderInfo BatchUploadFiles(IntPtr dataSourceHandle, document ChaosConfiguration, FolderInfo folderInfo,
            XMLDatasource xmldatasource, bool createNewVersion, bool overwriteVersion,
            IProgress<TaskProgress> progress, CancellationTokenSource cancelToken)
        {
            // All later calls act on the active datasource. If activation returns a null handle,
            // the folder is returned unchanged and nothing is logged.
            if (PWConnection.aaApi_ActivateDatasourceByHandle(dataSourceHandle) == IntPtr.Zero)
            {
                return folderInfo;
            }

            TaskProgress tp = new TaskProgress();
            for (int j = 0; j < folderInfo.Files.Count; j++)
            {
                var mainfile = folderInfo.Files[j];

                if (progress != null)
                {
                    // Progress is the share of files already started, in whole percent: with 8
                    // files, j = 2 reports 200 / 8 = 25. Cancellation is only checked when a
                    // progress reporter is given, and it returns at once with the files done so
                    // far.
                    tp.Progress = (j * 100) / folderInfo.Files.Count;
                    tp.Text = mainfile.Name;
                    progress.Report(tp);

                    if (cancelToken != null)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            return folderInfo;
                        }
                    }
                }

                FileInfo fi = new FileInfo(mainfile.FilePath);
                // uploadFile is the vault path joined with the file name. It is used only as the
                // Path shown in log entries.
                var uploadFile = Path.Combine(BratenixFolder.GetProjectNamePath2(folderInfo.DmsVaultID), mainfile.Name);

                int lDocId = -1;
                string outFile = string.Empty;
                // Earlier API errors are cleared, so an error read after a failed call below
                // belongs to this file.
                PWMessage.aaApi_RemoveAllErrors();
                // The environment is chosen by the folder's DmsEnvironmentID. With no match,
                // envConfiguration is null and both the description and the audit trail come out
                // empty.
                var envConfiguration = xmldatasource.Environments.Where(x => x.ID == folderInfo.DmsEnvironmentID).FirstOrDefault();
                string description = GetDescriptionFromMetadata(mainfile, envConfiguration);

                // A count of 0 means no document with this file name was found in the folder. Any
                // other count takes the update branches with the lDocId chosen by
                // CheckIfDocumentVersionExists. If several match and none has a zero root, lDocId
                // stays -1.
                if (CheckIfDocumentVersionExists(fi, folderInfo.DmsVaultID, ref lDocId) == 0)
                {   
                    // On success, lDocId and outFile hold the new document id and the working-file
                    // path returned by the create call.
                    var ra = UploadDocument(fi, folderInfo.DmsVaultID, ref lDocId, ref outFile, description);
                    if (ra == FunctionResult.SUCCESS)
                    {
                        mainfile.PWdocumentID = lDocId;
                        mainfile.Processed = true;
                        folderInfo.LogResults.Add(new LogResult(ItemType.File)
                        {
                            Item = new LogItem(fi),
                            Message = new LogMessage
                            {
                                Action = "UploadDocument",
                                Result = FunctionResult.SUCCESS,
                                Path = outFile
                            }
                        });
                    }
                    else
                    {
                        var err = PWMessage.ShowPWError();
                        folderInfo.LogResults.Add(new LogResult(ItemType.File)
                        {
                            Item = new LogItem(fi),
                            Message = new LogMessage
                            {
                                Action = "UploadDocument",
                                Result = ra,
                                Path = uploadFile,
                                Message = err.Where(x => x.Key == "Message").First().Value,
                                Detail = err.Where(x => x.Key == "Detail").First().Value
                            }
                        });
                    }
                }
                else
                {
                    //Name-,Description updates
                    string auditTrail = GetAuditTrailFromMetadata(mainfile, ChaosConfiguration, envConfiguration);
                    // createNewVersion wins when both options are set. UpdateExitingDocument reads
                    // the document id from the selection left by CheckIfDocumentVersionExists, so
                    // no select call may be placed between the two.
                    if (createNewVersion)
                    {
                        //UpdateExitingDocument along with NewDocumentVersion2 
                        var ra = UpdateExitingDocument(fi, folderInfo.DmsVaultID, ref lDocId, ref outFile, description, auditTrail);
                        if (ra == FunctionResult.SUCCESS)
                        {
                            mainfile.PWdocumentID = lDocId;
                            mainfile.Processed = true;
                            LogResult loggResult = new LogResult(ItemType.File)
                            {
                                Item = new LogItem(fi),
                                Message = new LogMessage
                                {
                                    Action = "UpdateExitingDocument",
                                    Result = ra,
                                    Path = uploadFile
                                }
                            };
                            folderInfo.LogResults.Add(loggResult);
                        }
                        else
                        {
                            var err = PWMessage.ShowPWError();

                            // The id is stored even when versioning fails, so CreateFlatSet can
                            // still add this existing document to a set.
                            mainfile.PWdocumentID = lDocId;
                            LogResult loggResult = new LogResult(ItemType.File)
                            {
                                Item = new LogItem(fi),
                                Message = new LogMessage
                                {
                                    Action = "UpdateExitingDocument",
                                    Result = ra,
                                    Path = uploadFile,
                                    Message = PWMessage.ShowPWError().Where(x => x.Key == "Message").First().Value,
                                    Detail = PWMessage.ShowPWError().Where(x => x.Key == "Detail").First().Value
                                }
                            };

                            // When the error carries no message text and its id is 58269, the
                            // folder's DmsWorkflowName is logged as the message.
                            if (string.IsNullOrEmpty(loggResult.Message.Message))
                            {
                                if (PWMessage.ShowPWError().Where(x => x.Key == "Id").First().Value == "58269")
                                {
                                    loggResult.Message.Message = folderInfo.DmsWorkflowName;
                                }
                            }
                            folderInfo.LogResults.Add(loggResult);
                        }
                    }
                    else if (overwriteVersion)
                    {
                        //DocUpdateFile, DocSave
                        string checkedOutFile = "";
                        // On success, checkedOutFile holds the local path of the checked-out copy.
                        // A failed check-out logs FAILED and leaves the file unprocessed.
                        if (!PWDocument.aaApi_CheckOutDocument(folderInfo.DmsVaultID, lDocId, null, out checkedOutFile))
                        {
                            var err = PWMessage.ShowPWError();
                            folderInfo.LogResults.Add(new LogResult(ItemType.File)
                            {
                                Item = new LogItem(fi),
                                Message = new LogMessage
                                {
                                    Action = "CheckOutDocument",
                                    Result = FunctionResult.FAILED,
                                    Path = uploadFile,
                                    Message = err.Where(x => x.Key == "Message").First().Value,
                                    Detail = err.Where(x => x.Key == "Detail").First().Value
                                }
                            });
                        }
                        else
                        {
                            try
                            {
                                // The source is copied over the checked-out copy unless both paths
                                // are equal when compared ignoring case. The true flag allows
                                // overwriting an existing file.
                                if (mainfile.FilePath.ToLower() != checkedOutFile.ToLower())
                                {
                                    File.Copy(mainfile.FilePath, checkedOutFile, true);
                                }

                                auditTrail = GetAuditTrailFromMetadata(mainfile, ChaosConfiguration, envConfiguration);
                                // Pushes the local copy back with the audit-trail text. Only
                                // success marks the file Processed, and this path never sets
                                // PWdocumentID.
                                if (!PWDocument.aaApi_PushDocumentToServer(folderInfo.DmsVaultID, lDocId, auditTrail))
                                {
                                    var err = PWMessage.ShowPWError();

                                    folderInfo.LogResults.Add(new LogResult(ItemType.File)
                                    {
                                        Item = new LogItem(fi),
                                        Message = new LogMessage
                                        {
                                            Action = "PushDocumentToServer",
                                            Result = FunctionResult.FAILED,
                                            Path = uploadFile,
                                            Message = err.Where(x => x.Key == "Message").First().Value,
                                            Detail = err.Where(x => x.Key == "Detail").First().Value
                                        }
                                    });
                                }
                                else
                                {
                                    folderInfo.LogResults.Add(new LogResult(ItemType.File)
                                    {
                                        Item = new LogItem(fi),
                                        Message = new LogMessage
                                        {
                                            Action = "PushDocumentToServer",
                                            Result = FunctionResult.SUCCESS,
                                            Path = uploadFile,
                                            Message = "",
                                            Detail = ""
                                        }
                                    });
                                    mainfile.Processed = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception from the copy or the push is logged as an
                                // UpdateLocalCopy failure, and the loop goes on with the next
                                // file.
                                var d = new LogResult(ItemType.File)
                                {
                                    Item = new LogItem(fi),
                                    Message = new LogMessage
                                    {
                                        Action = "UpdateLocalCopy",
                                        Result = FunctionResult.FAILED,
                                        Path = uploadFile,
                                        Message = "Error updating local file",
                                        Detail = ex.Message
                                    }
                                };

                                folderInfo.LogResults.Add(d);
                            }
                        }
                    }
                    else
                    {
                        // Neither option is set: the existing id is recorded but Processed stays
                        // false, so CreateFlatSet still treats this file as a set member.
                        mainfile.PWdocumentID = lDocId;
                        mainfile.Processed = false;
                        var d = new LogResult(ItemType.File)
                        {
                            Item = new LogItem(fi),
                            Message = new LogMessage
                            {
                                Action = "UpdateExitingDocument",
                                Result = FunctionResult.EXISTS,
                                Path = uploadFile,
                                Message = "Create New Version not activated",
                            }
                        };

                        folderInfo.LogResults.Add(d);
                    }
                }
            }

            // The final 100 report is only sent when the loop finishes. A cancelled run returns
            // earlier without it.
            tp.Progress = 100;
            progress?.Report(tp);
            return folderInfo;
        }

        /// <summary>
        /// Creates the folder segments that CheckFolderPermissionsPW recorded. It walks down from
        /// the first segment's parent and re-checks each name against the current child list, so a
        /// segment created for an earlier FolderInfo in the same list is found rather than created
        /// twice. Folders without segments are only marked as existing. Returns false only when the
        /// datasource cannot be activated.
        /// </summary>
        public static bool BuildPWPathRecursively(IntPtr dataSourceHandle, bool doCreateFolders, BindingList<FolderInfo> folderInfos, int selectedProjectID, string userName, XMLDatasource xmlDatasource, IProgress<TaskProgress> progress, CancellationTokenSource cancelToken)
        {
            if (PWConnection.aaApi_ActivateDatasourceByHandle(dataSourceHandle) == IntPtr.Zero)
            {
                return false;
            }

            for (int i = 0; i < folderInfos.Count; i++)
            {
                var folderInfo = folderInfos[i];

                if (folderInfo.FoldersParts != null && folderInfo.FoldersParts.Count > 0)
                {
                    // parentId starts at the parent of the first segment and moves down with each
                    // segment that is found or created.
                    int parentId = folderInfo.FoldersParts.First().DmsParentVaultID;

                    foreach (FolderInfo folderPart in folderInfo.FoldersParts)
                    {
                        // Segments without an environment take the folder's, which
                        // CheckFolderPermissionsPW copied from its last segment.
                        if (folderPart.DmsEnvironmentID == -1)
                        {
                            folderPart.DmsEnvironmentID = folderInfo.DmsEnvironmentID;
                            folderPart.EnvironmentName = folderInfo.EnvironmentName;
                        }

                        folderPart.DmsParentVaultID = parentId;
                        int num_projects = PWProject.aaApi_SelectChildProjects(parentId);

                        for (int j = 0; j < num_projects; j++)
                        {
                            // Name matching here always ignores case, whatever the isLocalDB
                            // setting in CheckFolderPermissionsPW.
                            if (PWProperty.aaApi_GetProjectStringProperty(ProjectProperty.PROJECTNAME, j).ToLower() == folderPart.Name.ToLower())
                            {
                                folderPart.Exists = true;
                                parentId = PWProperty.aaApi_GetProjectNumericProperty(ProjectProperty.PROJECTID, j);
                                break;
                            }
                        }

                        // Without folder creation, the folder and each segment are pointed at
                        // selectedProjectID and counted as existing; this runs once per segment.
                        if (!doCreateFolders)
                        {
                            folderInfo.Exists = true;
                            folderInfo.DmsVaultID = selectedProjectID;
                            folderPart.DmsVaultID = selectedProjectID;
                        }

                        // A segment is created when it is missing, or when the parent has no
                        // children, and only if creation is both allowed for it and requested. The
                        // folder's DmsVaultID and parentId take newFolderId whether or not
                        // creation succeeded, so the next segment is created inside it and the
                        // last created segment decides where files go.
                        if ((folderPart.Exists == false || num_projects == 0) && folderPart.PermissionToCreate && doCreateFolders)
                        {
                            try
                            {
                                int newFolderId = -1;
                                bool created = BratenixFolder.CreatePWFolder(folderPart.Name, parentId, folderPart.DmsStorageID, userName, folderPart.DmsEnvironmentID, out newFolderId);
                                folderInfo.DmsVaultID = newFolderId;
                                folderInfo.Created = created;
                                parentId = newFolderId;

                                if (created)
                                {
                                    folderInfo.LogResults.Add(new LogResult(ItemType.Folder)
                                    {
                                        Item = new LogItem(folderInfo),
                                        Message = new LogMessage
                                        {
                                            Action = "CreateFolders",
                                            Result = FunctionResult.SUCCESS,
                                            Path = folderInfo.SubRootFolder
                                        }
                                    });
                                }
                                else
                                {
                                    var err = PWMessage.ShowPWError();
                                    FunctionResult result;
                                    // Error id 58065 turns the failure into EXISTS and marks the
                                    // folder as existing; any other id stays FAILED.
                                    if (err["Id"] == "58065")
                                    {
                                        result = FunctionResult.EXISTS;
                                        folderInfo.Exists = true;
                                    }
                                    else
                                    {
                                        result = FunctionResult.FAILED;
                                    }

                                    // User error code FIRST + 12 also marks the folder as
                                    // existing, but its result stays FAILED unless the id is also
                                    // 58065.
                                    if (err["Id"] == (PWConstants.AAERR_USERERROR_FIRST + 12).ToString())
                                    {
                                        folderInfo.Exists = true;
                                    }

                                    folderInfo.LogResults.Add(new LogResult(ItemType.Folder)
                                    {
                                        Item = new LogItem(folderInfo),
                                        Message = new LogMessage
                                        {
                                            Action = "CreateFolders",
                                            Result = result,
                                            Path = folderInfo.SubRootFolder,
                                            Message = err.Where(x => x.Key == "Message").First().Value,
                                            Detail = err.Where(x => x.Key == "Detail").First().Value
                                        }
                                    });
                                }
                            }
                            catch (Exception)
                            {
                                // An exception during creation is logged with whatever error the
                                // API reported last.
                                var err = PWMessage.ShowPWError();
                                folderInfo.LogResults.Add(new LogResult(ItemType.Folder)
                                {
                                    Item = new LogItem(folderInfo),
                                    Message = new LogMessage
                                    {
                                        Action = "CreateFolders",
                                        Result = FunctionResult.FAILED,
                                        Path = folderInfo.SubRootFolder,
                                        Message = err.Where(x => x.Key == "Message").First().Value,
                                        Detail = err.Where(x => x.Key == "Detail").First().Value
                                    }
                                });
                            }
                        }
                    }
                    continue;
                }

                // Reached only for folders without segments. They are treated as existing and take
                // the environment of the project their DmsVaultID points at.
                folderInfo.Exists = true;
                folderInfo.DmsEnvironmentID = PWEnvironment.GetEnvironmentIdByProjectId(folderInfo.DmsVaultID);
                folderInfo.EnvironmentName = PWEnvironment.GetEnvironmentName(folderInfo.DmsEnvironmentID);
            }
            return true;
        }

        /// <summary>
        /// Reads the environment's "Description (on document)" setting. FREE_TEXT uses the
        /// setting's own value. METADATA uses the value of the file's metadata field named by the
        /// setting, matched ignoring case. Any missing piece gives "".
        /// </summary>
        private static string GetDescriptionFromMetadata(MainFile mainfile, XMLEnvironment environment)
        {
            string description = "";

            if (environment != null)
            {
                var additionalSetting = environment.Additional.Where(x => x.AttributeData == "Description (on document)").FirstOrDefault();
                if (additionalSetting != null)
                {
                    if (additionalSetting.InputType == SystemInputType.FREE_TEXT.ToString())
                    {
                        description = additionalSetting.Value;
                    }
                    else if (additionalSetting.InputType == SystemInputType.METADATA.ToString())
                    {
                        // Example: the setting value "title" with file metadata Title = "Plan A"
                        // returns "Plan A".
                        var metadata = mainfile.Metadatas.Where(x => x.ChaosFieldName.ToLower() == additionalSetting.Value.ToLower()).FirstOrDefault();
                        if (metadata != null)
                        {
                            description = metadata.Value;
                        }
                    }
                }
            }

            return description;
        }

        /// <summary>
        /// Builds the audit-trail text for a new version from the environment's "Audit Trail (new
        /// version)" setting. FREE_TEXT returns the setting value. METADATA picks one of three
        /// composition modes by that value, drawing on metadata types flagged history == 1 and on
        /// the doc type's historyLink field. An unknown mode, a missing setting or a null
        /// environment gives "".
        /// </summary>
        private static string GetAuditTrailFromMetadata(MainFile mainfile, document ChaosConfiguration, XMLEnvironment environment)
        {
            string auditTrail = "";

            if (environment != null)
            {
                // The doc type is matched to ChaosDocType ignoring case. A null ChaosDocType gives
                // a null right-hand side that no lowered name equals, so doctype stays null.
                var doctype = ChaosConfiguration.docTypes.Where(x => x.name.ToLower() == environment.ChaosDocType?.ToLower()).FirstOrDefault();

                // Only metadata types with history == 1 take part in the revision modes below.
                List<MetaTypesMetaType> metatypesForHistory = ChaosConfiguration.metaTypes.metaType.Where(x => x.history == 1).ToList();
                var auditTrailSetting = environment.Additional.Where(x => x.AttributeData == "Audit Trail (new version)").FirstOrDefault();

                if (auditTrailSetting != null)
                {
                    if (auditTrailSetting.InputType == PWwrapper.FunctionCalls.Forms.SystemInputType.FREE_TEXT.ToString())
                    {
                        auditTrail = auditTrailSetting.Value;
                    }
                    else if (auditTrailSetting.InputType == PWwrapper.FunctionCalls.Forms.SystemInputType.METADATA.ToString())
                    {
                        switch (auditTrailSetting.Value)
                        {
                            //Case LAST_REVISION_DESCRIPTION
                            case "LAST_REVISION_DESCRIPTION":
                                {
                                    // The text is the file's value for the field named by the
                                    // "Revision Description" setting, but only when that field is
                                    // a history type. The tag is matched to the setting exactly,
                                    // and the file field is matched ignoring case.
                                    var revDescrSetting = environment.Additional.Where(x => x.AttributeData == "Revision Description").FirstOrDefault();

                                    if (revDescrSetting != null)
                                    {
                                        var metaType = metatypesForHistory.Where(x => x.tag == revDescrSetting.Value).FirstOrDefault();

                                        if (metaType != null)
                                        {
                                            var metadata = mainfile.Metadatas.Where(x => x.ChaosFieldName.ToLower() == metaType.tag.ToLower()).FirstOrDefault();

                                            if (metadata != null)
                                            {
                                                auditTrail += (metadata.Value == null ? "" : metadata.Value);
                                            }
                                        }
                                    }
                                    break;
                                }
                            //Case LAST_REVISION_CHARACTER_AND_DESCRIPTION
                            case "LAST_REVISION_CHARACTER_AND_DESCRIPTION":
                                {
                                    // The revision character and the description are joined by " |
                                    // ". Example: historyLink value "B" and description "Issued"
                                    // give "B | Issued". With no description the text is "B | ".
                                    auditTrail = "";
                                    // An environment whose ChaosDocType is not configured has no
                                    // revision character, so only the description is used.
                                    var metadata = doctype == null ? null : mainfile.Metadatas.Where(x => x.ChaosFieldName.ToLower() == doctype.historyLink.ToLower()).FirstOrDefault();
                                    if (metadata != null)
                                    {
                                        auditTrail += (metadata.Value != null ? metadata.Value + " | " : "");
                                    }

                                    var revDescrSetting = environment.Additional.Where(x => x.AttributeData == "Revision Description").FirstOrDefault();

                                    if (revDescrSetting != null)
                                    {
                                        var metaType = metatypesForHistory.Where(x => x.tag == revDescrSetting.Value).FirstOrDefault();

                                        if (metaType != null)
                                        {
                                            metadata = mainfile.Metadatas.Where(x => x.ChaosFieldName.ToLower() == metaType.tag.ToLower()).FirstOrDefault();

                                            if (metadata != null)
                                            {
                                                auditTrail += (metadata.Value != null ? metadata.Value : "");
                                            }
                                        }
                                    }

                                    // Text made only of spaces and bars is treated as empty.
                                    // Example: an empty revision value leaves " | ", which strips
                                    // to "" and becomes "".
                                    if (auditTrail.Replace(" ", "").Replace("|", "") == "")
                                    {
                                        auditTrail = "";
                                    }
                                    break;
                                }
                            //Case LAST_REVISION_(ALL)
                            case "LAST_REVISION_(ALL)":
                                {
                                    auditTrail = "";
                                    // The text starts with the historyLink value, then appends
                                    // every other history type's value in configuration order,
                                    // each followed by " | ". Example: "C", "Issued" and "2" give
                                    // "C | Issued | 2 | ".
                                    var metadata = doctype == null ? null : mainfile.Metadatas.Where(x => x.ChaosFieldName.ToLower() == doctype.historyLink.ToLower()).FirstOrDefault();
                                    if (metadata != null)
                                    {
                                        auditTrail += (metadata.Value != null ? metadata.Value + " | " : "");
                                    }

                                    // When doctype or its historyLink is null, the loop adds
                                    // nothing. The skip of the historyLink field compares tags
                                    // exactly.
                                    foreach (MetaTypesMetaType historyMeta in metatypesForHistory)
                                    {
                                        if (doctype?.historyLink != null)
                                        {
                                            if (historyMeta.tag != doctype.historyLink)
                                            {
                                                metadata = mainfile.Metadatas.Where(x => x.ChaosFieldName.ToLower() == historyMeta.tag.ToLower()).FirstOrDefault();

                                                if (metadata != null)
                                                {
                                                    auditTrail += (metadata.Value != null ? metadata.Value + " | " : "");
                                                }
                                            }
                                        }
                                    }

                                    if (auditTrail.Replace(" ", "").Replace("|", "") == "")
                                    {
                                        auditTrail = "";
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            return auditTrail;
        }        

        #endregion For folders only

        #region common

        /// <summary>
        /// Returns the id of a configured environment whose folder list has a path ending in the
        /// same segment as fi.SubRootFolder, compared exactly. A document set that does not match
        /// on its own path also tries the last segment of each file's Path. Returns -1 for a null
        /// datasource, an empty SubRootFolder or no match. As a side effect, a null Environments
        /// list is replaced by an empty one.
        /// </summary>
        public static int AttachToEnvironment(XMLDatasource datasource, FolderInfo fi)
        {
            if (datasource == null) { return -1; }
            if (fi.SubRootFolder == "") { return -1; }

            if (datasource.Environments == null)
            {
                datasource.Environments = new BindingList<XMLEnvironment>();
            }

            var foundIds = new List<int>();
            foreach (var environment in datasource.Environments)
            {
                if (environment.Folders == null)
                {
                    continue;
                }
                foreach (var folder in environment.Folders)
                {
                    // Configured paths split on backslash only, while the folder path splits on
                    // both slashes. A configured "A/B" therefore stays the single segment "A/B"
                    // and is compared to "B" as a whole.
                    var cfFolders = folder.Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                    var subRootFolders = fi.SubRootFolder.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);

                    if (fi.IsDocumentSet)
                    {
                        if (cfFolders.Last() == subRootFolders.Last())
                        {
                            if (foundIds.Contains(environment.ID) == false)
                            {
                                foundIds.Add(environment.ID);
                            }
                        }
                        else
                        {
                            foreach (MainFile mf in fi.Files)
                            {
                                subRootFolders = mf.Path.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);

                                if (cfFolders.Last() == subRootFolders.Last() && foundIds.Contains(environment.ID) == false)
                                {
                                    foundIds.Add(environment.ID);
                                }
                            }
                        }
                    }
                    else
                    if (cfFolders.Last() == subRootFolders.Last())
                    {
                        if (foundIds.Contains(environment.ID) == false)
                        {
                            foundIds.Add(environment.ID);
                        }
                    }
                }
            }

            // Both branches return the first id found in configuration order, so any later match
            // is ignored.
            if (foundIds.Count > 1)
            {
                return foundIds.First();
            }
            else if (foundIds.Count == 1)
            {
                return foundIds.First();
            }
            return -1;
        }

        /// <summary>
        /// Counts the files of fi by DocumentType and takes the most frequent type. It returns the
        /// id of the first environment whose ChaosDocType matches that type ignoring case, and also
        /// writes that id and name into fi. An INFORMATION entry is logged when fi has a sub-root
        /// path. Returns -1 and leaves fi unchanged when the datasource is null, there are no
        /// files, the top type is empty or no environment matches.
        /// </summary>
        public static int AttachToEnvironmentGetMostCommonDocumentType(XMLDatasource datasource, FolderInfo fi)
        {
            if (datasource == null) { return -1; }

            Dictionary<string, int> envDocTypes = new Dictionary<string, int>();

            int mostCommonEnvId = -1;

            // Example: the types Drawing, Report, Drawing give the counts Drawing = 2 and Report =
            // 1.
            foreach (MainFile mf in fi.Files)
            {
                int numOfType = 0;
                if (envDocTypes.ContainsKey(mf.DocumentType))
                {
                    numOfType = envDocTypes[mf.DocumentType];
                    numOfType++;
                    envDocTypes[mf.DocumentType] = numOfType;
                }
                else
                {
                    envDocTypes.Add(mf.DocumentType, ++numOfType);
                }
            }

            if (envDocTypes.Count > 0)
            {
                // OrderByDescending sorts by count from the highest, so First() picks the most
                // common document type. For counts A=3 and B=1, A is chosen.
                var mostCommonDocTypeDictSorted = envDocTypes.OrderByDescending(v => v.Value);

                if (mostCommonDocTypeDictSorted.Count() > 0)
                {
                    var mostCommonDocType = mostCommonDocTypeDictSorted.First();
                    // An empty top type name is not looked up, so -1 is returned.
                    if (mostCommonDocType.Key.Count() > 0)
                    {
                        var envConfiguration = datasource.Environments.Where(x => x.ChaosDocType != null && x.ChaosDocType.ToLower() == mostCommonDocType.Key.ToLower()).FirstOrDefault();
                        if (envConfiguration == null) { return mostCommonEnvId; }

                        mostCommonEnvId = envConfiguration.ID;

                        fi.DmsEnvironmentID = envConfiguration.ID;
                        fi.EnvironmentName = envConfiguration.Name;

                        if (fi.SubRootFolder != "")
                        {
                            fi.LogResults.Add(new LogResult(ItemType.Folder)
                            {
                                Item = new LogItem(fi),
                                Message = new LogMessage
                                {
                                    Action = "Environment",
                                    Result = FunctionResult.INFORMATION,
                                    Path = fi.SubRootFolder,
                                    Message = "Missing environment configuration, using default [ " + fi.SubRootFolder + " ]",
                                }
                            });
                        }

                    }
                }
            }

            return mostCommonEnvId;
        }

        /// <summary>
        /// Lists every file below each root folder, recursively, and creates one FolderInfo per
        /// distinct RealPath. SubRootFolder is the root's last segment plus the rest of RealPath
        /// after the root: for the root C:\Data\Proj and a RealPath of C:\Data\Proj\Sub, it becomes
        /// \Proj\Sub. Every listed file path goes to fileListOut. With doUploadFiles, each file is
        /// also attached to its directory's FolderInfo.
        /// </summary>
        public static BindingList<FolderInfo> CollectFoldersAndFiles(Project project, string projectroot, List<string> foldersToProcessList, out List<string> fileListOut, bool doUploadFiles, IProgress<TaskProgress> progress, CancellationTokenSource cancelToken)
        {
            BindingList<FolderInfo> folderAndFilesToProcess = new BindingList<FolderInfo>();
            TaskProgress tp = new TaskProgress();
            // The single "*.*" pattern lists every file. SelectMany concatenates the results if
            // more patterns are added.
            string[] extensionList = new string[] { "*.*" };

            fileListOut = new List<string>();
            foreach (string foldertoprocess in foldersToProcessList)
            {
                List<string> files = null;

                try
                {
                    files = extensionList.SelectMany(f => Directory.GetFiles(foldertoprocess, f, SearchOption.AllDirectories)).ToList();
                }
                catch (Exception ex)
                {
                    // Listing errors, such as a missing folder or denied access, reach the caller
                    // and stop the whole collection.
                    throw ex;
                }

                for (int k = 0; k < files.Count; k++)
                {
                    fileListOut.Add(files[k]);
                    if (progress != null)
                    {
                        // Percent is counted per root folder and restarts at 0 for each one. A
                        // cancel returns the folders collected so far.
                        tp.Progress = (k * 100) / files.Count;
                        tp.Text = files[k];
                        progress.Report(tp);

                        if (cancelToken != null)
                        {
                            if (cancelToken.IsCancellationRequested)
                            {
                                return folderAndFilesToProcess;
                            }
                        }
                    }


                    var foldersplit = foldertoprocess.Split(new String[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);

                    FolderInfo fullfolder = new FolderInfo(projectroot, files[k]);
                    fullfolder.SubRootFolder = "\\" + foldersplit.Last() + fullfolder.RealPath.Substring(foldertoprocess.Length);

                    // Only the first file of a directory creates its FolderInfo; later files reuse
                    // it through AddFileToProcess.
                    if (folderAndFilesToProcess.Where(x => x.RealPath == fullfolder.RealPath).FirstOrDefault() == null)
                    {
                        folderAndFilesToProcess.Add(fullfolder);
                    }

                    if (doUploadFiles)
                    {
                        AddFileToProcess(project, folderAndFilesToProcess, files[k]);
                    }
                }
            }
            return folderAndFilesToProcess;
        }

        /// <summary>
        /// Works like the folder overload, but for an explicit file array. FolderInfos are built
        /// relative to selectedroot, and neither SubRootFolder nor an output file list is set here.
        /// </summary>
        public static BindingList<FolderInfo> CollectFoldersAndFiles(Project project, string selectedroot, string[] fileArray, bool doUploadFiles, IProgress<TaskProgress> progress, CancellationTokenSource cancelToken)
        {
            BindingList<FolderInfo> folderAndFilesToProcess = new BindingList<FolderInfo>();
            TaskProgress tp = new TaskProgress();
            for (int k = 0; k < fileArray.Length; k++)
            {
                if (progress != null)
                {
                    tp.Progress = (k * 100) / fileArray.Length;
                    tp.Text = fileArray[k];
                    progress.Report(tp);

                    if (cancelToken != null)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            return folderAndFilesToProcess;
                        }
                    }
                }

                FolderInfo fullfolder = new FolderInfo(selectedroot, fileArray[k]);

                if (folderAndFilesToProcess.Where(x => x.RealPath == fullfolder.RealPath).FirstOrDefault() == null)
                {
                    folderAndFilesToProcess.Add(fullfolder);
                }

                if (doUploadFiles)
                {
                    AddFileToProcess(project, folderAndFilesToProcess, fileArray[k]);
                }
            }
            return folderAndFilesToProcess;
        }

        /// <summary>
        /// Drops from each file's metadata every entry whose ChaosFieldName is not a tag of the
        /// file's doc type in the project configuration. Doc type names match exactly and tags
        /// match ignoring case. Files with null metadata or an unknown doc type keep their list
        /// unchanged; otherwise the list is replaced by a new filtered BindingList.
        /// </summary>
        public static void CustomizeMetadataOnFileToConfiguredMetatypes(Project project, BindingList<FolderInfo> folderAndFilesToProcess)
        {
            foreach (FolderInfo folderInfo in folderAndFilesToProcess)
            {
                foreach (MainFile file in folderInfo.Files)
                {
                    if (file.Metadatas != null)
                    {
                        BindingList<Metadata> MetadataList = new BindingList<Metadata>();

                        var doctype = project.Configuration.docTypes.Where(x => x.name == file.DocumentType).FirstOrDefault();
                        if (doctype != null)
                        {
                            foreach (Metadata metadata in file.Metadatas)
                            {
                                if (doctype.docMetaTypes.Where(x => x.tag.ToLower() == metadata.ChaosFieldName.ToLower()).FirstOrDefault() != null)
                                {
                                    MetadataList.Add(metadata);
                                }
                            }

                            file.Metadatas = MetadataList;
                        }
                    }
                }
            }
        }

        public static void AddFileToProcess(Project project, BindingList<FolderInfo> folderInfos, string file)
        {
            var dir = Path.GetDirectoryName(file);
            var folderInfo = folderInfos.Where(x => x.RealPath == dir).FirstOrDefault();

            if (folderInfo != null)
            {
                var extension = Path.GetExtension(file).ToLower();

                if (extension == ".md" ||
                    extension == ".xr" ||
                    extension == ".lx" ||
                    extension == ".lr")
                {
                }
                else
                {
                    var mainfile = new MainFile("", file);

                    string fileName = Path.GetFileName(file);

                    IniFile ini = new IniFile(mainfile.FilePath + ".md");

                    string documentType = ini.IniReadValue("Document", "DocType");
                    mainfile.DocumentType = (string.IsNullOrEmpty(documentType) ? "Övrigt" : documentType);

                    ini.IniReadAllMetadataValues(project, mainfile, "[Metadata]");

                    folderInfo.Files.Add(mainfile);
                }
            }
        }

        /// <summary>
        /// Returns the distinct extensions without their dot, in lower case and in first-seen
        /// order, leaving out sidecar extensions. Example: a.PDF, b.pdf, c.dwg and c.dwg.md give
        /// pdf, dwg. Null entries are skipped.
        /// </summary>
        public static string[] GetUniqueFileExtensions(List<string> files)
        {
            List<string> uniqueExtensions = new List<string>();
            foreach (var item in files)
            {
                {
                    if (item != null)
                    {
                        var extension = Path.GetExtension(item).ToLower();

                        if (extension == ".md" ||
                            extension == ".xr" ||
                            extension == ".lx" ||
                            extension == ".lr")
                        {
                            continue;
                        }
                        // A file without an extension gives "", and Substring(1) throws on it; the
                        // catch turns this into a skip.
                        try
                        {
                            extension = extension.Substring(1);
                            if (uniqueExtensions.Contains(extension) == false)
                            {
                                uniqueExtensions.Add(extension);
                            }
                        }
                        catch { continue; }
                    }
                }
            }
            return uniqueExtensions.ToArray();
        }

        #endregion common

        #region new Functions in O18 API

        /// <summary>
        /// Creates a new document in projectid from the local file. The document name is the file
        /// title without its extension, so "Report.pdf" is named "Report". Description and version
        /// come from the arguments, and the application is the one the API finds for the extension.
        /// Returns SUCCESS, NOWRITEACCESS or FAILED.
        /// </summary>
        public static FunctionResult UploadDocument(FileInfo fi, Int32 projectid, ref int docid, ref string workingFile, string description = "", string version = "")
        {
            int extensionApplication = PWDocument.aaApi_GetFExtensionApplication(fi.Extension);
            string lpctstrFullFilePath = fi.FullName;
            string lpctstrFileName = fi.Name;
            string lpctstrName = Path.GetFileNameWithoutExtension(fi.Name);
            string lpctstrDesc = description;
            string lpctstrVersion = version;

            int lFileId = -1;
            string FilePath = "";

            // docid is passed by ref to receive the new id. workingFile is set from the returned
            // path before the result is checked, so it is also assigned on failure.
            bool val = PWDocument.aaApi_CreateDocument(ref docid, projectid, 0, 0, 0, extensionApplication, 0, 0, lpctstrFullFilePath, lpctstrFileName, lpctstrName, lpctstrDesc, lpctstrVersion, false,
                1u, out FilePath, ref lFileId);

            workingFile = FilePath;
            if (val == true)
            {
                return FunctionResult.SUCCESS;
            }
            else
            {
                var strError = PWMessage.ShowPWError().Where(x => x.Key == "Id").First().Value;

                // Error id 58040 is reported as NOWRITEACCESS; every other failure becomes FAILED.
                if (strError == "58040")
                {
                    return FunctionResult.NOWRITEACCESS;
                }
                else
                {
                    return FunctionResult.FAILED;
                }
            }
        }

        /// <summary>
        /// Updates the document in the current selection instead of the docid passed in, which is
        /// overwritten. A new version is made unless a non-empty lpctstrVersion equals the existing
        /// version name ignoring case. The file is then replaced by fi, and the name, file name and
        /// description are rewritten. Any failing step returns FAILED.
        /// </summary>
        public static FunctionResult UpdateExitingDocument(FileInfo fi, Int32 projectid, ref int docid, ref string workingFile, string lpctstrDesc = "", string lpctstrVersioncomment = "", string lpctstrVersion = null)
        {
            int extensionApplication = PWDocument.aaApi_GetFExtensionApplication(fi.Extension);
            int secFiles = 0;
            int application = 0;
            int type = 0;
            int icon = 0;
            string lpctstrFileName = fi.Name;
            string lpctstrName = Path.GetFileNameWithoutExtension(fi.Name);
            uint uVersionFlag = 11u;

            // DOCUMENTROOT is read first and DOCUMENTID only when that read gives 0. Example: a
            // root value of 17 gives docid 17, and 0 falls back to the document's own id.
            docid = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.DOCUMENTROOT);

            if (docid == 0)
            {
                docid = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.DOCUMENTID);
            }

            if (docid == 0)
            {
                docid = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.DOCUMENTID);
            }

            string existingVersion = PWDocument.aaApi_GetDocumentStringProperty(DocumentProperty.VERSIONNAME);

            //Create a new version and do not overwrite current one.
            int lVersionId = -1;
            // With the default null version, as BatchUploadFiles passes it, a new version is
            // always created. Example: existing version "A" and lpctstrVersion "a" skip it, so the
            // current version's file is replaced instead.
            if (lpctstrVersion == null || lpctstrVersion == "" || lpctstrVersion.ToLower() != existingVersion.ToLower())
            {
                if (!PWDocument.aaApi_NewDocumentVersion2(uVersionFlag, projectid, docid, lpctstrVersion, lpctstrVersioncomment, ref lVersionId))
                {
                    return FunctionResult.FAILED;
                }
            }
            if (PWDocument.aaApi_ChangeDocumentFile(projectid, docid, fi.FullName) == true)
            {
                if (!PWDocument.aaApi_ModifyDocument(projectid, docid, secFiles, application, extensionApplication, type, icon, lpctstrFileName, lpctstrName, lpctstrDesc))
                {
                    return FunctionResult.FAILED;
                }
                return FunctionResult.SUCCESS;
            }
            else
            {
                return FunctionResult.FAILED;
            }
        }

        /// <summary>
        /// Kontrollerar om vi redan har registrerat filen i DMS beroende på filnamn och projektid
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="projectid"></param>
        /// <param name="docid"></param>
        /// <returns>Antal forekomster</returns>
        public static int CheckIfDocumentVersionExists(FileInfo fi, int projectid, ref int docid)
        {
            // docid starts at -1 and only changes when a match is chosen below. The returned count
            // is the one from the last select that ran.
            docid = -1;

            int numberDocs = 0;

            string strFilePath = fi.FullName;
            string strFileName = fi.Name;
            string strFileTitle = Path.GetFileNameWithoutExtension(fi.Name);

            // The first select, with the extensionless title as third argument, has its count
            // discarded. A select by file name follows; if it finds nothing, the full file name is
            // tried as third argument. Example: for "Plan.pdf" the count comes from "Plan.pdf" as
            // file name, then from "Plan.pdf" as third argument.
            PWDocument.aaApi_SelectDocumentsByNameProp(projectid, null, strFileTitle, null, null);
            numberDocs = PWDocument.aaApi_SelectDocumentsByNameProp(projectid, strFileName, null, null, null);

            if (numberDocs == 0)
            {
                numberDocs = PWDocument.aaApi_SelectDocumentsByNameProp(projectid, null, strFileName, null, null);
            }

            if (numberDocs == 1)
            {
                docid = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.DOCUMENTID);
            }
            else if (numberDocs > 1)
            {
                // With several matches, the first whose DOCUMENTROOT is 0 is chosen. If none has
                // 0, docid stays -1 while the count stays above 0.
                for (int i = 0; i < numberDocs; i++)
                {
                    int documentid = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.DOCUMENTID, i);

                    if (PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.DOCUMENTROOT, i) == 0)
                    {
                        docid = documentid;
                        break;
                    }
                }
            }

            return numberDocs;
        }

        /// <summary>
        /// Selects documents by file name with no project pointer set. Returns the id, project id,
        /// name and file name of each in selection order, or an empty list when nothing matches.
        /// </summary>
        public static List<BratenixDocument> GetEquivalentFilesByNameFromDB(string fileName)
        {
            List<BratenixDocument> retBratenixDocument = new List<BratenixDocument>();

            AADOCSELECT_ITEM selectObject = new AADOCSELECT_ITEM()
            {
                lpProject = IntPtr.Zero,
                lpctstrFileName = fileName,
            };            

            var num_docs = PWDocument.aaApi_SelectDocuments(selectObject);

            for (int j = 0; j < num_docs; j++)
            {
                var doc = new BratenixDocument();
                retBratenixDocument.Add(doc);

                doc.ID = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.DOCUMENTID, j);
                doc.ProjectID = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.PROJECTID2, j);
                doc.Name = PWDocument.aaApi_GetDocumentStringProperty(DocumentProperty.DOCUMENTNAME, j);
                doc.FileName = PWDocument.aaApi_GetDocumentStringProperty(DocumentProperty.FILENAME, j);
            }
            return retBratenixDocument;
        }

        public static IntPtr SelectLinkDataBuffer(int iProjectNo, int iDocumentNo)
        {
            int envTableId = 0;
            int appTableId = 0;
            int folderParentId = 0;

            int evalError = -1;

            PWAttributes.aaApi_FreeLinkDataInsertDesc();
            PWAttributes.aaApi_FreeLinkDataUpdateDesc();

            // When the environment lookup fails, IntPtr.Zero is returned. Otherwise the second out
            // value, appTableId, is the table queried for this project and document.
            if (!PWAttributes.aaApi_GetEnvTableInfoByProject(iProjectNo, ref envTableId, ref appTableId, ref folderParentId))
            {
                return IntPtr.Zero;
            }

            return PWAttributes.aaApi_SelectLinkDataDataBuffer(appTableId, 2, iProjectNo, iDocumentNo, null, 0, ref evalError, 0u);
        }

        /// <summary>
        /// Writes one attribute through SetAttributesValues with bAddSheet false. On failure,
        /// result gets "message, detail" from the API's last error. Returns the success flag.
        /// </summary>
        public static bool SetAttributeValue(int iProjectNo, int iDocumentNo, string attribute, string value, out string result)
        {
            result = "";

            SortedList<string, string> sortedListAttributes = new SortedList<string, string>();
            sortedListAttributes.Add(attribute, value);

            EnvironmentAttributeLinkageRecord envAttrLinkageRecord = null;
            bool ok = PWAttributes.SetAttributesValues(iProjectNo, iDocumentNo, sortedListAttributes, false, out envAttrLinkageRecord);

            if (ok == false)
            {
                var err = PWMessage.ShowPWError();

                var message = err.Where(x => x.Key == "Message").First().Value;
                var detail = err.Where(x => x.Key == "Detail").First().Value;

                result = $"{message}, {detail}";
            }
            return ok;
        }

        /// <summary>
        /// Builds a default value for the mapped attribute. For a ValueList default, each system
        /// variable in DefaultValueSource is replaced, the resulting source is run as an SQL value
        /// list and its first key is returned. A FreeValue default returns DefaultValueSource as it
        /// is. Other types, or an unknown field, give "". The replacements are written back into
        /// the attribute description object itself.
        /// </summary>
        public static string GetDefaultValue(int iEnvId, int iProjId, int iDocId, PWAttribute attributeMapping, SortedList<string, string> slPossiblyCaseSensitive,List<BratenixAttribute> dmsAttributesAndDescriptions)
        {
            string strTargetValue = "";

            var dmsAttributeAndDescription1 = dmsAttributesAndDescriptions.Where(x => x.FieldName == attributeMapping.FieldName).FirstOrDefault();
                                
            if (dmsAttributeAndDescription1 != null && dmsAttributeAndDescription1.DefaultValueType == AttributeDefaultValueTypes.ValueList)
            {
                if (dmsAttributeAndDescription1.PWValueList != null)
                {
                    if (dmsAttributeAndDescription1.PWValueList.DefaultValueSource != null)
                    {
                        foreach (string variable in PWSystemVariable.GetSystemVariablesFromString(dmsAttributeAndDescription1.PWValueList.DefaultValueSource))
                        {
                            if (variable.Contains("$EDIT#"))
                            {
                                // Example: "$EDIT#Title$" becomes the key "Title". The lookup is
                                // by the sorted list's key comparison, and a missing key leaves
                                // the variable text in place.
                                string metadataFieldName = variable.Replace("$EDIT#", "").Replace("$", "").Trim();

                                string metadataFieldValue = "";
                                if (slPossiblyCaseSensitive.TryGetValue(metadataFieldName, out metadataFieldValue))
                                {
                                    dmsAttributeAndDescription1.PWValueList.DefaultValueSource = dmsAttributeAndDescription1.PWValueList.DefaultValueSource.Replace(variable, metadataFieldValue);
                                }
                            }
                            else
                            {
                                //get DMS value from other DMS value
                                var slPossiblyCaseSensitiveTemp = new SortedList<string, string>();
                                string result1 = "";
                                PWSystemVariable.SystemVariableGet(iProjId, iDocId, iEnvId, variable, ref result1, slPossiblyCaseSensitiveTemp, true);

                                // Other variables are resolved from this project, document and
                                // environment. A null result leaves the variable text unreplaced.
                                if (result1 != null)
                                {
                                    dmsAttributeAndDescription1.PWValueList.DefaultValueSource = dmsAttributeAndDescription1.PWValueList.DefaultValueSource.Replace(variable, result1);
                                }
                            }
                        }

                        // Only the first entry's key is used; an empty list leaves the result "".
                        var valueList = BratenixValueList.GetValueList(PWAttributes.PWValueListType.SQLSelect, iEnvId, dmsAttributeAndDescription1.PWTableID, dmsAttributeAndDescription1.PWColumnID, -1, dmsAttributeAndDescription1?.PWValueList?.DefaultValueSource);
                        if (valueList.Count > 0)
                        {
                            strTargetValue = valueList.First().Key;
                        }
                    }
                }
            }
            else if (dmsAttributeAndDescription1 != null && dmsAttributeAndDescription1.DefaultValueType == AttributeDefaultValueTypes.FreeValue)
            {
                strTargetValue = dmsAttributeAndDescription1.PWValueList.DefaultValueSource;
            }

            return strTargetValue;
        }

        /// <summary>
        /// Lets the user pick a new or an existing document set through DocSetInputBox. For a new
        /// set the user also picks a folder, and the set is created there with the given child
        /// document in it. For an existing id the set is selected and its document and project ids
        /// are read. Eligible uploaded files are then added as members, and the set's URN is
        /// opened. selectedProjectID is updated for the caller.
        /// </summary>
        public static void CreateFlatSet(PWSession PWSession, ref int selectedProjectID, int lChildProjectId, int lChildDocumentId, BindingList<FolderInfo> folderAndFilesToProcess)
        {
            DocSetInputBox docSetInputBox = new DocSetInputBox(selectedProjectID);
            if (docSetInputBox.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string errorMessage = string.Empty;

            int lDocSetId = 0;
            int documentNo = 0;

            if (docSetInputBox.NewDocSet)
            {
                // Any dialog result other than 1 returns without creating a set.
                if (PWProject.aaApi_SelectProjectDlg2(Process.GetCurrentProcess().MainWindowHandle, "Select Folder for Document Set", null, 2, IntPtr.Zero, ref selectedProjectID) != 1)
                {
                    return;
                }
                PWDocumentSet.aaApi_CreateFlatSet(selectedProjectID, ref documentNo, ref lDocSetId, 0, docSetInputBox.InputValue, docSetInputBox.InputValueDescription, lChildProjectId, lChildDocumentId, false);
            }
            else if (!docSetInputBox.NewDocSet && docSetInputBox.InputExistingDocSetID > -1)
            {
                lDocSetId = docSetInputBox.InputExistingDocSetID;
                // When the set select finds nothing, documentNo stays 0 and selectedProjectID
                // keeps its value, but members are still added to lDocSetId.
                if (PWDocumentSet.aaApi_SelectSet(lDocSetId) > 0)
                {
                    documentNo = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.DOCUMENTID);
                    selectedProjectID = PWDocument.aaApi_GetDocumentNumericProperty(DocumentProperty.PROJECTID2);
                }
            }
            else
            {
                return; 
            }

            foreach (var fi in folderAndFilesToProcess)
            {
                foreach (var mainfile in fi.Files)
                {
                    // Members are files that are processed or have an id above -1. This includes
                    // existing documents that BatchUploadFiles skipped or failed to version.
                    if (mainfile.Processed == true || (mainfile.PWdocumentID > -1 && mainfile.Processed == false))
                    {
                        if (docSetInputBox.NewDocSet)
                        {
                            // The child document joined the new set when it was created, so it is
                            // not added a second time.
                            if (!(fi.DmsVaultID == lChildProjectId && mainfile.PWdocumentID == lChildDocumentId))
                            {
                                var adocSet = new BratenixDocumentSet(lDocSetId);
                                if (!adocSet.AddMemberToDocSet(fi.DmsVaultID, mainfile.PWdocumentID, out errorMessage))
                                {
                                    PWMessage.ShowPWError();
                                }
                            }
                        }
                        else
                        {
                            var adocSet = new BratenixDocumentSet(lDocSetId);
                            if (!adocSet.AddMemberToDocSet(fi.DmsVaultID, mainfile.PWdocumentID, out errorMessage))
                            {
                                PWMessage.ShowPWError();
                            }
                        }
                    }
                }
            }

            // errorMessage holds the value from the most recent AddMemberToDocSet call only.
            if (errorMessage != string.Empty)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(errorMessage);
            }

            // Opens the URN through the shell. A null URN shows the API's last error instead.
            string loginURI = BratenixFolder.GetDocumentURN(selectedProjectID, documentNo, PWSession.ActiveDataSource.ToString());
            if (loginURI != null)
            {
                System.Diagnostics.Process.Start(loginURI);
            }
            else
            {
                PWMessage.ShowPWError();
            }
        }

        #endregion

        #region SetAttributeValue

        /// <summary>
        /// Fills link-data column values for one document from slPossiblyCaseSensitive, then
        /// creates the environment attribute linkage. A value is written for a matched column when
        /// it is a mapped document code, or when the attribute is required or has a default.
        /// Invalid document-code values are collected as warnings. Exactly one SetDocumentCode or
        /// Metadata entry is logged. Returns the new link-data buffer, or IntPtr.Zero on failure.
        /// </summary>
        public static IntPtr SetAttributeDocumentCodeAndRequirements(int iprojID, MainFile mainFile, FolderInfo folderInfo, XMLEnvironment environment, SortedList<string, string> slPossiblyCaseSensitive)
        {
            string warnings = "";
            bool isDocumentCode = false;

            int lAppId = 0;
            int lCFolder = 0;
            int folderParentId = 0;
            int evalError = -1;

            PWAttributes.aaApi_FreeLinkDataInsertDesc();
            PWAttributes.aaApi_FreeLinkDataUpdateDesc();

            int iDocumentNo = mainFile.PWdocumentID;

            // Errors are cleared before any early return, so a logged error belongs to this
            // document. The first early return, for a null environment, logs nothing.
            PWMessage.aaApi_RemoveAllErrors();
            if (environment == null)
            {
                return IntPtr.Zero;
            }
            if (!PWAttributes.aaApi_GetEnvTableInfoByProject(iprojID, ref lCFolder, ref lAppId, ref folderParentId))
            {
                return IntPtr.Zero;
            }

            List<BratenixAttribute> dmsAttributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(iprojID, iDocumentNo, lCFolder);

            // A negative column count aborts with nothing logged. Zero columns still create a
            // linkage with no values.
            var lnum_ColumnsInTable = PWAttributes.aaApi_SelectColumnsByTable(lAppId);
            if (lnum_ColumnsInTable < 0)
            {
                return IntPtr.Zero;
            }

            for (int j = 0; j < lnum_ColumnsInTable; j++)
            {
                int lColumnId2 = PWAttributes.aaApi_GetColumnId(j);
                var attr = dmsAttributes.Where(x => x.PWColumnID == lColumnId2).FirstOrDefault();

                if (attr != null)
                {
                    string columnname = attr.FieldName;

                    string value = "";

                    // The key must equal the field name exactly; the first equal key wins. With no
                    // equal key the value stays "", and the column is not written.
                    foreach (KeyValuePair<string, string> kvp in slPossiblyCaseSensitive)
                    {
                        var sortedListAttributes = new SortedList<string, string>();

                        //Case kontensitive i attributnamnet
                        if (attr.FieldName == kvp.Key)
                        {
                            value = kvp.Value;
                            break;
                        }
                    }

                    if (attr.DocumentCode != null)
                    {
                        isDocumentCode = true;
                        var mapping = environment.Mappings.Where(x => x.FieldName == attr.FieldName).FirstOrDefault();

                        if (mapping != null)
                        {
                            // For non-DYNAMISK codes, a value counts as a warning when the field's
                            // allowed list is non-empty, does not start with "NONE_FREETEXT" and
                            // lacks the value; the value is still written. Example: allowed {A, B}
                            // with values C and D gives warnings "C, D".
                            if (attr.DocumentCode.SerialType != DocumentCodeSerialType.DYNAMISK)
                            {
                                if (mainFile.ValidNamingCodePartsValue != null)
                                {
                                    if (mainFile.ValidNamingCodePartsValue.ContainsKey(attr.FieldName) && 
                                        mainFile.ValidNamingCodePartsValue[attr.FieldName].Contains(value) == false && 
                                        mainFile.ValidNamingCodePartsValue[attr.FieldName].Count > 0 && 
                                        mainFile.ValidNamingCodePartsValue[attr.FieldName].First() != "NONE_FREETEXT")
                                    {
                                        if (warnings == "")
                                        {
                                            warnings += value;
                                        }
                                        else
                                        {
                                            warnings += ", " + value;
                                        }
                                    }
                                }

                                if (!string.IsNullOrEmpty(value))
                                {
                                    PWAttributes.aaApi_SetLinkDataColumnValue(lAppId, lColumnId2, value);
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    PWAttributes.aaApi_SetLinkDataColumnValue(lAppId, lColumnId2, value);
                                }
                            }
                        }
                        else
                        {
                            // A missing mapping is stored as the API's last error, user error
                            // FIRST + 200, and read back, so the log has the same Message and
                            // Detail shape as API failures. The column is left unset and the loop
                            // continues.
                            string errorMessage = $"Missing mapping for Document Code '{attr.FieldName}'";
                            PWMessage.aaApi_SetLastError(AAERR_USERERROR_FIRST + 200, "Error creating link data.", errorMessage);
                            var err = PWMessage.ShowPWError();

                            folderInfo.LogResults.Add(
                                new LogResult(ItemType.Document)
                                {
                                    Item = new LogItem(mainFile.Name, ItemType.Attribute),
                                    Message = new LogMessage
                                    {
                                        Action = "SetDocumentCode",
                                        Result = FunctionResult.FAILED,
                                        Path = "",
                                        Message = err.Where(x => x.Key == "Message").First().Value,
                                        Detail = err.Where(x => x.Key == "Detail").First().Value
                                    }
                                }
                            );
                        }
                    }
                    else
                    {
                        // Attributes that are not document codes are written only when required or
                        // when their default type is not None.
                        if (attr.Required == true || attr.DefaultValueType != AttributeDefaultValueTypes.None)
                        {
                            if (!string.IsNullOrEmpty(value))
                            {
                                PWAttributes.aaApi_SetLinkDataColumnValue(lAppId, lColumnId2, value);
                            }
                        }
                    }
                }
            }

            // The linkage pairs this project and document with the first out value of the
            // environment lookup, not the table id the columns were set on.
            var doc = new _AADOC_ITEM() { lProjectId = iprojID, lDocumentId = iDocumentNo };

            _AAEALINKAGE envAttrLinkage = new _AAEALINKAGE() { lEnvironmentId = lCFolder, lLinkageType = 1, documentId = doc };

            int linkageResult = 0;
            // Writing the linkage can succeed while invalid code values still exist; they are
            // logged as FAILED after the write.
            if (PWAttributes.CreateEnvironmentAttributes(lAppId, envAttrLinkage, ref linkageResult))
            {
                if (warnings != "")
                {
                    PWMessage.aaApi_SetLastError(AAERR_USERERROR_FIRST + 100, "Error creating link data.", $"Attribute values '{warnings}' is not a valid document code");
                    var err = PWMessage.ShowPWError();

                    folderInfo.LogResults.Add(
                        new LogResult(ItemType.Document)
                        {
                            Item = new LogItem(mainFile.Name, ItemType.Attribute),
                            Message = new LogMessage
                            {
                                Action = "SetDocumentCode",
                                Result = FunctionResult.FAILED,
                                Path = "",
                                Message = err.Where(x => x.Key == "Message").First().Value,
                                Detail = err.Where(x => x.Key == "Detail").First().Value
                            }
                        }
                    );
                }
                else
                {
                    folderInfo.LogResults.Add(
                        new LogResult(ItemType.Document)
                        {
                            Item = new LogItem(mainFile.Name, ItemType.Attribute),
                            Message = new LogMessage
                            {
                                Action = "SetDocumentCode",
                                Result = FunctionResult.SUCCESS,
                                Path = ""
                            }
                        }
                    );
                }
                // Selects the freshly written link data with the same arguments that
                // SelectLinkDataBuffer uses.
                return PWAttributes.aaApi_SelectLinkDataDataBuffer(lAppId, 2, iprojID, iDocumentNo, null, 0, ref evalError, 0u);
            }
            else
            {
                string action = "SetDocumentCode";
                // The failure is labelled Metadata when no column was a document code.
                if (!isDocumentCode)
                {
                    action = "Metadata";
                }

                var sad = PWMessage.ShowPWError();

                folderInfo.LogResults.Add(
                    new LogResult(ItemType.Document)
                    {
                        Item = new LogItem(mainFile.Name, ItemType.Attribute),
                        Message = new LogMessage
                        {
                            Action = action,
                            Result = FunctionResult.FAILED,
                            Path = "",
                            Message = sad.Where(x => x.Key == "Message").First().Value,
                            Detail = sad.Where(x => x.Key == "Detail").First().Value
                        }
                    }
                );
                return IntPtr.Zero;
            }
        }

        #endregion

        #region SetAttributeValues

        /// <summary>
        /// Writes each entry of slPossiblyCaseSensitive in its own SetAttributesValues call, so one
        /// failing attribute does not stop the rest. Every result is logged on folderInfo. pWLogg
        /// gets a SUCCESS message per written attribute and a CANCEL message when cancelled; its
        /// Result is set only on cancel. Returns an empty PWLogg when the datasource cannot be
        /// activated.
        /// </summary>
        public static PWLogg SetAttributeValues(IntPtr dataSourceHandle, int iProjectNo, FolderInfo folderInfo, MainFile mainfile, SortedList<string, string> slPossiblyCaseSensitive, bool bAddSheet, IProgress<TaskProgress> progress, CancellationTokenSource cancelToken)
        {
            PWLogg pWLogg = new PWLogg();

            int iDocumentNo = mainfile.PWdocumentID;

            if (PWConnection.aaApi_ActivateDatasourceByHandle(dataSourceHandle) == IntPtr.Zero)
            {
                return pWLogg;
            }

            TaskProgress tp = new TaskProgress();

            int n = 0;
            foreach (KeyValuePair<string, string> kvp in slPossiblyCaseSensitive)
            {
                SortedList<string, string> sortedListAttributes = new SortedList<string, string>();
                // The list is new on each pass, so the key is always added and the inner loop runs
                // exactly once per key.
                if (!sortedListAttributes.ContainsKey(kvp.Key))
                {
                    sortedListAttributes.Add(kvp.Key, kvp.Value);
                }

                for (int i = 0; i < sortedListAttributes.Count; i++)
                {
                    if (progress != null)
                    {
                        // n counts the keys already done: key 3 of 4 reports (2 * 100) / 4 = 50.
                        tp.Progress = (n * 100) / slPossiblyCaseSensitive.Count;
                        tp.Text = kvp.Key;
                        progress.Report(tp);

                        if (cancelToken != null)
                        {
                            if (cancelToken.IsCancellationRequested)
                            {
                                {
                                    var loggResult = new LogResult(ItemType.Document)
                                    {
                                        Item = new LogItem(folderInfo),
                                        Message = new LogMessage
                                        {
                                            Action = "SetAttributeValues",
                                            Result = FunctionResult.CANCEL,
                                            Path = mainfile.Name,
                                            Message = "Canceled by user"
                                        }
                                    };
                                    folderInfo.LogResults.Add(loggResult);
                                    pWLogg.Result = FunctionResult.CANCEL;
                                    pWLogg.Messages.Add(
                                        new PWLastErrorMessage("SetAttributeValues", kvp.Key, "0", "Canceled by user", "")
                                    );

                                    return pWLogg;
                                }
                            }
                        }
                    }

                    EnvironmentAttributeLinkageRecord eal = null;
                    // Errors are cleared before each write, so a failure reads this attribute's
                    // error.
                    PWMessage.aaApi_RemoveAllErrors();

                    if (PWAttributes.SetAttributesValues(iProjectNo, iDocumentNo, sortedListAttributes, bAddSheet, out eal) == true)
                    {
                        if (sortedListAttributes.Count == 1)
                        {
                            var lpr = new PWLastErrorMessage("SetAttributeValues", sortedListAttributes.First().Key + " = " + sortedListAttributes.First().Value, "", "", "");
                            lpr.FunctionResult = FunctionResult.SUCCESS;
                            pWLogg.Messages.Add(lpr);

                            LogResult loggkvp = new LogResult(ItemType.Document)
                            {
                                Item = new LogItem(mainfile.Name, ItemType.File),
                                Message = new LogMessage
                                {
                                    Action = "SetAttributeValue",
                                    Result = FunctionResult.SUCCESS,
                                    Path = "",
                                    Message = sortedListAttributes.First().Key + " = " + sortedListAttributes.First().Value
                                }
                            };
                            folderInfo.LogResults.Add(loggkvp);
                        }
                        else
                        {
                            LogResult loggkvp = new LogResult(ItemType.Document)
                            {
                                Item = new LogItem(mainfile.Name, ItemType.File),
                                Message = new LogMessage
                                {
                                    Action = "SetAttributeValue",
                                    Result = FunctionResult.SUCCESS,
                                    Path = "",
                                    Message = sortedListAttributes.Count + " metadata"
                                }
                            };
                            folderInfo.LogResults.Add(loggkvp);
                        }
                    }
                    else
                    {
                        var err = PWMessage.ShowPWError();

                        // With a single entry, a failure logs "1 metadata" as the message, and the
                        // API message and detail joined by ", " as the detail.
                        if (sortedListAttributes.Count == 1)
                        {
                            LogResult loggkvp = new LogResult(ItemType.Document)
                            {
                                Item = new LogItem(mainfile.Name, ItemType.File),
                                Message = new LogMessage
                                {
                                    Action = "SetAttributeValue",
                                    Result = FunctionResult.FAILED,
                                    Path = "",
                                    Message = sortedListAttributes.Count + " metadata",
                                    Detail = err.Where(x => x.Key == "Message").First().Value + ", " + err.Where(x => x.Key == "Detail").First().Value
                                }
                            };
                            folderInfo.LogResults.Add(loggkvp);
                        }
                        else
                        if (sortedListAttributes.Count > 1)
                        {
                            LogResult loggkvp = new LogResult(ItemType.Document)
                            {
                                Item = new LogItem(mainfile.Name, ItemType.File),
                                Message = new LogMessage
                                {
                                    Action = "SetAttributeValue",
                                    Result = FunctionResult.FAILED,
                                    Path = "",
                                    Message = sortedListAttributes.First().Key + " = " + sortedListAttributes.First().Value,
                                    Detail = err.Where(x => x.Key == "Message").First().Value + ", " + err.Where(x => x.Key == "Detail").First().Value
                                }
                            };
                            folderInfo.LogResults.Add(loggkvp);
                        }
                    }
                }
                n++;
            }

            // The final 100 report only follows a full run; a cancel returns earlier without it.
            tp.Progress = 100;
            progress?.Report(tp);

            return pWLogg;
        }
        #endregion
    }

    #endregion class Methods
}
