/*
 * Runs the server's E1 recording path end to end against a scripted card. Record writes the app
 * configuration, a random audio file and a card script, moves the current directory to the
 * database folder, and starts the E1 controller through FrmServerMain's private StartE1. After a
 * completed call is stored, it passes the calls, channels, audio and first status tile to the
 * test's checks. It then stops recording and the cards and restores the directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MireRo.DAL;
using MireRo.E1;
using MireRo.Entities;
using MireRo.RecServer;
using Xunit;
using static MireRo.Tests.TestHelpers;

namespace MireRo.Tests.E1
{
    /// <summary>
    /// The server records E1 calls from the card stand-in (stubs/AxgarreVia), with the E1
    /// controller started and joined to its status tiles by FrmServerMain's own code, which it
    /// runs once the licence is checked.
    /// </summary>
    public class E1RecordingTests
    {
        [Fact]
        public void RecordsAnE1CallAndShowsTheCardsAlarm()
        {
            // Expected result of this script: one completed call on channel 3 lasting 1.5 to 3
            // seconds, with identifier 3133334444 and type "0". The alarm line must clear the
            // first tile's _connected within 5 s.
            Record("call 3 2 1 3133334444 3100 {0}\nalarm 1 16", (calls, channels, audio, tile) =>
            {
                var call = calls.Single();
                Assert.Equal(channels.Single(c => c.ChannelNumber == 3).ChannelID, call.ChannelID);
                Assert.True(call.Completed);
                Assert.InRange((call.EndDate - call.BeginDate).TotalSeconds, 1.5, 3);
                Assert.Equal("3133334444", call.Identifier);
                Assert.Equal("0", call.CallType);
                // The expected path is \E1\ year\month\day \E1-1\Canal 3\
                // channel-type-number-timestamp.wav. The M and d formats leave single-digit months
                // and days unpadded.
                Assert.Equal(string.Format(@"\E1\{0:yyyy\\M\\d}\E1-1\Canal 3\3-0-3133334444-{0:yyyyMMdd-HHmmss}.wav", call.BeginDate), call.FilePath.Substring(call.FilePath.IndexOf(@"\E1\")));
                // The recorded file, after the 44-byte WAV header, must equal the raw bytes that
                // were played.
                Assert.Equal(audio, File.ReadAllBytes(call.FilePath).Skip(44));
                Assert.True(Until(() => !Field<bool>(tile, "_connected"), 5));
            });
        }

        [Fact]
        public void AnOutgoingCallKeepsTheDialedNumber()
        {
            // The test expects this line to be recorded on channel 35 under E1-2, with the second
            // number as the identifier and type "1".
            Record("call 65 1 0 3133334444 32325555 {0}", (calls, channels, audio, tile) =>
            {
                var call = calls.Single();
                Assert.Equal(channels.Single(c => c.ChannelNumber == 35).ChannelID, call.ChannelID);
                Assert.Equal("32325555", call.Identifier);
                Assert.Equal("1", call.CallType);
                // DtmfDate must fall within one second before BeginDate.
                Assert.InRange((call.BeginDate - call.DtmfDate).TotalSeconds, 0, 1);
                Assert.EndsWith(string.Format(@"\E1-2\Canal 35\35-1-32325555-{0:yyyyMMdd-HHmmss}.wav", call.BeginDate), call.FilePath);
            });
        }

        /// <summary>
        /// Two cards of 60 ports, the call and alarm lines given to the stand-in, the E1 controller
        /// started and recording; checks the calls once they are completed.
        /// </summary>
        private static void Record(string script, Action<IList<Call>, IList<Channel>, byte[], UcE1ProviderModule> check)
        {
            using var db = new CompactDatabase();
            var dal = (DALSqlServer)db.Dal;
            // Audio files go under the database folder; the path check at the first test searches
            // from \E1\ onward.
            dal.SaveAppConfig(new AppConfig { AudioFilesBasePath = Path.Combine(db.Folder, "audios"), MinimumTimePerRecord = 1, FileType = "wav", BkpSchedOption = "NaoExecutar", BkpDataOptions = "", DtTransfer = "NaoExecutar" });
            var audio = new byte[16000];
            // Seed 1 always gives the same bytes, and the recorded file is compared against them.
            new Random(1).NextBytes(audio);
            File.WriteAllBytes(Path.Combine(db.Folder, "a.raw"), audio);
            Directory.CreateDirectory(Path.Combine(db.Folder, "BrabevanLib4"));
            // The card script has two 60-port card lines followed by the test's lines, with {0}
            // replaced by the audio file's path.
            File.WriteAllText(Path.Combine(db.Folder, "BrabevanLib4", "Axvoicerlib.cfg"), "card 4E01 60\ncard 4E01 60\n" + string.Format(script, Path.Combine(db.Folder, "a.raw")));
            var folder = Directory.GetCurrentDirectory();
            // The current directory is process-wide, so the finally block restores it even when an
            // assertion fails.
            Directory.SetCurrentDirectory(db.Folder);
            IE1Controller e1 = null;
            try
            {
                // Saves providers 1 and 2 with no channels. These providers correspond to the E1-1
                // and E1-2 folders in the expected paths.
                new E1Controller().SaveE1Providers(new[] { 1, 2 }.Select(n => new Provider { ProviderNumber = (short)n, Name = "E1 " + n, Model = "E1", Protocol = "R2D MFC", Active = true }).ToList(), new List<Channel>());

                // the main window's own start of the E1 cards, which it runs after the licence check when E1Enabled
                using var main = new FrmServerMain();
                typeof(FrmServerMain).GetMethod("StartE1", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                e1 = Field<IE1Controller>(main, "_e1Controller");
                // The tiles are taken in panel order, and only the first is passed to the checks.
                var tiles = Field<FlowLayoutPanel>(main, "_pnlE1").Controls.Cast<UcE1ProviderModule>().ToList();
                e1.StartRecording();

                Assert.True(e1.IsRecording);
                // Waits up to 15 s for a completed call, then reads the calls again so the checks
                // see the final rows.
                Assert.True(Until(() => dal.GetCalls(0, 0, 0, " CallID ASC ", " > ").Any(c => c.Completed), 15));
                check(dal.GetCalls(0, 0, 0, " CallID ASC ", " > "), dal.GetE1Channels(), audio, tiles[0]);
            }
            finally
            {
                // e1 stays null if startup failed before the controller was fetched, and then
                // there is nothing to stop.
                if (e1 != null) { e1.StopRecording(); e1.StopE1Cards(); }
                Directory.SetCurrentDirectory(folder);
            }
        }
    }
}
