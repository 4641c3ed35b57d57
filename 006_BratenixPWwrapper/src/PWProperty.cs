/*
 * Binds dmscli.dll getters for a project's numeric and string properties, indexed by lIndex, which
 * defaults to 0.
 */
namespace Bratenix.PWwrapper {
  public class PWProperty {
    #region Get String/Long Property

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern int aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty PropertyId, int lIndex = 0);

    [System.Runtime.InteropServices.DllImport("dmscli.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "aaApi_GetProjectStringProperty")]
    private static extern System.IntPtr unsafe_aaApi_GetProjectStringProperty(PWConstants.ProjectProperty PropertyId, int lIndex);

    /// <summary>
    /// Copies the UTF-16 text at the returned pointer into a managed string; a zero pointer gives
    /// null, and omitting lIndex passes 0.
    /// </summary>
    public static string aaApi_GetProjectStringProperty(PWConstants.ProjectProperty PropertyId, int lIndex = 0) {
      return System.Runtime.InteropServices.Marshal.PtrToStringUni(unsafe_aaApi_GetProjectStringProperty(PropertyId, lIndex));
    }

    #endregion Get String/Long Property
  }
}
