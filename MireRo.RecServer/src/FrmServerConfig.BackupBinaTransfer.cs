/*
 * Handles the backup, caller-ID (BINA), data-transfer and event tabs of the server configuration
 * form. It turns the weekday options in two combo boxes into the next run date, which is saved
 * through DataAccess or returned. The manual backup and "transfer now" actions run on a background
 * task while a progress form is shown, and a continuation on the UI context closes it. A transfer
 * rewrites the stored file paths first and copies files only if that succeeded. The copy counters
 * on CopyFiles and CountFiles decide which result message appears. Messages raised from the
 * transfer paths are shown on separate threads, and each of those paths clears _transferClick.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MireRo.Driver;
using MireRo.Entities;
using MireRo.RecServer.Transfer;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.ServerUtil;
using System.Collections.Generic;
using System.Threading;
using MireRo.Security;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Diagnostics;
using Utils = MireRo.Resources.Utils;
using Enumeradores = MireRo.ServerUtil.Enumeradores;

namespace MireRo.RecServer
{
    public partial class FrmServerConfig : Form
    {
        #region backup

        /// <summary>
        /// Builds the next backup run as "yyyy-MM-dd HH:mm" from the schedule combo and time picker
        /// and, when saveOnDb is true, saves it with the backup targets. When saveOnDb is false it
        /// returns null and computes nothing.
        /// </summary>
        private string ScheduleBackup(bool saveOnDb = true)
        {
            if (saveOnDb)
            {
                Enumeradores.DaysToRun daysToRun;
                bool isValid = Enum.TryParse(cmbBkpAutSchedOption.SelectedItem.ToString().Replace(" ", ""), true, out daysToRun);
                if (!isValid) daysToRun = Enumeradores.DaysToRun.NaoExecutar;

                DateTime dtNow = DateTime.Now;
                int dtNowWeekDay = (int)dtNow.DayOfWeek;
                int intDaysToRun = (int)daysToRun;
                int timeForFuture = 0;
                // timeForFuture is the number of days to add to today when the run cannot happen
                // today. For "every day" the target weekday becomes today, so a time still ahead
                // today runs today and anything else runs tomorrow.
                if (daysToRun == Enumeradores.DaysToRun.TodosOsDias)
                {
                    timeForFuture = 1;
                    intDaysToRun = dtNowWeekDay;
                }
                else if (daysToRun == Enumeradores.DaysToRun.DiasDaSemana)
                {
                    // Weekdays only: a Friday jumps 3 days and a Saturday 2 days, both landing on
                    // Monday. Every other day moves to the next day.
                    switch ((DayOfWeek)dtNowWeekDay)
                    {
                        case DayOfWeek.Friday: { timeForFuture = 3; break; }
                        case DayOfWeek.Saturday: { timeForFuture = 2; break; }
                        default: { timeForFuture = 1; break; }
                    }
                }

                else if (intDaysToRun <= (int)DayOfWeek.Saturday)
                {
                    // Steps forward one day at a time until the weekday matches. Example: today
                    // Wednesday (3), target Monday (1) gives 5. When the target is today but the
                    // picker value is already past, the loop runs a full week and gives 7.
                    if (dtpBkpAutSchedule.Value < dtNow || intDaysToRun != dtNowWeekDay)
                    {
                        do
                        {
                            timeForFuture++;
                        } while (((int)dtNow.AddDays(timeForFuture).DayOfWeek) != intDaysToRun);
                    }
                }

                var dtSelected = dtpBkpAutSchedule.Value;

                // The picker value is kept as-is only when its time is later than now, the target
                // is today and its date is today. Otherwise it becomes today's date plus the
                // picker time plus timeForFuture. Example: Tuesday 14:00 with "every day" and
                // 09:00 gives Wednesday 09:00.
                string dtNextSched = dtSelected.TimeOfDay > dtNow.TimeOfDay && intDaysToRun == dtNowWeekDay
                    && dtSelected.DayOfYear == dtNow.DayOfYear ? dtSelected.ToString("yyyy-MM-dd HH:mm") :
                (dtSelected = dtNow.Date.Add(dtSelected.TimeOfDay).AddDays(timeForFuture)).ToString("yyyy-MM-dd HH:mm");

                // No date is saved or returned when neither backup target is checked or the option
                // is "do not run".
                dtNextSched = (chkBkpAutDataBase.Checked || chkBkpAutFiles.Checked) && daysToRun != Enumeradores.DaysToRun.NaoExecutar ? dtNextSched : null;
                Logger.Info(string.Format("dtNextSched: {0}; schedOpt: {1}", dtNextSched, daysToRun), "ScheduleBackup");

                if (saveOnDb)
                {
                    // The target string is "db;files", "db;", "files" or empty, depending on the
                    // two checkboxes.
                    string backupObj = chkBkpAutDataBase.Checked ? "db;" : "";
                    backupObj += chkBkpAutFiles.Checked ? "files" : "";
                    DataAccess.SaveScheduleBackup(dtNextSched, daysToRun.ToString(), backupObj);
                }

                return dtNextSched;
            }
            return null;
        }

        /// <summary>
        /// Passes when automatic backup is off. Otherwise it needs a non-blank destination and
        /// shows a warning when it is blank.
        /// </summary>
        private bool ValidateBackupFields()
        {
            if (!chkBkpAutDataBase.Checked && !chkBkpAutFiles.Checked) return true;

            if (string.IsNullOrWhiteSpace(txtBkpAutDestFiles.Text))
            {
                Utils.GetMessageBox("Caminho destino dos arquivos para backup inválido!", "Destino de Backup inválido", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends rootFolder only when a folder was chosen. A cancelled dialog yields "" and
        /// clears the field. Any change also enables Save.
        /// </summary>
        private void btnBkpAutOpenDialog_Click(object sender, EventArgs e)
        {
            var strfilename = OpenFolderDialogNoRules();
            txtBkpAutDestFiles.Text = Path.Combine(strfilename, string.IsNullOrWhiteSpace(strfilename) ? "" : rootFolder);
            btnSave.Enabled = true;
        }
        /// <summary>
        /// Same as the automatic picker, but it leaves the Save button untouched.
        /// </summary>
        private void btnBkpManOpenDialog_Click(object sender, EventArgs e)
        {
            var strfilename = OpenFolderDialogNoRules();
            txtBkpManDestFiles.Text = Path.Combine(strfilename, string.IsNullOrWhiteSpace(strfilename) ? "" : rootFolder);
        }

        /// <summary>
        /// Re-shows the dialog until a folder on a fixed local drive is picked. Cancelling a retry
        /// ends the loop by setting driveType to Fixed and clears SelectedPath, so the method
        /// returns an empty string.
        /// </summary>
        private static string OpenFolderDialog()
        {

            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.ShowNewFolderButton = true;
                folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;

                DialogResult result = folderBrowserDialog.ShowDialog();

                if (result == DialogResult.OK)
                {

                    DriveInfo drive = new DriveInfo(folderBrowserDialog.SelectedPath);
                    DriveType driveType = drive.DriveType;
                    do
                    {
                        if (driveType != DriveType.Fixed)
                        {
                            Utils.GetMessageBox(string.Format("Caminho destino dos arquivos para gravação está inválido!{0}Selecione um Disco Local (Exemplo: C:\\).", Environment.NewLine)
                            , "Destino de gravação inválido", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;

                            DialogResult result1 = folderBrowserDialog.ShowDialog();
                            if (result1 == DialogResult.OK)
                            {
                                DriveInfo drive1 = new DriveInfo(folderBrowserDialog.SelectedPath);
                                driveType = drive1.DriveType;
                            }
                            else
                            {
                                driveType = DriveType.Fixed;
                                folderBrowserDialog.SelectedPath = string.Empty;
                            }
                        }
                    } while (driveType != DriveType.Fixed);
                }

                return folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Returns the chosen folder with no drive checks, or "" if the dialog is not confirmed
        /// with OK.
        /// </summary>
        private static string OpenFolderDialogNoRules()
        {

            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.ShowNewFolderButton = true;
                folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;

                DialogResult result = folderBrowserDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    return folderBrowserDialog.SelectedPath;
                }

            }
            return "";
        }

        /// <summary>
        /// Fills both the backup and the transfer schedule combos with the same ten labels and
        /// selects "Nao Executar". With spaces removed, the labels must match DaysToRun names for
        /// the schedule parsing to work.
        /// </summary>
        private void LoadWeekOptions()
        {
            cmbBkpAutSchedOption.Items.AddRange(new object[]
            {
                "Nao Executar",
                "Todos os Dias",
                "Dias da Semana",
                "Domingo",
                "Segunda",
                "Terça",
                "Quarta",
                "Quinta",
                "Sexta",
                "Sabado"
            });
            cmbBkpAutSchedOption.SelectedIndex = 0;

            cbDateTransfer.Items.AddRange(new object[]
            {"Nao Executar",
                "Todos os Dias",
                "Dias da Semana",
                "Domingo",
                "Segunda",
                "Terça",
                "Quarta",
                "Quinta",
                "Sexta",
                "Sabado"
            });
            cbDateTransfer.SelectedIndex = 0;
        }

        /// <summary>
        /// Raises PropertyChanged first. If the selected label does not parse as DaysToRun it shows
        /// an error and calls LoadWeekOptions, which refills both schedule combos.
        /// </summary>
        private void cmbBkpPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            PropertyChanged();

            Enumeradores.DaysToRun daysToRun;
            bool isValid = Enum.TryParse(cmbBkpAutSchedOption.SelectedItem.ToString().Replace(" ", ""), true, out daysToRun);

            if (!isValid)
            {
                Utils.GetMessageBox("Erro ao selecionar opção para agendamento de back up! Tente selecionar novamente.", "Erro Agendamento de Back up", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LoadWeekOptions();
            }
        }

        /// <summary>
        /// Each group's destination, schedule and action controls are enabled only while at least
        /// one of that group's checkboxes (database or files) is ticked.
        /// </summary>
        private void CheckBackupFields()
        {
            var enableBkpAut = chkBkpAutDataBase.Checked || chkBkpAutFiles.Checked;
            lblBkpAutDestination.Enabled = enableBkpAut;
            lblBkpAutSchedOption.Enabled = enableBkpAut;
            lblBkpAutSchedTime.Enabled = enableBkpAut;
            txtBkpAutDestFiles.Enabled = enableBkpAut;
            cmbBkpAutSchedOption.Enabled = enableBkpAut;
            dtpBkpAutSchedule.Enabled = enableBkpAut;
            btnBkpAutOpenDialog.Enabled = enableBkpAut;

            var enableBkpMan = chkBkpManDataBase.Checked || chkBkpManFiles.Checked;
            lblBkpManDestination.Enabled = enableBkpMan;
            txtBkpManDestFiles.Enabled = enableBkpMan;
            btnBkpManOpenDialog.Enabled = enableBkpMan;
            btnBkpManExecute.Enabled = enableBkpMan;
        }

        /// <summary>
        /// Disables the button and runs ExecuteBackup off the UI thread with the manual
        /// destination, the two checkbox states and true. The continuation runs on the UI
        /// synchronization context so the progress form is closed from the UI thread.
        /// </summary>
        private void btnBkpManExecute_Click(object sender, EventArgs e)
        {
            btnBkpManExecute.Enabled = false;
            ShowProgressBar();
            Task.Factory.StartNew(() =>
            {
                ExecuteBackup(txtBkpManDestFiles.Text, chkBkpManDataBase.Checked, chkBkpManFiles.Checked, true);
            }).ContinueWith(t => ShowProgressBar(false), TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// The automatic-backup checkboxes also raise PropertyChanged, unlike the manual ones
        /// below.
        /// </summary>
        private void chkBkpAutDataBase_CheckedChanged(object sender, EventArgs e)
        {
            CheckBackupFields();
            PropertyChanged();
        }

        private void chkBkpAutFiles_CheckedChanged(object sender, EventArgs e)
        {
            CheckBackupFields();
            PropertyChanged();
        }

        private void chkBkpManDataBase_CheckedChanged(object sender, EventArgs e)
        {
            CheckBackupFields();
        }

        private void chkBkpManFiles_CheckedChanged(object sender, EventArgs e)
        {
            CheckBackupFields();
        }

        private void dtpBkpAutSchedule_ValueChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        #endregion

        #region BINA

        /// <summary>
        /// Restores the caller-ID defaults: both positions validated, no special digits, not
        /// caller-ID-only, and both positions at 0. Each assignment may fire the matching change
        /// handler.
        /// </summary>
        private void btnBinaUseDefault_Click(object sender, EventArgs e)
        {
            chkBinaValidateStartPosition.Checked = true;
            chkBinaValidateEndPosition.Checked = true;
            chkBinaShowSpecialDigits.Checked = false;
            chkBinaMostrarApenasBina.Checked = false;
            nudBinaInitialPosition.Value = 0;
            nudBinaFinalPosition.Value = 0;
        }

        private void chkBinaIgnoreStartPosition_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void chkBinaIgnoreEndPosition_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void chkBinaShowSpecialDigits_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void nudBinaInitialPosition_ValueChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void nudBinaMin_ValueChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void nudBinaFinalPosition_ValueChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        #endregion

        /// <summary>
        /// Binds the "Sintético" table of the connection-failure summary to the events grid for the
        /// dtInicial–dtFinal range. With isToSetDefaultDates true it first resets the range using
        /// RecUtils.Utils.GetDateByDayOfWeek with Sunday and Saturday. Any failure is logged and
        /// reported as a database-access problem.
        /// </summary>
        private void LoadActiveUserEvents(bool isToSetDefaultDates = false)
        {
            try
            {
                if (isToSetDefaultDates)
                {
                    dtFinal.Value = RecUtils.Utils.GetDateByDayOfWeek(DateTime.Now, DayOfWeek.Saturday);
                    dtInicial.Value = RecUtils.Utils.GetDateByDayOfWeek(DateTime.Now, DayOfWeek.Sunday);
                }

                ConfigEventsTab();
                dgvEvents.DataSource = DataAccess.GetFalhasConexaoGravadorSintetico(dtInicial.Value, dtFinal.Value);
                dgvEvents.DataMember = "Sintético";
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DataSetGetFalhasConexaoGravadorSintetico");
                Utils.GetMessageBox(string.Format("Erro ao reconhecer as configurações no banco de dados.{0}Verifique a ser o banco de dados está acessivel.", Environment.NewLine), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the mail configuration modally, then reloads the events grid while keeping the
        /// current date range.
        /// </summary>
        private void btAddMail_Click(object sender, EventArgs e)
        {
            using (FrmConfigMail frm = new FrmConfigMail(DataAccess))
            {
                frm.ShowDialog();
            }
            LoadActiveUserEvents(false);
        }

        #region Transferencia de dados

        /// <summary>
        /// Any path selection enables both Transfer Now and Save.
        /// </summary>
        public void btnSelectNewPath_Click(object sender, EventArgs e)
        {
            SelectPath file = new SelectPath();
            txtNewFile.Text = file.FileSelect();
            btnTransferNow.Enabled = true;
            btnSave.Enabled = true;
        }

        public void btnSelectOldPath_Click(object sender, EventArgs e)
        {
            SelectPath file = new SelectPath();
            txtOldFile.Text = file.FileSelect();
            btnTransferNow.Enabled = true;
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Marks the run as started by the button. Each completion path in the transfer methods
        /// clears _transferClick again.
        /// </summary>
        public void btTransferNow_Click(object sender, EventArgs e)
        {
            _transferClick = true;

            executyCopy();

        }

        private void cbDateTransfer_Click(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }

        /// <summary>
        /// The text boxes are copied into OldFile and NewFile before the task starts, because
        /// TransferDB and TransferFiles read those fields. The progress form is closed by a
        /// continuation on the UI context.
        /// </summary>
        private void executyCopy()
        {
            OldFile = txtOldFile.Text;
            NewFile = txtNewFile.Text;
            btnTransferNow.Enabled = false;
            ShowProgressBar(); //mostra progress bar
            Task.Factory.StartNew(() =>
            {
                ValidateTransfer();
            }).ContinueWith(t => ShowProgressBar(false), TaskScheduler.FromCurrentSynchronizationContext());// fecha progressbar
        }

        /// <summary>
        /// Decides what to transfer from the two checkboxes. With both checked, both paths must be
        /// filled, and files are copied only if the database update returned true. Records alone
        /// run without checking the paths. Files alone need both paths.
        /// </summary>
        private void ValidateTransfer()
        {
            if (!chkTransferFiles.Checked && !chkTransferRecords.Checked)
            {
                Utils.GetMessageBox("Selecione uma opção para a transferência.", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (chkTransferFiles.Checked && chkTransferRecords.Checked)
            {
                if (txtNewFile.Text == "" || txtOldFile.Text == "")
                {
                    Utils.GetMessageBox("Adicione os caminhos para a transferência", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    bool result = TransferDB();

                    if (!result)
                    {
                        return;
                    }

                    TransferFiles();
                }
            }
            else
            {
                if (chkTransferRecords.Checked)
                {
                    TransferDB();
                }
                else if (chkTransferFiles.Checked)
                {
                    if (txtNewFile.Text == "" || txtOldFile.Text == "")
                    {
                        Utils.GetMessageBox("Adicione os caminhos para a transferência", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    TransferFiles();
                }

            }
        }

        /// <summary>
        /// Rewrites stored file paths from OldFile to NewFile through DataAccess and returns true
        /// on success. The success message appears only for a records-only transfer, so a combined
        /// run reports only the file result. On failure it logs, warns, re-enables Transfer Now and
        /// returns false.
        /// </summary>
        private bool TransferDB()
        {
            bool result = false;

            try
            {
                DataAccess.UpdateFilePath(NewFile, OldFile);
                result = true;
                if(chkTransferRecords.Checked && !chkTransferFiles.Checked)
                {                    
                    Thread responseValueTransferDbOk = new Thread(TransferDbOk);
                    responseValueTransferDbOk.Start();
                    if (_transferClick) _transferClick = false;
                }
                
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Falha ao realizar a transferência.");
                Utils.GetMessageBox("Falha ao realizar a transferência, verifique a conexão com o banco de dados", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                result = false;
                btnTransferNow.Enabled = true;
            }

            return result;
        }

        /// <summary>
        /// Resets the static CopyFiles counters, then copies into NewFile, creating it first if the
        /// user agrees. Declining the creation leaves the counters at 0, so no result message
        /// follows. A missing source shows the failure message instead.
        /// </summary>
        private void TransferFiles()
        {
            if (Directory.Exists(OldFile))
            {
                CopyFiles.countListCopy = 0;
                CopyFiles._countCompareCopy = 0;
                if (!Directory.Exists(NewFile))
                {
                    DialogResult result1 = Utils.GetMessageBox("O caminho " + txtNewFile.Text + " não existe, deseja criar?",
                                "Alerta", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (result1 == DialogResult.Yes)
                    {
                        Directory.CreateDirectory(txtNewFile.Text);
                        ExecuteCopy();
                    }
                }
                else
                {
                    ExecuteCopy();
                }

                // Equal, non-zero counters mean complete success. Example: 10 and 10. Zero copied
                // matches neither branch here, because ExecuteCopy already reported that nothing
                // was there.
                if (CopyFiles.countListCopy == CopyFiles._countCompareCopy && CopyFiles._countCompareCopy != 0)
                {
                    Thread responseValue = new Thread(TransferFilesOk);
                    responseValue.Start();
                    if (_transferClick) _transferClick = false;
                }
                else
                {
                    // A list count larger than the compare count reports a partial transfer.
                    // Example: 10 listed and 7 compared.
                    if (CopyFiles.countListCopy > CopyFiles._countCompareCopy)
                    {
                        Thread responseValue = new Thread(TransferPossibleFiles);
                        responseValue.Start();
                        if (_transferClick) _transferClick = false;
                    }
                }

            }
            else
            {
                Thread responseValue = new Thread(TransferFilesFail);
                responseValue.Start();
                if (_transferClick) _transferClick = false;
            }
        }
        /// <summary>
        /// Copies the folder tree from the old path to the new path and returns the static compare
        /// counter of CopyFiles. ExecuteCopy ignores the return value.
        /// </summary>
        private int Copyfiles()
        {

            cop = new CopyFiles();
            cop.CopyFileAndFolder(txtOldFile.Text, txtNewFile.Text);


            return CopyFiles._countCompareCopy;
        }
        /// <summary>
        /// Runs CountFiles over the same source and destination and returns its static
        /// countListFilesTime.
        /// </summary>
        private int countFiles()
        {
            count = new CountFiles();
            count.CopyFileAndFolder(txtOldFile.Text, txtNewFile.Text);


            return CountFiles.countListFilesTime;
        }

        /// <summary>
        /// Copies only when the count pass found something. Otherwise it shows "no files to
        /// transfer" on a separate thread and clears _transferClick.
        /// </summary>
        private void ExecuteCopy()
        {
            if (countFiles() != 0)
            {
                Copyfiles();
            }
            else
            {
                Thread responseValueNoFilesToTransfer = new Thread(NoFilesToTransfer);
                responseValueNoFilesToTransfer.Start();
                if (_transferClick) _transferClick = false;
            }
        }
        private void chkTransferRecords_Click(object sender, EventArgs e)
        {
            btnTransferNow.Enabled = true;
            btnSave.Enabled = true;

        }

        private void chkTransferFiles_Click(object sender, EventArgs e)
        {
            btnTransferNow.Enabled = true;
            btnSave.Enabled = true;

        }

        /// <summary>
        /// Validates the paths and options before the scheduled transfer is kept enabled, then
        /// enables Save.
        /// </summary>
        private void chkAgendaTransfer_Click(object sender, EventArgs e)
        {
            ValidatePath();
            btnSave.Enabled = true;

        }

        /// <summary>
        /// Unticks the schedule checkbox when a path is blank or the options don't fit. It also
        /// unticks it when both options are checked but either folder doesn't exist, and the new
        /// path is checked first.
        /// </summary>
        private void ValidatePath()
        {
            if (txtNewFile.Text == "" || txtOldFile.Text == "" || !chkTransferFiles.Checked || !chkTransferRecords.Checked)
            {
                if (txtNewFile.Text == "" || txtOldFile.Text == "")
                {
                    Utils.GetMessageBox("Selecione os caminhos para transferência.",
                         "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    chkAgendaTransfer.Checked = false;
                }
                else if ((chkTransferRecords.Checked == chkTransferFiles.Checked) == !chkTransferFiles.Checked)
                {
                    Utils.GetMessageBox("Selecione as opções de transferência.",
                              "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    chkAgendaTransfer.Checked = false;
                }
            }
            else
            {
                if (!Directory.Exists(txtNewFile.Text) || !Directory.Exists(txtOldFile.Text))
                {
                    if (!Directory.Exists(txtNewFile.Text))
                    {
                        Utils.GetMessageBox("O caminho " + txtNewFile.Text + " não foi encontrado, verifique se está correto.",
                           "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        chkAgendaTransfer.Checked = false;
                    }
                    else if (!Directory.Exists(txtOldFile.Text))
                    {
                        Utils.GetMessageBox("O caminho " + txtOldFile.Text + " não foi encontrado, verifique se está correto.",
                        "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        chkAgendaTransfer.Checked = false;
                    }
                }

            }
        }

        /// <summary>
        /// Computes the next transfer run the same way ScheduleBackup does, but from cbDateTransfer
        /// and dtTimeTransfer. The picker is always rewritten when the run is not later today.
        /// Unlike ScheduleBackup, it computes the date even when saveOnDbTransfer is false.
        /// </summary>
        private string DtTransfeFiles(bool saveOnDbTransfer = true)// salvar no banco de dados ou apenas retornar a data da transferencia dos aquivos!
        {
            Enumeradores.DaysToRun daysToRun;
            bool isValid = Enum.TryParse(cbDateTransfer.SelectedItem.ToString().Replace(" ", ""), true, out daysToRun);
            if (!isValid) daysToRun = Enumeradores.DaysToRun.NaoExecutar;

            DateTime dtNow = DateTime.Now;
            int dtNowWeekDay = (int)dtNow.DayOfWeek;
            int intDaysToRun = (int)daysToRun;
            int timeForFuture = 0;
            if (daysToRun == Enumeradores.DaysToRun.TodosOsDias)
            {
                timeForFuture = 1;
                intDaysToRun = dtNowWeekDay;
            }
            else if (daysToRun == Enumeradores.DaysToRun.DiasDaSemana)
            {
                switch ((DayOfWeek)dtNowWeekDay)
                {
                    case DayOfWeek.Friday: { timeForFuture = 3; break; }
                    case DayOfWeek.Saturday: { timeForFuture = 2; break; }
                    default: { timeForFuture = 1; break; }
                }
            }

            else if (intDaysToRun <= (int)DayOfWeek.Saturday)
            {
                if (dtTimeTransfer.Value < dtNow || intDaysToRun != dtNowWeekDay)
                {
                    do
                    {
                        timeForFuture++;
                    } while (((int)dtNow.AddDays(timeForFuture).DayOfWeek) != intDaysToRun);
                }
            }


            var dtSelected = dtTimeTransfer.Value;
            TimeSpan hora = dtSelected.TimeOfDay;
            string dtNextSched = "";
            if (dtTimeTransfer.Value.TimeOfDay > dtNow.TimeOfDay && intDaysToRun == dtNowWeekDay
                    && dtTimeTransfer.Value.DayOfYear == dtNow.DayOfYear)
            {
                dtNextSched = dtTimeTransfer.Value.ToString("yyyy-MM-dd HH:mm");

            }
            else
            {
                // Resets the picker to today at its own time, then adds timeForFuture days. The
                // new value fires dtTimeTransfer_ValueChanged and so PropertyChanged.
                dtTimeTransfer.Value = dtNow.Date + hora;
                dtTimeTransfer.Value = dtTimeTransfer.Value.AddDays(timeForFuture);
                dtNextSched = (dtTimeTransfer.Value).ToString("yyyy-MM-dd HH:mm");
            }
            // se estiver tudo como não execute 
            dtNextSched = (chkTransferRecords.Checked || chkTransferFiles.Checked) && daysToRun != Enumeradores.DaysToRun.NaoExecutar ? dtNextSched : null;


            // Convert.ToDateTime turns a null schedule into DateTime.MinValue before saving. Save
            // errors are logged and not rethrown, so the date is still returned.
            if (saveOnDbTransfer)
            {
                try
                {
                    DataAccess.SaveTransferFiles(Convert.ToDateTime(dtNextSched), daysToRun.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "SaveTransferFiles");
                }
            }



            return Convert.ToString(dtNextSched);
        }

        /// <summary>
        /// Passes when no transfer option is checked. Otherwise both paths must be non-blank.
        /// </summary>
        private bool ValidateTransferFiles()
        {
            if (!chkTransferRecords.Checked && !chkTransferFiles.Checked) return true;

            if (string.IsNullOrWhiteSpace(txtNewFile.Text) || string.IsNullOrWhiteSpace(txtOldFile.Text))
            {
                Utils.GetMessageBox("Os caminhos para a transferência estão incorretos.", "Destino inválido", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        #endregion
        #region ClassEvents

        /// <summary>
        /// Fails when the free-disk-space notification is checked but the e-mail fields do not
        /// validate. In that case it optionally shows the notice and switches to the "tpEmail" tab.
        /// </summary>
        private bool ValidateEmailNotifyFreeDiskSpace()
        {
            if (!ValidateEmailFields(false) && chkRecAvaliableSpace.Checked)
            {
                if (ShowNoEmailConfigured) { NoEmailConfigured(); }

                tcConfig.SelectTab("tpEmail");
                return false;
            }
            return true;

        }
        #endregion
        #region ValidacoesCampos

        /// <summary>
        /// Passing false closes the open form registered as "FrmProgressBar", if there is one. Null
        /// or true opens a new one titled with the selected tab's text.
        /// </summary>
        private void ShowProgressBar(bool? CloseProgressBar = null)
        {
            if (CloseProgressBar == false)
            {
                var formTransfer = (FrmProgressBar)System.Windows.Forms.Application.OpenForms["FrmProgressBar"];
                if (formTransfer is object)
                    formTransfer.CloseForm();
            }
            else
            {
                FrmProgressBar frmProgressBar = new FrmProgressBar(tcConfig.SelectedTab.Text, true, true, false);
                frmProgressBar.Show();
            }            
        }
        /// <summary>
        /// Mirrors cmbBkpPeriod_SelectedIndexChanged for the transfer schedule. On a parse failure
        /// LoadWeekOptions refills both combos.
        /// </summary>
        private void cbDateTransfer_SelectedIndexChanged(object sender, EventArgs e)
        {
            PropertyChanged();

            Enumeradores.DaysToRun daysToRun;
            bool isValid = Enum.TryParse(cbDateTransfer.SelectedItem.ToString().Replace(" ", ""), true, out daysToRun);

            if (!isValid)
            {
                Utils.GetMessageBox("Erro ao selecionar opção para agendamento da transferência! Tente selecionar novamente.", "Erro Agendamento de Transferência", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LoadWeekOptions();
            }
        }
        private void dtTimeTransfer_ValueChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Mouse interaction with the time picker enables Save even when no value changes.
        /// </summary>
        private void dtTimeTransfer_MouseUp(object sender, MouseEventArgs e)
        {
            btnSave.Enabled = true;
        }

        private void dtTimeTransfer_MouseDown(object sender, MouseEventArgs e)
        {
            btnSave.Enabled = true;
        }

        private void dtTimeTransfer_MouseEnter(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }

        private void txtOldFile_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Points the web application's "&lt;DefaultWebTitle&gt;/MP3" virtual directory at
        /// pathNovo. When the InetStp MajorVersion is above 0, it runs appcmd hidden with "runas"
        /// and waits for it to exit. Otherwise it rewrites a fixed applicationhost.config under
        /// Program Files.
        /// </summary>
        private void UpdateVirtualDirIIS(string pathNovo, string pathAtual)
        {

            try
            {
                var SubKeyIISAdmin = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\InetStp");
                // A missing key gives 0. A missing value makes GetValue return null, which
                // Convert.ToDecimal turns into 0, so the config-file branch runs.
                decimal versaoIIS = SubKeyIISAdmin != null ? Convert.ToDecimal(SubKeyIISAdmin.GetValue("MajorVersion")) : 0;
                if (versaoIIS > 0)
                {
                    var programFolder = Environment.ExpandEnvironmentVariables("%WINDIR%") + "\\system32\\inetsrv\\appcmd.exe";
                    // Quotes are removed from the new path so it cannot break the quoted
                    // -physicalPath argument. A null path becomes empty.
                    var args = string.Format(" set vdir \"{0}/MP3\" -physicalPath:\"{1}\"", Resources.Texts.DefaultWebTitle, (pathNovo ?? string.Empty).Replace("\"", string.Empty));
                    Process process = new Process();
                    ProcessStartInfo startInfo = new ProcessStartInfo();

                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    startInfo.FileName = programFolder;
                    startInfo.Arguments = args;
                    startInfo.Verb = "runas";
                    process.StartInfo = startInfo;
                    process.Start();
                    process.WaitForExit();
                }
                else
                {
                    // On a 64-bit OS the variable read is "programfiles(x86)", otherwise
                    // "programfiles".
                    string arquivo = String.Format(@"{0}\Fabrikam\MireRoWeb\applicationhost.config", Environment.GetEnvironmentVariable(string.Format("programfiles{0}", Environment.Is64BitOperatingSystem ? "(x86)" : "")));
                    string texto = File.ReadAllText(arquivo);
                    // Replaces every occurrence of the current path in the file text. An empty or
                    // null pathAtual makes Replace throw, which ends in NoUpdateVirtualDirIIS.
                    texto = texto.Replace(pathAtual, pathNovo);
                    File.WriteAllText(arquivo, texto);
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing file, a failed process start or a registry error,
                // is reported through NoUpdateVirtualDirIIS and not rethrown.
                NoUpdateVirtualDirIIS();
            }
            
        }

        /// <summary>
        /// Rejects a blank password, and any password shorter than 6 characters after trimming.
        /// Example: "  abc  " trims to length 3 and fails. Messages appear only when showMessage is
        /// true.
        /// </summary>
        private bool ValidateUserViewPassword(bool showMessage)
        {
            if (string.IsNullOrWhiteSpace(txtUserViewPassword.Text))
            {
                if (showMessage)
                    Utils.GetMessageBox("Preencha o campo de senha com no mínimo 6 caracteres.", tpDados.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (txtUserViewPassword.Text.Trim().Length < 6)
            {
                if (showMessage)
                    Utils.GetMessageBox("A senha deve ter no mínimo 6 caracteres.", tpDados.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// With the compact database the database tab is disabled and the disk-space maximum comes
        /// from SqlCEMaxDataBaseSize; otherwise from SqlExpressMaxDataBaseSize. A missing setting
        /// converts to 0.
        /// </summary>
        private void GerenciarRecursosPorBD()
        {
            tpDataBase.Enabled = !_useDataBaseCompact;
            tpDataBase.ToolTipText = !_useDataBaseCompact ? "Configuração do banco de dados" : "Não disponível com o Banco de Dados Compacto";
            nudRecNotifySpace.Maximum = Convert.ToDecimal(!_useDataBaseCompact ? ConfigurationManager.AppSettings["SqlExpressMaxDataBaseSize"] : ConfigurationManager.AppSettings["SqlCEMaxDataBaseSize"]);
        }
        #endregion

        #region Show

        /// <summary>
        /// These message helpers are static so they can be started on their own Thread from the
        /// transfer methods.
        /// </summary>
        private static void TransferDbOk()
        {
            Utils.GetMessageBox("Alteração dos registros no Banco de Dados realizada com sucesso.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static void TransferFilesOk()
        {
            Utils.GetMessageBox("Transferência realizada com sucesso.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private static void TransferPossibleFiles()
        {
            Utils.GetMessageBox("Transferência de áudios possíveis concluída. Existem gravações que ainda não foram finalizados.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static void TransferFilesFail()
        {
            Utils.GetMessageBox("Não foi possível encontrar o caminho de origem, selecione novamente.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private static void NoFilesToTransfer()
        {
            Utils.GetMessageBox("Não existem arquivos para transferência.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Public and static, unlike the other helpers. ValidateEmailNotifyFreeDiskSpace calls it
        /// when ShowNoEmailConfigured is set.
        /// </summary>
        public static void NoEmailConfigured()
        {
            Utils.GetMessageBox("É necessário configurar a guia \"E-mail\" quando a opção de \"Notificação de espaço livre em disco\" estiver marcada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
    }
}
