/*
 * Answers call-recording queries using repositories for calls, channels and config. The
 * repositories come either from a shared unit of work passed to the constructor or, lazily, from
 * the MVC dependency resolver. The summary combines the latest completed calls with the first
 * channels. FilterCalls turns the filter view model into defaults and sentinel values and hands
 * them to GetCallsDS, which runs a stored procedure inside a read-committed transaction scope.
 * GetMaxDuration skips the repositories and queries SQL Server over its own connection. The audio
 * base path is read from the first config row and kept once it is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MireRo.Domain.ViewModel;
using MireRo.Web.Library.Data;
using System.Web.Mvc;
using MireRo.Web.Library.Extensions;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Transactions;
using System.Data.Objects;
using MireRo.Web.Library.Helpers;
using System.Dynamic;
using System.Data;
using System.Globalization;

namespace MireRo.Domain.Services
{
    public class RecorderService
    {
        private IRepository<Calls> _callRep;
        private IRepository<Channels> _channelRep;
        private IRepository<AppConfig> _configRep;
        /// <summary>
        /// Resolved on first use unless the unit-of-work constructor already set the field; the
        /// resolved instance is then reused for the life of this service.
        /// </summary>
        private IRepository<Calls> CallRepository
        {
            get { return _callRep ?? (_callRep = DependencyResolver.Current.GetService<IRepository<Calls>>()); }
        }
        private IRepository<Channels> ChannelRepository
        {
            get { return _channelRep ?? (_channelRep = DependencyResolver.Current.GetService<IRepository<Channels>>()); }
        }
        private IRepository<AppConfig> AppConfigRepository
        {
            get { return  _configRep ?? (_configRep = DependencyResolver.Current.GetService<IRepository<AppConfig>>()); }
        }
        /// <summary>
        /// Leaves the repository fields null, so each property resolves its repository from the
        /// dependency resolver when first read.
        /// </summary>
        public RecorderService() { }

        /// <summary>
        /// All three repositories are built over the same unit of work instead of being resolved
        /// separately.
        /// </summary>
        public RecorderService(IUnitOfWork unity)
        {
            _callRep = new Repository<Calls>(unity);
            _channelRep = new Repository<Channels>(unity);
            _configRep = new Repository<AppConfig>(unity);
        }
        
        private string _fileDirectory;
        private string FileDirectory
        {
            get
            {
                // Reads the config again on each access until a non-empty path is found; with no
                // config row the property keeps returning null.
                if (string.IsNullOrEmpty(_fileDirectory))
                {
                    var config = AppConfigRepository.Listar().FirstOrDefault();
                    if (config != null)
                        _fileDirectory = config.AudioFilesBasePath;
                }

                return _fileDirectory;
            }
        }
        public SummaryVM GetViewModel()
        {
            return new SummaryVM()
            {
                Calls = GetLastCalls(),
                Channels = GetChannels()
            };
        }

        public IEnumerable<RecorderResultVM> GetLastCalls()
        {
            var query = CallRepository.AsQueryable();
            // Take(100) runs in the database before the Completed filter, which runs in memory
            // after ToList, so fewer than 100 calls can come back. Duration is minutes as text: a
            // call from 10:00:00 to 10:01:30 gives 90 / 60 = "1.5".
            var list = query.OrderByDescending(x => x.CallID).Take(100).ToList().Where(x => x.Completed == 1).Select(x => new RecorderResultVM
            {
                CallId = x.CallID,
                ChannelName = x.ChannelName,
                Date = Convert.ToDateTime(x.DtBegin),
                Hour = Convert.ToDateTime(x.DtBegin).ToString("HH:mm:ss"),
                Number = x.Dtmf,
                Observation = x.Note,
                Duration = ((Convert.ToDateTime(x.DtEnd) - Convert.ToDateTime(x.DtBegin)).TotalSeconds / 60.0).ToString(),
            }).ToList();

            return list;
        }

        public TimeSpan GetMaxDuration(int userFenbeVoID)
        {
            var conn = new SqlConnection { ConnectionString = ConnectionStringHelper.GetConnectionString() };
            var command = conn.CreateCommand();
            // Takes the longest end-minus-begin, cast to time(0), over completed calls that have
            // both timestamps and whose end time of day is later than their begin time of day.
            command.CommandText = @"SELECT MAX(CAST(c.DTEND - c.DTBEGIN as time(0))) FROM CALLS as c WHERE NOT c.DTBEGIN IS NULL AND NOT c.DTEND IS NULL AND CAST(CONVERT(VARCHAR(8), c.DTEND, 108) AS datetime) > CAST(CONVERT(VARCHAR(8), c.DTBEGIN, 108) AS datetime) AND c.Completed = 1";
            object result;
            try
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                result = command.ExecuteScalar();
            }
            finally
            {
                conn.Close();
                conn.Dispose();
                command.Dispose();
            }
            TimeSpan ts;

            // With no qualifying row the scalar is a database null, whose text is empty, so a zero
            // span is returned.
            if (result.ToString() == "")
                return new TimeSpan(0);
            TimeSpan.TryParse(result.ToString(), out ts);
            // Rounds up to a whole minute: 00:03:20 gets 40 seconds added and becomes 00:04:00. A
            // value already on the minute, or one that failed to parse and stayed zero, is
            // returned as is.
            if (ts.Seconds > 0)
            {
                return ts.Add(new TimeSpan(0,0,0, 60-ts.Seconds));
            }
            else
                return ts;
        }

        public IEnumerable<RecorderResultVM> FilterCalls(RecorderFilterVM filter, int userID, int userFenbeVoID, int maxSeconds, int pageNumber = 0, int rowsPerPage = 20, string order = "CallID")
        {
            // The defaults span 2010-01-01 00:00:00 to 2040-12-31 23:59:59 and act as "no date
            // limit" when neither date nor hour filtering is on.
            var dateInicial = new DateTime(2010, 1, 1, 0, 0, 0);
            var dateFinal = new DateTime(2040, 12, 31, 23, 59, 59);

            int tipo = -1;
            string observacao = null;

            // Datas[0] is the start and Datas[1] is the end of the window.
            if (filter.Datas.Count > 0 && filter.UsarData)
            {
                dateInicial = filter.Datas[0];
                dateFinal = filter.Datas[1];
            }
            else if (filter.UsarHora)
            {
                // Only used when the date filter is off. It keeps the default days and sets only
                // the clock times, so 08:00 to 18:30 gives 2010-01-01 08:00:00 to 2040-12-31
                // 18:30:59.
                dateInicial = new DateTime(dateInicial.Year, dateInicial.Month, dateInicial.Day, filter.Hora[0].GetHours(), filter.Hora[0].GetMinutes(), 0);
                dateFinal = new DateTime(dateFinal.Year, dateFinal.Month, dateFinal.Day, filter.Hora[1].GetHours(), filter.Hora[1].GetMinutes(), 59);
            }

            if (filter.Tipo != null && filter.Tipo.Count > 0 && filter.UsarTipoDeLigacao)
            {
                if (filter.Tipo.Any(x => !string.IsNullOrEmpty(x.Trim())))
                {
                    var tipoO = filter.Tipo.First(x => !string.IsNullOrEmpty(x.Trim())).Trim();
                    // Takes the first non-blank entry: "Recebidas" maps to 0, "Feitas" to 1 and
                    // any other text to 2. The value stays -1 when there is no type filter.
                    tipo = Convert.ToInt32(tipoO == "Recebidas" ? 0 : (tipoO == "Feitas" ? 1 : 2));
                }
            }

            // Writes the default "A" back into the caller's filter object, not only into a local.
            if (string.IsNullOrEmpty(filter.TipoDeCentral) || !filter.UsarTipoDeCentral)
            {
                filter.TipoDeCentral = "A";
            }

            string gravador = null;
            if (!string.IsNullOrEmpty(filter.Gravador) && filter.UsarGravador)
            {
                gravador = string.IsNullOrWhiteSpace(filter.Gravador) ? null : filter.Gravador;
            }
            string nome = null;
            if (!string.IsNullOrEmpty(filter.Nome) && filter.UsarNomeDoCanal)
            {
                // Underscores in the channel name become spaces before the name is sent to the
                // query.
                nome = string.IsNullOrWhiteSpace(filter.Nome) ? null : filter.Nome.Replace("_", " ");
            }
            string phoneNumber = null;
            if (!string.IsNullOrEmpty(filter.Numero) && filter.UsarNumero)
            {
                phoneNumber = string.IsNullOrWhiteSpace(filter.Numero) ? null : filter.Numero;
            }
            if (!string.IsNullOrEmpty(filter.Observacao) && filter.UsarObservacao)
            {
                observacao = string.IsNullOrWhiteSpace(filter.Observacao) ? null : filter.Observacao;
            }

            // Contact and both durations fall back to 0 when their flags are off.
            var contato = filter.UsarContato ? filter.Contato : 0;
            var durations = new { Inicial = filter.UsarDuracao ? filter.Duracoes[0] : 0, Final = filter.UsarDuracao ? filter.Duracoes[1] : 0 };

            int idInicial = -1;
            int idFinal = -1;

            // IdCall only gates the id filter. A blank id becomes -1, and non-numeric text makes
            // Convert.ToInt32 throw a FormatException.
            if (filter.UsarId && filter.IdCall != null)
            {
                idInicial = Convert.ToInt32(string.IsNullOrEmpty(filter.IdInicial) || string.IsNullOrWhiteSpace(filter.IdInicial) ? "-1" : filter.IdInicial);
                idFinal = Convert.ToInt32(string.IsNullOrEmpty(filter.IdFinal) || string.IsNullOrWhiteSpace(filter.IdFinal) ? "-1" : filter.IdFinal);
            }

            // The page number changes from zero-based to one-based here, and fenbeVoID is always
            // sent as -1.
            var result = GetCallsDS(-1, userID, userFenbeVoID, dateInicial, dateFinal, observacao, tipo, gravador, phoneNumber, nome, contato, durations.Inicial, durations.Final, idInicial, idFinal, pageNumber + 1, rowsPerPage, order, filter.TipoDeCentral);

            return result;
        }

        public IEnumerable<SelectListItem> GetAllRecordersFromCalls()
        {
            // Resolves its own repository rather than using CallRepository, so a unit of work
            // given to the constructor does not apply to this query.
            var repository = System.Web.Mvc.DependencyResolver.Current.GetService<IRepository<Calls>>();
            var query = repository.AsQueryable().Select(x => x.ProviderName).Distinct();

            // The distinct provider names are used as both the text and the value of each choice.
            return query.Select(x => new SelectListItem
            {
                Text = x,
                Value = x
            }).ToList();
        }

        public IEnumerable<SelectListItem> GetAllContacts()
        {
            var result = new BaseService<Contacts>().Listar();

            // The contact id, as text, is the choice value and the name is the display text.
            return result.Select(x => new SelectListItem
            {
                Text = x.Name,
                Value = x.ContactID.ToString()
            }).ToList();
        }

        public IEnumerable<ChannelVM> GetChannels()
        {
            var query = ChannelRepository.AsQueryable();
            // Only the first 15 channels in query order are returned; GetAll below does the same.
            var list = query.Take(15).ToList();

            return list.Select(x => new ChannelVM
            {
                Name = x.Name,
                Phone = x.Number
            }).ToList();
        }

        public IEnumerable<ChannelVM> GetAll()
        {
            var query = ChannelRepository.AsQueryable();
            var list = query.Take(15).ToList();

            return list.Select(x => new ChannelVM
            {
                Name = x.Name,
                Phone = x.Number
            }).ToList();
        }

        public string GetAudioFilePathBase()
        {
            return FileDirectory;
        }

        private IEnumerable<RecorderResultVM> GetCallsDS(int? fenbeVoID, int? userID, int? userFenbeVoID, DateTime? dateBegin, DateTime? dateEnd, string note, int? outgoing, string providerName, string number, string channelName, int? contact, int? minDuration, int? maxDuration, int? initialId, int? finalId, int? pageNum, int? rowsPerPage, string order, string tipoDeCentral = "")
        {
            // Reads run under ReadCommitted inside a TransactionScope that joins an ambient
            // transaction if one exists.
            var option = new TransactionOptions();
            option.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
            var list = new List<RecorderResultVM>();
            using (var transactionScope = new TransactionScope(TransactionScopeOption.Required, option))
            {
                if (string.IsNullOrEmpty(tipoDeCentral))
                {
                    tipoDeCentral = "A";
                }
                // Both bounds go to the procedure as "yyyy-MM-dd HH:mm:ss" strings; a null date
                // converts to DateTime.MinValue first.
                var start = new
                {
                    Inicial = Convert.ToDateTime(dateBegin, CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss"),
                    Final = Convert.ToDateTime(dateEnd, CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss")
                };

                // Each procedure row becomes a view model. Date text is parsed with pt-BR culture
                // (day before month) and a null date becomes DateTime.MinValue. A null IsCallData
                // becomes false, and Total is copied onto every row.
                list = ((EFContexto)this.CallRepository.GetContext()).usp_GetCallsDS(fenbeVoID, userID, userFenbeVoID, start.Inicial, start.Final, note, outgoing, providerName, number, channelName, contact, minDuration, maxDuration, initialId, finalId, pageNum, rowsPerPage, order, tipoDeCentral).Select(x => new RecorderResultVM {
                        CallId = Convert.ToInt64(x.CallID),
                        ChannelName = x.ChannelName,
                        Number = x.Number,
                        Date = x.Date == null ? DateTime.MinValue : Convert.ToDateTime(x.Date, new CultureInfo("pt-BR")),
                        Duration = x.Duration,
                        Hour = x.Time,
                        Observation = x.Note,
                        ProviderName = x.ProviderName,
                        CallType = x.CallType.ToString(),
                        FileName = x.FilePath,
                        Total = Convert.ToInt64(x.Total),
                        IsCallData = x.IsCallData ?? false,
                        CtiID = Convert.ToInt64(x.CtiID)
                    }).ToList();
               
            }
            
            return list;
        }
    }
}
