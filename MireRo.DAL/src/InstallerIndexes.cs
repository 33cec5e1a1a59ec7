/*
 * Builds one SQL Server script that creates a fixed set of nonclustered indexes, skipping any that
 * already exist. The static constructor fills a private list of index descriptions.
 * GetCreateIndexesScript wraps each entry in an existence check and joins the results in list
 * order. Callers only read the finished script. The list is never changed after the type is first
 * used.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MireRo.DAL
{
    /// <summary>
    /// Holds no instance state. All index definitions live in the static list, which is filled once
    /// before the first call to GetCreateIndexesScript.
    /// </summary>
    public static class InstallerIndexes
    {
        #region Estruturas / Fields / Properties
        /// <summary>
        /// Describes one index. indexName and tableName drive the existence check, and
        /// createIndexCmd is the statement that runs when that check finds nothing.
        /// </summary>
        public class Indexes
        {
            /// <summary>
            /// Must match the name used inside createIndexCmd. The guard looks the index up by this
            /// name, so a mismatch would let the CREATE run again on a later install.
            /// </summary>
            public string indexName = string.Empty;
            public string tableName = string.Empty;
            public string createIndexCmd = string.Empty;
        }

        /// <summary>
        /// Assigned only in the static constructor. Its order is the order of the statements in the
        /// generated script.
        /// </summary>
        private static IList<Indexes> _indexes;

        #endregion

        #region Construtor
        
        /// <summary>
        /// Registers twenty entries. Several tables, such as Calls, get more than one index, each
        /// with a distinct name. Adding an index means adding one line here with a name that is
        /// unique on its table.
        /// </summary>
        static InstallerIndexes()
        {
            _indexes = new List<Indexes>();

            _indexes.Add(new Indexes() { indexName = "index_Name", tableName = "Config", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Name ON Config(Name) INCLUDE(Value, ValueType, FenbeVoID, ConfigID, Description)" });
            _indexes.Add(new Indexes() { indexName = "index_TableSource", tableName = "SyncLogs", createIndexCmd = "CREATE NONCLUSTERED INDEX index_TableSource ON SyncLogs(TableSource) INCLUDE(FenbeVoID, ID, Action, Date)" });
            _indexes.Add(new Indexes() { indexName = "index_Provider", tableName = "Providers", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Provider ON Providers(Provider, Port, Active, Date) INCLUDE(Name, Model, Protocol, IP, Mask, Gateway, Mac)" });
            _indexes.Add(new Indexes() { indexName = "index_FenbeVo", tableName = "FenbeVos", createIndexCmd = "CREATE NONCLUSTERED INDEX index_FenbeVo ON FenbeVos(FenbeVoID, IsOwn, IsParent) INCLUDE(Name, Address)" });
            _indexes.Add(new Indexes() { indexName = "index_Mac", tableName = "Macs", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Mac ON Macs(FenbeVoID, MacID, ProviderID) INCLUDE(Mac)" });
            _indexes.Add(new Indexes() { indexName = "index_ChannelsStatus", tableName = "ChannelsStatus", createIndexCmd = "CREATE NONCLUSTERED INDEX index_ChannelsStatus ON ChannelsStatus(Channel, RecordStatus, DtBegin, CallStatus) INCLUDE(Name, ChannelName, Identifier, ContactName)" });
            _indexes.Add(new Indexes() { indexName = "index_Channels", tableName = "Channels", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Channels ON Channels(ProviderID, Channel, SecsBetweenCalls, Enabled, ShowNameOrNumber, TimeSilence, NoiseIdentify, RxGainLevel) INCLUDE(Name, Number, BinaMode, ChannelType)" });
            _indexes.Add(new Indexes() { indexName = "index_CallsAccessRules", tableName = "CallsAccessRules", createIndexCmd = "CREATE NONCLUSTERED INDEX index_CallsAccessRules ON CallsAccessRules(UserID, RoleID, ChannelID) INCLUDE(TargetFenbeVoID, DtCallsPeriodBegin, DtCallsPeriodEnd)" });
            // The three Calls indexes differ only in name and columns. Each is checked and created
            // on its own.
            _indexes.Add(new Indexes() { indexName = "index_Calls", tableName = "Calls", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Calls ON Calls(ChannelID, Outgoing, FilePath) INCLUDE(CallID, FenbeVoID, DtBegin, DtEnd, Completed, ChannelName, ProviderName, Dtmf)" });
            _indexes.Add(new Indexes() { indexName = "index_Calls2", tableName = "Calls", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Calls2 ON Calls(Outgoing, FilePath) INCLUDE(FenbeVoID, CallID, DtBegin, DtEnd)" });
            _indexes.Add(new Indexes() { indexName = "index_Calls3", tableName = "Calls", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Calls3 ON Calls([ChannelID]) INCLUDE([FenbeVoID],[CallID],[FilialCallID],[ProviderName],[ChannelName],[Note],[Dtmf],[Outgoing],[DtBegin],[DtEnd],[FilePath],[DtDtmf],[Completed],[BinaBruto],[DtmfBruto])" });
            _indexes.Add(new Indexes() { indexName = "index_AppConfig", tableName = "AppConfig", createIndexCmd = "CREATE NONCLUSTERED INDEX index_AppConfig ON AppConfig(FenbeVoID, AppConfigID) INCLUDE([MinimumTimePerRecord], [MinimumTimePerRecordForSI], [StartRecordingWhenAppOpens], [KeepRecordingWhenAppClosed], [TimeTriesReconnect], [StartWithWindows], [AppFolder], [DtCallFilesCleanup], [DtCallRecordsCleanup], [OlderThanToCleanup], [DbVersion], [ConvertToMp3AfterCall], [DtSchedConvertToMp3], [TypeAudiosDirectoryTree], [SmtpServer], [SmtpPort], [Email], [EmailPassword], [Ssl], [BackupPath], [NotifySpace], [BinaValidateStartPosition], [BinaValidateEndPosition], [BinaShowSpecialDigits], [BinaIgnoreQtdFinalPosition], [DtBackUpDataBaseFilesCleanup], [BinaShowOnlyBinaDigits])" });
            _indexes.Add(new Indexes() { indexName = "index_Contacts", tableName = "Contacts", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Contacts ON Contacts(FenbeVoID, ContactID) INCLUDE([Name], [Number])" });
            _indexes.Add(new Indexes() { indexName = "index_Controls", tableName = "Controls", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Controls ON Controls(FenbeVoID, ControlID) INCLUDE(Name, Description, Form, Application, IsParent)" });
            _indexes.Add(new Indexes() { indexName = "index_IndexCounters", tableName = "IndexCounters", createIndexCmd = "CREATE NONCLUSTERED INDEX index_IndexCounters ON IndexCounters(FenbeVoID) INCLUDE(TableName, Value, DtUpdated)" });
            _indexes.Add(new Indexes() { indexName = "index_Permissions", tableName = "Permissions", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Permissions ON Permissions(FenbeVoID) INCLUDE(Name)" });
            _indexes.Add(new Indexes() { indexName = "index_PermissionsToRoles", tableName = "PermissionsToRoles", createIndexCmd = "CREATE NONCLUSTERED INDEX index_PermissionsToRoles ON PermissionsToRoles(FenbeVoID, PermissionID, RoleID) INCLUDE(Type)" });
            _indexes.Add(new Indexes() { indexName = "index_Roles", tableName = "Roles", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Roles ON Roles(FenbeVoID, RoleID) INCLUDE(Name)" });
            _indexes.Add(new Indexes() { indexName = "index_UserEvents", tableName = "UserEvents", createIndexCmd = "CREATE NONCLUSTERED INDEX index_UserEvents ON UserEvents(FenbeVoID, UserEventID) INCLUDE(Name)" });
            _indexes.Add(new Indexes() { indexName = "index_Users", tableName = "Users", createIndexCmd = "CREATE NONCLUSTERED INDEX index_Users ON Users(FenbeVoID, UserID) INCLUDE(Name, UserName, Password, Email, ReceberEmailNotificacao)" });

        }

        #endregion

        #region Geters

            /// <summary>
            /// Produces a single guarded statement. For the Config entry this gives IF NOT
            /// EXISTS(SELECT * FROM sys.indexes WHERE name = 'index_Name' AND object_id =
            /// OBJECT_ID('Config')) BEGIN CREATE NONCLUSTERED INDEX index_Name ON Config(Name)
            /// INCLUDE(...) END.
            /// </summary>
            private static string GetCreateIndexScript(string indexName, string tableName, string createIndexCmd)
            {
                // The check matches on index name and table only, not on columns. Editing the
                // column list of an index that already exists in a database leaves that index
                // unchanged. If the table itself is absent, OBJECT_ID yields NULL, so no row
                // matches and the CREATE is still attempted.
                return String.Format("IF NOT EXISTS(SELECT * FROM sys.indexes WHERE name = '{0}' AND object_id = OBJECT_ID('{1}')) BEGIN {2} END", indexName, tableName, createIndexCmd);
            }

            /// <summary>
            /// Returns the whole script as one string with one guarded statement per line. Running
            /// it repeatedly creates only the indexes still missing.
            /// </summary>
            public static string GetCreateIndexesScript()
            {
                StringBuilder script = new StringBuilder();
                // Keeps list order. No batch separators are added between the statements, so the
                // result runs as a single batch.
                foreach (Indexes item in _indexes)
                    script.AppendLine(GetCreateIndexScript(item.indexName, item.tableName, item.createIndexCmd));

                // Ends with a trailing newline from the last AppendLine.
                return script.ToString();
            }

            #endregion


    }


}
