/*
 * Imports call tickets from a text file into the database, splitting each line either by a
 * delimiter character or by fixed column positions loaded from the database for the current
 * import. The constructor loads the field layout once and picks how a parsed line becomes a Ticket
 * entity. GetTickets then asks the file handler for a file, reads every line into a name-to-value
 * dictionary and turns each one into a Ticket. It saves each ticket and records progress through
 * the import settings, deleting the local file when nothing new was saved. The layout lists, the
 * separator flag and the chosen ticket type are shared state set by the constructor and read by
 * every later step.
 */
using Communications;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MireRo.CTI.Interfaces;
using MireRo.RecUtils;
using MireRo.Entities;
using MireRo.Driver.DataAccess;

namespace MireRo.CTI.PBXs
{
    public class DynamicCsv : ITicketsAccess
    {
        /// <summary>
        /// Folder name under the application base directory where ticket files are placed for the
        /// file handler.
        /// </summary>
        private const string DEST_TICKETS_DIRECTORY = "Bilhetes";

        /// <summary>
        /// Lista de IDS de troncos para pegar os tickets na BD.
        /// </summary>
        public IEnumerable<string> TrunkIDs { get; set; }

        /// <summary>
        /// Área de acesso a banco de dados.
        /// </summary>
        private IDAL DataAccess { get; set; }

        /// <summary>
        /// Acesso aos arquivos de bilhetes.
        /// </summary>
        private IFileHandler FileHandler { get; set; }

        /// <summary>
        /// PBX que interpreta os bilhetes.
        /// </summary>
        private IPBX Pbx { get; set; }

        /// <summary>
        /// Configurações da importação.
        /// </summary>
        private readonly CtiImportSettings _importSettings;

        /// <summary>
        /// lista dos campos dos bilhetes
        /// </summary>
        protected IList<CtiTicketField> _ticketFields;

        /// <summary>
        /// Tipo de bilhete que será recebido.
        /// </summary>
        private TicketTypeOptions _ticketType;

        /// <summary>
        /// arquivo de bilhetes processado no momento
        /// </summary>
        protected string _currentFile;

        /// <summary>
        /// Lista de campos de bilhetes com a posição inicial e o tamanho.
        /// </summary>
        private List<Tuple<int, string, int,int>> _fieldsWithoutSpacer;

        /// <summary>
        /// Lista de campos de bilhetes com a posição inicial.
        /// </summary>
        private List<Tuple<int, string>> _fieldsWithSpacer;

        /// <summary>
        /// Campo que indica se os campos do bilhete são separados por algum caracter.
        /// </summary>

        private bool _hasSpacer;

        /// <summary>
        /// Caracter separador dos itens na linha de bilhete.
        /// </summary>
        private char _spacer;

        /// <summary>
        /// diretorio onde serão gravados  os arquivos de bilhetes para posterior upload
        /// </summary>
        private readonly string _destinationTicketsPath;

        #region Ctor

        /// <summary>
        /// construtor
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="fileHandler"></param>
        /// <param name="pbx"></param>
        /// <param name="importSettings"></param>
        public DynamicCsv(IDAL dataAccess, IFileHandler fileHandler, IPBX pbx, CtiImportSettings importSettings)
        {            
            DataAccess = dataAccess;
            Pbx = pbx;
            FileHandler = fileHandler;
            // The path depends on the running application's base directory, not on the import
            // settings.
            _destinationTicketsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DEST_TICKETS_DIRECTORY);
            // The handler is told where to put ticket files before any file is requested in
            // GetTickets.
            FileHandler.SetDestinationTicketsDirectory(_destinationTicketsPath);
            _importSettings = importSettings;
            _currentFile = importSettings.CurrentFile;
            // Must run after _importSettings is assigned, since the field layout is looked up by
            // its ImportID.
            GetTicketFields();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Download arquivo da operadora e grava na tabela Ticket.
        /// </summary>
        /// <returns>Quantidade de bilhetes salvos </returns>
        public int GetTickets()
        {
            // Both lists stay null only when loading the layout threw a SqlException; an empty
            // layout still creates an empty list and passes this check.
            if (_fieldsWithSpacer == null && _fieldsWithoutSpacer == null)
            {
                Logger.Error("TicketFields wasn't loaded", "GetTickets");
                return -1;
            }           
            // A failure to create the folder is only logged, so the import goes on.
            CheckTicketsDirectory();
            _currentFile = FileHandler.GetTicketFile();
            // A null file name means there is nothing to import, which is reported as zero tickets
            // rather than as an error.
            if (_currentFile == null) return 0;

            var newTickets = ReadTickets();
            // ReadTickets returns null only when the file as a whole could not be read, so -1
            // signals a read failure to the caller.
            if (newTickets == null) return -1;
            Logger.SaveLog("ReadTickets:"+ newTickets.Count,"ReadTickets");

            // Progress is stored before saving with a null ticket value, then cleared to empty
            // strings once saving ends; SaveTicketsInDatabase updates the count in between.
            DataAccess.SaveCurrentFileAndCurrentTicket(_importSettings, _importSettings.CurrentFile, null);
            var savedTickets = SaveTicketsInDatabase(newTickets, FileHandler.GetTicketSourceFile(),
                FileHandler.GetNewTicketFileName());
            DataAccess.SaveCurrentFileAndCurrentTicket(_importSettings, "", "");

            //Se nenhum bilhete foi gravado, exclui o arquivo correspondente.
            if (savedTickets == 0)
            {
                try
                {
                    // The source file name is written under this configuration key before the
                    // local copy is deleted; a failure in either step lands in the catch and is
                    // only logged.
                    DataAccess.usp_SaveConfig("E1_TICKET_FILES_TO_IGNONE", FileHandler.GetTicketSourceFile(), false, 0);
                    File.Delete(_currentFile);
                    Logger.SaveLog(string.Format("{0} - Deletado o arquivo '{1}' por não ter nenhum bilhete novo para importar.",
                        DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), _currentFile), "E1");
                }
                catch (Exception)
                {
                    Logger.SaveLog(string.Format("Erro ao tentar deletar o arquivo {0}", _currentFile), "E1");
                }
                
            }
            Logger.SaveLog("savedTickets:" + savedTickets, "savedTickets");

            return savedTickets;
        }

        #endregion

        #region Private Methods

        #region CheckTicketsDirectory

        /// <summary>
        /// Verifica se o diretorio de bilhetes que serão enviados para o
        /// servidor existe e se não, cria-o.
        /// </summary>
        private void CheckTicketsDirectory()
        {
            try
            {
                if (!Directory.Exists(_destinationTicketsPath))
                {
                    Directory.CreateDirectory(_destinationTicketsPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "TicketsDirectory");
            }
        }

        #endregion

        #region GetTicketFields

        private enum TicketTypeOptions
        {
            Standard,
            SourceAndTargetRoutes,
            TrunkIdSourceAndTargetCallerIds,
            Custom,
        }

        /// <summary>
        /// carrega a posição dos campos dos bilhetes especificada no BD
        /// </summary>
        private void GetTicketFields()
        {
            try
            {
                _ticketFields = DataAccess.GetTicketFields(_importSettings.ImportID);
                // The separator is taken from the Csv value of the first field only, and only its
                // first character is used; the other fields' Csv values are never read.
                if (_ticketFields.Any())
                {
                    if (!String.IsNullOrEmpty(_ticketFields[0].Csv))
                    {
                        _hasSpacer = true;
                        _spacer = _ticketFields[0].Csv[0];
                    }
                    else
                    {
                        // With no field loaded this branch is skipped, so _hasSpacer keeps its
                        // default false and an empty fixed-width layout is built below.
                        _hasSpacer = false;
                    }
                    SetTicketType();
                }
                else
                {
                    Logger.Error("Nenhum campo de bilhete foi carregado.", "GetTicketFields");
                }

                if (_hasSpacer) _fieldsWithSpacer = new List<Tuple<int, string>>();
                else _fieldsWithoutSpacer = new List<Tuple<int, string, int, int>>();

                // Sorting by FieldOrder fixes the order in which names are added to each ticket
                // dictionary.
                var orderedTicketFields = _ticketFields.OrderBy(x => x.FieldOrder);
                foreach (var field in orderedTicketFields)
                {
                    if (_hasSpacer)
                    {
                        _fieldsWithSpacer.Add(Tuple.Create<int, string>(field.FieldOrder, field.Name));
                    }
                    else
                    {
                        _fieldsWithoutSpacer.Add(Tuple.Create(field.FieldOrder, field.Name, field.Position, field.Length));
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Logger.Error(ex, "GetTicketFields");
            }
        }

        private void SetTicketType()
        {
            try
            {
                // The PBX is probed with an empty dictionary: if it does not throw
                // NotImplementedException it is taken to build tickets itself, and every ticket
                // then goes to it.
                Pbx.GetTicketEntity(new Dictionary<string, string>());
                _ticketType = TicketTypeOptions.Custom;
                return;
            }
            catch (NotImplementedException)
            {
            }

            // The trunk ID test runs first, so a layout with "ID do Tronco", "Tronco de Origem"
            // and "Identificador da Origem" becomes TrunkIdSourceAndTargetCallerIds; both special
            // types need "Identificador da Origem".
            if (_ticketFields.Any(t => t.Description == "ID do Tronco") &&
                     _ticketFields.Any(t => t.Description == "Identificador da Origem"))
                _ticketType = TicketTypeOptions.TrunkIdSourceAndTargetCallerIds;
            else if (_ticketFields.Any(t => t.Description == "Tronco de Origem") &&
                        _ticketFields.Any(t => t.Description == "Identificador da Origem"))
            {
                _ticketType = TicketTypeOptions.SourceAndTargetRoutes;
            }
            else
            {
                // Standard is the fallback; GetTicketEntity still returns null for it when a
                // ticket lacks the trunk ID or user ID keys.
                _ticketType = TicketTypeOptions.Standard;
            }
        }

        #endregion

        #region ReadTickets

        /// <summary>
        /// Ler os bilhetes do arquivo txt.
        /// </summary>
        protected virtual IList<IDictionary<string, string>> ReadTickets()
        {
            try
            {
                var result = new List<IDictionary<string, string>>();

                // The whole file is read into memory and closed before any line is parsed.
                var fileLines = ReadLinesFromFile();

                foreach (var line in fileLines)
                {
                    try
                    {
                        // Blank or whitespace-only lines are skipped without logging.
                        if (string.IsNullOrWhiteSpace(line))
                        {
                            continue;
                        }

                        var ticket = _hasSpacer ? ExtractTicketFromLineWithSpacer(line) : ExtractTicketFromLineWithoutSpacer(line);
                        result.Add(ticket);

                    }
                    catch (Exception e)
                    {
                        // An exception on a single line is logged and only that line is dropped,
                        // so one bad line does not stop the rest of the file.
                        Logger.Error(e, "GetTickets");
                    }
                }
                return result;
            }
            catch (DirectoryNotFoundException ex)
            {
                Logger.Error("Directory not found. Invalid path", "ReadTickets1");
                Logger.Error(ex, "ReadTickets1");
            }
            catch (IOException ex)
            {
                Logger.Error("Connection Fail while reading file", "ReadTickets2");
                Logger.Error(ex, "ReadTickets2");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "ReadTickets3");
            }
            // Reached only when reading the file itself failed; GetTickets turns this null into
            // -1.
            return null;
        }

        /// <summary>
        /// Extrai o bilhete dentro de uma linha do arquivo com os campos separados por algum caracter.
        /// </summary>
        /// <param name="line"></param>
        private IDictionary<string, string> ExtractTicketFromLineWithSpacer(string line)
        {
            // The field order is used as a zero-based index, so for the line "a;b;c" with
            // separator ';' a field with order 1 gets "b". A missing column or a repeated field
            // name throws, and ReadTickets then drops the line.
            var splitedLine = line.Split(_spacer);
            var ticket = new Dictionary<string, string>();
            foreach (var fieldWithSpacer in _fieldsWithSpacer)
            {
                var i = fieldWithSpacer.Item1;
                ticket.Add(GetFieldName(fieldWithSpacer.Item2), splitedLine[i]);
            }
            return ticket;
        }

        /// <summary>
        /// Extrai o bilhete dentro de uma linha do arquivo sem separador entre os campos.
        /// </summary>
        /// <param name="line"></param>
        private IDictionary<string, string> ExtractTicketFromLineWithoutSpacer(string line)
        {
            var ticket = new Dictionary<string, string>();
            try
            {
                foreach (var fieldWithoutSpacer in _fieldsWithoutSpacer)
                {
                    var fieldName = GetFieldName(fieldWithoutSpacer.Item2);
                    // Position and Length pick the slice, which is then trimmed: with Position 3
                    // and Length 4 the line "ABC1234XYZ" gives "1234".
                    ticket.Add(fieldName, line.Substring(fieldWithoutSpacer.Item3, fieldWithoutSpacer.Item4).Trim());
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // When a line is shorter than a field, the exception is only logged and the
                // dictionary is returned with just the fields read before it, so later lookups of
                // the missing keys fail for that ticket.
                Logger.Info(ex.ToString(), "ExtractTicketWithoutSpacer");
            }
            return ticket;
        }

        /// <summary>
        /// verifica se o nome do campo esta hard coded para ser alterado pelo PBX
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected string GetFieldName(string name)
        {
            // A name containing "TICKET_FIELD_" is replaced through reflection by the value of the
            // public field with that exact name on Constants, read from a new instance; any other
            // name is kept as it is.
            return name.Contains("TICKET_FIELD_") ? typeof(Constants).GetField(name).GetValue(new Constants()).ToString() : name;
        }

        /// <summary>
        /// Le as linhas de um arquivo 
        /// </summary>
        /// <returns></returns>
        private IEnumerable<string> ReadLinesFromFile()
        {
            var result = new List<string>();
            // An empty or whitespace path gives an empty list, so ReadTickets returns an empty
            // result instead of failing.
            if (string.IsNullOrWhiteSpace(_currentFile)) return result;

            using (var streamReader = new StreamReader(_currentFile))
            {
                string line = "";
                while (line != null)
                {
                    line = streamReader.ReadLine();
                    if (line != null) result.Add(line);
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Grava os tickets no banco de dados.
        /// </summary>
        /// <param name="newTickets"></param>
        /// <param name="ticketSourceFile"></param>
        /// <param name="newNameTicketFileName"></param>
        /// <returns>Quantidade de bilhetes gravados </returns>
        private int SaveTicketsInDatabase(IEnumerable<IDictionary<string, string>> newTickets, string ticketSourceFile = "",
            string newNameTicketFileName = "")
        {
            int ret = 0;
            foreach (var ticket in newTickets)
            {
                try
                {
                    // Every comma-separated entry of this setting is removed from "Identificador"
                    // in place; with the setting "#,*" the value "*123#" becomes "123".
                    foreach (var tronco in ((string)Utils.GetConfig("E1_IDENTIFIER_CHAR_TO_REPLACE", "")).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        ticket["Identificador"] = ticket["Identificador"].Replace(tronco, "");
                    }
                    double identificador;
                    // Tickets whose cleaned identifier is not numeric are skipped silently and are
                    // not counted.
                    if (!double.TryParse(ticket["Identificador"], out identificador)) continue;

                    var ticketEntity = GetTicketEntity(ticket);
                    // A null entity means the conversion rejected the ticket, such as a route
                    // matching no known trunk, so it is skipped without logging.
                    if (ticketEntity == null) continue;

                    // The duplicate-check setting defaults to true and is passed to SaveTicket for
                    // each ticket.
                    bool checkDuplicated = Utils.GetConfig("E1_CHECK_DUPLICATED_TICKET_BEFORE_INSERT", true);
                    if (!DataAccess.SaveTicket(ticketEntity, ticketSourceFile, newNameTicketFileName, checkDuplicated))
                    {
                        Logger.Verbose(string.Format("Fail save ticket ID {0}, Time {1}", ticketEntity.ID, ticketEntity.CallDateTime), "SaveTicketsInDatabase");
                        continue;
                    }
                    ret++;
                    // The running count is stored after each saved ticket with a null file value,
                    // so the settings track progress through the file.
                    DataAccess.SaveCurrentFileAndCurrentTicket(_importSettings, null, ret.ToString());
                }
                catch (Exception ex)
                {
                    // Any failure on one ticket, such as a missing key or a date that does not
                    // parse, is logged in full and the loop moves on to the next ticket.
                    var sb = new StringBuilder();
                    sb.AppendFormat("Message: {0}", ex.Message);
                    sb.AppendLine();
                    sb.AppendFormat("InnerException: {0}", ex.InnerException);
                    sb.AppendLine();
                    sb.AppendFormat("Source: {0}", ex.Source);
                    sb.AppendLine();
                    sb.AppendFormat("StackTrace: {0}", ex.StackTrace);
                    Logger.SaveLog(sb.ToString(), "E1 - ERROR/WARNING");
                }
            }

            return ret;
        }

        /// <summary>
        /// Gera uma entidade Ticket a partir de um bilhete.
        /// A forma que a entidade será gerada é definida pelo tipo de bilhete.        
        /// </summary>
        private Ticket GetTicketEntity(IDictionary<string, string> ticket)
        {
            if (_ticketType == TicketTypeOptions.Custom)
            {
                return Pbx.GetTicketEntity(ticket);
            }

            if (_ticketType == TicketTypeOptions.SourceAndTargetRoutes)
            {
                return GetTicketTypeSourceAndTargetRoutes(ticket);
            } 

            if (_ticketType == TicketTypeOptions.TrunkIdSourceAndTargetCallerIds)
            {
                return GetTicketTypeTrunkIdSourceAndTargetCallerIds(ticket);
            }
            // Verifica se existe o campo TrunkID ou UserID
            if (!ticket.ContainsKey("ID do Tronco") || !ticket.ContainsKey( "ID do Usuário"))
                return null;

            var dateCall =
                ticket.ContainsKey("Data e Hora Inicial") ? ticket["Data e Hora Inicial"] : String.Format("{0} {1}", ticket["Data Inicial"], ticket["Hora Inicial"]);

            // A date with none of '-', '/', '.' or '\' is read with the configured mask, by
            // default yyyyMMdd, and rewritten in the current culture's short date form. The text
            // must hold a space before the time, or arrDateCall[1] throws and the ticket is
            // dropped.
            if (dateCall.IndexOfAny(new[] { '-', '/', '.', '\\' }) < 0)
            {
                var mask = Utils.GetConfig("E1_DATE_TIME_MASK_DEFAULT", "yyyyMMdd");
                var arrDateCall = dateCall.Split(' ');
                var DateWithShlash = DateTime.ParseExact(arrDateCall[0], mask,
                          System.Globalization.CultureInfo.InvariantCulture).ToShortDateString();
                dateCall = String.Format("{0} {1}",DateWithShlash,arrDateCall[1]);
            }
            var duration = ticket["Duração"];
            foreach (var tronco in Utils.GetConfig("E1_DURATION_CHAR_TO_REPLACE", "").ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each configured character becomes ':' so the value can be parsed as a time: with
                // the setting "h,m", "01h02m03" becomes "01:02:03", whose TimeOfDay is the
                // duration.
                duration = duration.Replace(tronco.ToString(), ":");
            }

            string defaultCallType = Utils.GetConfig("E1_DEFAULT_CALL_TYPE", "");

            var t = new Ticket()
            {
                DialledNumber = ticket["Identificador"],
                Extension = ticket["ID do Usuário"],
                CallDateTime = DateTime.ParseExact(Convert.ToDateTime(dateCall).ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                CallType = Pbx.GetCallType(ticket["Tipo da Ligação"], defaultCallType),
                Duration = Convert.ToDateTime(duration).TimeOfDay,
                TrunkID = ticket["ID do Tronco"]
            };
            return t;
        }

        private Ticket GetTicketTypeSourceAndTargetRoutes(IDictionary<string, string> ticket)
        {
            var source = ticket["Tronco de Origem"];
            var target = ticket["Tronco de Destino"];
            var sourceIdentifier = ticket["Identificador da Origem"];
            var targetIdentifier = ticket["Identificador do Destino"];

            string identifier = null;
            string extension = null;
            string callType = null;
            string trunkId = null;

            // The source route is tested first, so when both routes are known trunks the call
            // counts as incoming. With no TrunkIDs match identifier stays null and the ticket is
            // skipped.
            if (TrunkIDs.Contains(source))
            {
                extension = targetIdentifier;
                identifier = sourceIdentifier;
                // For an incoming call the source is the external number and the destination is
                // the extension; outgoing calls swap the two.
                callType = "Incoming";
                trunkId = source;
            }
            else if (TrunkIDs.Contains(target))
            {
                extension = sourceIdentifier;
                identifier = targetIdentifier;
                callType = "Outgoing";
                trunkId = target;
            }

            if (identifier == null) return null;

            var dateCall = ticket.ContainsKey("Data e Hora Inicial") ? ticket["Data e Hora Inicial"] : String.Format("{0} {1}", ticket["Data Inicial"], ticket["Hora Inicial"]);
            var entity = new Ticket()
            {
                DialledNumber = identifier,
                Extension = extension,
                CallDateTime = Convert.ToDateTime(dateCall),
                CallType = callType,
                Duration = Convert.ToDateTime(ticket["Duração"]).TimeOfDay,
                TrunkID = trunkId
            };
            return entity;
        }

        private Ticket GetTicketTypeTrunkIdSourceAndTargetCallerIds(IDictionary<string, string> ticket)
        {
            var dateCall = ticket.ContainsKey("Data e Hora Inicial") ? ticket["Data e Hora Inicial"] : String.Format("{0} {1}", ticket["Data Inicial"], ticket["Hora Inicial"]);
            // When a ticket type field exists it is joined to the call type with no separator, so
            // "X" and "Y" give "XY", and that joined text is what the PBX maps.
            var started = ticket.ContainsKey("Tipo de Bilhete") ? ticket["Tipo da Ligação"] + ticket["Tipo de Bilhete"] : ticket["Tipo da Ligação"];

            string callType = Pbx.GetCallType(started, null);
            // A null default makes an unknown call type return null, and the ticket is skipped.
            if (callType == null) return null;
            string source;
            string userID;
            // Only "Incoming" takes the origin as the external number; any other call type takes
            // the destination.
            if (callType == "Incoming")
            {
                source = ticket["Identificador da Origem"];
                userID = ticket["Identificador do Destino"];
            }
            else
            {
                source = ticket["Identificador do Destino"];
                userID = ticket["Identificador da Origem"];
            }
            var entity = new Ticket()
            {
                DialledNumber = source,
                Extension = userID,
                CallDateTime = Convert.ToDateTime(dateCall),
                CallType = callType,
                Duration = Convert.ToDateTime(ticket["Duração"]).TimeOfDay,
                TrunkID = ticket["ID do Tronco"]
            };
            return entity;
        }
        #endregion
    }
}
