/*
 * Describes one PBX type behind IPBX: a fixed exchange record, default integration rules, a
 * mapping from the PBX's direction codes to call types, and the list of supported integration
 * types. All values are set in the constructor or returned as constants. GetTicketFileName hands
 * the prefix back unchanged.
 */
using System;
using System.Collections.Generic;
using MireRo.CTI.Interfaces;
using MireRo.Entities;

namespace MireRo.CTI.PBXs
{
    internal class Callazo : IPBX
    {
        public CtiTicketIntegrationRules DefaultCtiTicketIntegrationRules { get; private set; }
        private readonly CtiTelephoneExchange _ctiTelephoneExchange;

        public Callazo()
        {
            SetTicketIntegrationDefaultRules();

            // A single instance is built here and returned by every GetDefaultCtiTelephoneExchange
            // call, so changes one caller makes to it are seen by later callers.
            _ctiTelephoneExchange = new CtiTelephoneExchange
            {
                ID = 5,
                Manufacturer = "Callazo",
                MaxTicketDurationMargin = 35,
                TicketDurationRate = 15,
                Model = "",
                Name = PbxSelector.PbxOptions.Callazo_Impacta.ToString(),
            };
        }

        public string GetCallType(string type, string defaultCallType = null)
        {
            // Four codes map to Outgoing and four to Incoming. Any other code, including null,
            // returns null, and defaultCallType does not change that.
            switch (type)
            {
                case "OATD":
                case "ONAT":
                case "SAT":
                case "SNA":
                    return "Outgoing";
                case "EAT":
                case "ENA":
                case "RATD":
                case "RNAT":
                    return "Incoming";
                default:
                    return null;
            }
        }

        public CtiTelephoneExchange GetDefaultCtiTelephoneExchange()
        {
            return _ctiTelephoneExchange;
        }

        public IList<string> GetIntegrationTypeOptions()
        {
            // Builds a new list on each call, holding the enum member name as text, so callers can
            // alter it without affecting this class.
            return new List<string>
           {
               IntegrationTypeOptions.Diretorio_Texto.ToString(),
           };
        }

        public Ticket GetTicketEntity(IDictionary<string, string> ticket)
        {
            throw new NotImplementedException();
        }

        public string GetTicketFileName(string fileNamePrefix)
        {
            // Returning the prefix unchanged means FtpHandler.UpdateTicketFileName keeps the same
            // file name with this PBX.
            return fileNamePrefix;
        }

        private void SetTicketIntegrationDefaultRules()
        {
            DefaultCtiTicketIntegrationRules = new CtiTicketIntegrationRules(-1,
              true, true,
              true, true, true,
              true, true, true);
        }

        /// <summary>
        /// GetIntegrationTypeOptions exposes the names of these members, not their numeric values.
        /// </summary>
        public enum IntegrationTypeOptions
        {
            Diretorio_Texto,
        }
    }
}
