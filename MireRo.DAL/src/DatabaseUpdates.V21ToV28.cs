/*
 * Builds the SQL Server upgrade scripts that move the schema from version 20 through 28, one
 * read-only static property per target version, each returning the whole script as a single
 * string. Every part of a script is wrapped in the same guard, which reads the current version
 * from the default value of the AppConfig.DbVersion column and runs only while that number is
 * below the target. Each script ends with the version part, which bumps the row value and replaces
 * the column default. Later guards therefore see the new number and skip, so the scripts must be
 * applied in ascending order and can be rerun without repeating work.
 */
using System;
using System.Text;

namespace MireRo.DAL
{
    public static partial class DatabaseUpdates
    {
        #region -> Update de Banco de Dados para versão 21 <-

        /// <summary>
        /// Script for version 21: creates the CTI tables, then their foreign keys, then records
        /// version 21. Unlike the later properties, it writes the number 21 directly into each
        /// guard instead of using a {VERSION} placeholder.
        /// </summary>
        private static string UpdateTo21
        {
            get
            {
                var sb = new StringBuilder();

                #region -> Criação das Tabelas <-

                // The version is read from the column default, not from a row. SQL Server stores
                // DEFAULT (20) as "((20))", and the three REPLACE calls strip the parentheses and
                // quotes to leave "20". That string is converted to int for the comparison, and 20
                // < 21 runs the block. If AppConfig.DbVersion has no default, the subquery yields
                // NULL, the comparison is unknown and the block is skipped.
                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < 21) ");
                sb.AppendLine("BEGIN");
                // Any existing CtiCalls table is dropped, so its rows are not carried into the new
                // one. Dropping it also removes its foreign key, which is why the foreign-key part
                // below can recreate fk_ctiCalls_calls_id. The IF OBJECT_ID IS NULL test on the
                // next line is always true after this drop.
                sb.AppendLine("    IF OBJECT_ID('CtiCalls') IS NOT NULL");
                sb.AppendLine("        DROP TABLE CtiCalls;");
                sb.AppendLine("    IF OBJECT_ID('CtiCalls') IS NULL");
                sb.AppendLine("    \tCREATE TABLE dbo.CtiCalls (");
                sb.AppendLine("    \t\tFenbeVoID int NOT NULL,");
                // The primary key is declared inline on ID but covers both FenbeVoID and ID. The
                // IDENTITY value alone is therefore not the key.
                sb.AppendLine("    \t\tID INT NOT NULL CONSTRAINT pk_ctiCalls_id PRIMARY KEY(FenbeVoID, ID) IDENTITY,");
                sb.AppendLine("    \t\tCallID INT NULL,");
                sb.AppendLine("    \t\tTicketID INT NULL,");
                sb.AppendLine("    \t\tExtension NVARCHAR(20) NULL,");
                sb.AppendLine("    \t\tName NVARCHAR(50) NULL,");
                sb.AppendLine("    \t\tDialledNumber NVARCHAR(35) NULL,");
                sb.AppendLine("    \t\tCallDateTime DATETIME NULL,");
                sb.AppendLine("    \t\tDuration TIME(0) NULL,");
                sb.AppendLine("    \t\tCallType SMALLINT NULL,");
                sb.AppendLine("    \t\tNote NVARCHAR(100) NULL");
                sb.AppendLine("    \t\t) ON [PRIMARY]");

                // The remaining tables are created only when absent, so existing tables and their
                // data are left as they are.
                sb.AppendLine("    IF OBJECT_ID('CtiImport') IS NULL");
                sb.AppendLine("    \tCREATE TABLE dbo.CtiImport(");
                sb.AppendLine("    \t\t\tID INT NOT NULL CONSTRAINT pk_ctiImport_id PRIMARY KEY(ID) IDENTITY,");
                sb.AppendLine("    \t\t\tType NVARCHAR(10) NULL");
                sb.AppendLine("    \t\t) ON [PRIMARY]");

                sb.AppendLine("    IF OBJECT_ID('CtiImportSettings') IS NULL");
                sb.AppendLine("    \tCREATE TABLE dbo.CtiImportSettings (");
                sb.AppendLine("    \t\t\tID INT NOT NULL CONSTRAINT pk_ctiImportSettings_id PRIMARY KEY(ID) IDENTITY,");
                sb.AppendLine("    \t\t\tTelephoneExchangeID INT NOT NULL,");
                sb.AppendLine("    \t\t\tImportID INT NOT NULL,");
                sb.AppendLine("    \t\t\tPeriodicity DATETIME NULL,");
                sb.AppendLine("    \t\t\tConnectionString NVARCHAR(300) NULL,");
                sb.AppendLine("    \t\t\tPrefix NVARCHAR(20) NULL,");
                sb.AppendLine("    \t\t\t[Select] NVARCHAR(4000) NULL,");
                sb.AppendLine("    \t\t\tCurrentFile NVARCHAR(300) NULL,");
                sb.AppendLine("    \t\t\tCurrentTicket NVARCHAR(30) NULL,");
                sb.AppendLine("    \t\t\tPreservFor INT NULL,");
                sb.AppendLine("    \t\t\t[User] NVARCHAR(20) NULL,");
                sb.AppendLine("    \t\t\t[Password] NVARCHAR(20) NULL");
                sb.AppendLine("    \t\t) ON [PRIMARY]");

                sb.AppendLine("    IF OBJECT_ID('CtiImportTrunksToChannels') IS NULL");
                sb.AppendLine("    \tCREATE TABLE dbo.CtiImportTrunksToChannels(");
                sb.AppendLine("    \t\t\tID INT NOT NULL CONSTRAINT pk_ctiImportTrunksToChannels_id PRIMARY KEY(ID) IDENTITY,");
                sb.AppendLine("    \t\t\tImportID INT NOT NULL,");
                sb.AppendLine("    \t\t\tChannelID INT NOT NULL,");
                sb.AppendLine("    \t\t\tTrunkID NCHAR(7) NOT NULL,");
                sb.AppendLine("    \t\t\tTrunkType NCHAR(30) NULL,");
                sb.AppendLine("    \t\t\tTrunkName NCHAR(50) NULL");
                sb.AppendLine("    \t\t) ON [PRIMARY]");

                sb.AppendLine("    IF OBJECT_ID('CtiTelephoneExchanges') IS NULL");
                sb.AppendLine("    \tCREATE TABLE dbo.CtiTelephoneExchanges (");
                sb.AppendLine("    \t\t\tID INT NOT NULL CONSTRAINT pk_ctiTelephoneExchanges_id PRIMARY KEY(ID) IDENTITY,");
                sb.AppendLine("    \t\t\tName NVARCHAR(75) NULL,");
                sb.AppendLine("    \t\t\tManufacturer NVARCHAR(75) NULL,");
                sb.AppendLine("    \t\t\tModel NVARCHAR(75) NULL");
                sb.AppendLine("    \t\t) ON [PRIMARY]");

                sb.AppendLine("    IF OBJECT_ID('CtiTicketFields') IS NULL");
                sb.AppendLine("    \tCREATE TABLE dbo.CtiTicketFields (");
                sb.AppendLine("    \t\t\tID INT NOT NULL CONSTRAINT pk_ctiTicketFields_id PRIMARY KEY(ID) IDENTITY,");
                sb.AppendLine("    \t\t\tImportID INT NOT NULL,");
                sb.AppendLine("    \t\t\t[Description] NVARCHAR(200) NULL,");
                sb.AppendLine("    \t\t\t[Type] NVARCHAR(50) NULL,");
                sb.AppendLine("    \t\t\t[Name] NVARCHAR(50) NULL,");
                sb.AppendLine("    \t\t\t[Csv] NCHAR(1) NULL,");
                sb.AppendLine("    \t\t\t[Position] INT NULL,");
                sb.AppendLine("    \t\t\t[Length] INT NULL,");
                sb.AppendLine("    \t\t) ON [PRIMARY]");

                sb.AppendLine("    IF OBJECT_ID('CtiTickets') IS NULL");
                sb.AppendLine("    \tCREATE TABLE CtiTickets (");
                sb.AppendLine("    \t\tID INT NOT NULL CONSTRAINT pk_tickets_id PRIMARY KEY(ID) IDENTITY,");
                sb.AppendLine("    \t\tExtension NVARCHAR(20) NULL,");
                sb.AppendLine("    \t\tCallerID NVARCHAR(80) NULL,");
                sb.AppendLine("    \t\tCallDateTime DATETIME NULL,");
                sb.AppendLine("    \t\tCallType NVARCHAR(25) NULL,");
                sb.AppendLine("    \t\tDuration TIME(0) NULL,");
                sb.AppendLine("    \t\tTrunkID NVARCHAR(30) NULL,");
                sb.AppendLine("    \t\tTrunkType NVARCHAR(10) NULL");
                sb.AppendLine("    \t) ON [PRIMARY]");
                sb.AppendLine("END ");
                // The foreign keys are written as a separate part after this one because they
                // reference CtiImport, CtiTelephoneExchanges and CtiCalls. Those tables must
                // already exist when the constraints are added.
                sb.AppendLine("GO;");

                #endregion

                #region -> Criação das Foreign Keys <-

                // This part repeats the same version guard. The version number is changed only in
                // the last part, so the guard still reads the old value here.
                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < 21) ");
                sb.AppendLine("BEGIN");
                // Each constraint is added only when OBJECT_ID finds no object of that name in
                // dbo, so repeating this part does not fail on an existing key.
                sb.AppendLine("    IF (OBJECT_ID(N'dbo.fk_ctiCalls_calls_id') IS NULL)");
                // WITH CHECK validates the rows already in CtiCalls against Calls when the key is
                // added. ON DELETE CASCADE then removes a call's CtiCalls rows whenever the
                // matching Calls row is deleted.
                sb.AppendLine("    \tALTER TABLE dbo.CtiCalls WITH CHECK ADD CONSTRAINT [fk_ctiCalls_calls_id] FOREIGN KEY(FenbeVoID, CallID)");
                sb.AppendLine("    \tREFERENCES dbo.Calls (FenbeVoID, CallID) ON DELETE CASCADE");

                sb.AppendLine("    IF (OBJECT_ID(N'dbo.fk_ctiImportSettings_ctiImport_id') IS NULL)");
                sb.AppendLine("    \tALTER TABLE dbo.CtiImportSettings WITH CHECK ADD CONSTRAINT [fk_ctiImportSettings_ctiImport_id] FOREIGN KEY([ImportID])");
                sb.AppendLine("    \tREFERENCES dbo.CtiImport ([ID])");

                sb.AppendLine("    IF (OBJECT_ID(N'dbo.fk_ctiImportTrunksToChannels_ctiImport_id') IS NULL)");
                sb.AppendLine("    \tALTER TABLE dbo.CtiImportTrunksToChannels WITH CHECK ADD CONSTRAINT [fk_ctiImportTrunksToChannels_ctiImport_id] FOREIGN KEY([ImportID])");
                sb.AppendLine("    \tREFERENCES dbo.CtiImport ([ID])");

                sb.AppendLine("    IF (OBJECT_ID(N'dbo.fk_ctiImportSettings_ctiTelephoneExchanges_id') IS NULL)");
                sb.AppendLine("    \tALTER TABLE dbo.CtiImportSettings WITH CHECK ADD CONSTRAINT [fk_ctiImportSettings_ctiTelephoneExchanges_id] FOREIGN KEY([TelephoneExchangeID]) ");
                sb.AppendLine("    \tREFERENCES dbo.CtiTelephoneExchanges ([ID])");

                sb.AppendLine("    IF (OBJECT_ID(N'dbo.fk_ctiTicketFields_ctiImport_id') IS NULL)");
                sb.AppendLine("    \tALTER TABLE dbo.CtiTicketFields WITH CHECK ADD CONSTRAINT [fk_ctiTicketFields_ctiImport_id] FOREIGN KEY([ImportID]) ");
                sb.AppendLine("    \tREFERENCES dbo.CtiImport ([ID]) ");
                sb.AppendLine("END");
                sb.AppendLine("GO;");

                #endregion

                #region -> Atualização do número de Versão <-

                // The version is changed last, after every other part of the script. If it moved
                // earlier, the guards of the parts after it would read the new default and skip
                // their work.
                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < 21) ");
                sb.AppendLine("BEGIN");
                sb.AppendLine(" \tUPDATE Appconfig");
                sb.AppendLine(" \t   SET DbVersion = '21';");
                // The current default constraint on DbVersion is looked up in the catalog by table
                // and column, so it can be dropped whatever name it was created with. A default is
                // sure to exist here, because without one the guard above would have yielded NULL
                // and skipped this block.
                sb.AppendLine(" \tDECLARE @Command NVARCHAR(1000)");
                sb.AppendLine(" \tSELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name");
                sb.AppendLine(" \t  FROM sys.tables t ");
                sb.AppendLine(" \t\t\tJOIN sys.default_constraints d ON d.parent_object_id = t.object_id");
                sb.AppendLine(" \t\t\tJOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id");
                sb.AppendLine(" \t WHERE t.name = 'AppConfig' ");
                sb.AppendLine(" \t   AND c.name = 'DbVersion' ");
                sb.AppendLine(" \tEXECUTE  sp_executesql @Command");
                // The replacement default gets the fixed name df_appConfig_dbVersion. From version
                // 25 on, the scripts drop the default by this name instead of looking it up.
                sb.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (21) FOR DbVersion");
                sb.AppendLine("END ");

                #endregion

                return sb.ToString();
            }
        }

        #endregion

        #region -> Update de Banco de Dados para versão 22 <-

        /// <summary>
        /// Script for version 22: adds the Activation table and records version 22. Every {VERSION}
        /// in the text is replaced by 22 just before returning.
        /// </summary>
        private static string UpdateTo22
        {
            get
            {
                var sb = new StringBuilder();

                #region -> Criação das Tabelas <-

                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                sb.AppendLine("    IF OBJECT_ID('Activation') IS NULL");
                sb.AppendLine("    \tCREATE TABLE dbo.[Activation] (");
                sb.AppendLine("    \t\t\tID INT NOT NULL CONSTRAINT pk_activation_id PRIMARY KEY (ID) IDENTITY,");
                sb.AppendLine("    \t\t\t[ActivationKey] NVARCHAR(72) NOT NULL,");
                // Rows inserted without a Date get the server time at insert through the
                // df_activation_date default.
                sb.AppendLine("    \t\t\t[Date] DATETIME CONSTRAINT df_activation_date DEFAULT GETDATE()");
                sb.AppendLine("    \t\t) ON [PRIMARY]");
                sb.AppendLine("END ");
                sb.AppendLine("GO;");

                #endregion

                #region -> Atualização do número de Versão <-

                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                sb.AppendLine(" \tUPDATE Appconfig");
                sb.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sb.AppendLine(" \tDECLARE @Command NVARCHAR(1000)");
                sb.AppendLine(" \tSELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name");
                sb.AppendLine(" \t  FROM sys.tables t ");
                sb.AppendLine(" \t\t\tJOIN sys.default_constraints d ON d.parent_object_id = t.object_id");
                sb.AppendLine(" \t\t\tJOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id");
                sb.AppendLine(" \t WHERE t.name = 'AppConfig' ");
                sb.AppendLine(" \t   AND c.name = 'DbVersion' ");
                sb.AppendLine(" \tEXECUTE  sp_executesql @Command");
                sb.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sb.AppendLine("END ");

                #endregion

                // StringBuilder.Replace swaps every occurrence at once. "< {VERSION}" becomes "<
                // 22", "'{VERSION}'" becomes "'22'" and "DEFAULT ({VERSION})" becomes "DEFAULT
                // (22)".
                return sb.Replace("{VERSION}", "22").ToString();
            }
        }

        #endregion

        #region -> Update de Banco de Dados para versão 23 <-

        /// <summary>
        /// Script for version 23: adds four columns to Channels, then records version 23.
        /// </summary>
        private static string UpdateTo23
        {
            get
            {
                var sb = new StringBuilder();

                #region -> Adição de Campos ao Banco de Dados

                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(" \t   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(" \t  where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine(" BEGIN ");
                // Each column is checked in INFORMATION_SCHEMA before being added. A column that
                // already exists is skipped rather than making the ALTER fail.
                sb.AppendLine("    IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Channels' AND COLUMN_NAME = 'BinaMode') ");
                sb.AppendLine("        ALTER TABLE Channels ADD BinaMode NVARCHAR(13) ");
                sb.AppendLine("    IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Channels' AND COLUMN_NAME = 'IntensitySignalRecordingEnabled') ");
                sb.AppendLine("        ALTER TABLE Channels ADD IntensitySignalRecordingEnabled TINYINT NULL ");
                sb.AppendLine("    IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Channels' AND COLUMN_NAME = 'TimeSilence') ");
                sb.AppendLine("        ALTER TABLE Channels ADD TimeSilence INT NULL ");
                sb.AppendLine("    IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Channels' AND COLUMN_NAME = 'NoiseIdentify') ");
                sb.AppendLine("        ALTER TABLE Channels ADD NoiseIdentify INT NULL ");
                sb.AppendLine("END ");
                sb.AppendLine("GO;");

                #endregion

                #region -> Atualização do número de Versão <-

                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                sb.AppendLine(" \tUPDATE Appconfig");
                sb.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sb.AppendLine(" \tDECLARE @Command NVARCHAR(1000)");
                sb.AppendLine(" \tSELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name");
                sb.AppendLine(" \t  FROM sys.tables t ");
                sb.AppendLine(" \t\t\tJOIN sys.default_constraints d ON d.parent_object_id = t.object_id");
                sb.AppendLine(" \t\t\tJOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id");
                sb.AppendLine(" \t WHERE t.name = 'AppConfig' ");
                sb.AppendLine(" \t   AND c.name = 'DbVersion' ");
                sb.AppendLine(" \tEXECUTE  sp_executesql @Command");
                sb.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sb.AppendLine("END ");

                #endregion

                return sb.Replace("{VERSION}", "23").ToString();
            }
        }

        #endregion

        #region -> Update de Banco de Dados para versão 24 <-

        /// <summary>
        /// Script for version 24: inserts the IsCtiEnabled setting into Config, then records
        /// version 24.
        /// </summary>
        private static string UpdateTo24
        {
            get
            {
                var sb = new StringBuilder();

                #region -> Adição de Campos ao Banco de Dados

                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(" \t   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(" \t  where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine(" BEGIN ");
                // @FenbeVoID is the highest FenbeVoID among rows with IsOwn = 1, or 0 when there
                // is none. @ConfigID is one above the highest Value stored for the Config table in
                // IndexCounters. For example, a counter of 40 gives ConfigID 41.
                sb.AppendLine("   DECLARE @FenbeVoID INT = (select ISNULL(MAX(FenbeVoID), 0) from FenbeVos where IsOwn = 1),");
                sb.AppendLine("           @ConfigID INT = (select MAX(Value) + 1 from IndexCounters where TableName = 'Config');");
                // The setting is inserted only when no IsCtiEnabled row exists for that FenbeVoID.
                // It starts as the string '0' with ValueType 'Boolean'.
                sb.AppendLine("   IF NOT EXISTS (SELECT 1 FROM Config WHERE Name = 'IsCtiEnabled' AND FenbeVoID = @FenbeVoID) ");
                sb.AppendLine("       BEGIN ");
                sb.AppendLine("           INSERT INTO Config ( FenbeVoID, ConfigID, Name, Value, ValueType, Description) ");
                sb.AppendLine("           VALUES ( @FenbeVoID, @ConfigID, 'IsCtiEnabled', '0', 'Boolean', 'Indica se a Integração com PBX está habilitada') ");
                sb.AppendLine("       END");
                sb.AppendLine("END ");
                sb.AppendLine("GO;");

                #endregion

                #region -> Atualização do número de Versão <-

                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                sb.AppendLine(" \tUPDATE Appconfig");
                sb.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sb.AppendLine(" \tDECLARE @Command NVARCHAR(1000)");
                sb.AppendLine(" \tSELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name");
                sb.AppendLine(" \t  FROM sys.tables t ");
                sb.AppendLine(" \t\t\tJOIN sys.default_constraints d ON d.parent_object_id = t.object_id");
                sb.AppendLine(" \t\t\tJOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id");
                sb.AppendLine(" \t WHERE t.name = 'AppConfig' ");
                sb.AppendLine(" \t   AND c.name = 'DbVersion' ");
                sb.AppendLine(" \tEXECUTE  sp_executesql @Command");
                sb.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sb.AppendLine("END ");

                #endregion

                return sb.Replace("{VERSION}", "24").ToString();
            }
        }

        #endregion

        #region -> Update de Banco de Dados para versão 25 <-

        /// <summary>
        /// Script for version 25: moves the signal-intensity flag into BinaMode, adds RxGainLevel,
        /// then records version 25.
        /// </summary>
        private static string UpdateTo25
        {
            get
            {
                var sb = new StringBuilder();

                #region -> Adição de Campos ao Banco de Dados

                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("\t   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("\t  where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN ");
                // BinaMode is widened from 13 to 20 characters before the update below. The value
                // 'Intensidade de Sinal' is exactly 20 characters long and would not fit in the
                // old size.
                sb.AppendLine("   ALTER TABLE Channels ALTER COLUMN BinaMode NVARCHAR(20) NULL;");
                // Channels with IntensitySignalRecordingEnabled = 1 get that BinaMode value, and
                // only then is the old column dropped. This keeps the flag's meaning in BinaMode.
                // The check lets the step pass when the column is already gone.
                sb.AppendLine("   IF EXISTS(select column_name from INFORMATION_SCHEMA.Columns where column_name = 'IntensitySignalRecordingEnabled' and table_name = 'Channels')");
                sb.AppendLine("   BEGIN");
                sb.AppendLine("      UPDATE Channels SET BinaMode = 'Intensidade de Sinal' WHERE IntensitySignalRecordingEnabled = 1;");
                sb.AppendLine("      ALTER TABLE Channels DROP COLUMN IntensitySignalRecordingEnabled;");
                sb.AppendLine("   END");
                // This ALTER and the widening above have no existence check of their own; only the
                // version guard keeps them from running a second time. A DEFAULT on an added
                // nullable column applies only to new rows, so existing rows start as NULL.
                sb.AppendLine("   ALTER TABLE Channels ADD RxGainLevel Tinyint DEFAULT (0);");
                sb.AppendLine("END ");
                sb.AppendLine("GO;");

                #endregion

                #region -> Atualização do número de Versão <-

                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                // Existing channels are given 0 here, matching the default that new rows receive.
                sb.AppendLine("   UPDATE Channels SET RxGainLevel = 0;");
                sb.AppendLine("   UPDATE Appconfig");
                sb.AppendLine("      SET DbVersion = '{VERSION}';");
                // From this version on, the default is dropped by the fixed name that the version
                // 21 to 24 scripts assigned. The catalog lookup is no longer used.
                sb.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sb.AppendLine("    EXECUTE sp_executesql @sql;");
                sb.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sb.AppendLine("END ");
                #endregion

                return sb.Replace("{VERSION}", "25").ToString();
            }
        }

        #endregion

        #region -> Update de Banco de Dados para versão 26

        /// <summary>
        /// Script for version 26: adds MinimumTimePerRecordForSI to AppConfig and creates
        /// CtiTicketIntegrationRules with its key to CtiImport. It then records version 26.
        /// </summary>
        private static string UpdateTo26
        {
            get
            {
                var sb = new StringBuilder();

                #region -> Alteração de Campo no Banco de Dados
                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("\t   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("\t  where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN ");
                sb.AppendLine("   IF NOT EXISTS(select column_name from INFORMATION_SCHEMA.Columns where column_name = 'MinimumTimePerRecordForSI' and table_name = 'AppConfig')");
                sb.AppendLine("   BEGIN");
                // The default of 15 covers rows inserted later. The existing AppConfig rows are
                // set to 15 in the version part below.
                sb.AppendLine("      ALTER TABLE AppConfig ADD MinimumTimePerRecordForSI SMALLINT DEFAULT (15);");
                sb.AppendLine("   END");

                // The table is created only when absent. The foreign key to CtiImport is then
                // added only when no constraint of that name exists.
                sb.AppendLine("   IF (OBJECT_ID('CtiTicketIntegrationRules') IS NULL)");
                sb.AppendLine("      CREATE TABLE CtiTicketIntegrationRules (");
                sb.AppendLine("       \tID INT NOT NULL CONSTRAINT pk_ctiTicketIntegrationRules_id PRIMARY KEY(ID) IDENTITY,");
                sb.AppendLine("    \tImportID INT NOT NULL,");
                sb.AppendLine("    \t[Name] NVARCHAR(150) NOT NULL,");
                sb.AppendLine("    \t[Value] NVARCHAR(25) NULL");
                sb.AppendLine("\t  )");

                sb.AppendLine("    IF (OBJECT_ID(N'dbo.fk_ctiTicketIntegrationRules_ctiImport_id') IS NULL)");
                sb.AppendLine("    \tALTER TABLE CtiTicketIntegrationRules WITH CHECK");
                sb.AppendLine("    \tADD CONSTRAINT [fk_ctiTicketIntegrationRules_ctiImport_id] FOREIGN KEY([ImportID])");
                sb.AppendLine("    \tREFERENCES dbo.CtiImport ([ID])");
                sb.AppendLine("END ");
                sb.AppendLine("GO;");
                #endregion

                #region -> Atualização do número de Versão <-

                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                sb.AppendLine("   UPDATE Appconfig");
                sb.AppendLine("      SET DbVersion = '{VERSION}',");
                // This sets existing AppConfig rows, which were left NULL when the column was
                // added, to the same value as the new default.
                sb.AppendLine("          MinimumTimePerRecordForSI = 15;");
                sb.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sb.AppendLine("    EXECUTE sp_executesql @sql;");
                sb.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sb.AppendLine("END ");
                #endregion

                return sb.Replace("{VERSION}", "26").ToString();
            }
        }

        #endregion

        #region -> Atualização do Banco de Dados para versão 27 <-

        /// <summary>
        /// Script for version 27: widens CtiImport.Type and records version 27 inside a single
        /// guarded block. Both steps therefore run together or not at all.
        /// </summary>
        private static string UpdateTo27
        {
            get
            {
                var sb = new StringBuilder();

                #region -> Alteração de Campo no Banco de Dados
                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                // Type grows from 10 to 20 characters. NULL is stated so the column stays nullable
                // after the ALTER.
                sb.AppendLine("    ALTER TABLE CtiImport ALTER COLUMN [Type] NVARCHAR(20) NULL;");
                #endregion

                #region -> Atualização do número de Versão <-
                sb.AppendLine(" \tUPDATE Appconfig");
                sb.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sb.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sb.AppendLine("    EXECUTE sp_executesql @sql;");
                sb.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sb.AppendLine("END ");
                #endregion

                return sb.Replace("{VERSION}", "27").ToString();
            }
        }

        #endregion

        #region -> Atualização do Banco de Dados para versão 28 <-

        /// <summary>
        /// Script for version 28: adds Providers.Protocol, fills it for E1 providers, then records
        /// version 28.
        /// </summary>
        private static string UpdateTo28
        {
            get
            {
                var sb = new StringBuilder();

                #region -> Adição de Campo no Banco de Dados
                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                // The column is added without an existence check, so only the version guard keeps
                // this from running twice.
                sb.AppendLine("    ALTER TABLE Providers ADD Protocol NVARCHAR(8) NULL;");
                sb.AppendLine("END ");
                sb.AppendLine("GO;");
                #endregion

                #region -> Atualização do número de Versão <-
                sb.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sb.AppendLine("BEGIN");
                // Only E1 providers whose Protocol is still NULL get 'R2D MFC'. Any value already
                // set is left unchanged, and all other models stay NULL.
                sb.AppendLine("    UPDATE Providers SET Protocol = 'R2D MFC' WHERE Model = 'E1' AND Protocol IS NULL;");
                sb.AppendLine(" \tUPDATE Appconfig");
                sb.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sb.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sb.AppendLine("    EXECUTE sp_executesql @sql;");
                sb.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sb.AppendLine("END ");
                #endregion

                return sb.Replace("{VERSION}", "28").ToString();
            }
        }

        #endregion
    }
}
