/*
 * Splits a semicolon-separated firmware string by position into model, state, version and release
 * date, and can give the version back as culture-independent text. Fields after the fourth are
 * ignored, and fields that are missing leave their properties unchanged.
 */
using System;
using System.Globalization;

namespace MireRo.Driver
{
    class FirmwareVersion
    {

        public string Model { get; set; }
        public string State { get; set; }
        public double? Version { get; set; }
        public DateTime Date { get; set; }

        public FirmwareVersion()
        {
            Model = null;
            State = null;
            Version = null;
            Date = DateTime.MinValue;
        }

        public FirmwareVersion(string version)
        {
            ExtractFirmwareVersion(version);
        }

        public void ExtractFirmwareVersion(string version)
        {
            string[] Values = version.Split(';');

            for (int i = 0; i < Values.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        //modelo
                        Model = Values[i];                        
                        break;
                    case 1:
                        //estado versão
                        State = Values[i];
                        break;
                    case 2:
                        //versão
                        Version = Double.Parse(Values[i].Replace("V", ""), CultureInfo.InvariantCulture);
                        break;
                    case 3:
                        //Data
                        Date = DateTime.ParseExact(Values[i], "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        break;
                }
            }


        }

        public string GetVersionAsString()
        {
            if (!Version.HasValue)
                return null;

            // Invariant culture keeps '.' as the separator whatever the machine's culture is.
            return Convert.ToString(Version, CultureInfo.InvariantCulture);
        }

    }
}
