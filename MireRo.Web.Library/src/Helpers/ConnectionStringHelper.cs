using System.Configuration;

namespace MireRo.Web.Library.Helpers
{
    /// <summary>
    /// The ModeloEF connection string with the decrypted DBPassword put in its {0}.
    /// </summary>
    public static class ConnectionStringHelper
    {
        public static string GetConnectionString()
        {
            var connstring = ConfigurationManager.ConnectionStrings["ModeloEF"].ToString();
            return string.Format(connstring, CryptHelper.GetDecrypt(ConfigurationManager.AppSettings["DBPassword"]));
        }
    }
}
