/*
 * Describes one PBX model for the CTI layer. It supplies default ticket-integration rules, a fixed
 * exchange record, call-type normalisation, and conversion between integration-type names stored
 * in the database and names shown on screen. Only the XML-directory integration type exists, and
 * building a Ticket from parsed fields is not supported.
 */
using MireRo.CTI.Interfaces;
using MireRo.Entities;
using System;
using System.Collections.Generic;

namespace MireRo.CTI.PBXs
{
    public class Alcatel : IPBX {

        public enum IntegrationTypeOptions { Diretorio_XML }

        public CtiTicketIntegrationRules DefaultCtiTicketIntegrationRules { get; private set; }
        private CtiTelephoneExchange _ctiTelephoneExchange;


        public Alcatel() {
            SetTicketIntegrationDefaultRules();

            _ctiTelephoneExchange = new CtiTelephoneExchange() {
                ID = 2,
                Manufacturer = "Alcatel",
                MaxTicketDurationMargin = 35,
                TicketDurationRate = 15,
                Model = "",
                Name = PbxSelector.PbxOptions.Alcatel_OmniPCX_Office.ToString()
            };
        }

        /// <summary>
        /// Collapses any type starting with "Outgoing" or "Incoming" to that word, so "Outgoing
        /// call" becomes "Outgoing"; other types are returned unchanged, and a null type throws.
        /// </summary>
        public string GetCallType(string type, string defaultCallType = null) {
            if      (type.StartsWith("Outgoing")) return "Outgoing";
            else if (type.StartsWith("Incoming")) return "Incoming";
            else                                  return type;
        }

        public CtiTelephoneExchange GetDefaultCtiTelephoneExchange() {
            return _ctiTelephoneExchange;
        }

        public IList<string> GetIntegrationTypeOptions() {
            return new List<string>() { IntegrationTypeOptions.Diretorio_XML.ToString() };
        }

        /// <summary>
        /// The configured prefix is used as the file name unchanged.
        /// </summary>
        public string GetTicketFileName(string fileNamePrefix) {
            return fileNamePrefix;
        }

        public Ticket GetTicketEntity(IDictionary<string, string> ticket) {
            throw new NotSupportedException();
        }

        public static IntegrationTypeOptions GetIntegrationTypeOption(string typeName) {
            IntegrationTypeOptions typeOption;
            // The parse result is ignored; on failure the out value is the enum default,
            // Diretorio_XML, which is also the only member.
            Enum.TryParse(typeName, true, out typeOption);
            return typeOption;
        }

        /// <summary>
        /// Retorna o nome da opção de forma conveniente, principalmente para grava gravar no banco de dados.
        /// Ex.
        /// Display Name: "Serial USB"
        /// Return: "Serial_USB"
        /// </summary>
        public static string GetIntegrationTypeOptionName(string displayTypeName) {
            IntegrationTypeOptions typeOption;

            // Spaces become underscores before a case-insensitive parse, so "diretorio xml" gives
            // "Diretorio_XML"; unknown names give an empty string.
            string typeName = displayTypeName.Replace(" ", "_");
            bool success = Enum.TryParse(typeName, true, out typeOption);

            if (!success) return string.Empty;

            return typeOption.ToString();
        }

        /// <summary>
        /// Retorna o nome da opção de forma a ser mostrada na tela.
        /// Ex.
        /// Name: "Serial_USB"
        /// Return: "Serial USB"
        /// </summary>
        public static string GetIntegrationTypeOptionDisplayName(string typeName) {
            IntegrationTypeOptions typeOption;
            // Prefixing "" turns null into an empty string, which fails to parse and yields an
            // empty result; matching is case-insensitive.
            bool success = Enum.TryParse("" + typeName, true, out typeOption);

            if (!success) return string.Empty;

            return typeOption.ToString().Replace("_", " ");
        }

        private void SetTicketIntegrationDefaultRules() {
            DefaultCtiTicketIntegrationRules = new CtiTicketIntegrationRules(-1, false, true, true, true, true, true, true, true);
        }

    }
}
