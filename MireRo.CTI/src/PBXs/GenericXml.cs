/*
 * Describes a generic XML-directory exchange: the constructor builds its fixed exchange settings
 * and default integration rules, and GetCallType maps a raw call-type code to a direction using
 * comma-separated lists read from configuration on every call.
 */
using System;
using System.Collections.Generic;
using MireRo.Entities;
using MireRo.CTI.Interfaces;

namespace MireRo.CTI.PBXs
{
    internal partial class GenericXml : IPBX
    {
        private readonly CtiTelephoneExchange _ctiTelephoneExchange;
        private readonly CtiImportSettings _importSettings;

        public enum IntegrationTypeOptions
        {
            Diretorio_Xml
        }

        public CtiTicketIntegrationRules DefaultCtiTicketIntegrationRules { get; private set; }

        public GenericXml()
        {
            SetTicketIntegrationDefaultRules();

            _ctiTelephoneExchange = new CtiTelephoneExchange
            {
                ID = 9,
                Manufacturer = PbxSelector.PbxOptions.GenericXml.ToString(),
                MaxTicketDurationMargin = 35,
                TicketDurationRate = 15,
                Model = "",
                Name = PbxSelector.PbxOptions.GenericText.ToString()
            };
        }

        public string GetCallType(string type, string defaultCallType = null)
        {
            if (type == null)
                return defaultCallType;

            // A new data-access object is created and up to three config entries are read on each
            // call, so every classified record goes through the data layer.
            var dalSqLserver = new DAL.DALSqlServer();

            var outgoingCallType = dalSqLserver.GetConfig("E1_INCOMING_CALL").Value;
            // Lists are checked in the order Incoming, IncomingTransfer, Outgoing and the first
            // match wins; entries are compared exactly against the trimmed code, so a list written
            // "I, NI" matches "I" but not "NI".
            if (Array.IndexOf(outgoingCallType.Split(','), type.Trim()) > -1)
                return "Incoming";

            var incomingCallType = dalSqLserver.GetConfig("E1_INCOMING_TRANSFER_CALL").Value;
            if (Array.IndexOf(incomingCallType.Split(','), type.Trim()) > -1)
                return "IncomingTransfer";

            var outgoingTransferCallType = dalSqLserver.GetConfig("E1_OUTGOING_CALL").Value;
            if (Array.IndexOf(outgoingTransferCallType.Split(','), type.Trim()) > -1)
                return "Outgoing";

            // The blank check runs after the lookups, so a blank code can still match a list that
            // is empty or contains an empty entry; an unmatched non-blank code is returned as is.
            if (string.IsNullOrWhiteSpace(type))
                return defaultCallType;

            return type;
        }

        public CtiTelephoneExchange GetDefaultCtiTelephoneExchange()
        {
            return _ctiTelephoneExchange;
        }

        public IList<string> GetIntegrationTypeOptions()
        {
            return new List<string>
            {
                IntegrationTypeOptions.Diretorio_Xml.ToString()
            };
        }

        public Ticket GetTicketEntity(IDictionary<string, string> ticket)
        {
            throw new NotImplementedException();
        }

        public string GetTicketFileName(string fileNamePrefix)
        {
            return fileNamePrefix;
        }

        private void SetTicketIntegrationDefaultRules()
        {
            DefaultCtiTicketIntegrationRules = new CtiTicketIntegrationRules(-1, true, true, true, true, true, true, true, true);
        }
    }
}
