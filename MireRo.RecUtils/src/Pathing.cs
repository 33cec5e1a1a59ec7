using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MireRo.RecUtils
{
    public static class Pathing
    {
        /// <summary>
        /// For a path on a mapped network drive ("Z:\..."), the drive's UNC share ("\\server\share");
        /// any other path (no drive letter, a local drive, not Windows) comes back unchanged.
        /// </summary>
        public static string GetUNCPath(string path)
        {
            if (path.Length < 2 || path[1] != ':' || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return path;

            var remoteName = new StringBuilder(1024);
            var length = remoteName.Capacity;
            return WNetGetConnection(path.Substring(0, 2), remoteName, ref length) == 0 ? remoteName.ToString() : path;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);
    }
}
