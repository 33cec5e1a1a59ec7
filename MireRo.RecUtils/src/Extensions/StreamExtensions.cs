using System.IO;

namespace MireRo.RecUtils.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Copies the stream from its current position into the file; an existing file is replaced
        /// when overwrite is true.
        /// </summary>
        public static void SaveToFile(this Stream stream, string fileName, bool overwrite)
        {
            using (var fs = new FileStream(fileName, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
                stream.CopyTo(fs);
        }
    }
}
