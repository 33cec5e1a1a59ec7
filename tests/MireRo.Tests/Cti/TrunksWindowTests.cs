using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MireRo.CTI;
using MireRo.Entities;
using MireRo.ServerUtil.Enumeradores;
using Xunit;

namespace MireRo.Tests.Cti
{
    public class TrunksWindowTests
    {
        [Fact]
        public void TheWindowShowsAndSavesTheChannelTrunkLinks()
        {
            using (var cti = new CtiSetup())
            {
                cti.NewImport(8, "Diretorio_Texto", "", "bilhetes.csv");
                cti.NewCall("1", CallType.Incoming, DateTime.Now, 5);
                cti.Dal.SaveCtiImportTrunksToChannels(new List<CtiImportTrunksToChannels> { new CtiImportTrunksToChannels { ImportID = cti.Import.ID, ChannelID = 1, TrunkID = "T1", TrunkType = "E1", TrunkName = "Tronco 1" } });

                using (var window = new FrmCtiImportTrunksToChannels(cti.Dal, cti.Import.ID))
                {
                    cti.Execute("DELETE FROM CtiImportTrunksToChannels");
                    typeof(FrmCtiImportTrunksToChannels).GetMethod("btnSave_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty });
                }

                var link = cti.Dal.GetImportTrunksToChannels(cti.Import.ID).Single();
                Assert.Equal(new object[] { 1, "T1", "E1", "Tronco 1" }, new object[] { link.ChannelID, link.TrunkID.Trim(), link.TrunkType.Trim(), link.TrunkName.Trim() });
            }
        }
    }
}
