/*
 * Wraps one of four .NET symmetric ciphers, chosen through the CryptProvider enum and run in CBC
 * mode, to turn UTF-8 strings into Base64 ciphertext and back. Encrypt and Decrypt both derive the
 * cipher key from the Key string through GetKey, then call SetIV before creating their transform,
 * so the same Key string and provider give matching results. GetKey also rewrites the stored Key
 * to a legal length as a side effect.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CryptProviderClass {
    public class Crypt {
        /// <summary>
        /// Records which provider built _algorithm; SetIV branches on it to choose the IV length.
        /// </summary>
        private CryptProvider _cryptProvider;
        private SymmetricAlgorithm _algorithm;
        public string Key { get { return _key; } set { _key = value; } }
        /// <summary>
        /// Starts empty; GetKey replaces it with its truncated or padded form, so Key reads back
        /// changed after any Encrypt or Decrypt call.
        /// </summary>
        private string _key = string.Empty;

        /// <summary>
        /// Gives Rijndael a 16-byte IV to match its 128-bit block, and RC2, DES and TripleDES an
        /// 8-byte IV for their 64-bit blocks; the bytes are identical on every call, which lets
        /// Decrypt reverse Encrypt.
        /// </summary>
        private void SetIV() {

            switch(_cryptProvider) {
                case CryptProvider.Rijndael:
                    _algorithm.IV = new byte[] {
                        0xF, 0x6F, 0x13, 0x2E, 0x35, 0xC2, 0xCD, 0xF9,
                        0x05, 0x46, 0x9C, 0xEA, 0xA8, 0x4B, 0x73, 0xCC
                    };
                    break;
                default:
                    _algorithm.IV = new byte[] { 0xF, 0x6F, 0x13, 0x2E, 0x35, 0xC2, 0xCD, 0xF9 };
                    break;
            } //switch
        } //SetIV

        /// <summary>
        /// Defaults to Rijndael in CBC mode.
        /// </summary>
        public Crypt() {
            _algorithm = new RijndaelManaged();
            _algorithm.Mode = CipherMode.CBC;
            _cryptProvider = CryptProvider.Rijndael;
        } //Crypt

        /// <summary>
        /// A value outside the four named providers leaves _algorithm null, so setting Mode below
        /// throws.
        /// </summary>
        public Crypt(CryptProvider cryptProvider) {
            switch(cryptProvider) {
                case CryptProvider.Rijndael:
                    _algorithm = new RijndaelManaged();
                    _cryptProvider = CryptProvider.Rijndael;
                    break;
                case CryptProvider.RC2:
                    _algorithm = new RC2CryptoServiceProvider();
                    _cryptProvider = CryptProvider.RC2;
                    break;
                case CryptProvider.DES:
                    _algorithm = new DESCryptoServiceProvider();
                    _cryptProvider = CryptProvider.DES;
                    break;
                case CryptProvider.TripleDES:
                    _algorithm = new TripleDESCryptoServiceProvider();
                    _cryptProvider = CryptProvider.TripleDES;
                    break;
            }//switch
            _algorithm.Mode = CipherMode.CBC;
        } //Crypt

        /// <summary>
        /// Fits the key string to the first legal key-size range of the algorithm, measuring eight
        /// bits per character, then derives the key bytes from it.
        /// </summary>
        public virtual byte[] GetKey() {
            PasswordDeriveBytes pdb;
            string salt = string.Empty;
            int validKeyLen;
            int minKeyLen;
            int maxKeyLen;
            int skipKeyLen;
            int origKeyLen;

            //Determine if the provided key is of a valid length. If not,
            //pad it or do whatever else is necessary.
            if(_algorithm.LegalKeySizes.Length > 0) {
                origKeyLen = _key.Length * 8; //key length in bits
                minKeyLen = _algorithm.LegalKeySizes[0].MinSize;
                maxKeyLen = _algorithm.LegalKeySizes[0].MaxSize;
                skipKeyLen = _algorithm.LegalKeySizes[0].SkipSize;

                //If key is too long, truncate it.
                if(origKeyLen > maxKeyLen) {
                    _key = _key.Substring(0, maxKeyLen / 8);
                } //if
                //If key is shorter than max length, we need to
                //determine what to do.
                else if(origKeyLen < maxKeyLen) {
                    if(origKeyLen <= minKeyLen) {
                        // Empty or short keys go to the minimum; for Rijndael, a 10-character key
                        // (80 bits) is padded with '*' to 16 characters.
                        validKeyLen = minKeyLen;
                    } else {
                        // Steps past the current length to the next multiple of the skip size:
                        // with Rijndael's 64-bit step, 20 characters (160 bits) give 160 - 32 + 64
                        // = 192 bits, or 24 characters, and 24 characters already at 192 bits go
                        // to 256.
                        validKeyLen = origKeyLen - (origKeyLen % skipKeyLen) + skipKeyLen;
                    }

                    //Pad the key to a valid length
                    if(origKeyLen < validKeyLen) {
                        _key = _key.PadRight(validKeyLen / 8, '*');
                    }
                } //else if
            } //if

            pdb = new PasswordDeriveBytes(_key, Encoding.UTF8.GetBytes(salt));
            // Asks for one derived byte per key character, so a 16-character key yields a 16-byte,
            // 128-bit key; the fixed empty salt keeps the derivation repeatable between Encrypt
            // and Decrypt.
            return pdb.GetBytes(_key.Length);
        } //GetKey

        public virtual string Encrypt(string plainText) {
            byte[] data = Encoding.UTF8.GetBytes(plainText);
            byte[] keyBytes = GetKey();
            string returnValue;

            _algorithm.Key = keyBytes;
            SetIV();

            ICryptoTransform encryptor = _algorithm.CreateEncryptor();
            MemoryStream memStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write);

            cryptoStream.Write(data, 0, data.Length);
            // Writes the padded final block; without it memStream would lack the last block.
            cryptoStream.FlushFinalBlock();

            byte[] cryptoByteArray = memStream.ToArray();
            returnValue = Convert.ToBase64String(cryptoByteArray, 0, cryptoByteArray.GetLength(0));

            return returnValue;
        } //Encrypt

        public virtual string Decrypt(string cryptoText) {
            // Invalid Base64 throws here, outside the try block.
            byte[] data = Convert.FromBase64String(cryptoText);
            byte[] keyBytes = GetKey();

            _algorithm.Key = keyBytes;
            SetIV();
            ICryptoTransform decryptor = _algorithm.CreateDecryptor();

            // Any exception inside the try, such as a padding error from a wrong key, makes
            // Decrypt return null.
            try {
                //The constructor of the StreamReader is called with a cyrpto stream. This is a
                //Compose Stream: a Stream that carries other streams. In this case the Crypto Stream
                //is carrying the memory stream.......
                MemoryStream memStream = new MemoryStream(data, 0, data.Length);
                CryptoStream cryptoStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read);

                StreamReader reader = new StreamReader(cryptoStream);

                return reader.ReadToEnd();
            } catch { return null; }

        } //Decrypt

    } //Crypt 

    /// <summary>
    /// Selects the algorithm in the Crypt constructor; only Rijndael takes the 16-byte IV branch in
    /// SetIV.
    /// </summary>
    public enum CryptProvider {
        Rijndael,
        RC2,
        DES,
        TripleDES
    }
} //CryptProviderClass
