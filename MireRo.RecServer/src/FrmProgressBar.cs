using System.Windows.Forms;
using MireRo.Resources;

namespace MireRo.RecServer
{
    /// <summary>
    /// A window with a running progress bar while a task goes on; CloseForm closes it from any thread.
    /// </summary>
    public class FrmProgressBar : Form
    {
        public FrmProgressBar(string title, bool marquee, bool topMost, bool showInTaskbar)
        {
            Name = "FrmProgressBar";
            Text = Utils.GetDefaultTitle(title);
            TopMost = topMost;
            ShowInTaskbar = showInTaskbar;
            ControlBox = false;
            ClientSize = new System.Drawing.Size(300, 30);
            Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous });
        }

        public void CloseForm()
        {
            if (InvokeRequired) Invoke((MethodInvoker)Close);
            else Close();
        }
    }
}
