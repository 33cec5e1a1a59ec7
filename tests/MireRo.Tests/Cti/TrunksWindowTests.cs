/*
 * Drives the trunk-to-channel window through its private click handlers by reflection. The
 * channel-select handler opens a selection form, and a timer finds it, selects every row and
 * confirms. The links table is then emptied, so the save handler has to write the window's rows
 * back. Channel 1 starts linked to T1 and channel 2 has no link. After saving, the first must keep
 * its trunk details and the second must have an empty TrunkID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MireRo.CTI;
using MireRo.Entities;
using MireRo.ServerUtil.Enumeradores;
using Xunit;
using static MireRo.Tests.TestHelpers;

namespace MireRo.Tests.Cti
{
    public class TrunksWindowTests
    {
        [Fact]
        public void TheWindowShowsAndSavesTheChannelTrunkLinks()
        {
            using (var cti = new CtiSetup())
            using (var boxes = new MessageBoxCloser())
            using (var selecting = new Timer { Interval = 50 })
            {
                cti.NewImport(8, "Diretorio_Texto", "", "bilhetes.csv");
                // NewCall creates the first channel, and the next line adds a second, which the
                // assertions expect to have IDs 1 and 2.
                cti.NewCall("1", CallType.Incoming, DateTime.Now, 5);
                cti.Dal.InsertChannel(1, "Canal 2", "127.0.0.1", "101", 0, true, false, "DTMF", 0, 0, 0m);
                cti.Dal.SaveCtiImportTrunksToChannels(new List<CtiImportTrunksToChannels> { new CtiImportTrunksToChannels { ImportID = cti.Import.ID, ChannelID = 1, TrunkID = "T1", TrunkType = "E1", TrunkName = "Tronco 1" } });
                // the user selects both channels, the linked one among them, and confirms
                selecting.Tick += (s, e) =>
                {
                    // A Windows Forms timer ticks through the UI thread's message loop. Until a
                    // visible selection form exists, each tick returns early; the timer then stops
                    // so the form is handled only once.
                    var selection = Application.OpenForms.OfType<FrmCtiChannelsSelection>().FirstOrDefault(f => f.Visible);
                    if (selection == null) return;
                    selecting.Stop();
                    Field<DataGridView>(selection, "dgvChannels").SelectAll();
                    Field<Button>(selection, "btnConfirm").PerformClick();
                };
                selecting.Start();

                using (var window = new FrmCtiImportTrunksToChannels(cti.Dal, cti.Import.ID))
                {
                    typeof(FrmCtiImportTrunksToChannels).GetMethod("btnChannelsSelect_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty });
                    // Emptying the table before saving ensures that any rows found afterwards were
                    // written by btnSave_Click.
                    cti.Execute("DELETE FROM CtiImportTrunksToChannels");
                    typeof(FrmCtiImportTrunksToChannels).GetMethod("btnSave_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty });
                }

                // The predicate matches any box, so the test fails if any message box was shown at
                // all.
                Assert.False(boxes.Any((caption, text) => true));
                var links = cti.Dal.GetImportTrunksToChannels(cti.Import.ID).OrderBy(l => l.ChannelID).ToList();
                Assert.Equal(new object[] { 1, "T1", "E1", "Tronco 1" }, new object[] { links[0].ChannelID, links[0].TrunkID.Trim(), links[0].TrunkType.Trim(), links[0].TrunkName.Trim() });
                Assert.Equal(new object[] { 2, "" }, new object[] { links[1].ChannelID, links[1].TrunkID.Trim() });
            }
        }
    }
}
