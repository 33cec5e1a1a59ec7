/*
 * Starts the recording server's main window while holding a named mutex in the Global namespace,
 * so only one copy with the same title and file version runs on the machine. A second start shows
 * a message and returns. If access to an existing mutex is refused, or anything else throws, the
 * error is shown only when no command-line arguments were passed, and it is always logged under
 * "Principal".
 */
using System;
using System.Windows.Forms;
using MireRo.RecUtils;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;
using System.Threading;

namespace MireRo.RecServer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool createNew;
            // The executable's file version is passed into the title that names the mutex.
            System.Diagnostics.FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            String productVersion = fileVersionInfo.FileVersion;
            String MainMutexName = "Global\\" + Utils.GetDefaultServerTitle(productVersion);
            try
            {
                // The mutex is created with initial ownership, and createNew comes back false when
                // a mutex of that name already exists in this or another session. A mutex owned by
                // another user's session can throw UnauthorizedAccessException here, which the
                // first catch handles.
                Mutex mutex = new Mutex(true, MainMutexName, out createNew);
                if (!createNew)
                {
                    Utils.GetMessageBox(
                        string.Format("Este programa já está em execução!{0}{0}OBS: O programa pode estar sendo executado na barra de tarefas.", Environment.NewLine),
                        Utils.GetDefaultServerTitle(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmServerMain());
                // Keeps the mutex reachable until the main window closes, so the collector cannot
                // free it during Run and let a second copy start.
                GC.KeepAlive(mutex);
            }
            catch (UnauthorizedAccessException)
            {
                // The message box only appears when the program was started without arguments, but
                // the log line is written either way.
                if (args.Length == 0) Utils.GetMessageBox(String.Format("O '{0}' está em execução em outra sessão!", Utils.GetDefaultServerTitle()), Utils.GetDefaultServerTitle(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Logger.Error(String.Format("O '{0}' está em execução em outra sessão!", Utils.GetDefaultServerTitle()), "Principal");
            }
            catch (Exception ex)
            {
                if (args.Length == 0) Utils.GetMessageBox(ex.Message, Utils.GetDefaultServerTitle(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Logger.Error(ex.ToString(), "Principal");
            }

        }
    }
}
