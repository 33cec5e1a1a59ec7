/*
 * Moves a source folder tree into a destination tree by copying each eligible file, deleting the
 * original, and then removing emptied subfolders. CountFiles.CopyFileAndFolder must run first,
 * because it sets the shared cutoff _TimeNow, and CopyFiles moves only files last written before
 * that cutoff. CopyFiles recurses into subfolders on the same instance. Its static counters are
 * shared by all instances and calls. Errors are logged, and some are also shown in a message box,
 * instead of being thrown.
 */
using System;
using System.IO;
using MireRo.RecUtils;
using System.Windows.Forms;
using System.Threading;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;

namespace MireRo.RecServer.Transfer
{
    public class CopyFiles
    {
        public Controller message;
        private string[] _listFiles;
        private string[] _listFolders;
        private string FileName;

        /// <summary>
        /// Counts copies made by this instance since its last pause; because recursion shares the
        /// instance, the 200-copy throttle spans folders.
        /// </summary>
        private int executionsFiles;
        /// <summary>
        /// Running total of files listed in every folder visited, including files later skipped; it
        /// is not reset here.
        /// </summary>
        public static int countListCopy;
        /// <summary>
        /// Running total of files actually copied and deleted.
        /// </summary>
        public static int _countCompareCopy;
        /// <summary>
        /// Counts files skipped as too recent since the folder loop last reset it; a nonzero value
        /// keeps a finished subfolder from being deleted.
        /// </summary>
        public static int _running;

        /// <summary>
        /// Copia todos os arquivos e pastas para o destino.
        /// </summary>
        /// <param name="Path_Source">Diretório de origem.</param>
        /// <param name="Path_Destination">Diretório de destino.</param>
        public void CopyFileAndFolder(string Path_Source, string Path_Destination)
        {
            try
            {
                try
                {
                    // Reset first so that if listing fails with any other exception, the catch
                    // leaves an empty folder list rather than one left by an earlier recursive
                    // call.
                    _listFolders = new string[0];
                    _listFiles = Directory.GetFiles(Path_Source);
                    countListCopy += _listFiles.Length;
                    _listFolders = Directory.GetDirectories(Path_Source);
                }
                catch (DirectoryNotFoundException)
                {
                    // A missing source folder is reported to the user, and this call ends before
                    // any subfolder work.
                    Utils.GetMessageBox("A pasta: " + Path_Source + " não pode ser encontrada");
                    return;
                }

                if (this._listFiles.Length > 0)
                {
                    foreach (string file in _listFiles)
                    {
                        this.FileName = Path.GetFileName(file);
                        // Example: with _TimeNow at 10:00:00, a file written at 10:00:05 is left
                        // in place and counted in _running; so is a file whose creation time is
                        // after its last write.
                        DateTime lastModifiedTime = File.GetLastWriteTime(file);
                        DateTime createTime = File.GetCreationTime(file);

                        //Copia após passar o tempo de trasferencia ou de deslocamento de arquivos no outro server
                        if (CountFiles._TimeNow > lastModifiedTime && lastModifiedTime >= createTime)
                        {
                            string destinationFILE = Path.Combine(Path_Destination, FileName);

                            //Passando a quantidade de arquivos, pausa 1 segundo a trasferência.
                            if (this.executionsFiles == 200)
                            {
                                // The check runs before the copy, so the one-second pause comes
                                // before the 201st copy, and the counter then restarts from 0.
                                Thread.Sleep(1000);
                                this.executionsFiles = 0;
                            }

                            // Overwrites a same-named destination file; the source is deleted only
                            // after the copy returns, so a failed copy leaves the original.
                            File.Copy(file, destinationFILE, true);
                            this.executionsFiles++;
                            File.Delete(file);
                            _countCompareCopy++;
                        }
                        else
                        {
                            _running++;
                        }
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                // An exception in the file loop abandons the rest of this folder's files, but the
                // subfolder loop below still runs.
                Logger.Error(ex, "Não foi possível localizar o arquivo durante a transferência");

                Utils.GetMessageBox("Erro ao transferir o arquivo: " + this.FileName + Environment.NewLine + ". Não foi localizado, realize novamente a transferência.");
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.Error(ex, "O arquivo está sendo utilizado por outro programa.");

                Utils.GetMessageBox("Erro ao transferir o arquivo: " + this.FileName + Environment.NewLine + ". O arquivo está sendo utilizado por outro programa, finalize-o e execute novamente para continuar a transferência.");
            }
            catch (DirectoryNotFoundException ex)
            {
                Logger.Error(ex, "Não foi possível localizar o diretório");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "CopyFiles, execução sem tratamento adequado.");
            }

            if (this._listFolders.Length > 0)
            {
                foreach (string folder in _listFolders)
                {
                    // The destination subfolder keeps the source subfolder's name and is created
                    // if missing before recursing.
                    String name = Path.GetFileName(folder);
                    String dest = Path.Combine(Path_Destination, name);

                    if (!Directory.Exists(dest))
                    {
                        Directory.CreateDirectory(dest);
                    }

                    // The recursive call overwrites _listFiles and _listFolders, but foreach keeps
                    // the array it started with, so this folder's subfolders are still all
                    // visited.
                    CopyFileAndFolder(folder, dest);
                    try
                    {
                        //Deletar diretório só se não tiver arquivos
                        if (_running == 0)
                        {
                            // Directory.Delete without recursion throws IOException if subfolders
                            // remain, and the catch below logs it.
                            string[] list = Directory.GetFiles(folder);
                            if (list.Length == 0)
                                Directory.Delete(folder);
                        }
                        else
                        {
                            // Clears the counter so the next sibling is judged only on its own
                            // skipped files.
                            _running = 0;
                        }
                    }
                    catch (FileNotFoundException ex)
                    {
                        Logger.Error(ex, "A pasta não foi encontrado para exclusão.");
                    }
                    catch (IOException ex)
                    {
                        Logger.Error(ex, "O pasta está sendo utilizado por outro programa.");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "CopyFileAndFolder");
                    }
                }
            }
        }


    }

    /// <summary>
    /// Counts the files under a folder (and its subfolders) written before the count began: the ones CopyFiles moves.
    /// </summary>
    public class CountFiles
    {
        public static DateTime _TimeNow;
        public static int countListFilesTime;

        /// <summary>
        /// Sets the cutoff that CopyFiles compares against, then counts files across all subfolders
        /// written before it; a missing source leaves the count at zero with the new cutoff already
        /// set.
        /// </summary>
        public void CopyFileAndFolder(string Path_Source, string Path_Destination)
        {
            _TimeNow = DateTime.Now;
            countListFilesTime = 0;
            if (!Directory.Exists(Path_Source)) return;
            foreach (var file in Directory.GetFiles(Path_Source, "*", SearchOption.AllDirectories))
                if (File.GetLastWriteTime(file) < _TimeNow) countListFilesTime++;
        }
    }
}
