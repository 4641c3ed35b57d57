/*
 * COM-visible enum of edit kinds split into two numeric ranges: 0 to 7, then 129 to 136.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.GuidAttribute("E34C04AB-C3AB-40C0-B689-9C8140A98BC0")]
    public enum MdEditType
    {
        mdeFree = 0,

        mdeList = 1,

        mdeFreeList = 2,

        mdeFixed = 3,

        mdeLocked = 4,

        mdeChoiceList = 5,

        mdeIdentity = 6,

        mdeTaxonomyChoice = 7,

        /// <summary>
        /// This member and every later one has bit 128 set (129 is 128 plus 1), and none of the
        /// values 0 to 7 has it.
        /// </summary>
        mdeAutoFileName = 129,

        mdeAutoFileExtension = 130,

        mdeAutoFilePath = 131,

        mdeAutoFileNameExt = 132,

        mdeAutoFileDir = 133,

        mdeAutoTodaysDate = 134,

        mdeAutoFileDate = 135,

        mdeAutoDocNamePart = 136,
    }
}
