/*
 * Gives a metadata object access to its revision history. The revisions and revision types are
 * created on first access, opened once and cached, and the persistent data sits in the parent's
 * metadata file, reached through GetMdFile. Every read of Revisions requests canReadMetadata,
 * while Types needs no right. Refresh reloads the metadata file before refreshing any loaded
 * revisions, and Save saves loaded revisions before writing the file. IsModified combines a local
 * flag with the loaded revisions' state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CRevHistory : IRevHistory
    {
        /// <summary>
        /// Created lazily by the Types getter; GetTypesO assigns it as well.
        /// </summary>
        private CRevHistoryTypes mRevHistoryTypes = null;
        private CMetadata mParent;
        /// <summary>
        /// Null until Revisions is first read; IsModified, Refresh and Save skip it while it is
        /// null.
        /// </summary>
        private CRevHistoryRevisions mRevHistoryRevisions = null;
        private bool mModifFlag;

        public CRevHistory(in CMetadata parent)
        {
            this.mParent = parent;
            mModifFlag = false;
        }

        private void CheckDestroyed()
        {
            if (this.mParent == null)
            {
                throw new COMException(Sr.eObjDestoyed());
            }
        }

        public IMetadata Parent
        {
            get
            {
                this.CheckDestroyed();
                return this.mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                this.CheckDestroyed();
                return this.mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                this.CheckDestroyed();
                return this.mParent.Connection;
            }
        }

        public bool IsModified
        {
            get
            {
                this.CheckDestroyed();
                if (mModifFlag) return true;
                if (mRevHistoryRevisions != null && mRevHistoryRevisions.IsModified) return true;
                return false;
            }
            // The setter changes only the local flag; it cannot clear modifications held inside
            // the revisions object.
            set => mModifFlag = value;
        }

        public IRevHistoryRevisions Revisions
        {
            get
            {
                this.CheckDestroyed();
                // Permission is requested on every read, even when the revisions are already
                // cached.
                this.EffectiveRights.RequestPermission(PermissionType.canReadMetadata);

                if (this.mRevHistoryRevisions == null)
                {
                    // Creation and Open happen only on first access; a null result throws and
                    // leaves the field null, so the next access tries again.
                    this.mRevHistoryRevisions = CreateRevisions();

                    if (this.mRevHistoryRevisions != null)
                    {
                        this.mRevHistoryRevisions.Open();
                    }
                    else
                    {
                        throw new NotImplementedException(Sr.notImplemented());
                    }
                }
                return mRevHistoryRevisions;
            }
        }

        public IRevHistoryTypes Types
        {
            get
            {
                this.CheckDestroyed();

                if (this.mRevHistoryTypes == null)
                {
                    this.mRevHistoryTypes = CreateTypes();

                    if (this.mRevHistoryTypes != null)
                    {
                        this.mRevHistoryTypes.Open();
                    }
                    else
                    {
                        throw new NotImplementedException(Sr.notImplemented());
                    }
                }
                return mRevHistoryTypes;
            }
        }

        public IMetaType HistoryLink
        {
            get
            {
                this.CheckDestroyed();
                IFolderItem folderItem = mParent.ParentItem;
                if (folderItem != null)
                {
                    IDocumentType dt = null;
                    // Only document and document-version items yield a type; for any other item
                    // type dt stays null and the getter returns null.
                    switch (folderItem.ItemType)
                    {
                        case FolderItemType.fldritemDocument:
                            dt = (folderItem as IDocument).DocumentType;
                            break;
                        case FolderItemType.fldritemDocVersion:
                            dt = (folderItem as IDocVersion).Document.DocumentType;
                            break;
                    }
                    if (dt != null)
                    {
                        IMetaType ret = dt.HistoryLink;
                        if (ret == null)
                        {
                            //Fall back to Documents Class history link
                            IDocumentTypes dts = mParent.Config.DocumentTypes;
                            // The fallback applies only when the document type has no link, and
                            // its result can itself be null.
                            if (dts != null)
                            {
                                ret = dts.BuiltIn(DocClassType.classAllDocuments).HistoryLink;
                            }
                        }
                        return ret;
                    }
                }
                return null;
            }
        }

        public void Refresh()
        {
            this.CheckDestroyed();
            DoRefresh();
            // After the reload only the local flag is cleared; the revisions report their own
            // state.
            IsModified = false;
        }

        protected virtual void DoRefresh()
        {
            // The whole metadata file is reloaded first; revisions not yet loaded are left for
            // their first access.
            mParent.GetMdFile().LoadMdFile();
            if (mRevHistoryRevisions != null)
            {
                mRevHistoryRevisions.Refresh();
            }
        }

        public void CopyTo(in IRevHistory dest)
        {
            // Reading Revisions loads the revisions and checks canReadMetadata; dest.Revisions
            // does the same on the destination.
            mRevHistoryRevisions = Revisions as CRevHistoryRevisions;
            if (mRevHistoryRevisions != null)
            {
                mRevHistoryRevisions.CopyTo(dest.Revisions);
            }
        }

        public void Save()
        {
            this.CheckDestroyed();
            DoSave();
            IsModified = false;
        }

        protected virtual void DoSave()
        {
            // Revisions are saved before SaveMdFile, so the file is written after any changes they
            // make.
            if (mRevHistoryRevisions != null)
            {
                mRevHistoryRevisions.Save();
            }
            IsModified = false;
            mParent.GetMdFile().SaveMdFile(true);
        }

        public CMetadata GetParentO()
        {
            // Concrete-typed access to the parent; throws the eObjDestoyed COMException once the
            // parent is null.
            CheckDestroyed();
            return mParent;
        }

        public IEffectiveRights EffectiveRights
        {
            // Rights come from the parent metadata, so revision checks follow the owning item's
            // rights.
            get { return GetParentO().EffectiveRights; }
        }

        public CIniSection FindSection(in string name)
        {
            // Unlike the public getters, these helpers skip CheckDestroyed, so a null parent
            // surfaces as NullReferenceException; revision code treats a null FindSection result
            // as absent.
            return mParent.GetMdFile().FindSection(in name);
        }

        public CIniSection GetSection(in string name)
        {
            return mParent.GetMdFile().GetSection(in name);
        }

        public void ReloadMdFile()
        {
            mParent.GetMdFile().LoadMdFile();
        }

        public CRevHistoryTypes GetTypesO()
        {
            // Runs the Types getter so the types exist and are open before the concrete object is
            // returned.
            mRevHistoryTypes = Types as CRevHistoryTypes;
            return mRevHistoryTypes;
        }
    }
}
