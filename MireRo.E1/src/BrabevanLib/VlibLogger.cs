using System;
using System.IO;

namespace MireRo.E1.BrabevanLib
{
    /// <summary>
    /// Writes the card library's lines to &lt;name&gt;.log beside the executable, each after the time
    /// (the "Vlib" lines start with ';', so that log reads as ';'-separated fields).
    /// </summary>
    static class VlibLogger
    {
        private static readonly object _lock = new object();

        public static void Save(string message, string name)
        {
            try
            {
                lock (_lock)
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + message + Environment.NewLine);
            }
            catch (Exception)
            {
                //a log that can't be written must not stop the recording
            }
        }
    }
}
