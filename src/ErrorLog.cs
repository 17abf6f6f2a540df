/*
 * Appends a formatted error record to a text file in a folder under the user's application data
 * directory. Callers fill a LogFileEntry with a date, exception details, a note and a stack trace,
 * then pass it to LogFile.WriteToLogFile, either directly or through the entry's own
 * WriteToLogFile. The static method makes the folder if it is absent, then either creates the file
 * or appends to it. Every record has the same layout between two asterisk border lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static class LogFile
    {
        private static string FILE_NAME = "OutlookErrorLog.txt";
        private static string FOLDER_NAME = "Rentarel.ZALDAZO.OutlookAddin";

        /// <summary>
        /// Synchronized on a static method locks on the LogFile type, so calls from several threads
        /// run one at a time and their records are not interleaved in the file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static void WriteToLogFile(LogFileEntry lfe)
        {
            Debug.WriteLine("Writing to log file...");
            string appPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // With the folder and file names above this gives, for example,
            // "<AppData>\Rentarel.ZALDAZO.OutlookAddin\OutlookErrorLog.txt".
            string path = Path.Combine(appPath, string.Format("{0}\\{1}", FOLDER_NAME, FILE_NAME));
            bool isValidPath = false;

            // The folder is checked separately because File.CreateText and File.AppendText do not
            // create missing directories.
            if (!Directory.Exists(Path.Combine(appPath, FOLDER_NAME)))
            {
                DirectoryInfo di = Directory.CreateDirectory(Path.Combine(appPath, FOLDER_NAME));
                if (di.Exists)
                {
                    isValidPath = true;
                }
            }
            else
            {
                isValidPath = true;
            }

            // A new file is started only when no file exists and the folder is confirmed; every
            // other case falls through to the append branch.
            if (!File.Exists(path) && isValidPath)
            {
                using (StreamWriter sw = File.CreateText(path))
                {
                    sw.WriteLine("******************************************************************************");
                    sw.WriteLine("* LOG ENTRY ");
                    // DateTime.ToString() uses the current culture's format. An entry whose Date
                    // was never set prints DateTime's default value.
                    sw.WriteLine("* Date: " + lfe.Date.ToString());
                    // Each empty or null field is written as "Null Or Empty", so every record
                    // keeps the same eight lines. A multi-line stack trace adds more lines after
                    // its label.
                    if (!string.IsNullOrEmpty(lfe.ExceptionName))
                    { sw.WriteLine("* Exception: " + lfe.ExceptionName); }
                    else { sw.WriteLine("* Exception: Null Or Empty"); }
                    if (!string.IsNullOrEmpty(lfe.ExceptionMessage))
                    { sw.WriteLine("* Message: " + lfe.ExceptionMessage); }
                    else { sw.WriteLine("* Message: Null Or Empty"); }
                    if (!string.IsNullOrEmpty(lfe.CustomMessage))
                    { sw.WriteLine("* Note: " + lfe.CustomMessage); }
                    else { sw.WriteLine("* Note: Null Or Empty"); }
                    if (!string.IsNullOrEmpty(lfe.StackTrace))
                    { sw.WriteLine("* Stack Trace: " + lfe.StackTrace); }
                    else { sw.WriteLine("* Stack Trace: Null Or Empty"); }
                    sw.WriteLine("******************************************************************************");
                }
            }
            else
            {
                using (StreamWriter sw = File.AppendText(path))
                {
                    // A line with a single space separates this record from the one before. The
                    // first record in a new file has no such separator.
                    sw.WriteLine(" ");
                    sw.WriteLine("******************************************************************************");
                    sw.WriteLine("* LOG ENTRY ");
                    sw.WriteLine("* Date: " + lfe.Date.ToString());
                    if (!string.IsNullOrEmpty(lfe.ExceptionName))
                    { sw.WriteLine("* Exception: " + lfe.ExceptionName); }
                    else { sw.WriteLine("* Exception: Null Or Empty"); }
                    if (!string.IsNullOrEmpty(lfe.ExceptionMessage))
                    { sw.WriteLine("* Message: " + lfe.ExceptionMessage); }
                    else { sw.WriteLine("* Message: Null Or Empty"); }
                    if (!string.IsNullOrEmpty(lfe.CustomMessage))
                    { sw.WriteLine("* Note: " + lfe.CustomMessage); }
                    else { sw.WriteLine("* Note: Null Or Empty"); }
                    if (!string.IsNullOrEmpty(lfe.StackTrace))
                    { sw.WriteLine("* Stack Trace: " + lfe.StackTrace); }
                    else { sw.WriteLine("* Stack Trace: Null Or Empty"); }
                    sw.WriteLine("******************************************************************************");
                }
            }
        }
    }

    /// <summary>
    /// Holds the values for one record. Its fields start as null, or as the default date, until
    /// set, and LogFile prints placeholders for null or empty strings.
    /// </summary>
    public class LogFileEntry
    {
        private DateTime _Date;
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
            }
        }

        private string _ExceptionName;
        public string ExceptionName
        {
            get
            {
                return _ExceptionName;
            }
            set
            {
                _ExceptionName = value;
            }
        }

        private string _ExceptionMessage;
        public string ExceptionMessage
        {
            get
            {
                return _ExceptionMessage;
            }
            set
            {
                _ExceptionMessage = value;
            }
        }

        private string _StackTrace;
        public string StackTrace
        {
            get
            {
                return _StackTrace;
            }
            set
            {
                _StackTrace = value;
            }
        }

        private string _CustomMessage;
        public string CustomMessage
        {
            get
            {
                return _CustomMessage;
            }
            set
            {
                _CustomMessage = value;
            }
        }

        public void WriteToLogFile()
        {
            // Passes this entry to the synchronized static writer, so it uses the same path and
            // lock as direct calls.
            LogFile.WriteToLogFile(this);
        }
    }
}
