/*
 * Maps jobs onto plain files. CJobs lists the ".cj" files of one folder as CJob items. Each CJob
 * builds, on first access, a CJobDocuments from the lines of its file and a CJobs for its sub job
 * folder. Top-level jobs come from the JobDir project variable under the project root, and sub
 * jobs from the folder named like the job file without its extension. Job documents keep the path
 * text as written in the file and resolve it against a base folder only when looked up. Every
 * change to a document list rewrites the whole job file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// A job: a ".cj" file listing one document path a line. Its sub jobs are the job files in the folder named after it.
    /// </summary>
    [ComVisible(false)]
    public class CJob : CFolderItem, IJob
    {
        public const string FileExt = ".cj";
        private readonly CJobs mParent;
        private readonly string mFileName;
        private CJobs mSubJobs;
        private CJobDocuments mDocuments;

        /// <summary>
        /// The item name is the file name without its extension, so ".../Jobs/Build.cj" gives the
        /// name "Build".
        /// </summary>
        public CJob(in CJobs parent, in string fileName) : base(Path.GetFileNameWithoutExtension(fileName))
        {
            mParent = parent;
            mFileName = fileName;
        }

        public override void AssertParent()
        {
            if (mParent == null)
                throw new COMException(Error.AssertParent());
        }
        /// <summary>
        /// Returns the project root folder of the collection, even for a sub job.
        /// </summary>
        public override CFolderItem GetParentO() => mParent.GetParentO();
        /// <summary>
        /// A sub job reports its parent job; a top-level job, whose collection has no parent job,
        /// reports the root folder.
        /// </summary>
        public override IFolderItem GetParentI() => (IFolderItem)mParent.ParentJob ?? mParent.Parent;
        public override IFolderItem GetThis() => this;
        public override FolderItemType DoGetItemType() => FolderItemType.fldritemJob;
        public override string DoGetPhysicalStorage() => mFileName;
        public override CEffectiveRights CreateEffectiveRights() => new CEffectiveRights(this, new CMdFile(this));
        public override void OnChanged(uint changedFields) { }
        public override void DoPutReadOnly(bool value) { SetReadOnlyAttributes(mFileName, value); }
        public override void DoPutName(in string name) { throw new NotImplementedException(Sr.notImplemented()); }
        public override void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName) { throw new NotImplementedException(Sr.notImplemented()); }
        public override void MoveTo(IFolder Destination, IProgressMeter Progress) { throw new NotImplementedException(Sr.notImplemented()); }
        public override void CopyTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName) { throw new NotImplementedException(Sr.notImplemented()); }
        public override void MoveTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, long Options) { throw new NotImplementedException(Sr.notImplemented()); }
        public override void CopyTo3(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName, bool CopyChilds) { throw new NotImplementedException(Sr.notImplemented()); }
        public override string GetOwnerGroup() { throw new NotImplementedException(Sr.notImplemented()); }
        /// <summary>
        /// Both flags are ignored; the result is the same as Refresh.
        /// </summary>
        public override void Refresh2(bool doNotify, bool fullRefresh) { Refresh(); }

        public IJobs Parent => mParent;
        public long Size => new FileInfo(mFileName).Length;
        public bool IsModified => false;
        public void Save() { }
        public IJob OriginalJob { get; set; }
        public int Position { get; set; }
        /// <summary>
        /// This is the index in the parent list, which Refresh fills in case-insensitive file name
        /// order.
        /// </summary>
        public int GetLoadTimePosition() => mParent.IndexOf(this);
        public void CopyTo(IJob Destination, IProgressMeter Progress, string NewName) { throw new NotImplementedException(Sr.notImplemented()); }
        public void MoveTo(IJob Destination, IProgressMeter Progress) { throw new NotImplementedException(Sr.notImplemented()); }
        public void ClearItem() { ClearChildItems(false); }
        /// <summary>
        /// Dropping the cached collections makes the next Documents or SubJobs access build them
        /// again from disk.
        /// </summary>
        public void ClearChildItems(bool ClearDocumentsOnly)
        {
            mDocuments = null;
            if (!ClearDocumentsOnly)
                mSubJobs = null;
        }

        /// <summary>
        /// Refreshes only the collections already built; a collection not yet built is read fresh
        /// on its first access.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            mDocuments?.Refresh();
            mSubJobs?.Refresh();
        }

        public IJobDocuments Documents
        {
            get
            {
                // Built and read on first access only; later calls return the cached list until
                // ClearChildItems or Refresh.
                if (mDocuments == null)
                {
                    mDocuments = new CJobDocuments(this);
                    mDocuments.Refresh();
                }
                return mDocuments;
            }
        }

        public IJobs SubJobs
        {
            get
            {
                if (mSubJobs == null)
                {
                    // Sub jobs share the project root, and passing this job as parent makes their
                    // JobDir resolve to SubJobDir.
                    mSubJobs = new CJobs(mParent.GetParentO(), this);
                    mSubJobs.Refresh();
                }
                return mSubJobs;
            }
        }

        /// <summary>
        /// The folder of the job's sub job files: the job file's path without its extension.
        /// </summary>
        internal string SubJobDir => mFileName.Substring(0, mFileName.Length - FileExt.Length);
    }

    /// <summary>
    /// One level of jobs: the job files of one folder, read again from scratch on every Refresh.
    /// </summary>
    [ComVisible(false)]
    public class CJobs : Collection<IJob>, IJobs
    {
        private readonly CFolder mRoot;
        private readonly CJob mParentJob;

        public CJobs(in CFolder root, in CJob parentJob)
        {
            mRoot = root;
            mParentJob = parentJob;
        }

        public CFolder GetParentO() => mRoot;
        public IFolder Parent => mRoot;
        public IJob ParentJob => mParentJob;
        public IDocManager DocManager => mRoot.DocManager;
        public IConnection Connection => mRoot.Connection;
        public IMetadataConfig Config => mRoot.Config;

        /// <summary>
        /// The project's jobs lie in the folder the project variable JobDir names, relative to the project root.
        /// </summary>
        internal string JobDir
        {
            get
            {
                // A sub job list uses its job's folder and ignores the project variable.
                if (mParentJob != null)
                    return mParentJob.SubJobDir;
                // A missing config, variable or value gives an empty string, so the jobs lie in
                // the project root itself.
                string dir = Config?.ProjectVariables.Find(CMetadataConfig.PROJVAR_JOB_DIR)?.Value ?? string.Empty;
                // Backslashes become the platform separator, and the ends are trimmed so
                // Path.Combine does not treat the value as rooted and drop the root. Example:
                // "\Jobs\" becomes "Jobs", giving root/Jobs.
                return Path.Combine(mRoot.PhysicalStorage, dir.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar));
            }
        }

        public void Refresh()
        {
            // The list is cleared before the existence check, so a missing folder leaves it empty.
            Items.Clear();
            string dir = JobDir;
            if (!Directory.Exists(dir))
                return;
            string[] files = Directory.GetFiles(dir, "*" + CJob.FileExt);
            // Sorting case-insensitively gives an order that does not depend on how the file
            // system enumerates.
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                // Skips a file named just ".cj", which would give a job with an empty name.
                if (Path.GetFileNameWithoutExtension(file).Length > 0)
                    Items.Add(new CJob(this, file));
            }
        }
        public void Refresh2(bool fullRefresh) { Refresh(); }

        public IJob Find(string Name) => Find(Name, false);
        /// <summary>
        /// Checks the direct children first, then searches depth first.
        /// </summary>
        public IJob Find(string Name, bool Recursive)
        {
            foreach (IJob job in Items)
            {
                if (string.Equals(job.Name, Name, StringComparison.OrdinalIgnoreCase))
                    return job;
            }
            if (Recursive)
            {
                foreach (IJob job in Items)
                {
                    // Reading SubJobs here loads each sub job list from disk the first time it is
                    // reached.
                    IJob found = job.SubJobs.Find(Name, true);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public IJob Add(string Name)
        {
            // Names are compared case-insensitively, so "build" is rejected when "Build" exists.
            if (Find(Name) != null)
                throw new COMException(ErrorMessages.ObjectExists());
            string dir = JobDir;
            Directory.CreateDirectory(dir);
            CJob job = new CJob(this, Path.Combine(dir, Name + CJob.FileExt));
            // Creates an empty file, that is, a job with no documents.
            File.WriteAllText(job.PhysicalStorage, string.Empty);
            Items.Add(job);
            return job;
        }
    }

    /// <summary>
    /// The documents of a job: the lines of its file. A relative line is taken from the job file's folder,
    /// or from the project root when the project names no JobDir.
    /// </summary>
    [ComVisible(false)]
    public class CJobDocuments : Collection<IJobDocument>, IJobDocuments
    {
        /// <summary>
        /// The job whose file holds the lines of this list.
        /// </summary>
        private readonly CJob mParent;
        public CJobDocuments(in CJob parent) { mParent = parent; }

        public IJob Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public IFolder Folder => mParent.Folder;
        public IEffectiveRights EffectiveRights => mParent.EffectiveRights;
        public IMetadataConfig Config => mParent.Config;
        public long FreeCapacity { get; set; }

        /// <summary>
        /// Example: with JobDir set to "Jobs", a relative line in root/Jobs/A.cj resolves from
        /// root/Jobs; with JobDir empty or whitespace, it resolves from the project root.
        /// </summary>
        private string BaseDir
        {
            get
            {
                string jobDir = Config?.ProjectVariables.Find(CMetadataConfig.PROJVAR_JOB_DIR)?.Value;
                return string.IsNullOrWhiteSpace(jobDir) ? mParent.ProjectRoot.PhysicalStorage : Path.GetDirectoryName(mParent.PhysicalStorage);
            }
        }

        public void Refresh()
        {
            Items.Clear();
            // Lines are trimmed and blank lines skipped, so the next Save writes the file back
            // without blank lines.
            foreach (string line in File.ReadAllLines(mParent.PhysicalStorage, Encoding.GetEncoding(CADKConst.ISO88591)))
            {
                if (line.Trim().Length > 0)
                    Items.Add(new CJobDocument(this, line.Trim()));
            }
        }
        public void Refresh2(bool fullRefresh) { Refresh(); }

        internal string GetFullPath(string sourcePath)
        {
            string path = sourcePath.Replace('\\', Path.DirectorySeparatorChar);
            // Example: "..\a.dwg" with base /p/Jobs becomes /p/Jobs/../a.dwg, which GetFullPath
            // resolves to /p/a.dwg.
            return Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(BaseDir, path));
        }

        public IJobDocument Find(IDocument Document)
        {
            foreach (CJobDocument item in Items)
            {
                // Compares resolved paths case-insensitively, so differently spelled lines for the
                // same document still match.
                if (string.Equals(GetFullPath(item.SourcePath), Document.PhysicalStorage, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }

        public IJobDocument Add(IDocument DestDocument) => Add2(DestDocument, true);
        public IJobDocument Add2(IDocument DestDocument, bool Notify)
        {
            // Returns the existing entry rather than adding a duplicate line.
            IJobDocument item = Find(DestDocument);
            if (item != null)
                return item;
            // A new entry stores the document's full physical path, not a path relative to
            // BaseDir.
            item = new CJobDocument(this, DestDocument.PhysicalStorage);
            Items.Add(item);
            Save();
            return item;
        }

        internal void Save()
        {
            // Writes the stored text of each entry, not the resolved path, in collection order.
            List<string> lines = new List<string>();
            foreach (IJobDocument item in Items)
                lines.Add(item.SourcePath);
            File.WriteAllLines(mParent.PhysicalStorage, lines, Encoding.GetEncoding(CADKConst.ISO88591));
        }
    }

    /// <summary>
    /// One line of a job file; every setter and Delete writes the whole file again at once.
    /// </summary>
    [ComVisible(false)]
    public class CJobDocument : IJobDocument
    {
        private readonly CJobDocuments mParent;
        private string mSourcePath;

        public CJobDocument(in CJobDocuments parent, in string sourcePath)
        {
            mParent = parent;
            mSourcePath = sourcePath;
        }

        public IJobDocuments Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public IJob Job => mParent.Parent;
        public IEffectiveRights EffectiveRights => mParent.EffectiveRights;
        public IMetadataConfig Config => mParent.Config;
        /// <summary>
        /// The item is removed before it is inserted, so value is an index in the list without this
        /// item.
        /// </summary>
        public int Position { get => mParent.IndexOf(this); set { mParent.Remove(this); mParent.Insert(value, this); mParent.Save(); } }
        public string SourcePath { get => mSourcePath; set { mSourcePath = value; mParent.Save(); } }
        public string Title => Path.GetFileName(mParent.GetFullPath(mSourcePath));
        /// <summary>
        /// Resolves the stored path and asks the doc manager for it; the result is null if that
        /// item is not a document.
        /// </summary>
        public IDocument DestDocument => DocManager.FolderItemFromPath(mParent.GetFullPath(mSourcePath)) as IDocument;
        public IFolder Folder => DocManager.FolderItemFromPath(Path.GetDirectoryName(mParent.GetFullPath(mSourcePath))) as IFolder;
        public IFolder DestFolder => Folder;
        public IDocVersion DestVersion => DestDocument?.CurrentVersion;
        public void Refresh() { }
        public void Delete() { mParent.Remove(this); mParent.Save(); }
    }
}
