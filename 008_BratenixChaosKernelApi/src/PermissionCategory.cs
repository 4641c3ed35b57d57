/*
 * COM-visible enum of three permission categories, numbered 0 to 2.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.GuidAttribute("553FC7E7-10EC-4C18-A00F-1DC61A019793")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum PermissionCategory
    {
        permcatRead = 0,

        permcatModify = 1,

        permcatFull = 2,

        /// <summary>
        /// Equals the count of the categories above it rather than naming a category.
        /// </summary>
        NumberOfPermissionCategories = 3,
    }
}
