/*
 * Holds one record's import number and four text values in five read-write properties, each
 * storing to and returning its own private field without checks or conversion.
 */
namespace MireRo.Entities.DAO
{
    public class RegisteredCti
    {
        /// <summary>
        /// ImportID reads 0 until it is set, while the four string properties read null until
        /// assigned, because their fields have no initializer.
        /// </summary>
        private int _ImportID = 0;
        private string _TelExchangeName;
        private string _TelExchangeManufacturer;
        private string _TelExchangeModel;
        private string _AccessType;

        public int ImportID
        {
            get { return _ImportID; }
            set { _ImportID = value; }
        }
        public string TelExchangeName
        {
            get { return _TelExchangeName; }
            set { _TelExchangeName = value; }
        }
        public string TelExchangeManufacturer
        {
            get { return _TelExchangeManufacturer; }
            set { _TelExchangeManufacturer = value; }
        }
        public string TelExchangeModel
        {
            get { return _TelExchangeModel; }
            set { _TelExchangeModel = value; }
        }
        public string AccessType
        {
            get { return _AccessType; }
            set { _AccessType = value; }
        }
    }
}
