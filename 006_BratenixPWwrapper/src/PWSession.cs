/*
 * Logs a user in to a data source through the native client libraries and records the connection
 * details right after the login succeeds. Both constructors reject a null DataSourceInfo and then
 * call the matching DoLogin overload. DoLogin tries a login without credentials, then one with the
 * given name and password, then a login dialog. If every attempt fails, the constructor throws
 * with the native last-error text. On success it reads the active view name, the handle, user,
 * password and data source string from PWConnection, plus the admin flag. Dispose logs out by the
 * stored handle.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Collections;

namespace Bratenix.PWwrapper
{
	/// <summary>
	/// Wraps one login to a data source and keeps the connection details read right after it
	/// succeeds; disposing logs out that data source, whichever one is active at that moment.
	/// </summary>
	public sealed class PWSession : IDisposable
	{
		/// <summary>
		/// Basic constructur. Login without ask
		/// </summary>
		public PWSession(IntPtr hwnd,DataSourceInfo dataSourceInfo,string sUserName,string sPassword,bool LogInAs)
		{
			// The constructor throws on a null DataSourceInfo before any native call. The caller
			// never receives the object, so setting LoggedInOK first has no visible effect.
			if (dataSourceInfo == null)
			{
				this.LoggedInOK = false;
				throw new Exception("Datasource name not set");
			}

			// Shoot login
			TypeOfLogin temp = TypeOfLogin.UserDialog;

			if (!DoLogin(hwnd,dataSourceInfo,sUserName,sPassword,LogInAs,out temp))
			{
				this.LoggedInOK = false;
				// If the hwnd overload of DoLogin saw the dialog cancelled, it set the native
				// error, so this message then reads "User aborted".
				throw new Exception(String.Format(/*Localizable*/"Error logging in to '{0}' as {1}, Error: {2}",dataSourceInfo.ViewName,sUserName,PWMessage.aaApi_GetLastErrorMessage()));
			}

			// Update session information
			this.DatasourceName = PWConnection.GetActiveDataSourceViewName();
			// The session properties are filled only after DoLogin returned true, so LoggedInOK is
			// true only on an object whose login succeeded.
			this.LoggedInOK		= true;

			// DB Handle
			string strDataSource = String.Empty;
			string strUser = String.Empty;
			string strPassword = String.Empty;
			IntPtr hDataSrc = IntPtr.Zero;			
			// The four out parameters overwrite the empty defaults above with the connection
			// handle, data source string, user and password of the connection that was just
			// opened.
			PWConnection.GetConnectionInfo(out hDataSrc, out strDataSource , out strUser , out strPassword);
			
			this.DataSourceHandle = hDataSrc;
			this.User			  = strUser;
			this.Password         = strPassword;
			// The data source string is kept as a StringBuilder, the same type aaApi_Logout takes.
			this.ActiveDataSource = new StringBuilder(strDataSource);
			this.IsAdmin		  = aaApi_IsCurrentUserAdmin();
			// TypOfLogin records which DoLogin branch succeeded: SingleSignOn for the login with
			// no credentials, TemporaryPassword for the login with the given credentials,
			// UserDialog for the dialog.
			this.TypOfLogin		  = temp;
		}

		/// <summary>
		/// Runs the same sequence as the hwnd constructor, but its DoLogin owns the dialog with the
		/// process main window. A cancelled dialog there sets no custom error, so the message shows
		/// whatever error the native layer holds.
		/// </summary>
		public PWSession(DataSourceInfo dataSourceInfo,string sUserName,string sPassword,bool LogInAs)
		{
			if (dataSourceInfo == null)
			{
				this.LoggedInOK = false;
				throw new Exception("Datasource name not set");
			}

			// Shoot login
			TypeOfLogin temp = TypeOfLogin.UserDialog;

			if (!DoLogin(dataSourceInfo,sUserName,sPassword,LogInAs, out temp))
			{
				this.LoggedInOK = false;
				throw new Exception(String.Format(/*Localizable*/"Error logging in to '{0}' as {1}, Error: {2}",dataSourceInfo.ViewName,sUserName,PWMessage.aaApi_GetLastErrorMessage()));
			}

			// Update session information
			this.DatasourceName = PWConnection.GetActiveDataSourceViewName();
			this.LoggedInOK		= true;

			// DB Handle
			string strDataSource = String.Empty;
			string strUser = String.Empty;
			string strPassword = String.Empty;
			IntPtr hDataSrc = IntPtr.Zero;			
			PWConnection.GetConnectionInfo(out hDataSrc, out strDataSource, out strUser, out strPassword);
			
			this.DataSourceHandle = hDataSrc;
			this.User			  = strUser;
			this.Password         = strPassword;
			this.ActiveDataSource = new StringBuilder(strDataSource);
			this.IsAdmin		  = aaApi_IsCurrentUserAdmin();
			this.TypOfLogin		  = temp;
		}

		
		/// <summary>
		/// A static table shared by every PWSession instance; the constructors and Dispose shown
		/// here do not touch it.
		/// </summary>
		internal static Hashtable sessionHandles = new Hashtable();
		


        private string _DatasourceName;
        private bool _LoggedInOK;
        private string _User;
        private bool _IsAdmin;
        private IntPtr _DataSourceHandle;
        private string _Password;
        private StringBuilder _ActiveDataSource;
        /// <summary>
        /// Starts as a fresh UserInfo, and the constructors leave it as it is.
        /// </summary>
        private UserInfo _UserInfo = new UserInfo();
        private TypeOfLogin _TypOfLogin;

        public string DatasourceName
        {
          get => this._DatasourceName;
          set => this._DatasourceName = value;
        }

        public bool LoggedInOK
        {
          get => this._LoggedInOK;
          set => this._LoggedInOK = value;
        }

        public string User
        {
          get => this._User;
          set => this._User = value;
        }

        public bool IsAdmin
        {
          get => this._IsAdmin;
          set => this._IsAdmin = value;
        }

        /// <summary>
        /// Dispose passes this handle to aaApi_LogoutByHandle, so assigning a different value
        /// changes which connection gets logged out.
        /// </summary>
        public IntPtr DataSourceHandle
        {
          get => this._DataSourceHandle;
          set => this._DataSourceHandle = value;
        }

        /// <summary>
        /// Holds the password returned by GetConnectionInfo as an ordinary managed string for the
        /// object's lifetime.
        /// </summary>
        public string Password
        {
          get => this._Password;
          set => this._Password = value;
        }

        public StringBuilder ActiveDataSource
        {
          get => this._ActiveDataSource;
          set => this._ActiveDataSource = value;
        }

        public UserInfo UserInfo
        {
          get => this._UserInfo;
          set => this._UserInfo = value;
        }

        public TypeOfLogin TypOfLogin
        {
          get => this._TypOfLogin;
          set => this._TypOfLogin = value;
        }
		#region APIs
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern bool						aaApi_Uninitialize();
		
		[DllImport("dmsgen.dll",CharSet=CharSet.Unicode)]
		public static extern bool						aaApi_GetAPIVersion(ref int iMajorVersionHi,ref int iMajorVersionLo,ref int iMinorVersion,ref int iBuildVersion);
		
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern int						aaApi_SelectDatasources();
		
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern int						aaApi_SelectDatasourcesByServer(uint ulFlags,StringBuilder strServerAddr,uint ulType);
		/// <summary>
		/// A second binding of the same native entry point, taking a string where the declaration
		/// above takes a StringBuilder.
		/// </summary>
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode,EntryPoint="aaApi_SelectDatasourcesByServer")]
		public static extern int						aaApi_SelectDatasourcesByServer2(uint ulFlags,string strServerAddr,uint ulType);
		/// <summary>
		/// Returns a data-buffer handle for the data sources on the given server instead of a
		/// count.
		/// </summary>
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode,EntryPoint="aaApi_SelectDataSourceDataBufferByServer")]
		public static extern IntPtr						aaApi_SelectDataSourceDataBufferByServer2(uint ulFlags,string strServerAddr,uint ulType);

		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern bool						aaApi_IsDatasourceSSO(int index);

		[DllImport("dmscli.dll" , CharSet=CharSet.Unicode)]
		public static extern int						aaApi_GetCurrentUserId();
		[DllImport("dmscli.dll" , CharSet=CharSet.Unicode)]
		public static extern int						aaApi_SelectUser(int lUserId);
		/// <summary>
		/// The raw binding returns a native string pointer; callers use the public wrapper below.
		/// </summary>
		[DllImport("dmscli.dll" , CharSet=CharSet.Unicode, EntryPoint="aaApi_GetUserStringProperty")]
		extern static IntPtr							unsafe_aaApi_GetUserStringProperty(PWConstants.UserProperty lPropertyId,int lIndex);

		/// <summary>
		/// Converts the native pointer with Marshal.PtrToStringUni, which yields null for a zero
		/// pointer. The unsafe block contains no pointer code.
		/// </summary>
		public static string							aaApi_GetUserStringProperty(PWConstants.UserProperty lPropertyId,int lIndex)
		{
			unsafe
			{
				return Marshal.PtrToStringUni(unsafe_aaApi_GetUserStringProperty(lPropertyId,lIndex));
			}
		}
		#endregion
		/// <summary>
		/// Unlike the dmscli bindings, this comes from dmawin.dll and uses CharSet.Auto.
		/// </summary>
		[DllImport("dmawin.dll" , CharSet=CharSet.Auto , CallingConvention=CallingConvention.StdCall)]
		static extern void aaApi_SetDataSource(string lpctstrDataSource);

		#region Logout
		/// <summary>
		/// Dispose uses this call with the stored DataSourceHandle.
		/// </summary>
		[DllImport("dmscli.dll",CharSet=CharSet.Unicode)]
		public static extern bool						aaApi_LogoutByHandle(IntPtr dsHandle);

		[DllImport("dmscli.dll" , CharSet=CharSet.Auto , CallingConvention=CallingConvention.StdCall)]
		public static extern void						aaApi_Logout(StringBuilder lpctstrDSource);
		#endregion
		#region Admin calls
		[DllImport("dmscli.dll" , CharSet=CharSet.Unicode)]
		public static extern bool						aaApi_HasAdminSetup();

		[DllImport("dmscli.dll" , CharSet=CharSet.Unicode)]
		public static extern bool						aaApi_IsCurrentUserAdmin();
		#endregion

        /// <summary>
        /// Login order: when LogInAs is set, the silent attempts are skipped and only the dialog
        /// runs, succeeding only when it returns 1. Otherwise the method tries credential-less,
        /// then credentialed, then the dialog, and stops at the first success.
        /// </summary>
        private bool DoLogin(IntPtr hwnd, DataSourceInfo dataSourceInfo, string sUserName, string sPassword, bool LogInAs, out TypeOfLogin typeOfLogin)
        {
            typeOfLogin = TypeOfLogin.UserDialog;
            // The prompt buffer is preloaded with the data source name and given a capacity of
            // 256. Each dialog call passes it together with that capacity.
            StringBuilder pszPrompt = new StringBuilder(dataSourceInfo.DatasourceName, 256);
            // The return value of the data source selection is ignored; login proceeds regardless.
            PWSession.aaApi_SelectDatasources();
            try
            {
                if (LogInAs)
                  return PWConnection.aaApi_LoginDlgExt(hwnd, "Chaos Desktop - Log In", 0, pszPrompt, pszPrompt.Capacity, sUserName, "", "") == 1;
                // The first attempt passes null user and password with the last flag false;
                // success is reported as SingleSignOn.
                if (!PWConnection.aaApi_Login(PWConstants.DataSourceType.Unknown, dataSourceInfo.DatasourceName, null, null, "", false))
                {
                  // The second attempt passes the caller's credentials with the last flag true;
                  // success is reported as TemporaryPassword.
                  if (!PWConnection.aaApi_Login(PWConstants.DataSourceType.Unknown, dataSourceInfo.DatasourceName, sUserName, sPassword, "", true))
                  {
                    // The dialog result decides the outcome: 1 means logged in, 2 means cancelled,
                    // and any other value means failure.
                    int num = PWConnection.aaApi_LoginDlgExt(hwnd, "Chaos Desktop - Log In", 0, pszPrompt, pszPrompt.Capacity, sUserName, "", "");
                    switch (num)
                    {
                      case 1:
                        typeOfLogin = TypeOfLogin.UserDialog;
                        return true;
                      case 2:
                        // Sets a custom last error, code AAERR_USERERROR_FIRST + 2, so the
                        // constructor's exception message explains the cancellation.
                        PWMessage.aaApi_SetLastError(PWConstants.AAERR_USERERROR_FIRST + 2, "User aborted", "Canceled login");
                        return false;
                      default:
                        return false;
                    }
                  }
                  else
                  {
                    typeOfLogin = TypeOfLogin.TemporaryPassword;
                    return true;
                  }
                }
                else
                {
                  typeOfLogin = TypeOfLogin.SingleSignOn;
                  return true;
                }
            }
            catch (Exception)
            {
                // Any exception thrown by the native calls above, such as a P/Invoke load failure,
                // falls back to the dialog. That result counts only when the dialog returns 1.
                return PWConnection.aaApi_LoginDlgExt(hwnd, "Chaos Desktop - Log In", 0, pszPrompt, pszPrompt.Capacity, sUserName, "", "") == 1;
            }
        }

        /// <summary>
        /// Same login order as the hwnd overload. The dialog is owned by the process main window,
        /// and every dialog result other than 1, including cancel, is a plain failure.
        /// </summary>
        private bool DoLogin(DataSourceInfo dataSourceInfo, string sUserName, string sPassword, bool LogInAs, out TypeOfLogin typeOfLogin)
        {
            typeOfLogin = TypeOfLogin.UserDialog;
            StringBuilder pszPrompt = new StringBuilder(dataSourceInfo.DatasourceName, 256);
            PWSession.aaApi_SelectDatasources();
            try
            {
                // MainWindowHandle is IntPtr.Zero when the process has no main window, so the
                // dialog then has no owner.
                if (LogInAs)
                  return PWConnection.aaApi_LoginDlgExt(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, "Chaos Desktop - Log In", 0, pszPrompt, pszPrompt.Capacity, sUserName, "", "") == 1;
                if (!PWConnection.aaApi_Login(PWConstants.DataSourceType.Unknown, dataSourceInfo.DatasourceName, null, null, "", false))
                {
                  if (!PWConnection.aaApi_Login(PWConstants.DataSourceType.Unknown, dataSourceInfo.DatasourceName, sUserName, sPassword, "", true))
                  {
                    if (PWConnection.aaApi_LoginDlgExt(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, "Chaos Desktop - Log In", 0, pszPrompt, pszPrompt.Capacity, sUserName, "", "") == 1)
                    {
                      typeOfLogin = TypeOfLogin.UserDialog;
                      return true;
                    }
                    else
                      return false;
                  }
                  else
                  {
                    typeOfLogin = TypeOfLogin.TemporaryPassword;
                    return true;
                  }
                }
                else
                {
                  typeOfLogin = TypeOfLogin.SingleSignOn;
                  return true;
                }
            }
            catch (Exception)
            {
              return PWConnection.aaApi_LoginDlgExt(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, "Chaos Desktop - Log In", 0, pszPrompt, pszPrompt.Capacity, sUserName, "", "") == 1;
            }
        }

        /// <summary>
        /// Calls BratenixConnection.Initialize before the admin login. Neither constructor calls
        /// this method.
        /// </summary>
        private bool DoAdminLogin(string sDatasourceName, string sUserName, string sPassword)
        {
            BratenixConnection.Initialize();
            return PWConnection.aaApi_AdminLogin(PWConstants.DataSourceType.Unknown, sDatasourceName, sUserName, sPassword);
        }

        public void Dispose()
        {
            // Logs out this session's own data source, the handle stored in DataSourceHandle,
            // whichever data source is active at dispose time.
            PWSession.aaApi_LogoutByHandle(this.DataSourceHandle);
            // Forces a full garbage collection after each logout.
            GC.Collect();
        }

    }
}
