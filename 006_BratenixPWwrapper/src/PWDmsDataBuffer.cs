using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Reads a data buffer that a select call returned; the caller frees it.
    /// </summary>
    public static class PWDmsDataBuffer
    {
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_DmsDataBufferGetCount(IntPtr hDataBuffer);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_DmsDataBufferGetNumericProperty(IntPtr hDataBuffer, int lPropertyId, int lIndex);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern void aaApi_DmsDataBufferFree(IntPtr hDataBuffer);
    }
}
