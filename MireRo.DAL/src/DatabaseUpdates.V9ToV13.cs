/*
 * Builds the SQL Server upgrade scripts that take the database schema up to versions 9 through 13,
 * one read-only property per target version, each returning the whole T-SQL text assembled with a
 * StringBuilder. The current version is read from the default value of AppConfig.DbVersion, not
 * from the row itself, and each gated block compares it with the property's target number, so work
 * that is already done is skipped and running a script twice does no harm. Every script ends by
 * writing its number into both the row and the column default, which is what closes its own gates
 * and opens the next script's. Later scripts act on objects made by earlier ones, such as the
 * SslTsl column renamed in UpdateTo12, so they must be applied in ascending order.
 */
namespace MireRo.DAL
{
    /// <summary>
    /// Classe responsável por atualizar a base de dados conforme a versão do dll.
    /// </summary>
    public static partial class DatabaseUpdates
    {
        #region Scripts de atualização do Banco de Dados (SQL Server)

        /// <summary>
        /// Script for version 9: adds the SslTsl column, creates and seeds the UserEvents and
        /// UserEventsOptions tables, then records version 9, in five blocks separated by GO; lines.
        /// </summary>
        private static string UpdateTo9
        {
            get
            {
                // AppendLine puts a line break after each fragment, so every SQL line stays
                // separate and each GO; marker sits on its own line.
                System.Text.StringBuilder script = new System.Text.StringBuilder();
                // Version gate: reads the default of AppConfig.DbVersion and strips parentheses
                // and quotes, so a stored default such as ('8') or ((8)) becomes 8, which SQL
                // Server converts to int for the comparison with 9. If the column has no default,
                // the subquery yields NULL, the comparison is unknown and the block is skipped.
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 9)");
                script.AppendLine(" BEGIN ");
                // Each object in this script is added only when missing, so a database that
                // already has the column or table passes through unchanged.
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'SslTsl')");
                script.AppendLine(" 	BEGIN ");
                script.AppendLine(" 		ALTER TABLE AppConfig ADD SslTsl TINYINT NULL DEFAULT '0' ");
                script.AppendLine(" 	END	");
                // OBJECT_ID returns NULL when no object of that name exists, which is the only
                // case in which the table is created.
                script.AppendLine(" 	IF(OBJECT_ID('UserEvents') IS NULL) ");
                script.AppendLine(" 	BEGIN ");
                script.AppendLine(" 		CREATE TABLE UserEvents(");
                // FenbeVoID defaults to 0 because the seed inserts below leave it out, so every
                // seeded event and option row lands under FenbeVoID 0.
                script.AppendLine(" 			FenbeVoID INT NOT NULL DEFAULT (0),");
                script.AppendLine(" 			UserEventID INT NOT NULL CONSTRAINT pk_UserEvents_uid PRIMARY KEY (FenbeVoID, UserEventID),");
                script.AppendLine(" 			Name VARCHAR(100) NULL");
                script.AppendLine(" 			) ");
                script.AppendLine(" 	END ");
                script.AppendLine(" END ");
                // The next block repeats the version check in full, so it can run on its own
                // without relying on anything declared in the block before it.
                script.AppendLine(" GO;");
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 9)");
                script.AppendLine(" BEGIN	");
                // Seeding is guarded on the whole table being empty: if any row exists, none of
                // the five events is inserted, even when some of them are missing.
                script.AppendLine(" 	IF NOT EXISTS(SELECT 1 FROM UserEvents) ");
                script.AppendLine(" 	BEGIN ");
                script.AppendLine(" 		INSERT INTO UserEvents ( UserEventID, Name )		");
                script.AppendLine(" 				  SELECT  1, 'Gravação Inicializada'");
                script.AppendLine(" 		UNION ALL SELECT  2, 'Gravação Finalizada'");
                script.AppendLine(" 		UNION ALL SELECT  3, 'Reconexão Gravador'		");
                script.AppendLine(" 		UNION ALL SELECT  4, 'Perda de Conexão Gravador'");
                script.AppendLine(" 		UNION ALL SELECT  5, 'Falha de Conexão Gravador'	");
                script.AppendLine(" 	END ");
                script.AppendLine(" END ");
                script.AppendLine(" GO;");
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 9)");
                script.AppendLine(" BEGIN ");
                script.AppendLine(" 	IF(OBJECT_ID('UserEventsOptions') IS NULL)");
                script.AppendLine(" 	BEGIN ");
                script.AppendLine(" 			CREATE TABLE UserEventsOptions( ");
                script.AppendLine(" 			FenbeVoID      INT NOT NULL DEFAULT (0), ");
                // The key combines FenbeVoID, UserEventID and ID, so each option is tied to an
                // event number within the same FenbeVoID.
                script.AppendLine(" 			UserEventID     INT NOT NULL, /*Não pode ser IDENTITY*/ ");
                script.AppendLine(" 			ID              INT NOT NULL CONSTRAINT pk_UserEventsOptions_uid PRIMARY KEY (FenbeVoID, UserEventID, ID), ");
                script.AppendLine(" 			Name            VARCHAR(100) NULL,");
                script.AppendLine(" 			ControlName     VARCHAR(100) NULL,");
                script.AppendLine(" 			Active          TINYINT NULL");
                script.AppendLine(" 			) ");
                script.AppendLine(" 	END ");
                script.AppendLine(" END ");
                script.AppendLine(" GO;");
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 9)");
                script.AppendLine(" BEGIN ");
                script.AppendLine(" 	IF NOT EXISTS(SELECT 1 FROM UserEventsOptions)");
                script.AppendLine(" 	BEGIN ");
                // Two options per event: UserEventID matches an event seeded above, ID runs from 1
                // to 10 across all events, and each event gets an enabled row with Active 0 and a
                // disabled row with Active 1. For example, event 3 gets IDs 5 and 6.
                script.AppendLine(" 		INSERT INTO UserEventsOptions ( UserEventID, ID, Name, ControlName, Active )");
                script.AppendLine(" 			       SELECT 1, 1, 'Habilitado', 'rbRecOnEnabled', 0 ");
                script.AppendLine(" 		UNION ALL SELECT  1, 2, 'Desabilitado', 'rbRecOnDisabled', 1");
                script.AppendLine(" 		UNION ALL SELECT  2, 3, 'Habilitado', 'rbRecOffEnabled', 0");
                script.AppendLine(" 		UNION ALL SELECT  2, 4, 'Desabilitado', 'rbRecOffDisabled', 1 ");
                script.AppendLine(" 		UNION ALL SELECT  3, 5, 'Habilitado', 'rbReconnectEnabled', 0 ");
                script.AppendLine(" 		UNION ALL SELECT  3, 6, 'Desabilitado', 'rbReconnectDisabled', 1");
                script.AppendLine(" 		UNION ALL SELECT  4, 7, 'Habilitado', 'rbLostConnectEnabled', 0 ");
                script.AppendLine(" 		UNION ALL SELECT  4, 8, 'Desabilitado', 'rbLostConnectDisabled', 1");
                script.AppendLine(" 		UNION ALL SELECT  5, 9, 'Habilitado', 'rbCantConnectEnabled', 0 ");
                script.AppendLine(" 		UNION ALL SELECT  5, 10,'Desabilitado', 'rbCantConnectDisabled', 1");
                script.AppendLine(" 	END ");
                script.AppendLine(" END ");
                script.AppendLine(" GO;");
                // The version bump has to be the last block, because it changes the default that
                // every gate reads; once it has run, any block of this script placed after it
                // would see 9 and be skipped.
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine("    from INFORMATION_SCHEMA.Columns");
                script.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 9)");
                script.AppendLine(" BEGIN	");
                // Both the row value and the column default move to 9; only the default is what
                // the gates read.
                script.AppendLine(" 	UPDATE Appconfig");
                script.AppendLine(" 	   SET DbVersion = '9'; ");
                script.AppendLine(" 	DECLARE @Command NVARCHAR(1000) ");
                script.AppendLine(" 	");
                // The existing default constraint can carry any name, including one generated by
                // SQL Server, so its name is found in sys.default_constraints by table and column,
                // and the DROP statement is built as dynamic SQL around that name.
                script.AppendLine(" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                script.AppendLine(" 	  FROM sys.tables t ");
                script.AppendLine(" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id");
                script.AppendLine(" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id");
                script.AppendLine(" 	 WHERE t.name = 'AppConfig' ");
                script.AppendLine(" 	   AND c.name = 'DbVersion' ");
                script.AppendLine(" 	EXECUTE  sp_executesql @Command ");
                // The new default gets a fixed name, but the next script still finds it through
                // the catalog join, not by that name.
                script.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (9) FOR DbVersion ");
                script.AppendLine(" END ");
                return script.ToString();
            }
        }

        /// <summary>
        /// Script for version 10: adds seven nullable AppConfig columns in one gated block, each
        /// behind its own existence check, then records version 10 in a second block.
        /// </summary>
        private static string UpdateTo10
        {
            get
            {
                System.Text.StringBuilder script = new System.Text.StringBuilder();
                // Same gate as in UpdateTo9, comparing the parsed DbVersion default with 10.
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 10) ");
                script.AppendLine(" BEGIN");
                // Each IF covers only the single ALTER on the following line, so no BEGIN and END
                // are needed around it.
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'AudioFilesDestinationPath') ");
                script.AppendLine(" 		ALTER TABLE AppConfig ADD AudioFilesDestinationPath NVARCHAR(250) NULL; ");
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'AudioFilesOrigin')");
                script.AppendLine(" 		ALTER TABLE AppConfig ADD AudioFilesOrigin NVARCHAR(250) NULL;");
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DtTransfer')");
                script.AppendLine(" 		ALTER TABLE AppConfig ADD DtTransfer NVARCHAR(20) NULL; ");
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'TimeTransfer')");
                script.AppendLine(" 		ALTER TABLE AppConfig ADD TimeTransfer SMALLDATETIME NULL;");
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'TransferFiles') ");
                script.AppendLine(" 		ALTER TABLE AppConfig ADD TransferFiles TINYINT NULL; ");
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'TransferRecords') ");
                script.AppendLine(" 		ALTER TABLE AppConfig ADD TransferRecords TINYINT NULL; ");
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'SelectTransfer')");
                script.AppendLine(" 		ALTER TABLE AppConfig ADD SelectTransfer TINYINT NULL;");
                script.AppendLine(" END");
                script.AppendLine(" GO; ");
                // Same version-bump steps as in UpdateTo9: set the row, drop whatever default
                // exists, add df_appConfig_dbVersion with 10.
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
                script.AppendLine("    from INFORMATION_SCHEMA.Columns ");
                script.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 10)");
                script.AppendLine(" BEGIN	");
                script.AppendLine(" 	UPDATE Appconfig");
                script.AppendLine(" 	   SET DbVersion = '10';");
                script.AppendLine(" 	DECLARE @Command NVARCHAR(1000) ");
                script.AppendLine(" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                script.AppendLine(" 	  FROM sys.tables t ");
                script.AppendLine(" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id");
                script.AppendLine(" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id");
                script.AppendLine(" 	 WHERE t.name = 'AppConfig' ");
                script.AppendLine(" 	   AND c.name = 'DbVersion' ");
                script.AppendLine(" 	EXECUTE  sp_executesql @Command ");
                script.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (10) FOR DbVersion");
                script.AppendLine(" END");
                return script.ToString();
            }
        }

        /// <summary>
        /// Script for version 11: adds Provider and ChannelType columns, creates Config and
        /// ChannelsStatus with a foreign key to Channels, fills ChannelsStatus from active
        /// channels, renames a misspelled AppConfig column, seeds an IndexCounters row for Config
        /// and records version 11. Its text holds a {0} format placeholder that has to be filled
        /// before it can run.
        /// </summary>
        private static string UpdateTo11
        {
            get
            {
                System.Text.StringBuilder script = new System.Text.StringBuilder();
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns ");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 11)");
                script.AppendLine(" BEGIN	 ");
                // Both ALTERs act on Providers and Channels, which no script here creates, so
                // those tables must already exist.
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Providers' AND COLUMN_NAME = 'Provider') ");
                script.AppendLine(" 	BEGIN");
                script.AppendLine(" 		ALTER TABLE Providers ADD Provider TINYINT NULL; ");
                script.AppendLine(" 	END");
                script.AppendLine(" 	IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Channels' AND COLUMN_NAME = 'ChannelType') ");
                script.AppendLine(" 	BEGIN");
                script.AppendLine(" 		ALTER TABLE Channels ADD ChannelType NVARCHAR(3);");
                script.AppendLine(" 	END");
                script.AppendLine(" END ");

                // No GO; line comes before this block, so it sits in the same segment of text as
                // the column additions above.
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns ");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 11)");
                script.AppendLine(" BEGIN ");
                script.AppendLine(" 	IF (OBJECT_ID('Config') IS NULL) ");
                script.AppendLine(" 	BEGIN");
                script.AppendLine(" 		CREATE TABLE Config( ");
                // Unlike UserEvents, the FenbeVoID column here has no inline default;
                // ChannelsStatus gets one later through a named constraint, while Config gets
                // none.
                script.AppendLine(" 					FenbeVoID  INT NOT NULL,");
                script.AppendLine(" 					ConfigID    INT NOT NULL CONSTRAINT pk_config_cid PRIMARY KEY(FenbeVoID, ConfigID), ");
                script.AppendLine(" 					Name        NVARCHAR(50) NULL, ");
                script.AppendLine(" 					Value		NVARCHAR(250) NULL,");
                script.AppendLine(" 					ValueType	NVARCHAR(10) NULL, ");
                script.AppendLine(" 					Description NVARCHAR(150) NULL)");
                script.AppendLine(" 	END");
                script.AppendLine(" 	IF (OBJECT_ID('ChannelsStatus') IS NULL) ");
                script.AppendLine(" 	BEGIN");
                script.AppendLine(" 		CREATE TABLE ChannelsStatus (");
                script.AppendLine(" 			FenbeVoID INT NOT NULL, ");
                script.AppendLine(" 			ChannelID INT NOT NULL CONSTRAINT pk_channelsStatus_cid PRIMARY KEY(FenbeVoID, ChannelID),");
                script.AppendLine(" 			Name NVARCHAR(35) NULL,");
                script.AppendLine(" 			ChannelName NVARCHAR(35) NULL, ");
                script.AppendLine(" 			Identifier NVARCHAR(30) NULL,");
                script.AppendLine(" 			ContactName NVARCHAR(20) NULL, ");
                script.AppendLine(" 			DtBegin DATETIME NULL, ");
                script.AppendLine(" 			Channel SMALLINT NULL, ");
                script.AppendLine(" 			ChannelType NVARCHAR(3) NULL,");
                script.AppendLine(" 			CallStatus NVARCHAR(15) NULL,");
                script.AppendLine(" 			RecordStatus TINYINT NULL) ");
                script.AppendLine(" 	END");
                // The foreign key ties each status row to a Channels row with the same FenbeVoID
                // and ChannelID; WITH CHECK makes SQL Server validate rows already in the table
                // when the constraint is added.
                script.AppendLine(" 	IF (OBJECT_ID(N'[dbo].[fk_channelsStatus_channels_cid]') IS NULL)");
                script.AppendLine(" 		ALTER TABLE [dbo].[ChannelsStatus] WITH CHECK ADD CONSTRAINT [fk_channelsStatus_channels_cid] FOREIGN KEY([FenbeVoID], [ChannelID]) ");
                script.AppendLine(" 		REFERENCES [dbo].[Channels] ([FenbeVoID], [ChannelID])");
                script.AppendLine(" END ");
                script.AppendLine(" GO;");
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns ");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 11)");
                script.AppendLine(" BEGIN ");
                script.AppendLine(" 	IF (OBJECT_ID('df_channelsStatus_fenbeVoID') IS NULL)");
                // The {0} token is not filled by this property; the returned text carries it as a
                // composite-format placeholder, and DEFAULT ({0}) is not valid T-SQL until a value
                // replaces it.
                script.AppendLine(" 		ALTER TABLE ChannelsStatus ADD CONSTRAINT df_channelsStatus_fenbeVoID DEFAULT ({0}) FOR FenbeVoID; ");
                script.AppendLine(" END ");
                script.AppendLine(" GO; ");
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns ");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 11)");
                script.AppendLine(" BEGIN ");
                // Channels whose provider has model MG4C are marked with ChannelType Anl.
                script.AppendLine(" 	UPDATE Channels");
                script.AppendLine(" 	   SET ChannelType = 'Anl' ");
                script.AppendLine(" 	 WHERE ProviderID IN (select ProviderID from Providers where Model = 'MG4C');");
                // Adds one status row per channel of an active provider that belongs to the first
                // FenbeVos row with IsOwn = 1. The LEFT JOIN with cs.ChannelID IS NULL skips
                // channels that already have a status row, so repeating the insert adds no
                // duplicates. Name and ChannelName both take the channel's Name, and CallStatus
                // and RecordStatus start at 0. With no IsOwn = 1 row the subquery yields NULL and
                // nothing is inserted.
                script.AppendLine(" 	INSERT INTO ChannelsStatus (FenbeVoID, ChannelID, ChannelType, ChannelName, Name, Channel, CallStatus, RecordStatus)");
                script.AppendLine(" 	SELECT c.FenbeVoID, c.ChannelID, c.ChannelType, c.Name, c.Name, c.Channel, [CallStatus] = '0', [RecordStatus] = 0 ");
                script.AppendLine(" 	  FROM Providers p ");
                script.AppendLine(" 			INNER JOIN Channels c ON c.FenbeVoID = p.FenbeVoID AND c.ProviderID = p.ProviderID ");
                script.AppendLine(" 			LEFT JOIN ChannelsStatus cs ON c.FenbeVoID = cs.FenbeVoID AND c.ChannelID = cs.ChannelID ");
                script.AppendLine(" 	 WHERE p.Active = 1");
                script.AppendLine(" 	   AND c.FenbeVoID = (select top 1 FenbeVoID from FenbeVos where IsOwn = 1) ");
                script.AppendLine(" 	   AND cs.ChannelID IS NULL");
                script.AppendLine(" END ");
                script.AppendLine(" GO; ");
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns ");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 11)");
                script.AppendLine(" BEGIN	 ");
                // The rename happens only while the misspelled AudioFilesOrigim column exists;
                // databases without it are left alone.
                script.AppendLine(" 	IF EXISTS(select column_name from INFORMATION_SCHEMA.Columns where column_name = 'AudioFilesOrigim'  and table_name = 'AppConfig') ");
                script.AppendLine(" 	BEGIN");
                script.AppendLine(" 		EXEC sp_rename 'AppConfig.AudioFilesOrigim', 'AudioFilesOrigin', 'column'; ");
                script.AppendLine(" 	END");
                script.AppendLine(" END ");
                script.AppendLine(" GO;");
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns ");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 11)");
                script.AppendLine(" BEGIN ");
                // A counter row for Config is added only when the table exists and has no counter
                // yet; its value is the highest ConfigID, for example 4 when IDs 1 to 4 exist, or
                // 0 when Config is empty.
                script.AppendLine(" 	IF (OBJECT_ID('Config') IS NOT NULL and NOT EXISTS(select 1 from IndexCounters where TableName = 'Config'))");
                script.AppendLine(" 		INSERT INTO IndexCounters (TableName, Value) VALUES('Config', (select ISNULL(MAX(ConfigID), 0) from Config));");
                script.AppendLine(" 	UPDATE Appconfig ");
                script.AppendLine(" 	   SET DbVersion = '11'; ");
                script.AppendLine(" 	DECLARE @Command NVARCHAR(1000); ");
                script.AppendLine(" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name");
                script.AppendLine(" 	  FROM sys.tables t");
                script.AppendLine(" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id ");
                script.AppendLine(" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                script.AppendLine(" 	 WHERE t.name = 'AppConfig'");
                script.AppendLine(" 	   AND c.name = 'DbVersion'; ");
                // EXECUTE(@Command) runs the built DROP statement directly, where the other
                // scripts pass it to sp_executesql; both run the same text.
                script.AppendLine(" 	EXECUTE(@Command); ");
                script.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (11) FOR DbVersion;");
                script.AppendLine(" END ");
                return script.ToString();
            }
        }

        /// <summary>
        /// Script for version 12: renames AppConfig.SslTsl, added by UpdateTo9, to Ssl and alters
        /// ChannelsStatus.Identifier to NVARCHAR(30), then records version 12.
        /// </summary>
        private static string UpdateTo12
        {
            get
            {
                System.Text.StringBuilder script = new System.Text.StringBuilder();
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
                script.AppendLine(" 	   from INFORMATION_SCHEMA.Columns");
                script.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 12) ");
                script.AppendLine(" BEGIN");
                // The rename runs only while SslTsl still exists, so a second run finds nothing to
                // rename.
                script.AppendLine(" 	IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'SslTsl')");
                script.AppendLine(" 		EXEC sp_rename 'AppConfig.SslTsl', 'Ssl', 'column'; ");
                // Identifier is altered only when the column exists; 30 is the same length
                // ChannelsStatus is created with in UpdateTo11.
                script.AppendLine(" 	IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ChannelsStatus' AND COLUMN_NAME = 'Identifier') ");
                script.AppendLine(" 		ALTER TABLE ChannelsStatus ALTER COLUMN Identifier NVARCHAR(30);");
                script.AppendLine(" END");
                script.AppendLine(" GO; ");
                // Same version-bump steps as the earlier scripts, now writing 12.
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
                script.AppendLine("    from INFORMATION_SCHEMA.Columns ");
                script.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 12)");
                script.AppendLine(" BEGIN	");
                script.AppendLine(" 	UPDATE Appconfig");
                script.AppendLine(" 	   SET DbVersion = '12';");
                script.AppendLine(" 	");
                script.AppendLine(" 	DECLARE @Command NVARCHAR(1000) ");
                script.AppendLine(" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                script.AppendLine(" 	  FROM sys.tables t ");
                script.AppendLine(" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id");
                script.AppendLine(" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id");
                script.AppendLine(" 	 WHERE t.name = 'AppConfig' ");
                script.AppendLine(" 	   AND c.name = 'DbVersion' ");
                script.AppendLine(" 	EXECUTE  sp_executesql @Command ");
                script.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (12) FOR DbVersion");
                script.AppendLine(" END");
                return script.ToString();
            }
        }

        /// <summary>
        /// Script for version 13: adds SpaceAlert and NotifySpace to AppConfig and records version
        /// 13.
        /// </summary>
        private static string UpdateTo13
        {
            get
            {
                System.Text.StringBuilder script = new System.Text.StringBuilder();
                // These two additions have no version gate, only an existence check, so they run
                // on every execution of the script whatever the current version, and add a column
                // only when it is missing.
                script.AppendLine(" IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'SpaceAlert')");
                script.AppendLine(" 	ALTER TABLE AppConfig ADD SpaceAlert INT NULL");
                script.AppendLine(" GO;");
                script.AppendLine(" IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'NotifySpace') ");
                script.AppendLine(" 	ALTER TABLE AppConfig ADD NotifySpace TINYINT NULL ");
                script.AppendLine(" GO;");
                // Only the version bump is gated, using the same drop-and-recreate steps for the
                // DbVersion default as the earlier scripts.
                script.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                script.AppendLine("    from INFORMATION_SCHEMA.Columns");
                script.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 13) ");
                script.AppendLine(" BEGIN	 ");
                script.AppendLine(" 	UPDATE Appconfig ");
                script.AppendLine(" 	   SET DbVersion = '13'; ");
                script.AppendLine(" 	DECLARE @Command NVARCHAR(1000)");
                script.AppendLine(" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name");
                script.AppendLine(" 	  FROM sys.tables t");
                script.AppendLine(" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id ");
                script.AppendLine(" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                script.AppendLine(" 	 WHERE t.name = 'AppConfig'");
                script.AppendLine(" 	   AND c.name = 'DbVersion'");
                script.AppendLine(" 	EXECUTE  sp_executesql @Command");
                script.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (13) FOR DbVersion ");
                script.AppendLine(" END ");
                return script.ToString();
            }
        }
        #endregion
    }
}
