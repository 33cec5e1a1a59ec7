using System;
using System.IO;
using CryptProviderClass;
using MireRo.DAL;
using MireRo.Driver.DataAccess;
using MireRo.ServerUtil;
using Xunit;

// The tests share the static ServerApplicationSettings: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MireRo.Tests
{
    /// <summary>
    /// Points the server's settings at a new compact database in a temporary folder and creates it
    /// the way the server does at start.
    /// </summary>
    public sealed class CompactDatabase : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "mirero-tests-" + Guid.NewGuid().ToString("N"));
        public IDAL Dal { get; }

        // the settings file beside the exe, which the configuration window writes, is put back
        private readonly byte[] _settingsFile = File.Exists(ServerApplicationSettings.SettingsFile) ? File.ReadAllBytes(ServerApplicationSettings.SettingsFile) : null;

        public CompactDatabase()
        {
            Directory.CreateDirectory(Folder);
            UseSettings(Path.Combine(Folder, "MireRo.sdf"));
            new Installer().InstallCompact();
            Dal = new DALSqlServer();
        }

        public static void UseSettings(string dataBaseFile)
        {
            var crypt = new Crypt(CryptProvider.Rijndael) { Key = "CRYPT_KEY_PLACEHOLDER" };
            ServerApplicationSettings.UseDataBaseCompact = true;
            ServerApplicationSettings.DataBaseServer = dataBaseFile;
            ServerApplicationSettings.DataBaseUserName = crypt.Encrypt("tests");
            ServerApplicationSettings.DataBasePassword = crypt.Encrypt("tests");
        }

        public void Dispose()
        {
            Dal.Dispose();
            if (_settingsFile != null) File.WriteAllBytes(ServerApplicationSettings.SettingsFile, _settingsFile);
            else File.Delete(ServerApplicationSettings.SettingsFile);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
