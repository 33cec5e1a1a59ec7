/*
 * Digistar adapter for the phone-exchange interface. It supplies fixed default exchange settings
 * and integration rules, and offers FTP text as its integration type. It also maps call-type
 * fields to Outgoing or Incoming and parses integration type names back to the enum.
 */
using System;
using System.Collections.Generic;
using MireRo.CTI.Interfaces;
using MireRo.Entities;

namespace MireRo.CTI.PBXs
{
    class Digistar : IPBX
    {
        CtiTelephoneExchange _ctiTelephoneExchange;
        public CtiTicketIntegrationRules DefaultCtiTicketIntegrationRules { get; private set; }

        /// <summary>
        /// The exchange record is built once, and GetDefaultCtiTelephoneExchange returns this same
        /// instance each time.
        /// </summary>
        public Digistar()
        {
            SetTicketIntegrationDefaultRules();

            _ctiTelephoneExchange =
                new CtiTelephoneExchange
                {
                    ID = 3,
                    Manufacturer = "Digistar",
                    MaxTicketDurationMargin = 45,
                    TicketDurationRate = 35,
                    Model = "",
                    Name = PbxSelector.PbxOptions.Digistar_Linha_XIP.ToString()
                };
        }

        public enum IntegrationTypeOptions
        {
            FTP_Texto,
            Diretorio_Texto
        };

        /// <summary>
        /// A blank or null field counts as Outgoing, and any text containing "&lt;" counts as
        /// Incoming. Other text is returned as is, so "&lt;205" gives Incoming and "X" gives "X".
        /// </summary>
        public string GetCallType(string type, string defaultCallType = null)
        {
            if (String.IsNullOrWhiteSpace(type)) return "Outgoing";
            else if (type.Contains("<")) return "Incoming"; else return type;
        }

        public CtiTelephoneExchange GetDefaultCtiTelephoneExchange()
        {
            return _ctiTelephoneExchange;
        }

        /// <summary>
        /// Returns a new one-item list on each call, holding only FTP_Texto.
        /// </summary>
        public IList<string> GetIntegrationTypeOptions()
        {
            return new List<string> { IntegrationTypeOptions.FTP_Texto.ToString() };
        }

        public string GetTicketFileName(string fileNamePrefix)
        {
            return fileNamePrefix;
        }

        public Ticket GetTicketEntity(IDictionary<string, string> ticket)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The parse ignores case, so "ftp_texto" gives FTP_Texto. Numeric text such as "1" also
        /// parses and gives Diretorio_Texto. When parsing fails, including for null, the out value
        /// is the enum default, FTP_Texto, so the result does not show a bad name apart from a real
        /// FTP_Texto.
        /// </summary>
        public static IntegrationTypeOptions GetIntegrationTypeOption(string typeName)
        {
            IntegrationTypeOptions integrationTypeOption;
            Enum.TryParse(typeName, true, out integrationTypeOption);

            return integrationTypeOption;
        }

        private void SetTicketIntegrationDefaultRules()
        {
            DefaultCtiTicketIntegrationRules = new CtiTicketIntegrationRules(-1, true, true, true, true, true, true, true, true);
        }
    }
}
