using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MireRo.DAL;
using MireRo.Entities;
using MireRo.ServerUtil.Enumeradores;
using Xunit;

namespace MireRo.Tests.DAL
{
    /// <summary>
    /// The DAL on a new compact database, one area of the jobs at a time.
    /// </summary>
    public class DalTests : IDisposable
    {
        private readonly CompactDatabase _db = new CompactDatabase();
        private DALSqlServer Dal => (DALSqlServer)_db.Dal;

        public void Dispose() => _db.Dispose();

        private int NewChannel()
        {
            var providerId = Dal.InsertAudioProvider("Gravador 1", "MG4C", "127.0.0.1", 5000, "255.0.0.0", "127.0.0.1", "00:00:00:00:00:01");
            Dal.InsertChannel(0, "Canal 1", "127.0.0.1", "100", 0, true, false, "DTMF", 0, 0, 0m);
            return Dal.GetChannelsByProvider(Dal.FenbeVoID, providerId).Single().ChannelID;
        }

        [Fact]
        public void CreatesTheDatabaseOnceWithItsOwnServer()
        {
            Assert.True(File.Exists(Path.Combine(_db.Folder, "MireRo.sdf")));
            Assert.False(new Installer().InstallCompact());
            Assert.True(Dal.TestConnection(1));
        }

        [Fact]
        public void ProvidersKeepTheirChannels()
        {
            var channelId = NewChannel();
            var provider = Dal.GetProvidersAndItsChannels().Single();
            Assert.Equal("Gravador 1", provider.Name);
            Assert.Equal(channelId, provider.Channels.Single().ChannelID);
        }

        [Fact]
        public void CallIsInsertedClosedAndDeleted()
        {
            var channelId = NewChannel();
            var begin = DateTime.Now.AddMinutes(-2);
            var callId = Dal.InsertCall(channelId, "1234", CallType.Incoming, begin);
            Assert.True(callId > 0);
            Assert.Equal(1, Dal.UpdateCall(channelId, begin.AddSeconds(90), true, CallType.Incoming, "1234"));
            var call = Dal.GetCall(callId);
            Assert.Equal(channelId, call.ChannelID);
            Assert.Equal("1234", call.Identifier);
            Assert.Equal(TimeSpan.FromSeconds(90), call.Duration);
            Assert.Equal(1, Dal.DeleteCall(callId.ToString()));
            Assert.Empty(Dal.GetCalls(0, callId));
        }

        [Fact]
        public void AppConfigIsSavedAndReadBack()
        {
            Assert.Null(Dal.GetAppConfig(true));
            Dal.SaveAppConfig(new AppConfig { AudioFilesBasePath = "/tmp/audios", MinimumTimePerRecord = 3, FileType = "wav", TypeAudiosDirectoryTree = "Ano\\Mês\\Dia" });
            var appConfig = Dal.GetAppConfig(true);
            Assert.Equal("/tmp/audios", appConfig.AudioFilesBasePath);
            Assert.Equal(3, appConfig.MinimumTimePerRecord);
            Assert.Equal("wav", appConfig.FileType);
        }

        [Fact]
        public void TicketsAreStoredOnceAndLinkedToCalls()
        {
            var channelId = NewChannel();
            var ticket = new Ticket { Extension = "201", DialledNumber = "5551234", CallDateTime = DateTime.Now, Duration = TimeSpan.FromSeconds(95), CallType = "1" };
            Assert.True(Dal.SaveTicket(ticket, "tickets.csv", "tickets.csv.old", true));
            Assert.False(Dal.SaveTicket(ticket, "tickets.csv", "tickets.csv.old", true));
            var callId = Dal.InsertCall(channelId, "5551234", CallType.Outgoing, ticket.CallDateTime);
            var saved = Dal.GetTickets(0, 10).Single();
            Assert.Equal(ticket.Duration, saved.Duration);
            var call = Dal.GetCall(callId);
            Assert.True(Dal.SaveCtiCalls(call, new List<CtiCall> { new CtiCall { TicketID = saved.ID, Extension = "201", DialledNumber = "5551234", CallDateTime = ticket.CallDateTime, Duration = ticket.Duration, CallType = "1" } }));
            var last = Dal.GetLastCallIDAndTicketIDIntegrated();
            Assert.Equal(callId, last.CallID);
            Assert.Equal(saved.ID, last.TicketID);
        }

        [Fact]
        public void UsersGetTheirRolePermissions()
        {
            Assert.True(Dal.AddUser("Operador", "operador", "senha123", 1));
            Assert.True(Dal.UsernameExists("operador"));
            var user = Dal.GetUser("operador");
            Assert.Equal("Operador", user.Name);
            Assert.True(Dal.UsersToRolesExists(user.UserID, 1));
        }

        [Fact]
        public void FenbeVosAreAddedBesideTheOwnServer()
        {
            Dal.AddFenbeVo(new FenbeVo { Name = "Matriz", Password = "senha123", Address = "127.0.0.1", DatabasePort = 1433, MgServicePort = 7778, IsParent = true });
            Assert.Equal(new[] { "Matriz", "Principal" }, Dal.GetFenbeVos().Select(f => f.Name).OrderBy(n => n));
            Assert.True(Dal.GetFenbeVo().IsOwn);
        }

        [Fact]
        public void ConnectionToAMissingFolderFails()
        {
            CompactDatabase.UseSettings(Path.Combine(_db.Folder, "missing", "MireRo.sdf"));
            Assert.False(new DALSqlServer().TestConnection(1));
        }
    }
}
