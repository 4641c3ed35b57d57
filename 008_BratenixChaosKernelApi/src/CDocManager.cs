/*
 * Resolves file system paths into a cache of folder objects and their documents, and supplies the
 * small collections, event switches and helpers around it. FolderItemFromPath normalises a path,
 * returns a folder for a directory, and otherwise looks the file up among its parent folder's
 * documents, refreshing them once on a miss. GetDiskFolder builds folders recursively from the
 * root down and caches each by path, ignoring case, until ShutDown clears the cache. The event
 * classes each keep a static quiet switch, which CDocumentEvents checks before raising any event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// The root of the kernel: resolves file system paths to folders and documents.
    /// </summary>
    [ComVisible(false)]
    public class CDocManager : IDocManager
    {
        /// <summary>
        /// Keys ignore case, so "C:\Data" and "c:\data" share one CDiskFolder; only ShutDown
        /// empties it.
        /// </summary>
        private readonly Dictionary<string, CDiskFolder> mFolders = new Dictionary<string, CDiskFolder>(StringComparer.OrdinalIgnoreCase);
        private string mLicenseKey;
        private CShellFolder mMyComputer;
        private bool mShowHidden, mShowSystem, mNonNumericalSorting;

        public string LicenseKey { set { mLicenseKey = value; } }
        public string MirrorPath { get; set; }
        public IDocManagerCallback Callback { get; set; }
        /// <summary>
        /// Both names read the same object, so setting Callback also changes CallbackObject.
        /// </summary>
        public IDocManagerCallback CallbackObject => Callback;
        public IDocManagerCallback CallbackPre { get; set; }
        public IDocManagerCallback CallbackObjectPre => CallbackPre;
        public CallbackCaseTypes CallbackCase { get; set; } = CallbackCaseTypes.cbcNone;
        public IChStrings SkipExtensions { get; set; } = new CChStrings();
        public string SkipExtensionsStr
        {
            get { return string.Join(";", SkipExtensions); }
            // Empty entries are dropped, so "a;;b;" gives two extensions and null gives none; the
            // getter joins them back as "a;b".
            set { SkipExtensions = new CChStrings((value ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)); }
        }

        /// <summary>
        /// Created on first read and reused until ShutDown sets it back to null.
        /// </summary>
        public IFolder MyComputer => mMyComputer ?? (mMyComputer = new CShellFolder(this, FolderType.fldrMyComputer, string.Empty));
        /// <summary>
        /// Goes through FolderItemFromPath and so shares the folder cache; the as-cast gives null
        /// when the path is missing or resolves to a document.
        /// </summary>
        public IFolder Desktop => FolderItemFromPath(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)) as IFolder;
        public IFolder MyDocuments => FolderItemFromPath(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)) as IFolder;

        public void ShowWindowsExplorerHiddenItems(bool x) { mShowHidden = x; }
        public void ShowWindowsExplorerSystemItems(bool x) { mShowSystem = x; }
        public void IsNonNumericalSorting(bool x) { mNonNumericalSorting = x; }

        /// <summary>
        /// A directory gives its folder, a file its document; a path that does not exist gives null.
        /// </summary>
        public IFolderItem FolderItemFromPath(string Path)
        {
            if (string.IsNullOrWhiteSpace(Path))
                return null;
            // GetFullPath makes relative paths absolute against the current directory, and
            // trimming separators makes "C:\Temp\" and "C:\Temp" the same cache key. On Unix, "/"
            // trims to an empty string, which the Length test below still treats as a folder.
            string full = System.IO.Path.GetFullPath(Path).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
            if (Directory.Exists(full) || full.Length == 0)
                return GetDiskFolder(full);
            if (!File.Exists(full))
                return null;
            // Trimmed like a folder path so the parent reuses the cache key a direct folder lookup
            // creates.
            CDiskFolder folder = GetDiskFolder(System.IO.Path.GetDirectoryName(full).TrimEnd(System.IO.Path.DirectorySeparatorChar));
            string name = System.IO.Path.GetFileName(full);
            IDocument document = folder.Documents.Find(name);
            // A miss may come from a stale document list, so the list is refreshed and searched
            // once more; a second miss returns null.
            if (document == null)
            {
                folder.Documents.Refresh();
                document = folder.Documents.Find(name);
            }
            return document;
        }

        internal CDiskFolder GetDiskFolder(string path)
        {
            CDiskFolder folder;
            if (mFolders.TryGetValue(path, out folder))
                return folder;
            // An empty path stands for the Unix root and is replaced by the separator, so
            // GetDirectoryName returns null and the folder becomes a root. For "C:\A\B" the
            // recursion builds "C:" first, then "C:\A", then "C:\A\B".
            string parentPath = System.IO.Path.GetDirectoryName(path.Length == 0 ? System.IO.Path.DirectorySeparatorChar.ToString() : path);
            if (parentPath == null)
                folder = new CDiskFolder(this, null, path, path.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            else
                folder = new CDiskFolder(this, GetDiskFolder(parentPath.TrimEnd(System.IO.Path.DirectorySeparatorChar)), System.IO.Path.GetFileName(path), path);
            // Ancestors were cached during the recursion, so each parent is stored before its
            // child.
            mFolders[path] = folder;
            return folder;
        }

        public void ShutDown()
        {
            // Later lookups build new folder objects, so folders obtained before this call are no
            // longer the ones the manager returns.
            mFolders.Clear();
            mMyComputer = null;
        }

        public void RefreshLogging()
        {
            // Only flushes the Trace listeners.
            Trace.Flush();
        }

        public string LMAesEncrypt(string stringToEncrypt, string SymKey) { throw new NotImplementedException(Sr.notImplemented()); }
        public string LMAesDecrypt(string stringToDecrypt, string SymKey) { throw new NotImplementedException(Sr.notImplemented()); }
    }

    /// <summary>
    /// A connection to a document server; the file system kernel creates none.
    /// </summary>
    [ComVisible(false)]
    public class CConnection : IConnection
    {
        /// <summary>
        /// Both return null, so a connection gives no way back to a manager.
        /// </summary>
        public IConnections Parent => null;
        public IDocManager DocManager => null;
    }

    [ComVisible(false)]
    public class CChStrings : Collection<string>, IChStrings
    {
        public CChStrings() { }
        /// <summary>
        /// Copies the items in order; Clone uses this, so the copy is a new collection holding the
        /// same strings.
        /// </summary>
        public CChStrings(IEnumerable<string> items) { foreach (string s in items) Add(s); }
        public IChStrings Clone() { return new CChStrings(this); }
        /// <summary>
        /// The long index is narrowed with an unchecked cast, so 4294967296 becomes 0 and inserts
        /// at the front.
        /// </summary>
        public void Insert(long Index, string Str) { Insert((int)Index, Str); }
        /// <summary>
        /// Equal only when both hold the same strings in the same order, compared case-sensitively;
        /// null gives false.
        /// </summary>
        public bool IsEqualTo(IChStrings Other) { return Other != null && this.SequenceEqual(Other); }
        public void Remove(long Index) { RemoveAt((int)Index); }
    }

    public static class CLogToFile
    {
        public static void Write(in eLogType type, in string message)
        {
            // Each line is the type's name, a colon, a space and the message.
            Trace.WriteLine(type + ": " + message);
        }
    }

    public static class CADKConst
    {
        public const string ISO88591 = "ISO-8859-1";
    }

    public static class ChaosKernel
    {
        public const string KeyFileExtension = "extension";
        public const string KeyFileDescription = "description";
    }

    public class ArgumentsDifferentTypeException : ArgumentException
    {
        public ArgumentsDifferentTypeException(string message) : base(message) { }
    }

    [ComVisible(true)]
    public interface IOrSearchCriterias : ISearchCriterias
    {
    }

    public class CDocumentEvents
    {
        /// <summary>
        /// Shared by every event below; while true, Fire drops events instead of queueing them.
        /// </summary>
        private static bool mAllQuiet;
        public static event Action<IDocument> DocumentAdded, DocumentChanged, DocumentRenamed;
        public static event Action<IDocVersion> VersionAdded, VersionChanged;
        public static void DisableAll() { mAllQuiet = true; }
        public static void EnableAll() { mAllQuiet = false; }
        /// <summary>
        /// The null check skips events without subscribers; handlers run on the caller's thread,
        /// and an exception from one reaches the Fire caller.
        /// </summary>
        private static void Fire<T>(Action<T> e, T x) { if (!mAllQuiet && e != null) e(x); }
        public static void FireDocumentAdded(IDocument x) { Fire(DocumentAdded, x); }
        public static void FireDocumentChanged(IDocument x) { Fire(DocumentChanged, x); }
        public static void FireDocumentRenamed(IDocument x) { Fire(DocumentRenamed, x); }
        public static void FireVersionAdded(IDocVersion x) { Fire(VersionAdded, x); }
        public static void FireVersionChanged(IDocVersion x) { Fire(VersionChanged, x); }
    }

    public class CJobEvents
    {
        /// <summary>
        /// Internal so other kernel classes can read it; here only DisableAll and EnableAll change
        /// it.
        /// </summary>
        internal static bool mAllQuiet;
        public static void DisableAll() { mAllQuiet = true; }
        public static void EnableAll() { mAllQuiet = false; }
    }

    public class CConnectionEvents
    {
        internal static bool mAllQuiet;
        public static void DisableAll() { mAllQuiet = true; }
        public static void EnableAll() { mAllQuiet = false; }
    }

    /// <summary>
    /// Holds the configuration file open for reading only, so others cannot change it while it is edited.
    /// </summary>
    public class CLockConfigFile
    {
        private readonly string mFileName;
        private FileStream mStream;
        public CLockConfigFile(string fileName) { mFileName = fileName; }
        /// <summary>
        /// FileShare.Read lets others read the file but refuses opens for writing while the stream
        /// is held; FileMode.Open throws when the file is missing, and a second Lock keeps the
        /// first stream.
        /// </summary>
        public void Lock() { if (mStream == null) mStream = new FileStream(mFileName, FileMode.Open, FileAccess.Read, FileShare.Read); }
        /// <summary>
        /// Disposing the stream releases the share lock; calling Unlock when not locked does
        /// nothing.
        /// </summary>
        public void Unlock() { if (mStream != null) { mStream.Dispose(); mStream = null; } }
        public bool IsLocked() { return mStream != null; }
    }

    /// <summary>
    /// The file system rights of one item, behind CEffectiveRights.
    /// </summary>
    public class CAccessPermissions
    {
        private readonly CFolderItem mItem;
        public CAccessPermissions(CFolderItem item) { mItem = item; }
        /// <summary>
        /// Adding is decided by ItemAccess on the item, reading is always allowed, and modifying or
        /// deleting follow only the read-only flag.
        /// </summary>
        public bool CanAddItem() { return new ItemAccess(mItem.GetThis()).CanAddFile(); }
        public bool CanRead() { return true; }
        public bool CanModify() { return !mItem.GetProperties().mReadOnly; }
        public bool CanDelete() { return !mItem.GetProperties().mReadOnly; }
    }

    /// <summary>
    /// Numbered texts of the kernel whose table is not part of the sources; reading one fails.
    /// </summary>
    internal sealed class HiddenText
    {
        /// <summary>
        /// One shared instance; creating it does not throw, only indexing does.
        /// </summary>
        internal static readonly HiddenText Table = new HiddenText();
        /// <summary>
        /// Every index throws InvalidOperationException naming n, so no text is ever returned.
        /// </summary>
        internal string this[int n] => throw new InvalidOperationException("Hidden text " + n + " is not available.");
    }
}
