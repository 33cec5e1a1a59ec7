/*
 * Per-session WCF service that reads and writes audio files only inside the audio folder named in
 * the database AppConfig, and hands out database settings read at construction. Every path
 * argument is resolved and checked by GetPathInsideAudioFolder first. Because one instance serves
 * one client session, SetPath stores a checked path that a later SetStream in the same session
 * writes to.
 */
using System;
using System.IO;
using System.Security;
using System.ServiceModel;
using MireRo.DAL;
using MireRo.RecUtils;
using MireRo.RecUtils.Extensions;
using MireRo.ServerUtil;

namespace MireRo.ContractsWCF
{
    /// <summary>
    /// PerSession keeps _path alive between calls from the same client; AddressFilterMode.Any
    /// accepts messages whatever address they were sent to.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, AddressFilterMode = AddressFilterMode.Any)]
    public class MgService : IMgService
    {
        private readonly string _server;
        private readonly string _userName;
        private readonly string _password;

        private string _path = string.Empty;
        private string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// The full path of a file inside the audio folder of this server's AppConfig; any other path is refused.
        /// </summary>
        private static string GetPathInsideAudioFolder(string path)
        {
            // A missing AppConfig leaves folder null, which is refused below just like a blank
            // folder.
            string folder;
            using (var dal = new DALSqlServer())
                folder = dal.GetAppConfig(true)?.AudioFilesBasePath;

            var fullPath = System.IO.Path.GetFullPath(path);
            // The folder loses any trailing slash and gets exactly one separator back, so for
            // folder D:\Audio the path D:\Audio2\x.wav is refused, and D:\Audio\..\x.wav is
            // refused because GetFullPath has already turned it into D:\x.wav.
            if (string.IsNullOrWhiteSpace(folder) ||
                !fullPath.StartsWith(System.IO.Path.GetFullPath(folder).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("O arquivo não está na pasta dos áudios.");

            return fullPath;
        }

        public Stream GetStream(string fileName)
        {
            fileName = GetPathInsideAudioFolder(fileName);
            var uncPath = Pathing.GetUNCPath(fileName);

            //converter para o caminho UNC
            if (fileName != uncPath)
                fileName = System.IO.Path.Combine(uncPath, fileName.Remove(0, 2));

            var ext = System.IO.Path.GetExtension(fileName);
            // Chooses the fallback extension: an extension containing wav falls back to mp3, and
            // any other extension, for example mp3, falls back to wav.
            ext = ext.Contains("wav") ? "mp3" : "wav";

            var otherFileName = System.IO.Path.ChangeExtension(fileName, ext);

            //verifica se a extensão zoiada existe
            if (!File.Exists(fileName) && File.Exists(otherFileName))
            {
                fileName = otherFileName;
            }
            else
            {
                if (!File.Exists(fileName) && !File.Exists(otherFileName))
                {
                    throw new FileNotFoundException("File not found.", fileName);
                }
            }

            //tentar abrir enquanto o arquivo estiver bloqueado
            var retry = true;
            // An IOException, such as another process holding the file, causes another attempt for
            // as long as the file still exists; once the file disappears, FileLoadException is
            // thrown.
            while (retry)
            {
                try
                {
                    var fs = File.OpenRead(fileName);

                    if (fs.CanRead)
                        return fs;

                    retry = false;
                }
                catch (IOException)
                {
                    retry = File.Exists(fileName);
                }
            }

            throw new FileLoadException("File cannot be loaded.", fileName);
        }

        /// <summary>
        /// Must come before SetStream in the same session, because SetStream writes to the path
        /// stored here.
        /// </summary>
        public string SetPath(string path)
        {
            Path = GetPathInsideAudioFolder(path);
            return _path;
        }

        /// <summary>
        /// Saves the incoming stream to the path set by SetPath, disposes the stream, then returns
        /// the MD5 hash of the saved file.
        /// </summary>
        public string SetStream(Stream stream)
        {
            if (stream.CanRead)
            {
                stream.SaveToFile(Path, true);
            }
            else
            {
                throw new Exception("Não foi possível ler a Stream.");
            }

            stream.Dispose();

            var md5 = Utils.GetMd5HashFile(Path);

            return md5;
        }

        public bool UploadFile(string path, byte[] data)
        {
            path = GetPathInsideAudioFolder(path);
            var dir = System.IO.Path.GetDirectoryName(path);

            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // CreateNew throws IOException if the file already exists, so an upload never
            // overwrites an existing file.
            var fs = new FileStream(path, FileMode.CreateNew, FileAccess.Write);

            fs.Write(data, 0, data.Length);
            fs.Close();

            return true;
        }

        public bool TestFileServiceConnectivity()
        {
            return true;
        }

        /// <summary>
        /// Settings are read once for each session instance, and null settings become empty
        /// strings.
        /// </summary>
        public MgService()
        {
            _server = ServerApplicationSettings.DataBaseServer ?? "";
            _userName = ServerApplicationSettings.DataBaseUserName ?? "";
            _password = ServerApplicationSettings.DataBasePassword ?? "";
        }

        public string GetDataBaseServerName()
        {
            return _server;
        }

        public string GetDataBaseUsername()
        {
            return _userName;
        }

        public string GetDataBasePassword()
        {
            return _password;
        }
    }
}
