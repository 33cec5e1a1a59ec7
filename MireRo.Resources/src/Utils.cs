using System.Windows.Forms;

namespace MireRo.Resources
{
    public class Utils
    {
        /// <summary>
        /// Returns the Default Title concatenated with the param with hyphen.
        /// Param: The text that will be appended after the Default Title.
        /// </summary>
        public static string GetDefaultTitle(string param = null)
        {
            return Texts.DefaultTitle + (param != null ? string.Format(" - {0}", param.Trim()) : "");
        }

        /// <summary>
        /// Returns the Default Server Title concatenated with the param with hyphen.
        /// Param: The text that will be appended after the Default Server Title.
        /// </summary>
        public static string GetDefaultServerTitle(string param = null)
        {
            return Texts.DefaultServerTitle + (param != null ? string.Format(" - {0}", param.Trim()) : "");
        }

        /// <summary>
        /// Returns the default messagebox for the application.
        /// Parameters: message (the message to be displayed), caption (the caption of the messagebox), buttons (the options for the user to choose), icon (the icon that will be displayed in the message)
        /// </summary>
        public static DialogResult GetMessageBox(string message, string caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            return MessageBox.Show(message, GetDefaultServerTitle(caption), buttons, icon);
        }
    }
}
