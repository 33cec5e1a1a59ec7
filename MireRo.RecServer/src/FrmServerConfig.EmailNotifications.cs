/*
 * Manages the system-notification address list, the event-report e-mail options and the event date
 * filter of the server configuration form. The list is loaded from the data layer into
 * dgvEmailRecebimento. Adding and editing go through FrmServerConfigMailRecebNotificacoes, removal
 * calls the data layer directly, and each of these actions reloads the grid afterwards so it
 * matches the database. Each row carries a Source column: a "Users" row is a user's own address
 * and is changed through the user record, while any other source is a manually entered address.
 * Options that send e-mail are refused while ValidateEmailFields(false) fails, and most control
 * handlers simply forward to PropertyChanged.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.ServerUtil;
using MireRo.Security;
using File = System.IO.File;
using Path = System.IO.Path;
using Utils = MireRo.Resources.Utils;

namespace MireRo.RecServer
{
    public partial class FrmServerConfig : Form
    {

        /// <summary>
        /// Only shows a message asking the user to update the IIS virtual directory by hand;
        /// nothing is changed.
        /// </summary>
        private static void NoUpdateVirtualDirIIS()
        {
            Utils.GetMessageBox("Não foi possível atualizar o diretório virtual \"MP3\" do IIS automaticamente. Por favor, atualize o mesmo manualmente.", "Atenção",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Applies the shared title, icon, button images and event-grid colours taken from the
        /// resource classes.
        /// </summary>
        private void DefineChangesByCompany()
        {
            Text = Utils.GetDefaultTitle(Text);

            #region Company changes

            Icon = Icons.Default;

            btnEditMail.BackgroundImage = Images.EditMail42x42;
            btnAdicionarEmailRecebimentoManual.BackgroundImage = Images.AddMail42x42;
            btnEditarEmailRecebimentoManual.BackgroundImage = Images.EditMail42x42;
            btnExcluirEmailRecebimentoManual.BackgroundImage = Images.RemoveMail42x42;

            dgvEvents.AlternatingRowsDefaultCellStyle.BackColor = Colors.AlternatingRowsDefaultCellStyleBackColor;
            dgvEvents.DefaultCellStyle.BackColor = Colors.DefaultCellStyleBackColor;
            dgvEvents.DefaultCellStyle.ForeColor = Colors.DefaultCellStyleForeColor;
            dgvEvents.DefaultCellStyle.SelectionBackColor = Colors.DefaultCellStyleSelectionBackColor;
            dgvEvents.DefaultCellStyle.SelectionForeColor = Colors.DefaultCellStyleSelectionForeColor;

            #endregion

        }

        /// <summary>
        /// Binds the grid to GetEmailRecebimentoNotificacoes, called with an empty string, using
        /// the EmailRecebimentoNotificacoes table as data member. If this fails, the grid keeps its
        /// previous binding, the error goes to both logs, and the user is asked to check the
        /// database.
        /// </summary>
        private void LoadEmailRecebimentoNotificacoes()
        {
            try
            {
                dgvEmailRecebimento.DataSource = DataAccess.GetEmailRecebimentoNotificacoes("");
                dgvEmailRecebimento.DataMember = "EmailRecebimentoNotificacoes";
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message, "LoadEmailRecebimento");
                Logger.Error(ex, "LoadEmailRecebimento");
                Utils.GetMessageBox($"Erro ao reconhecer as configurações no banco de dados.{Environment.NewLine}" +
                    "Verifique a ser o banco de dados está acessivel.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void txtUserViewPassword_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void rdoUserViewDesabilitado_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void rdoUserViewHabilitado_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Id 0 with an empty source and address opens the dialog for a new entry. The grid is
        /// reloaded once the dialog closes, whether or not anything was saved.
        /// </summary>
        private void btnAdicionarEmailRecebimentoManual_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmServerConfigMailRecebNotificacoes(DataAccess, 0, "", ""))
            {
                frm.ShowDialog();
            }

            LoadEmailRecebimentoNotificacoes();
        }

        /// <summary>
        /// Reads Source, ID and EmailNotificacao from the grid by column name and hands them to the
        /// dialog, which uses Source to choose between updating the user record and the manual
        /// entry. The Edit button and the grid double-click both come here. Convert.ToInt32 throws
        /// if the ID cell is not numeric.
        /// </summary>
        private void EditarEmailRecebimentoManual()
        {
            var source = DataGridViewUtils.GetValueByColumnName(dgvEmailRecebimento, "Source");
            var id = Convert.ToInt32(DataGridViewUtils.GetValueByColumnName(dgvEmailRecebimento, "ID"));
            var emailNotificacao = DataGridViewUtils.GetValueByColumnName(dgvEmailRecebimento, "EmailNotificacao");

            using (var frm = new FrmServerConfigMailRecebNotificacoes(DataAccess, id, source, emailNotificacao))
            {
                frm.ShowDialog();
            }

            LoadEmailRecebimentoNotificacoes();
        }

        private void btnEditarEmailRecebimentoManual_Click(object sender, EventArgs e)
        {
            EditarEmailRecebimentoManual();
        }

        /// <summary>
        /// A "Users" row is not deleted: the user's notification flag is switched off through
        /// UpdateUser(id, false, ...). Any other source deletes the manual address. Both paths log
        /// who acted and when, then reload the grid; answering No changes nothing.
        /// </summary>
        private void btnExcluirEmailRecebimentoManual_Click(object sender, EventArgs e)
        {
            var source = DataGridViewUtils.GetValueByColumnName(dgvEmailRecebimento, "Source");
            var id = Convert.ToInt32(DataGridViewUtils.GetValueByColumnName(dgvEmailRecebimento, "ID"));
            var emailNotificacao = DataGridViewUtils.GetValueByColumnName(dgvEmailRecebimento, "EmailNotificacao");

            if (Utils.GetMessageBox("Deseja realmente remover esse endereço de e-mail do recebimento de notificações do sistema?", "Alerta",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The comparison ignores case, so "users" or "USERS" take this path too.
                if (source.Equals("Users", StringComparison.InvariantCultureIgnoreCase))
                {
                    DataAccess.UpdateUser(id, false, null, null, null, null);
                    // Read back after the update only to put the login name into the log entry.
                    var user = DataAccess.GetUser(id);
                    Logger.SaveLog(
                        $"O login '{user.Username}' alterado o(s) campo(s) 'Receber notificação do sistema' sendo inativado através da guia 'E-mail' e depois 'Recebimento' pelo usuário '{_userLogin.Username}' em '{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")}' ",
                        "Server");
                }
                else
                {
                    DataAccess.RemoveEmailManualRecebeNotificacoes(emailNotificacao, id, source);
                    Logger.SaveLog(
                        $"O e-mail '{emailNotificacao}' cadastrado manualmente pela guia 'E-mail' e depois 'Recebimento' foi excluído pelo usuário '{_userLogin.Username}' em '{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")}' ",
                        "Server");
                }

                LoadEmailRecebimentoNotificacoes();
            }
        }

        private void dgvEmailRecebimento_DoubleClick(object sender, EventArgs e)
        {
            EditarEmailRecebimentoManual();
        }

        /// <summary>
        /// Takes the logged-in user from the main window, found by its form name. If that window is
        /// not open, or the lookup throws, an empty User is returned instead of null, so callers
        /// can read its fields without checking.
        /// </summary>
        private User GetUserLogado()
        {
            try
            {
                var frm = (FrmServerMain)Application.OpenForms["FrmServerMain"];
                return frm != null ? frm.userLogin : new User();
            }
            catch (Exception)
            {
                return new User();
            }
        }

        private void chkBinaMostrarApenasBina_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Choosing Yes requires valid e-mail sending settings. Otherwise the user is warned and No
        /// is selected again, which raises rdoEmailFalhaNao_CheckedChanged, so PropertyChanged
        /// still runs through that handler.
        /// </summary>
        private void rdoEmailFalhaSim_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoEmailFalhaSim.Checked)
            {
                if (!ValidateEmailFields(false))
                {
                    Utils.GetMessageBox("Para utilizar esse recuros é necessário preencher as informações dos campos de envio de e-mail da aba 'E-mail'!", "Eventos", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    rdoEmailFalhaNao.Checked = true;
                    return;
                }
                PropertyChanged();
            }
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
        }

        private void label29_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checking this box without valid e-mail settings is undone. Setting Checked to false
        /// re-enters this handler, which then disables the time picker and calls PropertyChanged,
        /// so the early return skips nothing.
        /// </summary>
        private void chkEnvioEventosDetalhado_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEnvioEventosDetalhado.Checked)
            {
                if (!ValidateEmailFields(false))
                {
                    Utils.GetMessageBox("Para utilizar esse recuros é necessário preencher as informações dos campos de envio de e-mail da aba 'E-mail'!", "Eventos", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    chkEnvioEventosDetalhado.Checked = false;
                    return;
                }
            }
            // The send-time picker is editable only while detailed sending is on.
            dtEventoEmailSempreHora.Enabled = chkEnvioEventosDetalhado.Checked;
            PropertyChanged();
        }

        /// <summary>
        /// An initial date later than the final one is reset to GetDateByDayOfWeek(now, Sunday).
        /// The reset raises ValueChanged again, which passes if the new value is not after dtFinal.
        /// dtFinal_ValueChanged does the mirror check, resetting to Saturday.
        /// </summary>
        private void dtInicial_ValueChanged(object sender, EventArgs e)
        {
            if (dtInicial.Value > dtFinal.Value)
            {
                Utils.GetMessageBox("Data Inicial deve ser menor ou igual a Data Final. ", "Eventos", MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
                dtInicial.Value = MireRo.RecUtils.Utils.GetDateByDayOfWeek(
                 DateTime.Now, DayOfWeek.Sunday);
            }
        }

        private void dtFinal_ValueChanged(object sender, EventArgs e)
        {
            if (dtFinal.Value < dtInicial.Value)
            {
                Utils.GetMessageBox("Data Final deve ser maior ou igual a Data Inicial. ", "Eventos", MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
                dtFinal.Value = MireRo.RecUtils.Utils.GetDateByDayOfWeek(
                    DateTime.Now, DayOfWeek.Saturday);
            }
        }

        private void btnFiltrarEvento_Click(object sender, EventArgs e)
        {
            LoadActiveUserEvents(false);
        }

        /// <summary>
        /// Shown non-modally for the current date range, so the configuration form stays usable
        /// meanwhile.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FrmEventsDetails frmEventsDetails = new FrmEventsDetails(DataAccess, dtInicial.Value, dtFinal.Value);
            frmEventsDetails.Show();
        }

        /// <summary>
        /// Fills the Events tab. The failure-report option is read from user-event options with id
        /// 5 only when the e-mail settings are valid; otherwise it is left unchanged. The key
        /// ENVIAR_EMAIL_RELATORIO_FALHA holds the send time: an empty value leaves the box
        /// unchecked with the picker at 23:59, while "08:30" checks the box and shows 08:30.
        /// </summary>
        private void ConfigEventsTab()
        {
            var emailSempreHora = MireRo.RecUtils.Utils.GetConfig("ENVIAR_EMAIL_RELATORIO_FALHA", "");

            if (ValidateEmailFields(false))
                rdoEmailFalhaSim.Checked = DataAccess.GetUserEventsOptions(5).FirstOrDefault().Active;

            dtEventoEmailSempreHora.Value = Convert.ToDateTime(string.IsNullOrWhiteSpace(emailSempreHora) ? "23:59:00" : emailSempreHora);
            // Checking the box raises its handler, so with invalid e-mail settings it is unchecked
            // again and a warning is shown.
            chkEnvioEventosDetalhado.Checked = string.IsNullOrWhiteSpace(emailSempreHora) == false;
        }

        private void rdoEmailFalhaNao_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void dtEventoEmailSempreHora_ValueChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void txtLineDebounce_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
            FilterNumbers(txtLineDebounce, txtLineDebounce.Text);
        }

        /// <summary>
        /// An emptied debounce box is refilled with 100 when focus leaves, so it is not left blank.
        /// </summary>
        private void txtLineDebounce_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtLineDebounce.Text))
            {
                txtLineDebounce.Text = "100";
            }
        }

        private void chEnableNormalization_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void chSchedualedNormalization_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void datePickerNormalizationSchedualed_ValueChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void txtDefaultHeaderAudio_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }
    }
}
