using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    public static class PWReferences
    {
        /// <summary>
        /// Returns a GUID list of the documents the given document references, down to lMaxDepth
        /// levels (-1: all).
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr aaApi_SelectNestedReferencesList(int lProjectId, int lDocumentId, int lFlags, int lMaxDepth);
    }
}
