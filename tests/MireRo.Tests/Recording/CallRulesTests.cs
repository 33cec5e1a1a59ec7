using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MireRo.DAL;
using MireRo.Driver;
using MireRo.Driver.Extensions;
using MireRo.Driver.Interfaces;
using MireRo.DriverUpdate;
using MireRo.DriverUpdate.PackUnpack;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil.Enumeradores;
using Xunit;

namespace MireRo.Tests.Recording
{
    /// <summary>
    /// The rules the MG4C recording rests on: a channel's call row, the minimum call time, the caller
    /// ID digits and the packets' checksums.
    /// </summary>
    public class CallRulesTests : IDisposable
    {
        private readonly CompactDatabase _db = new CompactDatabase();
        private DALSqlServer Dal => (DALSqlServer)_db.Dal;

        public void Dispose() => _db.Dispose();

        private IAudioChannel Channel(short minimumTimePerRecord)
        {
            Dal.SaveAppConfig(new AppConfig { AudioFilesBasePath = _db.Folder, MinimumTimePerRecord = minimumTimePerRecord, FileType = "wav" });
            var providerId = Dal.InsertAudioProvider("Gravador 1", "MG4C", "127.0.0.1", 5000, "", "", "");
            for (var channel = 0; channel < 4; channel++)
                Dal.InsertChannel(channel, "Canal " + (channel + 1), "127.0.0.1", "10" + channel, 10, true, false, "DTMF", 0, 0, 0m);
            var provider = new MG4C(Dal);
            provider.Load(Dal.FenbeVoID, providerId, "127.0.0.1", 5000, "Gravador 1", AudioProviderModel.MG4C, "", "", "", 10);
            provider.Active = true;
            return provider[0];
        }

        [Fact]
        public void CallBeginOpensTheRowAndCallFinishedClosesIt()
        {
            var channel = Channel(0);
            channel.CallEvent(ChannelEvents.CallBegin);
            Assert.True(channel.Connected);
            Assert.Equal(ChannelStatus.Recording, channel.Status);
            var call = Dal.GetCalls(0, 0, 0, " CallID ASC ", " > ").Single();
            Assert.Equal(channel.ChannelID, call.ChannelID);
            Assert.False(call.Completed);

            Thread.Sleep(200);
            byte[] kept = null;
            channel.OnDisconnect += (c, buffer) => kept = buffer;
            channel.CallEvent(ChannelEvents.CallFinished);
            Assert.False(channel.Connected);
            Assert.Equal(ChannelStatus.LineConnected, channel.Status);
            Assert.NotNull(kept);
            call = Dal.GetCall(call.CallID);
            Assert.True(call.Completed);
            Assert.Equal(channel.DisconnectionDate, call.EndDate, TimeSpan.FromMilliseconds(1));
        }

        [Fact]
        public void CallNotLongerThanTheMinimumTimeIsDeleted()
        {
            var channel = Channel(3);
            var deleted = false;
            channel.OnDisconnect += (c, buffer) => deleted = buffer == null;
            channel.CallEvent(ChannelEvents.CallBegin);
            channel.CallEvent(ChannelEvents.CallFinished);
            Assert.True(deleted);
            Assert.Empty(Dal.GetCalls(0, 0, 0, " CallID ASC ", " > "));
        }

        [Fact]
        public void CallerIdIsTheDigitsBetweenItsStartAndEndBytes()
        {
            var dtmf = new List<byte> { 2, 13, 5, 5, 10, 1, 15 };
            Assert.True(Utils.IsBina(dtmf, Utils.BinaStartEndPosition.StartEnd));
            Assert.False(Utils.IsBina(new List<byte> { 5, 5, 15 }, Utils.BinaStartEndPosition.StartEnd));
            Assert.Equal("5501", Utils.GetBinaNew(dtmf, null).DtmfToString());
        }

        [Fact]
        public void PacketsWithWrongChecksumsAreDropped()
        {
            var pack = new PackManager();
            var received = new List<MGRequestCommands>();
            pack.ControlDataEvent += (request, data) => received.Add(request);
            var status = pack.PackType(pack.PackData(MGRequestCommands.ChannelStatus, new byte[] { 1, 0x11, 0x01, 0, 0 }));
            var packet = new TCPStruct { Function = 0x02, Data = new DPAStruct { Function = 0x01, Data = status.Serialize() }.Serialize() }.Serialize();
            Assert.Equal(0, packet.Take(6).Sum(b => b) & 0xFF);
            Assert.Equal(0, packet.Skip(6).Sum(b => b) & 0xFF);

            pack.UnpackAll(packet);
            Assert.Equal(MGRequestCommands.ChannelStatus, Assert.Single(received));

            packet[packet.Length - 4] ^= 0x40;
            new PackManager(pack).UnpackAll(packet);
            Assert.Single(received);
        }
    }
}
