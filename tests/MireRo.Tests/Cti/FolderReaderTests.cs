/*
 * Tests the generic folder imports, text on exchange 8 and XML on exchange 9. A ticket file put in
 * the queue folder under the program's base directory is read through PbxSelector's ticket access,
 * its complete tickets are stored, and the file is moved to the done folder with a timestamped
 * name. Both tests supply the same two valid tickets and one incomplete ticket in different
 * shapes, and share one set of assertions. The constructor records a call first because the stored
 * tickets are read back only from that call's day on.
 */
using System;
using System.IO;
using System.Linq;
using MireRo.CTI;
using MireRo.ServerUtil.Enumeradores;
using Xunit;

namespace MireRo.Tests.Cti
{
    /// <summary>
    /// The generic imports (text 8, XML 9): the ticket file in the folder Bilhetes_Processar beside
    /// the program is read, its tickets stored and the file moved, renamed, to Bilhetes.
    /// </summary>
    public class FolderReaderTests : IDisposable
    {
        private readonly CtiSetup _cti = new CtiSetup();
        /// <summary>
        /// Both folders are static paths shared by every test in the class; Dispose deletes them so
        /// that no file carries over to the next test.
        /// </summary>
        private static readonly string Queue = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bilhetes_Processar");
        private static readonly string Done = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bilhetes");

        // a recorded call: the DAL hands out the tickets from the first call's day on
        public FolderReaderTests() => _cti.NewCall("11987654321", CallType.Incoming, new DateTime(2026, 12, 17, 10, 14, 0), 95);

        public void Dispose()
        {
            _cti.Dispose();
            foreach (var folder in new[] { Queue, Done })
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// The expected values show the normalization: "11-98765-4321" becomes "11987654321", "E"
        /// becomes Incoming, "S" becomes Outgoing, and "00:01:30" becomes 90 seconds. The file must
        /// leave the queue and appear as bilhetes_, eight digits, an underscore, six digits and the
        /// extension.
        /// </summary>
        private void AssertStoredAndMoved(int saved, string extension)
        {
            Assert.Equal(2, saved);
            var tickets = _cti.Dal.GetTickets(0, 10);
            Assert.Equal(new[] { "11987654321", "2135550000" }, tickets.Select(t => t.DialledNumber));
            Assert.Equal(new[] { "Incoming", "Outgoing" }, tickets.Select(t => t.CallType));
            Assert.Equal(new DateTime(2026, 12, 17, 10, 15, 0), tickets[0].CallDateTime);
            Assert.Equal(TimeSpan.FromSeconds(90), tickets[0].Duration);
            Assert.Equal("201", tickets[0].Extension);
            Assert.Empty(Directory.GetFiles(Queue));
            Assert.Matches(@"^bilhetes_\d{8}_\d{6}\." + extension + "$", Path.GetFileName(Directory.GetFiles(Done).Single()));
        }

        [Fact]
        public void CsvTicketsAreReadStoredAndTheFileMoved()
        {
            // another import, stopped in the middle of its file, keeps its place
            _cti.NewImport(8, "Diretorio_Texto", "", "outro.csv");
            // The first import's ID is kept so the check at the end can confirm that running the
            // second import leaves this import's CurrentFile unchanged.
            var other = _cti.Import.ID;
            _cti.Execute("UPDATE CtiImportSettings SET CurrentFile = 'outro.csv' WHERE ImportID = @i", other);
            _cti.NewImport(8, "Diretorio_Texto", "", "bilhetes.csv");
            // Each field takes the ";"-separated column given by its order, 0 through 5, matching
            // the six columns of each line below.
            _cti.Field("ID do Usuário", 0, ";");
            _cti.Field("TICKET_FIELD_IDENTIFIER", 1, ";");
            _cti.Field("Data e Hora Inicial", 2, ";");
            _cti.Field("Duração", 3, ";");
            _cti.Field("Tipo da Ligação", 4, ";");
            _cti.Field("ID do Tronco", 5, ";");
            Directory.CreateDirectory(Queue);
            // The middle line has only two columns and is expected to be dropped. The last line's
            // "00.00.45" duration is still expected to be accepted, which makes saved equal 2.
            File.WriteAllLines(Path.Combine(Queue, "bilhetes.csv"), new[]
            {
                "201;11-98765-4321;17/12/2026 10:15:00;00:01:30;E;T1",
                "202;malformed",
                "203;2135550000;17/12/2026 10:20:05;00.00.45;S;T2"
            });

            var saved = new PbxSelector(_cti.Dal, _cti.Import, _cti.Settings).InitializeTicketsAccess().GetTickets();

            AssertStoredAndMoved(saved, "csv");
            Assert.Equal("outro.csv", _cti.Dal.GetImportSettings(other).CurrentFile);
        }

        [Fact]
        public void XmlTicketsAreReadByTheirNodes()
        {
            _cti.NewImport(9, "Diretorio_Xml", "", "bilhetes.xml");
            // The two arrays run in parallel: field i gets name names[i], order i and the path
            // /Bilhetes/Bilhete/ followed by its node name.
            var fields = new[] { "Ramal", "Numero", "Inicio", "Duracao", "Tipo", "Tronco" };
            var names = new[] { "ID do Usuário", "TICKET_FIELD_IDENTIFIER", "Data e Hora Inicial", "Duração", "Tipo da Ligação", "ID do Tronco" };
            for (var i = 0; i < fields.Length; i++)
                _cti.Field(names[i], i, xmlNode: "/Bilhetes/Bilhete/" + fields[i]);
            Directory.CreateDirectory(Queue);
            // The second Bilhete lacks date, duration and type and is expected to be dropped. The
            // third lists Tronco first, so its nodes must be found by path rather than by
            // position.
            File.WriteAllText(Path.Combine(Queue, "bilhetes.xml"), "<Bilhetes>" +
                "<Bilhete><Ramal>201</Ramal><Numero>11-98765-4321</Numero><Inicio>17/12/2026 10:15:00</Inicio><Duracao>00:01:30</Duracao><Tipo>E</Tipo><Tronco>T1</Tronco></Bilhete>" +
                "<Bilhete><Ramal>202</Ramal><Numero>3133334444</Numero></Bilhete>" +
                "<Bilhete><Tronco>T2</Tronco><Ramal>203</Ramal><Numero>2135550000</Numero><Inicio>17/12/2026 10:20:05</Inicio><Duracao>00.00.45</Duracao><Tipo>S</Tipo></Bilhete>" +
                "</Bilhetes>");

            var saved = new PbxSelector(_cti.Dal, _cti.Import, _cti.Settings).InitializeTicketsAccess().GetTickets();

            AssertStoredAndMoved(saved, "xml");
        }
    }
}
