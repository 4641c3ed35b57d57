/*
 * Converts paths between a portable form that begins with an environment-variable token and the
 * concrete path on this machine. GetIfEnvironmentPath expands a leading %AppData%, %UserProfile%,
 * %ProgramData% or %Temp% token. SetIfEnvironmentPath does the reverse, replacing a matching
 * folder prefix with its token. A path produced by SetIfEnvironmentPath can therefore be expanded
 * again with GetIfEnvironmentPath.
 */
using System;
using System.IO;

namespace Bratenix.Common.Classes.GenericHelperFunctions
{
    public class SystemClientEnvironment
    {
        /// <summary>
        /// Returns a specific path or client environment path starting with a system environment  on a client machine
        /// according to AppData, UserProfile, ProgramData and Temp
        /// </summary>
        /// <param name="path">%AppData%, %UserProfile%, %ProgramData% or %Temp%</param>
        public static string GetIfEnvironmentPath(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return "";
            }

            string systemEnvironment = path;
            // Environment Path
            if (systemEnvironment.ToLower().StartsWith("%AppData%".ToLower()))
            {
                // The Substring length equals the token's length (9 for "%AppData%"), so
                // "%appdata%\Foo" becomes the expanded folder plus "\Foo"; the prefix test ignores
                // case.
                systemEnvironment = Environment.ExpandEnvironmentVariables("%AppData%") + systemEnvironment.Substring(9);
            }
            // Each test runs on the already-updated string, so once a token is expanded the later
            // tests see a real folder path instead of a token.
            if (systemEnvironment.ToLower().StartsWith("%UserProfile%".ToLower()))
            {
                systemEnvironment = Environment.ExpandEnvironmentVariables("%UserProfile%") + systemEnvironment.Substring(13);
            }
            if (systemEnvironment.ToLower().StartsWith("%ProgramData%".ToLower()))
            {
                systemEnvironment = Environment.ExpandEnvironmentVariables("%ProgramData%") + systemEnvironment.Substring(13);
            }
            if (systemEnvironment.ToLower().StartsWith("%Temp%".ToLower()))
            {
                systemEnvironment = Environment.ExpandEnvironmentVariables("%Temp%") + systemEnvironment.Substring(6);
            }
            return systemEnvironment;
        }


        /// <summary>
        /// Returns a specific path or client environment path with a system environment  on a client machine
        /// according to AppData, UserProfile, ProgramData and Temp
        /// </summary>
        public static string SetIfEnvironmentPath(string path)
        {
            string systemEnvironment = path;
            DirectoryInfo roamingDirectory = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%AppData%"));
            DirectoryInfo userProfileDirectory = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%UserProfile%"));
            DirectoryInfo programDataDirectory = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%ProgramData%"));
            DirectoryInfo tempDirectory = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%Temp%"));
            // FileInfo turns the input into an absolute FullName, so a relative path is resolved
            // against the current directory before the prefix tests.
            FileInfo localSettingsDir = new FileInfo(path);

            if (localSettingsDir.FullName.ToLower().StartsWith(roamingDirectory.FullName.ToLower()))
            {
                systemEnvironment = "%AppData%" + localSettingsDir.FullName.Substring(roamingDirectory.FullName.Length);
            }
            // Every test runs and a later match overwrites an earlier one, so the last matching
            // folder wins; if %Temp% lies inside the user profile, a file there ends up as
            // "%Temp%\...".
            if (localSettingsDir.FullName.ToLower().StartsWith(userProfileDirectory.FullName.ToLower()))
            {
                systemEnvironment = "%UserProfile%" + localSettingsDir.FullName.Substring(userProfileDirectory.FullName.Length);
            }
            if (localSettingsDir.FullName.ToLower().StartsWith(programDataDirectory.FullName.ToLower()))
            {
                systemEnvironment = "%ProgramData%" + localSettingsDir.FullName.Substring(programDataDirectory.FullName.Length);
            }
            if (localSettingsDir.FullName.ToLower().StartsWith(tempDirectory.FullName.ToLower()))
            {
                systemEnvironment = "%Temp%" + localSettingsDir.FullName.Substring(tempDirectory.FullName.Length);
            }

            // When no folder matches, the original input string is returned, not the absolute
            // FullName.
            return systemEnvironment;
        }
    }
}
