/*
 * Ordered collection of the child folders of one CFolder, offering lookup, creation and copying
 * over the items held in the base Collection. Lookup, creation, refresh and the parent accessors
 * call assertParent first, so they throw a COMException once Destroy has cleared the list and
 * dropped the parent. Find checks list permission and matches each item by name or short name
 * without regard to case. Add checks create permission, rejects duplicates via Find, places the
 * new folder first and raises FireFolderAdded. Reloading goes through ReadFolders, which Open,
 * Refresh and Refresh2 call with different notify and full-refresh flags.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public partial class CFolders : Collection<IFolder>, IFolders
    {
        private CFolder mParent;
        /// <summary>
        /// Set to true by both add methods and by OnFolderHasBeenRenamed.
        /// </summary>
        private bool mNeedsRefresh;
        private static string mNameTail = mXL[552];
        private void setNeedsRefreshState(bool x)
        {
            mNeedsRefresh = x;
        }

        /// <summary>
        /// This is a prefix test: it is true only when x begins with mNameTail, compared ordinally
        /// and case-sensitively; a string shorter than mNameTail returns false before Substring
        /// could throw.
        /// </summary>
        private static bool FolderNameContains(string x)
        {
            Int32 idx = mNameTail.Length;
            if (x.Length >= idx && x.Substring(0, idx) == mNameTail)
            {
                return true;
            }
            return false;
        }

        public CFolders(in CFolder parent)
        {
            mParent = parent;
            mNeedsRefresh = false;
        }

        public virtual void Open(bool notify)
        {
            ReadFolders(notify, false);
        }

        public void OnFolderHasBeenRenamed(in CFolder folder)
        {
            mNeedsRefresh = true;
        }

        /// <summary>
        /// Checks a single position y: it returns the item there when x matches its Name or
        /// ShortName ignoring case, otherwise null; a y at or past Count also gives null.
        /// </summary>
        private IFolder findByNameOrShortName(in string x, in int y)
        {
            if (y < Items.Count)
            {
                IFolder folder = Items[y];
                if (folder != null)
                {
                    if (x.Equals(folder.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return folder;
                    }
                    if (x.Equals(folder.ShortName, StringComparison.OrdinalIgnoreCase))
                    {
                        return folder;
                    }
                }
            }
            return null;
        }

        private void assertParent()
        {
            if (mParent == null)
            {
                throw new COMException(lt(214));
            }
        }

        public CFolder GetParentO()
        {
            assertParent();
            return mParent;
        }

        public IFolder Parent
        {
            get
            {
                assertParent();
                return mParent;
            }
        }

        public IDocManager DocManager
        {
            get
            {
                assertParent();
                return mParent.DocManager;
            }
        }

        public IConnection Connection
        {
            get
            {
                assertParent();
                return mParent.Connection;
            }
        }

        public void Refresh()
        {
            assertParent();

            ReadFolders(true, false);
        }

        public void Refresh2(bool doNotify, bool fullRefresh)
        {
            assertParent();
            // A full refresh first calls three CDocManager options with true, then rereads with
            // fullRefresh true; the casts require DocManager to be a CDocManager.
            if (fullRefresh)
            {
                CDocManager x = mParent.DocManager as CDocManager;
                bool y = true;
                x.ShowWindowsExplorerHiddenItems(y);
                CDocManager z = mParent.DocManager as CDocManager;
                y = true;
                z.ShowWindowsExplorerSystemItems(y);
                CDocManager v = mParent.DocManager as CDocManager;
                y = true;
                v.IsNonNumericalSorting(y);
            }
            ReadFolders(doNotify, fullRefresh);
        }

        private IEffectiveRights getEffectiveRights()
        {
            return GetParentO().EffectiveRights;
        }

        public Int32 Count
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>  
        ///  Locate a folder by either name or short hand name (case insensitive search).
        /// </summary>
        public IFolder Find(string NameToFind)
        {
            assertParent();
            // Find requires list permission; Add calls Find, so creating a folder needs both
            // canCreateFolder and canListFolders.
            getEffectiveRights().RequestPermission(PermissionType.canListFolders);

            // Each item is tested on Name, then on ShortName, so the first item matching either
            // wins: searching "A" finds an earlier item named "a" before a later item whose short
            // name is "A".
            for (int i = 0; i < Items.Count; i++)
            {
                if (NameToFind.Equals(Items[i].Name, StringComparison.OrdinalIgnoreCase))
                {
                    return Items[i];
                }
                if (NameToFind.Equals(Items[i].ShortName, StringComparison.OrdinalIgnoreCase))
                {
                    return Items[i];
                }
            }
            return null;
        }

        /// <summary>
        ///  Adds a new folder with the given name at the beginning of the collection.
        /// </summary>
        public IFolder Add(string NameOfNewFolder)
        {
            assertParent();
            getEffectiveRights().RequestPermission(PermissionType.canCreateFolder);
            if (Find(NameOfNewFolder) != null)
                throw new COMException(lt(383));
            // Duplicates are rejected before anything is created; log message 25 is recorded on
            // the new folder before it joins the list.
            CFolder newFolder = createFolder(NameOfNewFolder);
            newFolder.AddToLog(25);
            // Inserted at index 0 with notification, so the newest folder is listed first and
            // handlers see it through CFolderEvents.GetFolder.
            AddAtBeginning(newFolder, true);
            return newFolder;
        }

        /// <summary>  
        ///  Inserts a CFolder at the begining of the collection. This is not 
        ///  used by users, only the code. 
        /// </summary>
        public void AddAtBeginning(in CFolder folder, bool notify)
        {
            Items.Insert(0, folder);
            mNeedsRefresh = true;
            if (notify)
            {
                CFolderEvents.FireFolderAdded(folder);
            }
        }

        /// <summary>  
        ///  Adds a CFolder at the end of the collection. This is not 
        ///  used by users, only the code. 
        /// </summary>
        public void Add(in CFolder folder, bool notify)
        {
            Items.Add(folder);
            mNeedsRefresh = true;
            if (notify)
            {
                CFolderEvents.FireFolderAdded(folder);
            }
        }

        public void Destroy(bool dtorCall = false)
        {
            // Acts only once: after mParent is null, later calls do nothing and members that call
            // assertParent throw.
            if (mParent != null)
            {
                Items.Clear();
                mParent = null;
            }
        }

        public int GetDocumentCount()
        {
            int nrOfFoundDocs = 0;

            // Sums each child's GetDocumentCount(true); an item that is not a CFolder makes the
            // foreach cast throw.
            foreach (CFolder oneFolder in Items)
            {
                nrOfFoundDocs += oneFolder.GetDocumentCount(true);
            }
            return nrOfFoundDocs;
        }

        public void CopyTo(in IFolder destination, in IProgressMeter progress)
        {
            foreach (CFolder obj in Items)
            {
                // Abort is checked before each child, so a child copy that has already started
                // finishes before the loop stops.
                if ((progress != null) && progress.ShouldAbort)
                    return;

                obj.CopyTo(destination, progress, string.Empty, false);

                // After each copy the target directory must exist on disk: destination "D:/out/"
                // with child "src" requires "D:/out/src", and if it is missing the COMException
                // stops the remaining copies.
                string folder = destination.FullName + obj.Name;

                if (Directory.Exists(folder) == false)
                {
                    throw new COMException(mXL[533] + obj.Name);
                }
            }
        }
    }
}
