/*
 * Keeps alert settings in an XML file whose path is ArquivoXml, with static fields acting only as
 * a cache of the last read. Every getter calls LerXml, which rereads the whole file into all the
 * fields, and then returns one of them. Every setter loads the file, replaces one child element
 * and saves it back. Data1 through Data5 and Data8 are stored encrypted through _crypt, while
 * Time, Data6 and Data7 are stored as plain text.
 */
using System;
using System.Xml.Linq;
using System.IO;
using CryptProviderClass;
using MireRo.RecUtils;
using MireRo.Resources;
using Utils = MireRo.Resources.Utils;
using System.Windows.Forms;

namespace MireRo.ServerUtil
{
    public static class AlertConfigUtils
    {
        /// <summary>
        /// Path used by LerXml and by every setter; it can only be assigned from inside this class.
        /// </summary>
        public static string ArquivoXml { get; private set; }

        static AlertConfigUtils()
        {
        }

        private static int _time;
        private static string _data1;
        private static int _data2;
        private static string _data3;
        private static string _data4;
        private static bool _data5;
        private static int _data6;
        private static int _data7;
        private static string _data8;
        private static readonly Crypt _crypt;
        /// <summary>
        /// The fields are assigned in order, so a failure partway leaves a mix of old and new
        /// values. For example, if Data6 holds "abc", Convert.ToInt32 throws, so _time through
        /// _data5 are updated while _data6, _data7 and _data8 keep their earlier values. A missing
        /// element fails the same way, because Element returns null and reading Value throws.
        /// </summary>
        private static void LerXml()
        {
            try
            {
                XElement x = XElement.Load(ArquivoXml);

                _time = Convert.ToInt32(x.Element("Time").Value);
                _data1 = _crypt.Decrypt(x.Element("Data1").Value);
                _data2 = Convert.ToInt32(_crypt.Decrypt(x.Element("Data2").Value));
                _data3 = _crypt.Decrypt(x.Element("Data3").Value);
                _data4 = _crypt.Decrypt(x.Element("Data4").Value);
                _data5 = Convert.ToBoolean(_crypt.Decrypt(x.Element("Data5").Value));
                _data6 = Convert.ToInt32(x.Element("Data6").Value);
                _data7 = Convert.ToInt32(x.Element("Data7").Value);
                _data8 = _crypt.Decrypt(x.Element("Data8").Value);
            }
            catch (FileNotFoundException ex)
            {
                Logger.Error(ex, "AlertConfig");
                Utils.GetMessageBox(string.Format("O arquivo de configuração não foi encontrado!{0}Caminho: {1}", Environment.NewLine, ArquivoXml),
                    "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AlertConfig");
            }

        }


        /// <summary>
        /// The file is read again on each get, so reading several settings reads the file once per
        /// property.
        /// </summary>
        public static int Time
        {
            get
            {
                LerXml();
                return _time;
            }
            // Unlike the getter, the setter catches nothing, so a missing or malformed file throws
            // to the caller here. SetElementValue adds the element if it does not exist yet.
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                x.SetElementValue("Time", value);

                x.Save(ArquivoXml);
            }
        }

        public static string Data1
        {
            get
            {
                LerXml();
                return _data1;
            }
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                x.SetElementValue("Data1", _crypt.Encrypt(value));

                x.Save(ArquivoXml);
            }
        }

        public static int Data2
        {
            get
            {
                LerXml();
                return _data2;
            }
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                // The number is encrypted as decimal text, for example 25 becomes "25". LerXml
                // decrypts it and converts it back with Convert.ToInt32.
                x.SetElementValue("Data2", _crypt.Encrypt(value.ToString()));

                x.Save(ArquivoXml);
            }
        }

        public static string Data3
        {
            get
            {
                LerXml();
                return _data3;
            }
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                x.SetElementValue("Data3", _crypt.Encrypt(value));

                x.Save(ArquivoXml);
            }
        }

        public static string Data4
        {
            get
            {
                LerXml();
                return _data4;
            }
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                x.SetElementValue("Data4", _crypt.Encrypt(value));

                x.Save(ArquivoXml);
            }
        }

        public static bool Data5
        {
            get
            {
                LerXml();
                return _data5;
            }
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                // bool.ToString yields "True" or "False", which Convert.ToBoolean in LerXml parses
                // back after decryption.
                x.SetElementValue("Data5", _crypt.Encrypt(value.ToString()));

                x.Save(ArquivoXml);
            }
        }

        public static int Data6
        {
            get
            {
                LerXml();
                return _data6;
            }
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                // Unlike Data2, this number is written unencrypted, matching the plain
                // Convert.ToInt32 read in LerXml.
                x.SetElementValue("Data6", value.ToString());

                x.Save(ArquivoXml);
            }
        }

        public static int Data7
        {
            get
            {
                LerXml();
                return _data7;
            }
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                x.SetElementValue("Data7", value.ToString());

                x.Save(ArquivoXml);
            }
        }

        public static string Data8
        {
            get
            {
                LerXml();
                return _data8;
            }
            set
            {
                XElement x = XElement.Load(ArquivoXml);

                x.SetElementValue("Data8", _crypt.Encrypt(value));

                x.Save(ArquivoXml);
            }
        }

        /// <summary>
        /// Held only in memory; it is neither read from nor written to the XML file.
        /// </summary>
        public static string EmailContent { get; set; }
    }
}
