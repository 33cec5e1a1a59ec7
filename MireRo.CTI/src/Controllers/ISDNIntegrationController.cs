/*
 * Periodically pulls call records and telephone-exchange tickets through the data-access layer,
 * pairs tickets with calls, and saves each pair as a CtiCall. StartImport stores the cancellation
 * token, runs Initialize to reset the buffers and load settings, then starts a timer. A timer tick
 * that finds no run in progress makes repeated passes: read tickets, read calls, trim outdated
 * entries, match, save. It stops after two passes in a row with no change in the ticket count, or
 * on cancellation. Matched tickets stay in a saving buffer and move into a saved buffer once
 * persisted. Later tickets for the same call are then checked against the durations already
 * attached.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Timers;
using MireRo.CTI.Interfaces;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using Timer = System.Timers.Timer;

namespace MireRo.CTI.Controllers
{
    internal class ImportController : IImport
    {
        #region Consts

        /// <summary>
        /// Lower bound, in seconds, for the duration margin returned by
        /// CalculateTicketDurationRateForCall.
        /// </summary>
        private const int CALL_TIME_MARGIN = 4;

        /// <summary>
        /// Minutes added to the call's own length in GetAcceptableTimeDiff, giving the time window
        /// in which a ticket may start relative to the call.
        /// </summary>
        private const double DAYLIGHT_SAVING_TIME_MARGIN = 10;

        private const int MIN_CALL_DURATION_TO_CALCULATE_MARGIN = 45;

        private const int MAX_CALLS_IN_BUFFER = 5000;

        private const int MAX_TICKETS_IN_BUFFER = 10000;

        /// <summary>
        /// Row limit passed to DataAccess.GetCalls on each read.
        /// </summary>
        private const int MAX_CALLS_TO_GET = 20000;

        /// <summary>
        /// Row limit passed to DataAccess.GetTickets on each read.
        /// </summary>
        private const int MAX_TICKETS_TO_GET = 20000;

        #endregion

        #region PrivateFields

        /// <summary>
        /// Holds at most one pair, because SetLastMatchedTicket clears it before adding.
        /// RemoveUnusedCallsAndTickets uses that call's BeginDate as the reference for dropping old
        /// calls and tickets. The pair survives across timer ticks until Initialize recreates the
        /// dictionary.
        /// </summary>
        private IDictionary<Call, Ticket> _lastMatchedCallAndTicket;

        /// <summary>
        /// Checked after every pass of the loop in IntegrationTimer_Elapsed. Once cancellation is
        /// requested the timer is stopped and the loop breaks.
        /// </summary>
        private CancellationToken _token;

        private CtiImport _import;

        private CtiImportSettings _importSettings;

        private CtiTelephoneExchange _telephoneExchange;

        private CtiTicketIntegrationRules _integrationRules;

        /// <summary>
        /// Read cursor for DataAccess.GetTickets. Initialize sets it to -1, then to the last
        /// integrated ticket when one exists. GetNewTickets moves it to the ID of the last ticket
        /// returned. InitializeTicketsAccess also uses it to pick the initial read position.
        /// </summary>
        private int _lastTicketID;

        /// <summary>
        /// Set at the start of IntegrationTimer_Elapsed and cleared at its end, so a tick that
        /// fires while a run is still working returns at once instead of touching the shared lists.
        /// </summary>
        private bool _executingImportRoutine;

        /// <summary>
        /// Read cursor passed to DataAccess.GetCalls. After every non-empty read it becomes the
        /// largest CallID in _calls.
        /// </summary>
        private int _lastCallID;

        /// <summary>
        /// Tickets read but not yet matched. A ticket leaves this list when it is matched, or when
        /// RemoveCallsOrTicketsOutdated or RemoveUnusedCallsAndTickets finds it too old.
        /// </summary>
        private List<Ticket> _tickets;

        /// <summary>
        /// Position in _tickets used by the Get/Remove ticket helpers. ResetCallAndTicketsIndexes
        /// sets it back to 0 after each matching pass.
        /// </summary>
        private int _currTicketIndex;

        /// <summary>
        /// Calls still eligible for matching, kept in the order they were read. A call stays here
        /// after its tickets are saved, so that late tickets can still be attached to it.
        /// </summary>
        private List<Call> _calls;

        /// <summary>
        /// Set by the MatchCallsAndTickets loop to the call being examined.
        /// CheckIfNextCallsIsSimilar reads it to find the following call, and
        /// RemoveCurrentCallFromBuffer reads it to know what to delete.
        /// </summary>
        private int _currCallIndex;

        /// <summary>
        /// Every ticket matched to a call, keyed by the call, including tickets already persisted.
        /// An entry is dropped only after a successful save once the call is no longer in _calls.
        /// </summary>
        private IDictionary<Call, List<Ticket>> _savingCallsAndTicketsBuffer;

        /// <summary>
        /// Tickets already persisted for a call that is still in _calls. SaveCtiCalls subtracts
        /// these from the saving list, so the same ticket is not written twice.
        /// </summary>
        private IDictionary<Call, List<Ticket>> _savedCallsAndTicketsBuffer;

        /// <summary>
        /// Call cursor used in retroactive mode. Initialize applies it only when it is greater than
        /// zero.
        /// </summary>
        private readonly int _initialCallID = -1;

        /// <summary>
        /// Starting read position handed to PbxSelector.InitializeTicketsAccess in retroactive
        /// mode.
        /// </summary>
        private readonly int _initialReadPosition = -1;

        /// <summary>
        /// When not null, InitializeTicketsAccess reads tickets from this path instead of the
        /// default source.
        /// </summary>
        private readonly string _retroactiveTicketsPath;

        #endregion

        #region Events

        public event CtiImportEventHandler OnStoppedImport;

        public event UnhandledExceptionEventHandler OnException;

        #endregion

        #region PrivateProperties

        /// <summary>
        /// Created in Initialize from the loaded import and its settings. It builds the
        /// TicketsAccess instance.
        /// </summary>
        private PbxSelector PbxSelector { get; set; }

        private IDAL DataAccess { get; set; }

        /// <summary>
        /// Built by InitializeTicketsAccess. Its GetTickets is called once per timer run in
        /// LookForNewTickets, while tickets enter _tickets only through DataAccess.GetTickets.
        /// </summary>
        private ITicketsAccess TicketsAccess { get; set; }

        /// <summary>
        /// Created once by InitializeIntegrationTimer. Later calls to Initialize reuse the existing
        /// timer and its Elapsed handler.
        /// </summary>
        private Timer IntegrationTimer { get; set; }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Null until StartImport has run Initialize, which loads it by ImportID.
        /// </summary>
        public CtiImport Import
        {
            get
            {
                return _import;
            }
        }

        /// <summary>
        /// Replaced in Initialize by settings freshly loaded for the same ImportID, so the instance
        /// passed to the constructor only needs to supply ImportID.
        /// </summary>
        public CtiImportSettings ImportSettings
        {
            get
            {
                return _importSettings;
            }
        }

        #endregion

        /// <summary>
        ///     Init variables
        /// </summary>
        /// <param name="dataAccess"></param>
        public ImportController(IDAL dataAccess, CtiImportSettings importSettings)
        {
            DataAccess = dataAccess;
            _importSettings = importSettings;
        }

        /// <summary>
        ///     Retroactive import: tickets from retroactiveTicketsPath, from initialReadPosition on,
        ///     matched to the calls after initialCallID.
        /// </summary>
        public ImportController(IDAL dataAccess, CtiImportSettings importSettings, int initialCallID, int initialReadPosition, string retroactiveTicketsPath)
            : this(dataAccess, importSettings)
        {
            // All three values are only read later, in Initialize and InitializeTicketsAccess.
            // Constructing the object does no I/O.
            _initialCallID = initialCallID;
            _initialReadPosition = initialReadPosition;
            _retroactiveTicketsPath = retroactiveTicketsPath;
        }

        /// <summary>
        /// The numeric values match the "0" and "1" strings produced by ConvertCallTypeToStandard.
        /// AreCallTypesEqual parses a call's CallType into this enum, by name case-insensitively or
        /// by number.
        /// </summary>
        public enum CallTypeOptions
        {
            Incoming = 0,
            Outgoing = 1
        }

        public void StartImport(CancellationToken token, int? importId = new int?())
        {
            // The order matters: Initialize must create the buffers, the TicketsAccess and the
            // timer before StartIntegrationTimer can start it. The importId argument is not read.
            _token = token;
            // Exceptions from Initialize reach the caller, and the timer is then not started.
            // Calling StartImport again discards every unsaved match held in the buffers.
            Initialize();
            StartIntegrationTimer();
        }

        public void StopImport()
        {
            // Stop only prevents further ticks; a run already inside IntegrationTimer_Elapsed
            // continues until its loop ends.
            if (IntegrationTimer != null)
            {
                IntegrationTimer.Stop();
            }
        }

        #region Methods

        #region Start/Stop

        /// <summary>
        ///     Starts the integration timer.
        /// </summary>
        private void StartIntegrationTimer()
        {
            // Leaves an already running timer untouched, so a repeated StartImport does not
            // restart its interval.
            if (IntegrationTimer.Enabled)
            {
                return;
            }

            IntegrationTimer.Start();
        }

        #endregion

        #region Initializes

        /// <summary>
        ///     Initializes the Tickets Access
        /// </summary>
        private void InitializeTicketsAccess()
        {
            // Three cases. With a retroactive path, that path and its read position are used. When
            // a previous integration left a ticket ID above zero, the position is -1. Otherwise it
            // is 0. PbxSelector and _lastTicketID must already be set by Initialize.
            TicketsAccess = _retroactiveTicketsPath != null
                ? PbxSelector.InitializeTicketsAccess(_retroactiveTicketsPath, _initialReadPosition)
                : _lastTicketID > 0
                ? PbxSelector.InitializeTicketsAccess(null, -1)
                : PbxSelector.InitializeTicketsAccess(null, 0);
        }

        #endregion

        #region Tickets

        /// <summary>
        /// Maps ticket call types onto the "0"/"1" encoding that calls use. Any other type,
        /// NotAnswered included, yields an empty string, so GetSpecificTicketsForCall excludes such
        /// tickets unless the call's type is empty as well.
        /// </summary>
        private string ConvertCallTypeToStandard(Ticket ticket)
        {
            switch (ticket.CallType)
            {
                case "Incoming":
                case "IncomingTransfer":
                    return "0";
                case "Outgoing":
                case "OutgoingTransfer":
                    return "1";
            }

            return "";
        }

        /// <summary>
        /// A null or empty buffer counts as being at the last ticket.
        /// </summary>
        private bool CurrentTicketIsLastInBuffer()
        {
            if (_tickets == null || !_tickets.Any())
                return true;

            return _currTicketIndex == _tickets.Count - 1;
        }

        /// <summary>
        ///     Try to find newly tickets
        /// </summary>
        private void LookForNewTickets()
        {
            // Exceptions are logged here and not rethrown, so the matching loop still runs when
            // the ticket source fails.
            try
            {
                TicketsAccess.GetTickets();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "LookForNewTickets");
            }
        }

        /// <summary>
        ///     Get new tickets and the last ticket id readed.
        /// </summary>
        private void GetNewTickets()
        {
            try
            {
                Logger.Verbose(string.Format("LastTicketIdRead {0}", _lastTicketID), "GetNewTickets");

                // Fetches up to MAX_TICKETS_TO_GET tickets after the cursor. Only SqlException is
                // handled here; other exceptions propagate to the pass loop in
                // IntegrationTimer_Elapsed.
                IList<Ticket> ticketsToAdd = DataAccess.GetTickets(_lastTicketID, MAX_TICKETS_TO_GET);

                // On an empty read both _tickets and the cursor stay unchanged. That unchanged
                // ticket count is what lets the pass loop stop.
                if (!ticketsToAdd.Any())
                    return;

                _tickets.AddRange(ticketsToAdd);

                // The ID of the last ticket returned becomes the cursor for the next read.
                _lastTicketID = ticketsToAdd.Last().ID;
            }
            catch (SqlException ex)
            {
                Logger.Error(ex, "GetNewTickets");
            }
        }

        /// <summary>
        /// A negative index is first advanced by GetNextTicketInBuffer. An index past the end, or
        /// an exception such as a null list, produces null instead.
        /// </summary>
        private Ticket GetCurrentTicketInBuffer()
        {
            try
            {
                if (_currTicketIndex < 0)
                    return GetNextTicketInBuffer();

                if (_currTicketIndex < _tickets.Count)
                    return _tickets[_currTicketIndex];
            }
            catch (Exception e)
            {
                TextLogger.Save(e.ToString(), "CtiISDN");
            }
            return null;
        }

        /// <summary>
        /// Advances only while not already at the last element, so repeated calls keep returning
        /// the last ticket. With three tickets and the index at 2, _tickets[2] comes back again.
        /// Starting from -1, the first call returns _tickets[0].
        /// </summary>
        private Ticket GetNextTicketInBuffer()
        {
            try
            {
                if (_tickets == null || !_tickets.Any())
                {
                    return null;
                }

                if (_currTicketIndex < _tickets.Count - 1)
                    _currTicketIndex++;

                return _tickets[_currTicketIndex];
            }
            catch (Exception e)
            {
                TextLogger.Save(e.ToString(), "CtiISDN");

                return null;
            }
        }

        /// <summary>
        /// Removes the ticket at the cursor. If that was the last element, the cursor steps back
        /// one. With 3 tickets at index 2, the list shrinks to 2 and the index becomes 1. Removing
        /// the only ticket leaves the index at -1.
        /// </summary>
        private void RemoveCurrentTicketFromBuffer()
        {
            if (_tickets == null || !_tickets.Any())
                return;

            if (_currTicketIndex < _tickets.Count)
            {
                _tickets.RemoveAt(_currTicketIndex);

                if (_currTicketIndex == _tickets.Count)
                {
                    _currTicketIndex--;
                }
            }

            // Called only for its effect on the cursor: a negative index is advanced when tickets
            // remain.
            GetCurrentTicketInBuffer();
        }

        /// <summary>
        /// Removes by object equality and leaves the cursor where it was. MatchCallsAndTickets uses
        /// it to drop a ticket once it is matched.
        /// </summary>
        private void RemoveCurrentTicketFromBuffer(Ticket ticket)
        {
            if (_tickets == null || !_tickets.Any())
                return;

            _tickets.Remove(ticket);

            GetCurrentTicketInBuffer();
        }

        /// <summary>
        /// Convert Tickets into CtiCalls
        /// </summary>
        /// <param name="tickets"></param>
        /// <returns></returns>
        private IList<CtiCall> SetTicketsIntoCtiCalls(IEnumerable<Ticket> tickets)
        {
            // Builds one CtiCall per ticket, carrying the ticket's data and its type in the
            // "0"/"1" encoding. The call itself is passed separately to DataAccess.SaveCtiCalls.
            var ctiCalls = new List<CtiCall>();

            foreach (Ticket ticket in tickets)
            {
                ctiCalls.Add(new CtiCall
                {
                    TicketID = ticket.ID,
                    CallDateTime = ticket.CallDateTime,
                    CallType = ConvertCallTypeToStandard(ticket),
                    DialledNumber = ticket.DialledNumber,
                    Duration = ticket.Duration,
                    Extension = ticket.Extension
                });

                Logger.Verbose(
                    string.Format("TicketID {0}, TicketTime {1}", ticket.ID, ticket.CallDateTime),
                    "SaveCtiCalls");
            }

            return ctiCalls;
        }

        #endregion

        #region Calls

        /// <summary>
        /// Verifica se a chamada já existe no Buffer
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        private bool CallExistsInBuffer(Call call)
        {
            // Compares CallID and FenbeVoID instead of object identity. SaveCtiCalls uses it to
            // learn whether a call is still in _calls after the trimming steps have removed
            // entries.
            return _calls.Any(x => x.CallID == call.CallID && x.FenbeVoID == call.FenbeVoID);
        }

        private bool CurrentCallIsLastInBuffer()
        {
            // A null or empty buffer counts as being at the last call.
            if (_calls == null || !_calls.Any())
                return true;

            return _currCallIndex == _calls.Count - 1;
        }

        private void GetNewCalls()
        {
            try
            {
                // Get all calls that are completed or not completed
                IList<Call> newCalls = DataAccess.GetCalls(MAX_CALLS_TO_GET,
                    _lastCallID, 0,
                    " CallID ASC ", " >= ", " = ");

                if (!newCalls.Any())
                    return;

                // A call already buffered is updated in place (EndDate, Identifier, Completed)
                // instead of being replaced. That keeps the same Call object as the key in the
                // saving and saved dictionaries, and lets an unfinished call become matchable once
                // it completes.
                foreach (Call newCall in newCalls)
                {
                    if (_calls.Any(c =>
                        c.CallID == newCall.CallID))
                    {
                        Call currentCall = _calls.First(c =>
                            c.CallID == newCall.CallID);

                        currentCall.EndDate = newCall.EndDate;

                        currentCall.Identifier = newCall.Identifier;

                        currentCall.Completed = newCall.Completed;
                    }
                    else
                    {
                        _calls.Add(newCall);
                    }
                }

                // Takes the maximum over the whole buffer. The buffer cannot be empty here because
                // the read returned at least one call.
                _lastCallID = _calls.Max(c => c.CallID);
            }
            catch (SqlException e)
            {
                // Only SqlException is handled here; other exceptions propagate to the pass loop.
                Logger.Error(e, "GetFinishedCalls");
            }
        }

        /// <summary>
        /// Same rules as GetCurrentTicketInBuffer, applied to _calls and _currCallIndex.
        /// </summary>
        private Call GetCurrentCallInBuffer()
        {
            try
            {
                if (_currCallIndex < 0)
                    return GetNextCallInBuffer();

                if (_currCallIndex < _calls.Count)
                    return _calls[_currCallIndex];
            }
            catch (Exception e)
            {
                TextLogger.Save(e.ToString(), "CtiISDN");
            }
            return null;
        }

        /// <summary>
        /// Same rules as GetNextTicketInBuffer: the index stops at the last call instead of running
        /// past it.
        /// </summary>
        private Call GetNextCallInBuffer()
        {
            try
            {
                if (_calls == null || !_calls.Any())
                    return null;

                if (_currCallIndex < _calls.Count - 1)
                    _currCallIndex++;

                return _calls[_currCallIndex];
            }
            catch (Exception e)
            {
                TextLogger.Save(e.ToString(), "CtiISDN");

                return null;
            }
        }

        /// <summary>
        /// Removes the call at _currCallIndex and steps the index back when the removed call was
        /// the last one. MatchCallsAndTickets then decrements its own loop index, so the call that
        /// moved into the freed slot is examined next.
        /// </summary>
        private void RemoveCurrentCallFromBuffer()
        {
            if (_calls == null || !_calls.Any())
                return;

            if (_currCallIndex >= 0)
            {
                if (_currCallIndex < _calls.Count)
                {
                    _calls.RemoveAt(_currCallIndex);

                    if (_currCallIndex == _calls.Count)
                    {
                        _currCallIndex--;
                    }
                }
            }

            GetCurrentCallInBuffer();
        }

        #endregion

        #region AreEquals

        /// <summary>
        /// Verifica se o CallType da chamada é equivalente ao do ticket.
        /// </summary>
        /// <param name="callType"></param>
        /// <param name="ticketCallType"></param>
        /// <returns></returns>
        private bool AreCallTypesEqual(string callType, string ticketCallType)
        {
            // If parsing fails, the out value is the enum default, Incoming.
            ImportController.CallTypeOptions chamada;

            // The call's type may be a name such as "Outgoing" or a number such as "1"; both
            // parse.
            Enum.TryParse(callType, true, out chamada);

            // Accepts a match when the parsed call type's name contains the expected direction.
            // NotAnswered tickets count as incoming. For example, call type "1" parses to
            // Outgoing, which matches a ticket of type OutgoingTransfer.
            switch (ticketCallType)
            {
                case "NotAnswered":
                case "Incoming":
                case "IncomingTransfer":
                    return chamada.ToString().Contains("Incoming");
                case "Outgoing":
                case "OutgoingTransfer":
                    return chamada.ToString().Contains("Outgoing");
            }

            return false;
        }

        /// <summary>
        /// Verifica se os números do call.Identifier e ticket.DialledNumber são equivalentes.
        /// Como cada central pode retornar o número da linha com una quantidade diferente de dígitos,
        /// é verificado se a diferença da quantidade de dígitos não ultrapassa 2.
        /// O cálculo da porcentagem das equivalência dos números é calculado peo GetTotalEqualChars.
        /// Com a porcentagem pode-se calcular se números são equivalentes. 
        /// </summary>
        /// <param name="toCompare">Número da outra central.</param>
        /// <param name="comparer">Número para comparação.</param>
        /// <returns></returns>
        private bool AreTechnicallyEquals(string toCompare, string comparer)
        {
            // Null arguments throw. In CheckTicketIntegrationMainRules a call with a null
            // Identifier therefore aborts the current matching pass, and the pass loop logs the
            // exception.
            if (toCompare == null)
                throw new ArgumentNullException("toCompare", "Parâmetro null não é permitido.");

            if (comparer == null)
                throw new ArgumentNullException("comparer", "Parâmetro null não é permitido.");

            if (string.IsNullOrWhiteSpace(toCompare) || string.IsNullOrWhiteSpace(comparer))
                return false;

            // Numbers whose lengths differ by more than two digits are rejected before any
            // character comparison.
            int diffLength = toCompare.Length - comparer.Length;

            if (diffLength > 2 || diffLength < -2)
                return false;

            try
            {
                // The percentage is relative to toCompare's length, so the result can change when
                // the arguments are swapped. Example: "5551234" against "551234" gives 6 equal
                // characters, 600/7 = 85 in integer division, which is above 80. Only one
                // character is unmatched, so the result is true.
                int totalEqual = GetTotalEqualChars(toCompare, comparer);

                var percentEqual = (totalEqual * 100) / toCompare.Length;

                var equals = percentEqual > 80;

                int diffEqual = toCompare.Length - totalEqual;

                // When more than one character of toCompare is unmatched, the numbers must also
                // end in the same digit.
                if (equals && diffEqual > 1)
                {
                    char lastDigitToCompare = toCompare.ToCharArray().Last();
                    char lastDigitComparer = comparer.ToCharArray().Last();

                    if (lastDigitToCompare != lastDigitComparer)
                        return false;
                }

                return equals;
            }
            catch (Exception)
            {
                // Logs both numbers and rethrows, so the caller still sees the failure.
                Logger.Error(string.Format("toCompare {0}, comparer {1}", toCompare, comparer),
                    "IdAreEqual1");

                throw;
            }
        }

        #endregion

        #region Calcs

        /// <summary>
        /// Calcula Taxa de Duração do Ticket.
        /// Captura a configuração do DAE de TicketDurationRate e calcula
        /// com relação aos dados da chamada.
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        private double CalculateTicketDurationRateForCall(Call call)
        {
            // Margin = call seconds × TicketDurationRate / 100, clamped to the range
            // CALL_TIME_MARGIN to MaxTicketDurationMargin. With a rate of 10 and a maximum of 30:
            // a 120 s call gives 12 s, a 20 s call gives 2 raised to 4, and a 600 s call gives 60
            // capped to 30.
            var percentMargin = _telephoneExchange.TicketDurationRate / 100f;

            int maxMarginSec = _telephoneExchange.MaxTicketDurationMargin;

            var callSec = (call.EndDate - call.BeginDate).TotalSeconds;

            double margin = callSec * percentMargin;

            Logger.Verbose(
                string.Format("PercentMargin={0}, CallDur={1}, Margin={2}, TicketRate={3}", percentMargin, callSec,
                    margin, _telephoneExchange.TicketDurationRate), "DurRate");

            // The maximum is checked first, so a configured maximum below CALL_TIME_MARGIN wins
            // over the lower bound.
            if (margin > maxMarginSec)
            {
                margin = maxMarginSec;
            }
            else if (margin < CALL_TIME_MARGIN)
            {
                margin = CALL_TIME_MARGIN;
            }

            return margin;
        }

        /// <summary>
        /// Verifica as regras onde determina se o ticket pertence a chamada
        /// comparando através do número discado, tipo de chamada e diferença de horários.
        /// </summary>
        /// <param name="call"></param>
        /// <param name="ticket"></param>
        /// <returns></returns>
        private bool CheckTicketIntegrationMainRules(Call call, Ticket ticket)
        {
            // The call's Identifier is the toCompare side, whose length is the base of the
            // similarity percentage.
            bool equalCallerIDs = AreTechnicallyEquals(call.Identifier, ticket.DialledNumber);

            bool equalCallTypes = AreCallTypesEqual(call.CallType, ticket.CallType);

            // The absolute gap in minutes between the call's begin and the ticket's time.
            var diff = (call.BeginDate > ticket.CallDateTime) ?
                (call.BeginDate - ticket.CallDateTime).TotalMinutes :
                (ticket.CallDateTime - call.BeginDate).TotalMinutes;

            var acceptableTimeDiff = GetAcceptableTimeDiff(call);

            // All three conditions must hold, and the time test is strict. For a 5-minute call the
            // window is 15 minutes: a ticket 14 minutes off passes and one 15 minutes off fails.
            if (!equalCallerIDs || !equalCallTypes || !(diff < acceptableTimeDiff))
            {
                Logger.Verbose(
                    string.Format("CallerIDs={0}, CallTypes={1}, TimeDiff={2} < Margin={3}, ret=0",
                        equalCallerIDs, equalCallTypes, diff, acceptableTimeDiff),
                    "IsMatch6");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Verifica se o ticket pertence a chamada através da duração da chamada e do ticket.
        /// </summary>
        /// <param name="call"></param>
        /// <param name="currentTicket"></param>
        /// <returns></returns>
        private bool CheckIfTicketBelongsToCallByDuration(Call call, Ticket currentTicket)
        {
            // Convert.ToInt32 rounds fractional seconds to the nearest integer.
            var callDurationInSec = Convert.ToInt32((call.EndDate - call.BeginDate).TotalSeconds);

            var currTicketDur = Convert.ToInt32(currentTicket.Duration.TotalSeconds);

            var callMargin = CalculateTicketDurationRateForCall(call);

            // The rules are applied in a fixed order, each enabled by a flag in _integrationRules.
            // This test is the same as the later TicketDurationIsGreaterThanCallDurationPlusMargin
            // test. Placed before the early returns, it also applies to the first ticket of a
            // call.
            if (_integrationRules.TicketIsGreaterThanCallDurationPlusMargin)
            {
                if (currTicketDur > callDurationInSec + callMargin)
                {
                    Logger.Verbose(
                        string.Format("CurrTicketDuration={0} < CallDur+callMargin={1}, ret=0",
                            currTicketDur, callDurationInSec + callMargin),
                        "IsMatch1");

                    return false;
                }
            }

            // A call with nothing in either buffer accepts its first ticket here without the
            // checks on summed durations.
            if (_integrationRules.CallIsntInSaveBuffer)
            {
                if (!_savingCallsAndTicketsBuffer.ContainsKey(call) &&
                    !_savedCallsAndTicketsBuffer.ContainsKey(call))
                {
                    Logger.Verbose("Saving && SavedCalls Not ContainsKey, ret=1",
                        "IsMatch2");

                    return true;
                }
            }

            if (_integrationRules.SaveBufferHasNoTicketForCall)
            {
                // Lists stored in both buffers are created holding at least one ticket, so Last()
                // always has an element when the key exists.
                Ticket currentSavingTicket = _savingCallsAndTicketsBuffer.ContainsKey(call)
                    ? _savingCallsAndTicketsBuffer[call].Last()
                    : null;

                Ticket lastSavedTicket = _savedCallsAndTicketsBuffer.ContainsKey(call)
                    ? _savedCallsAndTicketsBuffer[call].Last()
                    : null;

                if (currentSavingTicket == null && lastSavedTicket == null)
                {
                    Logger.Verbose("SavingTicket=0, SavedTicket=0, ret=1",
                        "IsMatch3");

                    return true;
                }
            }

            // Sums the durations of tickets already attached to this call, counting each ticket ID
            // once, for the remaining rules.
            var previousTicketsSum = GetDurationSumFromPreviousTickets(call);

            if (_integrationRules.SavedTicketsDurationPlus1IsGreaterThanCallDuration)
            {
                // Requires room left in the call: with a 60 s call and 59 s already attached, 59 +
                // 1 < 60 is false, so the ticket is rejected.
                if (!(previousTicketsSum + 1 < callDurationInSec))
                {
                    Logger.Verbose(
                        string.Format("PreviousTicketsDur={0} +1 >= CallDur={1} + callMargin={2}, ret=0",
                            currTicketDur, callDurationInSec, callMargin),
                        "IsMatch4");

                    return false;
                }
            }

            if (_integrationRules.SavedTicketsDurationIsGreaterThanCallDurationPlusMargin)
            {
                if (previousTicketsSum > callDurationInSec + callMargin)
                {
                    Logger.Verbose(
                        string.Format("SavedTicketsDur={0}, CallDur={1}, callMargin={2}, ret=0",
                            previousTicketsSum, callDurationInSec, callMargin),
                        "IsMatch5a");

                    return false;
                }
            }

            if (_integrationRules.TicketDurationIsGreaterThanCallDurationPlusMargin)
            {
                if (currTicketDur > callDurationInSec + callMargin)
                {
                    Logger.Verbose(
                        string.Format("CallDur={0}, CurrTicketDur={1}, callMargin={2}, ret=0",
                            callDurationInSec, currTicketDur, callMargin),
                        "IsMatch5b");

                    return false;
                }
            }

            if (_integrationRules.SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin)
            {
                // Checks whether the new ticket still fits: for a 100 s call with a 10 s margin,
                // 70 s already attached plus a 45 s ticket gives 115 > 110, so it is rejected.
                if (previousTicketsSum + currTicketDur > callDurationInSec + callMargin)
                {
                    Logger.Verbose(
                        string.Format("SavedTicketsDur={0}, CallDur={1}, CurrTicketDur={2}, callMargin={3}, ret=0",
                            previousTicketsSum, callDurationInSec, currTicketDur, callMargin),
                        "IsMatch5c");

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Verifica se a próxima chamada é similar com o ticket
        /// </summary>
        /// <param name="ticket"></param>
        /// <returns></returns>
        private bool CheckIfNextCallsIsSimilar(Ticket ticket)
        {
            // Depends on _currCallIndex having been set by MatchCallsAndTickets. When the current
            // call is the last in the buffer there is no next call, and the result is false.
            if (_currCallIndex + 1 == _calls.Count)
            {
                return false;
            }

            // "Next" means the next entry in _calls, which holds calls in the order they were
            // read.
            Call nextCall = _calls[_currCallIndex + 1];

            return CheckTicketIntegrationMainRules(nextCall, ticket);
        }

        /// <summary>
        /// Retorna a margem de diferença máxima aceitável
        /// entre o horário do ticket e a chamada.
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        private double GetAcceptableTimeDiff(Call call)
        {
            // Result in minutes. A call lasting 3 min 30 s yields 13.5.
            return DAYLIGHT_SAVING_TIME_MARGIN +
                   (call.EndDate - call.BeginDate).TotalMinutes;
        }

        /// <summary>
        /// Soma a duração dos tickets já relacionados à chamada,
        /// sem contar o mesmo ticket duas vezes.
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        private int GetDurationSumFromPreviousTickets(Call call)
        {
            var tickets = new List<Ticket>();

            // Combines the saving list with those saved tickets whose IDs it does not already
            // hold. With saving {A 30 s} and saved {A 30 s, B 20 s}, the sum is 50.
            if (_savingCallsAndTicketsBuffer.ContainsKey(call))
                tickets.AddRange(_savingCallsAndTicketsBuffer[call]);

            if (_savedCallsAndTicketsBuffer.ContainsKey(call))
                tickets.AddRange(_savedCallsAndTicketsBuffer[call].Where(c => tickets.All(t => t.ID != c.ID)));

            int durationSum;

            try
            {
                durationSum = Convert.ToInt32(
                    tickets.Sum(x => x.Duration.TotalSeconds));
            }
            catch (Exception e)
            {
                Logger.Error(e, "DurationSum");

                durationSum = 0;
            }

            return durationSum;
        }

        /// <summary>
        /// Verifica se um número possui os mesmos digitos em sequência
        /// de um outro número desde de o início até o final.
        /// </summary>
        /// <param name="toCompare">Número para comparar</param>
        /// <param name="comparer">Número para comparação</param>
        /// <returns></returns>
        private int GetTotalEqualChars(string toCompare, string comparer)
        {
            // Greedy subsequence count. It walks toCompare and advances in comparer only on a
            // match, so the result never exceeds either length and depends on argument order.
            // Example: "5551234" against "551234" matches 5, 5, then skips the third 5, then
            // matches 1, 2, 3, 4, giving 6.
            if (toCompare == null)
                throw new ArgumentNullException("toCompare", "Parâmetro null não é permitido.");

            if (comparer == null)
                throw new ArgumentNullException("comparer", "Parâmetro null não é permitido.");

            char[] toCompareCharArray = toCompare.ToArray();
            char[] comparerCharArray = comparer.ToArray();

            int toCompareIndex = 0;
            int comparerIndex = 0;

            int totalEqual = 0;

            while (toCompareIndex < toCompareCharArray.Length && comparerIndex < comparerCharArray.Length)
            {
                if (toCompareCharArray[toCompareIndex] == comparerCharArray[comparerIndex])
                {
                    comparerIndex++;
                    totalEqual++;
                }

                toCompareIndex++;
            }

            return totalEqual;
        }

        #endregion

        #region Others

        /// <summary>
        /// Remove chamadas e tickets que excederam a quantidade máxima de dias tolerados.
        /// </summary>
        private void RemoveCallsOrTicketsOutdated()
        {
            // With either list empty there is no reference time, and nothing is trimmed.
            if (!_calls.Any() || !_tickets.Any())
            {
                return;
            }

            // The first elements act as the earliest entries because both lists are filled in read
            // order.
            Call firstCall = _calls[0];

            Ticket firstTicket = _tickets[0];

            // Whichever list starts earlier loses entries older than 12 hours before the other
            // list's first entry. If the first call is at 08:00 and the first ticket at 22:00, the
            // cutoff is 10:00, and calls beginning before 10:00 are removed.
            if (firstCall.BeginDate < firstTicket.CallDateTime)
            {
                DateTime diffTime = firstTicket.CallDateTime.AddHours(-12);

                // Removed calls may still be keys in the saving buffer. SaveCtiCalls then finds
                // they are no longer in _calls and drops their entries after saving.
                int result = _calls.RemoveAll(c => c.BeginDate < diffTime);

                if (result > 0)
                {
                    Logger.Verbose(
                        "Removed Outdated Calls: " + result,
                        "RemoveCallsTicketsOutdated");
                }
            }
            else
            {
                DateTime diffTime = firstCall.BeginDate.AddHours(-12);

                int result = _tickets.RemoveAll(t => t.CallDateTime < diffTime);

                if (result > 0)
                {
                    Logger.Verbose(
                        "Removed Outdated Tickets: " + result,
                        "RemoveCallsTicketsOutdated");
                }
            }
        }

        /// <summary>
        /// Verifica se o ticket é da chamada.
        /// Sendo false, o ticket pode ser anterior ao executado.
        /// </summary>
        /// <param name="call"></param>
        /// <param name="ticket"></param>
        /// <returns></returns>
        private bool TestWhetherTicketBelongsToCall(Call call, Ticket ticket)
        {
            // The main rules (number, type, time) must pass first. When the NextCallIsSimilar rule
            // is on and the following call would not also match, the ticket is accepted at once.
            // Otherwise the duration rules decide between the competing calls.
            if (CheckTicketIntegrationMainRules(call, ticket))
            {
                if (_integrationRules.NextCallIsSimilar && !CheckIfNextCallsIsSimilar(ticket))
                {
                    Logger.Verbose("NextCallIsntSimilar, ret=1",
                        "IsMatch7");

                    return true;
                }

                return CheckIfTicketBelongsToCallByDuration(call, ticket);
            }

            return false;
        }

        /// <summary>
        /// Adds the ticket to the call's existing list, or starts a list holding only this ticket.
        /// This is how every list in the saving buffer begins non-empty.
        /// </summary>
        private void AddTicketIntoSavingCallsBuffer(Call call, Ticket ticket)
        {
            if (_savingCallsAndTicketsBuffer.ContainsKey(call))
            {
                _savingCallsAndTicketsBuffer[call].Add(ticket);

                Logger.Verbose(
                    string.Format("Added. CallID {0}, ChID {1}, TicketID {2}", call.CallID, call.ChannelID, ticket.ID),
                    "AddTicketSavingBuffer");
            }
            else
            {
                _savingCallsAndTicketsBuffer.Add(call, new List<Ticket> { ticket });

                Logger.Verbose("New List", "AddTicketSavingBuffer");
            }
        }

        #endregion

        #region Integrate Calls And Tickets

        /// <summary>
        ///     Initilizes the import.
        /// </summary>
        private void Initialize()
        {
            // Recreating the buffers here discards unsaved matches from any earlier start.
            // _currTicketIndex and _lastCallID are not reset by this method.
            _savingCallsAndTicketsBuffer = new Dictionary<Call, List<Ticket>>();

            _savedCallsAndTicketsBuffer = new Dictionary<Call, List<Ticket>>();

            _lastMatchedCallAndTicket = new Dictionary<Call, Ticket>();

            _calls = new List<Call>();

            _tickets = new List<Ticket>();

            _executingImportRoutine = false;

            _lastTicketID = -1;

            _currCallIndex = -1;

            try
            {
                _import = DataAccess.GetImport(_importSettings.ImportID);

                _importSettings = DataAccess.GetImportSettings(_importSettings.ImportID);

                _telephoneExchange = DataAccess.GetTelephoneExchange(_importSettings.TelephoneExchangeID);

                _integrationRules = DataAccess.GetTicketIntegrationRules(_importSettings.ImportID);

                PbxSelector = new PbxSelector(DataAccess, _import, _importSettings);

                // Restores both cursors from the last integration recorded by the data layer. When
                // none exists, _lastTicketID stays -1 and _lastCallID keeps its current value.
                CtiCall callAndTicketLastIntegrated = DataAccess.GetLastCallIDAndTicketIDIntegrated();

                if (callAndTicketLastIntegrated != null)
                {
                    _lastCallID = callAndTicketLastIntegrated.CallID;
                    _lastTicketID = callAndTicketLastIntegrated.TicketID;
                }

                // In retroactive mode the given call ID overrides only the call cursor.
                if (_initialCallID > 0)
                    _lastCallID = _initialCallID;
            }
            catch (Exception ex)
            {
                // Loading failures are logged and rethrown, so StartImport fails before the timer
                // is created or started.
                Logger.Error(ex, "Initialize");

                throw;
            }

            // Must run after PbxSelector and _lastTicketID are set, because both feed the choice
            // of ticket source.
            InitializeTicketsAccess();

            if (TicketsAccess == null)
                throw new Exception("TicketsAccess not initialized!");

            InitializeIntegrationTimer();
        }

        /// <summary>
        ///     Initilizes and sets the integration timer.
        /// </summary>
        private void InitializeIntegrationTimer()
        {
            // Only the first start creates the timer, so Elapsed is never subscribed twice.
            if (IntegrationTimer != null)
            {
                return;
            }

            Config importControllerTimeInterval = DataAccess.GetConfig("E1_ELAPSED_TIME");

            // The configured value is the interval in milliseconds; an empty value falls back to
            // 45000. A non-numeric value makes Convert.ToInt32 throw, and StartImport fails.
            var elapsedTime = !string.IsNullOrEmpty(importControllerTimeInterval.Value)
                ? Convert.ToInt32(importControllerTimeInterval.Value)
                : 45000;

            // A System.Timers.Timer raises Elapsed repeatedly on the thread pool by default, which
            // is why the handler guards against overlapping runs.
            IntegrationTimer = new Timer();

            IntegrationTimer.Elapsed += IntegrationTimer_Elapsed;

            IntegrationTimer.Interval = elapsedTime;
        }

        /// <summary>
        ///     Gets and calculates the integration between
        ///     the calls and the tickets.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IntegrationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_executingImportRoutine)
            {
                return;
            }

            _executingImportRoutine = true;

            // lastCount counts consecutive passes in which the ticket count did not change. tcount
            // holds the count seen at the end of the previous pass.
            int lastCount = 0, tcount = _tickets.Count;


            try
            {
                LookForNewTickets();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "LookForNewTickets");
            }

            // Keeps passing until two passes in a row leave _tickets.Count unchanged. Matched
            // tickets are removed, so both new reads and new matches reset the counter. Example: a
            // pass that adds 100 tickets resets it, and two quiet passes after that end the loop.
            do
            {
                try
                {
                    // The order matters: fresh tickets and calls are merged first, stale entries
                    // are trimmed, matching fills the saving buffer, and SaveCtiCalls persists it
                    // within the same pass.
                    GetNewTickets();

                    GetNewCalls();

                    RemoveCallsOrTicketsOutdated();

                    MatchCallsAndTickets();

                    SaveCtiCalls();

                    if (_token.IsCancellationRequested)
                    {
                        // On cancellation the timer is stopped and the loop left. The cleanup
                        // below still runs, and the running flag is cleared.
                        IntegrationTimer.Stop();
                        break;
                    }

                    if (tcount == _tickets.Count)
                    {
                        lastCount = lastCount + 1;
                    }
                    else
                    {
                        tcount = _tickets.Count;
                        lastCount = 0;
                    }
                }
                catch (Exception ex)
                {
                    // A failing pass is logged and the loop goes on to the next pass.
                    Logger.Error(ex, "ImportTimer");
                }
            } while (lastCount < 2);

            // Runs once per tick, after the loop, using the most recent match as the reference
            // time.
            RemoveUnusedCallsAndTickets();

            _executingImportRoutine = false;
        }

        private bool HasTicketAddedToACall(Ticket ticket)
        {
            // Searches every ticket list in both buffers by ID, so a ticket already attached to
            // any call is found.
            var currentlySaving = _savingCallsAndTicketsBuffer.Any(saving => saving.Value.Any(x => x.ID == ticket.ID));

            var hasSaved = _savedCallsAndTicketsBuffer.Any(saving => saving.Value.Any(x => x.ID == ticket.ID));

            return currentlySaving || hasSaved;
        }

        /// <summary>
        /// Função para relacionar as chamadas aos tickets.
        /// O método TestWhetherTicketBelongsToCall testa se o Ticket pertence a chamada
        /// </summary>
        private void MatchCallsAndTickets()
        {
            // Nothing can be matched unless both lists hold entries.
            if (!_calls.Any() || !_tickets.Any())
            {
                // Nothing to match
                return;
            }

            for (int callIndex = 0; callIndex < _calls.Count; callIndex++)
            {
                var call = _calls[callIndex];

                _currCallIndex = callIndex;

                #region Check ifFinalize or Remove Current Call

                // An unfinished call is only skipped until GetNewCalls marks it completed. After
                // 24 hours it is dropped, and the loop index is decremented to revisit the slot it
                // vacated.
                if (!call.Completed)
                {
                    if ((DateTime.Now - call.BeginDate).TotalHours > 24)
                    {
                        // Call Widowed, remove it.
                        RemoveCurrentCallFromBuffer();

                        callIndex--;

                        continue;
                    }
                }

                #endregion

                List<Ticket> ticketsForCall;

                if (call.Completed)
                {
                    // The candidates form a separate list ordered by ticket time. Removing matched
                    // tickets from _tickets therefore does not disturb this loop.
                    ticketsForCall = GetSpecificTicketsForCall(call).OrderBy(x => x.CallDateTime).ToList();

                    if (!ticketsForCall.Any())
                    {
                        // A completed call with no candidate tickets is kept for up to 24 hours
                        // after it began, then dropped.
                        if ((DateTime.Now - call.BeginDate).TotalHours > 24)
                        {
                            // Call widowed, widow ticket not found after 24 hours
                            RemoveCurrentCallFromBuffer();

                            callIndex--;

                            continue;
                        }
                    }

                    for (int ticketIndex = 0; ticketIndex < ticketsForCall.Count; ticketIndex++)
                    {
                        var ticket = ticketsForCall[ticketIndex];

                        if (TestWhetherTicketBelongsToCall(call, ticket))
                        {
                            // A ticket already attached to some call is skipped so it is not
                            // counted twice.
                            if (HasTicketAddedToACall(ticket))
                            {
                                Logger.Verbose(
                                    string.Format("CallID {0}, TicketID {1}, CallTime {2}",
                                        call.CallID, ticket.ID, call.BeginDate),
                                    "ticketBelongsToCall");

                                ticket = GetNextTicketInBuffer();

                                continue;
                            }

                            Logger.Verbose(
                                string.Format("CallID {0}, TicketID {1}, CallTime {2}",
                                    call.CallID, ticket.ID, call.BeginDate),
                                "ticketBelongsToCall.Add");

                            // The match is recorded in three places: the saving buffer, the
                            // last-match pair, and the removal from the unmatched list.
                            AddTicketIntoSavingCallsBuffer(call, ticket);

                            SetLastMatchedTicket(call, ticket);

                            RemoveCurrentTicketFromBuffer(ticket);
                        }
                    }
                }

                call = GetNextCallInBuffer();
            }

            // Leaves both cursors at 0 for helpers used between passes.
            ResetCallAndTicketsIndexes();
        }

        private IList<Ticket> GetSpecificTicketsForCall(Call call)
        {
            // Candidates must lie strictly inside ± the acceptable difference around the call's
            // begin and have the same "0"/"1" type. For a 2-minute call beginning at 10:00, the
            // window runs from 09:48 to 10:12, both ends excluded.
            double acceptableTimeDiff = GetAcceptableTimeDiff(call);

            DateTime below = call.BeginDate.AddMinutes(-acceptableTimeDiff);
            DateTime above = call.BeginDate.AddMinutes(acceptableTimeDiff);

            return _tickets.Where(t => t.CallDateTime > below && t.CallDateTime < above &&
                                       ConvertCallTypeToStandard(t) == call.CallType).ToList();
        }

        private void RemoveFromSavingCallsAndTicketsBuffer(Call call)
        {
            if (_savingCallsAndTicketsBuffer.ContainsKey(call))
                _savingCallsAndTicketsBuffer.Remove(call);
        }

        private void RemoveFromSavedCallsAndTicketsBuffer(Call call)
        {
            if (_savedCallsAndTicketsBuffer.ContainsKey(call))
                _savedCallsAndTicketsBuffer.Remove(call);
        }

        /// <summary>
        /// Both cursors are set to 0 rather than -1, so the Get helpers read the first element
        /// directly.
        /// </summary>
        private void ResetCallAndTicketsIndexes()
        {
            _currCallIndex = 0;

            _currTicketIndex = 0;
        }

        /// <summary>
        /// Cria cópia do saving para evitar problema de exceção de alterar a coleção.
        /// Remove os tickets já salvo, mantendo no saving somente os que foram recebidos atrasados.
        /// Atribui a call e os tickets restantes paras os dados de treamento.
        /// Tenta salvar as chamadas integradas, se conseguir atualiza o objeto saved.
        /// Caso contário, tentará salvar na próxima iteração.
        /// Após o end call date, a call será salva posteriormente.
        /// </summary>
        private void SaveCtiCalls()
        {
            if (!_savingCallsAndTicketsBuffer.Any())
                return;

            // Iterates over a copy because entries may be removed from the saving buffer inside
            // the loop. The list inside each entry is copied again below before it is trimmed.
            var savingCallsAndTicketsBufferCopy = _savingCallsAndTicketsBuffer.ToDictionary(t => t.Key, t => t.Value);

            foreach (KeyValuePair<Call, List<Ticket>> callAndTicket in savingCallsAndTicketsBufferCopy)
            {
                try
                {
                    Call call = callAndTicket.Key;

                    var tickets = new List<Ticket>(callAndTicket.Value);

                    if (_savedCallsAndTicketsBuffer.ContainsKey(call))
                    {
                        Logger.Verbose(string.Format("callsTicketsBuffer {0}, callsTicketsSaved {1}",
                            _savingCallsAndTicketsBuffer[call].Count, _savedCallsAndTicketsBuffer[call].Count),
                            "SaveCtiCalls");
                    }
                    else
                    {
                        Logger.Verbose(string.Format("callsTicketsBuffer {0}",
                            _savingCallsAndTicketsBuffer[call].Count),
                            "SaveCtiCalls");
                    }

                    Logger.Verbose(string.Format("ChID {0}, CallEnd {1}", call.ChannelID, call.EndDate),
                        "SaveCtiCalls");

                    // The saving list keeps every ticket matched to the call, so only tickets not
                    // yet saved are written. For example, saving {A, B} and saved {A} means only B
                    // is sent. Once both hold {A, B}, nothing is sent and the entry simply waits.
                    if (_savedCallsAndTicketsBuffer.ContainsKey(call) && tickets.Count >= _savedCallsAndTicketsBuffer[call].Count)
                    {
                        var removed = 0;

                        foreach (Ticket savedTicket in _savedCallsAndTicketsBuffer[call])
                        {
                            tickets.RemoveAll(x => x.ID == savedTicket.ID);

                            removed++;
                        }

                        Logger.Verbose(string.Format("Total Removed {0}", removed),
                            "SaveCtiCalls");
                    }

                    IList<CtiCall> ctiCalls = SetTicketsIntoCtiCalls(tickets);

                    // Starts as true, so a call with no new tickets can still be cleaned up below.
                    var saved = true;

                    if (ctiCalls.Any())
                    {
                        // If saving fails, both buffers are left unchanged and the same tickets
                        // are tried again on the next pass.
                        saved = DataAccess.SaveCtiCalls(call, ctiCalls);

                        if (saved)
                        {
                            // A call that is still in _calls can receive late tickets, so the
                            // saved tickets are recorded for subtraction next time.
                            if (CallExistsInBuffer(call))
                            {
                                if (_savedCallsAndTicketsBuffer.ContainsKey(call))
                                {
                                    _savedCallsAndTicketsBuffer[call].AddRange(tickets);

                                    Logger.Verbose(
                                        string.Format("_savedCallsAndTicketsBuffer Added To ChID {0}, Added Tickets {1}", callAndTicket.Key.ChannelID, callAndTicket.Value.Count),
                                        "SaveCtiCalls");
                                }
                                else
                                {
                                    _savedCallsAndTicketsBuffer.Add(call, new List<Ticket>(tickets));

                                    Logger.Verbose(
                                        string.Format("_savedCallsAndTicketsBuffer New ChID {0}, Added Tickets {1}", call.ChannelID, tickets.Count),
                                        "SaveCtiCalls");
                                }
                            }
                            else
                            {
                                Logger.Verbose(
                                    string.Format("CtiCalls Saved. ChID {0}, Added Tickets {1}", call.ChannelID, tickets.Count),
                                    "SaveCtiCalls");
                            }
                        }
                    }

                    #region Remover quando acabar chamada atrasada ou não finalizada

                    // A call is forgotten only once it has left _calls (trimmed as outdated,
                    // orphaned or unused) and its last tickets are saved.
                    if (saved && !CallExistsInBuffer(call))
                    {
                        RemoveFromSavedCallsAndTicketsBuffer(call);

                        RemoveFromSavingCallsAndTicketsBuffer(call);

                        Logger.Verbose(
                            string.Format("Removed Call From Saving Buffer. ChID {0}, CallerID {1}", call.ChannelID, call.Identifier),
                            "SaveCtiCalls");
                    }

                    #endregion
                }
                catch (SqlException ex)
                {
                    // Errors are caught per call, so one failed save does not stop the remaining
                    // calls.
                    Logger.Error(ex, "SaveCtiCalls");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "SaveCtiCalls");
                }
            }
        }

        /// <summary>
        /// Seta o ultimo ticket que relacionou uma chamada.
        /// Isso serve para remover os dados desnecessários das variaveis de tickets e chamadas relacionadas.
        /// </summary>
        /// <param name="call"></param>
        /// <param name="ticket"></param>
        private void SetLastMatchedTicket(Call call, Ticket ticket)
        {
            // Clearing first keeps only the most recent match, which gives
            // RemoveUnusedCallsAndTickets a single reference time.
            _lastMatchedCallAndTicket.Clear();

            _lastMatchedCallAndTicket.Add(call, ticket);
        }

        private void RemoveUnusedCallsAndTickets()
        {
            // Before any match exists there is no reference time, and nothing is removed.
            if (!_lastMatchedCallAndTicket.Any())
            {
                return;
            }

            Call lastMatchedcall = _lastMatchedCallAndTicket.Keys.First();

            // Keeps only entries from 24 hours before the last matched call's begin onward. If
            // that call began at 15:00, calls and tickets earlier than 15:00 the day before are
            // dropped.
            DateTime dtKeepCallsAndTickets = lastMatchedcall.BeginDate.AddHours(-24);

            // Calls removed here that are still keys in the saving buffer are cleaned up by
            // SaveCtiCalls on the next run.
            _calls.RemoveAll(c => c.BeginDate < dtKeepCallsAndTickets);

            _tickets.RemoveAll(t => t.CallDateTime < dtKeepCallsAndTickets);
        }

        #endregion

        #endregion
    }
}
