/*
 * Implements IFAL over FTP: each operation builds a new FtpWebRequest to the stored host with the
 * stored credentials and a path relative to the login folder. Delete and Rename log failures and
 * return normally, Download logs and rethrows, and FileExists turns any WebException into false.
 */
using System;
using System.IO;
using System.Net;
using MireRo.CTI.Interfaces;
using MireRo.RecUtils;

namespace MireRo.CTI
{
    /// <summary>
    /// The ticket files on an FTP server (paths from the user's login folder).
    /// </summary>
    public class FtpAccess : IFAL
    {
        private readonly string _host;
        private readonly string _user;
        private readonly string _password;

        public FtpAccess(string host, string userName, string password)
        {
            _host = host;
            _user = userName;
            _password = password;
        }

        public void Delete(string filepath)
        {
            Run(filepath, WebRequestMethods.Ftp.DeleteFile, "Delete");
        }

        public void Download(string remoteFile, string localFile)
        {
            try
            {
                // The response is obtained before the local file is created, so a failed request
                // leaves no file; an error while copying can leave a partial one, and an existing
                // local file is overwritten.
                using (var response = CreateRequest(remoteFile, WebRequestMethods.Ftp.DownloadFile).GetResponse())
                using (var stream = response.GetResponseStream())
                using (var fileStream = File.Create(localFile))
                {
                    stream.CopyTo(fileStream);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Download");
                throw;
            }
        }

        /// <summary>
        /// Renames the file in its own folder (FtpHandler keeps it there).
        /// </summary>
        public void Rename(string currentFilepath, string newFileName)
        {
            // Only the name part goes to RenameTo, so a newFileName of done/a.txt renames the file
            // to a.txt.
            Run(currentFilepath, WebRequestMethods.Ftp.Rename, "Rename", Path.GetFileName(newFileName));
        }

        public bool FileExists(string filepath)
        {
            try
            {
                // A GetFileSize reply serves as the existence test; the response is disposed
                // without being read.
                using (CreateRequest(filepath, WebRequestMethods.Ftp.GetFileSize).GetResponse())
                    return true;
            }
            catch (WebException ex)
            {
                // a missing file (550) is the usual answer between tickets; any other failure, such as a refused login (530), is logged
                if ((ex.Response as FtpWebResponse)?.StatusCode != FtpStatusCode.ActionNotTakenFileUnavailable)
                    Logger.Error(ex, "FileExists");
                return false;
            }
        }

        private void Run(string filepath, string method, string source, string renameTo = null)
        {
            try
            {
                var request = CreateRequest(filepath, method);
                if (renameTo != null)
                    request.RenameTo = renameTo;
                // Closing the response releases the connection; its content is not needed.
                request.GetResponse().Close();
            }
            catch (Exception ex)
            {
                // Failures are only logged under the caller's name, so callers of Delete and
                // Rename get no sign that the command failed.
                Logger.Error(ex, source);
            }
        }

        private FtpWebRequest CreateRequest(string filepath, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create("ftp://" + _host + "/" + filepath.TrimStart('/'));
            request.Method = method;
            request.Credentials = new NetworkCredential(_user, _password);
            return request;
        }
    }
}
