/*
 * Runs a single shell command on a remote host over SSH on port 22, authenticating with a password
 * and, as a second method, keyboard-interactive prompts answered with the same password.
 */
using System;
using Renci.SshNet;
using MireRo.RecUtils;

namespace MireRo.CTI
{
    [Obsolete]
    public class SshAccess
    {
        private readonly SshClient _sshClient;

        public SshAccess(string ftphost, string userName, string password)
        {
            var authMethodPass = new PasswordAuthenticationMethod(userName, password);
            var authMethodInt = new KeyboardInteractiveAuthenticationMethod(userName);

            var connectionInfo = new ConnectionInfo(ftphost, 22, userName, authMethodPass, authMethodInt);

            authMethodInt.AuthenticationPrompt += (_sender, _e) =>
                {
                    // Any prompt whose text contains "Password:", ignoring case, gets the
                    // password; other prompts are left unanswered.
                    foreach (var prompt in _e.Prompts)
                    {
                        if (prompt.Request.IndexOf("Password:", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            prompt.Response = password;
                        }
                    }
                };

            _sshClient = new SshClient(connectionInfo);
        }

        public void RunCommand(string sshCommand)
        {
            // Connects only when not already connected and disconnects after the command; every
            // exception is logged and swallowed, so callers cannot tell whether the command ran.
            try
            {
                ConnectSsh();

                _sshClient.RunCommand(sshCommand);
                _sshClient.Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SshRunCommand");
            }
        }

        private bool ConnectSsh()
        {
            if (_sshClient.IsConnected)
                return true;

            _sshClient.Connect();

            return _sshClient.IsConnected;
        }
    }
}
