/*
 * Declares table selection in dmscli.dll and turns the native pointer of a table string property
 * into a managed string.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    public static class PWTable
    {
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_SelectTable(int lTableId);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetTableStringProperty")]
        private static extern IntPtr unsafe_aaApi_GetTableStringProperty(PWConstants.TableProperty lPropertyId, int lIndex);

        public static string aaApi_GetTableStringProperty(PWConstants.TableProperty lPropertyId, int lIndex)
        {
            // PtrToStringUni copies the UTF-16 text into a managed string and returns null when
            // the pointer is null.
            return Marshal.PtrToStringUni(unsafe_aaApi_GetTableStringProperty(lPropertyId, lIndex));
        }
    }
}
