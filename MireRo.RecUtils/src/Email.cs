/*
 * Sends one plain message per Send call through the configured SMTP server, authenticating as From
 * with Password and using SSL when Ssl is set.
 */
using System.Net;
using System.Net.Mail;

namespace MireRo.RecUtils
{
    /// <summary>
    /// Sends the server's alert e-mails through an SMTP server.
    /// </summary>
    public class Email
    {
        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public bool Ssl { get; set; }
        public string From { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Comma-separated addresses.
        /// </summary>
        public string To { get; set; }

        public void Send(string subject, string body)
        {
            // The client and message are disposed after each send, and any SMTP failure propagates
            // to the caller.
            using (var client = new SmtpClient(SmtpServer, SmtpPort) { EnableSsl = Ssl, Credentials = new NetworkCredential(From, Password) })
            using (var message = new MailMessage(From, To, subject, body))
                client.Send(message);
        }
    }
}
