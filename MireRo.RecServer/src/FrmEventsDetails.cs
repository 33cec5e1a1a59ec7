using System;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Resources;

namespace MireRo.RecServer
{
    /// <summary>
    /// Lists each connection failure of the recorders between two dates.
    /// </summary>
    public class FrmEventsDetails : Form
    {
        public FrmEventsDetails(IDAL dataAccess, DateTime dtInicial, DateTime dtFinal)
        {
            Name = "FrmEventsDetails";
            Text = Utils.GetDefaultTitle("Eventos");
            ClientSize = new System.Drawing.Size(500, 350);
            var dgv = new DataGridView { Name = "dgvEventsDetails", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            Controls.Add(dgv);
            dgv.DataSource = dataAccess.GetFalhasConexaoGravadorAnalitico(dtInicial, dtFinal);
            dgv.DataMember = "Analítico";
        }
    }
}
