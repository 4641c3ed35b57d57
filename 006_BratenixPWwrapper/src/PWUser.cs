/*
 * Selects users in dmscli.dll and reads names for a user id by first selecting the user through
 * PWSession, then reading a string property at index 0.
 */
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// User selection by properties and user names by id.
    /// </summary>
    public static class PWUser
    {
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_SelectUsersByProp(string lpctstrName, string lpctstrDesc, string lpctstrEmail);

        /// <summary>
        /// Name-only overload; description and e-mail are passed to the native call as null.
        /// </summary>
        public static int aaApi_SelectUsersByProp(string lpctstrName)
        {
            return aaApi_SelectUsersByProp(lpctstrName, null, null);
        }

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaApi_GetUserId(int lIndex = 0);

        public static string GetUserName(int iUserId)
        {
            // Only a select result of exactly 1 counts as found; 0 or any other count gives an
            // empty string, never null.
            return PWSession.aaApi_SelectUser(iUserId) == 1 ? PWSession.aaApi_GetUserStringProperty(PWConstants.UserProperty.CURRENT_USER_NAME, 0) : string.Empty;
        }

        public static string GetUserNameDescription(int iUserId)
        {
            return PWSession.aaApi_SelectUser(iUserId) == 1 ? PWSession.aaApi_GetUserStringProperty(PWConstants.UserProperty.CURRENT_USER_USER_DESCRIPTION, 0) : string.Empty;
        }
    }
}
