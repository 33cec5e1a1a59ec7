using System.Drawing;

namespace MireRo.E1.Properties
{
    /// <summary>
    /// The connection status images of UcE1ProviderModule: blank 13x13 placeholders.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap gravadorConectado13x13
        {
            get { return new Bitmap(13, 13); }
        }

        internal static Bitmap gravadorDesconectado13x13
        {
            get { return new Bitmap(13, 13); }
        }
    }
}
