/*
 * Orders folders by name as Windows Explorer does, through the shell's logical string comparison.
 */
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    public class MyWindowsSortingComparerFolder : IComparer<DirectoryInfo>
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int StrCmpLogicalW(string x, string y);

        public int Compare(DirectoryInfo x, DirectoryInfo y)
        {
            // Only the folder's Name is compared, so "Part9" precedes "Part10".
            return StrCmpLogicalW(x.Name, y.Name);
        }
    }
}
