using System;
using System.Windows.Forms;
using MireRo.DAL;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;

namespace MireRo.RecServer
{
    /// <summary>
    /// The recording server's main window: its menu and its tray icon.
    /// </summary>
    public partial class FrmServerMain : Form
    {
        public User userLogin;

        private IDAL _dataAccess;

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
            MainMenuStrip = _menu;
            Controls.Add(_menu);

            _notifyIcon.Icon = Icons.NotifyIcon;
            _notifyIcon.Text = Text;
            _notifyIcon.Visible = true;
            _notifyIcon.DoubleClick += (s, e) => { Show(); WindowState = FormWindowState.Normal; Activate(); };
            FormClosed += (s, e) => _notifyIcon.Dispose();

            OpenDataBase();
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
        }

        /// <summary>
        /// Arms the timers of the scheduled routines from the configuration.
        /// </summary>
        public void LoadConfigUsedByTimerRoutines()
        {
        }
    }
}
