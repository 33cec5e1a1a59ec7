/*
 * Drives FrmServerConfig's routine handlers and the Controller's background jobs against the
 * compact database and audio folder that ServerConfigWindow sets up, then checks the files and
 * call rows they leave. Call makes each call row together with its file, Click invokes a handler
 * by reflection, and the routines that end in a message box are awaited through the recorded boxes
 * before CloseProgressBar. The SMTP test answers the alert mail with a minimal responder on a
 * loopback port. The last two tests check the schedule arithmetic used by the main window's
 * transfer timer and by the backup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MireRo.Entities;
using MireRo.RecServer;
using MireRo.RecServer.Interfaces;
using MireRo.ServerUtil;
using Xunit;
using static MireRo.Tests.TestHelpers;

namespace MireRo.Tests.Routines
{
    /// <summary>
    /// The routines run from the configuration window (cleanup, backup, transfer) and by the controller
    /// (MP3 conversion, e-mail alerts) on calls and files made for them, and the date rules they rest on.
    /// </summary>
    public sealed class RoutineTests : ServerConfigWindow
    {
        /// <summary>
        /// Every call made here is inserted on channel ID 1.
        /// </summary>
        private const int _channelId = 1;

        /// <summary>
        /// The Controller needs an IApplication; these tests ignore its messages and statuses.
        /// </summary>
        private class Application : IApplication
        {
            public string Messages { set { } }
            public void UpdateProviderStatus(string ip, bool status) { }
        }

        /// <summary>
        /// A call that began daysAgo days ago with its audio file under the audio folder.
        /// </summary>
        private string Call(int daysAgo, string name)
        {
            // Files sit one folder below the audio folder, so a move or copy must keep that
            // relative subfolder.
            var file = Path.Combine(_audios, "2026", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            // The row's begin date is daysAgo days before now, the date the cleanup's day limit is
            // measured against.
            _db.Dal.InsertCall(DateTime.Now.AddDays(-daysAgo), file, _channelId);
            return file;
        }

        /// <summary>
        /// Clicks a button of a tab not shown (PerformClick only clicks a visible one) on the window's
        /// thread, as the server does (the handlers go back to it when their work ends).
        /// </summary>
        private static void Click(FrmServerConfig frm, string handler)
        {
            // Set before the call so the handler finds this context on the current thread; a null
            // sender and EventArgs.Empty fill the event handler's two parameters.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            typeof(FrmServerConfig).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
        }

        private bool Closed(string caption)
        {
            // True once any recorded box's caption ends with caption; the box's text is not
            // checked.
            return _messages.Any((boxCaption, text) => boxCaption.EndsWith(caption));
        }

        /// <summary>
        /// Waits for the window to close the progress bar it opened for the routine; closes it if it is still open.
        /// </summary>
        private static void CloseProgressBar()
        {
            // Gives the window 3 seconds to close the bar itself, then closes it here if it is
            // still open, so it does not outlive the test.
            Until(() => System.Windows.Forms.Application.OpenForms["FrmProgressBar"] == null, 3);
            (System.Windows.Forms.Application.OpenForms["FrmProgressBar"] as FrmProgressBar)?.CloseForm();
        }

        [Fact]
        public void CleanupDeletesTheOldCallsAndFilesAndKeepsTheNewOnes()
        {
            // 31 and 29 days ago sit on either side of the 30-day limit: only old.wav and its row
            // must go.
            var old = Call(31, "old.wav");
            var recent = Call(29, "new.wav");
            var frm = Open();
            Get<NumericUpDown>(frm, "nudDelManDays").Value = 30;
            Get<CheckBox>(frm, "chkDelManFiles").Checked = true;
            Get<CheckBox>(frm, "chkDelManRecords").Checked = true;
            // No wait follows the click, so the deletions are done by the time it returns.
            Click(frm, "btDelExecute_Click");
            frm.Dispose();

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            // Exactly one row is left, and it points at the recent call's file.
            Assert.Equal(new[] { recent }, _db.Dal.GetCalls().Select(c => c.FilePath));
        }

        [Fact]
        public void BackupCopiesTheDatabaseAndTheAudioFiles()
        {
            Call(1, "a.wav");
            var destination = Path.Combine(_db.Folder, "bkp");
            var frm = Open();
            Get<CheckBox>(frm, "chkBkpManDataBase").Checked = true;
            Get<CheckBox>(frm, "chkBkpManFiles").Checked = true;
            Get<TextBox>(frm, "txtBkpManDestFiles").Text = destination;
            Click(frm, "btnBkpManExecute_Click");
            // The backup runs in the background; its closing message box, whose caption ends in
            // "Backup", marks its end.
            Assert.True(Until(() => Closed("Backup")));
            CloseProgressBar();
            frm.Dispose();

            // The database copy goes into DB under a GravadorRamal_ name, and the audio tree goes
            // under Audios with its subfolders kept.
            Assert.Single(Directory.GetFiles(Path.Combine(destination, "DB"), "GravadorRamal_*.sdf"));
            Assert.True(File.Exists(Path.Combine(destination, "Audios", "2026", "a.wav")));
        }

        [Fact]
        public void TransferMovesTheFilesAndPointsTheRowsAtTheNewPath()
        {
            var file = Call(1, "a.wav");
            var target = Directory.CreateDirectory(Path.Combine(_db.Folder, "novo")).FullName;
            Thread.Sleep(50);
            var frm = Open();
            Get<TextBox>(frm, "txtOldFile").Text = _audios;
            Get<TextBox>(frm, "txtNewFile").Text = target;
            Get<CheckBox>(frm, "chkTransferFiles").Checked = true;
            Get<CheckBox>(frm, "chkTransferRecords").Checked = true;
            Click(frm, "btTransferNow_Click");
            var moved = Path.Combine(target, "2026", "a.wav");
            // Waits for the file to move and for the "Atenção" box before the rows are read; the
            // row must then hold the same relative path under the new folder.
            Assert.True(Until(() => File.Exists(moved) && !File.Exists(file)));
            Assert.True(Until(() => Closed("Atenção")));
            CloseProgressBar();
            frm.Dispose();

            Assert.Equal(moved, _db.Dal.GetCalls().Single().FilePath);
        }

        [Fact]
        public void AFinishedWaveCallBecomesAnMp3()
        {
            // an E1 call's path, which BrabevanLibAL builds with '\'
            var wav = _audios + @"\E1\a.wav";
            Directory.CreateDirectory(Path.Combine(_audios, "E1"));
            // 8000 data bytes behind the 44-byte header built below: the RIFF size is 36 plus the
            // data, then a 16-byte fmt chunk for PCM with one channel, 8000 Hz, 8000 bytes per
            // second, 1-byte blocks and 8 bits per sample.
            var audio = new byte[44 + 8000];
            new Random(1).NextBytes(audio);
            var header = new List<byte>();
            header.AddRange(System.Text.Encoding.ASCII.GetBytes("RIFF")); header.AddRange(BitConverter.GetBytes(36 + 8000));
            header.AddRange(System.Text.Encoding.ASCII.GetBytes("WAVEfmt ")); header.AddRange(BitConverter.GetBytes(16));
            header.AddRange(BitConverter.GetBytes((short)1)); header.AddRange(BitConverter.GetBytes((short)1)); header.AddRange(BitConverter.GetBytes(8000));
            header.AddRange(BitConverter.GetBytes(8000)); header.AddRange(BitConverter.GetBytes((short)1)); header.AddRange(BitConverter.GetBytes((short)8));
            header.AddRange(System.Text.Encoding.ASCII.GetBytes("data")); header.AddRange(BitConverter.GetBytes(8000));
            // Overwrites the first 44 random bytes with the header.
            header.CopyTo(audio);
            File.WriteAllBytes(wav, audio);
            // The call began five minutes ago and ended four minutes ago, so it is finished when
            // the conversion starts.
            _db.Dal.InsertCall(DateTime.Now.AddMinutes(-5), wav, _channelId);
            _db.Dal.UpdateCall(_channelId, DateTime.Now.AddMinutes(-4));

            new Controller(new Application()).StartConvertingToMp3();
            var mp3 = Path.Combine(_audios, "E1", "a.mp3");
            // The wav's removal marks the end of the conversion; after that the mp3 must be
            // non-empty and the row must point at it.
            Assert.True(Until(() => !File.Exists(wav), 20));
            Assert.True(new FileInfo(mp3).Length > 0);
            Assert.Equal(mp3, _db.Dal.GetCalls().Single().FilePath);
        }

        [Fact]
        public void AnAlertReachesTheSmtpServer()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint for the
            // configuration.
            var sink = new TcpListener(IPAddress.Loopback, 0);
            sink.Start();
            var received = new List<string>();
            var session = System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = sink.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    // The greeting; after it, every command is answered below.
                    writer.WriteLine("220 sink");
                    string line;
                    var data = false;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Between DATA and a lone "." each line belongs to the message and is
                        // kept; the dot ends it with 250.
                        if (data) { if (line == ".") { data = false; writer.WriteLine("250 ok"); } else received.Add(line); continue; }
                        var verb = line.Split(' ')[0].ToUpperInvariant();
                        // 354 to DATA, 221 to QUIT, which also ends the session, and 250 to any
                        // other command.
                        writer.WriteLine(verb == "DATA" ? "354 go" : verb == "QUIT" ? "221 bye" : "250 ok");
                        data = verb == "DATA";
                        if (verb == "QUIT") break;
                    }
                }
            });
            var config = _db.Dal.GetAppConfig(true);
            config.Email = "alertas@example.com";
            config.EmailPassword = "senha-smtp";
            config.SmtpServer = "127.0.0.1";
            config.SmtpPort = ((IPEndPoint)sink.LocalEndpoint).Port;
            _db.Dal.SaveAppConfig(config);

            // SendMailClose must connect, send and quit within 10 s; the message must carry the
            // sender account and the subject line.
            new Controller(new Application()).SendMailClose();
            Assert.True(session.Wait(10000));
            sink.Stop();
            Assert.Contains(received, l => l.Contains("alertas@example.com"));
            Assert.Contains("Subject: Servidor fechado", received);
        }

        [Fact]
        public void TheMainWindowArmsTheTransferOnlyWhenItIsScheduled()
        {
            using var main = new FrmServerMain();
            // The private timer is read by reflection; its Tag holds the next run time.
            var timer = Field<System.Windows.Forms.Timer>(main, "_tmrTransfer");
            var target = Directory.CreateDirectory(Path.Combine(_db.Folder, "novo")).FullName;
            var at = DateTime.Now.AddMinutes(1);
            // Saves a transfer schedule through a new config window, then has the main window
            // reload it.
            void Schedule(bool scheduled, string day)
            {
                var frm = Open();
                Get<TextBox>(frm, "txtNewFile").Text = target;
                Get<CheckBox>(frm, "chkTransferFiles").Checked = true;
                Get<CheckBox>(frm, "chkAgendaTransfer").Checked = scheduled;
                Get<ComboBox>(frm, "cbDateTransfer").SelectedItem = day;
                Get<DateTimePicker>(frm, "dtTimeTransfer").Value = at;
                Save(frm);
                Close(frm);
                main.LoadConfigUsedByTimerRoutines();
            }

            // Not scheduled, scheduled with "Nao Executar", then scheduled every day: only the
            // last arms the timer.
            Schedule(false, "Todos os Dias");
            Assert.False(timer.Enabled);
            Schedule(true, "Nao Executar");
            Assert.False(timer.Enabled);
            Schedule(true, "Todos os Dias");
            Assert.True(timer.Enabled);
            // Stopped so it cannot fire during the test; the next run must match the picked time
            // to the minute.
            timer.Stop();
            Assert.Equal(at.ToString("yyyy-MM-dd HH:mm"), ((DateTime)timer.Tag).ToString("yyyy-MM-dd HH:mm"));
        }

        [Fact]
        public void AWeekdayScheduleRunsNextOnThatDayAtItsTime()
        {
            var frm = Open();
            Get<CheckBox>(frm, "chkBkpAutDataBase").Checked = true;
            Get<TextBox>(frm, "txtBkpAutDestFiles").Text = Path.Combine(_db.Folder, "bkp");
            Get<ComboBox>(frm, "cmbBkpAutSchedOption").SelectedItem = "Sabado";
            Get<DateTimePicker>(frm, "dtpBkpAutSchedule").Value = DateTime.Now.Date.AddHours(3);
            // Saturday at 03:00: the next run must fall on a Saturday, at hour 3, no more than 7
            // days from now.
            var next = frm.GetScheduleBackup();
            frm.Dispose();

            Assert.Equal(DayOfWeek.Saturday, next.DayOfWeek);
            Assert.Equal(3, next.Hour);
            Assert.InRange((next - DateTime.Now).TotalDays, 0, 7);
        }
    }
}
