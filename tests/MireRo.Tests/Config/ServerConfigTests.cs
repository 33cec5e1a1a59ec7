/*
 * Tests the server configuration window against a fresh compact database that has no AppConfig row
 * yet. Each fact opens the window through the inherited helpers, sets controls found by name,
 * saves and closes, then reads what was stored through _db.Dal, and may reopen the window to check
 * that loading shows the same values again. The facts share _db and _messages, and run one at a
 * time because the assembly turns off test parallelization for the shared static settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MireRo.RecServer;
using MireRo.ServerUtil;
using Xunit;

namespace MireRo.Tests.Config
{
    /// <summary>
    /// FrmServerConfig over a new compact database with no AppConfig row yet: its own load (Init) and
    /// save (SaveChanges) code, with the message boxes it shows closed and recorded.
    /// </summary>
    public sealed class ServerConfigTests : ServerConfigWindow
    {
        public ServerConfigTests() : base(false)
        {
        }

        /// <summary>The fields the save's own messages ask for on a new database.</summary>
        private static void FillAsked(Form frm)
        {
            // EveryTabSavesAndLoadsAgain reads this "3" back after reopening, so the value also
            // checks the first load.
            Get<TextBox>(frm, "txtRecordMinimumTime").Text = "3";
            Get<TextBox>(frm, "txtTimeTriesReconnect").Text = "10";
        }

        /// <summary>
        /// The other three fields are filled so that only the address decides whether the e-mail
        /// check passes; the theory passes a non-address here to get the "E-mail" message.
        /// </summary>
        private static void FillEmail(Form frm, string email)
        {
            Get<TextBox>(frm, "txtEmlEmail").Text = email;
            Get<TextBox>(frm, "txtEmlPassword").Text = "senha-smtp";
            Get<TextBox>(frm, "txtEmlSmtpServer").Text = "127.0.0.1";
            Get<TextBox>(frm, "txtEmlPort").Text = "2525";
        }

        [Fact]
        public void EveryTabSavesAndLoadsAgain()
        {
            var frm = Open();
            Assert.Equal(ServerApplicationSettings.DataBaseServer, Get<TextBox>(frm, "txtIPBanco").Text);
            FillAsked(frm);
            Save(frm);
            Assert.False(Get<Button>(frm, "btnSave").Enabled);
            Close(frm);
            // The test never types LineDebounce 100 or MinimumTimePerRecordForSI 15, so these are
            // what the first save stores on its own.
            var first = _db.Dal.GetAppConfig(true);
            Assert.Equal(100, first.LineDebounce);
            Assert.Equal(15, first.MinimumTimePerRecordForSI);

            frm = Open();
            Assert.Equal("3", Get<TextBox>(frm, "txtRecordMinimumTime").Text);
            Get<CheckBox>(frm, "chkStartRecording").Checked = true;
            Get<TextBox>(frm, "txtLineDebounce").Text = "150";
            Get<CheckBox>(frm, "chkRecAvaliableSpace").Checked = true;
            // The second round changes at least one control on each tab, so a single save covers
            // the whole form.
            Get<NumericUpDown>(frm, "nudRecNotifySpace").Value = 2000;
            Get<TextBox>(frm, "txtRecordMinimumTime").Text = "7";
            Get<ComboBox>(frm, "cmbRecFileType").SelectedItem = "wav";
            FillEmail(frm, "alertas@example.com");
            Get<CheckBox>(frm, "chkEmailSsl").Checked = true;
            Get<NumericUpDown>(frm, "nudDelAutDays").Value = 45;
            Get<CheckBox>(frm, "chkDelAutFiles").Checked = true;
            // The backup folder sits inside the temporary folder, which is deleted when the
            // database is disposed.
            Get<TextBox>(frm, "txtBkpAutDestFiles").Text = Path.Combine(_db.Folder, "bkp");
            Get<CheckBox>(frm, "chkBkpAutDataBase").Checked = true;
            Get<ComboBox>(frm, "cmbBkpAutSchedOption").SelectedItem = "Terça";
            Get<NumericUpDown>(frm, "nudBinaInitialPosition").Value = 3;
            Get<CheckBox>(frm, "chkBinaMostrarApenasBina").Checked = true;
            Get<TextBox>(frm, "txtNewFile").Text = "/tmp/novo";
            Get<CheckBox>(frm, "chkTransferFiles").Checked = true;
            Get<ComboBox>(frm, "cbDateTransfer").SelectedItem = "Todos os Dias";
            Get<RadioButton>(frm, "rdoUserViewHabilitado").Checked = true;
            // "segredo1" has 8 characters, enough for the six-character minimum that "abc" fails
            // in the theory.
            Get<TextBox>(frm, "txtUserViewPassword").Text = "segredo1";
            Get<RadioButton>(frm, "rdoEmailFalhaSim").Checked = true;
            Get<CheckBox>(frm, "chEnableNormalization").Checked = true;
            Get<TextBox>(frm, "txtDefaultHeaderAudio").Text = "Empresa";
            Save(frm);
            Assert.False(Get<Button>(frm, "btnSave").Enabled);
            Close(frm);

            var saved = _db.Dal.GetAppConfig(true);
            Assert.True(saved.StartRecordingWhenAppOpens);
            Assert.Equal(150, saved.LineDebounce);
            Assert.Equal(2000, saved.SpaceAlert);
            Assert.Equal(7, saved.MinimumTimePerRecord);
            Assert.Equal("alertas@example.com", saved.Email);
            Assert.Equal(2525, saved.SmtpPort);
            Assert.Equal(45, saved.OlderThanToCleanup);
            // Turning on automatic file deletion also stores a cleanup date, so the date no longer
            // holds MinValue.
            Assert.NotEqual(DateTime.MinValue, saved.DtCallFilesCleanup);
            Assert.Equal("Terça", saved.BkpSchedOption);
            Assert.Equal("db;", saved.BkpDataOptions);
            Assert.Equal(3, saved.BinaInitialPosition);
            Assert.True(saved.BinaShowOnlyBinaDigits);
            Assert.Equal("/tmp/novo", saved.AudioFilesDestinationPath);
            Assert.Equal("TodosOsDias", saved.DtTransfer);
            Assert.True(saved.UserViewEnabled);
            Assert.True(saved.NormalizeAudioOnFinalize);
            Assert.Equal("Empresa", saved.DefaultHeaderAudios);
            // The "Sim" radio button is saved as a user event option with ControlName
            // rbCantConnectEnabled, not in AppConfig; Single also requires that exactly one such
            // option exists.
            Assert.True(_db.Dal.GetUserEventsOptions(5).Single(o => o.ControlName == "rbCantConnectEnabled").Active);
            // Saving also writes the settings file next to the executable; CompactDatabase
            // restores that file when it is disposed.
            Assert.Contains(ServerApplicationSettings.DataBaseServer, File.ReadAllText(ServerApplicationSettings.SettingsFile));

            frm = Open();
            Assert.True(Get<CheckBox>(frm, "chkStartRecording").Checked);
            Assert.Equal("7", Get<TextBox>(frm, "txtRecordMinimumTime").Text);
            Assert.Equal(2000, Get<NumericUpDown>(frm, "nudRecNotifySpace").Value);
            Assert.Equal("alertas@example.com", Get<TextBox>(frm, "txtEmlEmail").Text);
            Assert.Equal(45, Get<NumericUpDown>(frm, "nudDelAutDays").Value);
            Assert.True(Get<CheckBox>(frm, "chkDelAutFiles").Checked);
            Assert.Equal("Terça", Get<ComboBox>(frm, "cmbBkpAutSchedOption").SelectedItem);
            Assert.Equal(3, Get<NumericUpDown>(frm, "nudBinaInitialPosition").Value);
            Assert.Equal("Todos os Dias", Get<ComboBox>(frm, "cbDateTransfer").SelectedItem);
            Assert.True(Get<RadioButton>(frm, "rdoUserViewHabilitado").Checked);
            Assert.True(Get<RadioButton>(frm, "rdoEmailFalhaSim").Checked);
            Assert.True(Get<CheckBox>(frm, "chEnableNormalization").Checked);
            // A freshly loaded window keeps Save disabled, so loading does not count as a change.
            Assert.False(Get<Button>(frm, "btnSave").Enabled);
            Close(frm);
        }

        [Fact]
        public void ADatabasePasswordChangedInItsWindowIsReadByTheDataLayer()
        {
            var frm = Open();
            // The handler is non-public, so it is called through reflection, and that call does
            // not return until the password window closes. While it waits, the timer's Tick runs
            // every 100 ms, finds FrmChangePassword among the open forms, stops itself before
            // acting so it fills the window only once, and clicks OK.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var change = Application.OpenForms.OfType<FrmChangePassword>().FirstOrDefault();
                    if (change == null) return;
                    timer.Stop();
                    Get<TextBox>(change, "txtPassword").Text = Get<TextBox>(change, "txtConfirm").Text = "nova-senha";
                    Get<Button>(change, "btnOk").PerformClick();
                };
                timer.Start();
                typeof(FrmServerConfig).GetMethod("btnChangePassword_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
            }
            // Changing the password marks the window as changed, yet the test closes without
            // saving; the next assertion shows the password is stored anyway.
            Assert.True(Get<Button>(frm, "btnSave").Enabled);
            Close(frm);

            Assert.EndsWith(";Password=nova-senha", new MireRo.DAL.DALSqlServer().GetConnectionString("127.0.0.1"));
        }

        [Fact]
        public void AWeeklyBackupIsScheduledOnItsOwnDay()
        {
            var frm = Open();
            FillAsked(frm);
            var tomorrow = DateTime.Today.AddDays(1);
            Get<TextBox>(frm, "txtBkpAutDestFiles").Text = Path.Combine(_db.Folder, "bkp");
            Get<CheckBox>(frm, "chkBkpAutDataBase").Checked = true;
            // The index assumes the weekday items start at index 3 with Sunday, matching
            // DayOfWeek: if tomorrow is Wednesday (3), this selects index 6.
            Get<ComboBox>(frm, "cmbBkpAutSchedOption").SelectedIndex = 3 + (int)tomorrow.DayOfWeek;
            // The time is set to 23:59 today, but the weekly day chosen is tomorrow, so the
            // expected run is tomorrow at 23:59.
            Get<DateTimePicker>(frm, "dtpBkpAutSchedule").Value = DateTime.Today.AddHours(23).AddMinutes(59);
            Save(frm);
            Close(frm);

            // as FrmServerMain arms its backup timer after a save
            using (var routines = new FrmServerConfig(_db.Dal))
                Assert.Equal(tomorrow.AddHours(23).AddMinutes(59), routines.GetScheduleBackup());
        }

        [Theory]
        [InlineData("email", "E-mail")]
        [InlineData("password", "A senha deve ter no mínimo 6 caracteres.")]
        public void AWrongValueShowsItsMessageAndSavesNothing(string field, string message)
        {
            var frm = Open();
            FillAsked(frm);
            if (field == "email")
                FillEmail(frm, "nao-e-um-email");
            else
            {
                Get<RadioButton>(frm, "rdoUserViewHabilitado").Checked = true;
                Get<TextBox>(frm, "txtUserViewPassword").Text = "abc";
            }
            Save(frm);
            Close(frm);

            // Each recorded message is joined as "caption: text", so the expected string matches
            // whether it appears in the caption ("E-mail") or in the text (the password rule).
            Assert.True(_messages.Any((caption, text) => (caption + ": " + text).Contains(message)));
            // The database starts with no AppConfig row, so a null result shows the rejected save
            // wrote nothing.
            Assert.Null(_db.Dal.GetAppConfig(true));
        }
    }
}
