/*
 * Picks up ticket files from a source folder and moves them into a destination folder under a
 * timestamped name. The constructor stores a file name or wildcard pattern, and SetFields splits
 * it into a base name, an extension and a remembered pattern. GetTicketFile checks that the
 * current file exists, resolving a wildcard to a concrete match. It then renames or copies the
 * file in place with a timestamp and moves the result. SetDestinationTicketsDirectory must be
 * called before GetTicketFile, or the final move fails and null is returned.
 */
using MireRo.DAL;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using Renci.SshNet;
using MireRo.RecUtils;
using MireRo.CTI.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MireRo.CTI
{
    class FileHandler : IFileHandler
    {
        private string _path;
        private string _fullFilePath;
        private string _fileExtension;
        private string _filename;        
        private string _destTicketsDirectory;        
        private string _ticketSourceFile = "";
        private string _newNameTicketFile = "";
        /// <summary>
        /// Base name and extension of the pattern given at construction, for example "ticket*" and
        /// ".csv". They are kept so a search can run again after _filename has been replaced by a
        /// concrete match.
        /// </summary>
        private string _fileNamePrefix = "";
        private string _fileExtensionPrefix = "";
        private bool _isToKeepSourceFile = false;
        private CtiImportSettings.EnumOrderFilesBy _enumOrderFilesBy;

        public FileHandler(string path, string filename, CtiImportSettings.EnumOrderFilesBy enumOrderFilesBy = CtiImportSettings.EnumOrderFilesBy.Name)
        {
            _enumOrderFilesBy = enumOrderFilesBy;
            SetFields(path, filename, filename);
        }

        /// <summary>
        /// Fields are rebuilt from a name. When no name is given, GetFile supplies the first file
        /// matching the current pattern. The prefix fields change only when a non-blank
        /// fileNamePrefix is passed, so calls without it keep the original pattern.
        /// </summary>
        private void SetFields(string path, string filename, string fileNamePrefix = null)
        {
            if (string.IsNullOrEmpty(filename))
                filename = GetFile(path);

            _path = path;
            _filename = Path.GetFileNameWithoutExtension(filename);
            _fullFilePath = Path.Combine(path, filename);
            _fileExtension = Path.GetExtension(filename);
            _fileNamePrefix = !string.IsNullOrWhiteSpace(fileNamePrefix) ? Path.GetFileNameWithoutExtension(fileNamePrefix) : _fileNamePrefix;
            _fileExtensionPrefix = !string.IsNullOrWhiteSpace(fileNamePrefix) ? Path.GetExtension(fileNamePrefix) : _fileExtensionPrefix;
        }

        public string GetFile(string path)
        {
            try
            {
                var db = new DALSqlServer();

                // The search pattern prefers the current name and extension and falls back to the
                // stored prefix parts. For example, with _filename "ticket*" and _fileExtension
                // ".csv" the pattern is "ticket*.csv".
                string fileReference = string.Format("{0}{1}",
                (!string.IsNullOrWhiteSpace(_filename) ? _filename : (!string.IsNullOrWhiteSpace(_fileNamePrefix) ? _fileNamePrefix : "")),
                (!string.IsNullOrWhiteSpace(_fileExtension) ? _fileExtension : (!string.IsNullOrWhiteSpace(_fileExtensionPrefix) ? _fileExtensionPrefix : "")));

                List<string> lstFiles;
                switch (_enumOrderFilesBy)
                {
                    case CtiImportSettings.EnumOrderFilesBy.CreationTime:
                        lstFiles = new DirectoryInfo(path).GetFiles(fileReference).OrderBy(E => E.CreationTime).ToList<FileInfo>().ConvertAll(P => P.Name);
                        break;
                    case CtiImportSettings.EnumOrderFilesBy.LastWriteTime:
                        lstFiles = new DirectoryInfo(path).GetFiles(fileReference).OrderBy(E => E.LastWriteTime).ToList<FileInfo>().ConvertAll(P => P.Name);
                        break;
                    default:
                        lstFiles = new DirectoryInfo(path).GetFiles(fileReference).OrderBy(E => E.Name).ToList<FileInfo>().ConvertAll(P => P.Name);
                        break;
                }
                
                // Only the first file in the chosen order is used. An empty string means there was
                // no match, and errors also return empty.
                var filename = lstFiles.FirstOrDefault() ?? string.Empty;

                return filename;
            }
            catch (Exception ex)
            {
                Logger.Info(ex.Message, "FileHandler.GetFiles");
                Logger.SaveLog(ex.Message, "E1 - File");
                return string.Empty;
            }
            
        }

        public string GetTicketFile()
        {            
            // When the file is missing, fields are re-resolved from the pattern so the next call
            // can find a newly arrived file, but this call returns null.
            if (!FileExists())
            {
                SetFields(_path, GetFile(_path));
                return null;
            }

            // This is recorded before renaming, so GetTicketSourceFile returns the name the file
            // had when it was found.
            _ticketSourceFile = _filename + _fileExtension;

            var newFilepath = RenameFile();
            _newNameTicketFile = Path.GetFileName(newFilepath);

            if (newFilepath == null)
                return null;

            return MoveFile(newFilepath);
        }

        /// <summary>
        /// Callers use this to check that source path, file name and destination folder are all set
        /// before GetTicketFile.
        /// </summary>
        public bool HasAllSettingsNeeded()
        {
            return !string.IsNullOrWhiteSpace(_path) &&
                   !string.IsNullOrWhiteSpace(_filename) &&
                   !string.IsNullOrWhiteSpace(_destTicketsDirectory);
        }

        public void SetDestinationTicketsDirectory(string path)
        {
            _destTicketsDirectory = path;
        }

        public string GetTicketSourceFile()
        {
            return _ticketSourceFile;
        }

        public string GetNewTicketFileName()
        {
            return _newNameTicketFile;
        }

        #region Private Methods

        private bool FileExists()
        {
            if (string.IsNullOrWhiteSpace(_path))
            {
                Logger.Info("Invalid path", "TicketFileAccess");
                return false;
            }
            if (string.IsNullOrWhiteSpace(_filename))
            {
                Logger.Info("Invalid filename", "TicketFileAccess");
                return false;
            }
            
            if (!Directory.Exists(_path))
            {
                Logger.Info(string.Format("Path '{0}' doesn't exist.", _path), "TicketFileAccess");
                return false;
            }

            bool exists = false;
            if (string.IsNullOrEmpty(_filename))
                exists = Directory.GetFiles(_path).Any();
            else if (_filename.IndexOf("*") >= 0)
            {
                exists = Directory.GetFiles(_path, _filename + _fileExtension).Any();
                if (exists)
                    SetFields(_path, GetFile(_path));
            }
            else
                exists = File.Exists(_fullFilePath);

            if (!exists)
                Logger.Info(string.Format("File '{0}' doesn't exist.", _fullFilePath), "TicketFileAccess");
            return exists;
        }

        /// <summary>
        /// The file keeps its name and goes into the destination folder. If that folder is unset,
        /// Path.Combine throws; the exception is logged and null is returned.
        /// </summary>
        private string MoveFile(string filepath)
        {
            if (string.IsNullOrWhiteSpace(filepath))
                return null;

            if (!File.Exists(filepath))
                return null;
            
            try
            {
                string file = Path.GetFileName(filepath);
                string dest = Path.Combine(_destTicketsDirectory, file);

                File.Move(filepath, dest);
                return dest;
            }
            catch (Exception e)
            {
                Logger.Error(e, "FileHandler");
                return null;
            }
            
        }
                
        private string RenameFile()
        {
            var dirDest = _path;
            // The timestamp is inserted before the extension, so "calls.csv" becomes
            // "calls_yyyyMMdd_HHmmss.csv" in the same folder.
            var nameDest = _filename + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + _fileExtension;
            var filename = Path.Combine(dirDest, nameDest);

            // Failed attempts, such as a file still locked by its writer, are retried until five
            // seconds have passed, and then null is returned.
            DateTime timeout = DateTime.Now.AddSeconds(5.0);
            do
            {
                try
                {
                    var db = new DALSqlServer();

                    // A database setting decides whether the original stays in place as a copy or
                    // is moved away.
                    if (db.IsToKeepSourceFile())
                        File.Copy(_fullFilePath, filename);
                    else
                        File.Move(_fullFilePath, filename);

                    // _filename is reset to the stored pattern so the next FileExists call
                    // searches for a new file instead of the one just handled.
                    _filename = !string.IsNullOrWhiteSpace(_fileNamePrefix) ? _fileNamePrefix : "";
                    return filename;
                }
                catch (Exception ex)
                {
                    Logger.Info(ex.Message, "E1 - File");
                }
            }
            while (timeout > DateTime.Now);
            return null;
        }

        #endregion

    }
}
