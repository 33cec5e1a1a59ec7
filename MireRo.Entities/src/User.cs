/*
 * Holds one user of a recording server: a display name, a login name, a password, an email address
 * and a notification flag.
 */
namespace MireRo.Entities
{
    public class User
    {
        int _fenbeVoId;
        int _userId;
        string _name;
        string _username;
        string _password;
        /// <summary>
        /// Email and the flag below are independent, so the flag can be true while Email is null.
        /// </summary>
        string _email;
        bool _receberEmailNotificacao;

        public int FenbeVoID
        {
            get { return _fenbeVoId; }
            set { _fenbeVoId = value; }
        }

        public int UserID
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public bool ReceberEmailNotificacao
        {
            get { return _receberEmailNotificacao; }
            set { _receberEmailNotificacao = value; }
        }

        /// <summary>
        /// Writes each property once through its setter. Only the two IDs end up different from the
        /// field defaults, as -1 instead of 0. The nulls and the false repeat what the fields would
        /// already hold.
        /// </summary>
        public User()
        {
            FenbeVoID    = -1;
            UserID        = -1;
            Name          = null;
            Username      = null;
            Password      = null;
            Email         = null;
            ReceberEmailNotificacao = false; 
        }
    }
}
