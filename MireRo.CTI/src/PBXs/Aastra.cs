/*
 * Turns one call record, a dictionary keyed by Portuguese field names, into a Ticket, and supplies
 * fixed exchange settings and default rules built in the constructor. GetTicketEntity checks the
 * required keys, filters on the call-type field, sets direction from the trunk ID length, picks
 * number and extension by direction, then parses time and duration. Any missing or unreadable
 * piece returns null rather than throwing, so callers must treat null as a skipped record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MireRo.Entities;
using MireRo.CTI.Interfaces;

namespace MireRo.CTI.PBXs
{
    public class Aastra : IPBX
    {
        private readonly CtiTelephoneExchange _ctiTelephoneExchange;

        public enum IntegrationTypeOptions
        {
            SFTP_Texto, Diretorio_Texto
        }

        public CtiTicketIntegrationRules DefaultCtiTicketIntegrationRules { get; private set; }

        public Aastra()
        {
            SetTicketIntegrationDefaultRules();

            _ctiTelephoneExchange = new CtiTelephoneExchange
            {
                ID = 7,
                Manufacturer = "Aastra",
                MaxTicketDurationMargin = 30,
                TicketDurationRate = 15,
                Model = "",
                Name = PbxSelector.PbxOptions.Aastra_MX_One.ToString()
            };
        }


        [Obsolete]
        public string GetCallType(string type, string defaultCallType = null)
        {
            // Matching is exact and case-sensitive after trimming: a blank or "M" code means
            // Outgoing, the four listed codes mean Incoming, and anything else yields null;
            // defaultCallType is never consulted.
            switch (type.Trim())
            {
                case "":
                case "M":
                    return "Outgoing";
                case "I":
                case "NI":
                case "DI":
                case "EI":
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
            return new List<string>
            {
                IntegrationTypeOptions.SFTP_Texto.ToString()
            };
        }

        public static IntegrationTypeOptions GetIntegrationTypeOption(string typeName)
        {
            // Parsing ignores case; if it fails, opt keeps the enum default, SFTP_Texto, so an
            // unknown name silently maps to that option.
            IntegrationTypeOptions opt;
            Enum.TryParse(typeName, true, out opt);
            return opt;
        }

        private void SetTicketIntegrationDefaultRules()
        {
            DefaultCtiTicketIntegrationRules = new CtiTicketIntegrationRules(-1, false, true, false, false, true, true, true, true);
        }

        public string GetTicketFileName(string fileNamePrefix)
        {
            return fileNamePrefix;
        }

        internal string GetSshCommandSafeRenameFile()
        {
            return "/opt/eri_sn/bin/callinfo_file_restart -lim 1 -output 3 -old_data /home/exampleuser/tarifacao/exampleuser.dat";
        }

        public Ticket GetTicketEntity(IDictionary<string, string> ticket)
        {
            var trunkId = ticket.ContainsKey("ID do Tronco") ? ticket["ID do Tronco"].Trim() : null;
            if (string.IsNullOrWhiteSpace(trunkId))
            {
                return null;
            }

            if (!ticket.ContainsKey("Identificador da Origem") ||
                !ticket.ContainsKey("Identificador do Destino") ||
                !ticket.ContainsKey("Data e Hora Inicial") || 
                !ticket.ContainsKey("Duração"))
            {
                return null;
            }

            string trunkType = "";
            // The call-type field is optional; when present, a value containing an uppercase J or
            // C rejects the whole record, and when absent TrunkType stays empty.
            if (ticket.ContainsKey("Tipo da Ligação"))
            {
                trunkType = ticket["Tipo da Ligação"];
                if (!IsConditionCodeValid(trunkType))
                {
                    return null;
                }
            }

            // Direction comes only from the trunk ID length: nine or more characters, such as
            // "123456789", count as Outgoing, while "1234" counts as Incoming.
            string callType = trunkId.Length > 8 ? "Outgoing" : "Incoming";

            string dialledNumber;
            string extension;

            if (callType == "Incoming")
            {
                dialledNumber = ticket["Identificador do Destino"];
                extension = ticket["Identificador da Origem"];

                // For incoming calls a blank destination falls back to the trunk ID; outgoing
                // calls have no such fallback and return null below if either field is blank.
                if (string.IsNullOrWhiteSpace(dialledNumber))
                {
                    dialledNumber = trunkId;
                }
            }
            else
            {
                dialledNumber = ticket["Identificador da Origem"];
                extension = ticket["Identificador do Destino"];
            }

            if (string.IsNullOrWhiteSpace(dialledNumber) || string.IsNullOrWhiteSpace(extension))
            {
                return null;
            }

            var dateTime = GetRightDateTimeFormat(ticket["Data e Hora Inicial"]);

            if (!dateTime.HasValue)
            {
                return null;
            }

            var duration = GetRightDurationTimeFormat(ticket["Duração"]);

            if (!duration.HasValue)
            {
                return null;
            }

            // The record's timestamp is taken as the end of the call, so the start is found by
            // subtracting the duration: an end of 14:20 with a duration of 1:02:30 gives a start
            // of 13:17:30.
            var callDateTime = dateTime.Value.Add(-duration.Value);

            return new Ticket
            {
                DialledNumber = dialledNumber,
                Extension = extension,
                CallDateTime = callDateTime,
                CallType = callType,
                Duration = duration.Value,
                TrunkID = trunkId,
                TrunkType = trunkType
            };
        }

        private DateTime? GetRightDateTimeFormat(string dateTime)
        {
            try
            {
                // The text must be exactly eight digits laid out as month, day, hour and minute,
                // with no year; any other layout logs the exception and returns null.
                return DateTime.ParseExact(dateTime, "MMddHHmm", null);
            }
            catch (FormatException ex)
            {
                RecUtils.Logger.Info(ex.ToString(), "TransformDateAndTime");
            }
            return null;
        }

        private TimeSpan? GetRightDurationTimeFormat(string duration)
        {
            try
            {
                // Prepending "0" and a fixed date lets the duration digits be read as hours,
                // minutes and seconds: "10230" becomes "010230", read as 1 h 02 min 30 s, and that
                // time of day is the duration.
                var rightDurationFormat = "2000-01-01 0" + duration;
                var result = DateTime.ParseExact(rightDurationFormat, "yyyy-MM-dd hmmss", null);
                var timeOfDay = result.TimeOfDay;

                return timeOfDay;
            }
            catch (FormatException ex)
            {
                RecUtils.Logger.Info(ex.ToString(), "TransformDateAndTime");
            }
            return null;
        }

        private bool IsConditionCodeValid(string conditionCode)
        {
            return !conditionCode.Contains("J") && !conditionCode.Contains("C");
        }
    }
}
