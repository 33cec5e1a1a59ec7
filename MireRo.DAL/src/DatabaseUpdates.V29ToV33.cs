/*
 * Builds the T-SQL upgrade scripts that take the database to schema versions 29 through 33, with
 * one read-only property per target version. Each getter fills a StringBuilder with one or more
 * blocks. Every block is guarded by the default value of the AppConfig.DbVersion column, and every
 * {VERSION} token is then replaced by the target number. The last block of each script writes the
 * new version to AppConfig and recreates the df_appConfig_dbVersion default with it, so the guard
 * of an already applied script fails. The scripts build on each other in ascending order: 33
 * resizes the Calls columns that 32 adds.
 */
using System;
using System.Linq;
using System.Text;

using MireRo.Resources;

namespace MireRo.DAL
{
    /// <summary>
    /// Contém os scripts de atualização da base de dados por versão encontrada
    /// </summary>
    public static partial class DatabaseUpdates
    {
        /// <summary>
        /// Builds the script for version 29. Its three guarded blocks add the RecordDelete control,
        /// then the matching permission, then the link between them, and the third block also
        /// raises the version. The link is inserted last because its insert looks up the control
        /// row that the first block created.
        /// </summary>
        private static string UpdateTo29
        {
            get
            {
                StringBuilder sCommand = new StringBuilder();

                // The guard reads the column default of AppConfig.DbVersion, not the row value,
                // and strips parentheses and quotes from it. For example, a stored default of
                // ((28)) becomes 28, and SQL Server converts it to a number for the comparison
                // with 29, so the block runs.
                sCommand.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sCommand.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sCommand.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sCommand.AppendLine("BEGIN");
                // This unguarded rename sits inside the version check, so it runs at most once per
                // upgrade. Running it again would find no row with the old name.
                sCommand.AppendLine("    UPDATE Permissions SET Name = 'MireRo Web' WHERE Name = 'MireRo Client';");
                // @FenbeVoID is the highest FenbeVoID among rows with IsOwn = 1. If there is no
                // such row, MAX yields NULL and ISNULL turns it into 0. Each block declares the
                // variable again, which T-SQL only allows when the blocks run as separate batches.
                sCommand.AppendLine("    DECLARE @FenbeVoID INT = (select ISNULL(MAX(FenbeVoID), 0) from FenbeVos where IsOwn = 1);");
                // The NOT EXISTS check keeps the insert from adding a duplicate when the block
                // runs again before the version is raised.
                sCommand.AppendLine("    IF NOT EXISTS (SELECT 1 FROM Controls WHERE Name = 'RecordDelete' AND FenbeVoID = @FenbeVoID) ");
                sCommand.AppendLine("    BEGIN ");
                sCommand.AppendLine("        INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) ");
                sCommand.AppendLine("        SELECT @FenbeVoID, 31, 'RecordDelete', 'Exclusão de gravação', 'Web', 'W'");
                sCommand.AppendLine("    END");
                sCommand.AppendLine("END ");
                // Marks the end of a block. Every block has its own version guard, so any block
                // can be skipped on its own.
                sCommand.AppendLine("GO;");

                sCommand.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sCommand.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sCommand.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sCommand.AppendLine("BEGIN");
                sCommand.AppendLine("    DECLARE @FenbeVoID INT = (select ISNULL(MAX(FenbeVoID), 0) from FenbeVos where IsOwn = 1);");
                // The permission is matched by its name and FenbeVoID. The insert uses the fixed
                // PermissionID 11, which the link block below refers to.
                sCommand.AppendLine("    IF NOT EXISTS (SELECT 1 FROM Permissions WHERE Name = 'Exclusão de gravação' AND FenbeVoID = @FenbeVoID) ");
                sCommand.AppendLine("    BEGIN ");
                sCommand.AppendLine("        INSERT INTO Permissions ( FenbeVoID, PermissionID, Name ) ");
                sCommand.AppendLine("        SELECT @FenbeVoID, 11, 'Exclusão de gravação' ");
                sCommand.AppendLine("    END");
                sCommand.AppendLine("END ");
                sCommand.AppendLine("GO;");

                sCommand.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sCommand.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sCommand.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sCommand.AppendLine("BEGIN");
                sCommand.AppendLine("    DECLARE @FenbeVoID INT = (select ISNULL(MAX(FenbeVoID), 0) from FenbeVos where IsOwn = 1);");
                // The existence check tests the literal ControlID 31. The insert takes its
                // ControlID from the Controls row named RecordDelete with Form 'Web', which the
                // first block created with ID 31.
                sCommand.AppendLine("    IF NOT EXISTS (SELECT 1 FROM ControlsToPermissions WHERE ControlID = 31 AND FenbeVoID = @FenbeVoID) ");
                sCommand.AppendLine("    BEGIN ");
                sCommand.AppendLine("        INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                // The subquery does not filter by FenbeVoID. It must return at most one row, or
                // the insert fails.
                sCommand.AppendLine("        SELECT @FenbeVoID, 11, (SELECT ControlID FROM Controls WHERE Name = 'RecordDelete' AND Form = 'Web'); ");
                sCommand.AppendLine("    END");
                // Marks the MireRoWeb control as a parent. The next statement then moves that
                // control's permission link for the current @FenbeVoID to PermissionID 2.
                sCommand.AppendLine(" \tUPDATE Controls SET IsParent = 1 WHERE Name = 'MireRoWeb';");
                sCommand.AppendLine(" \tUPDATE ControlsToPermissions");
                sCommand.AppendLine("       SET PermissionID = 2 ");
                sCommand.AppendLine("     WHERE ControlID = (select ControlID from Controls where Name = 'MireRoWeb' and FenbeVoID = @FenbeVoID)");
                sCommand.AppendLine("       AND FenbeVoID = @FenbeVoID;");
                // The version is only raised in this final block, so the earlier blocks of the
                // script all see the old version in their guards.
                sCommand.AppendLine(" \tUPDATE Appconfig");
                sCommand.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                // The drop names df_appConfig_dbVersion directly, so that default constraint must
                // exist under this exact name. The next statement recreates it with the new
                // version, and that new default is what every later guard reads.
                sCommand.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sCommand.AppendLine("    EXECUTE sp_executesql @sql;");
                sCommand.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sCommand.AppendLine("END ");

                // StringBuilder.Replace swaps every {VERSION} token at once, in the guards, in the
                // DbVersion update and in the constraint default.
                return sCommand.Replace("{VERSION}", "29").ToString();
            }
        }

        /// <summary>
        /// Builds the script for version 30. One block adds two text columns to CtiImportSettings.
        /// A second block then clears any nulls in them and raises the version.
        /// </summary>
        private static string UpdateTo30
        {
            get
            {
                StringBuilder sCommand = new StringBuilder();
                sCommand.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sCommand.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sCommand.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sCommand.AppendLine("BEGIN");
                // The columns are matched by exact name through INFORMATION_SCHEMA, so a rerun
                // skips columns that already exist.
                sCommand.AppendLine(" \tIF NOT EXISTS(select column_name from INFORMATION_SCHEMA.Columns where column_name = 'AuxiliaryPath' and table_name = 'CtiImportSettings') ");
                sCommand.AppendLine(" \tBEGIN ");
                // AuxiliaryPath gets an explicitly named default constraint. The
                // CommandSafeRenameFile default below gets a name chosen by the server.
                sCommand.AppendLine(" \t\tALTER TABLE CtiImportSettings ADD AuxiliaryPath NVARCHAR(300) NOT NULL CONSTRAINT df_ctiImportSettings_auxiliaryPath DEFAULT ''; ");
                sCommand.AppendLine(" \tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(select column_name from INFORMATION_SCHEMA.Columns where column_name = 'CommandSafeRenameFile' and table_name = 'CtiImportSettings') ");
                sCommand.AppendLine(" \tBEGIN ");
                sCommand.AppendLine(" \t\tALTER TABLE CtiImportSettings ADD CommandSafeRenameFile NVARCHAR(300) NOT NULL DEFAULT ''; ");
                sCommand.AppendLine(" \tEND ");
                sCommand.AppendLine("END ");
                sCommand.AppendLine("GO;");

                // The updates sit in a separate block because T-SQL compiles a whole batch before
                // running it. A column added in the same batch cannot be referenced there.
                sCommand.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sCommand.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sCommand.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sCommand.AppendLine("BEGIN");
                // ISNULL maps a null value to 1, so the comparison with 1 selects the null case,
                // and the column is then set to an empty string. The scalar subquery expects
                // CtiImportSettings to hold a single row.
                sCommand.AppendLine(" \tIF (select ISNULL(AuxiliaryPath, 1) from CtiImportSettings) = 1 ");
                sCommand.AppendLine(" \tBEGIN ");
                sCommand.AppendLine(" \t    UPDATE CtiImportSettings SET AuxiliaryPath = '';");
                sCommand.AppendLine(" \tEND ");
                sCommand.AppendLine(" \tIF (select ISNULL(CommandSafeRenameFile, 1) from CtiImportSettings) = 1 ");
                sCommand.AppendLine(" \tBEGIN ");
                sCommand.AppendLine(" \t    UPDATE CtiImportSettings SET CommandSafeRenameFile = '';");
                sCommand.AppendLine(" \tEND ");
                sCommand.AppendLine(" \tUPDATE Appconfig");
                sCommand.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sCommand.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sCommand.AppendLine("    EXECUTE sp_executesql @sql;");
                sCommand.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sCommand.AppendLine("END ");

                // Fills in 30 as the target version for the guards, the DbVersion update and the
                // constraint default.
                return sCommand.Replace("{VERSION}", "30").ToString();
            }
        }

        /// <summary>
        /// Builds the script for version 31. Inside one guarded block it adds three Config rows if
        /// they are missing, then raises the version.
        /// </summary>
        private static string UpdateTo31
        {
            get
            {
                StringBuilder sCommand = new StringBuilder();
                sCommand.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sCommand.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sCommand.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sCommand.AppendLine("BEGIN");
                // Config names are matched after trimming spaces, so a row stored with padding
                // still counts as present.
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT ConfigID FROM Config WHERE LTRIM(RTRIM(Name)) = 'SAVELOG_DELETE_AFTER_MANY_DAYS') ");
                sCommand.AppendLine(" \t\tINSERT INTO Config(FenbeVoID, Name, Value, Description, ConfigID) ");
                // Each insert computes ConfigID as MAX + 1 at the moment it runs. If the highest
                // ConfigID is 40, the three inserts receive 41, 42 and 43, and an empty table
                // starts at 1. The Value columns hold text: '90' days here and '1000' for both
                // socket intervals below.
                sCommand.AppendLine(" \t\tVALUES ((SELECT ISNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SAVELOG_DELETE_AFTER_MANY_DAYS', '90', 'Valor em dias. Zero para desabilitar esta função.', (SELECT ISNULL(MAX(ConfigID), 0) + 1 FROM Config)) ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT ConfigID FROM Config WHERE LTRIM(RTRIM(Name)) = 'SOCKET_KEEPALIVE_INTERVAL') ");
                sCommand.AppendLine(" \t    INSERT INTO Config(FenbeVoID, Name, Value, Description, ConfigID) ");
                sCommand.AppendLine(" \t    VALUES ((SELECT ISNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SOCKET_KEEPALIVE_INTERVAL', '1000', 'Valor em miliseconds', (SELECT ISNULL(MAX(ConfigID), 0) + 1 FROM Config)) ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT ConfigID FROM Config WHERE LTRIM(RTRIM(Name)) = 'SOCKET_RETRY_INTERVAL') ");
                sCommand.AppendLine(" \t    INSERT INTO Config(FenbeVoID, Name, Value, Description, ConfigID) ");
                sCommand.AppendLine(" \t    VALUES ((SELECT ISNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SOCKET_RETRY_INTERVAL', '1000', 'Valor em miliseconds', (SELECT ISNULL(MAX(ConfigID), 0) + 1 FROM Config)) ");
                sCommand.AppendLine(" \tUPDATE Appconfig");
                sCommand.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sCommand.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sCommand.AppendLine("    EXECUTE sp_executesql @sql;");
                sCommand.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sCommand.AppendLine("END ");

                // Fills in 31 as the target version throughout the script.
                return sCommand.Replace("{VERSION}", "31").ToString();
            }
        }

        /// <summary>
        /// Builds the script for version 32. It adds four tinyint settings to AppConfig and two
        /// nullable text columns to Calls, each only if missing, then raises the version.
        /// </summary>
        private static string UpdateTo32
        {
            get
            {
                StringBuilder sCommand = new StringBuilder();
                sCommand.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sCommand.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sCommand.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') < {VERSION}) ");
                sCommand.AppendLine("BEGIN");
                // Column names are trimmed and upper-cased before the comparison, so the check
                // does not depend on how the name is cased.
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'BINAVALIDATESTARTPOSITION') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                // Because the column is NOT NULL with a default, the existing AppConfig rows are
                // filled with 1 when it is added. The two columns below that default to 0 behave
                // the same way.
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [BinaValidateStartPosition] [tinyint] NOT NULL DEFAULT(1) ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'BINAVALIDATEENDPOSITION') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [BinaValidateEndPosition] [tinyint] NOT NULL DEFAULT(1) ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'BINASHOWSPECIALDIGITS') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [BinaShowSpecialDigits] [tinyint] NOT NULL DEFAULT(0) ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'BINAIGNOREQTDFINALPOSITION') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [BinaIgnoreQtdFinalPosition] [tinyint] NOT NULL DEFAULT(0) ");
                sCommand.AppendLine(" \t\tEND ");
                // BinaBruto and DtmfBruto start at 100 characters. Script 33 later resizes them,
                // so that script needs this one to have run first.
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Calls' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'BINABRUTO') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE Calls ADD [BinaBruto] [nvarchar](100) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Calls' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'DTMFBRUTO') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE Calls ADD [DtmfBruto] [nvarchar](100) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tUPDATE Appconfig");
                sCommand.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sCommand.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sCommand.AppendLine("    EXECUTE sp_executesql @sql;");
                sCommand.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sCommand.AppendLine("END ");

                // Fills in 32 as the target version throughout the script.
                return sCommand.Replace("{VERSION}", "32").ToString();
            }
        }

        /// <summary>
        /// Builds the script for version 33. In one guarded block it adds missing columns to
        /// AppConfig, CtiTickets, CtiImportSettings, CtiTicketFields and Users. It then resizes
        /// three Calls columns, drops GetCallsDS, deactivates four user event options and raises
        /// the version.
        /// </summary>
        private static string UpdateTo33
        {
            get
            {
                StringBuilder sCommand = new StringBuilder();
                sCommand.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sCommand.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                // Unlike the other guards, this one uses <=. The block therefore also runs when
                // the default already reads 33: the existence checks skip the column adds, while
                // the statements after them run again.
                sCommand.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') <= {VERSION}) ");
                sCommand.AppendLine("BEGIN");
                // All columns in this block are added as nullable, except BinaShowOnlyBinaDigits,
                // which is NOT NULL and defaults to 0. The nullable columns stay NULL on existing
                // rows.
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'DTBACKUPDATABASEFILESCLEANUP') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [DtBackUpDataBaseFilesCleanup] [SMALLDATETIME] NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'USERVIEWNAME') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [UserViewName] [nvarchar](50) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'USERVIEWPASSWORD') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [UserViewPassword] [nvarchar](500) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'USERVIEWENABLED') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [UserViewEnabled] [bit] NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'BINASHOWONLYBINADIGITS') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE AppConfig ADD [BinaShowOnlyBinaDigits] [tinyint] NOT NULL DEFAULT(0) ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CtiTickets' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'TICKETSOURCEFILE') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE CtiTickets ADD [TicketSourceFile] [VARCHAR](100) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CtiTickets' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'NEWNAMETICKETFILE') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE CtiTickets ADD [NewNameTicketFile] [VARCHAR](100) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CtiTickets' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'DTIMPORTED') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE CtiTickets ADD [DtImported] [DATETIME] NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CtiImportSettings' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'ORDERFILESBY') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE CtiImportSettings ADD [OrderFilesBy] [VARCHAR](100) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CtiTicketFields' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'FIELDORDER') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE CtiTicketFields ADD [FieldOrder] [int] NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CtiTicketFields' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'XMLNODE') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE CtiTicketFields ADD [XmlNode] [nvarchar](400) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Users' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'EMAIL') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE Users ADD [Email] [nvarchar](100) NULL ");
                sCommand.AppendLine(" \t\tEND ");
                sCommand.AppendLine(" \tIF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Users' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'RECEBEREMAILNOTIFICACAO') ");
                sCommand.AppendLine(" \t\tBEGIN ");
                sCommand.AppendLine(" \t\t     ALTER TABLE Users ADD [ReceberEmailNotificacao] [tinyint] NULL ");
                sCommand.AppendLine(" \t\tEND ");
                // These ALTER COLUMN statements have no existence check. Calls must already
                // contain Dtmf, BinaBruto and DtmfBruto, the last two added by script 32, or the
                // batch fails.
                sCommand.AppendLine(" \tALTER TABLE Calls ALTER COLUMN Dtmf NVARCHAR(1000) NULL ");
                sCommand.AppendLine(" \tALTER TABLE Calls ALTER COLUMN BinaBruto NVARCHAR(2000) NULL ");
                sCommand.AppendLine(" \tALTER TABLE Calls ALTER COLUMN DtmfBruto NVARCHAR(4000) NULL ");
                // OBJECT_ID returns NULL when no such object exists, so the drop only runs if
                // GetCallsDS is present.
                sCommand.AppendLine(" \tIF OBJECT_ID ('GetCallsDS') IS NOT NULL DROP PROCEDURE GetCallsDS ");
                // Sets Active to 0 for the options whose UserEventID is 1, 2, 3 or 4. Rows with
                // other IDs are left as they are.
                sCommand.AppendLine(" \tUPDATE UserEventsOptions SET Active = 0 WHERE UserEventID IN (1,2,3,4) ");
                // As in every script, the row value and the column default are both set to the new
                // version. Only the default is read by the guards.
                sCommand.AppendLine(" \tUPDATE Appconfig");
                sCommand.AppendLine(" \t   SET DbVersion = '{VERSION}';");
                sCommand.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sCommand.AppendLine("    EXECUTE sp_executesql @sql;");
                sCommand.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion");
                sCommand.AppendLine("END ");

                // Fills in 33 as the target version, both in the <= guard and in the recreated
                // default.
                return sCommand.Replace("{VERSION}", "33").ToString();
            }
        }
    }
}
