/*
 * Shows every channel of every provider from the data layer in a read-only grid, one row per
 * channel, and lets the user select rows. After the form closes, the caller reads CloseConfirm to
 * tell a confirmation from any other close, then calls GetRows for a separate grid holding copies
 * of the selected rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;

namespace MireRo.CTI {
    /// <summary>
    /// Lists the recorders' channels; the rows the user selects are linked to trunks of the import.
    /// </summary>
    public class FrmCtiChannelsSelection : Form {

        private readonly DataGridView dgvChannels = new DataGridView();
        private readonly Button btnConfirm = new Button();

        /// <summary>
        /// True only after the Confirm button closed the form; any other way of closing leaves it
        /// false.
        /// </summary>
        public bool CloseConfirm { get; private set; }

        public FrmCtiChannelsSelection(IDAL dataAccess, int ctiImportID) {
            Text = "Seleção de Canais";
            dgvChannels.Dock = DockStyle.Fill;
            dgvChannels.AllowUserToAddRows = false;
            dgvChannels.ReadOnly = true;
            dgvChannels.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvChannels.Columns.Add("ID", "ID");
            dgvChannels.Columns.Add("Canal Nº", "Canal Nº");
            dgvChannels.Columns.Add("Gravador", "Gravador");
            dgvChannels.Columns.Add("Nome", "Nome");
            // Rows follow provider order, then each provider's channel order; the number column
            // shows ChannelNumber plus one, so channel 0 appears as 1.
            foreach (var provider in dataAccess.GetProvidersAndItsChannels())
                foreach (var channel in provider.Channels)
                    dgvChannels.Rows.Add(channel.ChannelID, channel.ChannelNumber + 1, provider.Name.Trim(), channel.Name.Trim());
            dgvChannels.ClearSelection();

            btnConfirm.Text = "Confirmar";
            btnConfirm.Dock = DockStyle.Bottom;
            btnConfirm.Click += (sender, e) => { CloseConfirm = true; Close(); };
            Controls.Add(dgvChannels);
            Controls.Add(btnConfirm);
        }

        /// <summary>
        /// A grid with the same columns holding only the selected rows.
        /// </summary>
        public DataGridView GetRows() {
            var rows = new DataGridView { AllowUserToAddRows = false };
            foreach (DataGridViewColumn column in dgvChannels.Columns)
                rows.Columns.Add(column.Name, column.HeaderText);
            // SelectedRows follows the order of selection, so rows are sorted by Index to keep
            // grid order; with nothing selected, the result holds only the columns.
            foreach (DataGridViewRow row in dgvChannels.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index))
                rows.Rows.Add(row.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
            return rows;
        }
    }
}
