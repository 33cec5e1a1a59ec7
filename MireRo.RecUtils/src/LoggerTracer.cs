namespace MireRo.RecUtils
{
    /// <summary>
    /// Traces one recorder's driver messages into the program's log (Logger).
    /// </summary>
    public class LoggerTracer
    {
        private readonly string _source;

        public LoggerTracer(string ip)
        {
            _source = "Driver " + ip;
        }

        public void LogInfo(string message)
        {
            Logger.Verbose(message, _source);
        }

        public void LogInfo(string ip, string message)
        {
            Logger.Verbose(message, "Driver " + ip);
        }

        public void LogInfo(bool log, string ip, string message)
        {
            if (log) LogInfo(ip, message);
        }

        public void LogDriverMessage(string ip, string message, int channel = -1, System.DateTime? date = null)
        {
            Logger.Verbose(string.Format("{0}{1}{2}", channel >= 0 ? "Ch " + channel + ": " : "", message, date.HasValue ? " " + date.Value.ToString("O") : ""), "Driver " + ip);
        }

        /// <summary>
        /// Logger writes each line at once: nothing is held back.
        /// </summary>
        public void Flush()
        {
        }
    }
}
