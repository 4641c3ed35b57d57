using System;
using System.Runtime.InteropServices;
using System.Text;


namespace Bratenix.PWwrapper
{     
    /// <summary>
    /// Class to wrap the PW dialog functions
    /// </summary>
    public class PWDialog
    {
        /// <summary>
        ///   Retrieves an item from a list - standard PDMWorks dialog.
        /// </summary>
        /// <param name="hWndParent">[in] Handle of parent widget. </param>
        /// <param name="lpctstrTitle">[in] Dialog header.</param>
        /// <param name="ulDlgType">[in] Dialog type to use (AADOCOP_MULTISELECT or AADOCOP_SINGLESELECT).</param>
        /// <param name="lplProjectId">[out] Selected project id.</param>
        /// <param name="lplDocumentId">[out] Selected document id.</param>
        /// <returns>One of the PW_RES constants. </returns>
        /// <remarks>If you want to use the document id to refer to the document in functions 
        /// other than the aaApi_Lock document functions, subtract AADOC_ID_ADJUSTMENT from it.</remarks>
        [DllImport("dmawin.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SaveDocumentDlg", CallingConvention = CallingConvention.StdCall)]
		public static extern int aaApi_SaveDocumentDlg(IntPtr hWndParent, string lpctstrTitle, uint ulDlgType, ref int lplProjectId, ref int lplDocumentId, StringBuilder lptstrFileName, int lLength);        
        
        
        /// <summary>
        ///   Retrieves an item from a list - standard PDMWorks dialog.
        /// </summary>
        /// <param name="param">[in, out] Pointer to an AAOPENDOCSDLG2_PARAM structure.</param>
        /// <returns>One of the PW_RES constants. </returns>
        [DllImport("dmawin.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_DocumentSelectDlg", CallingConvention = CallingConvention.StdCall)]
		private static extern int aaApi_DocumentSelectDlg(IntPtr param);


        /// <summary>
        ///   Retrieves an item from a list - standard PDMWorks dialog.
        /// </summary>
        /// <param name="param">[in] AAOPENDOCSDLG2_INFO* - Handle of parent widget. </param>
        /// <returns> PW Return type</returns>
        public static PWConstants.PWResultEnum GetDocumentSelectDialog(ref PWConstants.AAOPENDOCSDLG2_PARAM param)
        {            
            // Starts as zero so the finally block frees only memory that was actually allocated,
            // even if AllocHGlobal or StructureToPtr throws.
            IntPtr ptparam = IntPtr.Zero;
            try             
            {
                // The structure is copied to unmanaged memory by hand because the native dialog
                // reads and writes it through a raw pointer; the buffer is sized from the managed
                // layout of the parameter structure.
                ptparam = Marshal.AllocHGlobal(Marshal.SizeOf(param));
                Marshal.StructureToPtr(param, ptparam, false);

                // The pointer stays valid until the finally block, so the dialog can write its
                // results into the same block that was passed in.
                int retValue = aaApi_DocumentSelectDlg(ptparam);                
                // Reading the block back after the call is what makes the parameter in/out;
                // without it the caller would never see the selection the dialog wrote.
                param = (PWConstants.AAOPENDOCSDLG2_PARAM)Marshal.PtrToStructure(ptparam, typeof(PWConstants.AAOPENDOCSDLG2_PARAM));

                // The raw integer is cast straight to the enum, so a code with no matching enum
                // member still comes through as a plain number.
                return (PWConstants.PWResultEnum)retValue;                
            }
            catch (Exception e)
            {
                throw;
            }
            finally
            {
                // FreeHGlobal runs on both success and failure; the buffer is owned only by this
                // method and must not be used once it returns.
                if (ptparam != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptparam);
                }
            }
        }
   
    
	
	}
}
