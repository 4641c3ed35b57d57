/*
 * Finds a file's text encoding by opening it with UTF-8 as the fallback and byte-order-mark
 * detection turned on.
 */
using System.IO;
using System.Text;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>Class CFileHelper</summary>
    public class CFileHelper
    {
        public CFileHelper()
        {
        }

        public static Encoding GetEncoding(string filename)
        {
            // Read the byte order mark if it's there
            using(var reader = new StreamReader(filename, Encoding.GetEncoding("UTF-8"), true))
            {
                // Reading one character makes the reader check the file's start. For an empty
                // file, the UTF-8 fallback is returned.
                if(reader.Peek() >= 0)
                {
                    reader.Read();
                }
                return reader.CurrentEncoding;
            }
        }
    }
}
