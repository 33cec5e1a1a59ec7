/*
 * Declares the data access contract for calls, channels, providers, users, configuration, CTI
 * import settings, tickets, FenbeVo records, logs and schedules. It extends IDisposable, so
 * implementations should be disposed after use, for example in a using block. Many members share a
 * name and differ only in parameter types or optional parameters, so the argument types at each
 * call site decide which operation runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MireRo.Entities;
using MireRo.ServerUtil.Enumeradores;
using Entities = MireRo.Entities;
using Enumeradores = MireRo.ServerUtil.Enumeradores;

namespace MireRo.Driver.DataAccess
{
    /// <summary>
    /// The data access layer as the server's parts call it (DALSqlServer implements it).
    /// </summary>
    public interface IDAL : IDisposable
    {
        bool AddActivationKey(string activationKey);
        int AddFenbeVo(MireRo.Entities.FenbeVo fenbeVo);
        bool AddUserAcessoDados(string userName, string userPassword, bool enabled);
        /// <summary>
        /// One overload deletes by channel and start time; the other takes a single string of call
        /// ids, whose format this contract does not define.
        /// </summary>
        int DeleteCall(int channelID, DateTime dtBegin);
        int DeleteCall(string callIds);
        int DeleteFenbeVosParent();
        IList<Activation> GetActivationKeys();
        IList<CtiImportSettings> GetAllImportSettings();
        /// <summary>
        /// The parameterless overload returns an IDataReader, which is disposable and should be
        /// closed by the caller. The bool overload returns a mapped AppConfig.
        /// </summary>
        IDataReader GetAppConfig();
        AppConfig GetAppConfig(bool reload);
        Entities.Call GetCall(Int32 callID);
        /// <summary>
        /// Every filter is optional, and orderBy and both operators are plain strings rather than
        /// enums, so the compiler does not check their text.
        /// </summary>
        IList<Entities.Call> GetCalls(Int32 maxRows = 0, Int32 callId = 0, Int32 channelId = 0, string orderBy = " CallID ASC ", string callIdFilterOperator = " = ", string channelIdFilterOperator = " = ");
        /// <summary>
        /// Same name, different results: this overload gives a reader for one provider id, and the
        /// next one gives a list scoped by fenbeVoID as well.
        /// </summary>
        IDataReader GetChannelsByProvider(int providerID);
        List<Channel> GetChannelsByProvider(int fenbeVoID, int providerID);
        Entities.Config GetConfig(string byConfigName);
        DataSet GetFalhasConexaoGravadorSintetico(DateTime dtToFilterInicial, DateTime dtToFilterFinal);
        FenbeVo GetFenbeVo();
        FenbeVo GetFenbeVo(int fenbeVoID);
        FenbeVo GetFenbeVoFromParent(string name, string password);
        List<FenbeVo> GetFenbeVos();
        string GetFileType();
        MireRo.Entities.CtiImport GetImport(int importID);
        CtiImportSettings GetImportSettings(int importID);
        IList<CtiImportTrunksToChannels> GetImportTrunksToChannels(int importID);
        Call GetLastCallFromChannnelId(int channelId);
        MireRo.Entities.CtiCall GetLastCallIDAndTicketIDIntegrated();
        FenbeVo GetParentFenbeVoFromLinkedServer();
        string GetScheduleConvertToMp3();
        CtiTelephoneExchange GetTelephoneExchange(int id);
        IList<CtiTicketField> GetTicketFields(int importID);
        CtiTicketIntegrationRules GetTicketIntegrationRules(int importID);
        IList<Ticket> GetTickets(int startTicketId, int maxTicketsToTake);
        /// <summary>
        /// All parameters are optional, so GetTickets() with no arguments binds here; the overload
        /// above requires both ints. The duration bounds are typed DateTime?, not TimeSpan.
        /// </summary>
        List<Ticket> GetTickets(TicketStatus ticketStatus = TicketStatus.Todos, CallType callType = CallType.Todos, string CallerId = "", DateTime? DtInicial = null, DateTime? DtFinal = null, DateTime? DurationInicial = null, DateTime? DurationFinal = null, string TicketSourceFile = "");
        /// <summary>
        /// A call with a single int binds to GetUser(int userID) at 378, and a call with two ints
        /// binds here.
        /// </summary>
        User GetUser(int userID, int fenbeVoID);
        User GetUser(string username);
        User GetUser(User user);
        User GetUser(int userID);
        IDataReader GetUserEventsOptions();
        /// <summary>
        /// The InsertCall overloads are told apart by types: (DateTime, string, int) here against
        /// (DateTime, int) at 383. A CallType argument selects 381 and a short selects 384. The
        /// overload at 382 also takes the call's begin date and an audio path.
        /// </summary>
        int InsertCall(DateTime dtBegin, string filepath, int channelID);
        int InsertCall(int channelID, string dtmf, CallType callType, DateTime dtDtmf, string binaBruto = "", string dtmfBruto = "");
        int InsertCall(int channelID, string bina, short callType, DateTime binaDate, DateTime callBeginDate, string audioFilepath, string binaBruto = "", string dtmfBruto = "");
        int InsertCall(DateTime dtBegin, int channelID);
        int InsertCall( int channelID, String bina, Int16 callType, DateTime binaDate, string binaBruto = "", string dtmfBruto="" );
        bool IsCtiEnabled();
        bool IsToKeepSourceFile();
        bool RemoveEmailManualRecebeNotificacoes(string email = "", int id = 0, string source = "");
        /// <summary>
        /// A long positional list with many adjacent bools and strings; a swapped argument of the
        /// same type still compiles, so named arguments are the clearer choice. The AppConfig
        /// overload takes a single object instead.
        /// </summary>
        int SaveAppConfig( string path, short timePerRecord, short timeTriesReconnect, bool startRecording, bool keepRecording, bool startWithWindows, string fileType, string dtSchedConvertToMp3, string typeAudiosDirectoryTree, string smtpServer, int smtpPort, string email, string emailPassword, bool ssl, string bkpPath, string bkpSchedOption, string dtBkpSchedule, string bkpDataOptions, bool hideSystrayIcon, string audioFilesDestinationPath, string audioFilesOrigin, DateTime dtTransfer, DateTime timeTransfer, bool transferFiles, bool transferRecords, bool selectTransfer, bool notifySpace, int spaceAlert );
        int SaveAppConfig(AppConfig appConfig);
        bool SaveCtiImportSettings(MireRo.Entities.CtiImportSettings ctiImportSettings);
        bool SaveCtiImportTrunksToChannels(List<CtiImportTrunksToChannels> trunksToChannelsList);
        void SaveCurrentFileAndCurrentTicket(CtiImportSettings importSettings, string currentFile = null, string currentTicket = null);
        /// <summary>
        /// id defaults to -1 when not given.
        /// </summary>
        bool SaveLog(string source, string action, string description, int id = -1);
        int SaveMailConfig(bool active, int userEventID, string controlName);
        int SaveScheduleBackup(string scheduleDate = null, string bkpSchedOption = null, string bkpDataOptions = null);
        void SaveTransferFiles(DateTime timeTransfer, string dtTransfer);
        void SetMgLinkedServerAddress(string linkedServerAddress);
        /// <summary>
        /// Defaults to 60 seconds and no test address.
        /// </summary>
        bool TestConnection(int secondsToTry = 60, string testIp = null);
        int UpdateCall(DateTime dtBegin, string filepath, int channelID, Enumeradores.CallType callType);
        int UpdateCall(int channelID, CallType callType, string dtmf, string dtmfBruto = "", string binaBruto = "");
        /// <summary>
        /// UpdateCall(channelID, dtEnd) with just two arguments binds here, with completed true and
        /// CallType.Entrada.
        /// </summary>
        int UpdateCall(int channelID, DateTime dtEnd, bool completed = true, CallType callType = CallType.Entrada, string dtmf = null, string dtmfBruto = "");
        int UpdateCall(int channelID, DateTime dtBegin, string dtmf, Enumeradores.CallType callType, DateTime dtDtmf, string dtmfBruto = "");
        /// <summary>
        /// The int here is a callID, not a channelID as in the other UpdateCall overloads, and a
        /// call with one int argument binds here.
        /// </summary>
        int UpdateCall(int callID, string filePath = null);
        int UpdateCall(int channelID, string audioFilepath, DateTime dtBegin, short callType);
        int UpdateChannel(int channelID, string name, string number, int secsBetweenCalls, bool enabled, bool showNameOrNumber, string binaMode, int timeSilence, int levelIdentify, decimal rxGainLevel);
        /// <summary>
        /// newFenbeVoID defaults to -1 when omitted.
        /// </summary>
        int UpdateFenbeVo(FenbeVo fenbeVo, int newFenbeVoID = -1);
        void UpdateFenbeVoIdDefaultValueOnAllTables(int newFenbeVoID);
        void UpdateFenbeVoIdOnAllTables(int fenbeVoID, int newFenbeVoID);
        int UpdateFilePath(string newFilePath, string oldFilePath);
        bool UpdateUser(int userID, bool? receberEmailNotificacao, string name = null, string userName = null, string password = null, string email = null);
        /// <summary>
        /// Name kept as it stands. IfExistsUpdate defaults to true and FenbeVoID to 0.
        /// </summary>
        void usp_SaveConfig(string ConfigName, string Value, bool IfExistsUpdate = true, int FenbeVoID = 0);
        bool SaveTicket(Ticket ticket, string ticketSourceFile, string newNameTicketFile, bool checkDuplicated);
        bool SaveCtiCalls(Call call, IList<CtiCall> ctiCalls);
        IList<Provider> GetProvidersAndItsChannels();
        System.Data.DataSet GetEmailRecebimentoNotificacoes(string emailtToFind = "");
        List<UserEventsOption> GetUserEventsOptions(int userEventsID);
        bool AddUpdateEmailManualRecebeNotificacoes(string email, int id = 0, string source = "");
        /// <summary>
        /// The three dates are passed as strings; olderThanInDays defaults to -1.
        /// </summary>
        int UpdateScheduleCallFilesCleanup(string dateFiles, string dateRecords, string dateBackUps, int olderThanInDays = -1);
        int SaveScheduleConvertToMp3(string scheduleDate = null);
        IList<Call> GetCallsOlderThan(DateTime date);
        int RemoveCallsFilePath(string callIds);
        DataSet GetFalhasConexaoGravadorAnalitico(DateTime dtToFilterInicial, DateTime dtToFilterFinal);
        List<UserEvents> GetUserEvents();
    }
}
