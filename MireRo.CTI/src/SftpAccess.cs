using System;
using System.IO;
using Renci.SshNet;
using Renci.SshNet.Common;
using MireRo.CTI.Interfaces;
using MireRo.RecUtils;

namespace MireRo.CTI
{
    public class SftpAccess : IFAL, IDisposable
    {
        private SftpClient _sftpClient;

        private SshClient _sshClient;

        private readonly string _host;

        private readonly string _user;

        private readonly string _password;

        private string _commandSafeRenameFile;

        public string CommandSafeRenameFile
        {
            get
            {
                return _commandSafeRenameFile;
            }
            set
            {
                _commandSafeRenameFile = value;
                ConnectSsh();
            }
        }

        public SftpAccess(string host, string userName, string password)
        {
            _host = host;
            _user = userName;
            _password = password;
            CreateSftpClient();
            CreateSshClient();
        }

        /// <summary>
        /// Delete the file from the SFTP system.
        /// </summary>
        /// <param name="filepath">Path and Filename</param>
        public void Delete(string filepath)
        {
            try
            {
                ConnectSftp();
                _sftpClient.Delete(filepath);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Delete");
            }
        }

        /// <summary>
        /// Download a remote file from server to local file.
        /// </summary>
        /// <param name="remoteFile">Remote file path to download</param>
        /// <param name="localFileName">Local file path of the downloaded file</param>
        public void Download(string remoteFile, string localFileName)
        {
            try
            {
                ConnectSftp();

                using (FileStream fileStream = File.Create(localFileName))
                {
                    _sftpClient.DownloadFile(remoteFile, fileStream);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Download");
                throw;
            }

        }

        /// <summary>
        /// Rename existing remote file to a new name
        /// </summary>
        /// <param name="currentFilepath">Current file path and name</param>
        /// <param name="newFileName">New file path and name</param>
        public void Rename(string currentFilepath, string newFileName)
        {
            try
            {
                ConnectSftp();
                _sftpClient.RenameFile(currentFilepath, newFileName);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Rename");
            }
        }

        /// <summary>
        /// Check if remote file exists
        /// </summary>
        /// <param name="filepath">File path and name</param>
        /// <returns></returns>
        public bool FileExists(string filepath)
        {
            try
            {
                ConnectSftp();
                var ret = _sftpClient.Exists(filepath);
                if (!ret)
                {
                    //renomeando novamente. em algumas intervenções o rename anterior não foi percebido pelo acesso sftp
                    //logo, o arquivo de origem ser novamente realizado novamente.
                    //dessa forma o arquivo de origem só será consultado se caso o arquivo de origem ainda estiver presente, logo o rename anterior não funcionou
                    RunCommandSafeRenameFile();
                }
                ret = _sftpClient.Exists(filepath);
                return ret;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Rename");
            }

            return false;
        }

        private bool ConnectSftp()
        {
            if (_sftpClient.IsConnected)
                return true;

            _sftpClient.Connect();

            return _sftpClient.IsConnected;
        }

        private bool ConnectSsh()
        {
            if (_sshClient.IsConnected)
                return true;

            _sshClient.Connect();

            return _sshClient.IsConnected;
        }

        private void CreateSftpClient()
        {
            ConnectionInfo connectionInfo = GetConnectionInfo();
            _sftpClient = new SftpClient(connectionInfo);
            _sftpClient.Connect();
        }

        private void CreateSshClient()
        {            
            ConnectionInfo connectionInfo = GetConnectionInfo();
            _sshClient = new SshClient(connectionInfo);
        }

        private ConnectionInfo GetConnectionInfo()
        {
            PasswordAuthenticationMethod password = new PasswordAuthenticationMethod(_user, _password);
            KeyboardInteractiveAuthenticationMethod keyboardAuthentication = new KeyboardInteractiveAuthenticationMethod(_user);

            ConnectionInfo conexionInfo = new ConnectionInfo(_host, 22, _user, password, keyboardAuthentication);

            keyboardAuthentication.AuthenticationPrompt += new EventHandler<AuthenticationPromptEventArgs>((_sender, _e) =>
            {
                foreach(AuthenticationPrompt prompt in _e.Prompts)
                {
                    if (prompt.Request.IndexOf("Password:", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        prompt.Response = _password;
                    }
                }
            });

            return conexionInfo;
        }

        private void RunCommandSafeRenameFile()
        {
            if (string.IsNullOrWhiteSpace(CommandSafeRenameFile))
                return;

            if (!ConnectSsh())
            {
                return;
            }

            var cmd = _sshClient.RunCommand(CommandSafeRenameFile);
            Logger.Info("SshCmd: " + CommandSafeRenameFile, "SshClient");
            Logger.Info("SSH Command result: " + cmd.Result, "SshClient");
            return;
        }

        public void Dispose()
        {
            _sftpClient?.Dispose();
            _sshClient?.Dispose();
        }

    }
}
