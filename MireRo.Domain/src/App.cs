/*
 * Plain records with no behaviour: one settings record, plus records for calls, queued audio
 * files, channels, live channel status and access rules, all linked through ChannelID and CallID.
 * Every record carries FenbeVoID beside its own ID. A channel holds its calls and access rules
 * and points to one provider and one status row, while a call holds its queued audio files and
 * CtiCalls. The navigation properties are virtual, which lets Entity Framework put lazy-loading
 * proxies in their place.
 */
using System;

namespace MireRo.Domain
{
    /// <summary>
    /// Most switches here are bytes, many of them nullable, so callers must handle a missing value
    /// apart from zero.
    /// </summary>
    public class AppConfig
    {
        public int FenbeVoID { get; set; }
        public int AppConfigID { get; set; }
        public string AudioFilesBasePath { get; set; }
        public short MinimumTimePerRecord { get; set; }
        public Nullable<byte> StartRecordingWhenAppOpens { get; set; }
        public Nullable<byte> KeepRecordingWhenAppClosed { get; set; }
        public Nullable<short> TimeTriesReconnect { get; set; }
        public Nullable<byte> StartWithWindows { get; set; }
        public string FileType { get; set; }
        public string AppFolder { get; set; }
        /// <summary>
        /// The two cleanup dates are nullable, so a settings row may have neither set.
        /// </summary>
        public Nullable<System.DateTime> DtCallFilesCleanup { get; set; }
        public Nullable<System.DateTime> DtCallRecordsCleanup { get; set; }
        public Nullable<int> OlderThanToCleanup { get; set; }
        public string DbVersion { get; set; }
        public byte ConvertToMp3AfterCall { get; set; }
        public Nullable<System.DateTime> DtSchedConvertToMp3 { get; set; }
        public string TypeAudiosDirectoryTree { get; set; }
        public string SmtpServer { get; set; }
        public Nullable<int> SmtpPort { get; set; }
        public string Email { get; set; }
        public string EmailPassword { get; set; }
        public Nullable<byte> Ssl { get; set; }
        public string BackupPath { get; set; }
        public string BkpSchedOption { get; set; }
        public Nullable<System.DateTime> DtBkpSchedule { get; set; }
        public string BkpDataOptions { get; set; }
        public Nullable<byte> HideSystrayIcon { get; set; }
        public string SyncTypeServer { get; set; }
        public Nullable<byte> BinaInitialPosition { get; set; }
        public Nullable<byte> BinaStartByte { get; set; }
        public Nullable<byte> BinaEndByte { get; set; }
        public Nullable<int> BinaMin { get; set; }
        public Nullable<byte> IgnoreRule { get; set; }
        public Nullable<System.DateTime> DtUpdated { get; set; }
        public string AudioFilesDestinationPath { get; set; }
        public string AudioFilesOrigin { get; set; }
        /// <summary>
        /// DtTransfer is kept as text while TimeTransfer is a nullable DateTime; nothing here
        /// converts between them.
        /// </summary>
        public string DtTransfer { get; set; }
        public Nullable<DateTime> TimeTransfer { get; set; }
        public Nullable<byte> TransferFiles { get; set; }
        public Nullable<byte> TransferRecords { get; set; }
        public Nullable<byte> SelectTransfer { get; set; }
        public Nullable<int> SpaceAlert { get; set; }
        public Nullable<byte> NotifySpace { get; set; }
    }

    /// <summary>
    /// A queued audio file tied to one call through CallID, holding a source path and a target
    /// path.
    /// </summary>
    public class AudioFilesStack
    {
        public int FenbeVoID { get; set; }
        public int AudioFilesStackID { get; set; }
        public int CallID { get; set; }
        public string FilePath { get; set; }
        public string TargetFilePath { get; set; }
        /// <summary>
        /// DtCreated is not nullable, so a new object that is never set keeps DateTime.MinValue.
        /// </summary>
        public System.DateTime DtCreated { get; set; }

        public virtual Calls Calls { get; set; }
    }

    public class Calls
    {
        /// <summary>
        /// The collections start as empty HashSets, so Add works on a new call without a null
        /// check.
        /// </summary>
        public Calls()
        {
            this.AudioFilesStack = new System.Collections.Generic.HashSet<AudioFilesStack>();
            this.CtiCalls = new System.Collections.Generic.HashSet<CtiCalls>();
        }

        public int FenbeVoID { get; set; }
        public int CallID { get; set; }
        public Nullable<int> FilialCallID { get; set; }
        public int ChannelID { get; set; }
        public string ProviderName { get; set; }
        public string ChannelName { get; set; }
        public string Note { get; set; }
        public string Dtmf { get; set; }
        /// <summary>
        /// Outgoing is a nullable short rather than a bool, so callers must handle null and any
        /// value other than 0 or 1.
        /// </summary>
        public Nullable<short> Outgoing { get; set; }
        public Nullable<System.DateTime> DtBegin { get; set; }
        public Nullable<System.DateTime> DtEnd { get; set; }
        public string FilePath { get; set; }
        public Nullable<System.DateTime> DtDtmf { get; set; }
        /// <summary>
        /// Completed is a plain byte, so a new call starts at 0 until it is set.
        /// </summary>
        public byte Completed { get; set; }
    
        public virtual System.Collections.Generic.ICollection<AudioFilesStack> AudioFilesStack { get; set; }
        public virtual Channels Channels { get; set; }
        public virtual System.Collections.Generic.ICollection<CtiCalls> CtiCalls { get; set; }
    }

    /// <summary>
    /// UserID and RoleID are both nullable, so a rule may hold either, both or neither; nothing
    /// here enforces a choice. The period bounds are nullable too, so either end may be open.
    /// </summary>
    public class CallsAccessRules
    {
        public int FenbeVoID { get; set; }
        public int CallsAccessRuleID { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> RoleID { get; set; }
        public int ChannelID { get; set; }
        public Nullable<int> TargetFenbeVoID { get; set; }
        public Nullable<System.DateTime> DtCallsPeriodBegin { get; set; }
        public Nullable<System.DateTime> DtCallsPeriodEnd { get; set; }
    
        public virtual Channels Channels { get; set; }
    }

    public class Channels
    {
        /// <summary>
        /// Starts both collections empty, as the Calls constructor does, to avoid null collections
        /// on new channels.
        /// </summary>
        public Channels()
        {
            this.Calls = new System.Collections.Generic.HashSet<Calls>();
            this.CallsAccessRules = new System.Collections.Generic.HashSet<CallsAccessRules>();
        }

        public int FenbeVoID { get; set; }
        public int ChannelID { get; set; }
        public int ProviderID { get; set; }
        /// <summary>
        /// Channel is a byte here but a short in ChannelsStatus, so copying it to the status widens
        /// it without a cast, and copying back needs an explicit cast.
        /// </summary>
        public byte Channel { get; set; }
        public string ChannelType { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public Nullable<int> SecsBetweenCalls { get; set; }
        public Nullable<byte> Enabled { get; set; }
        public Nullable<byte> ShowNameOrNumber { get; set; }
    
        public virtual System.Collections.Generic.ICollection<Calls> Calls { get; set; }
        public virtual System.Collections.Generic.ICollection<CallsAccessRules> CallsAccessRules { get; set; }
        public virtual Providers Providers { get; set; }
        /// <summary>
        /// A single reference, not a collection: each channel has at most one status row.
        /// </summary>
        public virtual ChannelsStatus ChannelsStatus { get; set; }
    }
    
    /// <summary>
    /// Repeats Name, Channel and ChannelType from Channels under the same FenbeVoID and ChannelID,
    /// so the two copies can differ unless both are written together.
    /// </summary>
    public class ChannelsStatus
    {
        public int FenbeVoID { get; set; }
        public int ChannelID { get; set; }
        public string Name { get; set; }
        public string ChannelName { get; set; }
        public string Identifier { get; set; }
        public string ContactName { get; set; }
        public Nullable<System.DateTime> DtBegin { get; set; }
        public short Channel { get; set; }
        public string ChannelType { get; set; }
        public string CallStatus { get; set; }
        public Nullable<byte> RecordStatus { get; set; }

        public virtual Channels Channels { get; set; }
    }

}
