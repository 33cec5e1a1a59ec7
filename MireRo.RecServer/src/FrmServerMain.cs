using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MireRo.CTI;
using MireRo.DAL;
using MireRo.Driver.DataAccess;
using MireRo.E1;
using MireRo.E1.BrabevanLib;
using MireRo.Entities;
using MireRo.RecServer.Interfaces;
using MireRo.RecServer.Sync;
using MireRo.RecUtils;
using MireRo.Resources;
using MireRo.Security;
using Utils = MireRo.Resources.Utils;

namespace MireRo.RecServer
{
    /// <summary>
    /// The recording server's main window: its menu and its tray icon.
    /// </summary>
    public partial class FrmServerMain : Form, IApplication
    {
        public User userLogin;

        private IDAL _dataAccess;
        private bool _isSoftwareActive;
        private IController _controller;
        private IE1Controller _e1Controller;
        private CtiController _ctiController;

        private readonly TextBox _txtMessages = new TextBox { Name = "txtMessages", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly ToolStripStatusLabel _lblProviders = new ToolStripStatusLabel { Name = "lblProviders" };
        private readonly FlowLayoutPanel _pnlE1 = new FlowLayoutPanel { Name = "pnlE1", Dock = DockStyle.Right, Width = 195, FlowDirection = FlowDirection.TopDown, Visible = false };

        private readonly MenuStrip _menu = new MenuStrip { Name = "menu" };
        private readonly NotifyIcon _notifyIcon = new NotifyIcon();
        private readonly ToolStripMenuItem _miConfig = new ToolStripMenuItem("Configurações") { Name = "miConfig" };
        private readonly ToolStripMenuItem _miServers = new ToolStripMenuItem("Servidores") { Name = "miServers" };
        private readonly ToolStripMenuItem _miCti = new ToolStripMenuItem("CTI") { Name = "miCti" };
        private readonly ToolStripMenuItem _miActivation = new ToolStripMenuItem("Ativação") { Name = "miActivation" };
        private readonly ToolStripMenuItem _miExit = new ToolStripMenuItem("Sair") { Name = "miExit" };

        public FrmServerMain()
        {
            Name = "FrmServerMain";
            Text = Utils.GetDefaultServerTitle();
            Icon = Icons.Default;
            Width = 800;
            Height = 600;

            _menu.Items.AddRange(new ToolStripItem[] { _miConfig, _miServers, _miCti, _miActivation, _miExit });
            _miExit.Click += (s, e) => Close();
            _miActivation.Click += (s, e) => ShowActivation();
            _miServers.Click += (s, e) => OpenServers();
            _miConfig.Click += (s, e) => ShowConfig();
            MainMenuStrip = _menu;
            Controls.Add(_txtMessages);
            Controls.Add(_pnlE1);
            Controls.Add(_menu);
            Controls.Add(new StatusStrip { Items = { _lblProviders } });

            _notifyIcon.Icon = Icons.NotifyIcon;
            _notifyIcon.Text = Text;
            _notifyIcon.Visible = true;
            _notifyIcon.DoubleClick += (s, e) => { Show(); WindowState = FormWindowState.Normal; Activate(); };
            FormClosed += (s, e) => _notifyIcon.Dispose();

            _tmrBackup.Tick += (s, e) => RunRoutine(_tmrBackup, () => _config.BackupData());
            _tmrCallFilesCleanup.Tick += (s, e) => RunRoutine(_tmrCallFilesCleanup, () => _config.CleanupCalls());
            _tmrCleanUpBackUpFiles.Tick += (s, e) => RunRoutine(_tmrCleanUpBackUpFiles, () => _config.CleanUpBackUpFiles());
            _tmrConvertToMp3.Tick += (s, e) => RunRoutine(_tmrConvertToMp3, () => _controller?.StartConvertingToMp3());
            _tmrTransfer.Tick += (s, e) => RunRoutine(_tmrTransfer, () => _config.ExecuteTransfer());
            OpenDataBase();
            StartCti();
            LoadCtiMenu();
            Shown += (s, e) => StartRecordingServer();
            FormClosing += (s, e) => StopRecordingServer();
        }

        /// <summary>
        /// Starts the CTI imports when CTI is enabled in Config (StartCti checks it) off the UI thread,
        /// as StartCti waits 15 s after starting each import; stops them when the window closes.
        /// </summary>
        private void StartCti()
        {
            _ctiController = new CtiController(_dataAccess);
            System.Threading.Tasks.Task.Run(() => _ctiController.StartCti());
            FormClosing += (s, e) => _ctiController.StopCti();
        }

        /// <summary>
        /// One item per CTI import under the CTI menu, opening its manual run and its trunk links.
        /// </summary>
        private void LoadCtiMenu()
        {
            try
            {
                foreach (var settings in _dataAccess.GetAllImportSettings())
                {
                    var importId = settings.ImportID;
                    var item = new ToolStripMenuItem("Importação " + importId);
                    item.DropDownItems.Add("Execução manual", null, (s, e) => new FrmCtiManualExec(_dataAccess, importId).ShowDialog(this));
                    item.DropDownItems.Add("Troncos e canais", null, (s, e) => new FrmCtiImportTrunksToChannels(_dataAccess, importId).ShowDialog(this));
                    _miCti.DropDownItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "LoadCtiMenu");
            }
        }

        public string Messages
        {
            set { if (IsHandleCreated) BeginInvoke((Action)(() => _txtMessages.AppendText(value))); }
        }

        public void UpdateProviderStatus(string ip, bool status)
        {
            if (IsHandleCreated) BeginInvoke((Action)(() => _lblProviders.Text = string.Format("Gravador {0}: {1}", ip, status ? "conectado" : "desconectado")));
        }

        /// <summary>
        /// The servers window in the mode the data says: this server's own row is a branch (edit branch) or the
        /// parent (edit parent); while it is not set up (id 0) the user says whether it is a branch (new branch)
        /// or the parent (new parent).
        /// </summary>
        private void OpenServers()
        {
            var own = _dataAccess.GetFenbeVo();
            Form frm;
            if (own != null && !own.IsParent)
                frm = new FrmManageFenbeVo(_dataAccess, own);
            else if (own != null && own.FenbeVoID > 0)
                frm = new FrmManageFenbeVo(_dataAccess, true, own.FenbeVoID);
            else if (Utils.GetMessageBox("Este servidor é uma Filial de outro servidor (Pai)?", "Servidores", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                frm = new FrmManageFenbeVo(_dataAccess, false, (FenbeVo)null);
            else
                frm = new FrmManageFenbeVo(_dataAccess, true);
            frm.Show(this);   // not modal: its Fechar button is the form's CancelButton, and the window closes itself
        }

        /// <summary>
        /// Opens the activation window and re-reads the licence with a new instance after it closes.
        /// </summary>
        private void ShowActivation()
        {
            using (var frm = new FrmSoftwareActivation(_dataAccess))
                frm.ShowDialog(this);
            using (var frm = new FrmSoftwareActivation(_dataAccess))
                _isSoftwareActive = frm.IsSoftwareActive;
        }

        /// <summary>
        /// Checks the licence (the activation window opens while it is not active); only then creates the
        /// controller and starts recording when the configuration says so.
        /// </summary>
        private void StartRecordingServer()
        {
            using (var frm = new FrmSoftwareActivation(_dataAccess))
                _isSoftwareActive = frm.IsSoftwareActive;
            if (!_isSoftwareActive) ShowActivation();
            if (!_isSoftwareActive) return;

            var appConfig = _dataAccess.GetAppConfig(true) ?? new AppConfig();
            _controller = new Controller(this) { AudioFilesBasePath = appConfig.AudioFilesBasePath };
            if (appConfig.StartRecordingWhenAppOpens)
            {
                _controller.BeginRecord();
                _controller.RecOnAutomaticSendMail();
            }
            if (new ActivationController(_dataAccess).E1Enabled) StartE1();
        }

        private void StartE1()
        {
            _e1Controller = new E1Controller();
            foreach (var provider in _e1Controller.GetE1Providers())
                _pnlE1.Controls.Add(new UcE1ProviderModule(provider.ProviderID, provider.ProviderNumber, provider.Name));
            _pnlE1.Visible = true;
            _e1Controller.OnMessage += E1Message;
            _e1Controller.StartE1Cards();
            foreach (UcE1ProviderModule module in _pnlE1.Controls) module.SetConnectionStatus(_e1Controller.E1CardsConnected);
            if (_e1Controller.StartRecordWhenAppOpens) _e1Controller.StartRecording();
        }

        /// <summary>
        /// The E1 library's messages go to the message box; a card's alarm turns its tile to disconnected.
        /// </summary>
        private void E1Message(BrabevanLibAL.EventsType type, object parameter)
        {
            Messages = parameter + Environment.NewLine;
            var alarm = Regex.Match(Convert.ToString(parameter), @"^E1Alarm Placa: (\d+);");
            foreach (UcE1ProviderModule module in _pnlE1.Controls)
                if (alarm.Success && module.ProviderNumber.ToString() == alarm.Groups[1].Value) module.SetConnectionStatus(false);
        }

        private void StopRecordingServer()
        {
            if (_e1Controller != null)
            {
                _e1Controller.StopRecording();
                _e1Controller.StopE1Cards();
            }
            if (_controller == null) return;
            if (!(_dataAccess.GetAppConfig(true)?.KeepRecordingWhenAppClosed ?? false))
            {
                _controller.EndRecord();
                _controller.RecOffSendMail();
            }
            _controller.SendMailClose();
        }

        /// <summary>
        /// Creates the compact database when its file is missing and checks the connection.
        /// </summary>
        private void OpenDataBase()
        {
            try
            {
                new Installer().InstallCompact();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Principal");
            }
            _dataAccess = new DALSqlServer();
            if (!_dataAccess.TestConnection(10))
                Utils.GetMessageBox("Não foi possível conectar ao banco de dados. Verifique as configurações do banco de dados.", "Banco de dados");
            else
                LoadConfigUsedByTimerRoutines();
        }

        /// <summary>
        /// Arms the timers of the scheduled routines from the configuration; the transfer's only when it is
        /// scheduled ("Agendar a transferência").
        /// </summary>
        public void LoadConfigUsedByTimerRoutines()
        {
            _config?.Dispose();
            _config = new FrmServerConfig(_dataAccess);
            Arm(_tmrBackup, _config.GetScheduleBackup());
            Arm(_tmrCallFilesCleanup, _config.GetScheduleCallFilesCleanup());
            Arm(_tmrCleanUpBackUpFiles, _config.GetScheduleCleanUpBackUpFiles());
            Arm(_tmrConvertToMp3, _config.GetScheduleConvertToMp3());
            Arm(_tmrTransfer, _dataAccess.GetAppConfig(false)?.SelectTransfer == true ? _config.GetDtTransfer() : DateTime.MaxValue);
        }

        private FrmServerConfig _config;
        private readonly Timer _tmrBackup = new Timer(), _tmrCallFilesCleanup = new Timer(), _tmrCleanUpBackUpFiles = new Timer(), _tmrConvertToMp3 = new Timer(), _tmrTransfer = new Timer();

        /// <summary>
        /// Starts the timer to tick at when (DateTime.MaxValue: nothing scheduled); a timer already due keeps its
        /// tick (another routine of the same minute re-arms the timers before it runs).
        /// </summary>
        private static void Arm(Timer timer, DateTime when)
        {
            if (timer.Enabled && timer.Tag is DateTime due && due <= DateTime.Now) return;
            timer.Stop();
            if (when == DateTime.MaxValue) return;
            timer.Interval = (int)Math.Max(1, Math.Min((when - DateTime.Now).TotalMilliseconds, int.MaxValue));
            timer.Tag = when;
            timer.Start();
        }

        /// <summary>
        /// Runs a scheduled routine when its timer ticks, then re-arms the timers for the next runs.
        /// </summary>
        private void RunRoutine(Timer timer, Action routine)
        {
            timer.Stop();
            try
            {
                routine();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Principal.RunRoutine");
            }
            LoadConfigUsedByTimerRoutines();
        }

        private void ShowConfig()
        {
            using (var frm = new FrmServerConfig(_dataAccess, _dataAccess.TestConnection(5)))
            {
                frm.ConfigChanged += (s, e) => { if (_controller != null) _controller.AudioFilesBasePath = _dataAccess.GetAppConfig(true).AudioFilesBasePath; };
                frm.OnMessage += message => Messages = message + Environment.NewLine;
                frm.ShowDialog(this);
            }
        }
    }
}
