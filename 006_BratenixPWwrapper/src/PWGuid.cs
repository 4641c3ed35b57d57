/*
 * Binds dmscli.dll functions that work on native GUID lists, which pass through as opaque IntPtr
 * handles. A handle from aaApi_GUIDSelectNestedReferencesList is what the GuidList functions take.
 * Nothing here releases that handle, so the caller keeps it until it is passed to
 * aaApi_GuidListDestroy. The public first and next wrappers call private imports that return a
 * pointer to a native GUID, then copy that GUID into a managed Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    public class PWGuid
    {
        #region Public methods

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int aaApi_GuidListGetSize(IntPtr guidListP);

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int aaApi_GUIDSelectDocument(IntPtr lpcguid);

        /// <summary>
        /// masterGuidP is passed by reference, so the native side gets the address of the caller's
        /// Guid variable.
        /// </summary>
        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr aaApi_GUIDSelectNestedReferencesList(ref Guid masterGuidP, int iflags, int imaxDepth);

        /// <summary>
        /// The bool result is marshaled from a 4-byte Win32 BOOL, which is the P/Invoke default for
        /// bool.
        /// </summary>
        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool aaApi_GuidListDestroy(IntPtr guidListP);

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr aaApi_GuidListGetAt(IntPtr guidListP, int iIndex);

        public static Guid aaApi_GuidListGetFirstGuid(IntPtr guidListP)
        {
            // For a zero pointer, PtrToStructure returns null, and the unboxing cast then throws
            // instead of giving Guid.Empty.
            return (Guid)Marshal.PtrToStructure(__aaApi_GuidListGetFirstGuid(guidListP), Type.GetType("System.Guid"));
        }

        public static Guid aaApi_GuidListGetNextGuid(IntPtr guidListP)
        {
            return (Guid)Marshal.PtrToStructure(__aaApi_GuidListGetNextGuid(guidListP), Type.GetType("System.Guid"));
        }
        #endregion
        #region Private methods
        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "aaApi_GuidListGetFirstGuid")]
        private static extern IntPtr __aaApi_GuidListGetFirstGuid(IntPtr guidListP);

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "aaApi_GuidListGetNextGuid")]
        private static extern IntPtr __aaApi_GuidListGetNextGuid(IntPtr guidListP);
        #endregion
    }
}
