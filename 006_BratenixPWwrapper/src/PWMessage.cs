/*
 * Binds dmsgen.dll functions that read, set and clear error state, and copies the native strings
 * they return into managed ones. ShowPWError gathers the last error's ID, message and detail into
 * one dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace Bratenix.PWwrapper
{
    public class PWMessage
    {
        [DllImport("dmsgen.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int aaApi_GetErrorCount();

        /// <summary>
        /// Both strings are marshaled as UTF-16 because CharSet.Unicode is set.
        /// </summary>
        [DllImport("dmsgen.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool aaApi_SetLastError(int lId, string lpctstrMessage, string lpctstrDetail);

        [DllImport("dmsgen.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool aaApi_RemoveLastError();

        [DllImport("dmsgen.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool aaApi_RemoveAllErrors();

        [DllImport("dmsgen.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int aaApi_GetLastErrorId();

        [DllImport("dmsgen.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "aaApi_GetLastErrorDetail")]
        public static extern IntPtr unsafe_aaApi_GetLastErrorDetail();
        /// <summary>
        /// Copies the native detail text into a managed string; a zero pointer gives null.
        /// </summary>
        public static string aaApi_GetLastErrorDetail()
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetLastErrorDetail());
        }

        [DllImport("dmsgen.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "aaApi_GetMessageByErrorId")]
        private static extern IntPtr unsafe_aaApi_GetMessageByErrorId(int errorID);

        /// <summary>
        /// Unlike the last-error getters, this looks up text for any error ID the caller supplies.
        /// </summary>
        public static string aaApi_GetMessageByErrorId(int errorID)
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetMessageByErrorId(errorID));
        }

        [DllImport("dmsgen.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "aaApi_GetLastErrorMessage")]
        public static extern IntPtr unsafe_aaApi_GetLastErrorMessage();
        public static string aaApi_GetLastErrorMessage()
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetLastErrorMessage());
        }

        /// <summary>
        /// Returns a new dictionary with exactly the keys Id, Message and Detail. Id holds the
        /// decimal text of the error number, so error 55 becomes "55". Message or Detail is null
        /// when the native call returns a zero pointer.
        /// </summary>
        public static Dictionary<string, string> ShowPWError()
        {
            // The ID is read once, before the text calls, and that stored value is what the Id
            // entry holds.
            int iPWErrorId = aaApi_GetLastErrorId();
            Dictionary<string, string> sPWErrorInfo = new Dictionary<string, string>();
            {
                sPWErrorInfo.Add("Id", iPWErrorId.ToString());
                sPWErrorInfo.Add("Message", aaApi_GetLastErrorMessage());
                sPWErrorInfo.Add("Detail", aaApi_GetLastErrorDetail());
                aaApi_GetErrorCount();
                aaApi_GetMessageByErrorId(aaApi_GetLastErrorId());
            }
            return sPWErrorInfo;
        }
    }
}
