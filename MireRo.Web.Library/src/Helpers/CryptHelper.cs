using CryptProviderClass;

namespace MireRo.Web.Library.Helpers
{
    /// <summary>
    /// Decrypts the web client's encrypted settings with the provider and key that NinjectWebCommon
    /// uses for DBPassword.
    /// </summary>
    public static class CryptHelper
    {
        public static string GetDecrypt(string texto)
        {
            var crypt = new Crypt(CryptProvider.Rijndael) { Key = "<crypt-key>" };
            return crypt.Decrypt(texto);
        }
    }
}
