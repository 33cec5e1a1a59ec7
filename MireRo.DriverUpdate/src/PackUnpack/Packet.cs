using System;

namespace MireRo.DriverUpdate.PackUnpack
{
    public abstract class Packet
    {
        #region Variable
        private const int _header_lenght = 6;

        // Header
        /// <summary>
        /// Star byte, fixed to 0x0C (12)
        /// </summary>
        private byte _startCode = 0;

        /// <summary>
        /// Function will be different to DPA/TCP
        /// </summary>
        private byte _Function = 0;

        [Obsolete]
        private byte _Version = 0;

        /// <summary>
        /// Must be declared here for Deserialize method, calculated by Data Length
        /// </summary>
        private short _DataLenght = 0;

        /// <summary>
        /// Used even for DPA/TCP
        /// </summary>
        private byte _CheckSumHeader = 0;

        // Data
        /// <summary>
        /// Calculated by Deserialize, used to Serialize. Function determine which buffer should be used.
        /// </summary>
        private byte[] _Data = new byte[0];

        /// <summary>
        /// Calculated by Deserialize to check data validation, used to Serialize. Data must be declared even when the content is empty.
        /// </summary>
        private byte _CheckSumData = 0;
        #endregion

        #region Properties
        // Header
        /// <summary>
        /// Star byte, fixed to 0x0C (12)
        /// </summary>
        public virtual byte StartCode { get { return _startCode; } set { _startCode = value; } }
        /// <summary>
        /// Function will be different to DPA/TCP
        /// </summary>
        public virtual byte Function { get { return _Function; } set { _Function = value; } }

        [Obsolete]
        public virtual byte Version { get { return _Version; } set { _Version = value; } }
        /// <summary>
        /// Calculated by Data Length
        /// </summary>
        public virtual short DataLenght { get { return (short)(_Data != null ? _Data.Length : 0); }  }
        /// <summary>
        /// Used even for DPA/TCP
        /// </summary>
        public virtual byte CheckSumHeader { get { return _CheckSumHeader; } set { _CheckSumHeader = value; } }

        // Data
        /// <summary>
        /// Used to Serialize. Function determine which buffer should be used.
        /// </summary>
        public virtual byte[] Data { get { return _Data; } set { _Data = value; } }
        /// <summary>
        /// Used to Serialize to check data validation. Data must be declared even when the content is empty.
        /// </summary>
        public virtual byte CheckSumData { get { return _CheckSumData; } set { _CheckSumData = value; } }
        #endregion

        #region Functions
        public virtual short ContentLength => (short)(DataLenght + _header_lenght + (DataLenght > 0 ? 1 : 0));

        /// <summary>
        /// This function create the byte array of a packet
        /// </summary>
        /// <returns></returns>
        public virtual byte[] Serialize()
        {
            try
            {
                // Size of each type of 'Packet'
                //      PCO/PCT     PFI
                // * 1  SC          SC
                // * 1  Function    Function
                // * 1  Version     Version
                // * 2  DataLength  DataLength
                // * 1  SumHeader   SumHeader
                //      Data        Data
                //      SumData     SumData
                
                int opt = DataLenght > 0 ? 1 : 0;                       // If there's Data, SumData must be added

                byte[] rBuffer = new byte[ _header_lenght + DataLenght + opt];
                int index = 0;

                // Content Header
                rBuffer[index++] = StartCode;                               //      * 1 Start Char
                rBuffer[index++] = Function;                                //      * 1 Function
                rBuffer[index++] = Version;                                 //      * 1 Version
                rBuffer[index++] = (byte)((DataLenght & 0xFF00) >> 8);      //      * 2 DataLength (H,L)
                rBuffer[index++] = (byte)((DataLenght & 0x00FF));

                byte check = CalcCheckSum(rBuffer, 0, index);               //      * 1 Sum Header

                rBuffer[index++] = check;

                if(opt > 0)
                {
                    Array.ConstrainedCopy(Data, 0, rBuffer, index, DataLenght); //      Data

                    index += DataLenght;

                    check = CalcCheckSum(Data);                             //      Data Check Sum

                    rBuffer[index++] = check;                               //      * 1 Sum Data
                }

                return rBuffer;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Look for headers on a byte array to analyze. Each 'Packet' can constain just a header and empty data
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        public virtual int Deserialize(byte[] bt)
        {
            try
            {
                var index = 0;

                // Minimal packet content is _header_lenght
                if (bt.Length >= _header_lenght)
                {
                    // Verify CheckSum 
                    if (CalcCheckSum(bt, index, 5) == bt[5])
                    {
                        _startCode = bt[index++];          //      1 StartCode
                        _Function = bt[index++];          //      2 Function
                        _Version = bt[index++];          //      3 Version
                        _DataLenght = (short)(((bt[index++] << 8) & 0xFF00) + (bt[index++] & 0xFF)); //      4,5 DataLenth (4 msb, 5 lsb )
                        _CheckSumHeader = bt[index++];    //      6 Checksum Header

                        _Data = new byte[_DataLenght];

                        int size;
                        if (_DataLenght <= 0) size = 0; else size = _DataLenght;

                        if (size > 0) //      8 Data
                        {
                            if (_DataLenght + _header_lenght + 1 > bt.Length) return -1; 

                            Array.ConstrainedCopy(bt, index, _Data, 0, _DataLenght);
                            index += _DataLenght;

                            _CheckSumData = bt[index];    //      8 Checksum Data
                            if (CalcCheckSum(_Data) == _CheckSumData)
                            {
                                return DataLenght + _header_lenght + 1;
                            }
                        }
                        else
                        {
                            return _header_lenght;
                        }
                    }
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Calculate the check sum value for any data array length
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public byte CalcCheckSum(byte[] array, int index = 0, int count = -1)
        {
            int c = count != -1 ? count : array.Length;

            int allbytes = 0;

            for (int j = index; j < index + c; j++)
            {
                allbytes += array[j];
            }

            allbytes = (((allbytes & 0xFF) ^ 0xFF) + 1) & 0xFF;

            return (byte)allbytes;
        }
        #endregion
    }
}
