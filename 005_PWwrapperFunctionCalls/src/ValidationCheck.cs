/*
 * Checks local files queued for upload against the datasource configuration and the target
 * folders, and records each finding as a LogResult on the owning FolderInfo rather than returning
 * it. Verify picks the NK2 or NK1 document-code check, then walks every folder and matching file.
 * For each it resolves the environment, loads attribute definitions and tests document type,
 * document-code parts, and required, system-variable and value-list attributes. The two existence
 * checks look each file up in its target folder and store its document ID and URN on the MainFile,
 * which Verify reads to load per-document attributes. The other helpers build and fill code-check
 * parts and expand $ tokens in attribute SQL.
 */
using Bratenix.PWwrapper;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Bratenix.ChaosProjectKernal;
using System.Threading.Tasks;
using static Bratenix.PWwrapper.PWConstants;
using static Bratenix.PWwrapper.PWAttributes;
using Bratenix.NamingConvention.Api;

namespace PWwrapper.FunctionCalls
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is carried between calls. Every result
    /// lands in the arguments passed in (code-check lists, MainFile and Metadata fields,
    /// FolderInfo.LogResults) or in message boxes shown on the calling thread.
    /// </summary>
    public class ValidationCheck
    {
        /// <summary>
        /// Turns an ordered list of document-code items into the parts a file is checked against.
        /// Each item yields a part carrying its FieldName. An item after the first whose
        /// ConnectString is non-empty first yields a separator part carrying that ConnectString.
        /// Ids run 0, 1, 2… across all parts. Example: items A, B (ConnectString "-") and C
        /// (ConnectString "") give A=0, "-"=1, B=2, C=3. The first item's ConnectString is never
        /// used.
        /// </summary>
        public static PWDocCodeCheckCDNamingConvention SetupDocCodeCheckItems(MainFile file, List<BratenixDocCode> PW_docCodes)
        {
            // cnt starts at -1 so the first increment yields Id 0; the test cnt > 0 below then
            // singles out every item except the first.
            CodeCheckPart CCD; int cnt = -1;
            PWDocCodeCheckCDNamingConvention oCodeCheckList = new PWDocCodeCheckCDNamingConvention();

            // Name and path are copied only when the file is on disk. Verify pairs files with
            // their check list by FilePath, so a list built for an absent file gets no path from
            // here.
            if (System.IO.File.Exists(file.FilePath) == true)
            {
                // The extension is dropped from file.Name, e.g. "AB-100-01.dwg" becomes
                // "AB-100-01"; FilePath keeps the full path.
                oCodeCheckList.FileName = System.IO.Path.GetFileNameWithoutExtension(file.Name);
                oCodeCheckList.FilePath = file.FilePath;
            }

            foreach (BratenixDocCode docCode in PW_docCodes)
            {
                cnt++;
                // A separator part is emitted only between items, never before the first one, and
                // only when the item defines a connector.
                if (cnt > 0 && string.IsNullOrEmpty(docCode.ConnectString) == false)
                {
                    CCD = new CodeCheckPart { Id = cnt, PWDocumentCode = docCode, PWAttributePart = docCode.ConnectString };
                    oCodeCheckList.codeCheckParts.Add(CCD);
                    // The second increment gives the field part the Id after its separator.
                    // AttachChaosDesktopItem_NK2 uses that Id directly as an index into the parsed
                    // name parts, so connectors count as positions.
                    cnt++;
                    CCD = new CodeCheckPart { Id = cnt, PWDocumentCode = docCode, PWAttributePart = docCode.FieldName };
                    oCodeCheckList.codeCheckParts.Add(CCD);
                }
                else
                {
                    // This is the first item, or an item without a connector: one part holding the
                    // field name at the current Id.
                    CCD = new CodeCheckPart { Id = cnt, PWDocumentCode = docCode, PWAttributePart = docCode.FieldName };
                    oCodeCheckList.codeCheckParts.Add(CCD);
                }
            }
            // An empty PW_docCodes gives a list with no parts; Verify then logs a document-code
            // success for that file, since no part can fail.
            return oCodeCheckList;
        }

        /// <summary>
        /// Resolves the metaType whose tag equals fieldName and the naming-convention name part it
        /// references through extDocNamePart, then projects the check lists onto their part for
        /// that field. It returns an empty string on every path that completes. A metaType with
        /// that tag must exist, because its extDocNamePart is read without a null check.
        /// </summary>
        public static string CheckIfNK2Part(Project project, CNcConfig config, List<PWDocCodeCheckCDNamingConvention> checkDocCodeList, string fieldName)
        {
            var metaType = (project.Configuration.metaTypes.metaType.Where(x => x.tag == fieldName).FirstOrDefault());
            var configNamingNamePart = config.ConfigNameParts.FindById(metaType.extDocNamePart);
            _ = checkDocCodeList.Select(x => x.codeCheckParts.FirstOrDefault(z => z.ChaosNamingConventionMetadataName == fieldName));
            return "";
        }

        /// <summary>
        /// Fills code-check parts with slices of the file name, cut where the naming rule of the
        /// environment's document type says. Rule parts are sorted by pos and walked with a counter
        /// that advances once per code-check part, separators included, so sorted rule position k
        /// goes to the part with Id k. Example: parts A(0), "-"(1), B(2) take sorted rule parts 0
        /// and 2. A part keeps its values when it falls past the end of the rule, has no matching
        /// name part, or the name is too short.
        /// </summary>
        public static void AttachChaosDesktopItem_NK1(PWDocCodeCheckCDNamingConvention checkDocCode, MainFile file, Project project, XMLEnvironment xmlenvironment)
        {
            //Split the filename into a list
            int cnt = -1; documentDocTypeDocNameRuleDocNameRulePart[] docNameRulePartArray;
            // The document type is picked by a name equal to the environment's ChaosDocType; when
            // none matches, no part is touched.
            var docType = project.Configuration.docTypes.Where(x => x.name == xmlenvironment.ChaosDocType).FirstOrDefault();
            if (docType != null)
            {
                docNameRulePartArray = docType.docNameRule.docNameRuleParts;
                // Sorting by pos makes the index follow position order, whatever order the
                // configuration lists the rule parts in.
                var docNameRulePartArrayOrdered = docNameRulePartArray.OrderBy(x => x.pos).ToArray();

                foreach (CodeCheckPart part in checkDocCode.codeCheckParts)
                {
                    // A part whose attribute text equals its code's ConnectString is a separator
                    // from SetupDocCodeCheckItems; it consumes one rule position without reading
                    // the name. The cnt != -1 test means the first part, which that method never
                    // makes a separator, is never skipped.
                    if (part.PWAttributePart == part.PWDocumentCode.ConnectString && cnt != -1)
                    {
                        cnt++;
                        continue;
                    }
                    cnt++;
                    // When there are more code-check parts than rule parts, the surplus parts are
                    // left unchanged.
                    if (docNameRulePartArrayOrdered.Length > cnt)
                    {
                        var rulePart = docNameRulePartArrayOrdered[cnt];
                        if (rulePart != null)
                        {
                            // Name parts are matched case-insensitively by lower-casing both
                            // names; the matched part supplies the slice length.
                            var pp = project.Configuration.docNameParts.Where(x => x.name.ToLower() == rulePart.part.ToLower()).FirstOrDefault();
                            if (pp != null)
                            {
                                // Any exception inside this block is swallowed, and the part keeps
                                // whatever it held before.
                                try
                                {
                                    // file.Name still includes its extension, and pos is used as a
                                    // zero-based start. Example: "AB-1234.dwg" (11 characters)
                                    // with pos 3 and length 4 gives 3 + 4 = 7 <= 11 and the slice
                                    // "1234". A name shorter than pos + length leaves the part
                                    // unchanged.
                                    if (file.Name.Length >= rulePart.pos + pp.length)
                                    {
                                        part.FileNamePartValue = file.Name.Substring(rulePart.pos, pp.length);
                                        part.ChaosNamingConventionMetadataName = rulePart.part;
                                        part.Pos = rulePart.pos;
                                        part.Length = pp.length;
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills one code-check part for an NK2 project, preferring file metadata over the file
        /// name. If an environment mapping exists for the part's attribute and the file has
        /// metadata for the mapped field, that metadata value is used. Otherwise the name part at
        /// index part.Id from the naming-convention parse of the file name is used. With no parse
        /// result or no mapping, the part is left untouched.
        /// </summary>
        public static void AttachChaosDesktopItem_NK2(CodeCheckPart part, MainFile file, Project project, XMLEnvironment xmlenvironment, CNcConfig CD_config)
        {
            // The name is parsed before the mapping is consulted, so even the metadata route needs
            // a non-null parse result.
            var nameParts = CD_config.ConfigNamingConventions.GetDocumentNameParts(file.Name, xmlenvironment.ChaosDocType);
            if (nameParts != null)
            {
                // A mapping links a DMS attribute FieldName to a metadata field name held in its
                // Value.
                var config_AttributeMapping = xmlenvironment.Mappings.Where(x => x.FieldName == part.PWAttributePart).FirstOrDefault();
                if (config_AttributeMapping != null)
                {
                    var metadata = file.Metadatas.Where(x => x.ChaosFieldName == config_AttributeMapping.Value).FirstOrDefault();
                    if (metadata != null)
                    {
                        part.ChaosNamingConventionMetadataName = metadata.ChaosFieldName;
                        // The value came from metadata, so no naming-convention part id applies
                        // and the field is set to empty.
                        part.ChaosGuidExtDocNamePart = "";
                        part.FileNamePartValue = metadata.Value;
                    }
                    else
                    {
                        // An exception here ends the update quietly; fields already assigned
                        // before it keep their new values.
                        try
                        {
                            // When the first parsed part does not start at position 1, all
                            // positions are renumbered 1, 2, 3… in list order; e.g. 3, 4, 5 become
                            // 1, 2, 3. This writes into the NamePart objects returned by the
                            // parse.
                            if (nameParts.First().NamePart.Position > 1)
                            {
                                for (int x = 0; x < nameParts.Count; x++)
                                {
                                    nameParts[x].NamePart.Position = x + 1;
                                }
                            }

                            INcNamePartWithValue namePartPartitionWithValues = null;
                            // part.Id is used as a zero-based index. Because Ids count connector
                            // parts too, Id 2 reads the third parsed part. An Id at or past the
                            // count returns with the part unchanged.
                            if (nameParts.Count > part.Id)
                            {
                                namePartPartitionWithValues = nameParts[part.Id];

                            }
                            if (namePartPartitionWithValues == null)
                            {
                                return;
                            }
                            // Name and id come from the naming-convention part definition; the
                            // value is that part's ActiveValue.
                            part.ChaosNamingConventionMetadataName = namePartPartitionWithValues.NamePart.NamePart.Name;
                            part.ChaosGuidExtDocNamePart = namePartPartitionWithValues.NamePart.NamePart.Id;
                            part.FileNamePartValue = namePartPartitionWithValues.ActiveValue;
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tests the file's extension against the selected list. The leading dot is removed and
        /// each entry is compared through CaseInsensitive with OrdinalIgnoreCase, so "plan.DWG"
        /// yields "DWG", which is tested against an entry such as "dwg". An entry "*" accepts any
        /// file, and an empty list returns false.
        /// </summary>
        public static bool CheckIfProperFileExtension(MainFile file, string[] selectedFileExtensions)
        {
            string ext = System.IO.Path.GetExtension(file.Name);
            // Only an extension longer than the dot alone is trimmed: "x.dwg" gives "dwg", "x."
            // keeps ".", and a name without an extension gives an empty string.
            if (ext.Length > 1) { ext = ext.Remove(0, 1); }
            foreach (string item in selectedFileExtensions)
            {
                // Entries are checked in order and the first hit returns, so "*" anywhere in the
                // list accepts every file.
                if (item == "*") { return true; }
                if (item.CaseInsensitive(ext, StringComparison.OrdinalIgnoreCase) == true) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Runs the configuration checks for every folder and file queued for upload and records
        /// the outcome as LogResults on each folder. It returns early, keeping earlier folders'
        /// results, when the datasource cannot be activated, the project is null, no configuration
        /// matches, an environment configuration is missing, or cancellation is seen. Besides
        /// logging, it writes into its inputs: folder environment fields, each mapped attribute's
        /// Value and, for required empty attributes, a default into Metadata.Value.
        /// </summary>
        public static void Verify(PWSession pwSession, Project project, BindingList<FolderInfo> folderAndFilesToProcess,
                 PWwrapper.FunctionCalls.Forms.SettingsExportForm.DatasourceWithSettings datasourceWithSettings, string[] selectedFileExtensions,
                 Int32 selectedProjectID, bool doCreateFolders, IProgress<TaskProgress> progress1, IProgress<TaskProgress> progress2,
                System.Threading.CancellationTokenSource cancelToken)
        {
            // A zero handle from activation ends the run without a message or log entry.
            if (PWConnection.aaApi_ActivateDatasourceByHandle(pwSession.DataSourceHandle) == IntPtr.Zero) { return; }
            if (project == null) { return; }

            int lEnvId = -1;
            // The datasource configuration is chosen by a name equal to the active datasource's
            // string form.
            var XMLDSList = project.ProjectWiseSettings.Datasources.Where(x => x.DatasourceName == pwSession.ActiveDataSource.ToString()).FirstOrDefault();
            if (XMLDSList == null)
            {
                // Without a configuration nothing can be checked, so the user is told and no
                // LogResult is written.
                DevExpress.XtraEditors.XtraMessageBox.Show(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_NO_DATASOURCE + "\n" + Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_VERIFY_NOT_DONE, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<PWDocCodeCheckCDNamingConvention> docCheckListCDNamingConvetion = new List<PWDocCodeCheckCDNamingConvention>();
            // NK2 projects check codes through the naming-convention configuration and all others
            // through NK1. Either way the result is a list of per-file code-check lists, which the
            // file loop finds by FilePath.
            if (project.IsNamingConvention == Project.NamingConvention.NK2)
            {
                docCheckListCDNamingConvetion = DocumentCodeVsNamingConvention.CheckNK2(project, XMLDSList, project.NamingConventionConfiguration, folderAndFilesToProcess, selectedFileExtensions);
            }
            else
            {
                docCheckListCDNamingConvetion = DocumentCodeVsNamingConvention.CheckNK1(project, XMLDSList, folderAndFilesToProcess, selectedFileExtensions);
            }

            // dep and depEnv remember the vault and environment whose attribute definitions are in
            // aAttributes; -1 forces a load for the first folder.
            int dep = -1, depEnv = -1;
            string strKeyValue;
            CodeCheckPart foundPart;
            int ii = 0;
            var taskprog1 = new TaskProgress();
            var taskprog2 = new TaskProgress();
            // aAttributes is shared by all folders and files. A file with a document ID replaces
            // it with that document's attributes, and a later file without one keeps whatever set
            // was loaded last.
            List<BratenixAttribute> aAttributes = new List<BratenixAttribute>();
            foreach (FolderInfo folder in folderAndFilesToProcess)
            {
                if (!doCreateFolders)
                {
                    //This data is set before creating the folder so it can't be set if creating the folder.
                    folder.DmsEnvironmentID = PWEnvironment.GetEnvironmentIdByProjectId(folder.DmsVaultID);
                    folder.EnvironmentName = PWEnvironment.GetEnvironmentName(folder.DmsEnvironmentID);
                }

                // ii counts folders from 1 for the folder progress value.
                ii++;

                // The environment is resolved directly first and, failing that, from the folder's
                // most common document type; -1 means neither route found one.
                lEnvId = Methods.AttachToEnvironment(XMLDSList, folder);
                if (lEnvId == -1)
                    lEnvId = Methods.AttachToEnvironmentGetMostCommonDocumentType(XMLDSList, folder);
                // A folder without an environment is only warned about here. Unless an environment
                // with ID -1 is configured, the lookups below then find nothing and the run stops
                // with a message.
                if (lEnvId == -1)
                {
                    var iResult = new LogResult(0);
                    iResult.Item = new LogItem(folder.Name, ItemType.Folder);
                    iResult.Message = new LogMessage
                    {
                        Action = "Environment",
                        Result = FunctionResult.WARNING,
                        Path = folder.SubRootFolder,
                        Message = "The Folder '" + folder.Name + "' does not match the environment in configuration",
                        Detail = "Folder - Environment",
                    };
                    folder.LogResults.Add(iResult);
                }

                if (!doCreateFolders)
                {
                    string projectCurrentEnvName = "<none>"; int projectCurrentEnvID = 0; int projectCurrentVersionID = 0;
                    // The environment ID is filled by reference, and the name is looked up only
                    // when the call reports success.
                    if (PWAttributes.aaApi_GetEnvTableInfoByProject(selectedProjectID, ref projectCurrentEnvID, ref projectCurrentVersionID, ref projectCurrentVersionID))
                        projectCurrentEnvName = PWEnvironment.GetEnvironmentName(projectCurrentEnvID);

                    if (lEnvId != projectCurrentEnvID)
                    {
                        var selectedEnvName = PWEnvironment.GetEnvironmentName(lEnvId);
                        LogResult iResult = new LogResult(0);
                        iResult.Item = new LogItem(folder.Name, ItemType.Folder);
                        iResult.Message = new LogMessage
                        {
                            Action = "Environment",
                            Result = FunctionResult.WARNING,
                            Path = folder.SubRootFolder,
                            Message = "Folder '" + folder.Name + "' is configured with the environment [" + selectedEnvName + "] but the destination folder has the environment [" + projectCurrentEnvName + "]",
                            Detail = "Folder - Environment",
                        };
                        folder.LogResults.Add(iResult);
                    }
                }

                // Folder progress is an integer percent; e.g. the 3rd of 8 folders reports 300 / 8
                // = 37. Cancellation is checked only when a folder progress reporter is supplied.
                if (progress1 != null)
                {
                    taskprog1.Progress = ii * 100 / folderAndFilesToProcess.Count;
                    taskprog1.Text = folder.Name;
                    progress1.Report(taskprog1);
                    if (cancelToken != null && cancelToken.IsCancellationRequested)
                    {
                        return;
                    }
                }

                // Two environment configurations are looked up by the same ID. The project's
                // (chaosConfigxmlenvironment) supplies ChaosDocType and the mappings used for
                // attributes and metadata keys. The settings form's (xmlenvironment) is read in
                // the metadata pass.
                var chaosConfigxmlenvironment = XMLDSList.Environments
                .Where(x => x.ID == lEnvId)
                  .FirstOrDefault();

                var xmlenvironment = datasourceWithSettings.XMLDatasource.Environments
                    .Where(x => x.ID == lEnvId)
                    .FirstOrDefault();

                // If either one is missing, the whole verification stops with a message; folders
                // already handled keep their log entries.
                if (chaosConfigxmlenvironment == null || xmlenvironment == null)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(
                        Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_VERIFY_NO_CONFIG + "\n" + folder.SubRootFolder + "\n\n" +
                        Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_VERIFY_NOT_DONE, Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Attribute definitions are reloaded only when the vault or environment differs
                // from the previous folder, so consecutive folders in the same vault and
                // environment share one load. Document ID -1 requests them without a specific
                // document.
                if (dep != folder.DmsVaultID || depEnv != lEnvId)
                {
                    aAttributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(folder.DmsVaultID, -1, lEnvId);
                    // An empty set shows the pending DMS error, but processing goes on; with no
                    // attributes, the attribute checks below find nothing to test.
                    if (aAttributes.Count == 0)
                    {
                        PWMessage.ShowPWError();
                    }
                    dep = folder.DmsVaultID; depEnv = lEnvId;
                }
                // Covers folders whose environment was not filled in earlier, such as when folders
                // are being created.
                if (folder.DmsEnvironmentID < 1 && folder.EnvironmentName == "")
                {
                    folder.DmsEnvironmentID = PWEnvironment.GetEnvironmentIdByProjectId(folder.DmsVaultID);
                    folder.EnvironmentName = PWEnvironment.GetEnvironmentName(folder.DmsEnvironmentID);
                }

                for (int j = 0; j < folder.Files.Count; j++)
                {
                    var file = folder.Files[j];

                    if (progress2 != null)
                    {
                        // File progress uses j before the file is handled, so the first file
                        // reports 0 and the last (n-1)*100/n; 100 is reported only after all
                        // folders are done.
                        taskprog2.Progress = j * 100 / folder.Files.Count;
                        taskprog2.Text = file.Name;
                        progress2.Report(taskprog2);
                        if (cancelToken != null && cancelToken.IsCancellationRequested)
                        {
                            return;
                        }
                    }

                    // Files whose extension is not selected are skipped without any log entry.
                    if (CheckIfProperFileExtension(file, selectedFileExtensions) == true)
                    {
                        // Warns when the file's DocumentType differs from the environment's
                        // ChaosDocType; the file is still checked.
                        if (chaosConfigxmlenvironment == null || file.DocumentType != chaosConfigxmlenvironment.ChaosDocType)
                        {
                            LogResult iResult = new LogResult(0);
                            iResult.Item = new LogItem(file.Name, ItemType.File);
                            iResult.Message = new LogMessage
                            {
                                Action = "Environment",
                                Result = FunctionResult.WARNING,
                                Path = file.Path,
                                Message = "The DocumentType '" + file.DocumentType + "' does not match the environment in configuration",
                                Detail = "DocumentType - Environment",
                            };
                            folder.LogResults.Add(iResult);
                        }

                        // A document ID above -1 is set by the existence checks when the file
                        // already exists in the target, and that document's own attribute
                        // definitions are then loaded.
                        if (file.PWdocumentID > -1)
                        {
                            aAttributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(folder.DmsVaultID, file.PWdocumentID, lEnvId);
                        }
                        if (aAttributes.Count == 0)
                        {
                            PWMessage.ShowPWError();
                        }
                        // Each attribute with a mapping gets the mapped metadata field name as its
                        // Value. The metadata pass below relies on this to pair metadata with
                        // attributes. Unmapped attributes keep the Value they had.
                        foreach (BratenixAttribute aAttribute in aAttributes)
                        {
                            if (chaosConfigxmlenvironment != null)
                            {
                                var config_AttributeMapping = chaosConfigxmlenvironment.Mappings.Where(x => x.FieldName == aAttribute.FieldName).FirstOrDefault();
                                if (config_AttributeMapping != null)
                                {
                                    aAttribute.Value = config_AttributeMapping.Value;
                                }
                            }
                        }

                        // Null metadata skips every metadata and document-code check for the file.
                        // An empty collection is warned about; the document-code check still runs,
                        // and the per-metadata checks find nothing.
                        if (file.Metadatas != null)
                        {
                            if (file.Metadatas.Count == 0)
                            {
                                LogResult iResult = new LogResult(0);
                                iResult.Item = new LogItem(file.Name, ItemType.Metadata);
                                iResult.Message = new LogMessage
                                {
                                    Action = "Metadata",
                                    Result = FunctionResult.WARNING,
                                    Path = file.Path,
                                    Message = "The file has no metadata",
                                    Detail = "Requires metadata",
                                };
                                folder.LogResults.Add(iResult);
                            }

                            // metadatas maps names to values for $EDIT# and system-variable
                            // substitution. Metadata with a mapping is keyed by the DMS attribute
                            // FieldName, other metadata by its own field name, and the first value
                            // for a key wins. Example: a mapping with FieldName "DOC_TITLE" and
                            // Value "Title", plus metadata Title = "Plan A", adds DOC_TITLE =
                            // "Plan A".
                            SortedList<string, string> metadatas = new SortedList<string, string>();
                            foreach (Metadata meta in file.Metadatas)
                            {
                                if (chaosConfigxmlenvironment != null)
                                {
                                    // Here the mappings are searched by Value, the metadata field
                                    // name, to get the attribute FieldName used as the key.
                                    var config_AttributeMapping = chaosConfigxmlenvironment.Mappings.Where(x => x.Value == meta.ChaosFieldName).FirstOrDefault();
                                    if (config_AttributeMapping != null)
                                    {
                                        if (!metadatas.ContainsKey(config_AttributeMapping.FieldName))
                                        {
                                            metadatas.Add(config_AttributeMapping.FieldName, meta.Value);
                                        }
                                    }
                                    else
                                    {
                                        if (!metadatas.ContainsKey(meta.ChaosFieldName))
                                        {
                                            metadatas.Add(meta.ChaosFieldName, meta.Value);
                                        }
                                    }
                                }
                                else
                                {
                                    if (!metadatas.ContainsKey(meta.ChaosFieldName))
                                    {
                                        metadatas.Add(meta.ChaosFieldName, meta.Value);
                                    }
                                }
                            }

                            // The document-code check runs when any code-check list exists and one
                            // was built for this file's path. It logs either one SUCCESS or one
                            // WARNING for the file.
                            if (docCheckListCDNamingConvetion != null && docCheckListCDNamingConvetion.Count > 0)
                            {
                                // strKeyValue collects every failing part as name = 'value',
                                // comma-separated, e.g. DISC = 'X', TYPE = '12'.
                                strKeyValue = "";
                                var s = (docCheckListCDNamingConvetion.Where(x => x.FilePath == file.FilePath)).FirstOrDefault();
                                if (s != null)
                                {
                                    foreach (CodeCheckPart part in s.codeCheckParts)
                                    {
                                        // Serial-number parts and connector parts are not
                                        // validated.
                                        if (part.PWDocumentCode.SerialType != DocumentCodeSerialType.SerialNumber)
                                        {
                                            if (part.PWAttributePart != part.PWDocumentCode.ConnectString)
                                            {
                                                // The DMS attribute for the part is found by the
                                                // code's column ID.
                                                var attr = aAttributes.Where(x => x.PWColumnID == part.PWDocumentCode.ColumnID).FirstOrDefault();
                                                // Free-text attributes (no default, no list type,
                                                // and a value list without a prerequisite list) are
                                                // checked only by length: the name slice must be
                                                // exactly FieldLength long, so FieldLength 3 rejects
                                                // "12". All other parts, including those whose
                                                // attribute is not found, must appear in
                                                // PWCodePossibleValues. AllowEmptyValue on the code
                                                // exempts the part from either test.
                                                if (attr != null && attr.DefaultValueType == AttributeDefaultValueTypes.None && attr.ValueListType == PWAttributes.PWValueListType.None && attr.PWValueList != null && attr.PWValueList.PrerequisiteValueList == null )
                                                {
                                                    if (part.FileNamePartValue.Length != attr.PWValueList.FieldLength
                                                        && !part.PWDocumentCode.AllowEmptyValue)
                                                    {
                                                        if (strKeyValue == "")
                                                        {
                                                            strKeyValue = strKeyValue + part.PWAttributePart + " = '" + part.FileNamePartValue + "'";
                                                        }
                                                        else
                                                        {
                                                            strKeyValue = strKeyValue + ", " + part.PWAttributePart + " = '" + part.FileNamePartValue + "'";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (!part.PWCodePossibleValues.Contains(part.FileNamePartValue)
                                                    && !part.PWDocumentCode.AllowEmptyValue)
                                                    {
                                                        if (strKeyValue == "")
                                                        {
                                                            strKeyValue = strKeyValue + part.PWAttributePart + " = '" + part.FileNamePartValue + "'";
                                                        }
                                                        else
                                                        {
                                                            strKeyValue = strKeyValue + ", " + part.PWAttributePart + " = '" + part.FileNamePartValue + "'";
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }

                                    // An empty failure list is logged as success; this includes a
                                    // file whose parts were all skipped.
                                    if (strKeyValue == "")
                                    {
                                        LogResult iResult = new LogResult(0);
                                        iResult.Item = new LogItem(file.Name, ItemType.Metadata);
                                        iResult.Message = new LogMessage
                                        {
                                            Action = "DocumentCode",
                                            Result = FunctionResult.SUCCESS,
                                            Path = file.Path,
                                            Message = "",
                                            Detail = "Document Code attribute",
                                        };
                                        folder.LogResults.Add(iResult);
                                    }
                                    else
                                    {
                                        LogResult iResult = new LogResult(0);
                                        iResult.Item = new LogItem(file.Name, ItemType.Metadata);
                                        iResult.Message = new LogMessage
                                        {
                                            Action = "DocumentCode",
                                            Result = FunctionResult.WARNING,
                                            Path = file.Path,
                                            Message = "Attribute values '" + strKeyValue + "' is not a valid document code",
                                            Detail = "Document Code attribute",
                                        };
                                        folder.LogResults.Add(iResult);
                                    }
                                }
                            }

                            // In the second metadata pass, each metadata item is paired with its
                            // attribute and checked for a required value, system variable,
                            // document code and value list.
                            foreach (Metadata meta in file.Metadatas)
                            {

                                var environmentattribute = xmlenvironment.Mappings
                                    .Where(x => x.FieldName == meta.ChaosFieldName).FirstOrDefault();

                                // Pairing goes through the Value set from the mappings above;
                                // metadata with no such attribute gets no checks.
                                var aAttribute = aAttributes.Where(X => X.Value == meta.ChaosFieldName).FirstOrDefault();
                                if (aAttribute != null)
                                {
                                    // A required attribute with empty metadata first tries its
                                    // default. A DataSource default runs the default SQL and is
                                    // used only when it yields exactly one row, whose key becomes
                                    // the value; zero or several rows leave it empty. Filling
                                    // meta.Value here changes the file's metadata and affects the
                                    // checks that follow.
                                    if (aAttribute.Required == true && string.IsNullOrEmpty(meta.Value))
                                    {
                                        if (aAttribute.DefaultValueType == AttributeDefaultValueTypes.DataSource)
                                        {
                                            SortedList<string, string> slDefSourceValues = GetDefaultValueFromSQLStatement(lEnvId, aAttribute, folder.DmsVaultID, file.PWdocumentID, aAttributes, metadatas);
                                            if (slDefSourceValues.Count == 1)
                                            {
                                                meta.Value = slDefSourceValues.First().Key;
                                            }
                                        }
                                        else if (aAttribute.DefaultValueType == AttributeDefaultValueTypes.SystemVariable)
                                        {
                                            // A SystemVariable default is resolved with the file's
                                            // vault, document and environment. The result is
                                            // assigned whenever the variable name is non-empty,
                                            // even if it resolved to an empty string.
                                            string retVal = "";
                                            string sysVariable = aAttribute.PWValueList.DefaultValueSource;
                                            PWSystemVariable.SystemVariableGet(folder.DmsVaultID, file.PWdocumentID, lEnvId, sysVariable, ref retVal, metadatas, true);

                                            if (!string.IsNullOrEmpty(sysVariable))
                                            {
                                                meta.Value = retVal;
                                            }
                                        }
                                        // If the value is still empty after any default, a warning
                                        // says the attribute requires a value.
                                        if (string.IsNullOrEmpty(meta.Value))
                                        {
                                            LogResult iResult = new LogResult(0);
                                            iResult.Item = new LogItem(file.Name, ItemType.Metadata);
                                            iResult.Message = new LogMessage
                                            {
                                                Action = "Metadata",
                                                Result = FunctionResult.WARNING,
                                                Path = file.Path,
                                                Message = "The attribute '" + aAttribute.FieldName + "' requires a value",
                                                Detail = "Required attribute",
                                            };
                                            folder.LogResults.Add(iResult);
                                        }
                                    }

                                    // For system-variable attributes, the metadata must equal the
                                    // variable's current value. A mismatch on a read-only
                                    // attribute is a WARNING and on a writable one a FAILED; a
                                    // variable that cannot be resolved is also logged as FAILED.
                                    if (aAttribute.DefaultValueType == AttributeDefaultValueTypes.SystemVariable)
                                    {
                                        PWSystemVariable.aaApi_IsValidSystemVariableName(aAttribute.PWValueList.DefaultValueSource);
                                        string retVal = "";
                                        if (PWSystemVariable.SystemVariableGet(folder.DmsVaultID, file.PWdocumentID, lEnvId, aAttribute.PWValueList.DefaultValueSource, ref retVal, metadatas, true) == true)
                                        {
                                            if (meta.Value != retVal && aAttribute.ReadOnly == true)
                                            {
                                                LogResult iResult = new LogResult(0);
                                                iResult.Item = new LogItem(file.Name, ItemType.Metadata);
                                                iResult.Message = new LogMessage
                                                {
                                                    Action = "Metadata",
                                                    Result = FunctionResult.WARNING,
                                                    Path = file.Path,
                                                    Message = "'" + meta.ChaosFieldName + "' value = '" + meta.Value + "' does not match the system variable '" + retVal + "' for the Read-Only attribute '" + aAttribute.FieldName + "'",
                                                    Detail = "Read-Only attribute",
                                                };
                                                folder.LogResults.Add(iResult);
                                            }
                                            else if (meta.Value != retVal)
                                            {
                                                LogResult iResult = new LogResult(0);
                                                iResult.Item = new LogItem(file.Name, ItemType.Metadata);
                                                iResult.Message = new LogMessage
                                                {
                                                    Action = "Metadata",
                                                    Result = FunctionResult.FAILED,
                                                    Path = file.Path,
                                                    Message = "'" + meta.ChaosFieldName + "' value = '" + meta.Value + "' does not match the system variable '" + aAttribute.PWValueList.DefaultValueSource + " = " + retVal + "' for the attribute '" + aAttribute.FieldName + "'",
                                                    Detail = "System Variable attribute",
                                                };
                                                folder.LogResults.Add(iResult);
                                            }
                                        }
                                        else
                                        {
                                            LogResult iResult = new LogResult(0);
                                            iResult.Item = new LogItem(file.Name, ItemType.Metadata);
                                            iResult.Message = new LogMessage
                                            {
                                                Action = "Metadata",
                                                Result = FunctionResult.FAILED,
                                                Path = file.Path,
                                                Message = "Could not interpret the system variable '" + aAttribute.PWValueList.DefaultValueSource + "'",
                                            };
                                            folder.LogResults.Add(iResult);
                                        }
                                    }

                                    // The per-value document-code check runs only when no
                                    // code-check lists were built. With an empty list, the lookup
                                    // below finds nothing, so after the empty-value warning the
                                    // loop moves to the next metadata and skips the value-list
                                    // checks for this attribute. When code-check lists exist,
                                    // document-code attributes fall through to those value-list
                                    // checks.
                                    if (aAttribute.DocumentCode != null)
                                    {
                                        if (docCheckListCDNamingConvetion == null || docCheckListCDNamingConvetion.Count == 0)
                                        {
                                            // Only the empty string is tested, not null.
                                            if (meta.Value == "")
                                            {
                                                LogResult iResult = new LogResult(0);
                                                iResult.Item = new LogItem(file.Name, ItemType.Metadata);
                                                iResult.Message = new LogMessage
                                                {
                                                    Action = "DocumentCode",
                                                    Result = FunctionResult.WARNING,
                                                    Path = file.Path,
                                                    Message = "The attribute '" + aAttribute.FieldName + "' is Document Code and most have a value. '" + meta.ChaosFieldName + "' value: '" + meta.Value + "'",
                                                    Detail = "Document Code attribute",
                                                };
                                                folder.LogResults.Add(iResult);
                                            }
                                            bool foundIt = false;
                                            var s = (docCheckListCDNamingConvetion.Where(x => x.FilePath == file.FilePath)).FirstOrDefault();
                                            if (s != null)
                                            {
                                                // The part is found by attribute name. A value is
                                                // accepted when it is among the part's possible
                                                // values or when the part is a serial number.
                                                foundPart = (s.codeCheckParts.Where(x => x.PWAttributePart == aAttribute.FieldName)).FirstOrDefault();
                                                if (foundPart != null)
                                                {
                                                    if (foundPart.PWDocumentCode.SerialType != DocumentCodeSerialType.SerialNumber)
                                                    {
                                                        if (foundPart.PWCodePossibleValues.Contains(meta.Value))
                                                        {
                                                            foundIt = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        foundIt = true;
                                                    }
                                                }
                                                // AllowEmptyValue on the code accepts the value
                                                // whether or not it was found.
                                                if (foundPart.PWDocumentCode.AllowEmptyValue)
                                                {
                                                    foundIt = true;
                                                }
                                            }
                                            // A file the code check left out (its type has no naming rule) has no value list to match
                                            if (foundIt || s == null)
                                            {
                                                continue;
                                            }

                                            // Reached only when a part list exists for the file
                                            // and none of the acceptance rules held.
                                            LogResult iResult1 = new LogResult(0);
                                            iResult1.Item = new LogItem(file.Name, ItemType.Metadata);
                                            iResult1.Message = new LogMessage
                                            {
                                                Action = "DocumentCode",
                                                Result = FunctionResult.WARNING,
                                                Path = file.Path,
                                                Message = "'" + meta.ChaosFieldName + "' value: '" + meta.Value + "' does not match the value list for the attribute '" + aAttribute.FieldName + "'",
                                                Detail = "Document Code attribute",
                                            };
                                            folder.LogResults.Add(iResult1);
                                            // A rejected document-code value is not also checked
                                            // against value lists, so it gets only one warning.
                                            continue;
                                        }
                                    }

                                    // Value-list checks: a fixed list with a prerequisite list
                                    // requires the value among its keys, and a fixed list without
                                    // one is not checked. An SQL list is checked only when its
                                    // statement contains a $ token; a statement without tokens is
                                    // not run here.
                                    if (aAttribute.ValueListType != PWValueListType.None)
                                    {
                                        if (aAttribute.ValueListType == PWValueListType.FixedList)
                                        {
                                            if (aAttribute.PWValueList != null && aAttribute.PWValueList.PrerequisiteValueList != null)
                                            {
                                                // The prerequisite list's keys are the accepted
                                                // values, so an empty metadata value fails unless ""
                                                // is one of them.
                                                if (!aAttribute.PWValueList.PrerequisiteValueList.ContainsKey(meta.Value))
                                                {
                                                    LogResult iResult1 = new LogResult(0);
                                                    iResult1.Item = new LogItem(file.Name, ItemType.Metadata);
                                                    iResult1.Message = new LogMessage
                                                    {
                                                        Action = "Metadata",
                                                        Result = FunctionResult.FAILED,
                                                        Path = file.Path,
                                                        Message = "'" + meta.ChaosFieldName + "' value: '" + meta.Value + "' does not match the value list for the attribute '" + aAttribute.FieldName + "'",
                                                        Detail = "Fixed List attribute",
                                                    };
                                                    folder.LogResults.Add(iResult1);
                                                }
                                            }
                                        }
                                        else if (aAttribute.ValueListType == PWValueListType.SQLSelect && aAttribute.PWValueList != null)
                                        {
                                            string strsql = aAttribute.PWValueList?.ValueListSource;
                                            if (strsql != null && strsql.Contains("$"))
                                            {
                                                foreach (string strAttribute in PWSystemVariable.GetSystemVariablesFromString(strsql))
                                                {
                                                    // $EDIT# tokens take the metadatas entry for the
                                                    // named attribute, quote-escaped, so DOC_TYPE =
                                                    // "O'Neil" becomes O''Neil. Other tokens are
                                                    // resolved as system variables. A token without a
                                                    // value stays in the statement as written.
                                                    if (strAttribute.Contains("$EDIT#"))
                                                    {
                                                        // "$EDIT#DOC_TYPE$" loses "$EDIT#" and then every
                                                        // remaining "$", leaving DOC_TYPE as the key.
                                                        string val = strAttribute.Replace("$EDIT#", "").Replace("$", "").Trim();
                                                        string retVal = "";
                                                        if (metadatas.ContainsKey(val) && metadatas.TryGetValue(val, out retVal) == true)
                                                        {
                                                            strsql = strsql.Replace(strAttribute, EscapeSqlValue(retVal));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        string retVal = "";
                                                        PWSystemVariable.SystemVariableGet(folder.DmsVaultID, file.PWdocumentID, lEnvId, strAttribute, ref retVal, metadatas, true);
                                                        if (!string.IsNullOrEmpty(retVal))
                                                        {
                                                            strsql = strsql.Replace(strAttribute, EscapeSqlValue(retVal));
                                                        }
                                                    }
                                                }
                                                // The value must be a key of the list the
                                                // substituted statement returns; the logged message
                                                // shows the statement after substitution.
                                                if (BratenixValueList.GetValueList(PWValueListType.SQLSelect, lEnvId, (int)aAttribute.PWTableID, (int)aAttribute.PWColumnID, -1, strsql).ContainsKey(meta.Value) == false)
                                                {
                                                    LogResult iResult1 = new LogResult(0);
                                                    iResult1.Item = new LogItem(file.Name, ItemType.Metadata);
                                                    iResult1.Message = new LogMessage
                                                    {
                                                        Action = "Metadata",
                                                        Result = FunctionResult.FAILED,
                                                        Path = file.Path,
                                                        Message = "'" + meta.ChaosFieldName + "' value = '" + meta.Value + "' does not match the SQL Statement '" + strsql + "' for the attribute '" + aAttribute.FieldName + "'",
                                                        Detail = "SQL Statement",
                                                    };
                                                    folder.LogResults.Add(iResult1);
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }

            // The final 100% is reported only when the loops finish; an early return leaves the
            // last partial values.
            taskprog1.Progress = 100;
            taskprog2.Progress = 100;
            if (progress1 != null)
            {
                progress1.Report(taskprog1);
            }
            if (progress2 != null)
            {
                progress2.Report(taskprog2);
            }
        }

        /// <summary>
        /// Looks up every selected file in its target folder and logs whether it exists, whether a
        /// rules-engine workflow governs the folder, and whether the document is checked out. For
        /// found files, the document ID and URN are written into the MainFile, which Verify later
        /// uses. Returns false when activation fails, settings or datasource configuration are
        /// missing, or cancellation is seen; otherwise returns true, whatever was found.
        /// </summary>
        public static bool CheckFilesIfExistsAndCheckoutState(PWSession pwSession, Project project, BindingList<FolderInfo> folderAndFilesToProcess,
            int selectedProjectID, string[] selectedFileExtensions, IProgress<TaskProgress> progress1, IProgress<TaskProgress> progress2,
            System.Threading.CancellationTokenSource cancelToken)
        {
            if (PWConnection.aaApi_ActivateDatasourceByHandle(pwSession.DataSourceHandle) == IntPtr.Zero)
            {
                return false;
            }

            // Unlike in Verify, project is dereferenced without a null check, so callers must pass
            // one.
            if (project.ProjectWiseSettings == null)
            {
                return false;
            }

            var XMLDSList = project.ProjectWiseSettings.Datasources.Where(x => x.DatasourceName == pwSession.ActiveDataSource.ToString()).FirstOrDefault();
            // A missing configuration is logged on the first folder, so the folder list must not
            // be empty.
            if (XMLDSList == null)
            {
                //Log message
                LogResult iResult = new LogResult(0);
                iResult.Item = new LogItem("Database", ItemType.Datasource);
                iResult.Message = new LogMessage
                {
                    Action = "Connection",
                    Result = FunctionResult.WARNING,
                    Path = pwSession.ActiveDataSource.ToString(),
                    Message = "'No configuration matches the datasource '" + pwSession.ActiveDataSource.ToString() + "'",
                };
                folderAndFilesToProcess.First().LogResults.Add(iResult);
                return false;
            }

            var taskprog1 = new TaskProgress();
            var taskprog2 = new TaskProgress();
            int i = 0;
            foreach (FolderInfo folder in folderAndFilesToProcess)
            {
                // -1 marks a folder without a target vault; the selected project is used and
                // stored on the folder.
                if (folder.DmsVaultID == -1)
                    folder.DmsVaultID = selectedProjectID;

                i++;

                if (progress1 != null)
                {
                    taskprog1.Progress = i * 100 / folderAndFilesToProcess.Count;
                    taskprog1.Text = folder.SubRootFolder;
                    progress1.Report(taskprog1);
                }
                // cancelToken is read without a null test here, so it must be supplied.
                // Cancellation shows a message and returns false, keeping log entries already
                // added.
                if(cancelToken.IsCancellationRequested)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Checking files in ProjectWise datasource...  Cancelled", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                string DmsWorkflowName = "";
                if (BratenixVault.GetVaultInfos(folder.DmsVaultID, "$VAULT.WORKFLOW.NAME$", out DmsWorkflowName))
                {
                    folder.DmsWorkflowName = DmsWorkflowName;
                }
                else
                {
                    folder.DmsWorkflowName = "<none>";
                }
                for (int j = 0; j < folder.Files.Count; j++)
                {
                    var file = folder.Files[j];

                    if (progress2 != null)
                    {
                        taskprog2.Progress = j * 100 / folder.Files.Count;
                        taskprog2.Text = file.Name;
                        progress2.Report(taskprog2);
                    }

                    // This is the same extension rule as CheckIfProperFileExtension: the dot is
                    // removed, case is ignored, and "*" accepts every file.
                    string ext = System.IO.Path.GetExtension(file.Name);
                    if (ext.Length > 1) { ext = ext.Remove(0, 1); }
                    bool found = false;
                    foreach (string item in selectedFileExtensions)
                    {
                        if (item == "*" || item.CaseInsensitive(ext, StringComparison.OrdinalIgnoreCase) == true)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        var fileinfo = new System.IO.FileInfo(file.FilePath);
                        var projectPath = System.IO.Path.Combine(BratenixFolder.GetProjectNamePath2(folder.DmsVaultID), file.Name);
                        var documentID = -1;
                        // Pending API errors are cleared before the lookup.
                        PWMessage.aaApi_RemoveAllErrors();
                        // A return of 0 means no such document and is logged as MISSING. Above 0
                        // means found, with documentID filled. Below 0 logs nothing for the file.
                        int ret = Methods.CheckIfDocumentVersionExists(fileinfo, folder.DmsVaultID, ref documentID);

                        if (ret == 0)
                        {
                            LogResult iResult4 = new LogResult(0);
                            iResult4.Item = new LogItem(file.Name, ItemType.File);
                            iResult4.Message = new LogMessage
                            {
                                Action = "ExistsDocumentVersion",
                                Result = FunctionResult.MISSING,
                                Path = file.Path,
                                Message = "'The file is missing in the target'",
                            };
                            folder.LogResults.Add(iResult4);
                        }
                        else if (ret > 0)
                        {
                            // The URN is built from the vault, document ID and active datasource
                            // name, and stored with the ID for the later steps.
                            var dmsPath = BratenixFolder.GetDocumentURN(folder.DmsVaultID, documentID, pwSession.ActiveDataSource.ToString());
                            file.DmsPath = dmsPath;
                            file.PWdocumentID = documentID;
                         
                            LogResult iResult4 = new LogResult(0);
                            iResult4.Item = new LogItem(file.Name, ItemType.File);
                            iResult4.Message = new LogMessage
                            {
                                Action = "ExistsDocumentVersion",
                                Result = FunctionResult.EXISTS,
                                Path = file.Path,
                                Message = "'The file exists in the target'",
                            };
                            folder.LogResults.Add(iResult4);
                            // The workflow name is compared upper-cased, so any casing of "Rules
                            // Engine Workflow" triggers the warning.
                            if (folder.DmsWorkflowName != null && folder.DmsWorkflowName.ToUpper() == "RULES ENGINE WORKFLOW")
                            {
                                LogResult iResult5 = new LogResult(0);
                                iResult5.Item = new LogItem(file.Name, ItemType.File);
                                iResult5.Message = new LogMessage
                                {
                                    Action = "RulesEngine",
                                    Result = FunctionResult.WARNING,
                                    Path = file.Path,
                                    Message = "The file exists and folder environment is controlled by Rules Engine",
                                    Detail = "Manual version creation not allowed in the data source for selected folders"
                                };
                                folder.LogResults.Add(iResult5);
                            }

                            // Every found file gets a check-out entry, logged as CHECKEDOUT or
                            // CHECKEDIN.
                            bool isCheckedOut = PWDocument.aaApi_IsDocumentCheckedOut(folder.DmsVaultID, documentID);
                            LogResult iResult6 = new LogResult(0);
                            iResult6.Item = new LogItem(file.Name, ItemType.File);
                            iResult6.Message = new LogMessage
                            {
                                Action = "IsDocumentCheckedOut",
                                Result = isCheckedOut ? FunctionResult.CHECKEDOUT : FunctionResult.CHECKEDIN,
                                Path = file.Path,
                                Message = isCheckedOut ? "The file is checked out" : "The file is checked in",
                                Detail = isCheckedOut ? "A new version of file cannot be uploaded" : "",
                            };
                            folder.LogResults.Add(iResult6);
                        }
                    }
                }
            }
            // true only means the check ran through; missing or checked-out files show up only in
            // the logs.
            return true;
        }

        /// <summary>
        /// Does the same per-file existence, workflow and check-out logging as
        /// CheckFilesIfExistsAndCheckoutState, with three differences. A folder vault ID of 0,
        /// rather than -1, is replaced by the selected project. Workflow names are read for all
        /// folders in a pass before any file is checked. Cancellation is tested once up front and
        /// then per folder. The body has no await, so it runs to completion before its task is
        /// returned.
        /// </summary>
        public static async Task<bool> CheckIfPWFoldersExists(PWSession pwSession, Project project,
           BindingList<FolderInfo> folderAndFilesToProcess, int selectedProjectID,
           string[] selectedFileExtensions, IProgress<TaskProgress> progress1, IProgress<TaskProgress> progress2,
           System.Threading.CancellationTokenSource cancelToken)
        {
            if (PWConnection.aaApi_ActivateDatasourceByHandle(pwSession.DataSourceHandle) == IntPtr.Zero)
            {
                return false;
            }

            if (project.ProjectWiseSettings == null)
            {
                return false;
            }

            var XMLDSList = project.ProjectWiseSettings.Datasources.Where(x => x.DatasourceName == pwSession.ActiveDataSource.ToString()).FirstOrDefault();
            if (XMLDSList == null)
            {
                //Log message
                LogResult iResult = new LogResult(0);
                iResult.Item = new LogItem("Database", ItemType.Datasource);
                iResult.Message = new LogMessage
                {
                    Action = "Connection",
                    Result = FunctionResult.WARNING,
                    Path = pwSession.ActiveDataSource.ToString(),
                    Message = "'No configuration matches the datasource '" + pwSession.ActiveDataSource.ToString() + "'",
                };
                folderAndFilesToProcess.First().LogResults.Add(iResult);
                return false;
            }

            Progress<TaskProgress> temp_progress1 = new Progress<TaskProgress>((taskprog1) =>
            {
                progress1.Report(taskprog1);
            });

            try
            {
                if (cancelToken.IsCancellationRequested)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Creating folders in ProjectWise datasource...  Cancelled", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            foreach (FolderInfo folder in folderAndFilesToProcess)
            {
                string DmsWorkflowName = "";
                int vaultID = folder.DmsVaultID;
                // For the workflow lookup, a vault ID of 0 is swapped for the selected project in
                // a local only; the folder's own ID is updated in the second pass.
                if (vaultID == 0)
                {
                    vaultID = selectedProjectID;
                }
                if (BratenixVault.GetVaultInfos(vaultID, "$VAULT.WORKFLOW.NAME$", out DmsWorkflowName))
                {
                    folder.DmsWorkflowName = DmsWorkflowName;
                }
                else
                {
                    folder.DmsWorkflowName = "<none>";
                }
            }

            var taskprog11 = new TaskProgress();
            var taskprog22 = new TaskProgress();
            int i = 0;
            foreach (FolderInfo folder in folderAndFilesToProcess)
            {
                i++;

                if (progress1 != null)
                {
                    taskprog11.Progress = i * 100 / folderAndFilesToProcess.Count;
                    taskprog11.Text = folder.SubRootFolder;
                    progress1.Report(taskprog11);
                }
                // Cancellation between folders returns false; entries already logged stay on their
                // folders.
                if (cancelToken.IsCancellationRequested)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Checking files in ProjectWise datasource...  Cancelled", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // The selected project becomes the folder's vault before its files are looked up.
                if (folder.DmsVaultID == 0)
                {
                    folder.DmsVaultID = selectedProjectID;
                }
                for (int j = 0; j < folder.Files.Count; j++)
                {
                    var file = folder.Files[j];

                    if (progress2 != null)
                    {
                        taskprog22.Progress = j * 100 / folder.Files.Count;
                        taskprog22.Text = file.Name;
                        progress2.Report(taskprog22);
                    }

                    string ext = System.IO.Path.GetExtension(file.Name);
                    if (ext.Length > 1) { ext = ext.Remove(0, 1); }
                    bool found = false;
                    foreach (string item in selectedFileExtensions)
                    {
                        if (item == "*" || item.CaseInsensitive(ext, StringComparison.OrdinalIgnoreCase) == true)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        var fileinfo = new System.IO.FileInfo(file.FilePath);
                        var projectPath = System.IO.Path.Combine(BratenixFolder.GetProjectNamePath2(folder.DmsVaultID), file.Name);
                        var documentID = -1;
                        PWMessage.aaApi_RemoveAllErrors();
                        // The return value is read as in CheckFilesIfExistsAndCheckoutState: 0
                        // logs MISSING, above 0 logs EXISTS with the ID and URN stored, and below
                        // 0 logs nothing.
                        int ret = Methods.CheckIfDocumentVersionExists(fileinfo, folder.DmsVaultID, ref documentID);


                        if (ret == 0)
                        {
                            LogResult iResult4 = new LogResult(0);
                            iResult4.Item = new LogItem(file.Name, ItemType.File);
                            iResult4.Message = new LogMessage
                            {
                                Action = "ExistsDocumentVersion",
                                Result = FunctionResult.MISSING,
                                Path = file.Path,
                                Message = "'The file is missing in the target'",
                            };
                            folder.LogResults.Add(iResult4);
                        }
                        else if (ret > 0)
                        {
                            var dmsPath = BratenixFolder.GetDocumentURN(folder.DmsVaultID, documentID, pwSession.ActiveDataSource.ToString());
                            file.DmsPath = dmsPath;
                            file.PWdocumentID = documentID;
                            LogResult iResult4 = new LogResult(0);
                            iResult4.Item = new LogItem(file.Name, ItemType.File);
                            iResult4.Message = new LogMessage
                            {
                                Action = "ExistsDocumentVersion",
                                Result = FunctionResult.EXISTS,
                                Path = file.Path,
                                Message = "'The file exists in the target'",
                            };
                            folder.LogResults.Add(iResult4);
                            if (folder.DmsWorkflowName != null && folder.DmsWorkflowName.ToUpper() == "RULES ENGINE WORKFLOW")
                            {
                                LogResult iResult5 = new LogResult(0);
                                iResult5.Item = new LogItem(file.Name, ItemType.File);
                                iResult5.Message = new LogMessage
                                {
                                    Action = "RulesEngine",
                                    Result = FunctionResult.WARNING,
                                    Path = file.Path,
                                    Message = "The file exists and folder environment is controlled by Rules Engine",
                                    Detail = "Manual version creation not allowed in the data source for selected folders"
                                };
                                folder.LogResults.Add(iResult5);
                            }

                            bool isCheckedOut = PWDocument.aaApi_IsDocumentCheckedOut(folder.DmsVaultID, documentID);
                            LogResult iResult6 = new LogResult(0);
                            iResult6.Item = new LogItem(file.Name, ItemType.File);
                            iResult6.Message = new LogMessage
                            {
                                Action = "IsDocumentCheckedOut",
                                Result = isCheckedOut ? FunctionResult.CHECKEDOUT : FunctionResult.CHECKEDIN,
                                Path = file.Path,
                                Message = isCheckedOut ? "The file is checked out" : "The file is checked in",
                                Detail = isCheckedOut ? "A new version of file cannot be uploaded" : "",
                            };
                            folder.LogResults.Add(iResult6);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the value list for an attribute from its SQL sources. ValueListSource is
        /// preferred, and DefaultValueSource is used when the first query gives no rows. $ tokens
        /// are substituted into separate copies of both statements before either runs. With neither
        /// source set, the returned list is empty.
        /// </summary>
        public static SortedList<string, string> GetValueFromSQLStatement(int lEnvId, BratenixAttribute aAttribute, int DmsVaultID, int PWdocumentID, List<BratenixAttribute> aAttributesAndDescriptions, SortedList<string, string> metadatas)
        {
            SortedList<string, string> slValueSource = new SortedList<string, string>();
            List<SortedList<string, string>> otherPrerequisiteValues = new List<SortedList<string, string>>();

            string strsql = aAttribute.PWValueList?.ValueListSource;
            // DefaultValueSource is read only when ValueListSource is null; PWValueList must then
            // be non-null.
            if (strsql == null && aAttribute.PWValueList.DefaultValueSource != null)
            {
                strsql = aAttribute.PWValueList.DefaultValueSource;
            }

            if (strsql != null)
            {
                if (strsql.Contains("$"))
                {
                    string valueListSource = aAttribute.PWValueList.ValueListSource, defaultValueSource = aAttribute.PWValueList.DefaultValueSource;
                    // Tokens are taken from whichever statement strsql holds but are substituted
                    // into the copies. $EDIT# tokens go only into the value-list statement. System
                    // variables go into the value-list statement when it exists, and otherwise
                    // into the default statement.
                    foreach (string strAttribute in PWSystemVariable.GetSystemVariablesFromString(strsql))
                    {
                        if (strAttribute.Contains("$EDIT#"))
                        {
                            string strAttributeName = strAttribute.Replace("$EDIT#", "").Replace("$", "").Trim();
                            var attribute = aAttributesAndDescriptions.Where(x => x.FieldName == strAttributeName).FirstOrDefault();
                            if (attribute != null)
                            {
                                if (attribute.ValueListType == PWValueListType.FixedList)
                                {
                                    otherPrerequisiteValues.Add(attribute.PWValueList.PrerequisiteValueList);
                                }
                            }
                            string retVal = "";
                            // A referenced attribute missing from metadatas leaves its token in
                            // place.
                            if (metadatas.ContainsKey(strAttributeName) && metadatas.TryGetValue(strAttributeName, out retVal) == true)
                            {
                                valueListSource = valueListSource.Replace(strAttribute, EscapeSqlValue(retVal));
                            }
                        }
                        else
                        {
                            string retVal = "";
                            // System variables are substituted even when they resolve to an empty
                            // string, which removes the token; Verify instead keeps the token when
                            // the result is empty.
                            PWSystemVariable.SystemVariableGet(DmsVaultID, PWdocumentID, lEnvId, strAttribute, ref retVal, metadatas, true);
                            if (valueListSource != null)
                            {
                                valueListSource = valueListSource.Replace(strAttribute, EscapeSqlValue(retVal));
                            }
                            else if (defaultValueSource != null)
                            {
                                defaultValueSource = defaultValueSource.Replace(strAttribute, EscapeSqlValue(retVal));
                            }
                        }
                    }
                    // The substituted value-list statement is queried first. If it returns no rows
                    // and a default statement exists, the substituted default is queried instead.
                    slValueSource = BratenixValueList.GetValueList(PWValueListType.SQLSelect, lEnvId, (int)aAttribute.PWTableID, (int)aAttribute.PWColumnID, -1, valueListSource);
                    if (slValueSource.Count == 0 && aAttribute != null)
                    {

                        if (aAttribute.PWValueList?.DefaultValueSource != null)
                        {
                            slValueSource = BratenixValueList.GetValueList(PWValueListType.SQLSelect, lEnvId, (int)aAttribute.PWTableID, (int)aAttribute.PWColumnID, -1, defaultValueSource);
                        }
                    }
                }
                else
                {
                    // Without tokens, the statements run as stored, with the same fallback to the
                    // default when the first returns no rows.
                    slValueSource = BratenixValueList.GetValueList(PWValueListType.SQLSelect, lEnvId, (int)aAttribute.PWTableID, (int)aAttribute.PWColumnID, -1, aAttribute?.PWValueList?.ValueListSource);
                    if (slValueSource.Count == 0 && aAttribute != null)
                    {
                        if (aAttribute.PWValueList?.DefaultValueSource != null)
                        {
                            slValueSource = BratenixValueList.GetValueList(PWValueListType.SQLSelect, lEnvId, (int)aAttribute.PWTableID, (int)aAttribute.PWColumnID, -1, aAttribute?.PWValueList?.DefaultValueSource);
                        }
                    }
                }
            }

            return slValueSource;
        }

        /// <summary>
        /// Returns the rows of an attribute's default SQL (DefaultValueSource) after $
        /// substitution, or an empty list when the attribute has no default statement. PWValueList
        /// must be non-null. Verify calls it for required attributes left empty and uses the result
        /// only when it has exactly one row.
        /// </summary>
        public static SortedList<string, string> GetDefaultValueFromSQLStatement(int lEnvId, BratenixAttribute aAttribute, int DmsVaultID, int PWdocumentID, List<BratenixAttribute> aAttributesAndDescriptions, SortedList<string, string> metadatas)
        {
            SortedList<string, string> slValueSource = new SortedList<string, string>();
            List<SortedList<string, string>> otherPrerequisiteValues = new List<SortedList<string, string>>();

            string strsql = null;
            if (aAttribute.PWValueList.DefaultValueSource != null)
            {
                strsql = aAttribute.PWValueList.DefaultValueSource;
            }

            if (strsql != null)
            {
                if (strsql.Contains("$"))
                {
                    // $EDIT# tokens take the metadatas value for the named attribute and stay when
                    // none exists. System variables replace their token even when empty. All
                    // values are quote-escaped.
                    foreach (string strAttribute in PWSystemVariable.GetSystemVariablesFromString(strsql))
                    {
                        if (strAttribute.Contains("$EDIT#"))
                        {
                            string strAttributeName = strAttribute.Replace("$EDIT#", "").Replace("$", "").Trim();
                            var attribute = aAttributesAndDescriptions.Where(x => x.FieldName == strAttributeName).FirstOrDefault();
                            if (attribute != null)
                            {
                                if (attribute.ValueListType == PWValueListType.FixedList)
                                {
                                    otherPrerequisiteValues.Add(attribute.PWValueList.PrerequisiteValueList);
                                }
                            }
                            string retVal = "";
                            if (metadatas.ContainsKey(strAttributeName) && metadatas.TryGetValue(strAttributeName, out retVal) == true)
                            {
                                strsql = strsql.Replace(strAttribute, EscapeSqlValue(retVal));
                            }
                        }
                        else
                        {
                            string retVal = "";
                            PWSystemVariable.SystemVariableGet(DmsVaultID, PWdocumentID, lEnvId, strAttribute, ref retVal, metadatas, true);
                            if (aAttribute.PWValueList.DefaultValueSource != null)
                            {
                                strsql = strsql.Replace(strAttribute, EscapeSqlValue(retVal));
                            }
                        }
                    }
                    if (aAttribute != null)
                    {
                        if (aAttribute.PWValueList?.DefaultValueSource != null)
                        {
                            // The fully substituted default statement is the one queried.
                            slValueSource = BratenixValueList.GetValueList(PWValueListType.SQLSelect, lEnvId, (int)aAttribute.PWTableID, (int)aAttribute.PWColumnID, -1, strsql);
                        }
                    }
                }
                else
                {
                    if (aAttribute != null)
                    {
                        if (aAttribute.PWValueList?.DefaultValueSource != null)
                        {
                            slValueSource = BratenixValueList.GetValueList(PWValueListType.SQLSelect, lEnvId, (int)aAttribute.PWTableID, (int)aAttribute.PWColumnID, -1, aAttribute?.PWValueList?.DefaultValueSource);
                        }
                    }
                }
            }
            return slValueSource;
        }

        /// <summary>
        /// Checks meta.Value against the rows of the attribute's value-list SQL, after the same $
        /// substitution Verify does inline. When the value is not a key, it logs a WARNING on the
        /// folder, where Verify logs FAILED. Statements without $ are not checked, and the method
        /// returns false on every path, so the log entry is its only outcome.
        /// </summary>
        public static bool CheckValueAgainstSQLStatement(int lEnvId, BratenixAttribute aAttribute, FolderInfo folder, MainFile file, Metadata meta, List<BratenixAttribute> aAttributesAndDescriptions, SortedList<string, string> metadatas)
        {
            List<SortedList<string, string>> otherPrerequisiteValues = new List<SortedList<string, string>>();

            string strsql = aAttribute.PWValueList?.ValueListSource;
            if (strsql != null && strsql.Contains("$"))
            {
                foreach (string strAttribute in PWSystemVariable.GetSystemVariablesFromString(strsql))
                {
                    if (strAttribute.Contains("$EDIT#"))
                    {
                        string strAttributeName = strAttribute.Replace("$EDIT#", "").Replace("$", "").Trim();
                        var attribute = aAttributesAndDescriptions.Where(x => x.FieldName == strAttributeName).FirstOrDefault();
                        if (attribute != null)
                        {
                            if (attribute.ValueListType == PWValueListType.FixedList)
                            {
                                otherPrerequisiteValues.Add(attribute.PWValueList.PrerequisiteValueList);
                            }
                        }
                        string retVal = "";
                        if (metadatas.ContainsKey(strAttributeName) && metadatas.TryGetValue(strAttributeName, out retVal) == true)
                        {
                            strsql = strsql.Replace(strAttribute, EscapeSqlValue(retVal));
                        }
                    }
                    else
                    {
                        string retVal = "";
                        PWSystemVariable.SystemVariableGet(folder.DmsVaultID, file.PWdocumentID, lEnvId, strAttribute, ref retVal, metadatas, true);
                        // An empty system-variable result leaves its token in the statement, as in
                        // Verify.
                        if (!string.IsNullOrEmpty(retVal))
                        {
                            strsql = strsql.Replace(strAttribute, EscapeSqlValue(retVal));
                        }
                    }
                }
                // As in Verify, the value must be a key of the returned rows, and the message
                // shows the substituted statement.
                if (BratenixValueList.GetValueList(PWValueListType.SQLSelect, lEnvId, (int)aAttribute.PWTableID, (int)aAttribute.PWColumnID, -1, strsql).ContainsKey(meta.Value) == false)
                {
                    LogResult iResult1 = new LogResult(0);
                    iResult1.Item = new LogItem(file.Name, ItemType.Metadata);
                    iResult1.Message = new LogMessage
                    {
                        Action = "Metadata",
                        Result = FunctionResult.WARNING,
                        Path = file.Path,
                        Message = "'" + meta.ChaosFieldName + "' value = '" + meta.Value + "' does not match the SQL Statement '" + strsql + "' for the attribute '" + aAttribute.FieldName + "'",
                        Detail = "SQL Statement",
                    };
                    folder.LogResults.Add(iResult1);
                }
            }
            return false;
        }

        /// <summary>
        /// Doubles each single quote so a substituted value stays inside its quoted SQL literal,
        /// e.g. O'Neil becomes O''Neil. Null is returned as null; string.Replace with a null
        /// replacement deletes the token it replaces.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
