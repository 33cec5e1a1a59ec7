/*
 * Removes ticket files older than 31 days from a folder, recognising them by a name prefix, an
 * extension and a timestamp embedded in the file name.
 */
using MireRo.RecUtils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MireRo.CTI
{
    internal class HandleTicketFiles
    {
        private string _fullFilesPath;
        private string _filesPrefix;
        private string _filesExtension;

        /// <summary>
        /// Responsável por buscar o arquivo de registro detalhado das chamadas (CDR)
        /// </summary>
        /// <param name="filesPath">Caminho onde os arquivos CDR serão buscados</param>
        /// <param name="fileNameWithoutDateTime">Nome do arquivo a ser lido sem a data e hora</param>
        internal HandleTicketFiles(string filesPath, string fileNameWithoutDateTime) {
            // A relative filesPath is resolved against the application's base directory;
            // Path.Combine keeps an absolute one as given.
            _fullFilesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filesPath);
            // For a template such as "ticket.txt", the prefix is "ticket" and the extension is
            // ".txt".
            _filesPrefix = Path.GetFileNameWithoutExtension(fileNameWithoutDateTime);
            _filesExtension = Path.GetExtension(fileNameWithoutDateTime);
        }

        internal void DeleteOldFiles() {
            IList<string> fileList = Directory.GetFiles(_fullFilesPath, "*" + _filesExtension);
            fileList = fileList.OrderBy(n => n).ToList();

            foreach(string file in fileList.Where(f => f.EndsWith(_filesExtension) && Path.GetFileName(f).StartsWith(_filesPrefix))) {
                string fileNameWithOutExtension = Path.GetFileNameWithoutExtension(file);
                if (string.IsNullOrEmpty(fileNameWithOutExtension)) continue;

                // A name like prefix_yyyyMMdd-HHmmss loses its prefix and underscore, and both
                // separators become spaces, leaving "yyyyMMdd HHmmss" text for the parse below;
                // names that do not parse are skipped.
                string dateTime = fileNameWithOutExtension.Replace(_filesPrefix + "_", "");
                dateTime = dateTime.Replace("-", " ").Replace("_", " ");

                DateTime dateFileTime;
                if (!DateTime.TryParseExact(dateTime, "yyyyMMdd HHmmss", null, System.Globalization.DateTimeStyles.None, out dateFileTime)) continue;
                // Files stamped within the last 31 days of local time are kept.
                if (dateFileTime > DateTime.Now.AddDays(-31)) {
                    continue; // próximo arquivo
                }

                try {
                    File.Delete(file);
                } catch(Exception exc) {
                    string message = "Fail to delete: " + file + Environment.NewLine + exc.ToString();
                    Logger.Info(message, "DeleteOldTicketFile");
                }
            }
        }
    }
}
