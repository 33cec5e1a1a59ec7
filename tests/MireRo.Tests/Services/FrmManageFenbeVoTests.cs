/*
 * Exercises FrmManageFenbeVo for the own parent server and for branches: the password rules and
 * their messages, the close prompt, the next sync time worked out from a weekday, the filtering of
 * password and address input, and the connection test against MgService hosted on a free loopback
 * port. Save clears txtMessages first, so each check sees only the messages of that save.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MireRo.Entities;
using MireRo.RecServer.Sync;
using MireRo.Service;
using Xunit;
using static MireRo.Tests.TestHelpers;

namespace MireRo.Tests.Services
{
    /// <summary>
    /// The servers window: its messages go to txtMessages (no message box while a name is given).
    /// </summary>
    public class FrmManageFenbeVoTests
    {
        private static void Save(FrmManageFenbeVo frm, string password, string confirmation)
        {
            frm.txtMessages.Text = "";
            frm.txtPassword.Text = password;
            frm.txtConfirmPassword.Text = confirmation;
            ((Button)frm.AcceptButton).PerformClick();
        }

        [Fact]
        public void NewParentIsSavedAndKeepsThePasswordRules()
        {
            using (var db = new CompactDatabase())
            {
                // A config row and one board exist before the window opens; the last asserts check
                // that both are still readable after the save.
                db.Dal.SaveAppConfig(new AppConfig { AudioFilesBasePath = db.Folder, FileType = "wav" });
                ((MireRo.DAL.DALSqlServer)db.Dal).InsertAudioProvider("Gravador 1", "MG4C", "127.0.0.1", 5000, "255.0.0.0", "127.0.0.1", "00:00:00:00:00:01");
                using (var frm = new FrmManageFenbeVo(db.Dal, true))
                {
                    frm.Show();
                    // Opening the window has already stored the parent: own, parent, a positive
                    // ID, the default password, and the Admin user linked to it.
                    var parent = db.Dal.GetFenbeVos().Single();
                    Assert.True(parent.IsParent && parent.IsOwn && parent.FenbeVoID > 0);
                    Assert.Equal("CHANGE_ME_0000", parent.Password);
                    Assert.Equal(parent.FenbeVoID, new MireRo.DAL.DALSqlServer().GetUser("Admin").FenbeVoID);

                    // Three refused saves, one too short, one with letters only and one with a
                    // mismatched confirmation; none of them changes the stored password.
                    Save(frm, "abc123", "abc123");
                    Assert.Contains("no mínimo 8 caracteres", frm.txtMessages.Text);
                    Assert.True(frm.AcceptButton is Button save && save.Enabled);   // a refused save leaves the changes to save
                    Save(frm, "abcdefgh", "abcdefgh");
                    Assert.Contains("A senha deve conter letras e números.", frm.txtMessages.Text);
                    Save(frm, "abcd1234", "abcd1235");
                    Assert.Contains("Senha e a confirmação devem ser iguais.", frm.txtMessages.Text);
                    Assert.Equal("CHANGE_ME_0000", db.Dal.GetFenbeVos().Single().Password);
                    // Answers Yes to the close prompt; the fields still fail the rules, so the
                    // save is refused and the window stays open.
                    using (var boxes = new MessageBoxCloser(DialogResult.Yes))
                    {
                        ((Button)frm.CancelButton).PerformClick();
                        Assert.True(boxes.Any((caption, text) => text == "Deseja salvar as alterações?"));
                    }
                    Assert.True(frm.Visible);   // saving on close was refused: the window keeps the entries

                    // the first good save edits the parent saved when the window opened
                    frm.txtName.Text = "Matriz";
                    // This save updates the single stored row rather than adding one; a new DAL
                    // then reads it as the current server, with config and board still in place.
                    Save(frm, "abcd1234", "abcd1234");
                    parent = db.Dal.GetFenbeVos().Single();
                    Assert.Equal("Matriz", parent.Name);
                    Assert.Equal("abcd1234", parent.Password);
                    var dal = new MireRo.DAL.DALSqlServer();
                    Assert.Equal(parent.FenbeVoID, dal.GetFenbeVo().FenbeVoID);
                    Assert.NotNull(dal.GetAppConfig(true));
                    Assert.Single(dal.GetProvidersAndItsChannels());
                }
            }
        }

        [Fact]
        public void BranchScheduleOnAnotherWeekdayGoesToThatDay()
        {
            using (var db = new CompactDatabase())
            using (var frm = new FrmManageFenbeVo(db.Dal, new FenbeVo { FenbeVoID = 2, Name = "Filial", DtRunSync = DateTime.MaxValue }))   // linked, not yet scheduled
            {
                frm.Show();
                // Two days ahead, at 23:59, keeps the next run strictly in the future; the list
                // starts at Sunday, so indexing by DayOfWeek picks the name, for example
                // Wednesday's index 3 gives "Quarta".
                var day = DateTime.Today.AddDays(2).DayOfWeek;
                ((ComboBox)frm.Controls.Find("cmbSyncSchedOption", true)[0]).SelectedItem = new[] { "Domingo", "Segunda", "Terça", "Quarta", "Quinta", "Sexta", "Sábado" }[(int)day];
                frm.dtpSyncSchedTime.Value = DateTime.Today.Add(new TimeSpan(23, 59, 0));
                var next = ((DateTimePicker)frm.Controls.Find("dtpSyncNextRun", true)[0]).Value;
                Assert.Equal(day, next.DayOfWeek);
                Assert.True(next > DateTime.Now);
            }
        }

        [Fact]
        public void PasswordAndAddressKeepOnlyTheirCharacters()
        {
            using (var db = new CompactDatabase())
            using (var frm = new FrmManageFenbeVo(db.Dal, false, (FenbeVo)null))
            {
                // The password drops "&" and "ç"; the address loses its leading space and trailing
                // colon.
                Assert.Equal("abc@123", frm.ValidateTxtPassword("abc@12&3ç"));
                Assert.Equal("127.0.0.1", frm.ValidateTxtAddress(" 127.0.0.1:"));
            }
        }

        [Fact]
        public void BranchGetsTheLoginFromTheServiceThenStopsAtTheLinkedServer()
        {
            var port = FreePort();
            using (var db = new CompactDatabase())
            using (var host = Program.Open("127.0.0.1", port))
            using (var frm = new FrmManageFenbeVo(db.Dal, false, (FenbeVo)null))
            {
                db.Dal.AddFenbeVo(new FenbeVo { FenbeVoID = 1, Name = "Matriz", Password = "abcd1234", Address = "127.0.0.1", IsParent = true, DtRunSync = DateTime.MaxValue });
                frm.Show();
                frm.txtAddress.Text = "127.0.0.1";
                frm.txtMgServicePort.Text = port.ToString();

                // The file service answers, but the test as a whole returns false with the second
                // message.
                Assert.False(frm.TestConnection());
                Assert.Contains("Serviço de arquivos: OK", frm.txtMessages.Text);
                Assert.Contains("Não foi possível testar a conexão.", frm.txtMessages.Text);

                // saved without a parent from the test: the parent stored before stays
                frm.txtName.Text = "Filial";
                ((Button)frm.AcceptButton).PerformClick();
                Assert.Contains(db.Dal.GetFenbeVos(), f => f.IsParent && f.Name == "Matriz");
            }
        }
    }
}
