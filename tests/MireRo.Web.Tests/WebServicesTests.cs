/*
 * Drives the domain services with data held in memory. StatusService and SummaryService get their
 * ChannelsStatus rows through a static DependencyResolver. RecorderService is given a context
 * whose stored-procedure call records its arguments instead of running, so each test can compare
 * the values a filter produces.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MireRo.Domain;
using MireRo.Domain.Services;
using MireRo.Domain.ViewModel;
using MireRo.Web.Library.Data;
using Xunit;

namespace MireRo.Tests.Web
{
    public class WebServicesTests
    {
        /// <summary>
        /// Unless fenbeVo is given, a row belongs to exchange 1.
        /// </summary>
        private static ChannelsStatus Linha(int id, string nome, string tipo, string status, int fenbeVo = 1)
        {
            return new ChannelsStatus { FenbeVoID = fenbeVo, ChannelID = id, ChannelName = nome, ChannelType = tipo, CallStatus = status, Identifier = "1133334444", RecordStatus = 0 };
        }

        /// <summary>The ChannelsStatus rows the services read through the resolver.</summary>
        private static void Linhas(params ChannelsStatus[] linhas)
        {
            var repository = new ListRepository<ChannelsStatus>(linhas);
            // The resolver is process-wide and answers only IRepository<ChannelsStatus>, returning
            // null for every other type. Each call replaces the rows left by the previous test.
            DependencyResolver.SetResolver(t => t == typeof(IRepository<ChannelsStatus>) ? repository : null, t => new object[0]);
        }

        private static string[] Resumo(string orderby)
        {
            // Of the six rows, Canal 5 has status "0" and Canal 6 belongs to exchange 2. The
            // expected results for exchange 1 list only the other four.
            Linhas(Linha(1, "Canal 3", "E1", "3"), Linha(2, "Canal 1", "AN", "1"), Linha(3, "Canal 2", "E1", "2"),
                Linha(4, "Canal 4", "AN", "-1"), Linha(5, "Canal 5", "AN", "0"), Linha(6, "Canal 6", "AN", "1", 2));
            return new StatusService().GetChannelsToResume(1, orderby).Select(x => x.ChannelName).ToArray();
        }

        [Fact]
        public void SummaryOrdersLinesByColourTypeOrName()
        {
            // By colour the order follows status -1, 1, 2, 3. By type, AN lines come before E1
            // lines. By name the order is alphabetical.
            Assert.Equal(new[] { "Canal 4", "Canal 1", "Canal 2", "Canal 3" }, Resumo("cor"));
            Assert.Equal(new[] { "Canal 1", "Canal 4", "Canal 2", "Canal 3" }, Resumo("tipo"));
            Assert.Equal(new[] { "Canal 1", "Canal 2", "Canal 3", "Canal 4" }, Resumo("nome"));
        }

        [Fact]
        public void AnExchangeWithMoreThanTwentyBusyLinesShowsNoIdleOnes()
        {
            Linhas(Enumerable.Range(1, 24).Select(i => Linha(i, "Canal " + i, "AN", i <= 21 ? "1" : "2")).ToArray());

            Assert.Equal(21, new StatusService().GetChannelsToResume(1, "nome").Count());
            Assert.Equal(21, new SummaryService().GetChannels(1, "nome").Count());
        }

        /// <summary>
        /// Keeps what RecorderService hands to usp_GetCallsDS instead of calling SQL Server.
        /// </summary>
        class ContextoGravado : EFContexto
        {
            public object[] Argumentos;
            /// <summary>
            /// The override below keeps usp_GetCallsDS from ever reaching a server in these tests.
            /// </summary>
            public ContextoGravado() : base("Data Source=127.0.0.1") { }

            public override IEnumerable<usp_GetCallsDS_Result> usp_GetCallsDS(int? fenbeVoID, int? userID, int? userFenbeVoID, string dateBegin, string dateEnd, string note, int? outgoing, string providerName, string number, string channelName, int? contact, int? minDuration, int? maxDuration, int? startID, int? finalID, int? pageNumber, int? rowsPerPaginate, string orderby, string tipoDeCentral)
            {
                // The arguments are kept in parameter order, so index 3 is dateBegin, 4 is
                // dateEnd, 6 is outgoing and 9 is channelName.
                Argumentos = new object[] { fenbeVoID, userID, userFenbeVoID, dateBegin, dateEnd, note, outgoing, providerName, number, channelName, contact, minDuration, maxDuration, startID, finalID, pageNumber, rowsPerPaginate, orderby, tipoDeCentral };
                return new usp_GetCallsDS_Result[0];
            }
        }

        private static object[] Filtrar(RecorderFilterVM filter)
        {
            var contexto = new ContextoGravado();
            // With an empty filter, the 5 and 2 passed here come back as userID and userFenbeVoID.
            new RecorderService(new UnitOfWork(contexto)).FilterCalls(filter, 5, 2, 0);
            return contexto.Argumentos;
        }

        [Fact]
        public void EmptyFilterSendsTheDefaults()
        {
            var filter = new RecorderFilterVM { Nome = "ignored", TipoDeCentral = "R" };
            // The defaults cover the whole span from 2010-01-01 00:00:00 to 2040-12-31 23:59:59,
            // with page 1 of 20 rows ordered by CallID. Nome is dropped because UsarNomeDoCanal is
            // false. TipoDeCentral "R" is sent as "A" and also written back to the filter.
            Assert.Equal(new object[] { -1, 5, 2, "2010-01-01 00:00:00", "2040-12-31 23:59:59", null, -1, null, null, null, 0, 0, 0, -1, -1, 1, 20, "CallID", "A" }, Filtrar(filter));
            Assert.Equal("A", filter.TipoDeCentral);
        }

        [Fact]
        public void HoursTypeAndNameFiltersKeepTheDefaultDays()
        {
            // The hours 08:00 and 18:30 move only the times, giving 08:00:00 on the first default
            // day and 18:30:59 on the last. Tipo " " and "Feitas" give outgoing 1, and "Canal_1"
            // is sent as "Canal 1".
            var filter = new RecorderFilterVM { UsarHora = true, UsarTipoDeLigacao = true, UsarNomeDoCanal = true, Nome = "Canal_1" };
            filter.Hora.AddRange(new[] { "08:00", "18:30" });
            filter.Tipo.AddRange(new[] { " ", "Feitas" });
            var argumentos = Filtrar(filter);
            Assert.Equal("2010-01-01 08:00:00", argumentos[3]);
            Assert.Equal("2040-12-31 18:30:59", argumentos[4]);
            Assert.Equal(1, argumentos[6]);
            Assert.Equal("Canal 1", argumentos[9]);
        }
    }
}
