using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MireRo.Entities;
using MireRo.RecServer;

namespace MireRo.Tests
{
    /// <summary>
    /// FrmServerConfig over a new compact database, with or without an AppConfig row, with the message
    /// boxes it shows closed and recorded: shared by the configuration and routine tests.
    /// </summary>
    public abstract class ServerConfigWindow : IDisposable
    {
        protected readonly CompactDatabase _db = new CompactDatabase();
        protected readonly MessageBoxCloser _messages = new MessageBoxCloser();
        protected readonly string _audios;

        protected ServerConfigWindow() : this(true)
        {
        }

        /// <param name="appConfigRow">false: no AppConfig row, as the server's start leaves a new database</param>
        protected ServerConfigWindow(bool appConfigRow)
        {
            _audios = Path.Combine(_db.Folder, "audios");
            if (!appConfigRow) return;
            _db.Dal.SaveAppConfig(new AppConfig
            {
                AudioFilesBasePath = _audios, MinimumTimePerRecord = 3, MinimumTimePerRecordForSI = 15, TimeTriesReconnect = 10, LineDebounce = 100,
                FileType = "wav", TypeAudiosDirectoryTree = "Ano, Mes, Dia, IP Gravador, Canal", BkpSchedOption = "NaoExecutar", BkpDataOptions = "", DtTransfer = "NaoExecutar", UserViewName = "Leitura"
            });
        }

        public void Dispose()
        {
            _messages.Dispose();
            _db.Dispose();
        }

        protected FrmServerConfig Open()
        {
            var frm = new FrmServerConfig(_db.Dal);
            frm.Show();
            return frm;
        }

        protected static T Get<T>(Form frm, string name) where T : Control
        {
            return (T)frm.Controls.Find(name, true).Single();
        }

        protected static void Save(FrmServerConfig frm)
        {
            typeof(FrmServerConfig).GetMethod("SaveChanges", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, null);
        }

        protected static void Close(FrmServerConfig frm)
        {
            Get<Button>(frm, "btnSave").Enabled = false;
            frm.Dispose();
        }
    }
}
