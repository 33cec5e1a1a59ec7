/*
 * Opens the main window over a new compact database and checks its name, icon and five menu items.
 * Meanwhile a 200 ms timer looks for an activation window on each tick, closes it and keeps it, so
 * the test can see that one was shown.
 */
using System.Linq;
using System.Windows.Forms;
using MireRo.RecServer;
using MireRo.Security;
using Xunit;

namespace MireRo.Tests
{
    public class ServerMainTests
    {
        [Fact]
        public void MainWindowOpensWithItsMenuAndAsksForActivation()
        {
            using (new CompactDatabase())
            using (var timer = new Timer { Interval = 200 })
            {
                Form activation = null;
                timer.Tick += (s, e) =>
                {
                    // The field is overwritten on each tick, so it holds the last window found.
                    activation = Application.OpenForms.OfType<FrmSoftwareActivation>().FirstOrDefault();
                    activation?.Close();
                };
                timer.Start();
                using (var frm = new FrmServerMain())
                {
                    frm.Show();
                    Assert.Equal("FrmServerMain", frm.Name);
                    Assert.NotNull(frm.Icon);
                    Assert.Equal(5, frm.MainMenuStrip.Items.Count);
                }
                Assert.NotNull(activation);
            }
        }
    }
}
