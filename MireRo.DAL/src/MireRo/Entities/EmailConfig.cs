/*
 * Holds SMTP connection settings and a notification recipient string as mutable properties. The
 * parameterless constructor leaves every property at its default: null strings, port 0 and Ssl
 * false. GetEmailConfig returns that empty form when no row is found or loading fails.
 */
namespace MireRo.Entities
{
    public class EmailConfig
    {
        public EmailConfig()
        {
        }

        public EmailConfig(string smtpServer, int smtpPort, string email, string emailPassword, bool ssl, string emailRecebimentoNotificacoesComSeparador)
        {
            SmtpServer = smtpServer;
            SmtpPort = smtpPort;
            Email = email;
            EmailPassword = emailPassword;
            Ssl = ssl;
            EmailRecebimentoNotificacoesComSeparador = emailRecebimentoNotificacoesComSeparador;
        }

        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public string Email { get; set; }
        public string EmailPassword { get; set; }
        public bool Ssl { get; set; }
        public string EmailRecebimentoNotificacoesComSeparador { get; set; }
    }
}
