/*
 * Tests the exchange-1 XML folder import. The working file's contents when ticket access is
 * initialized count as already seen, and a later GetTickets stores only the tickets appended after
 * them. Ticket builds one TicketCollector element and omits ChargedUserID when user is null, so a
 * ticket without a user can be checked as skipped.
 */
using System;
using System.IO;
using MireRo.CTI;
using Xunit;

namespace MireRo.Tests.Cti
{
    /// <summary>
    /// Alcatel (exchange 1, XML folder): the tickets that the exchange appends to its working file
    /// after the last one seen are stored; one without a user id is skipped.
    /// </summary>
    public class AlcatelXmlTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own database,
        /// which Dispose releases.
        /// </summary>
        private readonly CtiSetup _cti = new CtiSetup();

        public void Dispose() => _cti.Dispose();

        /// <summary>
        /// Date, CallDuration, TrunkType T2 and TrunkID 7 are fixed, so the stored row shows these
        /// values whatever the arguments.
        /// </summary>
        private static string Ticket(string user, string number, string time, string type) =>
            "<TicketCollector><Date>2026-12-17</Date><Time>" + time + "</Time><DialledNumber>" + number + "</DialledNumber>" +
            "<CallDuration>00:01:30</CallDuration>" + (user == null ? "" : "<ChargedUserID>" + user + "</ChargedUserID>") +
            "<CommunicationType>" + type + "</CommunicationType><TrunkType>T2</TrunkType><TrunkID>7</TrunkID></TicketCollector>";

        [Fact]
        public void NewTicketsOfTheWorkingFileAreStored()
        {
            _cti.NewImport(1, "Diretorio_XML", _cti.Folder, "TicketCollector");
            var file = Path.Combine(_cti.Folder, "TicketCollector.xml");
            var seen = Ticket("200", "1130001000", "09:00:00", "Outgoing");
            File.WriteAllText(file, "<Tickets>" + seen + "</Tickets>");
            // Access is initialized between the two writes, so the single ticket present at that
            // moment counts as seen.
            var access = new PbxSelector(_cti.Dal, _cti.Import, _cti.Settings).InitializeTicketsAccess();

            // The new file holds four tickets: the seen one, 201, one without a user, and 203.
            // Only 201 and 203 are expected to be stored, giving a count of 2.
            File.WriteAllText(file, "<Tickets>" + seen + Ticket("201", "11987654321", "10:15:00", "IncomingTransfer") +
                Ticket(null, "1140004000", "10:16:00", "Outgoing") + Ticket("203", "2135550000", "10:20:05", "Outgoing") + "</Tickets>");
            access.GetTickets();

            Assert.Equal(2L, Convert.ToInt64(_cti.Execute("SELECT COUNT(*) FROM CtiTickets")));
            // Row 1 is the first new ticket. Its DialledNumber lands in CallerID, and the fixed
            // trunk and duration values come through unchanged.
            Assert.Equal("201|11987654321|IncomingTransfer|7|T2|00:01:30",
                _cti.Execute("SELECT Extension || '|' || CallerID || '|' || CallType || '|' || TrunkID || '|' || TrunkType || '|' || Duration FROM CtiTickets WHERE ID = 1"));
            // CallDateTime combines the ticket's Date element with its Time element, here
            // 10:15:00.
            Assert.Equal(new DateTime(2026, 12, 17, 10, 15, 0), Convert.ToDateTime(_cti.Execute("SELECT CallDateTime FROM CtiTickets WHERE ID = 1")));
        }

        [Fact]
        public void TicketsOfAWorkingFileThatWasEmptyAtTheStartAreStored()
        {
            _cti.NewImport(1, "Diretorio_XML", _cti.Folder, "TicketCollector");
            var file = Path.Combine(_cti.Folder, "TicketCollector.xml");
            // An empty root means no ticket is seen, so both tickets written later are new.
            File.WriteAllText(file, "<Tickets></Tickets>");
            var access = new PbxSelector(_cti.Dal, _cti.Import, _cti.Settings).InitializeTicketsAccess();

            File.WriteAllText(file, "<Tickets>" + Ticket("201", "11987654321", "10:15:00", "Outgoing") + Ticket("203", "2135550000", "10:20:05", "Outgoing") + "</Tickets>");
            access.GetTickets();

            Assert.Equal(2L, Convert.ToInt64(_cti.Execute("SELECT COUNT(*) FROM CtiTickets")));
        }
    }
}
