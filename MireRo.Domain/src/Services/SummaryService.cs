/*
 * Builds the data for one server's summary screen: the latest calls, the channel list and the
 * chosen sort key. GetViewModel combines GetLastCalls and GetChannels into a SummaryVM.
 * GetNumberLastCall separately counts calls whose ID is higher than a given one. Call rows come
 * from the usp_CallAccessRules procedure on the call repository's EF context, read inside a
 * TransactionScope, and channel rows come from the channel status repository. Both repositories
 * are resolved lazily through the MVC DependencyResolver and cached in fields for the life of the
 * instance.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Web.Mvc;
using MireRo.Domain.ViewModel;
using MireRo.Web.Library.Data;
using MireRo.Web.Library.Enumeradores;
using MireRo.Web.Library.Extensions;

#endregion

namespace MireRo.Domain.Services
{
    public class SummaryService
    {
        #region Repositories

        /// <summary>
        /// Backing cache for CallRepository; it stays null until the property is first read.
        /// </summary>
        private IRepository<Calls> _callRep;

        private IRepository<Calls> CallRepository
        {
            // The null-coalescing assignment resolves the service only on first access, and later
            // reads reuse the stored repository.
            get { return _callRep ?? (_callRep = DependencyResolver.Current.GetService<IRepository<Calls>>()); }
        }

        private IRepository<ChannelsStatus> _channelStatusRep;

        private IRepository<ChannelsStatus> ChannelStatusRepository
        {
            get { return _channelStatusRep ?? (_channelStatusRep = DependencyResolver.Current.GetService<IRepository<ChannelsStatus>>()); }
        }
        #endregion

        public SummaryVM GetViewModel(long fenbeVoID, string order, int userId)
        {
            return new SummaryVM
            {
                Calls = GetLastCalls(fenbeVoID, userId),
                Channels = GetChannels(fenbeVoID, order),
                OrderBy = order
            };
        }

        public IEnumerable<RecorderResultVM> GetLastCalls(long fenbeVoID, int userId)
        {
            var bLastCall = new List<RecorderResultVM>();

            var transactionOptions = new TransactionOptions
            {
                IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted
            };
            // Required joins an ambient transaction if one exists; otherwise it starts a
            // ReadCommitted one for the procedure call.
            using (var transactionScope = new TransactionScope(TransactionScopeOption.Required, transactionOptions))
            {
                // The range runs from a fixed early start up to the current moment, so it covers
                // all stored call history.
                var dateStart = new DateTime(2000, 1, 1);
                var dateEnd = DateTime.Now;
                // The repository's context must be an EFContexto, or this cast throws
                // InvalidCastException.
                var listCalls = ((EFContexto)CallRepository.GetContext()).usp_CallAccessRules(((int)fenbeVoID), userId, dateStart, dateEnd);
                // ToList materializes the procedure result, so the Convert calls and mapping run
                // in memory. Duration is end minus begin: 10:00:00 to 10:03:15 gives "00:03:15",
                // and the hh format drops whole days. Only the first 20 rows, in the order the
                // procedure returns them, are kept.
                bLastCall =
                    listCalls.ToList().Select(x => new
                                                       {
                                                           x,
                                                           diffDate = Convert.ToDateTime(x.DtEnd) - Convert.ToDateTime(x.DtBegin)
                                                       }).
                        Select(c =>
                               new RecorderResultVM
                                   {
                                       CallId = Convert.ToInt32(c.x.CallID),
                                       ChannelName = c.x.ChannelName,
                                       Date = Convert.ToDateTime(c.x.DtBegin),
                                       Hour = Convert.ToDateTime(c.x.DtBegin).ToString("HH:mm:ss"),
                                       CallType = c.x.CallType.ToString(),
                                       Number = c.x.Dtmf,
                                       Observation = c.x.Note,
                                       Duration = c.diffDate.ToString(@"hh\:mm\:ss"),
                                       ProviderName = c.x.ProviderName
                                   }).Take(20).ToList();
            }

            return bLastCall;
        }

        public IEnumerable<ChannelVM> GetChannels(long fenbeVoID, string order)
        {
            // q1 holds this server's channels with status 1, 3 or 4, and q2 those with status 2 or
            // -1.
            var q1 = ChannelStatusRepository.AsQueryable(x => x.FenbeVoID == fenbeVoID && (x.CallStatus == "1" || x.CallStatus == "3" || x.CallStatus == "4"));
            var q2 = ChannelStatusRepository.AsQueryable(x => x.FenbeVoID == fenbeVoID && (x.CallStatus == "2" || x.CallStatus == "-1"));
            var countQ1 = q1.Count();
            // pos caps the q1 count at 20, so q2 only fills the remaining slots. With 12 rows in
            // q1, 8 come from q2; with 25, none come from q2, yet all 25 q1 rows are still kept.
            var pos = countQ1 > 20 ? 20 : countQ1;
            // Union drops rows that appear in both queries.
            var channels = q1.Union(q2.Take(20 - pos)).ToList();
            
            // A null or empty status becomes "0". A missing start time yields "00:00:00";
            // otherwise the duration is the time elapsed since DtBegin, formatted by TimeToString.
            // The status and record strings are parsed as Int16 and cast to their enums.
            var lChannels =
                channels
                    .Select(x => new { x, callStatus = string.IsNullOrEmpty(x.CallStatus) ? "0" : x.CallStatus })
                    .Select(c => new { c, dataHora = !c.x.DtBegin.HasValue ? "00:00:00" : (DateTime.Now.Subtract(Convert.ToDateTime(c.x.DtBegin))).TimeToString() })
                    .Select(c => new ChannelVM
                    {
                        Codigo = c.c.x.ChannelID,
                        Name = c.c.x.Name,
                        Phone = c.c.x.Identifier,
                        ChannelStatus = (ChannelStatus)Convert.ToInt16(c.c.callStatus),
                        ChannelName = c.c.x.ChannelName,
                        ChannelType = c.c.x.ChannelType,
                        Duration = c.dataHora,
                        Record = (Record)Convert.ToInt16(c.c.x.RecordStatus),
                        Type = c.c.x.ChannelType
                    }).ToList();

            // "nome" sorts by channel name, "cor" by status and "tipo" by channel type; null,
            // empty or any other key falls back to name order.
            if (!string.IsNullOrEmpty(order))
            {
                if (order == "nome")
                {
                    return lChannels.OrderBy(x => x.ChannelName);
                }
                if (order == "cor")
                    return lChannels.OrderBy(x => x.ChannelStatus);

                if (order == "tipo")
                    return lChannels.OrderBy(x => x.ChannelType);
            }
            return lChannels.OrderBy(x => x.ChannelName);
        }

        public string GetNumberLastCall(long id, long serverID, int userId)
        {
            var countCall = 0L;
            var transactionOptions = new TransactionOptions
                                         {
                                             IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted
                                         };
            // ReadUncommitted lets the count include rows that have not been committed yet.
            using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required, transactionOptions))
            {
                var dates = new {
                                    Inicial = new DateTime(2000, 1, 1),
                                    Final = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59)
                                };

                var listCalls = ((EFContexto)CallRepository.GetContext()).usp_CallAccessRules(((int)serverID), userId, dates.Inicial, dates.Final);

                // Counts the calls whose ID is above the given one after loading the list into
                // memory; the Select does not change the count.
                countCall = listCalls.ToList().Where(x => x.CallID > id).Select(x => Convert.ToInt64(x.CallID)).Count();
            }

            // For example, 25 gives "+ de 20", 7 gives "7" and 0 gives "0".
            var numberString = countCall > 20 ? "+ de 20" : countCall.ToString();

            return numberString;
        }
    }
}
