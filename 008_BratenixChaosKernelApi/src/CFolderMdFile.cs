/*
 * Builds the path of a disk folder's metadata file by joining the folder's physical storage, its
 * path separator, a name from mXL and CMdFile.FileExt, in that order.
 */
namespace Bratenix.ChaosKernel.Api
{
    public partial class CFolderMdFile : CMdFile
    {
        #region Private Fields
        private CDiskFolder mMyDisk;
        #endregion
        private string getFolderMdFileName()
        {
            return (mMyDisk.PhysicalStorage + mMyDisk.GetPathSeparator());
        }
        public override string GetMdFileName()
        {
            return getFolderMdFileName() + mXL[556] + CMdFile.FileExt;
        }
    }
}
