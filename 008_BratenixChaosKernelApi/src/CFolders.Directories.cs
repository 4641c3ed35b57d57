/*
 * Keeps a folder's list of child folders matched to the directories on disk. It creates new
 * directories, drops entries whose directory is gone and adds directories not yet listed.
 */
using System.IO;

namespace Bratenix.ChaosKernel.Api
{
    public partial class CFolders
    {
        private static HiddenText mXL => HiddenText.Table;
        private static string lt(int n) => mXL[n];

        private CFolder createFolder(in string name)
        {
            // Builds the new directory's path by joining the parent's storage path, its path
            // separator and the name, then asks the doc manager for the folder object of that
            // path.
            string path = mParent.PhysicalStorage + mParent.GetPathSeparatorW() + name;
            Directory.CreateDirectory(path);
            return ((CDocManager)mParent.DocManager).GetDiskFolder(path);
        }

        /// <summary>
        /// Reads the directories of the parent again: new ones are added, vanished ones dropped.
        /// </summary>
        private void ReadFolders(bool notify, bool fullRefresh)
        {
            CDocManager manager = (CDocManager)mParent.DocManager;
            if (!(mParent is CDiskFolder))
                return;
            string path = mParent.FullName;
            string[] dirs = Directory.GetDirectories(path);
            // Walks backwards so that RemoveAt never shifts an entry that is still to be checked.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (!Directory.Exists(Items[i].PhysicalStorage))
                    Items.RemoveAt(i);
            }
            foreach (string dir in dirs)
            {
                // Adds only names that Find does not return yet, so a folder already listed is
                // never added twice.
                if (Find(Path.GetFileName(dir)) == null)
                    Add(manager.GetDiskFolder(dir.TrimEnd(Path.DirectorySeparatorChar)), notify);
            }
            // Clears the needs-refresh flag only after both the removal pass and the addition pass
            // have run.
            setNeedsRefreshState(false);
        }
    }
}
