/*
 * Checks and grants software activation from short keys that use only the characters 0-9 and A-V,
 * each tied to a hash of the disk serial of the system drive. Keys are encoded by mapping each
 * character to a 5-bit value, XORing it with a fixed mask for the key type, and rotating the
 * string one place. Built with a data-access object, the controller loads the stored activation
 * keys, takes the last one as current and sets IsSoftwareActive and E1Enabled from it.
 * GetContraKey turns a serial into a contra key bound to this machine, and ActivateSoftware checks
 * a key against this machine and the stored count before saving it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.Security
{
    internal class ActivationController
    {
        public enum KeyTypeOptions
        {
            SerialNumber,
            ContraKey,
            Key,
        }
        #region Const

        /// <summary>
        /// Both the count carried inside a key and the number of stored activations must stay at or
        /// below this.
        /// </summary>
        const byte MAX_NUMBER_OF_ACTIVATIONS = 2;
        const string XOR_KEY_SN = "V4SAF";
        const string XOR_KEY_COUNTER_KEY = "L5MIS9B71HP3G";
        const string XOR_KEY_KEY = "P1N4EJUT62D80KC2";
        const string REGEX_ALLOWED_CHARS_MASK = @"[^0-9A-V]";

        const int NUMBER_OF_CHARS_IN_SN = 5;

        //13 chars (5 of SN + hash = 8)
        const int NUMBER_OF_CHARS_IN_COUNTER_KEY = 13;

        const int NUMBER_OF_CHARS_IN_KEY = 16;

        #endregion

        #region Properties
        private MireRoSerialNumber _mireRoSerialNumber;
        private Activation _currentActivation;
        private IList<Activation> _activations;
        private IDAL DataAccess { get; set; }
        public bool IsSoftwareActive { get; private set; }
        public bool E1Enabled { get; private set; }

        #endregion

        /// <summary>
        /// Only sets an empty state: IsSoftwareActive stays false and DataAccess is null.
        /// ValidateEncryptedKey, FilterNotAllowedChars and GetContraKey do not use DataAccess.
        /// </summary>
        public ActivationController()
        {
            Initialize();
        }

        public ActivationController(IDAL dataAccess)
        {
            DataAccess = dataAccess;
            // Order matters: Initialize creates the list and the serial object, GetActivationKeys
            // fills them, and CheckSoftwareActivation reads the current activation.
            Initialize();
            GetActivationKeys();
            CheckSoftwareActivation();


        }

        public bool ActivateSoftware(string key)
        {
            key = key.Trim();

            // Decrypting reverses Encrypt, so the key's fields can be read from plain text by
            // MireRoSerialNumber.
            string decryptedKey = Decrypt(KeyTypeOptions.Key, key);
            // verify key fields
            _mireRoSerialNumber.SetKey(decryptedKey);

            string keyHdHash = _mireRoSerialNumber.HardDiskHash;

            // get hdhash
            string hdHash = GetHardDiskHash();

            //compare hdHash
            if (keyHdHash != hdHash) return false;

            // get number of activations
            byte numOfActivations = Convert.ToByte(_mireRoSerialNumber.NumOfActivations);

            // The stored count here comes from the list loaded by the constructor.
            if (!CheckNumberOfActivations(numOfActivations)) return false;


            //write to db required activation
            try
            {
                // The encrypted key, not the decrypted one, is stored, because
                // CheckSoftwareActivation decrypts what it reads back.
                return DataAccess.AddActivationKey(key);
            }
            catch (Exception ex)
            {
                Logger.Verbose(ex.ToString(), "FailToActivate");
                return false;
            }
        }

        /// <summary>
        /// Checks only the length for the key type and the character set. It does not decrypt the
        /// key or check its fields.
        /// </summary>
        public bool ValidateEncryptedKey(KeyTypeOptions keyType, string serial)
        {
            serial = serial.Trim();
            switch (keyType)
            {
                case KeyTypeOptions.SerialNumber:
                    if (serial.Length != NUMBER_OF_CHARS_IN_SN)
                    {
                        return false;
                    }
                    break;
                case KeyTypeOptions.ContraKey:
                    if (serial.Length != NUMBER_OF_CHARS_IN_COUNTER_KEY)
                    {
                        return false;
                    }
                    break;
                case KeyTypeOptions.Key:
                    if (serial.Length != NUMBER_OF_CHARS_IN_KEY)
                    {
                        return false;
                    }
                    break;

            }

            //Verify string has only valid chars.
            if (serial != FilterNotAllowedChars(serial))
            {
                return false;
            }

            return true;
        }

        public string FilterNotAllowedChars(string text)
        {
            Regex rgx = new Regex(REGEX_ALLOWED_CHARS_MASK);
            return rgx.Replace(text, "");
        }

        public string GetContraKey(string text)
        {
            // The serial is decrypted with the serial-number mask, then re-encrypted with the
            // contra-key mask once the disk hash is appended.
            string serial = Decrypt(KeyTypeOptions.SerialNumber, text.Trim());
            string decryptedContraSerial = GetDecryptedContraKey(serial);

            string contraKey = Encrypt(KeyTypeOptions.ContraKey, decryptedContraSerial);

            return contraKey;
        }

        #region Private
        private void Initialize()
        {
            _currentActivation = null;
            _activations = new List<Activation>();
            _mireRoSerialNumber = new MireRoSerialNumber();
        }

        private void GetActivationKeys()
        {
            try
            {
                _activations = DataAccess.GetActivationKeys();
                // The last stored key counts as the current activation. If loading throws, the
                // list stays empty and the software reads as inactive.
                _currentActivation = _activations.Any() ? _activations.Last() : null;

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "GetActivationKey");
            }
        }

        private void CheckSoftwareActivation()
        {
            if (_currentActivation == null)
            {
                IsSoftwareActive = false;
                return;
            }
            try
            {
                string key = Decrypt(KeyTypeOptions.Key, _currentActivation.ActivationKey);

                _mireRoSerialNumber.SetKey(key);
                string hardDiskHash = _mireRoSerialNumber.HardDiskHash;

                string hdHash = GetHardDiskHash();
                byte numOfActivations = Convert.ToByte(_mireRoSerialNumber.NumOfActivations);

                // Both rules must hold: the key's count and the stored count are within the limit,
                // and the key was issued for this disk.
                IsSoftwareActive = CheckNumberOfActivations(numOfActivations) && hdHash == hardDiskHash;

                // E1Enabled is only set on this path, so it stays false with no activation or when
                // decoding throws.
                E1Enabled = _mireRoSerialNumber.Version == "1";

            }
            catch (Exception)
            {
                IsSoftwareActive = false;
            }

        }

        private bool CheckNumberOfActivations(byte numOfActivations)
        {
            return numOfActivations <= MAX_NUMBER_OF_ACTIVATIONS && _activations.Count <= MAX_NUMBER_OF_ACTIVATIONS;
        }
        /// <summary>
        /// 1. Xor
        /// The clear value is XOR'ed against the key of the given key type.
        /// 2. Then all the cipher will be cycled to the Left where the first 
        /// character will be sent to be the last character.
        /// </summary>
        private string Encrypt(KeyTypeOptions keyType, string text)
        {
            // Encrypt and Decrypt undo each other: Encrypt XORs then rotates left, Decrypt rotates
            // right then XORs. For the same key type, Decrypt(Encrypt(x)) returns x.
            string xoredText = ApplyXorMask(keyType, text.Trim());
            string cycledText = ShiftCharsToLeft(xoredText);

            return cycledText;
        }

        private string Decrypt(KeyTypeOptions keyType, string serial)
        {
            serial = serial.Trim();

            string rightShiftChars = ShiftCharsToRight(serial);
            string decryptedText = ApplyXorMask(keyType, rightShiftChars);

            return decryptedText;
        }

        private string GetDecryptedContraKey(string decryptedSerial)
        {
            string hardDiskHash = GetHardDiskHash();
            Logger.Verbose(string.Format("HdHash:{0}", hardDiskHash), "GetDecryptedContraKey");
            return string.Format("{0}{1}", decryptedSerial, hardDiskHash);
        }

        private string GetHardDiskHash()
        {
            string hardDiskSerial = GetHardDiskSerialNumber();
            return CreateHashBySum(hardDiskSerial);
        }

        private string GetHardDiskSerialNumber()
        {
            // For a system directory on drive C this gives "C:\", trimmed to "C:" to match the
            // Win32_LogicalDisk DeviceID.
            string rootPath = Path.GetPathRoot(Environment.SystemDirectory);
            if (string.IsNullOrWhiteSpace(rootPath)) return null;

            rootPath = rootPath.TrimEnd('\\');

            using (ManagementObjectSearcher partitionSearcher =
                new ManagementObjectSearcher("ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" + rootPath + "'} " + "WHERE ResultClass=Win32_DiskPartition"))
            {
                // Only the first partition of the system volume and the first disk drive found for
                // it are used. If there are none, null is returned.
                foreach (ManagementObject partition in partitionSearcher.Get())
                {
                    using (ManagementObjectSearcher driveSearcher =
                        new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] +
                                                     "'} " + "WHERE ResultClass=Win32_DiskDrive"))
                    {
                        foreach (ManagementObject drive in driveSearcher.Get())
                        {
                            string serialNUmber = drive["SerialNumber"] == null ? null : drive["SerialNumber"].ToString();

                            if (serialNUmber == null) Logger.Verbose("Serial is null", "Serial");

                            return serialNUmber;
                        }
                    }
                    break;
                }
            }

            return null;
        }

        private string CreateHashBySum(string text)
        {
            // A null or blank serial, as when no drive is found, gives an empty hash, which will
            // not equal a hash carried in a key.
            if (string.IsNullOrWhiteSpace(text)) return string.Empty;

            //parse serial number in 8 long words
            List<char[]> splitsByWord = new List<char[]>();
            // Cuts the text into 8-character words, the last one possibly shorter. The loop stops
            // once one character or none is left.
            do
            {
                var length = text.Length >= 8 ? 8 : text.Length;
                splitsByWord.Add(text.Substring(0, length).ToArray());
                text = text.Remove(0, length);

            } while (text.Length > 1);


            byte[] hash = new byte[8];
            //sum the words vertically
            // s1c1+s2c1+...+snc1
            for (int x = 0; x < 8; x++)
            {
                int colSum = 0;
                foreach (char[] words in splitsByWord)
                {
                    // Only the last word can be shorter than 8, so stopping at it ends that
                    // column's sum.
                    if (x >= words.Length)
                    {
                        break;
                    }

                    colSum += words[x];
                }
                colSum &= 0x0F;
                colSum += colSum > 9 ? 0x37 : 0x30;
                hash[x] = Convert.ToByte(colSum);
            }

            return Encoding.ASCII.GetString(hash);
        }

        private byte[] ConvertToBase32(string text)
        {
            char[] charArray = text.ToCharArray();
            byte[] newValue = new byte[text.Length];
            for (int i = 0; i < charArray.Length; i++)
            {
                // Maps '0'-'9' to 0-9 and 'A'-'V' to 10-31. For example, 'A' is 0x41-0x30=17,
                // minus 7 gives 10, and 'V' gives 31.
                byte p = Convert.ToByte(charArray[i] - 0x30);
                if (p > 9) p -= 0x07;
                newValue[i] = p;
            }
            return newValue;
        }

        private string ConvertToAsciiFromBase32(byte[] text)
        {
            byte[] newValue = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                // The reverse of ConvertToBase32: 10 becomes 0x3A, above 0x39, so adding 7 gives
                // 0x41, 'A'.
                byte p = Convert.ToByte(text[i] + 0x30);
                if (p > 0x39) p += 0x07;
                newValue[i] = p;
            }
            return Encoding.ASCII.GetString(newValue);
        }

        private string ApplyXorMask(KeyTypeOptions keyType, string text)
        {
            byte[] xorKey = new byte[0];

            switch (keyType)
            {
                case KeyTypeOptions.SerialNumber:
                    xorKey = ConvertToBase32(XOR_KEY_SN);
                    break;
                case KeyTypeOptions.ContraKey:
                    xorKey = ConvertToBase32(XOR_KEY_COUNTER_KEY);
                    break;
                case KeyTypeOptions.Key:
                    xorKey = ConvertToBase32(XOR_KEY_KEY);
                    break;

            }

            byte[] textByteArray = ConvertToBase32(text);
            byte[] decryptedSerial = new byte[textByteArray.Length];

            // Each text value is XORed with the mask value at the same position. Two values in
            // 0-31 XOR to a value in 0-31, so the output stays in 0-9A-V, e.g. 5 ^ 10 = 15, which
            // is 'F'.
            for (int i = 0; i < textByteArray.Length; i++)
            {
                var value = textByteArray[i] ^ xorKey[i];
                decryptedSerial[i] = Convert.ToByte(value);
            }
            return ConvertToAsciiFromBase32(decryptedSerial);
        }

        /// <summary>
        /// Rotates one place left, so the first character moves to the end: "ABC" becomes "BCA".
        /// </summary>
        private string ShiftCharsToLeft(string value)
        {
            char[] charArray = value.ToCharArray();
            byte[] modifiedValue = new byte[charArray.Length];

            for (int i = 0; i < charArray.Length; i++)
            {
                char ch = charArray[i];
                if (i > 0)
                    modifiedValue[i - 1] = (byte)ch;
                else
                    modifiedValue[modifiedValue.Length - 1] = (byte)ch;
            }
            return Encoding.ASCII.GetString(modifiedValue);
        }

        /// <summary>
        /// Rotates one place right, so the last character moves to the front: "BCA" becomes "ABC",
        /// which undoes ShiftCharsToLeft.
        /// </summary>
        private string ShiftCharsToRight(string value)
        {
            char[] charArray = value.ToCharArray();
            byte[] modifiedValue = new byte[charArray.Length];

            for (int i = 0; i < charArray.Length; i++)
            {
                char ch = charArray[i];
                if (i < charArray.Length - 1)
                    modifiedValue[i + 1] = (byte)ch;
                else
                    modifiedValue[0] = (byte)ch;
            }
            return Encoding.ASCII.GetString(modifiedValue);
        }
        #endregion
    }
}
