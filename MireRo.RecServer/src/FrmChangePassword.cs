using System;
using System.Windows.Forms;
using CryptProviderClass;
using MireRo.Driver;
using MireRo.Resources;
using MireRo.ServerUtil;

namespace MireRo.RecServer
{
    /// <summary>
    /// Changes the database password kept (encrypted) in the server's settings; FrmServerConfig writes the file.
    /// </summary>
    public class FrmChangePassword : Form
    {
        public event EventHandler<ValueUpdatedEventArgs> ValueUpdated;

        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", UseSystemPasswordChar = true, Left = 130, Top = 12, Width = 150 };
        private readonly TextBox txtConfirm = new TextBox { Name = "txtConfirm", UseSystemPasswordChar = true, Left = 130, Top = 40, Width = 150 };
        private readonly Button btnOk = new Button { Name = "btnOk", Text = "OK", Left = 205, Top = 70 };

        public FrmChangePassword()
        {
            Name = "FrmChangePassword";
            Text = Utils.GetDefaultTitle("Alterar senha");
            ClientSize = new System.Drawing.Size(295, 105);
            Controls.AddRange(new Control[] { new Label { Text = "Nova senha", Left = 10, Top = 15 }, txtPassword, new Label { Text = "Confirmar senha", Left = 10, Top = 43 }, txtConfirm, btnOk });
            btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtPassword.Text != txtConfirm.Text)
            {
                Utils.GetMessageBox("As senhas não conferem.", "Alterar senha");
                return;
            }
            // Crypt lengthens its key on each call, and the data layer decrypts the user before the password with one
            // instance: the password is encrypted with the key as it stands after one call.
            var crypt = new Crypt(CryptProvider.Rijndael) { Key = "CRYPT_KEY_PLACEHOLDER" };
            crypt.GetKey();
            ServerApplicationSettings.DataBasePassword = crypt.Encrypt(txtPassword.Text);
            ValueUpdated?.Invoke(this, new ValueUpdatedEventArgs(true));
            Close();
        }
    }
}
