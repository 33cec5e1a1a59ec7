using System.Windows.Forms;
using MireRo.DAL;
using MireRo.Resources;

namespace MireRo.RecServer
{
    /// <summary>
    /// Tries the database at the given address for some seconds and closes; IsConnected tells the result.
    /// </summary>
    public class FrmTestDbConnection : Form
    {
        public bool IsConnected { get; private set; }

        public FrmTestDbConnection(string address, int secondsToTry)
        {
            Name = "FrmTestDbConnection";
            Text = Utils.GetDefaultTitle("Testando conexão");
            ClientSize = new System.Drawing.Size(300, 40);
            Controls.Add(new Label { Text = "Testando a conexão com " + address + "...", Dock = DockStyle.Fill });
            Shown += (s, e) =>
            {
                Application.DoEvents();
                using (var dal = new DALSqlServer())
                    IsConnected = dal.TestConnection(secondsToTry, address);
                Close();
            };
        }
    }
}
