/*
 * Orders files by name as Windows Explorer does, through the shell's logical string comparison.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;

namespace Bratenix.ChaosKernel.Api
{
    public class MyWindowsSortingComparerFile : IComparer<FileInfo>
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int StrCmpLogicalW(string x, string y);

        public int Compare(FileInfo x, FileInfo y)
        {
	        // Digit runs compare as numbers, so "a2" precedes "a10".
	        return StrCmpLogicalW(x.Name, y.Name);
        }
    }
}
