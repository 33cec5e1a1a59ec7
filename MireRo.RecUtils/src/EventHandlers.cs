/*
 * Delegate types for completion, error, simple and command events, plus the argument class that
 * carries an error's exception and a text naming where it came from.
 */
using System;

namespace MireRo.RecUtils
{
    public delegate void CompletedEventHandler(object sender, EventArgs e);

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public delegate void SimpleEventHandler();

    public delegate void CommandEventHandler(MireRo.E1.BrabevanLib.BrabevanLibAL.EventsType type, object parameter);

    public class ErrorEventArgs : EventArgs
    {
        public Exception Exception { get; private set; }
        public string Source { get; private set; }

        public ErrorEventArgs(Exception exception, string source)
        {
            Exception = exception;
            Source = source;
        }
    }
}
