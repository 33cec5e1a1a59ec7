using System.Windows.Forms;

namespace MireRo.RecServer.Transfer
{
    public class SelectPath
    {
        /// <summary>
        /// The folder the user picks ("" when cancelled).
        /// </summary>
        public string FileSelect()
        {
            using (var dialog = new FolderBrowserDialog { ShowNewFolderButton = true })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : "";
        }
    }
}
