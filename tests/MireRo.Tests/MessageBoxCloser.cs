using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace MireRo.Tests
{
    /// <summary>
    /// Closes each message box the code shows, on the thread that shows it, keeping its caption and
    /// text, so that no modal box hangs a test under Xvfb. Given an answer, each box returns it.
    /// </summary>
    public sealed class MessageBoxCloser : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 50 };
        private readonly List<Tuple<string, string>> _closed = new List<Tuple<string, string>>();

        public MessageBoxCloser(DialogResult answer = DialogResult.None)
        {
            _timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    box.BeginInvoke((Action)(() =>
                    {
                        var text = Convert.ToString(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                        lock (_closed) _closed.Add(Tuple.Create(box.Text, text));
                        if (answer != DialogResult.None) box.DialogResult = answer;
                        box.Close();
                    }));
            };
            _timer.Start();
        }

        public bool Any(Func<string, string, bool> captionAndText)
        {
            lock (_closed) return _closed.Any(b => captionAndText(b.Item1, b.Item2));
        }

        public void Dispose() => _timer.Dispose();
    }
}
