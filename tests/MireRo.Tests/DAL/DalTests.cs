/*
 * Tests DALSqlServer on a new CompactDatabase. The database file must exist and a second
 * InstallCompact must return false. A connection test against another path must fail without
 * changing the stored connection string. The same ticket saved twice must be refused the second
 * time, and a DAL created after UseSettings points at a missing folder must fail to connect.
 */
using System;
using System.IO;
using MireRo.DAL;
using MireRo.Entities;
using Xunit;

namespace MireRo.Tests.DAL
{
    /// <summary>
    /// The DAL on a new compact database: its creation, a refused ticket and a missing folder.
    /// </summary>
    public class DalTests : IDisposable
    {
        private readonly CompactDatabase _db = new CompactDatabase();
        private DALSqlServer Dal => (DALSqlServer)_db.Dal;

        public void Dispose() => _db.Dispose();

        [Fact]
        public void CreatesTheDatabaseOnceWithItsOwnServer()
        {
            Assert.True(File.Exists(Path.Combine(_db.Folder, "MireRo.sdf")));
            // The test expects installing again over the existing database to return false.
            Assert.False(new Installer().InstallCompact());
            Assert.True(Dal.TestConnection(1));

            // a test of another address leaves this server's connection as it was
            var connection = Dal.GetConnectionString();
            // The path is in a folder that does not exist, so this test fails; the next assertion
            // checks that the stored connection string is unchanged.
            Assert.False(Dal.TestConnection(1, Path.Combine(_db.Folder, "missing", "MireRo.sdf")));
            Assert.Equal(connection, Dal.GetConnectionString());
        }

        [Fact]
        public void ASecondIdenticalTicketIsRefused()
        {
            var ticket = new Ticket { Extension = "201", DialledNumber = "5551234", CallDateTime = DateTime.Now, Duration = TimeSpan.FromSeconds(95), CallType = "1" };
            Assert.True(Dal.SaveTicket(ticket, "tickets.csv", "tickets.csv.old", true));
            // The same ticket with the same file names is expected to be refused on the second
            // save.
            Assert.False(Dal.SaveTicket(ticket, "tickets.csv", "tickets.csv.old", true));
        }

        [Fact]
        public void ConnectionToAMissingFolderFails()
        {
            CompactDatabase.UseSettings(Path.Combine(_db.Folder, "missing", "MireRo.sdf"));
            Assert.False(new DALSqlServer().TestConnection(1));
        }
    }
}
