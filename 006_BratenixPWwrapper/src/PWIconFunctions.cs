/*
 * Declares the dmscli.dll call returning a document icon index for lIndex.
 */
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    public static class PWIconFunctions
    {
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_GetDocIconIndex(int lIndex);
    }
}
