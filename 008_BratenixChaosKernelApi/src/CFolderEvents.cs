/*
 * Broadcasts folder change notifications to every registered CFolderEvents instance, and COM
 * clients receive them through the _IFolderEvents source interface. Each constructor adds its
 * instance to a static list. The static Fire methods walk that list, store the affected folder
 * (and, for deletions, the parent collection) on each instance, then raise that instance's event.
 * Handlers take no arguments, so during the callback they read the affected item back through
 * GetFolder and GetParent. A global switch (DisableAll/EnableAll) and a per-instance Quiet flag
 * suppress delivery, and failures in construction and in the Fire methods are caught and written
 * to the log file instead of being thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(true),
    Guid("9D217A86-9EB5-421A-8F1C-21E503D58482"),
    ClassInterface(ClassInterfaceType.AutoDual),
    ComSourceInterfaces(typeof(_IFolderEvents)),
    ProgId("Bratenix.ChaosKernel.Api.CFolderEvents")]
    public partial class CFolderEvents : MarshalByRefObject
    {
        /// <summary>
        /// Shared counter of constructed instances; it starts at 0, so the first instance gets
        /// number 1, the second 2, and so on.
        /// </summary>
        private static int nInstanceCount = 0;
        /// <summary>
        /// Sequence number taken from nInstanceCount right after the increment, e.g. 3 for the
        /// third instance created.
        /// </summary>
        private int mMyInstanceNumber;

        /// <summary>
        ///  Default ctor.
        /// </summary>
        public CFolderEvents()
        {
            // Registration failures are logged instead of thrown, so the object is still
            // constructed even if it could not be added to AllDocEvents.
            try
            {
                nInstanceCount++;
                mMyInstanceNumber = nInstanceCount;
                //
                // Register each instance of the object
                // for event notification.
                //
                AllDocEvents.Add(this);
            }
            catch (Exception e)
            {
                eLogType type = eLogType.Exception;
                string x = mXL[570] + e.Message;
                CLogToFile.Write(type, x);
            }
        }

        /// <summary>
        /// Registry that every Fire method iterates; it is static, so all instances share one list.
        /// </summary>
        private static Collection<CFolderEvents> AllDocEvents = new Collection<CFolderEvents>();
        /// <summary>
        /// Global mute, checked first by every Fire method; while it is true nothing is delivered,
        /// whatever each instance's own Quiet flag says.
        /// </summary>
        private static bool mAllQuiet = false;
        /// <summary>
        /// Per-instance mute: a quiet instance is skipped entirely, so its mFolder and mParent are
        /// not updated either.
        /// </summary>
        private bool mQuiet;
        /// <summary>
        /// Folder set by the latest Fire call that reached this instance; it is kept after the
        /// event, so GetFolder keeps returning the last delivered folder.
        /// </summary>
        private IFolder mFolder;
        /// <summary>
        /// Parent collection, set only by FireFolderDeleted; every other Fire method resets it to
        /// null.
        /// </summary>
        private IFolders mParent;

        /// <summary>  
        ///  Method to suppress events for this CFolderEvents object.
        /// </summary>
        public bool Quiet
        {
            get { return mQuiet; }
            set { mQuiet = value; }
        }

        /// <summary>
        ///  Method to suppress events for all CFolderEvents objects.
        /// </summary>
        public static void DisableAll()
        {
            mAllQuiet = true;
        }

        /// <summary>  
        ///  Method to resume events for all CFolderEvents objects.
        /// </summary>
        public static void EnableAll()
        {
            mAllQuiet = false;
        }

        /// <summary>
        ///  Method to retrieve the folder.
        /// </summary>
        public IFolder GetFolder()
        {
            return this.mFolder;
        }

        /// <summary>
        ///  Method to retrieve the folders.
        /// </summary>
        public IFolders GetParent()
        {
            return this.mParent;
        }

        /// <summary>
        /// The events carry no parameters; the event data travels in mFolder and mParent, which are
        /// assigned just before each invocation.
        /// </summary>
        public delegate void FolderAdded_Delegate();

        public delegate void FolderTypeChanged_Delegate();

        public delegate void FolderDeleting_Delegate();

        public delegate void FolderRenamed_Delegate();

        public delegate void FolderDeleted_Delegate();

        private event FolderAdded_Delegate OnFolderAdded;
        private event FolderTypeChanged_Delegate OnFolderTypeChanged;
        private event FolderDeleting_Delegate OnFolderDeleting;
        private event FolderRenamed_Delegate OnFolderRenamed;
        private event FolderDeleted_Delegate OnFolderDeleted;
        public static void FireFolderAdded(IFolder Folder)
        {
            try
            {
                if (mAllQuiet == true)
                    return;

                // Instances are notified in registration order; an exception from any handler
                // jumps to the catch block, so instances later in the list miss that notification.
                foreach (CFolderEvents obj in AllDocEvents)
                {
                    if (obj == null || obj.mQuiet == true)
                        continue;

                    // The context is stored before invoking so the handler can read it through
                    // GetFolder and GetParent.
                    obj.mFolder = Folder;
                    // Clears any parent left over from an earlier FireFolderDeleted so GetParent
                    // does not report it for this event.
                    obj.mParent = null;

                    if (obj.OnFolderAdded != null)
                        obj.OnFolderAdded?.Invoke();
                }
            }
            catch (Exception e)
            {
                // Logged as a prefix from mXL plus the exception text; the caller of the Fire
                // method never sees the exception.
                eLogType type = eLogType.Exception;
                string x = mXL[572] + e.Message;
                CLogToFile.Write(type, x);
            }
        }

        public static void FireFolderTypeChanged(IFolder Folder)
        {
            try
            {
                if (mAllQuiet == true)
                    return;

                foreach (CFolderEvents obj in AllDocEvents)
                {
                    if (obj == null || obj.mQuiet == true)
                        continue;

                    obj.mFolder = Folder;
                    obj.mParent = null;

                    if (obj.OnFolderTypeChanged != null)
                        obj.OnFolderTypeChanged?.Invoke();
                }
            }
            catch (Exception e)
            {
                eLogType type = eLogType.Exception;
                string x = mXL[571] + e.Message;
                CLogToFile.Write(type, x);
            }
        }

        public static void FireFolderDeleting(IFolder Folder)
        {
            try
            {
                if (mAllQuiet == true)
                    return;

                foreach (CFolderEvents obj in AllDocEvents)
                {
                    if (obj == null || obj.mQuiet == true)
                        continue;

                    obj.mFolder = Folder;
                    obj.mParent = null;

                    if (obj.OnFolderDeleting != null)
                        obj.OnFolderDeleting?.Invoke();
                }
            }
            catch (Exception e)
            {
                eLogType type = eLogType.Exception;
                string x = mXL[573] + e.Message;
                CLogToFile.Write(type, x);
            }
        }

        public static void FireFolderRenamed(IFolder Folder)
        {
            try
            {
                if (mAllQuiet == true)
                    return;

                foreach (CFolderEvents obj in AllDocEvents)
                {
                    if (obj == null || obj.mQuiet == true)
                        continue;

                    obj.mFolder = Folder;
                    obj.mParent = null;

                    if (obj.OnFolderRenamed != null)
                        obj.OnFolderRenamed?.Invoke();
                }
            }
            catch (Exception e)
            {
                eLogType type = eLogType.Exception;
                string x = mXL[574] + e.Message;
                CLogToFile.Write(type, x);
            }
        }

        /// <summary>
        /// The only Fire method that takes a parent, so handlers of the deleted event can reach the
        /// collection the folder belonged to through GetParent.
        /// </summary>
        public static void FireFolderDeleted(IFolders Parent, IFolder Folder)
        {
            try
            {
                if (mAllQuiet == true)
                    return;

                foreach (CFolderEvents obj in AllDocEvents)
                {
                    if (obj == null || obj.mQuiet == true)
                        continue;

                    obj.mFolder = Folder;
                    obj.mParent = Parent;

                    if (obj.OnFolderDeleted != null)
                        obj.OnFolderDeleted?.Invoke();
                }
            }
            catch (Exception e)
            {
                eLogType type = eLogType.Exception;
                string x = mXL[579] + e.Message;
                CLogToFile.Write(type, x);
            }
        }
    }
}
