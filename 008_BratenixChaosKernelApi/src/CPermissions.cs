/*
 * Collects the IPermission entries of a folder item and passes on that item's document manager,
 * connection and effective rights. Apart from the inherited Items list, its only state is the
 * owning CFolderItem in mParent. Destroy empties the list and drops the parent. After that, every
 * parent-backed member throws a COMException through CheckDestroyed.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CPermissions : Collection<IPermission>, IPermissions
    {
        private CFolderItem mParent;

        public CPermissions(in CFolderItem parent)
        {
            this.mParent = parent;
        }

        private void CheckDestroyed()
        {
            if (mParent == null)
            {
                throw new COMException(Sr.eObjDestoyed());
            }
        }

        public IFolderItem Parent
        {
            get
            {
                CheckDestroyed();
                // Hands out the result of the parent's GetThis, not the CFolderItem field itself.
                return mParent.GetThis();
            }
        }

        public IDocManager DocManager
        {
            get
            {
                this.CheckDestroyed();
                return mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                this.CheckDestroyed();
                return mParent.Connection;
            }
        }

        public FolderItemType ItemType
        {
            get { throw new NotImplementedException(Sr.notImplemented()); }
        }

        public bool IsModified
        {
            get { throw new NotImplementedException(Sr.notImplemented()); }
        }

        public IPermission Add(IGroup Group)
        {
            throw new NotImplementedException(Sr.notImplemented());
        }

        /// <summary>
        /// The body is empty, so Refresh succeeds even after Destroy.
        /// </summary>
        public void Refresh()
        {
        }

        public void Save()
        {
            throw new NotImplementedException(Sr.notImplemented());
        }

        public void Destroy(bool dtorCall = false)
        {
            // A second call, or a call on an object built with a null parent, finds mParent null
            // and does nothing.
            if (mParent != null)
            {
                // The child permissions are released from Items before the parent link is cut.
                Items.Clear();
                mParent = null;
            }
        }

        public IEffectiveRights EffectiveRights
        {
            // Returns the owning folder item's rights object; GetParentO raises the destroyed
            // COMException first if the parent is gone.
            get { return GetParentO().EffectiveRights; }
        }

        private IFolderItem GetParentO()
        {
            this.CheckDestroyed();
            return mParent.GetThis();
        }
    }
}
