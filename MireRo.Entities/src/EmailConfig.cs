/*
 * Holds SMTP settings for e-mail alerts. IsValidatedToUse records whether the settings were
 * complete when the object was built.
 */
namespace MireRo.Entities
{
    public class EmailConfig
    {
        public string SmtpServer { get; set; }

        public int SmtpPort { get; set; }

        public string Email { get; set; }

        public string EmailPassword { get; set; }

        public string To { get; set; }

        public bool Ssl { get; set; }

        public bool IsValidatedToUse { get; set; }

        public EmailConfig()
        {
            this.SmtpServer = string.Empty;
            this.SmtpPort = 0;
            this.Email = string.Empty;
            this.EmailPassword = string.Empty;
            this.Ssl = false;
            this.To = string.Empty;
            this.IsValidatedToUse = false;
        }

        /// <summary>
        /// IsValidatedToUse is worked out once, here, and setting the properties later does not
        /// update it.
        /// </summary>
        public EmailConfig(string smtpServer, int smtpPort, string email, string emailPassword, bool ssl, string to = "")
        {
            this.SmtpServer = smtpServer;
            this.SmtpPort = smtpPort;
            this.Email = email;
            this.EmailPassword = emailPassword;
            this.Ssl = ssl;
            // When to is null, empty or whitespace, mail goes back to the sender's own address.
            this.To = !string.IsNullOrWhiteSpace(to) ? to : this.Email;
            // Needs a server name, a port above zero and a password, but Email itself is not
            // checked. For example, port 587 with an empty password gives false.
            this.IsValidatedToUse = !string.IsNullOrWhiteSpace(this.SmtpServer) &&
                                    this.SmtpPort > 0 &&
                                    !string.IsNullOrWhiteSpace(this.EmailPassword);
        }
    }
}
