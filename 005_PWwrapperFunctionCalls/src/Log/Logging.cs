/*
 * Keeps one error log file in the user's temp folder. Write either starts a session with a
 * timestamped header or appends a message line. StartNewLogFile moves the current file to an
 * archive copy named with date and time, and keeps the number of archives small.
 * PWLastErrorMessage and PWLogg are plain holders for error details and a result with its
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using Bratenix.ChaosProjectKernal;

namespace PWwrapper.FunctionCalls.Log
{
    public static class Logging
    {
        static string m_exePath = String.Empty;

        /// <summary>
        /// Resets current log file
        /// </summary>
        public static void ResetLogFile()
        {
            // GetTempPath ends with a directory separator, so plain concatenation gives the same
            // file as GetLogFilePath.
            string path = Path.GetTempPath();

            if (File.Exists(path + @"_PwChaosDesktopError.log"))
            {
                File.Delete(path + @"_PwChaosDesktopError.log");
            }
        }

        /// <summary>
        /// Gets the complete path to log file
        /// </summary>
        /// <returns>Path to log file</returns>
        public static string GetLogFilePath()
        {
            return Path.Combine(Path.GetTempPath(), "_PwChaosDesktopError.log");
        }

        /// <summary>
        /// Writes log to file
        /// </summary>
        /// <param name="logMessage">Message to log</param>
        /// <param name="startLog">Resets file before writing</param>    
        public static void Write(string logMessage, bool startLog = false)
        {
            string logFile = GetLogFilePath();

            // Both operands of the non-short-circuit & are evaluated. With startLog true and no
            // file yet, a new file is created and gets only the header.
            if (!File.Exists(logFile) & startLog)
            {
                FileStream fs = File.Create(logFile);

                UTF8Encoding UTF8 = new UTF8Encoding(true);
                Byte[] encodedBytes = UTF8.GetBytes("Log Entry : " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\r\n===============================\r\n");
                fs.Write(encodedBytes, 0, encodedBytes.Length);
                fs.Close();
            }
            else
            {
                // An existing file gets a separator line before the new header so that sessions
                // stay apart in one file.
                if (File.Exists(logFile) & startLog)
                {
                    using (StreamWriter wl = File.AppendText(logFile))
                    {
                        Logging.AppendLog("\r\n===============================\r\nLog Entry : " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\r\n===============================", wl);
                    }
                }
            }

            // A call with startLog true writes only the header, and its logMessage is ignored.
            if (!startLog)
            {
                try
                {
                    using (StreamWriter wl = File.AppendText(logFile))
                    {
                        AppendLog(logMessage, wl);
                    }
                }
                catch (System.Exception e)
                {
                    // Append failures, such as the file being locked by another process, go to the
                    // console and are not thrown to the caller.
                    System.Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Writes the log to file
        /// </summary>
        /// <param name="logMessage">The message to log.</param>
        /// <param name="txtWriter">The text writer to use.</param>
        static void AppendLog(string logMessage, TextWriter txtWriter)
        {
            try
            {
                // A null message is written as an empty line, and write errors are swallowed here.
                txtWriter.WriteLine(logMessage ?? "");
            }
            catch (System.Exception)
            {
            
            }
        }

        /// <summary>
        /// Starts a new log file.
        /// Creates a copy of the previous log file, appended with current date and time in filename.
        /// </summary>
        public static void StartNewLogFile()
        {
            // The sv-SE short date pattern is yyyy-MM-dd, so archive names built from it sort by
            // date as strings.
            CultureInfo culture = new CultureInfo("sv-SE", false);
            DateTimeFormatInfo myDTFI = culture.DateTimeFormat;

            string currentDate = System.DateTime.Now.ToString(myDTFI.ShortDatePattern);
            // Colons are removed so the time can appear in a file name; under a 24-hour culture
            // 14:05 becomes 1405.
            string currentTime = System.DateTime.Now.ToShortTimeString().Replace(":", "");
            string logFile = Logging.GetLogFilePath();

            // Ensure log folder is not filled up with old log files
            List<String> lstFiles = Directory.GetFiles(Path.GetTempPath(), "_PwChaosDesktopError.log_*", SearchOption.TopDirectoryOnly).ToList();
            // After sorting, the first name is the archive with the earliest date and time.
            lstFiles.Sort();

            // Only one archive is deleted per call, and only when more than 10 exist. With 12
            // archives, one is removed, leaving 11, and the move below can raise the count back to
            // 12.
            if (lstFiles.Count > 10)
            {
                if (File.Exists(lstFiles.First()))
                {
                    File.Delete(lstFiles.First());
                }
            }

            if (File.Exists(logFile))
            {
                // If an archive for the same minute already exists, the current log stays in place
                // and later writes keep appending to it.
                if (!File.Exists(logFile + "_" + currentDate + "_" + currentTime))
                {
                    // Rename current log file to an archive copy
                    File.Move(logFile, logFile + "_" + currentDate + "_" + currentTime);
                }
            }
        }
    }

    /// <summary>
    /// Holds the details of one failed call. PropertyValue and FunctionResult are not set by the
    /// constructor.
    /// </summary>
    public class PWLastErrorMessage
    {
        private string
            _FunctionCall,
            _FileName,
            _ErrorId,
            _ErrorMessage,
            _ErrorDetail,
            _PropertyValue;

        private FunctionResult _FunctionResult;

        public PWLastErrorMessage(string functioncCall, string fileName, string errorId, string errorMessage, string errorDetail)
        {
            this.FunctionCall = functioncCall;
            this.FileName = fileName;
            this.ErrorId = errorId;
            this.ErrorMessage = errorMessage;
            this.ErrorDetail = errorDetail;
        }

        public string FunctionCall
        {
            get { return _FunctionCall; }
            set { _FunctionCall = value; }
        }

        public FunctionResult FunctionResult
        {
            get { return _FunctionResult; }
            set { _FunctionResult = value; }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public string PropertyValue
        {
            get { return _PropertyValue; }
            set { _PropertyValue = value; }
        }

        public string ErrorId
        {
            get { return _ErrorId; }
            set { _ErrorId = value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        public string ErrorDetail
        {
            get { return _ErrorDetail; }
            set { _ErrorDetail = value; }
        }

        /// <summary>
        /// The text comes only from FunctionResult, so the error id, message and detail do not
        /// appear in it.
        /// </summary>
        public override String ToString()
        {
            return FunctionResult.ToString();
        }
    }

    /// <summary>
    /// Pairs an overall FunctionResult with the list of error messages gathered for it.
    /// </summary>
    public class PWLogg
    {
        private FunctionResult _functionResult;

        /// <summary>
        /// Starts as an empty list, so the parameterless constructor gives a usable Messages.
        /// </summary>
        private List<PWLastErrorMessage> _messages = new List<PWLastErrorMessage>();

        public PWLogg()
        {
        }

        public PWLogg(List<PWLastErrorMessage> messages)
        {
            // The caller's list is stored as given, replacing the default empty list, so passing
            // null leaves Messages null.
            this.Messages = messages;
        }

        public FunctionResult Result
        {
            get { return _functionResult; }
            set { _functionResult = value; }
        }

        public List<PWLastErrorMessage> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }
    }
}
