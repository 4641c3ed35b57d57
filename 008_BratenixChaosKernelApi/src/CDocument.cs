using System;
using System.IO;
using System.Windows.Forms;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// Document.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class CDocument : CFolderItem, IFolderItem, IDocument
    {
        /// <summary>
        /// Documents container.
        /// </summary>
        private readonly CDocuments mDocuments;

        /// <summary>
        /// Document type.
        /// </summary>
        private CDocumentType mDocumentType;

        /// <summary>
        /// Document type specified? (<b>false</b> means, document type will be identified lazily).
        /// </summary>
        private bool mDocumentTypeSpecified = false;

        /// <summary>
        /// Versions.
        /// </summary>
        private CDocVersions mVersions;

        /// <summary>
        /// The MDFile (if the document is outside the archive path).
        /// </summary>
        private CMdFile mMdFile;

        /// <summary>
        /// Name of the section in the MDFile in which the doctype is defined ('DocTypeRef').
        /// </summary>
        private static string DocTypeSectionName = "DocTypeRef";

        /// <summary>
        /// Name of the value in the section in the MDFile in which the doctype is defined ('DocTypeName').
        /// </summary>
        private static string DocTypeValueName = "DocTypeName";

        /// <summary>
        /// Initializes a new instance of the CDocument class.
        /// </summary>
        /// <param name="parent">Document collection owning the document</param>
        /// <param name="name">Name</param>
        public CDocument(in CDocuments parent, in string name)
            : base(name)
        {
            mDocuments = parent;
            mDocumentTypeSpecified = false;
        }

        /// <summary>
        /// Initializes a new instance of the CDocument class.
        /// </summary>
        /// <param name="parent">Document collection owning the document</param>
        /// <param name="properties">Attributes</param>
        public CDocument(in CDocuments parent, in CProperties properties)
            : base(properties)
        {
            mDocuments = parent;
            mDocumentTypeSpecified = false;
        }

        /// <summary>
        /// Initializes a new instance of the CDocument class.
        /// </summary>
        /// <param name="parent">Document collection owning the document</param>
        /// <param name="name">Name</param>
        /// <param name="docType">Document type</param>
        public CDocument(in CDocuments parent, in string name, in CDocumentType docType)
            : base(name)
        {
            mDocuments = parent;
            mDocumentType = docType;
            mDocumentTypeSpecified = true;

            // write docType ref:

            GetMdFile();

            // GetSection is used here rather than FindSection so that the DocTypeRef section
            // exists before the value is looked up. The next step can then add the value to it.
            CIniSection section = GetDocTypeSection();
            CIniValue val = section.FindValue(DocTypeValueName);
            // An existing DocTypeName value is overwritten in place, so the section never holds
            // two entries for the type. Nothing is saved to disk here. The change stays in the
            // loaded MdFile until something calls SaveMdFile.
            if (val != null)
            {
                val.Value = docType.Name;
            }
            else
            {
                section.AddValue(new CIniValue(DocTypeValueName, docType.Name));
            }
        }

        /// <summary>
        /// Gets addon file name.
        /// </summary>
        /// <param name="ext">Extension</param>
        /// <returns>Addon file name</returns>
        public string GetAddonFileName(in string ext)
        {
            return GetAddonFileName(PhysicalStorage, ext);
        }

        /// <summary>
        /// Gets addon file name.
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="ext">Extension</param>
        /// <returns>Addon filename</returns>
        public string GetAddonFileName(string filename, string ext)
        {
            return base.GetAddonFileName(filename, ext);
        }

        #region Overrides

        /// <summary>
        /// Parent.
        /// </summary>
        public IDocuments Parent
        {
            get {
                AssertParent();
                return mDocuments;
            }
        }

        /// <summary>
        /// Document type.
        /// </summary>
        public IDocumentType DocumentType
        {
            get
            {
                AssertParent();
                if (HasProperty(PropertyType.propIsMirrorItem))
                {
                    return (RemoteItem as IDocument).DocumentType;
                }
                else
                {                    
                    // A specified type that is still null is only trusted if the config has no
                    // classAllDocuments type. If any such type exists, the flag is cleared so the
                    // type is looked up again from the MdFile and the config.
                    if (mDocumentTypeSpecified && mDocumentType == null)
                    {
                        IMetadataConfig config = Folder.Config;
                        if (config != null)
                        {
                            IDocumentTypes documentTypes = config.DocumentTypes;
                            if (documentTypes != null)
                            {
                                for (int i = 0; i < documentTypes.Count; i++)
                                {
                                    IDocumentType documentType = documentTypes[i];
                                    if (documentType != null && documentType.ClassType == DocClassType.classAllDocuments)
                                    {
                                        mDocumentTypeSpecified = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }                    

                    if (!mDocumentTypeSpecified)
                    {
                        mDocumentType = GetDocType();
                        mDocumentTypeSpecified = true;
                    }

                    // If lookup still gives no type, the config file may have changed on disk. In
                    // that case it is reloaded and the lookup runs once more. With a
                    // CMetadataConfig present, the flag is set even when the second lookup also
                    // returns null, so later reads skip GetDocType until the flag is cleared.
                    if (mDocumentType == null)
                    {
                        var cfg = Folder.Config as CMetadataConfig;
                        if (cfg != null)
                        {
                            CLogToFile.Write(eLogType.Info, "CDocument.DocumentType: checking config file changed");
                            if (cfg.ConfigFileHasChanged())
                            {
                                CLogToFile.Write(eLogType.Info, "CDocument.DocumentType: config file changed, refreshing: " + Name);
                                cfg.DoRefresh(true);
                            }
                            mDocumentType = GetDocType();
                            mDocumentTypeSpecified = true;
                        }
                    }

                    return mDocumentType;
                }
            }

            set
            {
                AssertParent();
                // Permission is checked before the comparison, so assigning the same type still
                // fails for a user without canModify.
                EffectiveRights.RequestPermission(PermissionType.canModify);
                if (mDocumentType != value)
                {
                    // Only classAllDocuments types may be assigned, and the type must exist by
                    // name in this folder's config. Null is allowed and clears the reference.
                    if (value != null && value.ClassType != DocClassType.classAllDocuments)
                    {
                        throw new System.Runtime.InteropServices.COMException(Error.InvalidDocumentTypesToAssign());
                    }
                    if (value != null && Config != null && Config.DocumentTypes.Find(value.Name) == null)
                    {
                        throw new System.Runtime.InteropServices.COMException(Error.MDCfgNotFound());
                    }
                    // The MdFile is written first. If the save throws, the cached type and the
                    // flag stay unchanged.
                    UpdateDocTypeReference(value);
                    mDocumentType = value as CDocumentType;
                    mDocumentTypeSpecified = true;
                }
            }
        }

        /// <summary>
        /// Size (in bytes).
        /// </summary>
        public long Size
        {
            get {
                AssertParent();
                AssertVersions();
                // A document with no top version reports size 0 instead of throwing, which
                // CurrentVersion would do.
                if (!mVersions.HasTopVersion())
                {
                    return 0;
                }
                return CurrentVersion.Size;
            }
        }

        /// <summary>
        /// Large size (in bytes).
        /// </summary>
        public ulong SizeLarge
        {
            get {
                AssertParent();
                AssertVersions();
                if (!mVersions.HasTopVersion())
                {
                    return 0;
                }
                return mVersions.GetTopVersion().GetSizeLarge();
            }
        }

        /// <summary>
        /// Last write time.
        /// </summary>
        public override DateTime LastWriteTime
        {
            get
            {
                AssertParent();
                AssertVersions();
                // With no top version this returns DateTime.MinValue instead of throwing.
                if (!mVersions.HasTopVersion())
                {
                    return DateTime.MinValue;
                }
                return CurrentVersion.LastWriteTime;
            }
        }

        /// <summary>
        /// Is document version controlled?
        /// </summary>
        public virtual bool IsVersionControlled
        {
            get {
                return false;
            }
        }

        /// <summary>
        /// Assert versions present.
        /// </summary>
        /// <returns>Versions</returns>
        private IDocVersions AssertVersions()
        {
            AssertParent();
            if (mVersions == null)
            {
                // Versions are created lazily on first use. A null result means the document can't
                // be used, so it throws rather than leaving mVersions null.
                mVersions = CreateVersions();
                if (mVersions == null)
                {
                    throw new System.Runtime.InteropServices.COMException(Error.Failure_InvalidDocumentState());
                }
            }
            return mVersions;
        }

        /// <summary>
        /// Versions.
        /// </summary>
        public virtual IDocVersions Versions
        {
            get
            {
                AssertVersions();
                return mVersions;
            }
        }

        /// <summary>
        /// Current version.
        /// </summary>
        public virtual IDocVersion CurrentVersion
        {
            get {
                AssertParent();
                return GetCurrentVersion();
            }
        }

        /// <summary>
        /// Gets current version.
        /// </summary>
        /// <returns>Current version</returns>
        private IDocVersion GetCurrentVersion()
        {
            AssertVersions();
            if (!mVersions.HasTopVersion())
            {
                throw new System.Runtime.InteropServices.COMException(Error.Failure_NoTopVersion());
            }
            return mVersions.GetTopVersion();
        }

        /// <summary>
        /// Copies document to the specified folder.
        /// </summary>
        /// <param name="Destination">Destination</param>
        /// <param name="Progress">Progress</param>
        /// <param name="NewName">New name</param>
        /// <param name="isRoot"></param>
        public void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName, bool isRoot)
        {
            AssertParent();
            GetTopVersion().CopyTo(Destination, Progress, NewName);
        }

        /// <summary>
        /// Copies document to the specified folder.
        /// </summary>
        /// <param name="Destination">Destination</param>
        /// <param name="Progress">Progress</param>
        /// <param name="NewName">New name</param>
        public override void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName)
        {
            AssertParent();
            GetTopVersion().CopyTo(Destination, Progress, NewName);
        }

        /// <summary>
        /// Copies document to the specified folder.
        /// </summary>
        /// <param name="Destination">Destination</param>
        /// <param name="Progress">Progress</param>
        /// <param name="IncludeTypes">Types to include</param>
        /// <param name="NewName">New name</param>
        public override void CopyTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName)
        {
            AssertParent();
            GetTopVersion().CopyTo2(Destination, Progress, IncludeTypes, NewName);
        }

        /// <summary>
        /// Copies document to the specified folder.
        /// </summary>
        /// <param name="Destination">Destination</param>
        /// <param name="Progress">Progress</param>
        /// <param name="IncludeTypes">Types to include</param>
        /// <param name="NewName">New name</param>
        /// <param name="CopyChilds">Copy children?</param>
        public override void CopyTo3(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName, bool CopyChilds)
        {
            throw new NotImplementedException("CDocument.CopyTo3");
        }

        /// <summary>
        /// Refresh.
        /// </summary>
        /// <param name="doNotify">Do notify?</param>
        /// <param name="fullRefresh">Full refresh?</param>
        public override void Refresh2(bool doNotify, bool fullRefresh)
        {
            throw new NotImplementedException("CDocument.Refresh2");
        }

        /// <summary>
        /// Owner group.
        /// </summary>
        /// <returns>Owner group</returns>
        public override string GetOwnerGroup()
        {
            throw new NotImplementedException("CDocument.GetOwnerGroup");
        }        

        /// <summary>
        /// Moves document to the specified destination folder.
        /// </summary>
        /// <param name="Destination">Destination</param>
        /// <param name="Progress">Progress</param>
        public override void MoveTo(IFolder Destination, IProgressMeter Progress)
        {
            AssertParent();
            // A read-only document asks the user with a modal Yes/No box before moving. Any answer
            // other than Yes cancels silently. Because of this, the method needs a UI thread.
            if (ReadOnly)
            {
                var buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(Error.FileReadOnly(), Error.Error_Title(), buttons);
                if (result != DialogResult.Yes)
                {                    
                    return;
                }
            }
            EffectiveRights.RequestPermission(PermissionType.canRead);
            EffectiveRights.RequestPermission(PermissionType.canDelete);
            if (DoMoveTo(Destination, Progress))
            {
                // If the user aborted during the move, the source is kept and its read-only state
                // is left unchanged.
                if (Progress != null && Progress.ShouldAbort)
                {
                    return;
                }
                // The read-only flag is carried over to the moved item. The source flag is then
                // cleared so that Delete below does not fail with Locked.
                if (ReadOnly)
                {
                    IFolderItem existing = Destination.FindFolderOrDocument(Name);
                    if (existing != null)
                    {
                        existing.ReadOnly = true;
                        ReadOnly = false;
                    }
                }
                // The source is only deleted once a file exists at the destination. The path is
                // built by plain concatenation, so Destination.FullName must end with a separator.
                if (File.Exists(Destination.FullName + Name))
                {
                    Delete(true);
                }
            }
        }

        /// <summary>
        /// Moves document to the specified destination folder.
        /// </summary>
        /// <param name="destination">Destination</param>
        /// <param name="progress">Progress</param>
        private bool DoMoveTo(in IFolder destination, in IProgressMeter progress)
        {
            AssertParent();
            return GetTopVersion().DoMoveTo(destination, progress);
        }

        /// <summary>
        /// Moves document to the specified destination folder.
        /// </summary>
        /// <param name="Destination">Destination</param>
        /// <param name="Progress">Progress</param>
        /// <param name="IncludeTypes">Types to include in move</param>
        /// <param name="Options">Move options</param>
        public override void MoveTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, long Options)
        {
            throw new NotImplementedException("CDocument.MoveTo2");
        }

        /// <summary>
        /// Ensure that this object has a parent.
        /// </summary>
        public override void AssertParent()
        {
            if (mDocuments == null)
            {
                throw new System.Runtime.InteropServices.COMException(Error.AssertParent());
            }
        }

        /// <summary>
        /// Comments.
        /// </summary>
        public virtual IDocComments Comments
        {
            get {
                throw new NotImplementedException("comments");
            }
        }

        /// <summary>
        /// Locked by.
        /// </summary>
        public virtual IUser LockedBy
        {
            get {
                return null;
            }
        }

        /// <summary>
        /// Locked time.
        /// </summary>
        public virtual DateTime LockedTime
        {
            get {
                AssertParent();
                return GetLockedTime();
            }
        }

        /// <summary>
        /// Gets locked time.
        /// </summary>
        /// <returns>Locked time</returns>
        private DateTime GetLockedTime()
        {
            throw new NotImplementedException("locked time");
        }

        /// <summary>
        /// Locks document.
        /// </summary>
        public virtual void Lock()
        {
            throw new NotImplementedException("lock");
        }

        /// <summary>
        /// Unlocks document.
        /// </summary>
        public virtual void Unlock()
        {
            throw new NotImplementedException("unlock");
        }

        #endregion

        /// <summary>
        /// Sets document properties read from file.
        /// </summary>
        /// <param name="fi">File info</param>
        /// <param name="notify">Notify?</param>
        public void Set(in FileInfo fi, bool notify)
        {
            CProperties properties = new CProperties(fi, FolderItemType.fldritemDocument);
            SetProperties(properties, notify);

            AssertVersions();
            // Properties are applied before the top version is updated, and the file length goes
            // only to the version. AssertVersions may throw if the versions can't be created.
            mVersions.GetTopVersion().Set(properties, fi.Length, notify);
        }

        /// <summary>
        /// Sets document properties; forces document type update IF docType param is non NULL (otherwise, doc type information will be fetched lazily).
        /// </summary>
        /// <param name="properties">Properties to set</param>
        /// <param name="docType">Document type</param>
        public void Set(in CProperties properties, in CDocumentType docType)
        {
            SetProperties(properties, true);
            // Unlike the DocumentType setter, this does not write the MdFile. A non-null docType
            // sets mDocumentTypeSpecified. A null docType also replaces any cached type.
            if (mDocumentType != docType)
            {
                mDocumentType = docType;
            }
            if (docType != null)
            {
                mDocumentTypeSpecified = true;
            }
        }

        /// <summary>
        /// Gets file time.
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <returns>File time or min date</returns>
        public static DateTime GetFileTime(in String filename)
        {
            try
            {
                FileInfo fi = new FileInfo(filename);
                // A missing file and any failure while reading both return DateTime.MinValue.
                // Callers treat that value as "no file".
                if (fi.Exists)
                {
                    return fi.LastWriteTime;
                }
                return DateTime.MinValue;
            }
            catch (Exception ex)
            {
                CLogToFile.Write(eLogType.Exception, "CDocument.GetFileTime: " + ex.Message);
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Document addons.
        /// </summary>
        public virtual IDocumentAddons Addons
        {
            get
            {
                AssertParent();
                EffectiveRights.RequestPermission(PermissionType.canRead);
                return CurrentVersion.Addons;
            }
        }

        /// <summary>
        /// Gets item type.
        /// </summary>
        /// <returns>Item type</returns>
        public override FolderItemType DoGetItemType()
        {
            return FolderItemType.fldritemDocument;
        }

        /// <summary>
        /// Gets parent object (interal).
        /// </summary>
        /// <returns>Parent (internal)</returns>
        public override CFolderItem GetParentO()
        {
            return mDocuments.GetParentO();
        }

        /// <summary>
        /// Gets parent object (external).
        /// </summary>
        /// <returns>Parent (external)</returns>
        public override IFolderItem GetParentI()
        {
            return mDocuments.Parent;
        }

        /// <summary>
        /// Creates metadata for this object.
        /// </summary>
        /// <returns>Metadata</returns>
        public override CMetadata CreateMetadata()
        {
            CDocVersion version = GetTopVersion();
            return new CDocumentMetadata(version);
        }

        /// <summary>
        /// Prepare for rename.
        /// </summary>
        /// <param name="newName">New name</param>
        public override void BeforeRename(in string newName)
        {
        }

        /// <summary>
        /// Behavior after object has been renamed.
        /// </summary>
        /// <param name="oldName">Old name</param>
        public override void AfterRename(in string oldName)
        {
        }

        /// <summary>
        /// Behavior when object has changed.
        /// </summary>
        /// <param name="changedFields">Changed fields</param>
        public override void OnChanged(uint changedFields)
        {
            // Bit 1 of changedFields is taken as the name-change flag. Other bits are ignored
            // here.
            if ((changedFields & 1u) == 1u)
            {
                CDocumentEvents.FireDocumentRenamed(this);
            }
        }

        /// <summary>
        /// Gets document version.
        /// </summary>
        /// <returns>Document version</returns>
        private CDocVersion GetTopVersion()
        {
            AssertVersions();
            return mVersions.GetTopVersion();
        }

        /// <summary>
        /// Name suffix.
        /// </summary>
        /// <returns>Name suffix</returns>
        public string GetNameSuffix()
        {
            return Path.GetExtension(GetProperties().mName);
        }

        /// <summary>
        /// Does object have property?
        /// </summary>
        /// <param name="Property">Property</param>
        /// <returns><b>true</b> or <b>false</b></returns>
        public override bool HasProperty(PropertyType Property)
        {
            switch (Property)
            {
                case PropertyType.propHistory:
                    // History is reported if this document's type has a history link. Otherwise it
                    // falls back, for users allowed to read the config, to the built-in
                    // classAllDocuments type's link.
                    if (mDocumentType != null && mDocumentType.HistoryLink != null)
                    {
                        return true;
                    }
                    if (EffectiveRights.HasPermission(PermissionType.canReadConfig))
                    {
                        IMetadataConfig config = Config;
                        if (config != null)
                        {
                            CDocumentTypes documentTypes = config.DocumentTypes as CDocumentTypes;
                            if (documentTypes != null && documentTypes.BuiltIn(DocClassType.classAllDocuments).HistoryLink != null)
                            {
                                return true;
                            }
                        }
                    }
                    break;

                case PropertyType.propChildDocLinks:
                    return mDocumentType != null;
            }

            return base.HasProperty(Property);
        }

        /// <summary>
        /// Checks out document.
        /// </summary>
        /// <param name="Mode">Check out mode</param>
        /// <param name="IncludeLinkedDocuments">Include linked documents?</param>
        /// <param name="Progress">Progress</param>
        /// <returns>Local checked out document</returns>
        public virtual IDocument CheckOut(CheckOutMode Mode, bool IncludeLinkedDocuments, IProgressMeter Progress)
        {
            throw new NotImplementedException("Check Out");
        }

        /// <summary>
        /// Checks in document.
        /// </summary>
        /// <param name="AsNewVersion">Check in as new version?</param>
        /// <param name="KeepLocked">Keep locked?</param>
        /// <param name="Progress">Progress (ignored)</param>
        /// <param name="UpdateLinks">Update links?</param>
        public virtual void CheckIn(bool AsNewVersion, bool KeepLocked, IProgressMeter Progress, bool UpdateLinks)
        {
            throw new NotImplementedException("Check In");
        }

        /// <summary>
        /// Refresh item.
        /// </summary>
        public override void Refresh()
        {
            RefreshRights();
        }

        private void RefreshRights()
        {
            IEffectiveRights geto = EffectiveRights;
            if (geto != null)
            {
                geto.Refresh();
            }
        }

        /// <summary>
        /// Renames document.
        /// </summary>
        /// <param name="name">New name</param>
        public override void DoPutName(in string name)
        {
            string NewName;
            CDocumentType documentType;
            int dummy;
            // The new path keeps the old directory and swaps only the last segment. For example,
            // "D:\arc\a.dwg" renamed to "b.dwg" becomes "D:\arc\b.dwg".
            string oldFilename = PhysicalStorage;
            NewName = oldFilename;
            dummy = NewName.LastIndexOf(GetPathSeparator());
            if (dummy >= 0)
            {
                NewName = NewName.Substring(0, dummy + 1) + name;
            }
            else
            {
                NewName = name;
            }
            // The main file is moved before the add-on files. If the move throws, nothing else has
            // been renamed.
            MoveFile(oldFilename, NewName);
            if (Config != null)
            {
                // DocumentType is read after the move, so any lazy lookup already sees the new
                // file. If the new name breaks the type's naming rule, the type is looked up again
                // on next access.
                documentType = DocumentType as CDocumentType;
                if (documentType != null)
                {
                    if (documentType.NameRule != null)
                    {
                        CMetadataConfig cfgo = Config as CMetadataConfig;
                        if (cfgo.HasNk1NamingConvention && !documentType.NameRule.IsValidName(NewName))
                        {
                            mDocumentTypeSpecified = false;
                        }
                    }
                }
            }
            // Add-on files are located from the current PhysicalStorage and moved to names based
            // on the new path. Files that don't exist are skipped.
            RenameAddonFile(NewName, CMdFile.FileExt, false);
            RenameAddonFile(NewName, ".mdfile", false);
            RenameAddonFile(NewName, CDocLinks.FileExt, false);
            // Addons needs canRead and a current version. Without them the rename fails after the
            // main file has already been moved.
            foreach (IDocumentAddon addon in Addons)
            {
                RenameAddonFile(NewName, addon.Extension, false);
            }
        }

        private void MoveFile(in string source, in string destination)
        {
            File.Move(source, destination);
        }

        private void RenameAddonFile(in string newName, in string ext, bool flag)
        {
            string oldfn = GetAddonFileName(ext);
            if (File.Exists(oldfn))
            {
                string newfn = GetAddonFileName(newName, ext);
                MoveFile(oldfn, newfn);
            }
        }

        /// <summary>
        /// Updates document type reference in MdFile.
        /// </summary>
        /// <param name="docType">Document type</param>
        private void UpdateDocTypeReference(IDocumentType docType)
        {
            CMdFile mdFile = GetMdFile();
            // GetValue is used here while other code uses FindValue and AddValue. The result is
            // changed and the MdFile is saved at once with SaveMdFile(true).
            CIniValue value = GetDocTypeSection().GetValue(DocTypeValueName);
            if (docType != null)
            {
                value.Value = docType.Name;
            }
            else
            {
                value.Value = string.Empty;
            }
            mdFile.SaveMdFile(true);
        }

        /// <summary>
        /// Gets doctype reference section.
        /// </summary>
        /// <returns>Doctype reference section</returns>
        private CIniSection FindDocTypeSection()
        {
            return GetMdFile().FindSection(DocTypeSectionName);
        }

        /// <summary>
        /// Gets document type.
        /// </summary>
        /// <returns>Document type</returns>
        private CDocumentType GetDocType()
        {
            IDocumentType DocType;
            var cfgo = Folder.Config as CMetadataConfig;
            if (cfgo != null)
            {                
                String name = Name;
                string typeName = string.Empty;
                GetMdFile();
                // An unreadable MdFile returns null, with no type lookup.
                if (mMdFile.CanRead())
                {
                    CIniSection section = mMdFile.FindSection(DocTypeSectionName);
                    if (section != null)
                    {
                        CIniValue value = section.FindValue(DocTypeValueName);
                        if (value != null)
                        {
                            typeName = value.Value;
                        }
                    }
                    // The matching call takes this flag by reference. It starts as "MdFile not
                    // writable" and may be changed by the call.
                    bool dummy = !mMdFile.CanWrite();
                    if (cfgo.ConfigFileHasChanged())
                    {
                        CLogToFile.Write(eLogType.Info, "CDocument.GetDocType: config file was changed");
                        cfgo.DoRefresh(true);
                    }
                    DocType = cfgo.DocumentTypes.GetMatchingType(Folder, name, typeName, ref dummy);
                    // The matched type name is written back only when it differs from the stored
                    // name and the MdFile is not read-only. This keeps later lookups consistent
                    // without rewriting the file on every read.
                    if (DocType != null && typeName != DocType.Name && !mMdFile.GetIsReadOnly())
                    {
                        CIniValue dtValue = GetDocTypeSection().FindValue(DocTypeValueName);
                        if (dtValue == null)
                        {
                            GetDocTypeSection().AddValue(new CIniValue(DocTypeValueName, DocType.Name));
                        }
                        else
                        {
                            dtValue.Value = DocType.Name;
                        }

                        mMdFile.SaveMdFile(true);
                    }
                    return DocType as CDocumentType;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets MDFile section where the doctype is referenced.
        /// </summary>
        /// <returns>Section</returns>
        private CIniSection GetDocTypeSection()
        {
            return GetMdFile().GetSection(DocTypeSectionName);
        }

        /// <summary>
        /// Changes "Read only" status.
        /// </summary>
        /// <param name="value">Read only?</param>
        public override void DoPutReadOnly(bool value)
        {
            try
            {
                string fn = PhysicalStorage;
                SetReadOnlyAttributes(fn, value);
                // The MdFile is only updated if it was already loaded on this object. Any failure
                // is logged and swallowed, so the caller sees no error.
                if (mMdFile != null)
                {
                    string mdfn = mMdFile.GetMdFileName();
                    if (mMdFile.Exists)
                    {
                        SetReadOnlyAttributes(mdfn, value);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogToFile.Write(eLogType.Exception, "CDocument.SetReadOnlyAttributes: " + ex.Message);
            }
        }

        /// <summary>
        /// Gets the raw MDFile (if associated with a document).
        /// </summary>
        /// <returns>Raw MDFile</returns>
        public CMdFile GetRawMdFile()
        {
            return mMdFile;
        }

        /// <summary>
        /// Gets physical storage.
        /// </summary>
        /// <returns>Physical storage</returns>
        public override String DoGetPhysicalStorage()
        {
            // The path is the parent's storage path, a separator and the name. It is recomputed on
            // every call, so a rename changes it right away.
            return GetParentO().PhysicalStorage + GetPathSeparatorW() + Name;
        }

        /// <summary>
        /// Gets this object.
        /// </summary>
        /// <returns>This object</returns>
        public override IFolderItem GetThis()
        {
            return this;
        }

        /// <summary>
        /// Copies contents.
        /// </summary>
        /// <param name="dest">Destination</param>
        public void CopyContents(in CDocument dest)
        {
            File.Copy(FullName, dest.FullName);
        }
        
        /// <summary>
        /// Deletes object.
        /// </summary>
        /// <param name="recursive">Recursive?</param>
        public override void DoDelete(bool recursive)
        {
            // Read-only documents can't be deleted. MoveTo clears the flag before calling Delete.
            if (ReadOnly)
            {
                throw new System.Runtime.InteropServices.COMException(Error.Locked());
            }
            // Files are only removed if the document was actually in its collection. Otherwise the
            // call does nothing.
            if (mDocuments.Remove((IDocument)this))
            {
                // Add-on deletion reads Addons, which requires canRead and a current version,
                // before the main file is deleted.
                foreach (IDocumentAddon addon in Addons)
                {
                    addon.Delete();
                }
                GetMdFile();
                File.Delete(mMdFile.GetMdFileName());
                String ext = ".addoninfo";
                File.Delete(GetAddonFileName(ext));
                File.Delete(GetAddonFileName(CDocLinks.FileExt));
                ext = ".mdfile";
                File.Delete(GetAddonFileName(ext));
                File.Delete(PhysicalStorage);
            }            
        }
    }
}
