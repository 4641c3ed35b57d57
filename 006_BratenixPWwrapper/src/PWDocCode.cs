/*
 * Exposes native document code definition calls from dmscli.dll to managed code. A select call
 * fills a list of code definitions for an environment, table and column, and the property getters
 * then read entries of that list by zero-based index. String results come back as native pointers,
 * which small wrappers copy into managed strings. Code-string items are read through a buffer
 * allocated on the managed side.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;


namespace Bratenix.PWwrapper
{    
    /// <summary>
    /// Provides access to all document code functions.
    /// </summary>
    public class PWDocCode
    {
        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_SelectAllEnvCodeDefs", CallingConvention = CallingConvention.StdCall)] 
        public static extern int aaApi_SelectAllEnvCodeDefs();

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectEnvCodeDefs")] 
        public static extern int aaApi_SelectEnvCodeDefs(int environmentID, int tableID, int columnID, PWConstants.CodeDefinitionType type);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvCodeDefNumericProperty")] 
        public static extern int aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty propertyID, int index);

        /// <summary>
        /// Returns a pointer to a native UTF-16 string; the public wrapper of the same name turns
        /// it into a managed string.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvCodeDefStringProperty")] 
        unsafe private static extern IntPtr __aaApi_GetEnvCodeDefStringProperty(PWConstants.DocumentCodeDefinitionProperty property, int index);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_CodeStringGetItemCount")]
        public static extern int aaApi_CodeStringGetItemCount(string lpctstrCodeContext);

        /// <summary>
        /// The buffer is declared as a StringBuilder, so the native side writes into memory
        /// the caller allocated.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_CodeStringGetNextItem")]
        unsafe private static extern int aaApi_CodeStringGetNextItem(string lpctstrCodeContext, int piPos, StringBuilder lptstrCodeItem, int iBufSize);

        public static string aaApi_GetEnvCodeDefStringProperty(PWConstants.DocumentCodeDefinitionProperty propertyID, int index)
        {    
            // PtrToStringUni copies the characters up to the terminating null, and gives null when
            // the pointer is IntPtr.Zero.
            return Marshal.PtrToStringUni(__aaApi_GetEnvCodeDefStringProperty(propertyID, index));
        }

        public static int aaApi_CodeStringGetNextItem(string lpctstrCodeContext, int piPos, out string codeItem, int iBufSize)
        {
            StringBuilder buf = new StringBuilder(256);
            // The native call writes the item at position piPos into buf, and retVal is handed
            // back unchanged so the caller can interpret it.
            int retVal = aaApi_CodeStringGetNextItem(lpctstrCodeContext, piPos, buf, iBufSize);
            codeItem = buf.ToString();
            return retVal;
        }
    }
}
