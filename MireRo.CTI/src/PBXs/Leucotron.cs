/*
 * Leucotron adapter for the phone-exchange interface. It supplies fixed default exchange settings
 * and default ticket integration rules, the single integration type it offers, and the mapping of
 * raw call-type codes to Outgoing or Incoming.
 */
using System;
using System.Collections.Generic;
using MireRo.CTI.Interfaces;
using MireRo.Entities;

namespace MireRo.CTI.PBXs
{
    class Leucotron : IPBX
    {
        private readonly CtiTelephoneExchange _ctiTelephoneExchange;
        public CtiTicketIntegrationRules DefaultCtiTicketIntegrationRules { get; private set; }

        /// <summary>
        /// The rules are set before the exchange record. The record is built once here, and
        /// GetDefaultCtiTelephoneExchange returns this same instance on every call, so a change one
        /// caller makes to it is seen by later callers.
        /// </summary>
        public Leucotron()
        {
            SetTicketIntegrationDefaultRules();

            _ctiTelephoneExchange =
                new CtiTelephoneExchange
                {
                    ID = 6,
                    Manufacturer = "Leucotron",
                    MaxTicketDurationMargin = 35,
                    TicketDurationRate = 15,
                    Model = "",
                    Name = PbxSelector.PbxOptions.Leucotron_ActiveIP_IsionIP.ToString()
                };
        }

        public enum IntegrationTypeOptions
        {
            Diretorio_Texto
        }

        /// <summary>
        /// Only the exact, case-sensitive codes "O" and "R" are mapped. Anything else, including
        /// null or "o", yields null.
        /// </summary>
        public string GetCallType(string type, string defaultCallType = null)
        {
            switch (type)
            {
                case "O":
                    return "Outgoing";
                case "R":
                    return "Incoming";
            }

            return null;
        }

        public CtiTelephoneExchange GetDefaultCtiTelephoneExchange()
        {
            return _ctiTelephoneExchange;
        }

        /// <summary>
        /// Returns a new one-item list on each call.
        /// </summary>
        public IList<string> GetIntegrationTypeOptions()
        {
            return new List<string> { IntegrationTypeOptions.Diretorio_Texto.ToString() };
        }

        public string GetTicketFileName(string fileNamePrefix)
        {
            return fileNamePrefix;
        }

        public Ticket GetTicketEntity(IDictionary<string, string> ticket)
        {
            throw new NotImplementedException();
        }

        private void SetTicketIntegrationDefaultRules()
        {
            DefaultCtiTicketIntegrationRules = new CtiTicketIntegrationRules(-1, true, true, true, true, true, true, true, true);
        }
    }
}
