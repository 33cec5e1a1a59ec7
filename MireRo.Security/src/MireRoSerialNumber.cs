namespace MireRo.Security
{
    /// <summary>
    /// The fields of a decrypted activation key (16 chars): the serial number (5) and the hard disk
    /// hash (8) laid as in the counter-key it answers, then the number of activations (2) and the
    /// version (1).
    /// </summary>
    internal class MireRoSerialNumber
    {
        private string _key;

        public string HardDiskHash { get { return _key.Substring(5, 8); } }
        public string NumOfActivations { get { return _key.Substring(13, 2); } }
        public string Version { get { return _key.Substring(15, 1); } }

        public void SetKey(string key)
        {
            _key = key;
        }
    }
}
