/*
 * Update scripts for schema versions 14 to 20, each a SQL string built line by line. Each one runs
 * its work under a gate that requires AppConfig.DbVersion's default to be below the target. A
 * second block under the same gate stores DbVersion and replaces the default constraint with the
 * target number. The scripts range from permission seeding and object cleanup to new columns, a
 * new CtiCalls table and a Config entry; one script (version 18) only advances the version.
 * UpdateTo14 writes {0} where a FenbeVoID value goes; the others take FenbeVoID from FenbeVos or
 * need none.
 */
using System;
using System.Text;
using MireRo.Entities;
using System.Data.SqlServerCe;

using MireRo.ServerUtil;

namespace MireRo.DAL
{
    /// <summary>
    /// Atualiza os dados do banco de dados
    /// </summary>
    public static partial class DatabaseUpdates
    {
        /// <summary>
        /// Version 14 script: registers eight Web controls with fixed ControlIDs 22 to 29. It then
        /// links each of them to a permission looked up by name in ControlsToPermissions, and moves
        /// to version 14.
        /// </summary>
        private static string UpdateTo14
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @" 	   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 14) ");
                sb.AppendLine(
                @" BEGIN ");
                // Each insert is skipped when any control with that Name already exists, whatever
                // its Form or FenbeVoID, so running the block twice adds no duplicate names. The
                // fixed ControlID itself is not checked.
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM Controls WHERE Name = 'MenuGravador') ");
                // {0} is the value inserted as FenbeVoID. The getter returns the text as built,
                // with no string.Format applied inside it.
                sb.AppendLine(
                @" 		INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) SELECT {0}, 22, 'MenuGravador', 'Consultas e filtros', 'Web', 'W'  ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM Controls WHERE Name = 'StatusDeCanais') ");
                sb.AppendLine(
                @" 		INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) SELECT {0}, 23, 'StatusDeCanais', 'Status dos canais', 'Web', 'W'  ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM Controls WHERE Name = 'AudioPlayer') ");
                sb.AppendLine(
                @" 		INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) SELECT {0}, 24, 'AudioPlayer', 'Player de áudio', 'Web', 'W'  ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM Controls WHERE Name = 'Agenda') ");
                sb.AppendLine(
                @" 		INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) SELECT {0}, 25, 'Agenda', 'Agenda de contatos', 'Web', 'W'  ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM Controls WHERE Name = 'AudioDownload') ");
                sb.AppendLine(
                @" 		INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) SELECT {0}, 26, 'AudioDownload', 'Download de áudios', 'Web', 'W'  ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM Controls WHERE Name = 'AudioEmail') ");
                sb.AppendLine(
                @" 		INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) SELECT {0}, 27, 'AudioEmail', 'Envio de e-mail', 'Web', 'W'  ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM Controls WHERE Name = 'Configuracoes') ");
                sb.AppendLine(
                @" 		INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) SELECT {0}, 28, 'Configuracoes', 'Configurações', 'Web', 'W'  ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM Controls WHERE Name = 'Relatorios') ");
                sb.AppendLine(
                @" 		INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) SELECT {0}, 29, 'Relatorios', 'Geração de PDF', 'Web', 'W'  ");
                sb.AppendLine(
                @" END ");
                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @" 	   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 14) ");
                sb.AppendLine(
                @" BEGIN ");
                // This block runs after the control inserts under the same gate, so the controls
                // exist by now. PermissionID and ControlID are resolved by subqueries on
                // Permissions.Name and on Controls.Name with Form 'Web'.
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM ControlsToPermissions ");
                // If no permission has this name, the subquery yields NULL and the equality
                // matches no row. The IF then passes, and the insert is attempted with a NULL
                // PermissionID.
                sb.AppendLine(
                @"                WHERE PermissionID = (select PermissionID from Permissions where Name = 'Consultas e filtros') ");
                sb.AppendLine(
                @"                  and controlID = (SELECT ControlID FROM Controls WHERE Name = 'MenuGravador' AND Form = 'Web')) ");
                sb.AppendLine(
                @" 	INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                // The same two subqueries appear in both the existence test and the insert, so the
                // pair that is checked is exactly the pair that is written.
                sb.AppendLine(
                @" 	SELECT {0}, (select PermissionID from Permissions where Name = 'Consultas e filtros'), (SELECT ControlID FROM Controls WHERE Name = 'MenuGravador' AND Form = 'Web') ");
                sb.AppendLine(
                @"  ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM ControlsToPermissions ");
                sb.AppendLine(
                @"                WHERE PermissionID = (select PermissionID from Permissions where Name = 'Status dos canais') ");
                sb.AppendLine(
                @"                  and controlID = (SELECT ControlID FROM Controls WHERE Name = 'StatusDeCanais' AND Form = 'Web')) ");
                sb.AppendLine(
                @" 	INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                sb.AppendLine(
                @" 	SELECT {0}, (select PermissionID from Permissions where Name = 'Status dos canais'), (SELECT ControlID FROM Controls WHERE Name = 'StatusDeCanais' AND Form = 'Web') ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM ControlsToPermissions ");
                sb.AppendLine(
                @"                WHERE PermissionID = (select PermissionID from Permissions where Name = 'Player de áudio') ");
                sb.AppendLine(
                @"                  and controlID = (SELECT ControlID FROM Controls WHERE Name = 'AudioPlayer' AND Form = 'Web')) ");
                sb.AppendLine(
                @" 	INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                sb.AppendLine(
                @" 	SELECT {0}, (select PermissionID from Permissions where Name = 'Player de áudio'), (SELECT ControlID FROM Controls WHERE Name = 'AudioPlayer' AND Form = 'Web') ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM ControlsToPermissions ");
                // The Relatorios control is linked to the permission named 'Relatórios', not to
                // its own description 'Geração de PDF'. The other seven controls use their own
                // description as the permission name.
                sb.AppendLine(
                @"                WHERE PermissionID = (select PermissionID from Permissions where Name = 'Relatórios') ");
                sb.AppendLine(
                @"                  and controlID = (SELECT ControlID FROM Controls WHERE Name = 'Relatorios' AND Form = 'Web')) ");
                sb.AppendLine(
                @" 	INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                sb.AppendLine(
                @" 	SELECT {0}, (select PermissionID from Permissions where Name = 'Relatórios'), (SELECT ControlID FROM Controls WHERE Name = 'Relatorios' AND Form = 'Web') ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM ControlsToPermissions ");
                sb.AppendLine(
                @"                WHERE PermissionID = (select PermissionID from Permissions where Name = 'Agenda de contatos') ");
                sb.AppendLine(
                @"                  and controlID = (SELECT ControlID FROM Controls WHERE Name = 'Agenda' AND Form = 'Web')) ");
                sb.AppendLine(
                @" 	INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                sb.AppendLine(
                @" 	SELECT {0}, (select PermissionID from Permissions where Name = 'Agenda de contatos'), (SELECT ControlID FROM Controls WHERE Name = 'Agenda' AND Form = 'Web') ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM ControlsToPermissions ");
                sb.AppendLine(
                @"                WHERE PermissionID = (select PermissionID from Permissions where Name = 'Download de áudios') ");
                sb.AppendLine(
                @"                  and controlID = (SELECT ControlID FROM Controls WHERE Name = 'AudioDownload' AND Form = 'Web')) ");
                sb.AppendLine(
                @" 	INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                sb.AppendLine(
                @" 	SELECT {0}, (select PermissionID from Permissions where Name = 'Download de áudios'), (SELECT ControlID FROM Controls WHERE Name = 'AudioDownload' AND Form = 'Web') ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM ControlsToPermissions ");
                sb.AppendLine(
                @"                WHERE PermissionID = (select PermissionID from Permissions where Name = 'Envio de e-mail') ");
                sb.AppendLine(
                @"                  and controlID = (SELECT ControlID FROM Controls WHERE Name = 'AudioEmail' AND Form = 'Web')) ");
                sb.AppendLine(
                @" 	INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                sb.AppendLine(
                @" 	SELECT {0}, (select PermissionID from Permissions where Name = 'Envio de e-mail'), (SELECT ControlID FROM Controls WHERE Name = 'AudioEmail' AND Form = 'Web') ");
                sb.AppendLine(
                @" 	IF NOT EXISTS(SELECT 1 FROM ControlsToPermissions ");
                sb.AppendLine(
                @"                WHERE PermissionID = (select PermissionID from Permissions where Name = 'Configurações') ");
                sb.AppendLine(
                @"                  and controlID = (SELECT ControlID FROM Controls WHERE Name = 'Configuracoes' AND Form = 'Web')) ");
                sb.AppendLine(
                @" 	INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                sb.AppendLine(
                @" 	SELECT {0}, (select PermissionID from Permissions where Name = 'Configurações'), (SELECT ControlID FROM Controls WHERE Name = 'Configuracoes' AND Form = 'Web') ");
                sb.AppendLine(
                @" END ");
                // The gate still reads the old default here, because only the ALTER at the end of
                // this block changes it. That is why this final block runs after the work blocks
                // above.
                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @"    from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @"   where column_name = 'DbVersion' and table_name = 'AppConfig') < 14) ");
                sb.AppendLine(
                @" BEGIN	 ");
                sb.AppendLine(
                @" 	UPDATE Appconfig ");
                sb.AppendLine(
                @" 	   SET DbVersion = '14'; ");
                // The current default constraint has an unknown name, so it is found through
                // sys.default_constraints and dropped with sp_executesql. The new
                // df_appConfig_dbVersion default holds 14, which is the value the next script's
                // gate compares against.
                sb.AppendLine(
                @" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(
                @" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(
                @" 	  FROM sys.tables t  ");
                sb.AppendLine(
                @" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(
                @" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(
                @" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(
                @" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(
                @" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(
                @" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (14) FOR DbVersion  ");
                sb.AppendLine(
                @" END ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Version 15 script: removes two functions and two stored procedures, then moves to
        /// version 15. It creates nothing in their place.
        /// </summary>
        private static string UpdateTo15
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @" 	   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 15) ");
                sb.AppendLine(
                @" BEGIN ");
                // OBJECT_ID returns NULL for a missing object, so each DROP runs only for objects
                // that exist. DROP FUNCTION and DROP PROCEDURE each need an object of the matching
                // type.
                sb.AppendLine(
                @"    IF OBJECT_ID ('ufnCallAccessRules') IS NOT NULL DROP FUNCTION ufnCallAccessRules ");
                sb.AppendLine(
                @"    IF OBJECT_ID ('ufnAdjustTextValues') IS NOT NULL DROP FUNCTION ufnAdjustTextValues");
                sb.AppendLine(
                @"    IF OBJECT_ID ('CallAccessRules') IS NOT NULL DROP PROCEDURE CallAccessRules");
                sb.AppendLine(
                @"    IF OBJECT_ID ('GetCallsDS') IS NOT NULL DROP PROCEDURE GetCallsDS");
                sb.AppendLine(
                @" END");
                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @"    from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @"   where column_name = 'DbVersion' and table_name = 'AppConfig') < 15) ");
                sb.AppendLine(
                @" BEGIN	 ");
                // Same final pattern as the other scripts: stores DbVersion 15, then replaces the
                // default so a later run of this script skips both blocks.
                sb.AppendLine(
                @" 	UPDATE Appconfig ");
                sb.AppendLine(
                @" 	   SET DbVersion = '15'; ");
                sb.AppendLine(
                @" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(
                @" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(
                @" 	  FROM sys.tables t  ");
                sb.AppendLine(
                @" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(
                @" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(
                @" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(
                @" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(
                @" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(
                @" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (15) FOR DbVersion  ");
                sb.AppendLine(
                @" END ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Version 16 script: adds one Web control with ControlID 30, links it to PermissionID 2
        /// for the FenbeVos row marked IsOwn = 1, and moves to version 16.
        /// </summary>
        private static string UpdateTo16
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @" 	   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 16) ");
                sb.AppendLine(
                @" BEGIN ");
                // Unlike version 14, these inserts have no NOT EXISTS check; only the version gate
                // keeps them from being repeated. If no FenbeVos row has IsOwn = 1, the subquery
                // supplies a NULL FenbeVoID. If several rows do, the scalar subquery raises an
                // error.
                sb.AppendLine(
                @"    INSERT INTO Controls ( FenbeVoID, ControlID, Name, [Description], Form, [Application] ) ");
                sb.AppendLine(
                @"        VALUES ((select FenbeVoID from FenbeVos where FenbeVos.IsOwn = 1), 30, 'MireRoWeb', 'MireRo Web', 'Web', 'W') ");
                sb.AppendLine(
                @"    INSERT INTO ControlsToPermissions ( FenbeVoID, PermissionID, ControlID ) ");
                // The ControlID is read back by Name and Form immediately after the insert above.
                // If another row with the same Name and Form exists, this scalar subquery fails.
                sb.AppendLine(
                @"        VALUES ((select FenbeVoID from FenbeVos where FenbeVos.IsOwn = 1), 2, (SELECT ControlID FROM Controls WHERE Name = 'MireRoWeb' AND Form = 'Web')) ");
                sb.AppendLine(
                @" END ");
                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @"    from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @"   where column_name = 'DbVersion' and table_name = 'AppConfig') < 16) ");
                sb.AppendLine(
                @" BEGIN	 ");
                // Stores DbVersion 16 and swaps the default constraint, using the same lookup and
                // drop sequence as the other scripts.
                sb.AppendLine(
                @" 	UPDATE Appconfig ");
                sb.AppendLine(
                @" 	   SET DbVersion = '16'; ");
                sb.AppendLine(
                @" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(
                @" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(
                @" 	  FROM sys.tables t  ");
                sb.AppendLine(
                @" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(
                @" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(
                @" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(
                @" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(
                @" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(
                @" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (16) FOR DbVersion  ");
                sb.AppendLine(
                @" END ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Version 17 script: adds the BinaMin and IgnoreRule columns to AppConfig when they are
        /// absent, then moves to version 17.
        /// </summary>
        private static string UpdateTo17
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @" 	   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 17) ");
                sb.AppendLine(
                @" BEGIN ");
                // The existence test searches INFORMATION_SCHEMA.Columns for the column name
                // across all tables, without filtering on AppConfig. A column of that name in any
                // table therefore skips the ALTER.
                sb.AppendLine(
                @"    IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.Columns WHERE COLUMN_NAME = 'BinaMin') ");
                sb.AppendLine(
                @"        ALTER TABLE AppConfig ADD BinaMin int NULL");
                sb.AppendLine(
                @"    IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.Columns WHERE COLUMN_NAME = 'IgnoreRule')");
                sb.AppendLine(
                @"        ALTER TABLE AppConfig ADD IgnoreRule tinyint NULL");
                sb.AppendLine(
                @" END ");
                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @"    from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @"   where column_name = 'DbVersion' and table_name = 'AppConfig') < 17) ");
                sb.AppendLine(
                @" BEGIN	 ");
                // Stores DbVersion 17 and replaces the default constraint. The next script's gate
                // reads this new default of 17.
                sb.AppendLine(
                @" 	UPDATE Appconfig ");
                sb.AppendLine(
                @" 	   SET DbVersion = '17'; ");
                sb.AppendLine(
                @" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(
                @" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(
                @" 	  FROM sys.tables t  ");
                sb.AppendLine(
                @" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(
                @" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(
                @" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(
                @" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(
                @" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(
                @" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (17) FOR DbVersion  ");
                sb.AppendLine(
                @" END ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Version 18 script: has no schema or data change. It only stores DbVersion 18 and moves
        /// the default constraint to 18, so the version 19 gate can pass.
        /// </summary>
        private static string UpdateTo18
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @"    from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @"   where column_name = 'DbVersion' and table_name = 'AppConfig') < 18) ");
                sb.AppendLine(
                @" BEGIN	 ");
                sb.AppendLine(
                @" 	UPDATE Appconfig ");
                sb.AppendLine(
                @" 	   SET DbVersion = '18'; ");
                sb.AppendLine(
                @" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(
                @" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(
                @" 	  FROM sys.tables t  ");
                sb.AppendLine(
                @" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(
                @" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(
                @" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(
                @" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(
                @" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(
                @" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (18) FOR DbVersion  ");
                sb.AppendLine(
                @" END ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Version 19 script: creates the CtiCalls table when no table of that name exists, then
        /// moves to version 19.
        /// </summary>
        private static string UpdateTo19
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @"    from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @"   where column_name = 'DbVersion' and table_name = 'AppConfig') < 19) ");
                sb.AppendLine(
                @"BEGIN");
                // The check is against INFORMATION_SCHEMA.TABLES by name only. An existing
                // CtiCalls table of any shape is left as it is.
                sb.AppendLine(
                @"     IF NOT EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'CtiCalls')");
                sb.AppendLine(
                @"     BEGIN	 ");
                sb.AppendLine(
                @"        CREATE TABLE CtiCalls ( ");
                sb.AppendLine(
                @"            FenbeVoID INT NOT NULL,");
                // The primary key is composite, (FenbeVoID, ID). ID is an identity that the server
                // fills in, while FenbeVoID must be supplied on each insert.
                sb.AppendLine(
                @"            ID INT NOT NULL CONSTRAINT pk_ctiCalls_id PRIMARY KEY(FenbeVoID, ID) IDENTITY,");
                sb.AppendLine(
                @"            CallID INT NULL,");
                sb.AppendLine(
                @"            Extension NVARCHAR(20) NULL,");
                sb.AppendLine(
                @"            Name NVARCHAR(50) NULL,");
                sb.AppendLine(
                @"            DialledNumber NVARCHAR(35) NULL,");
                sb.AppendLine(
                @"            CallDateTime DATETIME NULL,");
                // TIME(0) keeps whole seconds only. A duration of 00:01:30.7 is stored rounded to
                // the second.
                sb.AppendLine(
                @"            Duration TIME(0) NULL,");
                sb.AppendLine(
                @"            CallType SMALLINT NULL,");
                sb.AppendLine(
                @"            Note NVARCHAR(100) NULL");
                sb.AppendLine(
                @"         )");
                sb.AppendLine(
                @"     END ");
                sb.AppendLine(
                @" END ");
                sb.AppendLine(
                @" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(
                @"    from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(
                @"   where column_name = 'DbVersion' and table_name = 'AppConfig') < 19) ");
                sb.AppendLine(
                @" BEGIN	 ");
                // Stores DbVersion 19 and replaces the default constraint, using the same steps as
                // the earlier scripts.
                sb.AppendLine(
                @" 	UPDATE Appconfig ");
                sb.AppendLine(
                @" 	   SET DbVersion = '19'; ");
                sb.AppendLine(
                @" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(
                @" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(
                @" 	  FROM sys.tables t  ");
                sb.AppendLine(
                @" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(
                @" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(
                @" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(
                @" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(
                @" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(
                @" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (19) FOR DbVersion  ");
                sb.AppendLine(
                @" END ");

                return sb.ToString();
            }
        }


        /// <summary>
        /// Version 20 script: adds an IsCtiEnabled Config entry with value '0' and type 'Boolean'
        /// for the own FenbeVoID if it is missing. A GO; marker then moves the version update into
        /// a separate batch.
        /// </summary>
        private static string UpdateTo20
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine(
                @"IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
                sb.AppendLine(
                @"       from INFORMATION_SCHEMA.Columns");
                sb.AppendLine(
                @"      where column_name = 'DbVersion' and table_name = 'AppConfig') < 20)");
                sb.AppendLine(
                @"BEGIN");
                // @FenbeVoID is the highest FenbeVoID among IsOwn rows, or 0 if there are none.
                // @ConfigID is the highest IndexCounters Value for 'Config' plus one, for example
                // 41 gives 42. It is NULL when no such counter row exists, and IndexCounters
                // itself is not changed here.
                sb.AppendLine(
                @"   DECLARE @FenbeVoID INT = (select ISNULL(MAX(FenbeVoID), 0) from FenbeVos where IsOwn = 1),");
                sb.AppendLine(
                @"           @ConfigID INT = (select MAX(Value) + 1 from IndexCounters where TableName = 'Config');");
                // The duplicate check uses both Name and FenbeVoID, so a rerun never adds a second
                // IsCtiEnabled row for the same FenbeVoID.
                sb.AppendLine(
                @"   IF NOT EXISTS (SELECT 1 FROM Config WHERE Name = 'IsCtiEnabled' AND FenbeVoID = @FenbeVoID) ");
                sb.AppendLine(
                @"       BEGIN ");
                sb.AppendLine(
                @"           INSERT INTO Config ( FenbeVoID, ConfigID, Name, Value, ValueType, Description) ");
                sb.AppendLine(
                @"           VALUES ( @FenbeVoID, @ConfigID, 'IsCtiEnabled', '0', 'Boolean', 'Indica se a Integração com PBX está habilitada') ");
                sb.AppendLine(
                @"       END");
                sb.AppendLine(
                @"END");
                // Because of this marker, GetUpdates returns UpdateTo20 as two batches. @FenbeVoID
                // and @ConfigID exist only in the first one, and the second declares its own
                // @Command.
                sb.AppendLine(
                @"GO;");
                // The gate is checked again in the second batch. The first batch has not touched
                // the default, so the gate still passes here when it passed there.
                sb.AppendLine(
                @"IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')");
                sb.AppendLine(
                @"       from INFORMATION_SCHEMA.Columns");
                sb.AppendLine(
                @"      where column_name = 'DbVersion' and table_name = 'AppConfig') < 20)");
                sb.AppendLine(
                @"BEGIN	 ");
                // Stores DbVersion 20 and replaces the default constraint with 20, which completes
                // this script and arms the gate for the next one.
                sb.AppendLine(
                @"	UPDATE Appconfig ");
                sb.AppendLine(
                @"	   SET DbVersion = '20'; ");
                sb.AppendLine(
                @"	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(
                @"	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(
                @"	  FROM sys.tables t  ");
                sb.AppendLine(
                @"			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(
                @"			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(
                @"	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(
                @"	   AND c.name = 'DbVersion' ");
                sb.AppendLine(
                @"	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(
                @"	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (20) FOR DbVersion  ");
                sb.AppendLine(
                @"END ");


                return sb.ToString();
            }
        }
    }
}
