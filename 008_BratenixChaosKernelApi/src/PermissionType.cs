/*
 * COM-visible enum of permission kinds, numbered in sequence from 0 to 16 with no gaps.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.GuidAttribute("C914F38A-C598-42E7-85A1-D06AC0FC2122")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum PermissionType
    {
        canListFolders = 0,

        canListDocuments = 1,

        canListJobs = 2,

        canCreateFolder = 3,

        canCreateDocument = 4,

        canCreateJob = 5,

        canRead = 6,

        canModify = 7,

        canDelete = 8,

        canRename = 9,

        canReadPermissions = 10,

        canModifyPermissions = 11,

        canTakeOwnership = 12,

        canReadMetadata = 13,

        canModifyMetadata = 14,

        canReadConfig = 15,

        canModifyConfig = 16,

        /// <summary>
        /// Holds 17, the number of members above it, since they run from 0 to 16. Adding a kind
        /// before it means raising this value too.
        /// </summary>
        NumberOfPermissionTypes = 17,
    }
}
