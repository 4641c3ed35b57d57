/*
 * Wraps a native datasource client library through P/Invoke and adds managed helpers for logging
 * in, listing datasources and reading the active connection. Login hashes the credential tuple
 * with SHA-256 and keeps the resulting datasource handle in a process-wide static table. Later
 * logins with the same tuple can reuse that handle by reactivating it, and fall back to a fresh
 * native login when reactivation fails. The other helpers read whichever datasource the native
 * layer currently treats as active, so they only return useful values after a successful login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using static Bratenix.PWwrapper.PWConstants;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// All members are static, so every caller in the process shares one native session context and
    /// one handle cache.
    /// </summary>
    public class PWConnection
    {
        #region DMSCLI

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaApi_Initialize(int init);

        [DllImport("KERNEL32.dll")]
        private static extern bool SetEnvironmentVariable(string name, string val);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr aaApi_GetActiveDatasource();

        /// <summary>
        /// Returns a pointer to a native string rather than a managed string; GetUserPassword
        /// converts it.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr aaApi_GetUserPassword(string szUser);


        /// <summary>
        /// Returns how many datasources the native layer knows about; the index getters below are
        /// called with 0 to count-1 after this call.
        /// </summary>
        [DllImport("dmscli.dll",
                       CharSet = CharSet.Auto,
                       CallingConvention = CallingConvention.StdCall)]
        static extern int aaApi_SelectDatasources();

        [DllImport("dmscli.dll",
                        CharSet = CharSet.Auto,
                        CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr aaApi_GetDatasourceName(int lIndex);
            
        [DllImport("dmscli.dll",
                        CharSet = CharSet.Auto,
                        CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr aaApi_GetDatasourceInternalName(int lIndex);
        
        [DllImport("dmscli.dll",
                        CharSet = CharSet.Auto,
                        CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr aaApi_GetDatasourceFullName(int lIndex);

        [DllImport("dmscli.dll",
                        CharSet = CharSet.Auto,
                        CallingConvention = CallingConvention.StdCall)]
        public static extern bool aaApi_IsConnectionLost();

        /// <summary>
        /// Writes the name into the caller's buffer, whose capacity in characters is passed as the
        /// second argument.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Auto,
CallingConvention = System.Runtime.InteropServices.
CallingConvention.StdCall)]
        static extern bool aaApi_GetActiveDatasourceName(
         System.Text.StringBuilder lptstrName, int lNameSize);

        [DllImport("dmawin.dll", CharSet = CharSet.Auto,
CallingConvention = System.Runtime.InteropServices.
CallingConvention.StdCall)]
        public static extern int aaApi_LoginDlgExt(IntPtr hWndParent,
  string lpctstrTitle, int ulFlags, System.Text.StringBuilder lptstrDataSource,
  int lDSLength, string lpctstrUsername,string lpctstrPassword, string lpctstrSchema);

        /// <summary>
        /// Raw native login, taking the datasource type as an int; the managed overload with the
        /// extra reuse flag calls this after casting the enum.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaApi_Login(int iDSType, string lptstrDataSource,
            string lpctstrUsername, string lpctstrPassword, string lpctstrSchema);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr aaApi_ActivateDatasourceByHandle(IntPtr dsHandle);
        

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool
          aaApi_AdminLogin(PWConstants.DataSourceType lDSType,
            string sDatasourceName, string lpctstrUsername, string lpctstrPassword);

        /// <summary>
        /// Fills the three caller-supplied buffers with name, user and schema, and returns a
        /// handle; GetConnectionInfo treats a zero return as failure.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Auto,
CallingConvention = System.Runtime.InteropServices.
CallingConvention.StdCall)]
        static extern IntPtr aaApi_GetConnectionInfo2(IntPtr hDataSource,
  ref bool lpbODBC, ref int lplNativeType, ref int lplLoginType,
  System.Text.StringBuilder lptstrName, int lLenName,
  System.Text.StringBuilder lptstrUser, int lLenUser,
  System.Text.StringBuilder lptstrSchema, int lLenSchema);

        [DllImport("dmscli.dll", CharSet = CharSet.Auto,
CallingConvention = System.Runtime.InteropServices.
CallingConvention.StdCall)]
        static extern IntPtr aaApi_GetConnectionInfo5(IntPtr hDataSource,
  ref bool lpbODBC, ref int lplNativeType, ref int lplLoginType,
  System.Text.StringBuilder lptstrName, int lLenName,
  System.Text.StringBuilder lptstrUser, int lLenUser,
  System.Text.StringBuilder lptstrSchema, int lLenSchema);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_GetActiveDatasourceNativeType();


        [DllImport("dmscli.dll", CharSet = CharSet.Auto,
          CallingConvention = System.Runtime.InteropServices.
          CallingConvention.StdCall)]
        public static extern bool aaApi_GetCurrentSession(IntPtr pSession);

        #endregion

        /// <summary>
        /// Maps a credential hash string to a boxed IntPtr datasource handle; entries are added or
        /// overwritten after each successful login and never removed here.
        /// </summary>
        internal static Hashtable sessionHandles = new Hashtable();
        
        /// <summary>
        /// Joins the five values with underscores, encodes them as UTF-16 and hashes them with
        /// SHA-256. The 32-byte digest becomes a 44-character Base64 key ending in one '=' pad, so
        /// the cache never holds the plain credentials.
        /// </summary>
        private static string GetCredentialHash(
          PWConstants.DataSourceType lDSType, string lptstrDataSource,
          string lpctstrUsername, string lpctstrPassword, string lpctstrSchema)
        {
            string str = $"{lptstrDataSource}_{lpctstrUsername}_{lpctstrPassword}_{lpctstrSchema}_{lDSType.ToString()}";

            byte[] bytes = Encoding.Unicode.GetBytes(str);

            string hash;
            using (var sha = SHA256.Create())
            {
                hash = Convert.ToBase64String(sha.ComputeHash(bytes));
            }

            return hash;
        }

        /// <summary>
        /// Logs in, or reuses a cached handle for identical credentials, and returns true if the
        /// caller ends up with an active session.
        /// </summary>
        public static bool aaApi_Login(
          PWConstants.DataSourceType lDSType, string lptstrDataSource,
          string lpctstrUsername, string lpctstrPassword, string lpctstrSchema, bool bReuseExistingConnection)
        {
            IntPtr lpCurrentSession = IntPtr.Zero;
            string credentialHash = GetCredentialHash(lDSType, lptstrDataSource, lpctstrUsername, lpctstrPassword, lpctstrSchema);

            try
            {
                // Without the reuse flag the cache is not read, but a successful login below still
                // writes its handle into the cache.
                if (bReuseExistingConnection
                    && sessionHandles.Contains(credentialHash))
                {
                    // A cached zero handle counts as no entry, so control takes the fresh-login
                    // path.
                    if (IntPtr.Zero != (IntPtr)sessionHandles[credentialHash])
                        lpCurrentSession = (IntPtr)sessionHandles[credentialHash];
                }

                if (IntPtr.Zero == lpCurrentSession)
                {
                    bool bLogin = aaApi_Login((int)lDSType, lptstrDataSource,
                      lpctstrUsername, lpctstrPassword, lpctstrSchema);
                    if (bLogin == true)
                    {
                        // The handle cached is whatever datasource is active right after login,
                        // not a value returned by the login call itself.
                        lpCurrentSession = aaApi_GetActiveDatasource();
                        sessionHandles[credentialHash] = lpCurrentSession;
                    }
                    return bLogin;
                }
                else
                {
                    // A zero result means the cached handle could not be reactivated, for example
                    // after the session ended, so it logs in again and overwrites the cache entry.
                    IntPtr chk = aaApi_ActivateDatasourceByHandle(lpCurrentSession);
                    
                    if (IntPtr.Zero == chk)
                    {
                        bool bLogin = aaApi_Login((int)lDSType, lptstrDataSource,
                          lpctstrUsername, lpctstrPassword, lpctstrSchema);
                        if (bLogin == true)
                        {
                            lpCurrentSession = aaApi_GetActiveDatasource();
                            sessionHandles[credentialHash] = lpCurrentSession;
                        }
                        return bLogin;
                    }
                    else
                        return true;
                }
            }
            catch(Exception)
            {
                // Any exception, such as the native library failing to load, is reported as a
                // failed login rather than thrown.
                return false;
            }
            
        }

        public static string GetUserPassword(String username)
        {
            // PtrToStringAuto returns null when the native call returns a zero pointer.
            return Marshal.PtrToStringAuto(aaApi_GetUserPassword(username));
        }

        /// <summary>
        /// Matches the active datasource's full name against each listed full name and returns the
        /// short name at the same index. If the match is at index 2, the name at index 2 is
        /// returned. With no match it returns the full name, which is empty when no datasource is
        /// active.
        /// </summary>
        public static String GetActiveDataSourceViewName()
        {
            string activeFullName = GetActiveDataSourceName();

            // Calls SelectDatasources on every lookup, so the index space reflects the native list
            // at call time.
            int iCount = aaApi_SelectDatasources();

            for (int i=0; i < iCount; i++)
            {
                string fullname = Marshal.PtrToStringAuto(aaApi_GetDatasourceFullName(i));

                if (activeFullName == fullname)
                {
                    return Marshal.PtrToStringAuto(aaApi_GetDatasourceName(i));
                }                
            }

            return activeFullName;
        }

        public static string GetActiveDataSourceName()
        {
            // The same capacity of 256 is passed to the native call so it knows the buffer size.
            StringBuilder name = new StringBuilder(256);

            if (aaApi_GetActiveDatasourceName(name, 256))
            {
                return name.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Produces short names in native index order, the same order GetDataSources uses, so
        /// positions in the two lists correspond.
        /// </summary>
        public static List<string> GetDataSourcesViewName()
        {
            List<string> ret = new List<string>(); 
            int iCount = aaApi_SelectDatasources();

            for (int i = 0; i < iCount; i++)
            {
                string name = Marshal.PtrToStringAuto(aaApi_GetDatasourceName(i));
                ret.Add(name);
            }

            return ret;
        }

        public static List<string> GetDataSources()
        {
            List<string> ret = new List<string>();
            int iCount = aaApi_SelectDatasources();

            for (int i = 0; i < iCount; i++)
            {
                string fullname = Marshal.PtrToStringAuto(aaApi_GetDatasourceFullName(i));
                ret.Add(fullname);
            }

            return ret;
        }

        /// <summary>
        /// Wraps the native call with 256-character buffers and returns the three strings as outs.
        /// The strings are copied even when the returned handle is zero.
        /// </summary>
        public static IntPtr GetConnectionInfo2(IntPtr hDataSource,
    ref bool lpbODBC, ref int lplNativeType, ref int lplLoginType,
    out string Name, out string User, out string Schema)
        {
            try
            {
                StringBuilder _name = new StringBuilder(256);
                StringBuilder _user = new StringBuilder(256);
                StringBuilder _schema = new StringBuilder(256);

                IntPtr ret = aaApi_GetConnectionInfo2(hDataSource, ref lpbODBC,
                    ref lplNativeType, ref lplLoginType,
                    _name, 256, _user, 256, _schema, 256);

                Name = _name.ToString();
                User = _user.ToString();
                Schema = _schema.ToString();

                return ret;
            }
            catch (Exception )
            {
                // Exceptions propagate unchanged to the caller; GetConnectionInfo catches them.
                throw;
            }
        }

        /// <summary>
        /// Reads the active datasource's connection and fetches the user's password through
        /// GetUserPassword. The ODBC flag, native type, login type and schema are read but
        /// discarded.
        /// </summary>
        public static bool GetConnectionInfo(out IntPtr hDataSource, out string DataSource,
            out string UserName, out string TempPassword)
        {
            try
            {
                bool lpbODBC = false;
                int lpNativeType = 0;
                int lpLoginType = 0;
                string Schema = string.Empty;

                // Exceptions here come back as a zero handle, which the native info call then
                // receives as its datasource argument.
                hDataSource = GetActiveDatasource();
                if (IntPtr.Zero != GetConnectionInfo2(hDataSource, ref lpbODBC, ref lpNativeType,
                    ref lpLoginType, out DataSource, out UserName, out Schema))
                {
                    TempPassword = GetUserPassword(UserName);
                    return true;
                }
            }
            catch (Exception )
            {
            }
            // On any failure or exception, every out value is reset, so callers see empty strings
            // and a zero handle even if a handle was obtained earlier.
            UserName = "";
            hDataSource = IntPtr.Zero;
            DataSource = "";
            TempPassword = "";
            return false;
        }

        /// <summary>
        /// Turns exceptions from the native call into a zero handle, the same value used elsewhere
        /// here to mean no datasource.
        /// </summary>
        public static IntPtr GetActiveDatasource()
        {
            try
            {
                return aaApi_GetActiveDatasource();
            }
            catch (Exception )
            {
                return IntPtr.Zero;
            }
        }
    }
}
