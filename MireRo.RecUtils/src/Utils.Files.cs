using System;
using System.IO;
using System.Security.Cryptography;

namespace MireRo.RecUtils
{
    public static partial class Utils
    {
        /// <summary>
        /// MD5 of a file's bytes as lower-case hex.
        /// </summary>
        public static string GetMd5HashFile(string fileName)
        {
            using (var md5 = MD5.Create())
            using (var fs = File.OpenRead(fileName))
                return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "").ToLowerInvariant();
        }
    }
}
