using MireRo.RecServer;
using Xunit;

namespace MireRo.Tests
{
    public class ServerMainTests
    {
        [Fact]
        public void MainWindowOpensWithItsMenuAndIcon()
        {
            using (new CompactDatabase())
            using (var frm = new FrmServerMain())
            {
                frm.Show();
                Assert.Equal("FrmServerMain", frm.Name);
                Assert.NotNull(frm.Icon);
                Assert.Equal(5, frm.MainMenuStrip.Items.Count);
            }
        }
    }
}
