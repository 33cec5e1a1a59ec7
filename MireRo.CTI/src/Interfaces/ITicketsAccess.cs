/*
 * Contract that holds a settable set of trunk IDs and offers a GetTickets call with an integer
 * result.
 */
using MireRo.Entities;
using System;
using System.Collections.Generic;

namespace MireRo.CTI.Interfaces
{
    public interface ITicketsAccess
    {
        #region PROPIEDADES

        IEnumerable<String> TrunkIDs { get; set; }
        #endregion

        #region METODOS

        Int32 GetTickets();
        #endregion
    }
}
