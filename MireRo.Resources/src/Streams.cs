using System.Reflection;
using System.IO;

namespace MireRo.Resources
{
    public class Streams
    {
        /// <summary>
        /// Funçăo que retorna uma Stream por meio de seu AssemblyName e suas dependęncias.
        /// </summary>
        protected static Stream StreamResource(string filePath)
        {
            string assembly = Assembly.GetExecutingAssembly().GetName().Name;
            Assembly myAssembly = Assembly.GetExecutingAssembly();

            return myAssembly.GetManifestResourceStream(string.Format("{0}.{1}", assembly, filePath.Trim()));
        }
    }
}
