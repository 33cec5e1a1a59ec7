// Stand-in for the Windows Script Host COM interop (IWshRuntimeLibrary, wshom.ocx): a shortcut
// that Save() writes as a plain text file (target, icon, description), not a binary .lnk.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new IWshShortcut { FullName = pathLink };
        }
    }

    public class IWshShortcut
    {
        public string FullName { get; set; }
        public string TargetPath { get; set; }
        public string IconLocation { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            File.WriteAllLines(FullName, new[] { "TargetPath=" + TargetPath, "IconLocation=" + IconLocation, "Description=" + Description });
        }
    }
}
