/*
 * Builds one page of call records that a user may see. It first fetches the rows allowed by
 * ufn_CallAccessRules for a date range, user and central type. It then narrows them in memory with
 * one LINQ filter for each criterion that was supplied. Next it stamps the filtered count onto
 * every fetched row and returns the requested slice. The contact filter is the only step that goes
 * back to the database: it opens its own short-lived connection to read that contact's number.
 */
using System;
using MireRo.Driver.DataAccess;
using System.Collections.Generic;
using MireRo.Entities;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using MireRo.ServerUtil;
using MireRo.RecUtils;
using System.Data.SqlServerCe;
using System.Linq;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {


        /// <summary>
        /// Each filter has an "off" value. For fenbeVoID it is -1. For outgoing it is anything
        /// outside 0 to 2. The text filters are off when null or empty. Contact and both durations
        /// are off at 0 or below. pageNumber is 1-based.
        /// </summary>
        public List<CallAcessRulesVM> usp_GetCallsDS(
            int fenbeVoID, int userID, int userFenbeVoID, string dateBegin, string dateEnd,
            string note, int outgoing, string providerName, string number,
            string channelName, int contact, int minDuration, int maxDuration,
            int pageNumber, int rowsPerPaginate, string orderby, string tipoDeCentral
           )
        {
            // dateBegin and dateEnd are parsed with Convert.ToDateTime, so an unparsable string
            // throws before any filtering. The ordering requested by orderby is applied by
            // ufn_CallAccessRules, and the LINQ filters below keep that order.
            var lista = ufn_CallAccessRules(userFenbeVoID, userID, Convert.ToDateTime(dateBegin), Convert.ToDateTime(dateEnd), tipoDeCentral, orderby);

            // The Where calls below only compose a deferred query. Nothing runs until Count and
            // ToList.
            var where = (from q in lista select q);

            if (fenbeVoID > -1) where = where.Where(q => q.FenbeVoID == fenbeVoID);

            // Contains is ordinal and case-sensitive on these in-memory strings. A row whose
            // ProviderName is null throws NullReferenceException when the query is enumerated.
            if (!string.IsNullOrEmpty(providerName)) where = where.Where(q => q.ProviderName.Contains(providerName));

            if (!string.IsNullOrEmpty(number)) where = where.Where(q => q.Number.Contains(number));

            if (!string.IsNullOrEmpty(channelName)) where = where.Where(q => q.ChannelName.Contains(channelName));

            if (!string.IsNullOrEmpty(note)) where = where.Where(q => q.Note.Contains(note));

            // Only 0, 1 or 2 filter on COutgoing. Any other value, such as -1 or 3, returns calls
            // in every direction.
            if (outgoing > -1 && outgoing < 3) where = where.Where(q => q.COutgoing == outgoing);

            if (contact > 0)
            {
                using (var cnn = CreateConnection(GetConnectionString(null)))
                {
                    cnn.Open();
                    // ExecuteScalar yields the Number of the first matching contact. When no
                    // contact has that ID it yields null, and the IsNullOrEmpty check below then
                    // adds no number filter.
                    var contactNumber = CreateCommand(string.Format("SELECT Number FROM Contacts WHERE ContactID = {0}", contact), cnn).ExecuteScalar();


                    // The match is a substring match on the call number. A contact stored as
                    // "1234" therefore also matches a call to "551234".
                    if (!string.IsNullOrEmpty(contactNumber))
                        where = where.Where(q => q.Number.Contains(contactNumber));
                }
            }


            // Duration is DtEnd minus DtBegin in seconds. Example: a call from 10:00:00 to
            // 10:02:30 lasts 150 s, so it passes minDuration 120 and maxDuration 180 but fails
            // maxDuration 100.
            if (minDuration > 0) where = where.Where(q => (q.DtEnd - q.DtBegin).TotalSeconds >= minDuration);
            if (maxDuration > 0) where = where.Where(q => (q.DtEnd - q.DtBegin).TotalSeconds <= maxDuration);

            // Count runs the filters over the whole list once, before paging, so total is the
            // number of matches on all pages.
            var total = where.Count();

            // Total is written to every row of lista, including rows the filters dropped. Each
            // returned row therefore carries the full filtered count that the caller uses for
            // paging.
            lista.ForEach(q => q.Total = total);

            // Example: page 3 with 20 rows per page gives skip 40 and returns rows 41 to 60. Page
            // 0 gives a negative skip, which Skip treats as 0.
            var skip = (pageNumber - 1) * rowsPerPaginate;

            var customers = where.Skip(skip).Take(rowsPerPaginate).ToList();

            return customers;
        }
    }



}
