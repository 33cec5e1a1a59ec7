using System;
using System.Linq;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.Resources;

namespace MireRo.RecServer
{
    /// <summary>
    /// Turns on and off the e-mail sent for each event: its "...Enabled" option against its "...Disabled" one.
    /// </summary>
    public class FrmConfigMail : Form
    {
        private readonly IDAL _dataAccess;
        private readonly CheckedListBox clbEvents = new CheckedListBox { Name = "clbEvents", Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly Button btnSalvar = new Button { Name = "btnSalvar", Text = "Salvar", Dock = DockStyle.Bottom };

        public FrmConfigMail(IDAL dataAccess)
        {
            _dataAccess = dataAccess;
            Name = "FrmConfigMail";
            Text = Utils.GetDefaultTitle("E-mail por evento");
            ClientSize = new System.Drawing.Size(350, 200);
            clbEvents.DisplayMember = "Name";
            foreach (var userEvent in dataAccess.GetUserEvents())
                clbEvents.Items.Add(userEvent, dataAccess.GetUserEventsOptions(userEvent.UserEventID).Any(o => o.Active && o.ControlName.EndsWith("Enabled")));
            Controls.Add(clbEvents);
            Controls.Add(btnSalvar);
            btnSalvar.Click += btnSalvar_Click;
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < clbEvents.Items.Count; i++)
            {
                var userEvent = (Entities.UserEvents)clbEvents.Items[i];
                foreach (var option in _dataAccess.GetUserEventsOptions(userEvent.UserEventID))
                    _dataAccess.SaveMailConfig(clbEvents.GetItemChecked(i) == option.ControlName.EndsWith("Enabled"), userEvent.UserEventID, option.ControlName);
            }
            Close();
        }
    }
}
