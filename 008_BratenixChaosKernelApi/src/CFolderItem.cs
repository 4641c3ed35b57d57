/*
 * Abstract base for items held in a folder tree; it implements IFolderItem on top of a CProperties
 * record and abstract hooks that subclasses fill in. Most public members call AssertParent first,
 * then either read mProperties or forward to the parent returned by GetParentO, so the connection,
 * document manager, config, project root and path separator all come from up the chain. Effective
 * rights, metadata and the owner are created on first use and cached. Delete, rename and read-only
 * changes ask the effective rights for a permission before changing anything. Renames and
 * read-only changes call the subclass hook first, then update mProperties, then report a bit mask
 * through OnChanged.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public abstract partial class CFolderItem : IFolderItem
    {
        #region Private Fields
        /// <summary>
        /// Filled on the first read of EffectiveRights; Refresh refreshes it once it exists.
        /// </summary>
        private CEffectiveRights mEffectiveRights = null;
        private CMetadata mMetadata = null;
        /// <summary>
        /// Checked in Refresh: it is refreshed while the caller may still read permissions,
        /// otherwise it is destroyed.
        /// </summary>
        private CPermissions mPermissions = null;
        /// <summary>
        /// Owner cache filled by DoGetOwner; Refresh clears it so the next Owner read fetches it
        /// again.
        /// </summary>
        private CUser mUser = null;
        #endregion

        public const char EXT_SEPARATOR_CH = '.';
        public abstract IFolderItem GetParentI();
        public abstract FolderItemType DoGetItemType();
        public abstract void DoPutReadOnly(bool value);
        public abstract void OnChanged(UInt32 changedFields);
        public abstract CFolderItem GetParentO();
        public abstract void DoPutName(in string name);
        public abstract CEffectiveRights CreateEffectiveRights();
        public abstract void AssertParent();
        public abstract void CopyTo(
            IFolder Destination,
            IProgressMeter Progress,
            string NewName);
        public abstract void MoveTo(
            IFolder Destination,
            IProgressMeter Progress);
        public abstract void CopyTo2(
            IFolder Destination,
            IProgressMeter Progress,
            CopyIncludeTypes IncludeTypes,
            string NewName);
        public abstract void MoveTo2(
            IFolder Destination,
            IProgressMeter Progress,
            CopyIncludeTypes IncludeTypes,
            Int64 Options);
        public abstract void CopyTo3(
            IFolder Destination,
            IProgressMeter Progress,
            CopyIncludeTypes IncludeTypes,
            string NewName,
            bool CopyChilds);
        public abstract string GetOwnerGroup();
        public abstract void Refresh2(
            bool doNotify,
            bool fullRefresh);
        public abstract string DoGetPhysicalStorage();
        public abstract IFolderItem GetThis();

        #region Public Fields
        /// <summary>
        /// Holds the name, short name, times and read-only flag that the property getters return
        /// directly.
        /// </summary>
        public CProperties mProperties = new CProperties();
        #endregion

        /// <summary>
        /// A new item starts with its short name equal to its name, both times at DateTime.MinValue
        /// and read-only off.
        /// </summary>
        public CFolderItem(in string name)
        {
            mProperties.mName = name;
            mProperties.mShortName = name;
            mProperties.mCreationTime = DateTime.MinValue;
            mProperties.mLastWriteTime = DateTime.MinValue;
            mProperties.mReadOnly = false;
        }

        /// <summary>
        /// Copies the five fields one by one into this item's own mProperties instead of storing
        /// the passed object.
        /// </summary>
        public CFolderItem(in CProperties properties)
        {
            mProperties.mName = properties.mName;
            mProperties.mShortName = properties.mShortName;
            mProperties.mLastWriteTime = properties.mLastWriteTime;
            mProperties.mCreationTime = properties.mCreationTime;
            mProperties.mReadOnly = properties.mReadOnly;
        }

        public CFolderItem(in CFolderItem other)
        {
            mProperties = other.mProperties;
        }

        /// <summary>  
        ///  Property parent folder item.
        /// </summary>
        public virtual IFolderItem ParentItem
        {
            get
            {
                AssertParent();
                return GetParentI();
            }
        }

        /// <summary>  
        ///  Returns the document manager associated with this object.
        /// </summary>
        public virtual IDocManager DocManager
        {
            get
            {
                AssertParent();
                return GetParentO().DocManager;
            }
        }

        /// <summary>  
        ///  Returns the connection associated with this object.
        /// </summary>
        public virtual IConnection Connection
        {
            get
            {
                AssertParent();
                return GetParentO().Connection;
            }
        }

        /// <summary>  
        ///  Gets the metadata config object.
        /// </summary>
        public virtual IMetadataConfig Config
        {
            get
            {
                AssertParent();
                return GetParentO().Config;
            }
        }

        /// <summary>  
        ///  Property returns the full unique path of the item.
        ///  Can be used to rename documents and folders.
        /// </summary>
        public virtual string FullName
        {
            get
            {
                AssertParent();
                // Joins the two strings with no separator in between, so any separator must
                // already end the parent's FullName; e.g. parent "docs/" and name "a.txt" give
                // "docs/a.txt".
                return this.GetParentO().FullName + this.Name;
            }
        }

        /// <summary>  
        ///  Property returns the type information of the docitem.
        /// </summary>
        public virtual FolderItemType ItemType
        {
            get
            {
                AssertParent();
                return this.DoGetItemType();
            }
        }

        /// <summary>
        ///  This method creates or obtain access to the metadata of the object. 
        /// </summary>
        public virtual IMetadata GetMetadata(bool autoOpen = true)
        {
            AssertParent();

            // The permission is checked on every call, even when the metadata is already cached.
            EffectiveRights.RequestPermission(PermissionType.canReadMetadata);

            // Open runs only on the call that creates the object; if that first call passed
            // autoOpen false, later calls return the cached instance without opening it.
            if (mMetadata == null)
            {
                // The base CreateMetadata throws NotImplementedException, so metadata is only
                // available from subclasses that override it.
                mMetadata = CreateMetadata();

                if (mMetadata == null)
                    throw new COMException(mXL[524]);

                if (autoOpen)
                    mMetadata.Open();
            }
            return mMetadata;
        }

        /// <summary>  
        ///  Property returns a metadata interface that give access to meta information and metrics data.
        /// </summary>
        public virtual IMetadata Metadata
        {
            get
            {
                // Forces creation and, on first use, opening; the cached field is then returned
                // directly.
                GetMetadata(true);
                return this.mMetadata;
            }
        }

        /// <summary>
        /// Appends ext and inserts EXT_SEPARATOR_CH only when ext is non-blank and does not already
        /// start with it: ("notes","txt") and ("notes",".txt") both give "notes.txt", while
        /// ("notes","") gives "notes".
        /// </summary>
        public string GetAddonFileName(string filename, string ext)
        {
            if (string.IsNullOrWhiteSpace(ext) == false
                && ext[0] != EXT_SEPARATOR_CH)
            {
                filename += EXT_SEPARATOR_CH;
            }
            return filename + ext;
        }

        /// <summary>  
        ///  This method throws an exception on anything other than folders.
        /// </summary>
        public virtual IPermissions Permissions
        {
            get
            {
                throw new NotImplementedException(mXL[560]);
            }
        }

        /// <summary>  
        ///  This property will return the effective rights for the item.
        /// </summary>
        public virtual IEffectiveRights EffectiveRights
        {
            get
            {
                AssertParent();

                // Created once; a null from CreateEffectiveRights is reported as a COMException,
                // and Open runs only on that first creation.
                if (this.mEffectiveRights == null)
                {
                    this.mEffectiveRights = CreateEffectiveRights();

                    if (this.mEffectiveRights == null)
                        throw new COMException(mXL[500]);

                    this.mEffectiveRights.Open();
                }
                return this.mEffectiveRights;
            }
        }

        /// <summary>  
        ///  Property retrieves the owner (CUser) of the article.
        /// </summary>
        public virtual IUser Owner
        {
            get
            {
                AssertParent();

                if (mUser == null)
                {
                    // The base DoGetOwner throws NotImplementedException, so Owner only works in
                    // subclasses that override it.
                    mUser = DoGetOwner();

                    if (mUser == null)
                        throw new COMException(mXL[588]);
                }
                return mUser;
            }
        }

        public virtual CUser DoGetOwner()
        {
            throw new NotImplementedException(mXL[542]);
        }

        /// <summary>  
        ///  Reports the physical location of the artifact.
        /// </summary>
        public virtual string PhysicalStorage
        {
            get
            {
                AssertParent();
                return this.DoGetPhysicalStorage();
            }
        }

        /// <summary>  
        ///  Reports the project root folder to whence this artifact came.
        /// </summary>
        public virtual IFolder ProjectRoot
        {
            get
            {
                AssertParent();
                return GetParentO().ProjectRoot;
            }
        }

        /// <summary>  
        ///  Property for the logging interface; not available on this item.
        /// </summary>
        public virtual ILog Log
        {
            get
            {
                throw new NotImplementedException(mXL[363]);
            }
        }

        /// <summary>  
        ///  Method deletes the folder item.
        /// </summary>
        public void Delete(bool Recursive)
        {
            // Order matters: the permission check comes before any hook, and if DoDelete throws,
            // AfterDelete and Destroy are skipped.
            this.AssertParent();
            this.EffectiveRights.RequestPermission(PermissionType.canDelete);
            this.BeforeDelete();
            this.DoDelete(Recursive);
            this.AfterDelete();
            // Destroy runs with its default arguments (not from a destructor, not from the parent)
            // once the item has been deleted.
            Destroy();
        }

        public virtual void BeforeDelete()
        {

        }

        public virtual void AfterDelete()
        {

        }

        public virtual void Destroy(bool dtorCall = false, bool fromParent = false)
        {

        }

        public virtual void DoDelete(bool Recursive)
        {
            throw new NotImplementedException(mXL[362]);
        }

        public virtual string GetRelativePath(IFolderItem RelativeTo)
        {
            AssertParent();
            return GetParentO().GetRelativePath(RelativeTo);
        }

        public virtual void Refresh()
        {
            // Only caches that already exist are refreshed.
            if (mEffectiveRights != null)
                mEffectiveRights.Refresh();

            if (mPermissions != null)
            {
                // Reading EffectiveRights here creates the rights object if it was not cached yet.
                if (EffectiveRights.HasPermission(PermissionType.canReadPermissions) == true)
                    mPermissions.Refresh();
                else
                    mPermissions.Destroy(false);
            }
            // Dropping the owner cache makes the next Owner read call DoGetOwner again.
            mUser = null;
        }

        /// <summary>
        /// The base logging overloads ignore the message id and strings.
        /// </summary>
        public virtual void AddToLog(UInt32 msgId)
        {

        }
        public virtual void AddToLog(UInt32 msgId, in string s1)
        {

        }
        public virtual void AddToLog(UInt32 msgId, in string s1, in string s2)
        {

        }
        public virtual void AddToLog(UInt32 msgId, in string s1, in object s2)
        {

        }

        public virtual IFolder Folder
        {
            get
            {
                AssertParent();
                return GetParentO().Folder;
            }
        }

        /// <summary>  
        ///  Property returns the name of the artifact relative to its owning folder.
        /// </summary>
        public virtual string Name
        {
            get
            {
                AssertParent();
                return this.mProperties.mName;
            }
            set
            {
                AssertParent();
                EffectiveRights.RequestPermission(PermissionType.canRename);
                // Uses ordinal string inequality, so a change of case only, such as "Doc" to
                // "doc", still counts as a rename.
                if (mProperties.mName != value)
                {
                    string oldName = this.mProperties.mName;
                    // Hook order: BeforeRename sees the new name, DoPutName applies it, mName is
                    // updated only if that returned normally, AfterRename gets the old name, the
                    // short name is cleared and bit 1 is reported.
                    BeforeRename(value);
                    DoPutName(value);
                    mProperties.mName = value;
                    AfterRename(oldName);
                    NameHasBeenChanged();
                    OnChanged(1u);
                }
            }
        }

        /// <summary>  
        ///  Property returns and sets the read-only state of the item. 
        /// </summary>
        public virtual bool ReadOnly
        {
            get
            {
                AssertParent();
                EffectiveRights.RequestPermission(PermissionType.canRead);
                return this.mProperties.mReadOnly;
            }
            set
            {
                AssertParent();
                EffectiveRights.RequestPermission(PermissionType.canModify);
                if (mProperties.mReadOnly != value)
                {
                    // The subclass applies the change first; mReadOnly and the change report (bit
                    // 8) follow only if DoPutReadOnly returns normally.
                    this.DoPutReadOnly(value);
                    mProperties.mReadOnly = value;
                    this.OnChanged(8u);
                }
            }
        }

        /// <summary>  
        ///  Property returns the date the item was created. 
        /// </summary>
        public virtual DateTime CreationTime
        {
            get
            {
                AssertParent();
                return this.mProperties.mCreationTime;
            }
        }

        /// <summary>  
        ///  Read-only property returns date and time the item was last modified. 
        ///  This is the only time that is saved on the database. 
        /// </summary>
        public virtual DateTime LastWriteTime
        {
            get
            {
                AssertParent();
                return mProperties.mLastWriteTime;
            }
        }

        /// <summary>
        ///  A way to get properties from the base.
        /// </summary>
        public CProperties GetProperties()
        {
            return this.mProperties;
        }

        public void SetProperties(CProperties properties, bool notify)
        {
            // The result of Compare is used as the changed-field mask for OnChanged; zero leaves
            // both the stored properties and listeners untouched. Unlike the setters, no
            // permission check or subclass hook runs.
            UInt32 changedFields = mProperties.Compare(properties);
            if (changedFields > 0)
            {
                mProperties = properties;

                if (notify)
                    this.OnChanged(changedFields);
            }
        }

        /// <summary>
        ///  A way to set the name.
        /// </summary>
        public void SetName(in string name, bool notify)
        {
            // Skips the permission check and the rename hooks that the Name setter runs, but still
            // clears the short name and can report bit 1.
            if (mProperties.mName != name)
            {
                mProperties.mName = name;

                NameHasBeenChanged();

                if (notify)
                    this.OnChanged(1u);
            }
        }

        public string GetPathSeparator()
        {
            return this.GetPathSeparatorW();
        }

        public virtual string GetPathSeparatorW()
        {
            // Forwarded to the parent on every call, without the AssertParent check most members
            // make.
            return GetParentO().GetPathSeparatorW();
        }

        public virtual bool HasProperty(PropertyType Property)
        {
            switch (Property)
            {
                case PropertyType.propFullName:
                case PropertyType.propLastWriteTime:
                case PropertyType.propMetadata:
                case PropertyType.propPhysicalStorage:
                case PropertyType.propCanBeMoved:
                case PropertyType.propCanBeCopied:
                    return true;

                case PropertyType.propLog:
                case PropertyType.propOwner:
                case PropertyType.propPermissions:
                case PropertyType.propIsRemoteStorage:
                    return false;

                case PropertyType.propIsMirrorItem:
                    return false;

                // Read-only counts as supported only when Connection is null; reading Connection
                // also runs AssertParent and asks the parent.
                case PropertyType.propReadOnly:
                    if (Connection != null)
                        return false;
                    return true;

                // Any property not listed above is reported as unsupported.
                default:
                    return false;
            }
        }

        public virtual IFolderItem MirrorItem
        {
            get
            {
                throw new NotImplementedException(mXL[387]);
            }
            set
            {
                throw new NotImplementedException(mXL[356]);
            }
        }

        public virtual IFolderItem RemoteItem
        {
            get
            {
                throw new NotImplementedException(mXL[361]);
            }
            set
            {
                throw new NotImplementedException(mXL[537]);
            }
        }

        public virtual void NameHasBeenChanged()
        {
            // After a rename the short name is empty, so ShortName returns an empty string until
            // something sets it again.
            mProperties.mShortName = string.Empty;
        }

        public virtual void ResetMirrorItem()
        {
            throw new NotImplementedException(mXL[351]);
        }

        public virtual void ResetRemoteItem()
        {
            throw new NotImplementedException(mXL[495]);
        }

        public virtual string ShortName
        {
            get
            {
                AssertParent();
                return mProperties.mShortName;
            }
        }

        public virtual void BeforeRename(in string newName)
        {

        }

        public virtual void AfterRename(in string oldName)
        {

        }

        public void SetReadOnlyAttributes(in string filename, bool val)
        {
            // Only the ReadOnly bit changes and the others are kept: Archive|ReadOnly with val
            // false becomes Archive, and Archive with val true becomes Archive|ReadOnly.
            FileAttributes attribs = File.GetAttributes(filename);
            eLogType type = eLogType.Info;
            string x = mXL[479] + filename;
            // The log entry is written before the change, so it appears even if SetAttributes then
            // fails.
            CLogToFile.Write(type, x);
            if (val)
                attribs |= FileAttributes.ReadOnly;
            else
                attribs &= ~FileAttributes.ReadOnly;

            File.SetAttributes(filename, attribs);
        }

        public virtual CFolder GetFolderO()
        {
            return this.GetParentO().GetFolderO();
        }

        public virtual CMetadata CreateMetadata()
        {
            throw new NotImplementedException(mXL[468]);
        }
    }
}
