/*
 * Binds dmscli.dll and dmawin.dll functions for finding, selecting, creating and changing
 * projects, plus one helper built on them. The Select functions return an int, which
 * HasChildProjects treats as a count of selected rows. Functions such as aaApi_GetProjectId then
 * take a row index. The dmawin.dll functions take a parent window handle. Strings are passed as
 * UTF-16 where CharSet.Unicode is set, and CharSet.Auto also resolves to Unicode on Windows
 * NT-based systems.
 */
namespace Bratenix.PWwrapper {
  public class PWProject {
    #region Select API procedures

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public static extern int aaApi_GetProjectIdFromFileName2(string inputFileName);

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public static extern int aaApi_SelectDocumentsByProjectId(int lProjectId);

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public static extern int aaApi_GetProjectId(int lIndex);

    /// <summary>
    /// lIndex defaults to 0, so callers can omit it. The native int result is returned as the
    /// AccessMasks enum with no range check.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public static extern PWConstants.AccessMasks aaApi_GetProjectAccess(int lProjectId, int lIndex = 0);

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public static extern System.IntPtr aaApi_SelectRichProjectOfFolder(int lProjectId);

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public static extern int aaApi_SelectProject(int lProjectId);

    [System.Runtime.InteropServices.DllImport("dmawin.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern int aaApi_SelectProjectDlg(System.IntPtr hWndParent, string lpctstrTitle, int lProjectId);

    /// <summary>
    /// lplProjectId is passed by reference, so its value goes in and the native side can write a
    /// project ID back into the same variable.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dmawin.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern int aaApi_SelectProjectDlg2(System.IntPtr hWndParent, string lpctstrTitle, string lpctstrRootText, uint ulFlags, System.IntPtr hIcon, ref int lplProjectId);

    #endregion Select API procedures

    /// <summary>
    /// createdVaultID is passed by reference and receives the value the native side writes; name
    /// and description are marshaled as UTF-16.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern bool aaApi_CreateProject(ref int createdVaultID, int parentID, int storageID, int managerID, PWConstants.VaultType type, int workflowID, int workspaceProfileID, int copyAccessFromProject, string name, string description);

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern bool aaApi_CreateProject2(PWConstants.AaProjItem lpProject, int lAccFromProject);

    [System.Runtime.InteropServices.DllImport("dmawin.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern System.IntPtr aaApi_CreateProjectDlg(System.IntPtr hWndParent, string lpctstrTitle, int lParentProjectId);

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern int aaApi_SelectTopLevelProjects();

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern int aaApi_SelectChildProjects(int iParentId);

    /// <summary>
    /// The descriptor struct is passed by reference, so the native side reads the caller's copy and
    /// can change its fields in place.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern bool aaApi_ModifyProject2(ref PWConstants.VaultDescriptor vaultDescriptor);

    /// <summary>
    /// The caller must allocate the StringBuilder with a capacity of at least BufferSize
    /// characters, for example new StringBuilder(1024) with BufferSize 1024. The native side writes
    /// UTF-16 text into it, and tchSeparator is sent as a 2-byte character.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern bool aaApi_GetProjectNamePath2(int ProjectId, bool UseDesc, char tchSeparator, System.Text.StringBuilder StringBuffer, int BufferSize);

    /// <summary>
    /// Returns "Y" only when aaApi_SelectChildProjects reports more than zero, so 3 gives "Y" while
    /// 0 or a negative result gives "N". Each call runs the select again.
    /// </summary>
    public static string HasChildProjects(int id) {
      if (aaApi_SelectChildProjects(id) > 0) {
        return "Y";
      }
      return "N";
    }
  }
}
