/*
 * Holds fixed text for window titles, install folder names, an application pool name and resource
 * folder names. Each getter returns a literal, and several properties return identical text.
 */
namespace MireRo.Resources
{
    public class Texts
    {
        /// <summary>
        /// Utils.GetDefaultTitle appends " - " and a trimmed suffix to this value, and with a null
        /// suffix returns it unchanged.
        /// </summary>
        public static string DefaultTitle { get { return "SGA-Soft"; } }
        public static string DefaultServerTitle { get { return "SGA-Soft Server"; } }
        public static string DefaultWebTitle { get { return "SGA-Soft Web"; } }
        public static string DefaultFolder { get { return "callazo"; } }
        public static string InstallationServerFolderName { get { return "SGA-Soft Server"; } }
        /// <summary>
        /// Returns the same text as InstallationServerFolderName, so any comparison of the current
        /// and old names finds them equal.
        /// </summary>
        public static string InstallationServerFolderNameOld { get { return "SGA-Soft Server"; } }
        public static string InstallationWebFolderName { get { return "SGA-Soft Web"; } }
        public static string InstallationWebFolderNameOld { get { return "SGA-Soft Web"; } }
        public static string DefaultPoolName { get { return "SGASoftPool"; } }
        public static string InstallationDBFolderName { get { return "SGA-Soft DB"; } }
        public static string DefaultAudiosFolderName { get { return "Audios"; } }
        public static string ResourcesFolderName { get { return "Resources"; } }
    }
}
