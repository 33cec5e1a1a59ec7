/*
 * Builds Icon objects from an embedded icon resource through the inherited StreamResource. Both
 * properties load the same resource, as a new Icon on each read.
 */
using System.Drawing;

namespace MireRo.Resources
{
    public class Icons : Streams
    {
        public static Icon Default { get { return new Icon(StreamResource("Icons.programaServidor42x42.ico")); } }
        public static Icon programaServidor42x42 { get { return new Icon(StreamResource("Icons.programaServidor42x42.ico")); } }
    }
}
