/*
 * Tests that ImportController's background work links stored tickets to recorded calls. Two calls
 * and four tickets are stored, the controller runs until CtiCalls gets a row, and only the first
 * ticket, which fits call A, must be linked. Ticket gives every ticket extension 201 and type
 * Incoming, so the tickets differ only in number, time and duration.
 */
using System;
using System.Diagnostics;
using System.Threading;
using MireRo.CTI.Controllers;
using MireRo.Entities;
using MireRo.ServerUtil.Enumeradores;
using Xunit;

namespace MireRo.Tests.Cti
{
    /// <summary>
    /// The import's timer links stored tickets to recorded calls (CtiCalls) by number likeness,
    /// time window and duration.
    /// </summary>
    public class MatchingTests : IDisposable
    {
        private readonly CtiSetup _cti = new CtiSetup();

        public void Dispose() => _cti.Dispose();

        private void Ticket(string number, DateTime time, int seconds)
        {
            _cti.Dal.SaveTicket(new Ticket { Extension = "201", DialledNumber = number, CallDateTime = time, Duration = TimeSpan.FromSeconds(seconds), CallType = "Incoming" }, "bilhetes.csv", "", false);
        }

        [Fact]
        public void OnlyTheTicketThatFitsACallIsLinkedToIt()
        {
            _cti.Dal.usp_SaveConfig("E1_ELAPSED_TIME", "200");
            _cti.NewImport(8, "Diretorio_Texto", "", "bilhetes.csv");
            _cti.Execute("INSERT INTO CtiTicketIntegrationRules (ImportID, Name, Value) VALUES (@i, 'NextCallIsSimilar', 'False')", _cti.Import.ID);
            // begin is the start of the hour three hours ago; for example, at 14:37 it is 11:00
            // today.
            var begin = DateTime.Now.AddHours(-3).Date.AddHours(DateTime.Now.AddHours(-3).Hour);
            var callA = _cti.NewCall("11987654321", CallType.Incoming, begin, 90);
            _cti.NewCall("2135550000", CallType.Incoming, begin.AddHours(1), 60);
            // This is the first ticket saved, so it gets ID 1, which the final assertion expects
            // to be linked to call A.
            Ticket("1198765432", begin.AddSeconds(20), 88);                 // A: one digit less
            Ticket("2135550000", begin.AddHours(1).AddMinutes(30), 60);     // B: out of its time window
            Ticket("2135550000", begin.AddHours(1).AddSeconds(30), 600);    // B: longer than the call
            Ticket("3133334444", begin.AddSeconds(10), 80);                 // A: another number

            var import = new ImportController(_cti.Dal, _cti.Settings);
            using (var cts = new CancellationTokenSource())
            {
                import.StartImport(cts.Token);
                // Polls every 100 ms for up to 10 s until the first link appears. The extra second
                // after that gives any wrong link time to appear, so that a count of 1 is
                // meaningful.
                for (var watch = Stopwatch.StartNew(); Convert.ToInt32(_cti.Execute("SELECT COUNT(*) FROM CtiCalls")) == 0 && watch.ElapsedMilliseconds < 10000;)
                    Thread.Sleep(100);
                Thread.Sleep(1000);
                cts.Cancel();
                import.StopImport();
                Thread.Sleep(500);
            }

            Assert.Equal(1L, Convert.ToInt64(_cti.Execute("SELECT COUNT(*) FROM CtiCalls")));
            // The CallID and TicketID are joined as "callId:ticketId", so call A must hold ticket
            // 1 and nothing else.
            Assert.Equal(callA + ":1", _cti.Execute("SELECT CallID || ':' || TicketID FROM CtiCalls"));
        }
    }
}
