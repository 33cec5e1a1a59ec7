/*
 * Stores one named setting for a recording server as text, together with its declared type and a
 * description.
 */
namespace MireRo.Entities
{
    public class Config
    {
        private int _fenbeVoId;
        private int _configId;
        private string _name;
        /// <summary>
        /// Value is kept as a string whatever ValueType says, and no conversion or check against
        /// ValueType happens here.
        /// </summary>
        private string _value;
        private string _valueType;
        private string _description;

        /// <summary>
        /// Spelled FenbeVoId here, unlike FenbeVoID on the other records, so code that binds by
        /// property name must use this spelling.
        /// </summary>
        public int FenbeVoId
        {
            get { return _fenbeVoId; }
            set { _fenbeVoId = value; }
        }

        public int ConfigId
        {
            get { return _configId; }
            set { _configId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
