/*
 * Holds one E1 row's values in its child controls. The number, name and protocol properties read
 * and write the designer's text boxes and combo box directly, so they only work after
 * InitializeComponent has built them. The database row id lives in a plain field and is never
 * shown on screen. Every change to the name box goes through the TextChanged handler, which strips
 * characters outside the allowed set before the value can be read back.
 */
namespace MireRo.E1
{
    using System;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using MireRo.Resources;

    /// <summary>
    /// UserControl da E1.
    /// </summary>
    public partial class UcE1Provider : UserControl
    {
        /// <summary>
        /// Expressão com os caracteres não permitidos no nome.
        /// </summary>
        private const string REGEX_NAME_RULE = @"[^a-zA-Z0-9 _\-\.]";
        /// <summary>
        /// Guarda o identificador da linha do banco de dados.
        /// </summary>
        private int providerId = 0;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="UcE1Provider"/>.
        /// </summary>
        public UcE1Provider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="UcE1Provider"/>.
        /// </summary>
        /// <param name="provider">Número da E1.</param>
        /// <param name="name">Nome da E1.</param>
        /// <param name="e1Protocol">Protocolo da E1.</param>
        public UcE1Provider(short provider, string name, string e1Protocol)
        {
            // The property setters below write to child controls, so InitializeComponent must run
            // first or they would hit null fields.
            InitializeComponent();
            this.ProviderNumber = provider;
            this.ProviderName = name;
            // A null or blank protocol selects the first list item, so a new row shows "R2D MFC".
            this.E1Protocol = e1Protocol;
        }

        /// <summary>
        /// Prorpiedade com o identificador da linha do banco de dados.
        /// </summary>
        public int ProviderID
        {
            get
            {
                return providerId;
            }
            set
            {
                providerId = value;
            }
        }

        /// <summary>
        /// Prorpiedade com o ProviderNumber.
        /// </summary>
        public short ProviderNumber
        {
            get
            {
                // Parses the read-only box that the setter fills, so the number round-trips
                // through text: 3 is stored as "3" and read back as 3.
                return Convert.ToInt16(txtE1.Text);
            }
            set
            {
                txtE1.Text = value.ToString();
            }
        }

        /// <summary>
        /// Prorpiedade com o ProviderName.
        /// </summary>
        public string ProviderName
        {
            get
            {
                return txtProviderName.Text;
            }
            set
            {
                txtProviderName.Text = value;
            }
        }

        /// <summary>
        /// Prorpiedade com o Protocolo da e1.
        /// </summary>
        public string E1Protocol
        {
            get
            {
                // Returns the selected entry's text, which is the same string form the setter
                // takes.
                return cbE1Protocol.SelectedItem.ToString();
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    cbE1Protocol.SelectedIndex = 0;
                else
                    cbE1Protocol.SelectedItem = value;
            }
        }

        /// <summary>
        /// Remove os caracteres inválidos do nome.
        /// </summary>
        /// <param name="sender">Objeto que gerou o evento.</param>
        /// <param name="e">Argumentos do evento.</param>
        private void txtProviderName_TextChanged(object sender, EventArgs e)
        {
            string before = txtProviderName.Text;
            // Matches anything other than letters, digits, space, underscore, hyphen and dot. For
            // example, "Link#1" matches on the "#".
            bool wasChanged = Regex.IsMatch(before, REGEX_NAME_RULE, RegexOptions.IgnoreCase);
            // Writing Text raises TextChanged again, and that inner call finds nothing to strip
            // and returns early. "Link#1" becomes "Link1".
            txtProviderName.Text = Regex.Replace(before, REGEX_NAME_RULE, "", RegexOptions.IgnoreCase);
            if (!wasChanged)
                return;

            // Replacing the text moves the caret to the start, so it is put back at the end for
            // typing to continue. This step is skipped when nothing was removed.
            txtProviderName.SelectionStart = txtProviderName.Text.Length;
            txtProviderName.ScrollToCaret();
        }

    }
}
