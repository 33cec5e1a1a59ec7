/*
 * Contract for exchange-specific ticket handling: mapping call types, supplying default exchange
 * and integration rules, listing integration types, naming ticket files from a prefix, and turning
 * field-name-to-value maps into Ticket entities.
 */
using MireRo.Entities;
using System;
using System.Collections.Generic;

namespace MireRo.CTI.Interfaces
{
    public interface IPBX
    {
        #region PROPIEDADES

        CtiTicketIntegrationRules DefaultCtiTicketIntegrationRules { get; }
        #endregion

        #region METODOS

        String GetCallType( String type, String defaultCallType = null );
        CtiTelephoneExchange GetDefaultCtiTelephoneExchange();
        IList<String> GetIntegrationTypeOptions();
        String GetTicketFileName( String fileNamePrefix );

        Ticket GetTicketEntity( IDictionary<String, String> ticket );
        #endregion

    }
}
