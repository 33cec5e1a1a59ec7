/*
 * Tests the FTP import (exchange 3) and the SFTP import (exchange 7) against a local server whose
 * user folder Remote is also a local path. The test writes the ticket file there directly and
 * checks afterwards that the file is gone. Import writes the lines, runs one GetTickets, and
 * checks that exactly one timestamped copy reached the done folder. Stored reads one row back as a
 * "|"-joined string. Dispose empties Remote but keeps the folder, and deletes the done folder.
 */
using System;
using System.IO;
using System.Linq;
using MireRo.CTI;
using MireRo.RecUtils;
using Xunit;

namespace MireRo.Tests.Cti
{
    /// <summary>
    /// Ticket files on a server (.ci/run starts vsftpd and sshd on 127.0.0.1 with the user cti and
    /// its folder tickets): renamed there, downloaded to Bilhetes beside the program, deleted there,
    /// read and stored.
    /// </summary>
    public class RemoteSourceTests : IDisposable
    {
        /// <summary>
        /// The FTP settings reach this folder through the relative "tickets/", and the SFTP
        /// settings through this absolute path plus "/".
        /// </summary>
        private const string Remote = "/home/cti/tickets";
        private readonly CtiSetup _cti = new CtiSetup();
        private static readonly string Done = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bilhetes");

        public void Dispose()
        {
            _cti.Dispose();
            foreach (var file in Directory.GetFiles(Remote)) File.Delete(file);
            if (Directory.Exists(Done)) Directory.Delete(Done, true);
        }

        private int Import(params string[] lines)
        {
            File.WriteAllLines(Path.Combine(Remote, "bilhetes.txt"), lines);
            var saved = new PbxSelector(_cti.Dal, _cti.Import, _cti.Settings).InitializeTicketsAccess().GetTickets();
            Assert.Empty(Directory.GetFiles(Remote));
            Assert.Matches(@"^bilhetes_\d{8}_\d{6}\.txt$", Path.GetFileName(Directory.GetFiles(Done).Single()));
            return saved;
        }

        /// <summary>
        /// Row IDs follow insert order, so ID 1 is the first valid line and ID 2 is the last.
        /// </summary>
        private string Stored(int id) =>
            (string)_cti.Execute("SELECT Extension || '|' || CallerID || '|' || CallType || '|' || Duration FROM CtiTickets WHERE ID = @id", id);

        [Fact]
        public void DigistarFixedWidthTicketsOverFtp()
        {
            _cti.NewImport(3, "FTP_Texto", "127.0.0.1", "bilhetes.txt", "tickets/", "cti", "cti");
            string[] names = { "ID do Usuário", "Identificador", "Data e Hora Inicial", "Duração", "Tipo da Ligação", "ID do Tronco" };
            // Fixed-width columns: the user starts at 0 and is 4 long, the number at 4 (12), the
            // date at 16 (19), the duration at 36 (8), the type at 45 (1) and the trunk at 47 (2).
            // In the first line, "<" sits at 45 and "T1" at 47.
            int[] positions = { 0, 4, 16, 36, 45, 47 }, lengths = { 4, 12, 19, 8, 1, 2 };
            for (var i = 0; i < names.Length; i++)
                _cti.Field(names[i], i, position: positions[i], length: lengths[i]);

            // The middle line is too short to hold the fields and is expected to be skipped. The
            // last line has a blank type column and is expected to be stored as Outgoing, with
            // "00.00.45" stored as 00:00:45.
            var saved = Import(
                "201 11987654321 17/12/2026 10:15:00 00:01:30 < T1",
                "202 1140004000",
                "203 2135550000  17/12/2026 10:20:05 00.00.45   T2");

            Assert.Equal(2, saved);
            Assert.Equal("201|11987654321|Incoming|00:01:30", Stored(1));
            Assert.Equal("203|2135550000|Outgoing|00:00:45", Stored(2));
        }

        [Fact]
        public void AWrongFtpPasswordIsLoggedAndTheFileStays()
        {
            _cti.NewImport(3, "FTP_Texto", "127.0.0.1", "bilhetes.txt", "tickets/", "cti", "errada");
            _cti.Field("Identificador", 0, position: 0, length: 12);
            File.WriteAllText(Path.Combine(Remote, "bilhetes.txt"), "11987654321");
            // The log's current length is recorded first, so only the text this run appends is
            // searched for the reply.
            var logged = File.Exists(Logger.LogFile) ? new FileInfo(Logger.LogFile).Length : 0;

            Assert.Equal(0, new PbxSelector(_cti.Dal, _cti.Import, _cti.Settings).InitializeTicketsAccess().GetTickets());

            Assert.True(File.Exists(Path.Combine(Remote, "bilhetes.txt")));
            // 530 is the FTP reply for a login that was not accepted.
            Assert.Contains("(530)", File.ReadAllText(Logger.LogFile).Substring((int)logged));
        }

        [Fact]
        public void AastraTicketsOverSftp()
        {
            _cti.NewImport(7, "SFTP_Texto", "127.0.0.1", "bilhetes.txt", Remote + "/", "cti", "cti");
            string[] names = { "ID do Tronco", "Identificador da Origem", "Identificador do Destino", "Identificador", "Data e Hora Inicial", "Duração" };
            // Fields read ";"-separated columns by index, and column 2 feeds both Identificador do
            // Destino and Identificador. In the first line the extension is in column 1; in the
            // last line it is in column 2. The test expects this order to decide Incoming or
            // Outgoing.
            int[] columns = { 0, 1, 2, 2, 3, 4 };
            for (var i = 0; i < names.Length; i++)
                _cti.Field(names[i], columns[i], ";");

            var saved = Import(
                "T7;201;11987654321;12171016;00130",
                "T7;202",
                "TRUNK00099;2135550000;203;12171021;00045");

            Assert.Equal(2, saved);
            Assert.Equal("201|11987654321|Incoming|00:01:30", Stored(1));
            Assert.Equal("203|2135550000|Outgoing|00:00:45", Stored(2));
            // "12171016" with duration "00130" is expected to give 10:14:30, which is 10:16 minus
            // 90 seconds. The year comes from the clock because the line carries none.
            Assert.Equal(new DateTime(DateTime.Now.Year, 12, 17, 10, 14, 30), Convert.ToDateTime(_cti.Execute("SELECT CallDateTime FROM CtiTickets WHERE ID = 1")));
        }
    }
}
