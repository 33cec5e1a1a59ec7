/*
 * Fetches a tickets file from a remote location through an IFAL. The source file is renamed there
 * to a timestamped name, downloaded into a local destination directory, then deleted remotely. The
 * constructor fixes the remote directory and file name and splits the name into prefix and
 * extension, which the name building reuses. SetDestinationTicketsDirectory must be called before
 * GetTicketFile, which reports every failure as null.
 */
using System;
using System.IO;
using MireRo.CTI.Interfaces;
using MireRo.RecUtils;

namespace MireRo.CTI
{
    public class FtpHandler : IFileHandler
    {
        private readonly IFAL _fal;
        private readonly IPBX _pbx;
        private readonly string _ticketsPath;
        private readonly string _ticketsFileExtension;
        private string _ticketsFilePath;
        private string _ticketsFileName;
        private string _ticketsFilePrefix;
        private string _destTicketsDirectory;

        public FtpHandler(IFAL fal, IPBX pbx, string ticketsPath, string fileName)
        {
            _fal = fal;
            _pbx = pbx;
            _ticketsPath = ticketsPath;
            // Plain concatenation, so ticketsPath must end with its own separator for the path to
            // be valid.
            _ticketsFilePath = ticketsPath + fileName;
            _ticketsFileName = fileName;
            _ticketsFilePrefix = Path.GetFileNameWithoutExtension(fileName);
            _ticketsFileExtension = Path.GetExtension(fileName);
        }

        public string GetTicketSourceFile()
        {
            return "";
        }

        public string GetNewTicketFileName()
        {
            return "";
        }

        public void SetDestinationTicketsDirectory(string path)
        {
            _destTicketsDirectory = path;
        }

        public bool HasAllSettingsNeeded()
        {
            // Checks only the remote path, file name and IFAL; the destination directory and IPBX
            // are not checked.
            return _ticketsPath != null && !string.IsNullOrWhiteSpace(_ticketsFileName) && _fal != null;
        }

        public string GetTicketFile()
        {
            if (_fal == null)
            {
                Logger.Info("FAL is null.", "FtpHandler");
                return null;
            }
            
            try
            {
                // For file name calls.txt this gives calls_, then the local time as
                // yyyyMMdd_HHmmss, then .txt.
                var fileSuffix = string.Format("{0}_{1}{2}", _ticketsFilePrefix, DateTime.Now.ToString("yyyyMMdd_HHmmss"), _ticketsFileExtension);

                var ftpFile = _ticketsPath + fileSuffix;
                // If SetDestinationTicketsDirectory was never called, Path.Combine throws on the
                // null directory and the catch below returns null.
                var localFilePath = Path.Combine(_destTicketsDirectory, fileSuffix);

                // A missing source file returns null before anything is renamed.
                if (!_fal.FileExists(_ticketsFilePath))
                {
                    return null;
                }

                // Renaming comes first, so the download and the remote delete act on the
                // timestamped name rather than the original one.
                _fal.Rename(_ticketsFilePath, ftpFile);
                _fal.Download(ftpFile, localFilePath);
                _fal.Delete(ftpFile);


                // Success is judged only by the local file existing after the download.
                return File.Exists(localFilePath) ? localFilePath : null;

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "GetFtpTicketFile");
                return null;
            }
        }

        /// <summary>
        /// Asks the IPBX for a name derived from the current prefix, then rebuilds the file name,
        /// path and prefix around it while keeping the original extension.
        /// </summary>
        private void UpdateTicketFileName()
        {
            var fileName = _pbx.GetTicketFileName(_ticketsFilePrefix);

            _ticketsFileName = fileName + _ticketsFileExtension;
            _ticketsFilePath = _ticketsPath + _ticketsFileName;
            _ticketsFilePrefix = fileName;
        }
    }
}
