/*
 * Runs the server's recording Controller against the MG4CDevice board process on a free loopback
 * port. It checks the calls, audio files and channel status rows the server stores, and then that
 * the server notices when the board is gone. The board's console output serves both as the signal
 * to go on and as the time reference: its lines are gathered under a lock, waited on with Until
 * and parsed by BoardTime. A second test checks the DAL's provider, channel and call rows
 * directly, without a board.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using MireRo.DAL;
using MireRo.Entities;
using MireRo.RecServer;
using MireRo.RecServer.Interfaces;
using Xunit;
using static MireRo.Tests.TestHelpers;

namespace MireRo.Tests.Recording
{
    /// <summary>
    /// The server records calls from the MG4C stand-in (stubs/MG4CDevice) the way FrmServerMain
    /// starts it once the licence is checked.
    /// </summary>
    public class RecordingTests
    {
        /// <summary>
        /// Collects what the Controller reports: provider status changes as "ip status" strings,
        /// plus its messages, with each write locked.
        /// </summary>
        private class Application : IApplication
        {
            public readonly List<string> Statuses = new List<string>();
            public readonly List<string> MessageList = new List<string>();
            public string Messages { set { lock (MessageList) MessageList.Add(value); } }
            public void UpdateProviderStatus(string ip, bool status) { lock (Statuses) Statuses.Add(ip + " " + status); }
        }

        [Fact]
        public void RecordsTheBoardsCallsAndNoticesItsLoss()
        {
            using var db = new CompactDatabase();
            var dal = (DALSqlServer)db.Dal;
            var audios = Path.Combine(db.Folder, "audios");
            var port = FreePort();
            // Audio is written under the database folder, so the stored paths can be checked
            // against audios and the wav files there can be counted.
            dal.SaveAppConfig(new AppConfig { AudioFilesBasePath = audios, MinimumTimePerRecord = 3, FileType = "wav", TypeAudiosDirectoryTree = "Ano, Mes, Dia, IP Gravador, Canal" });
            var providerId = dal.InsertAudioProvider("Gravador 1", "MG4C", "127.0.0.1", port, "255.0.0.0", "127.0.0.1", "00:00:00:00:00:01");
            // Four channels, numbered 0 to 3, on the provider's IP; channelIds keeps their
            // database IDs in channel-number order, so index n is board channel n.
            for (var channel = 0; channel < 4; channel++)
                dal.InsertChannel(channel, "Canal " + (channel + 1), "127.0.0.1", "10" + channel, 10, true, false, "DTMF", 0, 0, 0m);
            var channelIds = dal.GetChannelsByProvider(dal.FenbeVoID, providerId).OrderBy(c => c.ChannelNumber).Select(c => c.ChannelID).ToList();
            // Seeded, so the payloads are the same on every run; each one is compared byte for
            // byte with the recorded file later.
            var a = AudioFile(db.Folder, "a.raw", 40000, 1);
            var b = AudioFile(db.Folder, "b.raw", 24000, 2);
            var c = AudioFile(db.Folder, "c.raw", 8000, 3);

            var output = new List<string>();
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/MG4CDevice/bin/Debug/net48/MG4CDevice.exe"));
            // Arguments after the port come in threes, channel then seconds then file: channel 0
            // for 6 s with a, channel 1 for 4 s with b, and channel 2 for 1 s with c.
            var board = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} 0 6 {2} 1 4 {3} 2 1 {4}", exe, port, a, b, c)) { UseShellExecute = false, RedirectStandardOutput = true });
            // Lines arrive on the process's reader thread while the test reads the list, so every
            // add is locked.
            board.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
            board.BeginOutputReadLine();
            var application = new Application();
            Controller controller = null;
            try
            {
                // The Controller is only created once the board says it is listening, so its first
                // connection finds the port open.
                Assert.True(Until(() => output.Any(l => l.Contains("listening")), 10));
                controller = new Controller(application);
                controller.BeginRecord();
                Assert.True(controller.IsRecording);
                // The Status page's rows (ChannelsStatus, 1 in a call, 2 idle): channel 0 in its call
                // while the board plays it, every line idle after.
                Assert.True(Until(() => dal.GetChannelsStatusClient().Single(s => s.ChannelID == channelIds[0]).CallStatus == 1, 10));
                lock (output) Assert.DoesNotContain(output, l => l.Contains("channel 0 idle"));
                // One idle line per call, three in all, means every call has ended; the one-second
                // pause gives the server time to store the last end before the rows are read.
                Assert.True(Until(() => output.Count(l => l.Contains(" idle")) == 3, 40));
                Thread.Sleep(1000);
                Assert.Equal(new[] { 2, 2, 2, 2 }, dal.GetChannelsStatusClient().OrderBy(s => s.ChannelID).Select(s => s.CallStatus));

                var calls = dal.GetCalls(0, 0, 0, " CallID ASC ", " > ");
                Assert.Equal(new[] { channelIds[0], channelIds[1] }, calls.Select(call => call.ChannelID).OrderBy(id => id));
                foreach (var (channel, seconds, file) in new[] { (0, 6, a), (1, 4, b) })
                {
                    var call = calls.Single(x => x.ChannelID == channelIds[channel]);
                    Assert.True(call.Completed);
                    // The begin and end times must each fall within half a second of the times the
                    // board printed, and the length within half a second of the seconds it was
                    // given.
                    Assert.InRange(Math.Abs((call.BeginDate - BoardTime(output, channel, "busy")).TotalSeconds), 0, 0.5);
                    Assert.InRange(Math.Abs((call.EndDate - BoardTime(output, channel, "idle")).TotalSeconds), 0, 0.5);
                    Assert.InRange((call.EndDate - call.BeginDate).TotalSeconds, seconds - 0.5, seconds + 0.5);
                    Assert.StartsWith(audios, call.FilePath);
                    // The stored file is the board's raw bytes behind a 44-byte header, the size
                    // of a canonical PCM WAV header.
                    Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(call.FilePath).Skip(44));
                }
                // The 1 s call on channel 2 is under the 3 s minimum: no row, no file.
                Assert.Equal(2, Directory.GetFiles(audios, "*.wav", SearchOption.AllDirectories).Length);

                // Killing the process drops the connection; the Controller must then mark the
                // provider lost, report its IP as False and post a message about it.
                board.Kill();
                Assert.True(Until(() => controller.ProvidersList.Single().IsLostConnection, 15));
                Assert.Contains("127.0.0.1 False", application.Statuses);
                Assert.Contains(application.MessageList, m => m.Contains("foi perdida"));
            }
            finally
            {
                // Recording is ended and the board stopped even when an assert failed; the
                // half-second pause comes before the using disposes the database.
                if (controller != null) controller.EndRecord();
                if (!board.HasExited) board.Kill();
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// What the board's events store: a line joins the board of its own IP, and a call that already holds
        /// digits keeps them all when the whole number comes at its end.
        /// </summary>
        [Fact]
        public void ALineJoinsItsOwnBoardAndItsCallKeepsEveryDigit()
        {
            using var db = new CompactDatabase();
            var dal = (DALSqlServer)db.Dal;
            var board = dal.InsertAudioProvider("Gravador 1", "MG4C", "127.0.0.1", 5000, "255.0.0.0", "127.0.0.1", "00:00:00:00:00:01");
            dal.InsertAudioProvider("Gravador 2", "MG4C", "127.0.0.2", 5000, "255.0.0.0", "127.0.0.2", "00:00:00:00:00:02");
            dal.InsertChannel(0, "Canal 1", "127.0.0.1", "100", 0, true, false, "DTMF", 0, 0, 0m);
            var channelId = dal.GetChannelsByProvider(dal.FenbeVoID, board).Single().ChannelID;

            // The call opens holding "1"; the end passes the whole number "121", which must
            // replace what was stored, not be appended to it, which would give "1121".
            dal.InsertCall(channelId, "1", ServerUtil.Enumeradores.CallType.Outgoing, DateTime.Now);
            dal.UpdateCall(channelId, DateTime.Now, true, ServerUtil.Enumeradores.CallType.Outgoing, "121");
            Assert.Equal("121", dal.GetLastCallFromChannnelId(channelId).Identifier);
        }

        /// <summary>
        /// Writes length bytes from a seeded Random to folder/name and returns the path handed to
        /// the board.
        /// </summary>
        private static string AudioFile(string folder, string name, int length, int seed)
        {
            var audio = new byte[length];
            new Random(seed).NextBytes(audio);
            var path = Path.Combine(folder, name);
            File.WriteAllBytes(path, audio);
            return path;
        }

        /// <summary>
        /// When the stand-in printed "HH:mm:ss.fff channel N busy|idle ...".
        /// </summary>
        private static DateTime BoardTime(List<string> output, int channel, string state)
        {
            // The first 12 characters are the time of day, such as "14:03:07.250", which is parsed
            // and added to today's date.
            lock (output)
                return DateTime.Today + TimeSpan.Parse(output.First(l => l.Contains(string.Format("channel {0} {1}", channel, state))).Substring(0, 12), CultureInfo.InvariantCulture);
        }
    }
}
