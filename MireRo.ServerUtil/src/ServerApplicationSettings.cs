/*
 * The settings are loaded once, on first use of the class, and written back by Save. No call order
 * is needed, because the static constructor runs before any property is read or set.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace MireRo.ServerUtil
{
    /// <summary>
    /// The server's local settings: the database it uses, read from ServerApplicationSettings.xml
    /// beside the executable. User name and password are kept encrypted, as the DAL decrypts them.
    /// </summary>
    public static class ServerApplicationSettings
    {
        public static string SettingsFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerApplicationSettings.xml"); }
        }

        public static bool UseDataBaseCompact { get; set; }
        public static string DataBaseServer { get; set; }
        public static string DataBaseUserName { get; set; }
        public static string DataBasePassword { get; set; }

        static ServerApplicationSettings()
        {
            // With no file, every property keeps its default: false and null strings.
            if (!File.Exists(SettingsFile)) return;

            var x = XElement.Load(SettingsFile);
            // The explicit XML casts turn a missing element into null, so the flag falls back to
            // false and the strings to null. An element whose text is not a boolean makes the cast
            // throw.
            UseDataBaseCompact = (bool?)x.Element("UseDataBaseCompact") ?? false;
            DataBaseServer = (string)x.Element("DataBaseServer");
            DataBaseUserName = (string)x.Element("DataBaseUserName");
            DataBasePassword = (string)x.Element("DataBasePassword");
        }

        public static void Save()
        {
            // Null strings are written as empty elements, which load back as "" rather than null,
            // and the whole file is replaced each time.
            new XElement("ServerApplicationSettings",
                new XElement("UseDataBaseCompact", UseDataBaseCompact),
                new XElement("DataBaseServer", DataBaseServer ?? ""),
                new XElement("DataBaseUserName", DataBaseUserName ?? ""),
                new XElement("DataBasePassword", DataBasePassword ?? "")).Save(SettingsFile);
        }
    }
}
