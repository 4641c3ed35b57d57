/*
 * Looks up a workflow's name by id: it selects the workflow in dmscli.dll, then reads string
 * property 2 at index 0 and converts the native UTF-16 pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    public static class PWWorkflow
    {
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_SelectWorkflow(int lWorkflowId);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetWorkflowStringProperty")]
        private static extern IntPtr unsafe_aaApi_GetWorkflowStringProperty(int lPropertyId, int lIndex);

        /// <summary>
        /// Returns the workflow's name, or an empty string when it cannot be selected.
        /// </summary>
        public static string GetWorkflowName(int iWorkflowId)
        {
            // Ids of 0 or below never reach the native call; a select result other than 1 also
            // gives String.Empty rather than null.
            if (iWorkflowId > 0 && aaApi_SelectWorkflow(iWorkflowId) == 1)
                return Marshal.PtrToStringUni(unsafe_aaApi_GetWorkflowStringProperty(2, 0));
            return String.Empty;
        }
    }
}
