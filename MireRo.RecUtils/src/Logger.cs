/*
 * Every level method funnels into Write, which appends one line "timestamp [LEVEL] source:
 * message" to the log file. A lock serialises appends made from threads of this process, and any
 * I/O error is swallowed.
 */
using System;
using System.IO;

namespace MireRo.RecUtils
{
    public delegate void MessageEventHandler(string message);

    /// <summary>
    /// Writes the program's log lines to MireRo.log beside the executable.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Shared by all writers, so two threads never append to the file at the same time.
        /// </summary>
        private static readonly object _lock = new object();

        public static string LogFile
        {
            // The path is recomputed on each call, and BaseDirectory is the application's base
            // folder.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MireRo.log"); }
        }

        public static void Error(Exception ex, string source)
        {
            Write("ERROR", source, ex.ToString());
        }

        public static void Error(string message, string source)
        {
            Write("ERROR", source, message);
        }

        public static void Info(string message, string source)
        {
            Write("INFO", source, message);
        }

        public static void Verbose(string message, string source)
        {
            Write("VERBOSE", source, message);
        }

        public static void SaveLog(string message, string source)
        {
            Write("LOG", source, message);
        }

        private static void Write(string level, string source, string message)
        {
            try
            {
                // AppendAllText opens, writes and closes the file for each line, so nothing stays
                // buffered between calls.
                lock (_lock)
                    File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}{4}", DateTime.Now, level, source, message, Environment.NewLine));
            }
            catch (Exception)
            {
                //a log that can't be written must not stop the program
            }
        }
    }
}
