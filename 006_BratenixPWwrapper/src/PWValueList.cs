/*
 * Declares selection of environment value-list items and reads their string properties, converting
 * the native UTF-16 pointer to a managed string.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Fixed value lists of environment attributes.
    /// </summary>
    public static class PWValueList
    {
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_SelectEnvValListItems(int lEnvironmentId, int lTableId, int lColumnId, int lValueId);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvValListStringProperty")]
        private static extern IntPtr unsafe_aaApi_GetEnvValListStringProperty(int lPropertyId, int lIndex);

        public static string GetEnvValListStringProperty(int lPropertyId, int lIndex)
        {
            // Gives null when the native call returns a null pointer, since PtrToStringUni does
            // so.
            return Marshal.PtrToStringUni(unsafe_aaApi_GetEnvValListStringProperty(lPropertyId, lIndex));
        }
    }
}
