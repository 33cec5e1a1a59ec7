/*
 * Builds display entries for the lines of one server from their stored status rows. Rows are
 * filtered in a query, brought into memory, mapped to ChannelVM entries, given name, status and
 * type rank indices, and finally sorted by the requested key. GetChannelsToResume returns all
 * lines in statuses 1, 3 and 4 plus a limited share of lines in statuses 2 and -1. GetChannels
 * returns every enabled line and ranks entries within each line type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MireRo.Domain.ViewModel;
using MireRo.Web.Library.Data;
using MireRo.Web.Library;
using MireRo.Web.Library.Extensions;
using System.Web.Mvc;
using MireRo.Web.Library.Enumeradores;
using System.Linq.Expressions;

namespace MireRo.Domain.Services
{
    public class StatusService
    {
        private IRepository<Channels> _channelRep;
        /// <summary>
        /// Resolved from the MVC dependency resolver on first use and then kept for the life of
        /// this instance, so later calls reuse the same repository.
        /// </summary>
        private IRepository<Channels> ChannelRepository
        {
            get { return (_channelRep ?? (_channelRep = DependencyResolver.Current.GetService<IRepository<Channels>>())); }
        }
        private IRepository<ChannelsStatus> _channelStatusRep;
        private IRepository<ChannelsStatus> ChannelStatusRepository
        {
            get { return (_channelStatusRep ?? (_channelStatusRep = DependencyResolver.Current.GetService<IRepository<ChannelsStatus>>())); }
        }

        #region Channels
        public IEnumerable<ChannelVM> GetChannelsToResume(Int64 fenbeVoID, String orderby = "")
        {
            #region Em Liga

            // Both queries stay deferred. Lines in statuses 1, 3 and 4 are always kept, lines in 2
            // and -1 only fill the remaining space, and rows with any other status are left out.
            var xEmLiga = ChannelStatusRepository.AsQueryable(x => x.FenbeVoID == fenbeVoID && (x.CallStatus == "1" || x.CallStatus == "3" || x.CallStatus == "4"));
            var myEmLiga = ChannelStatusRepository.AsQueryable(x => x.FenbeVoID == fenbeVoID && (x.CallStatus == "2" || x.CallStatus == "-1"));

            var emLiga = (from s in xEmLiga
                          select new { s }).Count();

            // Example: with 5 lines in the first group, 20 - 5 = 15 rows of the second group are
            // added, giving 20 entries.
            var totalEmLiga = emLiga > 20 ? 20 : emLiga;

            // Union drops duplicate rows, and ToList runs the query here, so the mapping below
            // runs in memory.
            var falancias = xEmLiga.Union(myEmLiga.Take(20 - totalEmLiga)).ToList();

            // An empty status reads as 0 and a missing start time as 00:00:00; otherwise Duration
            // is the time since DtBegin, measured when this runs. Identifiers longer than 20
            // characters are cut to their first 20. CallStatus and RecordStatus must hold numeric
            // text for the enum casts.
            var results = falancias.Select(x => new { x, callStatus = string.IsNullOrEmpty(x.CallStatus) ? "0" : x.CallStatus }).Select(c => new { c, dataHora = !c.x.DtBegin.HasValue ? "00:00:00" : DateTime.Now.Subtract(Convert.ToDateTime(c.x.DtBegin)).TimeToString() }).Select(c => new ChannelVM
                                                 {
                                                     Codigo = c.c.x.ChannelID,
                                                     Name = c.c.x.Name,
                                                     Phone = (c.c.x.Identifier.Count() < 21 ? c.c.x.Identifier : c.c.x.Identifier.Remove(20)),
                                                     ChannelStatus = (ChannelStatus)Convert.ToInt16(c.c.callStatus),
                                                     ChannelName = c.c.x.ChannelName,
                                                     ChannelType = c.c.x.ChannelType,
                                                     Duration = c.dataHora,
                                                     Record = (Record)Convert.ToInt16(c.c.x.RecordStatus),
                                                     Type = c.c.x.ChannelType
                                                 }).ToList();

            var outList = new List<ChannelVM>();

            // Each rank list pairs an entry's position after sorting with its Codigo for the
            // lookup below. OrderBy is stable, so ties keep their current order.
            var orderByColor = results.Select(x => x).OrderBy(x => x.ChannelStatus).Select((x, i) => new { Indice = i, Codigo = x.Codigo }).ToList();

            var orderByType = results.Select(x => x).OrderBy(x => x.Type).Select((x, i) => new { Indice = i, Codigo = x.Codigo }).ToList();


            // Entries are rebuilt in ChannelName order, with that position as OrderByName.
            // Example: A with status 3, B with 1 and C with 2 get OrderByName 0, 1, 2 and
            // OrderByColor 2, 0, 1. A repeated Codigo gets the rank of its first match.
            var orderList = results.Select(x => x).OrderBy(x => x.ChannelName).Select((x, i) => new ChannelVM
            {
                Codigo = x.Codigo,
                Name = x.Name,
                Phone = x.Phone,
                ChannelStatus = x.ChannelStatus,
                ChannelName = x.ChannelName,
                ChannelType = x.ChannelType,
                Duration = x.Duration,
                Record = x.Record,
                Type = x.Type,
                OrderByName = i,
                OrderByColor = orderByColor.Where(y => y.Codigo == x.Codigo).Select(y => y.Indice).First(),
                OrderByType = orderByType.Where(y => y.Codigo == x.Codigo).Select(y => y.Indice).First()

            }).ToList();

            outList.AddRange(orderList);
            #endregion

            // Any other key returns the list already in ChannelName order.
            if (orderby == "nome") { return outList.OrderBy(x => x.ChannelName); }
            else if (orderby == "cor") { return outList.OrderBy(x => x.ChannelStatus); }
            else if (orderby == "tipo") { return outList.OrderBy(x => x.ChannelType); }

            return outList;
        }

        public IEnumerable<ChannelVM> GetChannels(Int64 fenbeVoID, String orderby = "nome", String channelType = "")
        {
            // The join below needs the concrete EF context, so the cast throws if the repository
            // returns another context type.
            var context = (EFContexto)ChannelStatusRepository.GetContext();

            #region Em Liga

            // Keeps only status rows whose line is enabled, matched on both ChannelID and
            // FenbeVoID.
            var dsChannelStatus = from s in context.ChannelsStatus
                                  from c in context.Channels
                                  where c.ChannelID == s.ChannelID &&
                                        c.FenbeVoID == s.FenbeVoID &&
                                        s.FenbeVoID == fenbeVoID &&
                                        c.Enabled == 1
                                  select s;

            if (!string.IsNullOrEmpty(channelType))
            {
                dsChannelStatus = dsChannelStatus.Where(x => x.ChannelType == channelType);
            }

            // ToList runs the query first, so the Convert calls and the TimeToString extension
            // execute in memory; the mapping rules match GetChannelsToResume.
            var results = dsChannelStatus.ToList().Select(x => new { x, callStatus = string.IsNullOrEmpty(x.CallStatus) ? "0" : x.CallStatus }).Select(c => new { c, dataHora = !c.x.DtBegin.HasValue ? "00:00:00" : DateTime.Now.Subtract(Convert.ToDateTime(c.x.DtBegin)).TimeToString() }).Select(c => new ChannelVM
                                                 {
                                                     Codigo = c.c.x.ChannelID,
                                                     Name = c.c.x.Name,
                                                     Phone = (c.c.x.Identifier.Count() < 21 ? c.c.x.Identifier : c.c.x.Identifier.Remove(20)),
                                                     ChannelStatus = (ChannelStatus)Convert.ToInt16(c.c.callStatus),
                                                     ChannelName = c.c.x.ChannelName,
                                                     ChannelType = c.c.x.ChannelType,
                                                     Duration = c.dataHora,
                                                     Record = (Record)Convert.ToInt16(c.c.x.RecordStatus),
                                                     Type = c.c.x.ChannelType

                                                 }).ToList();

            var outList = new List<ChannelVM>();

            // Ranks restart at 0 for each line type, and groups are appended in the order their
            // type first appears. Within a group every entry has the same Type, so OrderByType
            // just follows the group's current order.
            foreach (var channel in results.Select(x => x.ChannelType).Distinct())
            {
                var orderByColor = results.Where(x => x.ChannelType == channel).OrderBy(x => x.ChannelStatus).Select((x, i) => new { Indice = i, Codigo = x.Codigo }).ToList();

                var orderByType = results.Where(x => x.ChannelType == channel).OrderBy(x => x.Type).Select((x, i) => new { Indice = i, Codigo = x.Codigo }).ToList();

                var orderList = results.Where(x => x.ChannelType == channel).OrderBy(x => x.ChannelName).Select((x, i) => new ChannelVM
                {
                    Codigo = x.Codigo,
                    Name = x.Name,
                    Phone = x.Phone,
                    ChannelStatus = x.ChannelStatus,
                    ChannelName = x.ChannelName,
                    ChannelType = x.ChannelType,
                    Duration = x.Duration,
                    Record = x.Record,
                    Type = x.Type,
                    OrderByName = i,
                    OrderByColor = orderByColor.Where(y => y.Codigo == x.Codigo).Select(y => y.Indice).First(),
                    OrderByType = orderByType.Where(y => y.Codigo == x.Codigo).Select(y => y.Indice).First()

                }).ToList();

                outList.AddRange(orderList);

            }


            #endregion

            // OrderBy on a boolean puts false first. The chain therefore places lines in none of
            // the listed statuses first, then Desligar, InLiga, AbandonadaGerador,
            // InicioLocucaoEntrada and DesligadaTabela, with status -1 last. Ties keep the grouped
            // name order.
            if (orderby == "nome") { return outList.OrderBy(x => x.ChannelName); }
            else if (orderby == "cor") { return outList.OrderBy(E => (int)E.ChannelStatus == -1).ThenBy(E => E.ChannelStatus == ChannelStatus.DesligadaTabela).ThenBy(E => E.ChannelStatus == ChannelStatus.InicioLocucaoEntrada).ThenBy(E => E.ChannelStatus == ChannelStatus.AbandonadaGerador).ThenBy(E => E.ChannelStatus == ChannelStatus.InLiga).ThenBy(E => E.ChannelStatus == ChannelStatus.Desligar); }
            else if (orderby == "tipo") { return outList.OrderBy(x => x.ChannelType); }

            // Only an unknown key reaches here, and it returns entries grouped by type, in name
            // order within each group.
            return outList;
        }
        #endregion
    }
}
