using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Bratenix.Common.Classes.GenericHelperFunctions
{
    public class ApplicationCultureInfo
    {
        private class State
        {
            private CultureInfo _result;

            public CultureInfo Result
            {
                get
                {
                    return _result;
                }
                set
                {
                    _result = value;
                }
            }
        }

        /// <summary>
        /// Returns the build date of the integration assembly formatted in the current culture
        /// </summary>
        /// <returns>build date text</returns>

        public static string GetAssemblyFileBuildDate()
        {
            // The date format comes from the culture named in the user's regional settings, not
            // the thread culture, so "d" gives the short date pattern the user picked.
            DateTimeFormatInfo dtFormat = CultureInfo.CreateSpecificCulture(GetCurrentCulture().Name).DateTimeFormat;
            // The integration dll is looked up next to this assembly's own file; CodeBase is a
            // URI, so it goes through Uri.LocalPath to get a file path.
            FileInfo fileInfo = new FileInfo(Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "Bratenix.ProjectWiseIntegration.dll"));
            // LastWriteTime of the file stands in for the build date, so copying or touching the
            // dll changes the reported date.
            DateTime lastModified = fileInfo.LastWriteTime;
            return string.Format("build date: {0}", lastModified.ToString("d", dtFormat));
        }
        ///
        /// Returns the file version of the integration assembly
        ///
        public static string GetAssemblyFileVersion()
        {
            // The file version is read from the integration dll beside this assembly, not from the
            // executing assembly.
            return FileVersionInfo.GetVersionInfo (new FileInfo (Path.Combine (Path.GetDirectoryName (new Uri (Assembly.GetExecutingAssembly ().CodeBase).LocalPath), "Bratenix.ProjectWiseIntegration.dll")).FullName).FileVersion;            
        }

        /// <summary>
        /// search the users registry key for the current culture value
        /// </summary>
        /// <returns>Cultureinfo</returns>

        public static CultureInfo GetCurrentCulture()
        {
            // OpenSubKey needs wr for Visual Studio to crash on personal laptop W10 Pro
            return (CultureInfo.CreateSpecificCulture(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Control Panel\International", true).GetValue("LocaleName", "sv-SE").ToString()));
        }
    }
}
