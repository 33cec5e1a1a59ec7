/*
 * Loads the server configuration into the form's controls, validates and saves it back, and
 * answers the scheduling questions the server asks before it runs backups, cleanups, MP3
 * conversion and file transfers. Init copies the stored AppConfig into the controls, and
 * SaveChanges later rebuilds AppConfig from them through LoadFieldsIntoAppConfig. All the schedule
 * getters except the backup-file cleanup one call their matching Schedule method first and then
 * read the stored date, returning DateTime.MaxValue as the "not scheduled" value. The _loaded*
 * fields keep the values read at load time so that a save can react to changes. The constructor
 * must assign DataAccess before Init runs, because Init and every getter read through it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using MireRo.Driver;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;

namespace MireRo.RecServer
{
    public partial class FrmServerConfig : Form
    {
        #region variáveis

        
        public event EventHandler ConfigChanged;
        public event MessageEventHandler OnMessage;

        /// <summary>
        /// Static, so its value is shared by every instance; Init sets it to the negation of
        /// ValidateEmailNotifyFreeDiskSpace, while SaveChanges sets it to true before calling that
        /// same validation.
        /// </summary>
        public static bool ShowNoEmailConfigured = false;


        /// <summary>
        /// Built from the default title with a "_Backup" suffix, so a title of "X" gives
        /// "X_Backup".
        /// </summary>
        private string rootFolder = string.Format("{0}_Backup", Texts.DefaultTitle);

        #endregion

        #region Propriedades

        /// <summary>
        /// Source of every configuration read and save in this form; it must be set before Init or
        /// any Get* method runs.
        /// </summary>
        private IDAL DataAccess { get; set; }
        /// <summary>
        /// Null when Init was skipped or GetAppConfig(true) returned nothing; SaveChanges refills
        /// it from the controls before it is persisted.
        /// </summary>
        private AppConfig AppConfig { get; set; }

        /// <summary>
        /// Read once from the application settings when the form is built.
        /// </summary>
        private readonly bool _useDataBaseCompact = ServerApplicationSettings.UseDataBaseCompact;

        #endregion

        public FrmServerConfig(IDAL dataAccess, bool dbConnectionOk = true)
        {
            // The designer controls must exist before LoadWeekOptions and Init write into them.
            InitializeComponent();
            LoadWeekOptions();
            DataAccess = dataAccess;
            // With no database connection, Init is skipped, so the controls keep their designer
            // defaults and AppConfig stays null.
            if (dbConnectionOk)
                Init();
            // SaveChanges checks this flag and skips every database-bound validation and save when
            // it is false.
            _dbConnectionOk = dbConnectionOk;
            _regexIp = new Regex(@"^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$");
            _userLogin = GetUserLogado();
        }

        #region Executa as ações (Backup, limpeza, conversão para mp3)

        /// <summary>
        /// Realiza o backup do banco de dados e dos arquivos de áudios segundo as configurações passadas.
        /// </summary>
        public void BackupData()
        {
            // Control values are read here on the UI thread, because WinForms controls must not be
            // touched from the thread-pool task that runs the backup.
            var destFiles = txtBkpAutDestFiles.Text;
            var bkpDataBase = chkBkpAutDataBase.Checked;
            var bkpFiles = chkBkpAutFiles.Checked;
            // Returns at once without waiting; the only trace of a failed backup is the log entry
            // written by the OnlyOnFaulted continuation.
            Task.Factory.StartNew(()=>ExecuteBackup(destFiles, bkpDataBase, bkpFiles))
                .ContinueWith(t => Logger.Error(t.Exception, "Config.BackupData"), TaskContinuationOptions.OnlyOnFaulted);
        }

        public void ExecuteTransfer()
        {
            
            executyCopy();
            
        }
        /// <summary>
        /// Limpa os registros e os arquivos de áudios das ligações que possuem data mais antiga que o configurado em Configurações.
        /// </summary>
        public void CleanupCalls()
        {
            // Passes the automatic cleanup choices and the day threshold, converted from the
            // numeric control's decimal value.
            CleanupCalls(chkDelAutFiles.Checked, chkDelAutRecords.Checked, Convert.ToInt32(nudDelAutDays.Value));
        }

        public void CleanUpBackUpFiles()
        {
            // Uses the same day threshold as the automatic call cleanup.
            CleanUpBackUpFiles(Convert.ToInt32(nudDelAutDays.Value));
        }

        public bool ConvertToMp3AfterEndCall()
        {
            // True only when the stored file type is "mp3" and no conversion schedule exists; with
            // a schedule set, conversion waits for the scheduled run. The getter also calls
            // ScheduleConvertWav2Mp3 as a side effect.
            return DataAccess.GetFileType() == "mp3" && GetScheduleConvertToMp3() == DateTime.MaxValue;
        }

        public bool NormalizeAudioAfterEndCall()
        {
            // Reads a control directly, so it should be called where UI access is valid;
            // GetEnableNormalizeAudio returns the same checkbox.
            return chEnableNormalization.Checked;
        }
        #endregion

        #region Métodos usados para agendamento no Servidor

        /// <summary>
        /// Data e hora que deverá iniciar a limpeza dos registros e dos arquivos de áudios.
        /// </summary>
        /// <returns></returns>
        public DateTime GetScheduleCallFilesCleanup()
        {
            // Runs on every poll, before the stored dates are read.
            ScheduleCallFilesCleanup();
            // Stays DateTime.MaxValue when the row is missing or both dates are empty.
            DateTime dtResult = DateTime.MaxValue;

            using (var reader = DataAccess.GetAppConfig())
            {
                if (reader.Read())
                {
                    // The files date is read second and overwrites the records date, so when both
                    // are set, the files date wins; records at 02:00 and files at 03:00 return
                    // 03:00. A text that is not a date throws here, because no catch wraps this
                    // block.
                    if (!string.IsNullOrEmpty(reader["DtCallRecordsCleanup"].ToString()))
                        dtResult = Convert.ToDateTime(reader["DtCallRecordsCleanup"].ToString());

                    if (!string.IsNullOrEmpty(reader["DtCallFilesCleanup"].ToString()))
                        dtResult = Convert.ToDateTime(reader["DtCallFilesCleanup"].ToString());
                }
            }

            return dtResult;
        }

        public DateTime GetScheduleCleanUpBackUpFiles()
        {
            // Unlike the other getters, this one calls no Schedule method first and only reports
            // the stored date.
            DateTime dtResult = DateTime.MaxValue;

            using (var reader = DataAccess.GetAppConfig())
            {
                if (reader.Read())
                {
                    if (!string.IsNullOrEmpty(reader["DtBackUpDataBaseFilesCleanup"].ToString()))
                        dtResult = Convert.ToDateTime(reader["DtBackUpDataBaseFilesCleanup"].ToString());
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Data e hora que deverá iniciar a conversão dos arquivos do formato wav para mp3.
        /// </summary>
        /// <returns></returns>
        public DateTime GetScheduleConvertToMp3()
        {
            // Called before the stored value is read.
            ScheduleConvertWav2Mp3(true);
            var dtResult = DateTime.MaxValue;
            var dateTime = DataAccess.GetScheduleConvertToMp3();
            // A blank or whitespace string from the data layer leaves the result as
            // DateTime.MaxValue.
            if (!string.IsNullOrWhiteSpace(dateTime))
                dtResult = Convert.ToDateTime(dateTime);
            return dtResult;
        }

        /// <summary>
        /// Noramlizar ligação assim que ela for finalizada.
        /// </summary>
        /// <returns></returns>
        public bool GetEnableNormalizeAudio()
        {
            return chEnableNormalization.Checked;
        }

        /// <summary>
        /// Data e hora que deverá iniciar o backup do banco de dados e dos arquivos de áudios.
        /// </summary>
        /// <returns>Retorna a data e hora calculados com base no dia da semana selecionado mais a hora.</returns>
        public DateTime GetScheduleBackup()
        {
            // Called before the stored row is read.
            ScheduleBackup(true);
            DateTime dtResult = DateTime.MaxValue;
            using (var reader = DataAccess.GetAppConfig())
            {
                try
                {

                    if (reader.Read())
                    {
                        MireRo.ServerUtil.Enumeradores.DaysToRun day;
                        // Spaces are removed from the stored option, and it is parsed
                        // case-insensitively, so a spaced label can match an enum member name; an
                        // unknown value or InativaBackup returns DateTime.MaxValue.
                        if (!Enum.TryParse(reader["BkpSchedOption"].ToString().Replace(" ", ""), true, out day) || day == MireRo.ServerUtil.Enumeradores.DaysToRun.InativaBackup)
                            return dtResult;
                        

                        var bkpSchedOption1 = reader["BkpDataOptions"].ToString();
                        // A backup with neither the "db" nor the "files" token has nothing to
                        // copy, so it counts as unscheduled.
                        if (!bkpSchedOption1.Contains("db") && !bkpSchedOption1.Contains("files"))
                            return dtResult;
                       

                        var s = reader["DtBkpSchedule"].ToString();
                        if (!string.IsNullOrWhiteSpace(s))
                            dtResult = Convert.ToDateTime(s);
                        
                    }
                }
                catch (Exception exception)
                {
                    // Any failure, including a bad date text, is logged and returns
                    // DateTime.MaxValue, because the result is only assigned after a successful
                    // conversion.
                    Logger.Error(exception, "Config.GetSchedBackup");
                }
            }
            return dtResult;
        }

        
        public DateTime GetDtTransfer()
        {
            // Called before the stored row is read.
            DtTransfeFiles(true);
            DateTime dtResult = DateTime.MaxValue;
            using (var reader = DataAccess.GetAppConfig())
            {
                try
                {

                    if (reader.Read())
                    {
                        MireRo.ServerUtil.Enumeradores.DaysToRun day;
                        // Parsed like the backup day option, and it reuses InativaBackup as the
                        // "off" value; no data-option check follows, unlike in GetScheduleBackup.
                        if (!Enum.TryParse(reader["DtTransfer"].ToString().Replace(" ", ""), true, out day) || day == MireRo.ServerUtil.Enumeradores.DaysToRun.InativaBackup)
                            return dtResult;

                        var s = reader["TimeTransfer"].ToString();
                        if (!string.IsNullOrWhiteSpace(s))
                            dtResult = Convert.ToDateTime(s);

                    }
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "Config.GetDtTransfer");
                }
            }
            return dtResult;
        }
        #endregion

        /// <summary>
        /// Gerencia a chave do Registro para configurar o programa para iniciar junto com o Windows.
        /// </summary>
        public void SetStartWithWindows()
        {
            // Major version 6 and above means Vista or later, which uses the per-user Run key;
            // versions 5.x and below fall back to a Startup-folder shortcut.
            if (Environment.OSVersion.Version.Major > 5)
            {
                // Opened writable under the current user; when it returns null, the startup
                // setting is left unchanged.
                _rkApp = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                if (_rkApp != null)
                {
                    if (chkStartWithWindows.Checked)
                        _rkApp.SetValue(Utils.GetDefaultServerTitle(), "\"" + Application.ExecutablePath + "\" ",
                                        RegistryValueKind.String);
                    else
                        _rkApp.DeleteValue(Utils.GetDefaultServerTitle(), false);
                    _rkApp.Close();
                }
            }
            else
            {
                // XP ou anterior, vamos usar o método antigo, criando um link na pasta de StartUp
                var s = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Startup),
                    Utils.GetDefaultServerTitle() + ".lnk");
                // Creates the shortcut through the Windows Script Host COM object; saving
                // overwrites any shortcut already at that path.
                if (chkStartWithWindows.Checked)
                {
                    var shell = new IWshRuntimeLibrary.WshShell();
                    IWshRuntimeLibrary.IWshShortcut link = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(s);
                    link.TargetPath = Application.ExecutablePath;
                    // The icon is set only when the executable path has a directory part.
                    if (Path.GetDirectoryName(Application.ExecutablePath) != null)
                        link.IconLocation = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "programaServidor42x42.ico");
                    link.Description = "Iniciar " + Utils.GetDefaultServerTitle();
                    link.Save();
                }
                else
                {
                    if (File.Exists(s))
                        File.Delete(s);
                }
            }
        }

        #region Eventos do formulário e controles

        /// <summary>
        /// Copies the stored configuration into the controls; it runs only from the constructor and
        /// only when the database connection succeeded.
        /// </summary>
        private void Init()
        {
            AppConfig = DataAccess.GetAppConfig(true);
            
            // Without a configuration, only the read-only user name gets its default, and every
            // other control keeps its designer value.
            if (AppConfig == null) 
            {
                txtUserViewName.Text = "Leitura";
                return;
            }
            txtTimeTriesReconnect.Text = AppConfig.TimeTriesReconnect.ToString();
            chkStartRecording.Checked = Convert.ToBoolean(AppConfig.StartRecordingWhenAppOpens);
            chkKeepRecording.Checked = Convert.ToBoolean(AppConfig.KeepRecordingWhenAppClosed);
            chkStartWithWindows.Checked = Convert.ToBoolean(AppConfig.StartWithWindows);
            chkHideSystrayIcon.Checked = Convert.ToBoolean(AppConfig.HideSystrayIcon);
            txtAudioFilesBasePath.Text = AppConfig.AudioFilesBasePath;

            txtDefaultHeaderAudio.Text = AppConfig.DefaultHeaderAudios;

            txtRecordMinimumTime.Text = AppConfig.MinimumTimePerRecord.ToString();
            txtRecordMinimumTimeForSI.Text = AppConfig.MinimumTimePerRecordForSI.ToString();

            // Remembered so SaveChanges can detect a switch from wav to mp3 and a change of the
            // directory tree format against what was loaded.
            _loadedTypeAudiosDirectoryTree = AppConfig.TypeAudiosDirectoryTree;
            cmbRecTypeAudiosDirectoryTree.SelectedItem = _loadedTypeAudiosDirectoryTree;

            _loadedFileType = AppConfig.FileType;
            cmbRecFileType.SelectedItem = _loadedFileType;
            chkRecAvaliableSpace.Checked = AppConfig.NotifySpace;
            nudRecNotifySpace.Value = AppConfig.SpaceAlert;
            txtLineDebounce.Text = AppConfig.LineDebounce.ToString();

            var dt = DateTime.Now;
            // DateTime.MinValue marks "no schedule"; the picker then shows the current time and
            // the checkbox stays unchecked.
            if (AppConfig.DtSchedConvertToMp3 != DateTime.MinValue)
            {
                dt = AppConfig.DtSchedConvertToMp3;
                chkRecSchedConvertToMp3.Checked = true;
            }
            dtpRecConvertToMp3.Value = dt;

            // The automatic and the manual cleanup both start from the same stored day count.
            nudDelAutDays.Value = AppConfig.OlderThanToCleanup;
            nudDelManDays.Value = AppConfig.OlderThanToCleanup;
            dt = DateTime.Now;
            if (AppConfig.DtCallRecordsCleanup != DateTime.MinValue)
            {
                dt = AppConfig.DtCallRecordsCleanup;
                chkDelAutRecords.Checked = true;
            }
            // Checked after the records date, so the picker shows the files date when both exist,
            // the same precedence GetScheduleCallFilesCleanup uses.
            if (AppConfig.DtCallFilesCleanup != DateTime.MinValue)
            {
                dt = AppConfig.DtCallFilesCleanup;
                chkDelAutFiles.Checked = true;
            }
            chkDelAutBackUpFiles.Checked = AppConfig.DtBackUpDataBaseFilesCleanup != DateTime.MinValue;
            dtpDelAutTime.Value = dt;

            txtEmlEmail.Text = AppConfig.Email;
            txtEmlPassword.Text = AppConfig.EmailPassword;
            txtEmlSmtpServer.Text = AppConfig.SmtpServer;
            txtEmlPort.Text = AppConfig.SmtpPort.ToString();
            chkEmailSsl.Checked = AppConfig.Ssl;

            var bkpPath = AppConfig.BackupPath;
            txtBkpManDestFiles.Text = bkpPath;
            txtBkpAutDestFiles.Text = bkpPath;
            // Substring checks on the same "db" and "files" tokens that GetScheduleBackup
            // requires.
            chkBkpAutDataBase.Checked = AppConfig.BkpDataOptions.Contains("db");
            chkBkpAutFiles.Checked = AppConfig.BkpDataOptions.Contains("files");

            // Turns the stored CamelCase option back into a spaced label: a space goes before each
            // uppercase letter, then the text is trimmed and double spaces are collapsed, so
            // "AbcDef" becomes " Abc Def" and then "Abc Def". FindString then finds the first item
            // starting with that text.
            var bkpSchedOption = AppConfig.BkpSchedOption;
            if (!string.IsNullOrWhiteSpace(bkpSchedOption))
            {
                var bkpSchedOpA = "";
                foreach (var c in bkpSchedOption.ToCharArray())
                {
                    if (Char.IsUpper(c))
                        bkpSchedOpA += " ";
                    bkpSchedOpA += c;
                }
                bkpSchedOpA = bkpSchedOpA.Trim().Replace("  ", " ");
                cmbBkpAutSchedOption.SelectedItem = cmbBkpAutSchedOption.Items[cmbBkpAutSchedOption.FindString(bkpSchedOpA)];
            }
            // Only the stored time of day is kept, placed on today's date.
            dtpBkpAutSchedule.Value = AppConfig.DtBkpSchedule == DateTime.MinValue ? DateTime.Now : DateTime.Now.Date.Add(AppConfig.DtBkpSchedule.TimeOfDay);
            // Stored positions at or below zero are shown as 0.
            nudBinaInitialPosition.Value = AppConfig.BinaInitialPosition <= 0 ? 0 : AppConfig.BinaInitialPosition;
            nudBinaFinalPosition.Value = AppConfig.BinaIgnoreQtdFinalPosition <= 0 ? 0 : AppConfig.BinaIgnoreQtdFinalPosition;
            chkBinaValidateStartPosition.Checked = AppConfig.BinaValidateStartPosition;
            chkBinaValidateEndPosition.Checked = AppConfig.BinaValidateEndPosition;
            chkBinaShowSpecialDigits.Checked = AppConfig.BinaShowSpecialDigits;
            chkBinaMostrarApenasBina.Checked = AppConfig.BinaShowOnlyBinaDigits;

            txtNewFile.Text = AppConfig.AudioFilesDestinationPath;
            txtOldFile.Text = AppConfig.AudioFilesOrigin;
            // An empty origin path falls back to the base audio path already loaded above.
            if (txtOldFile.Text == "")
            {
                txtOldFile.Text = txtAudioFilesBasePath.Text;
            }

            // Like the backup schedule, only the time of day is kept, on today's date.
            dtTimeTransfer.Value = AppConfig.TimeTransfer == DateTime.MinValue ? DateTime.Now : DateTime.Now.Date.Add(AppConfig.TimeTransfer.TimeOfDay);

            var dtTransfer = AppConfig.DtTransfer;
            // Uses the same CamelCase-to-spaced-label conversion as the backup option to select
            // the transfer day.
            if (!String.IsNullOrWhiteSpace(dtTransfer))
            {
                var dtTransferB = "";
                foreach (var o in dtTransfer.ToCharArray())
                {
                    if (Char.IsUpper(o))
                        dtTransferB += " ";
                    dtTransferB += o;
                }
                dtTransferB = dtTransferB.Trim().Replace("  ", " ");
                cbDateTransfer.SelectedItem = cbDateTransfer.Items[cbDateTransfer.FindString(dtTransferB)];
            }
            chkAgendaTransfer.Checked = AppConfig.SelectTransfer;


            chkTransferFiles.Checked = AppConfig.TransferFiles;

            chkTransferRecords.Checked = AppConfig.TransferRecords;

            // The flag is raised when the free-space e-mail notification validation fails.
            ShowNoEmailConfigured = !ValidateEmailNotifyFreeDiskSpace();



            txtUserViewName.Text = string.IsNullOrWhiteSpace(AppConfig.UserViewName) ? "Leitura" : AppConfig.UserViewName;
            txtUserViewPassword.Text = AppConfig.UserViewPassword;
            // The server and database names are fixed values built from the machine name, not read
            // from the configuration.
            txtUserViewServerName.Text = Environment.MachineName + "\\MGSQL";
            txtUserViewBDName.Text = "GravadorRamal";
            rdoUserViewHabilitado.Checked = AppConfig.UserViewEnabled;
            rdoUserViewDesabilitado.Checked = !AppConfig.UserViewEnabled;

            chEnableNormalization.Checked = AppConfig.NormalizeAudioOnFinalize;

            // These loaders run last, after all the fields above are filled.
            LoadEmailRecebimentoNotificacoes();

            LoadActiveUserEvents(true);

            GerenciarRecursosPorBD();

        }

        private void FrmServerConfig_Load(object sender, EventArgs e)
        {
            _starting = false;
            // The save button doubles as the "unsaved changes" flag; FormClosing and SaveChanges
            // rely on its state.
            btnSave.Enabled = false;

            // When nothing was loaded, including when Init was skipped, the first item is
            // selected.
            if (string.IsNullOrWhiteSpace(_loadedTypeAudiosDirectoryTree))
                cmbRecTypeAudiosDirectoryTree.SelectedIndex = 0;

            if (string.IsNullOrWhiteSpace(_loadedFileType))
                cmbRecFileType.SelectedIndex = 0;
            
            cbbBanco.SelectedItem = "SQL Server";
            // The XML-stored server settings are read after the database type defaults to SQL
            // Server.
            ReadServerConfigFromXml();
            DefineChangesByCompany();
        }

        private void FrmServerConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After calling Close on shutdown, the method still goes on to the unsaved-changes
            // check below.
            if (e.CloseReason == CloseReason.WindowsShutDown)
                Close();

            if (!btnSave.Enabled) return;

            switch (Utils.GetMessageBox("Suas alterações não foram salvas. Deseja salva-las?", "Salvar alterações", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    SaveChanges();
                    // SaveChanges disables the button only at the end of a successful save, so the
                    // close is cancelled whenever the save returned early or failed.
                    e.Cancel = btnSave.Enabled;
                    break;
                case DialogResult.No:
                    e.Cancel = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        private void FrmServerConfig_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // simula ENTER
                btnSave.PerformClick();
            }
        }


        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveChanges();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _childForm_ValueUpdated(object sender, ValueUpdatedEventArgs e)
        {
            // Child forms report a bool that becomes the unsaved-changes state.
            btnSave.Enabled = (bool)e.NewValue;
        }

        private static void FilterNumbers(Control control, string text)
        {
            // Removes every run of non-digits, so "12a3" becomes "123"; the control is rewritten
            // and focused only when something was removed.
            var regex = new Regex("[^0-9]+");
            if (regex.IsMatch(text))
            {
                control.Text = regex.Replace(text, string.Empty);
                control.Focus();
            }
        }


        #endregion

        #region Métodos privados

        /// <summary>
        /// Order: database IP check, connection test on IP change, database-bound validation and
        /// saves, XML write, ConfigChanged, and the main form refresh. Every early return leaves
        /// the save button enabled.
        /// </summary>
        private void SaveChanges()
        {
            if (string.IsNullOrWhiteSpace(txtIPBanco.Text))
            {
                // Whichever button is pressed, the method returns and focuses the IP field.
                Utils.GetMessageBox("Preencha o campo com o IP do banco de dados!", "Preenchimento obrigatório", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                tcConfig.SelectedTab = tpDataBase;
                txtIPBanco.Focus();
                return;
            }

            // The connection test runs only when the trimmed IP differs from the one loaded.
            if (_loadedDataBaseIp != txtIPBanco.Text.Trim())
            {
                bool connected;
                using (FrmTestDbConnection frmTestDbConnection = new FrmTestDbConnection(txtIPBanco.Text, 2))
                {
                    // Modal, so IsConnected is read only after the test dialog closes.
                    frmTestDbConnection.ShowDialog();
                    connected = frmTestDbConnection.IsConnected;
                }

                if (!connected)
                    switch (Utils.GetMessageBox("Não foi possível se conectar no banco de dados com o IP cadastrado. Deseja continuar?", "Erro", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        // Yes continues the save without a working connection; No returns to the
                        // database tab.
                        case DialogResult.Yes:
                            break;
                        case DialogResult.No:
                            tcConfig.SelectedTab = tpDataBase;
                            txtIPBanco.Focus();
                            return;
                    }
            }
            try
            {
                // When the form was built without a database connection, only the XML server
                // settings are written.
                if (_dbConnectionOk)
                {
                    if (string.IsNullOrWhiteSpace(txtRecordMinimumTime.Text))
                    {
                        Utils.GetMessageBox("Você deve definir um tempo mínimo de gravação.", "Campo inválido", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(txtTimeTriesReconnect.Text))
                    {
                        Utils.GetMessageBox("Você deve definir um tempo para tentar se reconectar.", "Campo inválido", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Prompts only on the move from a loaded wav setting to mp3; Cancel returns
                    // without switching tabs.
                    if (_loadedFileType == "wav" && cmbRecFileType.SelectedItem.ToString() == "mp3")
                    {
                        switch (Utils.GetMessageBox("Escolhendo a opção para salvar em MP3, a primeira vez que executar a conversão, poderá levar algum tempo até converter todos os áudios anteriores. Deseja continuar?" + Environment.NewLine + Environment.NewLine + "Dica: é possível fazer um agendamento para executar a conversão pela primeira vez.", "MP3", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                        {
                            case DialogResult.Yes:
                                break;
                            case DialogResult.No:
                                tcConfig.SelectedTab = tpRecord;
                                cmbRecFileType.Focus();
                                return;
                            default:
                                return;
                        }
                    }

                    if (cmbRecTypeAudiosDirectoryTree.SelectedItem == null)
                    {
                        Utils.GetMessageBox("Selecione um formato para árvore de diretórios dos arquivos.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tcConfig.SelectedTab = tpRecord;
                        cmbRecTypeAudiosDirectoryTree.Focus();
                        return;
                    }

                    // Only informs the user; the save continues.
                    if (cmbRecTypeAudiosDirectoryTree.SelectedItem.ToString() != _loadedTypeAudiosDirectoryTree)
                        Utils.GetMessageBox("A alteração do formato da árvore de diretórios dos arquivos só terá efeito na próxima vez que o programa for iniciado.", "Formato da Árvore de Diretórios", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // E-mail fields are validated only when an address is entered.
                    if (!String.IsNullOrWhiteSpace(txtEmlEmail.Text))
                        if (!ValidateEmailFields(true)) return;

                    if (!ValidateBackupFields()) return;

                    if (rdoUserViewHabilitado.Checked)
                        if (!ValidateUserViewPassword(true)) return;

                    ShowNoEmailConfigured = true;
                    if (!ValidateEmailNotifyFreeDiskSpace()) return;

                    LoadFieldsIntoAppConfig();
                    var updateResult = DataAccess.SaveAppConfig(AppConfig);
                    // Any result below 1 is treated as a failed save, and the method stops before
                    // the later steps.
                    if (updateResult < 1)
                    {
                        Utils.GetMessageBox("Não foi possível salvar as configurações. Tente novamente ou entre em contato com o suporte.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // A failure here only warns; the remaining steps still run.
                    if (!DataAccess.AddUserAcessoDados(txtUserViewName.Text, txtUserViewPassword.Text, rdoUserViewHabilitado.Checked))
                        Utils.GetMessageBox(string.Format("Não foi possível salvar as configurações do '{0}'. Tente novamente ou entre em contato com o suporte.", tpDados.Text), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    SetStartWithWindows();

                    ScheduleCallFilesCleanup();

                    // The loaded values are updated only after the database save succeeds, so the
                    // next save compares against what was stored.
                    _loadedFileType = cmbRecFileType.SelectedItem.ToString();
                    _loadedTypeAudiosDirectoryTree = cmbRecTypeAudiosDirectoryTree.SelectedItem.ToString();

                    DataAccess.SaveMailConfig(rdoEmailFalhaSim.Checked, 5, "rbCantConnectEnabled");

                    try
                    {
                        // inseri ou atualiza configurações de envio de email para quando houver tentativa de mensagens de falha
                        DataAccess.usp_SaveConfig("ENVIAR_EMAIL_RELATORIO_FALHA", chkEnvioEventosDetalhado.Checked ? dtEventoEmailSempreHora.Value.ToString("HH:mm:ss") : "");
                    }
                    catch (Exception x2)
                    {
                        // The failure is logged, the checkbox is cleared, and the rest of the save
                        // continues.
                        Logger.SaveLog(x2.Message, "FrmServerConfig.EnvioRelatorioDetalheFalhaConexao");
                        chkEnvioEventosDetalhado.Checked = false;
                    }

                }

                // Written whether or not the database connection was available.
                WriteServerConfigInXml();
                

                // The null-conditional call allows the form to work with no subscribers.
                ConfigChanged?.Invoke(this, new EventArgs());
                

                btnSave.Enabled = false;

                // Finds the main form by name among the open forms; when it is not open, the log
                // entry and the timer reload are skipped.
                var frm = (FrmServerMain)Application.OpenForms["FrmServerMain"];
                if (frm != null)
                {
                    // When no user is logged in, the entry records a first access or a newly
                    // created database.
                    var user = frm.userLogin != null ? frm.userLogin.Username : "Primeiro Acesso/Criado nova base de dados";
                    Logger.SaveLog($"Configurações do software alteradas pelo usuário '{user}' em '{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")}'.", "Server");

                    // Makes the main form reload the settings its timer routines use, so the new
                    // schedules take effect.
                    frm.LoadConfigUsedByTimerRoutines();
                }

            }
            catch (Exception e)
            {
                // Any unexpected error is logged and shown, and the save button stays enabled, so
                // closing the form will prompt again.
                Logger.Error(e, "Config.Save");
                Utils.GetMessageBox("Ocorreu um erro não esperado ao salvar as configurações!", "Erro ao salvar", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
