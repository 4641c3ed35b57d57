/*
 * Implements folders over a document manager. CFolder holds the shared behaviour: it lazily opens
 * sub folders, documents and, at project roots only, jobs, and it walks relative paths, counts,
 * copies and searches. CDiskFolder maps this onto a directory, and whether the configuration file
 * exists decides if the folder is a project root with its own configuration. CShellFolder stands
 * for a virtual folder with no storage or side file. Configuration lookups fall back along the
 * parent chain to the nearest folder that has one.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// A folder: its sub folders, its documents and, at a project root, its jobs.
    /// </summary>
    [ComVisible(false)]
    public abstract partial class CFolder : CFolderItem, IFolder
    {
        private readonly CDocManager mManager;
        protected readonly CFolder mParentFolder;
        private CFolders mSubFolders;
        private CDocuments mDocuments;
        private CJobs mJobs;

        public CFolder(CDocManager manager, CFolder parent, string name) : base(name)
        {
            mManager = manager;
            mParentFolder = parent;
        }

        public abstract FolderType FolderType { get; }
        public virtual bool HasConfig => false;

        public override void AssertParent()
        {
            // Throws a COMException when the folder has no manager.
            if (mManager == null)
                throw new COMException(Error.AssertParent());
        }
        public override IDocManager DocManager => mManager;
        public override IConnection Connection => null;
        /// <summary>
        /// Defers to the parent, so a top folder without its own configuration yields null.
        /// </summary>
        public override IMetadataConfig Config => mParentFolder?.Config;
        /// <summary>
        /// Walks up to the first project root, or yields null when there is none.
        /// </summary>
        public override IFolder ProjectRoot => FolderType == FolderType.fldrProjectRoot ? this : mParentFolder?.ProjectRoot;
        public override IFolder Folder => this;
        public override CFolder GetFolderO() => this;
        /// <summary>
        /// The full name always ends with a separator: "/data" becomes "/data/" where '/' is the
        /// separator.
        /// </summary>
        public override string FullName => PhysicalStorage + GetPathSeparatorW();
        public override string GetPathSeparatorW() => System.IO.Path.DirectorySeparatorChar.ToString();
        public override CFolderItem GetParentO() => mParentFolder;
        public override IFolderItem GetParentI() => mParentFolder;
        public override IFolderItem GetThis() => this;
        public override FolderItemType DoGetItemType() => FolderItemType.fldritemFolder;
        public override void OnChanged(uint changedFields) { }

        public IFolders Parent => mParentFolder?.SubFolders;
        public IFolder ParentFolder => mParentFolder;

        public IFolders SubFolders
        {
            get
            {
                // Created and opened once; Refresh only refreshes lists that already exist.
                if (mSubFolders == null)
                {
                    mSubFolders = new CFolders(this);
                    mSubFolders.Open(false);
                }
                return mSubFolders;
            }
        }

        public IDocuments Documents
        {
            get
            {
                if (mDocuments == null)
                {
                    mDocuments = new CDocuments(this);
                    mDocuments.Open();
                }
                return mDocuments;
            }
        }

        public IJobs Jobs
        {
            get
            {
                // Folders other than project roots have no jobs. At a root, the jobs are created
                // and refreshed on first access.
                if (FolderType != FolderType.fldrProjectRoot)
                    return null;
                if (mJobs == null)
                {
                    mJobs = new CJobs(this, null);
                    mJobs.Refresh();
                }
                return mJobs;
            }
        }

        public override void Refresh()
        {
            // Lists not yet created are left alone, since they read fresh data when first opened.
            base.Refresh();
            mSubFolders?.Refresh();
            mDocuments?.Refresh();
        }
        public void Refresh2(bool fullRefresh) { Refresh(); }
        public override void Refresh2(bool doNotify, bool fullRefresh) { Refresh(); }
        public void RefreshSubFolders() { mSubFolders?.Refresh(); }

        public IDocument CreateDocument(string DocumentName, object TypeOrTemplate) => Documents.Add(DocumentName, TypeOrTemplate);
        public IFolder CreateFolder(string FolderName) => SubFolders.Add(FolderName);

        /// <summary>
        /// Walks a path relative to this folder; the last part is a folder or a document.
        /// </summary>
        public IFolderItem FindFolderOrDocument(string Path)
        {
            // Example: "a/b\doc.txt" splits into "a", "b" and "doc.txt". The walk enters sub
            // folders a and b, then tries the last part as a sub folder before trying it as a
            // document. A missing middle folder ends the loop with null, and an empty path returns
            // this folder.
            string[] parts = Path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            IFolder folder = this;
            for (int i = 0; i < parts.Length && folder != null; i++)
            {
                IFolder sub = folder.SubFolders.Find(parts[i]);
                if (i == parts.Length - 1)
                    return sub != null ? sub : (IFolderItem)folder.Documents.Find(parts[i]);
                folder = sub;
            }
            return folder;
        }
        public IFolderItem FindFolderOrDocumentNoRefresh(string Path) => FindFolderOrDocument(Path);

        public int GetDocumentCount(bool recursive)
        {
            int count = Documents.Count;
            // Sub folder counts come from CFolders.
            if (recursive)
                count += ((CFolders)SubFolders).GetDocumentCount();
            return count;
        }

        public void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName, bool isRoot)
        {
            // Creates the copy under NewName, or under this folder's name when NewName is empty,
            // then copies documents and sub folders into it.
            IFolder dest = Destination.CreateFolder(string.IsNullOrEmpty(NewName) ? Name : NewName);
            ((CDocuments)Documents).CopyTo(dest, Progress);
            ((CFolders)SubFolders).CopyTo(dest, Progress);
        }
        public override void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName) { CopyTo(Destination, Progress, NewName, true); }
        public override void CopyTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName) { CopyTo(Destination, Progress, NewName, true); }
        public override void CopyTo3(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName, bool CopyChilds) { CopyTo(Destination, Progress, NewName, true); }
        public override void MoveTo(IFolder Destination, IProgressMeter Progress) { throw new NotImplementedException(Sr.notImplemented()); }
        public override void MoveTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, long Options) { throw new NotImplementedException(Sr.notImplemented()); }
        public override void DoPutName(in string name) { throw new NotImplementedException(Sr.notImplemented()); }
        public override void DoPutReadOnly(bool value) { }
        public override string GetOwnerGroup() { throw new NotImplementedException(Sr.notImplemented()); }

        public bool IsContainer { get; set; }
        public bool IsTemplate { get; set; }
        public bool ProjectIsOff { get; set; }
        public bool IsReady => true;
        public string VolumeLabel => string.Empty;
        public ILog ProjectLog => throw new NotImplementedException(Sr.notImplemented());
        public bool CanHaveConfig => FolderType == FolderType.fldrFolder || FolderType == FolderType.fldrProjectRoot;
        public bool CanContainProjects => CanHaveConfig;
        /// <summary>
        /// Every capability is reported except a slow connection and job reorganizing.
        /// </summary>
        public bool HasCapability(FolderCapability Capability) => Capability != FolderCapability.fcIsSlowConnection && Capability != FolderCapability.fcCanReorganizeJob;
        /// <summary>
        /// A name is valid when it is not blank and has no character that file names may not
        /// contain.
        /// </summary>
        public bool IsValidDocName(string DocName) => !string.IsNullOrWhiteSpace(DocName) && DocName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        public void Close() { ClearChildItems(false); }
        public void ClearItem() { ClearChildItems(false); }
        public void ClearChildItems(bool ClearDocumentsOnly)
        {
            // Dropping the lists makes the next access open them again.
            mDocuments = null;
            if (!ClearDocumentsOnly)
                mSubFolders = null;
        }
        /// <summary>
        /// Adds the matching documents and folders to the progress meter's result, until it is cancelled.
        /// </summary>
        public void Search(ISearchCriteria Criteria, bool Recursive, ISearchProgressMeter Progress)
        {
            int found = 0;
            // Documents come before sub folders, and Cancel is checked before each item; a cancel
            // returns before the count is reported. Each folder reports only its own matches, and
            // the recursion passes the same progress meter down.
            foreach (IFolderItem item in Documents.Cast<IFolderItem>().Concat(SubFolders))
            {
                if (Progress.Cancel)
                    return;
                if (Criteria.Matches(item))
                {
                    Progress.SearchResult.Add(item);
                    found++;
                }
            }
            Progress.OnItemsFound(found);
            if (Recursive)
            {
                foreach (IFolder folder in SubFolders)
                    folder.Search(Criteria, true, Progress);
            }
        }
        public void CreateProject() { throw new NotImplementedException(Sr.notImplemented()); }
    }

    /// <summary>
    /// A directory of the file system. It is a project root when it holds the configuration file.
    /// </summary>
    [ComVisible(false)]
    public class CDiskFolder : CFolder
    {
        public const string CfgFileName = "ChaosDesktop.xml";
        private readonly string mPath;
        private CMetadataConfig mConfig;
        private CFolderMdFile mMdFile;

        public CDiskFolder(CDocManager manager, CDiskFolder parent, string name, string path) : base(manager, parent, name)
        {
            mPath = path;
        }

        public string GetCfgFileName() => mPath + GetPathSeparatorW() + CfgFileName;
        public override bool HasConfig => File.Exists(GetCfgFileName());
        /// <summary>
        /// Worked out on each access from whether the file exists: a folder without the file and
        /// without a parent is fixed, otherwise it is a plain folder.
        /// </summary>
        public override FolderType FolderType => HasConfig ? FolderType.fldrProjectRoot : mParentFolder == null ? FolderType.fldrFixed : FolderType.fldrFolder;
        /// <summary>
        /// The configuration is created once while the file exists; without the file, the parent's
        /// configuration is used.
        /// </summary>
        public override IMetadataConfig Config => HasConfig ? (mConfig ?? (mConfig = new CMetadataConfig(this))) : base.Config;
        public override string DoGetPhysicalStorage() => mPath;
        /// <summary>
        /// Shares mMdFile with GetMdFile and creates it unloaded if needed.
        /// </summary>
        public override CEffectiveRights CreateEffectiveRights() => new CEffectiveRights(this, mMdFile ?? (mMdFile = new CFolderMdFile(this)));
        public override CMetadata CreateMetadata() => new CFolderMetadata(this);
        public bool CanAddFile() => new ItemAccess(this).CanAddFile();

        public CMdFile GetMdFile()
        {
            if (mMdFile == null)
                mMdFile = new CFolderMdFile(this);
            // Loads the file when it is not loaded yet, including one created unloaded by
            // CreateEffectiveRights.
            if (!mMdFile.IsLoaded)
                mMdFile.LoadMdFile();
            return mMdFile;
        }
        /// <summary>
        /// Returns the side file as it is: possibly null, possibly not loaded.
        /// </summary>
        public CMdFile GetRawMdFile() => mMdFile;
    }

    /// <summary>
    /// A virtual folder (such as My Computer) without metadata.
    /// </summary>
    [ComVisible(false)]
    public class CShellFolder : CFolder
    {
        private readonly FolderType mType;
        /// <summary>
        /// Shell folders have no parent, so their configuration lookup yields null.
        /// </summary>
        public CShellFolder(CDocManager manager, FolderType type, string name) : base(manager, null, name) { mType = type; }
        public override FolderType FolderType => mType;
        public override string DoGetPhysicalStorage() => string.Empty;
        /// <summary>
        /// Rights are built without any side file.
        /// </summary>
        public override CEffectiveRights CreateEffectiveRights() => new CEffectiveRights(this);
    }

    public partial class CFolderMdFile
    {
        private static HiddenText mXL => HiddenText.Table;
        public CFolderMdFile(in CDiskFolder folder) : base(folder)
        {
            mMyDisk = folder;
        }
    }

    public abstract partial class CFolderItem
    {
        private static HiddenText mXL => HiddenText.Table;
    }

    public partial class CFolderEvents
    {
        private static HiddenText mXL => HiddenText.Table;
    }
}
