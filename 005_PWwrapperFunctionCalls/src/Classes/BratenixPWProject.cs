/*
 * Loads a tree of projects and their documents through the aaApi wrapper calls and keeps them in
 * item objects. Every method uses the same select-then-read pattern: a select call fills a result
 * set, its return value bounds a loop, and the property getters read each row by index.
 * UpdateSubProjects builds the child items, can recurse and load each child's documents, then
 * refreshes each child with UpdateFolderInfo and sorts the children by name. UpdateDocuments fills
 * Documents from the project's document rows, can enrich them and merge in their references.
 * CollectSubFoldersRecursively flattens an already built tree, so SubProjects must be filled
 * first.
 */
using Bratenix.PWwrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PWwrapper.FunctionCalls.Classes
{
    /// <summary>
    /// Serves only as a container for the nested item class and the status enum; it has no members
    /// of its own.
    /// </summary>
    public class BratenixPWProject
    {
        /// <summary>
        /// One project node that holds its own properties, its child nodes and its documents, all
        /// filled by calls into the wrapper API.
        /// </summary>
        public class BratenixPWProjectItem
        {
            /// <summary>
            /// Stays -1 when the item is built by the id constructor and the project select fails,
            /// so a caller can detect that failure.
            /// </summary>
            int id = -1;
            string name = string.Empty;
            string description = string.Empty;
            string environmentName = string.Empty;
            int environmentId = 0;
            string url = string.Empty;
            bool isRichProject = false;
            FolderStatus status = FolderStatus.PW;

            /// <summary>
            /// Null until the id constructor or UpdateSubProjects creates the list; items built
            /// with the parameterless constructor keep it null.
            /// </summary>
            BindingList<BratenixPWProjectItem> subProjects = null;
            List<BratenixDocument> documents = new List<BratenixDocument>();
            /// <summary>
            /// Filled only by CollectSubFoldersRecursively, which appends and never clears it.
            /// </summary>
            List<BratenixPWProjectItem> allSubProjectsRecursively = new List<BratenixPWProjectItem>();

            public BratenixPWProjectItem()
            {
                // Children built in UpdateSubProjects use this constructor, so they have no
                // SubProjects list until they are updated themselves.
                this.SubProjects = null;
                this.Documents = new List<BratenixDocument>();
            }

            public BratenixPWProjectItem(int id)
            {
                this.SubProjects = new BindingList<BratenixPWProjectItem>();
                this.Documents = new List<BratenixDocument>();

                // The single selected project is then read at row index 0. On failure ID, Name and
                // Description keep their defaults.
                int retVal = PWProject.aaApi_SelectProject(id);

                if (retVal == (int)PWConstants.aaReturnCodes.aaSUCCESS)
                {
                    string ProjectName = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.aaPROJ_NAME, 0);
                    this.ID = id;
                    this.Name = ProjectName;
                    this.Description = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.aaPROJ_DESC, 0);

                    // The flag is only ever set to true here and in UpdateFolderInfo, never reset
                    // to false.
                    if (PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.aaPROJ_TYPE, 0) == (int)PWConstants.aaProjectType.aaPT_RICH)
                    {
                        this.IsRichProject = true;
                    }

                    // The environment id and name are read into locals and not stored, so
                    // EnvironmentID and Environment stay at their defaults until UpdateFolderInfo
                    // runs.
                    int envId = PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.aaENVP_ID, 0);
                    string envName = PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.aaENVP_NAME, 0);
                }
            }

            public int ID { get => id; set => id = value; }
            public string Name { get => name; set => name = value; }
            public string Description { get => description; set => description = value; }
            public string Environment { get => environmentName; set => environmentName = value; }
            public int EnvironmentID { get => environmentId; set => environmentId = value; }
            public string URL { get => url; set => url = value; }
            public bool IsRichProject { get => isRichProject; set => isRichProject = value; }
            public FolderStatus Status { get => status; set => status = value; }
            public BindingList<BratenixPWProjectItem> SubProjects { get => subProjects; set => subProjects = value; }

            public List<BratenixDocument> Documents { get => documents; set => documents = value; }

            public List<BratenixPWProjectItem> AllSubProjectsRecursively { get => allSubProjectsRecursively; set => allSubProjectsRecursively = value; }

            /// <summary>
            /// Re-reads name, environment id, description and the rich flag for the current ID. If
            /// the select fails, the item is left unchanged.
            /// </summary>
            public void UpdateFolderInfo()
            {
                if (PWProject.aaApi_SelectProject(this.ID) == (int)PWConstants.aaReturnCodes.aaSUCCESS)
                {
                    string ProjectName = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.aaPROJ_NAME, 0);
                    this.Name = ProjectName;

                    // EnvironmentID comes from the project row, not from the environment property
                    // read further down.
                    int envId = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.aaPROJ_ENVP_ID, 0);
                    this.EnvironmentID = envId;
                    this.Description = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.aaPROJ_DESC, 0);

                    if (PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.aaPROJ_TYPE, 0) == (int)PWConstants.aaProjectType.aaPT_RICH)
                    {
                        this.IsRichProject = true;
                    }

                    // dummy1 starts as the environment id just stored; the values written back
                    // through these refs are not kept.
                    int dummy1 = EnvironmentID;
                    int dummy2 = 0;
                    int dummy3 = 0;
                    if (PWAttributes.aaApi_GetEnvTableInfoByProject(this.ID, ref dummy1, ref dummy2, ref dummy3))
                    {
                        // The numeric result of this call is discarded; only the environment name
                        // read next is stored.
                        PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.aaENVP_ID, 0);
                        string envName = PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.aaENVP_NAME, 0);
                        this.Environment = envName;
                    }

                }
            }

            /// <summary>
            /// Rebuilds the direct children of this project from the child-project selection, then
            /// optionally recurses. With recursively false, each child keeps a null SubProjects
            /// list and an empty Documents list.
            /// </summary>
            public void UpdateSubProjects(bool includeRefs, bool recursively = true)
            {
                int i, result; // number of subProjects
                try
                {
                    // Keeps an existing list instance when there is one, but the sort at the end
                    // replaces it with a new instance anyway.
                    if (SubProjects == null)
                    {
                        this.SubProjects = new BindingList<BratenixPWProjectItem>();
                    }
                    else
                    {
                        SubProjects.Clear();
                    }

                    result = PWProject.aaApi_SelectChildProjects(this.ID);

                    // Every selected row is read into an item before any child is visited, because
                    // each child's update runs its own select calls.
                    for (i = 0; i < result; i++)
                    {
                        string ProjectName = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.aaPROJ_NAME, i);
                        int ProjectId = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.aaPROJ_ID, i);
                        // The URL is set only here, for child items; neither constructor assigns
                        // it.
                        string ProjectURL = BratenixFolder.GetProjectNamePath2(ProjectId);

                        BratenixPWProjectItem Project = new BratenixPWProjectItem
                        {
                            Name = ProjectName,
                            ID = ProjectId,
                            URL = ProjectURL
                        };
                        if (SubProjects == null)
                        {
                            SubProjects = new BindingList<BratenixPWProjectItem>();
                        }
                        SubProjects.Add(Project);
                    }

                    if (recursively)
                    {
                        // Depth-first recursion: each child first builds its own subtree, then
                        // loads its documents in full (light = false) with the same includeRefs
                        // setting.
                        foreach (var subProject in SubProjects)
                        {
                            subProject.UpdateSubProjects(includeRefs, recursively);
                            subProject.UpdateDocuments(false, includeRefs);
                        }
                    }

                    // Each child selects its project again to fill environment, description and
                    // the rich flag, which the child rows above did not supply.
                    foreach (var subProject in SubProjects)
                    {
                        subProject.UpdateFolderInfo();
                    }

                    // A new sorted BindingList replaces the old one, so any code still holding the
                    // earlier reference keeps the unsorted list.
                    SubProjects = new BindingList<BratenixPWProjectItem>(SubProjects.OrderBy(x => x.Name).ToList());
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Rebuilds Documents for this project. When light is true only the system properties
            /// are loaded, and when includeRefs is true the references are merged into the list.
            /// </summary>
            public void UpdateDocuments(bool light, bool includeRefs)
            {
                int i = 0;
                int result = 0;
                string DocumentName;
                string DocumentPath;
                int DocumentId;
                int DocumentProjectID;
                int DocumentMasterFileId;

                // Clearing first means each call gives a fresh list rather than appending to the
                // previous result.
                Documents.Clear();

                try
                {
                    result = PWProject.aaApi_SelectDocumentsByProjectId(this.ID);

                    for (i = 0; i < result; i++)
                    {
                        DocumentName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.aaDOC_NAME, i);
                        DocumentPath = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.aaDOC_FILE_NAME, i);
                        DocumentId = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_ID, i);
                        DocumentProjectID = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_PROJECT_ID, i);
                        DocumentMasterFileId = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_MASTERFILE_ID, i);
                        int type = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_TYPE, i);
                        int docSetType = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_SET_TYPE, i);
                        int status = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_STATUS, i);

                        // Only rows whose status is 0 become documents; every other row is
                        // skipped.
                        if (status == 0)
                        {
                            BratenixDocumentSet document = new BratenixDocumentSet(type)
                            {
                                Name = DocumentName,
                                FileName = DocumentPath,
                                ID = DocumentId,
                                ProjectID = DocumentProjectID,
                            };

                            if (docSetType == (int)PWConstants.aaDocSetType.aaDST_DOC_SET)
                            {
                                document.DocumentSetName = DocumentName;
                                document.IsDocumentSet = true;
                            }

                            // The test uses the new object's MasterFileId, not the
                            // DocumentMasterFileId value read above, which is otherwise unused.
                            if (((BratenixDocument)document).MasterFileId == 0)
                            {
                                Documents.Add(document);
                            }
                        }
                    }

                    // The per-document lookups run only after every selected row has been read.
                    foreach (var doc in Documents)
                    {
                        doc.GetSystemProperties(false);
                        if (!light)
                        {
                            doc.GetEnvironmentAttributes();
                            doc.GetReferences(includeRefs);
                        }
                    }

                    // Deduplicates by DmsFilePath, adding each document before its references.
                    // Example: A (p1) references B (p2) and C (p1), so the list is A then B, and C
                    // is dropped. A later document with path p2 is also dropped because B is
                    // already there. Items with a null path never match, so each one is kept.
                    var reversedList = new List<BratenixDocument>();
                    if (includeRefs)
                    {
                        foreach (var doc in Documents)
                        {
                            var docProj = reversedList.Where((x) => x.DmsFilePath != null && x.DmsFilePath == doc.DmsFilePath).FirstOrDefault();
                            if (docProj == null)
                            {
                                reversedList.Add(doc);
                                if (doc.References != null && doc.References.Count > 0)
                                {
                                    foreach (var docref in doc.References)
                                    {
                                        var docProj2 = reversedList.Where((x) => x.DmsFilePath != null && x.DmsFilePath == docref.DmsFilePath).FirstOrDefault();
                                        if (docProj2 == null)
                                        {
                                            reversedList.Add(docref);
                                        }
                                    }
                                }
                            }
                        }

                        Documents = reversedList;
                    }

                    // Sorting by Name is the final step, so the order of references next to their
                    // documents is not kept.
                    Documents = new List<BratenixDocument>(Documents.OrderBy(x => x.Name).ToList());
                }



                catch (Exception ex)
                {
                    throw ex;
                }

            }

            /// <summary>
            /// Variant for a given datasource handle that reports progress and can be cancelled.
            /// Unlike the other overload it does not clear Documents first, so rows are appended to
            /// what the list already holds.
            /// </summary>
            public void UpdateDocuments(IntPtr dataSourceHandle, bool light, bool includeRefs, IProgress<TaskProgress> progress, System.Threading.CancellationTokenSource cancelToken)
            {
                int i = 0;

                string DocumentName;
                string DocumentPath;
                int DocumentId;
                int DocumentProjectID;
                int DocumentMasterFileId;
                TaskProgress report = new TaskProgress();

                // If the datasource cannot be activated, the method returns and leaves Documents
                // untouched.
                if (PWConnection.aaApi_ActivateDatasourceByHandle(dataSourceHandle) == IntPtr.Zero)
                {
                    return;
                }

                try
                {
                    int result = PWProject.aaApi_SelectDocumentsByProjectId(this.ID);

                    for (i = 0; i < result; i++)
                    {
                        DocumentName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.aaDOC_NAME, i);

                        if (progress != null)
                        {
                            // Percent of rows started. With 4 rows it reports 0, 25, 50 and 75 and
                            // never 100. result is at least 1 inside the loop, so the division is
                            // safe.
                            report.Progress = (i * 100) / result;
                            report.Text = DocumentName;
                            // The same report instance is changed and sent again on each step.
                            progress.Report(report);

                            // Cancellation is checked only when a progress sink is given.
                            // Returning here leaves Documents partly filled.
                            if (cancelToken != null && cancelToken.IsCancellationRequested)
                            {
                                return;
                            }
                        }

                        DocumentPath = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.aaDOC_FILE_NAME, i);
                        DocumentId = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_ID, i);
                        DocumentProjectID = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_PROJECT_ID, i);
                        DocumentMasterFileId = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_MASTERFILE_ID, i);
                        int type = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_TYPE, i);
                        int docSetType = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_SET_TYPE, i);
                        int status = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.aaDOC_STATUS, i);

                        if (status == 0)
                        {
                            BratenixDocumentSet document = new BratenixDocumentSet(type)
                            {
                                Name = DocumentName,
                                FileName = DocumentPath,
                                ID = DocumentId,
                                ProjectID = DocumentProjectID,
                            };

                            if (docSetType == (int)PWConstants.aaDocSetType.aaDST_DOC_SET)
                            {
                                document.DocumentSetName = DocumentName;
                                document.IsDocumentSet = true;
                            }

                            if (((BratenixDocument)document).MasterFileId == 0)
                            {
                                Documents.Add(document);
                            }
                        }
                    }

                    // j counts only documents that are fully loaded. With light true no
                    // second-phase progress is reported.
                    int j = 0;

                    foreach (var doc in Documents)
                    {
                        doc.GetSystemProperties(false);
                        if (!light)
                        {
                            j++;

                            if (progress != null)
                            {
                                // Percent of documents finished. With 4 documents it reports 25,
                                // 50, 75 and 100.
                                report.Progress = (j * 100) / Documents.Count;
                                report.Text = doc.Name;
                                progress.Report(report);

                                if (cancelToken != null && cancelToken.IsCancellationRequested)
                                {
                                    return;
                                }
                            }

                            doc.GetEnvironmentAttributes();
                            doc.GetReferences(includeRefs);
                        }
                    }

                    var reversedList = new List<BratenixDocument>();

                    if (includeRefs)
                    {
                        foreach (var doc in Documents)
                        {                          
                            // Unlike the other overload, there is no null check, so documents with
                            // a null DmsFilePath match each other and only the first one is kept.
                            var docProj = reversedList.Where((x) => true && x.DmsFilePath == doc.DmsFilePath).FirstOrDefault();
                            if (docProj == null)
                            {
                                reversedList.Add(doc);
                                if (doc.References != null && doc.References.Count > 0)
                                {
                                    foreach (var docref in doc.References)
                                    {
                                        var docProj2 = reversedList.Where((x) => true && x.DmsFilePath == docref.DmsFilePath).FirstOrDefault();
                                        if (docProj2 == null)
                                        {
                                            reversedList.Add(docref);
                                        }
                                    }
                                }
                            }
                        }

                        Documents = reversedList;
                    }

                    Documents = new List<BratenixDocument>(Documents.OrderBy(x => x.Name).ToList());
                }



                catch (Exception ex)
                {
                    throw ex;
                }

            }


            /// <summary>
            /// Collects all the subfolders as a list, and sets the property AllSubProjectsRecursively
            /// </summary>
            public void CollectSubFoldersRecursively(BratenixPWProjectItem project)
            {
                // Adds the given node before its children (pre-order). Calling it with this puts
                // this item first in the list. Calling it twice duplicates every entry.
                this.AllSubProjectsRecursively.Add(project);

                if (project.SubProjects != null)
                {
                    foreach (var aProject in project.SubProjects)
                    {
                        CollectSubFoldersRecursively(aProject);
                    }
                }
            }

            /// <summary>
            /// Returns an empty string for an item whose constructor select failed.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Status defaults to PW; nothing in this class assigns it anywhere else.
        /// </summary>
        public enum FolderStatus
        {
            PW,
            Existing,
            Adding,
            ChaosDesktop
        }
    }
}
