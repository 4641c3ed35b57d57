using System;
using System.IO;

namespace Bratenix.Common.Classes.GenericHelperFunctions
{
    public class FileManage
    {
        /// <summary>
        /// The path of folder toPath relative to folder fromPath, e.g. from C:\P\A to C:\P\B\C gives ..\B\C\
        /// </summary>
        public static string MakeRelativePath(string fromPath, string toPath)
        {
            var fromUri = new Uri(fromPath.TrimEnd('\\', '/') + Path.DirectorySeparatorChar);
            var toUri = new Uri(toPath.TrimEnd('\\', '/') + Path.DirectorySeparatorChar);
            return Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString()).Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
