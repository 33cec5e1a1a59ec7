/*
 * Shows one row control per channel, pairing recorder channels with PBX trunks for a single CTI
 * import, and saves those pairs back through the data-access layer. The constructor loads the
 * stored pairs. The channel-selection button opens a dialog and, if it is confirmed, rebuilds the
 * panel from the stored pairs plus any newly chosen channels. Saving turns every row control in
 * the panel back into a pair record. Both load paths end by re-adding the controls in ChannelID
 * order, with labels shown only on the first one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MireRo.DAL;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;

namespace MireRo.CTI {
    public partial class FrmCtiImportTrunksToChannels : Form {

        /// <summary>
        /// Rows returned by the channel-selection dialog; rows matched to a stored pair are removed
        /// from it during the rebuild, so what remains are channels that have no trunk yet.
        /// </summary>
        private DataGridView _dgvSelectedRows;
        private int _ctiImportID;
        private IList<CtiImportTrunksToChannels> _listChannels;
        /// <summary>
        /// Tracks whether the next control placed is the first one, which alone gets
        /// SetLabelsVisibility(true).
        /// </summary>
        private bool _isFirst = true;


        private IDAL DataAccess { get; set; }

        /// <summary>
        /// The panel is loaded during construction, so dataAccess must already be usable here; a
        /// load failure is logged and shown, and the form still opens with whatever rows were added
        /// before it.
        /// </summary>
        public FrmCtiImportTrunksToChannels(IDAL dataAccess, int ctiImportID) {
            InitializeComponent();
            DataAccess = dataAccess;
            _ctiImportID = ctiImportID;
            LoadCtiTrunksToChannels();
        }

        private void LoadCtiTrunksToChannels() {
            try {

                _listChannels = DataAccess.GetImportTrunksToChannels(_ctiImportID);
                IList<Provider> providersWithChannels = DataAccess.GetProvidersAndItsChannels();
                List<Channel> allChannels = new List<Channel>();

                // Flattens every provider's channels into one list so that each stored pair can be
                // resolved by its ChannelID.
                foreach (Provider p in providersWithChannels) {
                    allChannels.AddRange(p.Channels);
                }

                _isFirst = true;

                foreach (CtiImportTrunksToChannels trunksToChannels in _listChannels) {
                    UcTrunkToChannel toChannel = new UcTrunkToChannel();

                    if(_isFirst) {
                        toChannel.SetLabelsVisibility(true);
                        _isFirst = false;
                    } else {
                        toChannel.SetLabelsVisibility(false);
                    }

                    // First throws if a stored pair names a channel that no provider has; the
                    // catch below then logs it and no further rows are added.
                    Channel channel = allChannels.First(c => c.ChannelID == trunksToChannels.ChannelID);
                    int providerID = channel.ProviderID;
                    toChannel.ChannelID = channel.ChannelID;
                    // The displayed number is the stored one plus one, so a stored channel 0 shows
                    // as 1.
                    toChannel.ChannelNumber = channel.ChannelNumber + 1;
                    toChannel.ChannelName = channel.Name.Trim();
                    toChannel.ProviderName = providersWithChannels.First(p => p.ProviderID == providerID).Name.Trim();
                    toChannel.TrunkID = trunksToChannels.TrunkID;
                    toChannel.TrunkName = trunksToChannels.TrunkName.Trim();
                    toChannel.TrunkType = trunksToChannels.TrunkType.Trim();

                    flpUcTrunksToChannels.Controls.Add(toChannel);
                }

                var controlsCollection = flpUcTrunksToChannels.Controls.OfType<UcTrunkToChannel>();
                // OrderBy reads the whole collection before yielding anything, so reordering the
                // panel inside the loop does not disturb the iteration.
                IOrderedEnumerable<UcTrunkToChannel> sortedControlCollection = controlsCollection.OrderBy(toChannel => toChannel.ChannelID);

                _isFirst = true;
                foreach(UcTrunkToChannel toChannel in sortedControlCollection) {
                    toChannel.SetLabelsVisibility(_isFirst);
                    _isFirst = false;
                    // Adding a control that is already in the panel moves it to the end of the
                    // collection, so re-adding in ChannelID order leaves the flow layout sorted;
                    // for example, IDs 5, 2, 9 end up as 2, 5, 9.
                    flpUcTrunksToChannels.Controls.Add(toChannel);
                }
                
            } catch(Exception exc) {
                Logger.Error(exc, "LoadCtiTrunksToChannels");
                Utils.GetMessageBox("Erro ao carregar os relacionamentos de canais e troncos.", "CTI", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnChannelsSelect_Click(object sender, EventArgs e) {
           GetDataChannelsSelect();
        }

        private void GetDataChannelsSelect() {
            FrmCtiChannelsSelection frmSelectChannels = new FrmCtiChannelsSelection(DataAccess, _ctiImportID);

            frmSelectChannels.ShowDialog();
            // The rows are read even when the dialog is cancelled, but the panel is rebuilt only
            // when CloseConfirm is set.
            _dgvSelectedRows = frmSelectChannels.GetRows();

            if (frmSelectChannels.CloseConfirm) {
                try {
                    // The controls are copied before clearing because Clear removes them without
                    // disposing them; each one is then disposed explicitly.
                    List<Control> oldControls = flpUcTrunksToChannels.Controls.Cast<Control>().ToList();
                    flpUcTrunksToChannels.Controls.Clear();
                    foreach (Control oldControl in oldControls) oldControl.Dispose();

                    _listChannels = DataAccess.GetImportTrunksToChannels(_ctiImportID);
                    IList<Provider> providersWithChannels = DataAccess.GetProvidersAndItsChannels();
                    List<Channel> allChannels = new List<Channel>();

                    foreach (Provider p in providersWithChannels) {
                        allChannels.AddRange(p.Channels);
                    }

                    _isFirst = true;

                    foreach (CtiImportTrunksToChannels trunksToChannels in _listChannels) {
                        // Iterates a copied list of the grid rows so that rows can be removed from
                        // the grid inside the loop.
                        foreach (DataGridViewRow row in _dgvSelectedRows.Rows.Cast<DataGridViewRow>().ToList()) {
                            Channel channel = allChannels.First(c => c.ChannelID == trunksToChannels.ChannelID);
                            int providerID = channel.ProviderID;

                            // The ID cell is converted with Convert.ToInt16 and compared with
                            // ChannelID. On a match, the control reuses the stored trunk and the
                            // row is dropped, so each selected channel that has a stored pair gets
                            // one control carrying its trunk.
                            if (Convert.ToInt16(row.Cells["ID"].Value) == channel.ChannelID) {
                                UcTrunkToChannel toChannel = new UcTrunkToChannel();
                                toChannel.SetLabelsVisibility(false);
                                toChannel.ChannelID = channel.ChannelID;
                                toChannel.ChannelNumber = channel.ChannelNumber + 1;
                                toChannel.ChannelName = channel.Name.Trim();
                                toChannel.ProviderName = providersWithChannels.First(p => p.ProviderID == providerID).Name.Trim();
                                toChannel.TrunkID = trunksToChannels.TrunkID;
                                toChannel.TrunkName = trunksToChannels.TrunkName.Trim();
                                toChannel.TrunkType = trunksToChannels.TrunkType.Trim();
                                flpUcTrunksToChannels.Controls.Add(toChannel);
                                _dgvSelectedRows.Rows.Remove(row);
                                _isFirst = false;
                            }
                        }
                    }

                    if (_listChannels.Count < 1) _isFirst = true;

                    // Rows left here were selected without a stored pair. Their controls take the
                    // number, recorder and name straight from the grid cells and have no trunk
                    // values set.
                    foreach (DataGridViewRow row in _dgvSelectedRows.Rows) {
                        UcTrunkToChannel toChannel = new UcTrunkToChannel();
                        toChannel.SetLabelsVisibility(false);
                        toChannel.ChannelID = Convert.ToInt16(row.Cells["ID"].Value);
                        toChannel.ChannelNumber = Convert.ToInt32(row.Cells["Canal Nº"].Value);
                        toChannel.ProviderName = row.Cells["Gravador"].Value.ToString();
                        toChannel.ChannelName = row.Cells["Nome"].Value.ToString();
                        flpUcTrunksToChannels.Controls.Add(toChannel);
                        _isFirst = false;
                    }

                    // Same ChannelID reordering as in the initial load.
                    var controlsCollection = flpUcTrunksToChannels.Controls.OfType<UcTrunkToChannel>();
                    IOrderedEnumerable<UcTrunkToChannel> sortedControlCollection = controlsCollection.OrderBy(toChannel => toChannel.ChannelID);

                    _isFirst = true;
                    foreach (UcTrunkToChannel toChannel in sortedControlCollection) {
                        toChannel.SetLabelsVisibility(_isFirst);
                        _isFirst = false;
                        flpUcTrunksToChannels.Controls.Add(toChannel);
                    }

                } catch (Exception exc) {
                    Logger.Error(exc, "GetDataChannelsSelect");
                    Utils.GetMessageBox("Erro ao carregar os relacionamentos de canais e troncos.", "CTI", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            frmSelectChannels.Dispose();
        }

        private void btnSave_Click(object sender, EventArgs e) {
            List<CtiImportTrunksToChannels> listToSave = new List<CtiImportTrunksToChannels>();
            IEnumerable<UcTrunkToChannel> controlsCollection = flpUcTrunksToChannels.Controls.OfType<UcTrunkToChannel>();

            // Every row control in the panel becomes a record for this import, including those
            // with no trunk set.
            foreach (UcTrunkToChannel toChannel in controlsCollection) {
                listToSave.Add(new CtiImportTrunksToChannels() { ImportID = _ctiImportID, ChannelID = toChannel.ChannelID, TrunkID = toChannel.TrunkID, TrunkType = toChannel.TrunkType, TrunkName = toChannel.TrunkName });
            }

            try {
                // A false result shows an error only when there was something to save; an empty
                // list that returns false is silent.
                if (!DataAccess.SaveCtiImportTrunksToChannels(listToSave) && listToSave.Count > 0)
                    Utils.GetMessageBox("Não foi possível salvar as configurações.", "CTI", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (Exception exc) {
                Logger.Error(exc, "FrmSaveCtiImportTrunksToChannels");
                Utils.GetMessageBox("Não foi possível salvar as configurações.", "CTI", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

    }
}
