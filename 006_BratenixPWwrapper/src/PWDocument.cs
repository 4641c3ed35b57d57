using System;
using System.Runtime.InteropServices;
using System.Text;


namespace Bratenix.PWwrapper
{     
    /// <summary>
    /// Class to wrap the PW document functions
    /// </summary>
    public class PWDocument
    {   
        #region Windows DLL calls
        /// <summary>
        /// CharSet.Auto means Unicode on the supported Windows platforms, matching the other
        /// imports that state Unicode explicitly.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_GetDocumentNamePath2", CallingConvention = CallingConvention.StdCall)]
        static extern private bool aaApi_GetDocumentNamePath2(int lProjectId, int lDocumentId, bool bUseDesc, char tchSeparator, StringBuilder lptstrBuffer, int lBufferSize);

        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_GetDocumentFileName", CallingConvention = CallingConvention.StdCall)]
        private static extern bool aaApi_GetDocumentFileName(int lProjectId, int lDocumentId, StringBuilder lptstrFileName, int lDSLength);

        /// <summary>
        /// The comment is passed as a raw pointer, so the public wrapper must allocate and free the
        /// unmanaged string itself.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_PushDocumentToServer", CallingConvention = CallingConvention.StdCall)]
        private static extern bool aaApi_PushDocumentToServer(uint ulFlags, int lProjectId, int lDocumentId, IntPtr lpctstrComment);

        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_CheckOutDocument", CallingConvention = CallingConvention.StdCall)]
        private static extern bool aaApi_CheckOutDocument(int lProjectNo, int lDocumentId, string lpctstrWorkdir, StringBuilder lptstrFileName, int lBufferSize);

        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_IsDocumentCheckedOut", CallingConvention = CallingConvention.StdCall)]
        public static extern bool aaApi_IsDocumentCheckedOut(int lProjectId, int lDocumentId);
        #endregion

		#region Standard Kernel

		/// <summary>
		/// Selects an item from the item list.
		/// </summary>
		/// <param name="ProjectId">[in] </param>
		/// <param name="lDocumentId">[in] </param>
		/// <returns>If successful, the number of selected items; otherwise PW_ERR_XX.c</returns>
		/// <remarks>	- If an item has been selected, this function checks whether the item belongs to the current environment.
		///  - If the item is not in the environment, the PW will create a new instance of the database manager and will display a dialog notifying the corresponding environment. 
		/// - On creation, the database manager will inherit default settings of the project, item type or document. 
		/// - When the the database manager will be closed, the database connection will be preserved for some while. </remarks>
		[DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_SelectDocument(int ProjectId, int lDocumentId);


        /// <summary>
        /// This function selects a complete list of documents within an environment
        /// </summary>
        /// <param name="lpSelectInfo">[in, ref] Structure with information about the selection that should take place.</param>
        /// <param name="fpCallback">[in] UNUSED</param>
        /// <param name="lUserData">[in] UNUSED</param>
        /// <returns>> 0 the number of documents, PW_ERR_XX on error</returns>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectDocuments", CallingConvention = CallingConvention.StdCall)]
        unsafe private static extern int aaApi_SelectDocuments(IntPtr lpSelectInfo, IntPtr fpCallback, int lUserData);


        /// <summary>
        /// Shows the save document dialog.
        /// </summary>
        /// <param name="hWndParent">[in] Handle of parent widget.</param>
        /// <param name="lpctstrTitle">[in] Dialog header.</param>
        /// <param name="ulDlgType">[in] Dialog type to use.</param>
        /// <param name="lplProjectId">[in, out] Project id.</param>
        /// <param name="lplDocumentId">[in, out] Document id.</param>
        /// <param name="lptstrFileName">[out] File name.</param>
        /// <param name="lLength">[in] Number of characters available in the file name buffer.</param>
        /// <returns>One of the PW_RES constants.</returns>
        [DllImport("dmawin.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SaveDocumentDlg")]
        public static extern int aaApi_SaveDocumentDlg(IntPtr hWndParent, string lpctstrTitle, uint ulDlgType, ref int lplProjectId, ref int lplDocumentId, StringBuilder lptstrFileName, int lLength);


        /// <summary>
        /// This function selects a complete list of documents within an environment
        /// </summary>
        /// <param name="lpSelectInfo">[in, ref] Structure with information about the selection that should take place.</param>
        /// <returns>> 0 the number of documents, PW_ERR_XX on error</returns>
        public static int aaApi_SelectDocuments(PWConstants.AADOCSELECT_ITEM lpSelectInfo) 
        {
            // Starts as zero so the finally block frees only what was actually allocated.
            IntPtr ptSelectInfo = IntPtr.Zero;
            try
            {
                // We need to duplicate the memory size in the unmanged environment (also defined in the struct)
                ptSelectInfo = Marshal.AllocHGlobal(Marshal.SizeOf(lpSelectInfo));                                        
                // fDeleteOld is false because the block is fresh from AllocHGlobal and holds no
                // earlier structure to release.
                Marshal.StructureToPtr(lpSelectInfo, ptSelectInfo, false);

                // The callback and user data are passed as zero and are not used here; only the
                // selection structure matters.
                int retVal = aaApi_SelectDocuments(ptSelectInfo, System.IntPtr.Zero, 0);

                // Unlike the dialog wrapper, the structure is not read back, so anything the
                // native call writes into it is dropped.
                return retVal;
            }
            catch (Exception e)
            {
                throw;
            }
            finally
            {
                if (ptSelectInfo != IntPtr.Zero)
                {
                    // Frees the copy of the selection structure; the documents selected by the
                    // native call stay selected after this returns.
                    Marshal.FreeHGlobal(ptSelectInfo);
                }
            }
        }

        /// <summary>
        /// This function selects documents by file name.
        /// </summary>
        /// <param name="lProjectId">[in] The parent project number. If the number is 1 then this function works the same as aaApi_SelectDocumentsByFileName.</param>
        /// <param name="lpctstrFileName">[in] File name (first filter criteria). NULL isn't allowed.</param>
        /// <param name="lpctstrName">[in] Document name (second filter criteria). Pass NULL to prevent filtering by document name.</param>
        /// <param name="lpctstrDesc">[in] Document description (third filter criteria). Pass NULL to prevent filtering by document description.</param>
        /// <param name="lpctstrVersion">[in] Document version (fourth filter criteria). Pass NULL to prevent filtering by document version.</param>
        /// <returns>If successful, the number (0..n) of selected items; otherwise PW_ERR_XX.</returns>
        [DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern int aaApi_SelectDocumentsByNameProp(int lProjectId, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrFileName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrDesc, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrVersion);

		/// <summary>
		/// This function returns the application that is connected to the file extension.
		/// </summary>
		/// <param name="lpctstrExtension">[in] The extension name without preceding dot.</param>
		/// <returns> the value (0..n) of application type, or value smaller than 0, when the value is not defined.</returns>
		[DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern int aaApi_GetFExtensionApplication(string lpctstrExtension);

		/// <summary>
		/// Retrieves a document's numeric properties.
		/// </summary>
		/// <param name="PropertyId">  [in] One of the AAO_DOC_XX constants. </param>
		/// <param name="lIndex">   [in] The line index of the document in the item list.</param>
		/// <returns>If successful, the numeric value of the requested property; otherwise PW_ERR_XX.</returns>
		/// <remarks>Line indexes are zero based (0 ... selected documents - 1). </remarks>
		[DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern int aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty PropertyId, int lIndex = 0);
         
		/// <summary>
		/// Retrieves a document's string properties.
		/// </summary>
		/// <param name="PropertyId">[in] One of the AAO_DOC_XX constants.</param>
		/// <param name="Index">[in] The line index of the document in the item list.</param>
		/// <returns>The string value of the requested property.</returns>
		/// <remarks>Line indexes are zero based (0 ... selected documents - 1). 
		/// - The value returned by the function will be referenced while the corresponding document in the item list remains selected. 
		/// - If the query did not fail, the value will persist for a while, so the caller should not free the returned pointer explicitly.</remarks>
		[DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetDocumentStringProperty")]
		unsafe private static extern IntPtr unsafe_aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty PropertyId, int Index);


		/// <summary>
		/// Creates a new document.
		/// </summary>
		/// <param name="docCreateParam">[in] Structure that describes the document to create.</param>
		/// <returns>If successful, the function returns a non-zero value, otherwise 0.</returns>
		/// <remarks>- The function is able to use DDE (Dynamic Data Exchange) to initiate the application. 
		/// - If the execution is successful, the document will be locked for writing by the current user. 
		/// - It means that the document will be checked-out, and the working file is located in the working directory.</remarks>
		[DllImport("dmscli.dll", CharSet = CharSet.Unicode)]public static extern bool aaApi_CreateDocument2(ref PWConstants.DocumentCreateParam docCreateParam);


		/// <summary>
		/// Retrieves the document ID.
		/// </summary>
		/// <param name="lIndex">[in] Zero based index of the item in the item list.</param>
		/// <returns>If successful, the ID of the document is returned; otherwise a value &lt;= 0 is returned.</returns>
		/// <remarks>The returned id may be used in functions other than the locking document functions. 
		/// In order to do so, AADOC_ID_ADJUSTMENT will need to get subtracted from the ID (formerly it had to be added?):&lt;/br&gt; 
		/// docId -= AAConstant.AADOC_ID_ADJUSTMENT;	// AAIDADJUST</remarks>
		[DllImport("dmscli.dll", CharSet = CharSet.Unicode)]public static extern int aaApi_GetDocumentId(int lIndex);   

		/// <summary>
		/// This function retrieves a list of GUIDS for document IDs.
		/// </summary>
		/// <param name="lCount">[in, readonly] Number of documents in the arrays pDocuments and docGuids.</param>
		/// <param name="pDocuments">[in, readonly] Pointer to an array of AADOCITEM structures.</param>
		/// <param name="docGuids">[out] Pointer to an array of DocGUIDS with lCount elements.</param>
		/// <returns>TRUE if not missmatched ids.</returns>
		[DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaApi_GetDocumentGUIDsByIds([In]int lCount, [In]PWConstants.AaDocItem[] pDocuments, [Out]Guid[] docGuids);


		/// <summary>
		/// Retrieves a document's numeric properties.
		/// </summary>
		/// <param name="lPropertyId">[in] One of the AAO_DOC_XX constants.</param>
		/// <param name="lIndex">[in] The line index of the document in the item list.</param>
		/// <returns>If successful, the numeric value of the requested property; otherwise PW_ERR_XX.</returns>
		[DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern IntPtr aaApi_GetDocumentGuidProperty(int lPropertyId, int lIndex);
		#endregion

		#region Not Standard Kernel

		/// <summary>
		/// This function creates, through PDM® Works, a document and links it with a file.
		/// </summary>
		/// <remarks>If the lpctstrSourceFile parameter is a valid file path, this function will copy the file into the working directory, rename it to pass the lpctstrFilename parameter and check in the document. The function was altered to promt user to in add document window to input document names if parameter lpctstrName is empty.</remarks>
		/// <param name="plDocumentId">[out] Newly created Document ID is returned in pointer parameter.</param>
		/// <param name="lProjectId">[in] Project ID in which will be new document added.</param>
		/// <param name="lStorageId">[in] ID of document storage type of new document (0 ... n). </param>
		/// <param name="lFileType">[in] File type ID of document (0 ... n). </param>
		/// <param name="lItemType">[in] Item Type ID of document (0 ... n). </param>
		/// <param name="lApplicationId">[in] Application ID of new document (0 ... n).</param>
		/// <param name="lDepartmentId">[in] Department ID of new document (0 ... n). </param>
		/// <param name="lWorkspaceProfileId">[in] Workspace profile ID of new document (0 ... n). </param>
		/// <param name="lpctstrSourceFile">[in] Path to file name.</param>
		/// <param name="lpctstrFileName">[in] New name of new document.</param>
		/// <param name="lpctstrName">[in] Description.</param>
		/// <param name="lpctstrDesc">[in] Description.</param>
		/// <param name="lpctstrVersion">[in] Version.</param>
		/// <param name="bLeaveOut">[in] Sets as check out (Checked-out = true,  checked-in = false).</param>
		/// <param name="ulFlags">[in] Possible value: AADOCNEW_OPENORIG_OPEN_WORKING_FILE.</param>
		/// <param name="lptstrWorkingFile">[out] Buffer receiving the working file name.</param>
		/// <param name="lBufferSize">[in] Number of characters available in the working file buffer.</param>
		/// <param name="plAttributeId">[out] Id of new attribute?</param>
		/// <returns>Result: 'true' if successfull, 'false' if unsuccessfull.</returns>
		[DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool aaApi_CreateDocument(ref int plDocumentId, int lProjectId, int lStorageId, int lFileType, int lItemType, int lApplicationId, int lDepartmentId, int lWorkspaceProfileId,[In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrSourceFile, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrFileName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrDesc, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrVersion, bool bLeaveOut, uint ulFlags, StringBuilder lptstrWorkingFile, int lBufferSize, ref int plAttributeId);



		/// <summary>
		/// This function adds a new version to the current one. 
		/// </summary>
		/// <remarks>If the working file won't be found, a corresponding message will appear, and the old version will remain checked out. The current document version will get upgraded.</remarks>
		/// <param name="ulFlags">[in] Possible flags are AAREV_VERSION, AAREV_REVISION, AAREV_UPLEVEL.</param>
		/// <param name="lProjectId">[in] Project ID in which new check-in will be performed.</param>
		/// <param name="lDocumentId">[in] Document ID in which new version will be made.</param>
		/// <param name="lpctstrVersion">[in] Version.</param>
		/// <param name="lpctstrComment">[in] Comment.</param>
		/// <param name="lplVersionDocId">[out] Newly created Version Document ID is returned in pointer parameter.</param>
		/// <returns>Result: true if successfull, false if unsuccessfull.</returns>
		[DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool aaApi_NewDocumentVersion2(uint ulFlags, int lProjectId, int lDocumentId, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrVersion, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrComment, ref int lplVersionDocId);


		/// <summary>
		/// Changes the file a document is linked to.
		/// Applies for: DMS, File, Folder, FTP, IFS
		/// </summary>
		/// <param name="vaultID">[in] ID of the vault containing the document.</param>
		/// <param name="documentID">[in] ID of the document.</param>
		/// <param name="fileName">[in] New file name.</param>
		[DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaApi_ChangeDocumentFile(int vaultID, int documentID, [In, MarshalAs(UnmanagedType.LPWStr)] string fileName);   


		/// <summary>
		/// Retrieves a document's string property. lptstrWorkingFile function.
		/// </summary>
		/// <param name="PropertyId">  [in] One of the AAO_DOC_XX constants. </param>
		/// <param name="Index">    [in] The line index of the document in the item list. </param>
		/// <returns>The value returned by the function will be referenced while the corresponding document in the item list remains selected. If the query did not fail, the value will persist for a while, so the caller should not free the returned pointer explicitly.</returns>
		public static string aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty PropertyId, int Index = 0)
		{
			// The native string belongs to the item list and stays valid only while the document
			// remains selected, so it is copied to a managed string at once and never freed here.
			return Marshal.PtrToStringUni(unsafe_aaApi_GetDocumentStringProperty(PropertyId, Index));
		}


		/// <summary>
		/// This function modifies an existing document.
		/// </summary>
		/// <param name="lProjectId">[in] ID of the project in which the document shall be modified. If the id is 0, then the function looks for the document in the root project.</param>
		/// <param name="plDocumentId">[in] ID of the document to be modified.</param>
		/// <param name="lFileType">[in] File type ID of document (0 ... n).</param>
		/// <param name="lItemType">[in] Item type ID of document (0 ... n).</param>
		/// <param name="lApplicationId">[in] Application ID of new document (0 ... n).</param>
		/// <param name="lDepartmentId">[in] Department ID of new document (0 ... n).</param>
		/// <param name="lWorkspaceProfileId">[in] Workspace profile ID of new document (0 ... n).</param>
		/// <param name="lpctstrFileName">[in] New name of new document.</param>
		/// <param name="lpctstrName">[in] New name of new document (if name is empty, then there will prompt in windows document attributes).</param>
		/// <param name="lpctstrDesc">[in] Description of document.</param>
		/// <returns>Result: true if successfull, false if unsuccessfull</returns>
		[DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool aaApi_ModifyDocument(int lProjectId, int plDocumentId, int lFileType, int lItemType, int lApplicationId, int lDepartmentId, int lWorkspaceProfileId, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrFileName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpctstrDesc);

		/// <summary>
		/// Fetches a document into a working directory without changing the document's lock state.
		/// </summary>
		/// <param name="ulFlags">[in] Possible flags: AADOCFETCH_RECURSIVE, AADOCFETCH_LIMIT_PRIORITY_LOW, AADOCFETCH_LIMIT_PRIORITY_NORMAL, AADOCLFETCH_LIMIT_PRIORITY_HIGH, AADOCFETCH_OPEN_AFTERWARDS, AADOCFETCH_TOUCH_AFTER.</param>
		/// <param name="lProjectId">[in] ID of the project containing the document. Set to 0 for the root project.</param>
		/// <param name="lDocumentId">[in] Document ID.</param>
		/// <param name="lptstrWorkingDir">[in] Working directory. The function creates a unique directory for each fetch operation inside this directory.</param>
		/// <param name="lptstrFileName">[in, out] local file name, file name is user in lptstrFileName.ToString() in external function call.</param>
		/// <param name="lDSLength">[in] Number of characters available in the FileName buffer.</param>
		/// <returns>Result: true if successfull, false if unsuccessfull</returns>
		[DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool aaApi_FetchDocumentFromServer(uint ulFlags, int lProjectId, int lDocumentId, [In, MarshalAs(UnmanagedType.LPWStr)] string lptstrWorkingDir, [Out] StringBuilder lptstrFileName, int lDSLength);


		/// <summary>
		/// This function refreshes the local copy with new version.
		/// </summary>
		/// <param name="lProjectNo">[in] Project ID in which the new version check will be performed.</param>
		/// <param name="lDocumentId">[in] Document ID in which the new version check will be performed.</param>
		/// <returns>Result: true if successfull, false if unsuccessfull.</returns>
		[DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool aaApi_RefreshDocumentCopy(int lProjectNo, int lDocumentId);


		#endregion


		/// <summary>
		/// Retrieves the document full name path.
		/// </summary>
		/// <param name="lProjectId">[in] Not used.</param>
		/// <param name="lDocumentId">[in] Document ID.</param>
		/// <param name="bUseDesc">[in] Description usage flag. </param>
		/// <param name="tchSeparator">[in] Separator char. </param>
		/// <returns>If successful it returns the actual path, othervise StringBuilder.Empty</returns>
		/// <remarks>The path can be used in eg. EDM searches etc. </remarks>
		public static string aaApi_GetDocumentNamePath2(int lProjectId, int lDocumentId, bool bUseDesc,char tchSeparator)
        {
            try
            {
                // Holds at most 256 characters including the terminator; a longer path makes the
                // native call fail, and the method then returns an empty string.
                StringBuilder buf = new StringBuilder(256);
                // The size passed must match the builder's capacity; a larger number would let the
                // native code write past the buffer.
                if (aaApi_GetDocumentNamePath2(lProjectId, lDocumentId, bUseDesc, tchSeparator, buf, 256))
                {
                    return buf.ToString();
                }
                else
                {
                    // Failure gives an empty string, not null or an exception, so callers cannot
                    // tell an empty path from an error.
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                throw;
            }            
        }

        /// <summary>
        /// Retrieves document file name.
        /// </summary>
        /// <param name="projid">[in] Project containing the document.</param>
        /// <param name="docid">[in] Document id.</param>
        /// <returns>If successful it returns the result, otherwise StringBuilder.Empty</returns>
        public static string aaApi_GetDocumentFileName(int projid, int docid)
        {
            try
            {
                // Same 256-character limit as the name path; buf.Capacity is passed below so the
                // buffer size and the size passed always match.
                StringBuilder buf = new StringBuilder(256);
                if (aaApi_GetDocumentFileName(projid, docid, buf, buf.Capacity))
                {
                    return buf.ToString();
                }
                else
                {
                    // An empty string stands for any failure, so it also hides the error detail
                    // the native library may hold.
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                throw;
            }            
        }

    
        /// <summary>
        /// Pushes an approved document back to the server, regardless where in the stage it is, if it's current and the user has the rights to.
        /// </summary>
        /// <param name="projectId">[in] ID of the containing project. This can be 0 to indicate the root project.</param>
        /// <param name="docId">[in] ID of the document to be pushed.</param>
        /// <param name="auditTrailComment">[in] Audit trail comment.</param>
        /// <returns>SUCCESS (TRUE) or FAILURE.</returns>
        private const uint AADOCP_FLAG_FORCE_CHECKIN = 0x00000004;
        public static bool aaApi_PushDocumentToServer(int projectId, int docId, string auditTrailComment)
        {
            // The force check-in flag is always applied; callers have no way to push without it.
            int flag = Convert.ToInt32(AADOCP_FLAG_FORCE_CHECKIN);            
            // Copies the comment into unmanaged UTF-16 memory, since the import takes a raw
            // pointer and not a marshaled string.
            IntPtr commentPtr = Marshal.StringToHGlobalUni(auditTrailComment);
            try
            {
                return aaApi_PushDocumentToServer((uint)flag, projectId, docId, commentPtr);
            }
            finally
            {
                // Freed in finally so the unmanaged copy never leaks, whether the native call
                // returns or throws.
                Marshal.FreeHGlobal(commentPtr);
            }
        }


        /// <summary>
        /// Checks out a document for writing and fetches it to current working directory.
        /// </summary>
        /// <param name="lProjectNo">[in] Project ID in which the new version check will be performed.</param>
        /// <param name="lDocumentId">[in] Document ID in which the new version check will be performed.</param>
        /// <param name="lpctstrWorkdir">[in] Working directory.</param>
        /// <param name="FileName">[out] Local file name.</param>
        /// <returns>>0 if successfull</returns>
        public static bool aaApi_CheckOutDocument(int lProjectNo, int lDocumentId, string lpctstrWorkdir, out string FileName)
        {
            // The size given to the native call below must stay equal to this capacity of 256.
            StringBuilder fileNameBuilder = new StringBuilder(256);
            bool success = aaApi_CheckOutDocument(lProjectNo, lDocumentId, lpctstrWorkdir, fileNameBuilder, 256);
            // The file name is read even on failure, so when success is false it may be empty or
            // left over from a partial call.
            FileName = fileNameBuilder.ToString();
            return success;
        }



        /// <summary>
        /// Wrapper for PDMWorks create document.
        /// </summary>        
        /// <returns>>0 if successfull (true)</returns>
        public static bool aaApi_CreateDocument(ref int plDocumentId, int lProjectId, int lStorageId, int lFileType, int lItemType, int lApplicationId, int lDepartmentId, int lWorkspaceProfileId, string lpctstrSourceFile, string lpctstrFileName, string lpctstrName, string lpctstrDesc, string lpctstrVersion, bool bLeaveOut, uint ulFlags, out string lptstrWorkingFile, ref int plAttributeId)
        {
            try
            {
                // Working file name buffer of 256 characters; the same number is passed as
                // lBufferSize below.
                StringBuilder sb = new StringBuilder(256);
                bool success = aaApi_CreateDocument(ref plDocumentId, lProjectId, lStorageId, lFileType, lItemType, lApplicationId, lDepartmentId, lWorkspaceProfileId, lpctstrSourceFile, lpctstrFileName, lpctstrName, lpctstrDesc, lpctstrVersion, bLeaveOut, ulFlags, sb, 256, ref plAttributeId);
                // The out value is set before returning whether or not creation succeeded; check
                // the result before using the path.
                lptstrWorkingFile = sb.ToString();
                return success;
            }
            catch (Exception e)
            {                
                throw;
            }
        }


        /// <summary>
        /// Fetches without changing the lock state, using the fixed flag value 2; the file name
        /// buffer is 260 characters to match the size passed below.
        /// </summary>
        public static bool DownloadDocument(int ProjectId, int DocumentId, string WorkingDir, out string FileName)
        {   
            StringBuilder sb = new StringBuilder(260);
            bool success = aaApi_FetchDocumentFromServer(2, ProjectId, DocumentId, WorkingDir, sb, 260);
            // The returned name is the local file name written by the fetch, inside the unique
            // directory it creates under WorkingDir.
            FileName = sb.ToString();

            return success;
        }
	}
}
