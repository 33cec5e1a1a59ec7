/*
 * Small dialog that adds or edits one notification address; its text box and Save button are built
 * in code. Saving first checks the trimmed text with MailAddress, whose constructor throws on a
 * malformed address. It then writes the address either to the user record (Source "Users",
 * ignoring case) or as a manual entry, and closes. If the write fails, the dialog stays open and
 * shows a message.
 */
using System;
using System.Windows.Forms;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;

namespace MireRo.RecServer
{
    /// <summary>
    /// Adds (id 0) or edits an e-mail address that receives the system's notifications: a user's
    /// e-mail (source "Users") or one entered by hand (source "Config").
    /// </summary>
    public class FrmServerConfigMailRecebNotificacoes : Form
    {
        private readonly IDAL _dataAccess;
        private readonly int _id;
        private readonly string _source;
        private readonly TextBox txtEmail = new TextBox { Name = "txtEmail", Left = 60, Top = 12, Width = 250 };
        private readonly Button btnSalvar = new Button { Name = "btnSalvar", Text = "Salvar", Left = 235, Top = 42 };

        public FrmServerConfigMailRecebNotificacoes(IDAL dataAccess, int id, string source, string email)
        {
            _dataAccess = dataAccess;
            _id = id;
            _source = source;
            Name = "FrmServerConfigMailRecebNotificacoes";
            Text = Utils.GetDefaultTitle("E-mail para notificações");
            ClientSize = new System.Drawing.Size(320, 75);
            txtEmail.Text = email;
            Controls.AddRange(new Control[] { new Label { Text = "E-mail", Left = 10, Top = 15, Width = 50 }, txtEmail, btnSalvar });
            btnSalvar.Click += btnSalvar_Click;
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            try
            {
                new System.Net.Mail.MailAddress(txtEmail.Text.Trim());
            }
            catch (Exception)
            {
                Utils.GetMessageBox("E-mail inválido.", "E-mail");
                return;
            }
            try
            {
                // A new entry (id 0, empty source) always goes to
                // AddUpdateEmailManualRecebeNotificacoes.
                if (_source.Equals("Users", StringComparison.InvariantCultureIgnoreCase))
                    _dataAccess.UpdateUser(_id, true, email: txtEmail.Text.Trim());
                else
                    _dataAccess.AddUpdateEmailManualRecebeNotificacoes(txtEmail.Text.Trim(), _id, _source);
                // Reached only after a successful write; callers reload their grid after
                // ShowDialog returns in either case.
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "FrmServerConfigMailRecebNotificacoes");
                Utils.GetMessageBox("Não foi possível salvar o e-mail.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
