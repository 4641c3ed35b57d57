/*
 * Metadata for a disk folder; both its normal and raw metadata files come from the CDiskFolder
 * passed to the constructor, which is also handed to the base class.
 */
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CFolderMetadata : CMetadata
    {
        private CDiskFolder mMyFolder;
        public CFolderMetadata(in CDiskFolder folder) : base(folder)
        {
            mMyFolder = folder;
        }
        public override CMdFile GetMdFile()
        {
            return mMyFolder.GetMdFile();
        }
        public override CMdFile GetRawMdFile()
        {
            return mMyFolder.GetRawMdFile();
        }
    }
}
