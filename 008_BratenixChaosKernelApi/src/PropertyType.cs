/*
 * COM-visible enum of property kinds numbered 0 to 17 in sequence. Unlike PermissionType, it has
 * no count member at the end.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.GuidAttribute("7A03A77E-394E-469D-AFA2-7E9C7E262DE9")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum PropertyType
    {
        propCreationTime = 0,

        propFullName = 1,

        propLastWriteTime = 2,

        propLog = 3,

        propMetadata = 4,

        propOwner = 5,

        propPermissions = 6,

        propPhysicalStorage = 7,

        propIsRemoteStorage = 8,

        propCanBeMoved = 9,

        propCanBeCopied = 10,

        propHistory = 11,

        propChildDocLinks = 12,

        propParentDocLinks = 13,

        propIsMirrorItem = 14,

        propReadOnly = 15,

        propClassified = 16,

        /// <summary>
        /// This is the highest value. A new kind added after it takes 18 and leaves the numbers COM
        /// callers already use unchanged.
        /// </summary>
        propOwnerGroup = 17,
    }
}
