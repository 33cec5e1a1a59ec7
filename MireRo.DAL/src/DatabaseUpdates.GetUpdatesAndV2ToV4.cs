/*
 * Builds the ordered list of SQL batches that move a database from a given schema version up to
 * the newest one. GetUpdates picks every update script whose target is above currentVersion, in
 * ascending order. It then splits each script on "GO;" markers into separate batches and drops
 * blank pieces. Each script gates its work on the numeric default of AppConfig.DbVersion. When
 * done, it stores the new DbVersion and recreates df_appConfig_dbVersion with the new number, so
 * the next script's gate sees the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MireRo.DAL
{
    public static partial class DatabaseUpdates
    {
        /// <summary>
        /// Scripts are added strictly in version order, because each script's gate depends on the
        /// default left by the one before it. Example: currentVersion 30 yields scripts 31 to 37,
        /// with the index script right after 33. currentVersion 37 or higher yields an empty list.
        /// </summary>
        public static List<string> GetUpdates(int currentVersion)
        {
            var result = new List<string>();

            if (currentVersion < 2)
                result.Add(UpdateTo2);

            if (currentVersion < 3)
                result.Add(UpdateTo3);

            if (currentVersion < 4)
                result.Add(UpdateTo4);

            if (currentVersion < 5)
                result.Add(UpdateTo5);

            if (currentVersion < 6)
                result.Add(UpdateTo6);

            if (currentVersion < 7)
                result.Add(UpdateTo7);

            if (currentVersion < 8)
                result.Add(UpdateTo8);

            if (currentVersion < 9)
                result.Add(UpdateTo9);

            if (currentVersion < 10)
                result.Add(UpdateTo10);

            if (currentVersion < 11)
                result.Add(UpdateTo11);
            
            if (currentVersion < 12)
                result.Add(UpdateTo12);

            if (currentVersion < 13)
                result.Add(UpdateTo13);

            if (currentVersion < 14)
                result.Add(UpdateTo14);

            if (currentVersion < 15)
                result.Add(UpdateTo15);

            if (currentVersion < 16)
                result.Add(UpdateTo16);

            if (currentVersion < 17)
                result.Add(UpdateTo17);

            if (currentVersion < 18)
                result.Add(UpdateTo18);

            if (currentVersion < 19)
                result.Add(UpdateTo19);

            if (currentVersion < 20)
                result.Add(UpdateTo20);

            if (currentVersion < 21)
                result.Add(UpdateTo21);

            if (currentVersion < 22)
                result.Add(UpdateTo22);

            if (currentVersion < 23)
                result.Add(UpdateTo23);

            if (currentVersion < 24)
                result.Add(UpdateTo24);

            if (currentVersion < 25)
                result.Add(UpdateTo25);

            if (currentVersion < 26)
                result.Add(UpdateTo26);

            if (currentVersion < 27)
                result.Add(UpdateTo27);

            if (currentVersion < 28)
                result.Add(UpdateTo28);

            if (currentVersion < 29)
                result.Add(UpdateTo29);

            if (currentVersion < 30)
                result.Add(UpdateTo30);

            // Versions 31 and 33 are compared with <= rather than <. A database already at 31
            // therefore still receives UpdateTo31, and one at 33 still receives UpdateTo33 and the
            // index script.
            if (currentVersion <= 31)
                result.Add(UpdateTo31);

            if (currentVersion < 32)
                result.Add(UpdateTo32);

            if (currentVersion <= 33)
            {
                result.Add(UpdateTo33);
                // The index script from InstallerIndexes is queued right after UpdateTo33 and is
                // split on "GO;" like the others.
                result.Add(InstallerIndexes.GetCreateIndexesScript());
            }

            if (currentVersion < 34)
                result.Add(UpdateTo34);

            if (currentVersion < 35)
                result.Add(UpdateTo35);

            if (currentVersion < 36)
                result.Add(UpdateTo36);

            if (currentVersion < 37)
                result.Add(UpdateTo37);


            // The split is on the literal text "GO;", and pieces that are only whitespace are
            // removed. UpdateTo4 and UpdateTo20 each hold one marker, so each becomes two entries;
            // scripts without a marker stay as one entry.
            var sl = new List<string>();
            foreach (var s in result)
                sl.AddRange(s.Split(new string[] { "GO;" }, StringSplitOptions.RemoveEmptyEntries).Where(x => !string.IsNullOrWhiteSpace(x)));

            return sl;
        }

        /// <summary>
        /// Version 2 script: adds four cleanup and folder columns to AppConfig, creates the
        /// Contacts table, and moves the database to version 2.
        /// </summary>
        private static string UpdateTo2
        {
            get
            {
                var sb = new StringBuilder();
                // The gate strips parentheses and quotes from the text of the column default, for
                // example ((1)) or ('1') becomes 1, and compares it with a number; SQL Server
                // converts the text to int for that comparison. If DbVersion has no default, the
                // subquery is NULL, the comparison is not true, and the block is skipped.
                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sb.AppendLine(" 	   from INFORMATION_SCHEMA.Columns ");
                sb.AppendLine(" 	  where column_name = 'DbVersion' and table_name = 'AppConfig') < 1) ");
                sb.AppendLine(" BEGIN ");
                sb.AppendLine(" 	IF NOT EXISTS (");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'AppFolder')");
                sb.AppendLine(" 	BEGIN");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD AppFolder nvarchar(150) NULL ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DtCallRecordsCleanup')");
                sb.AppendLine(" 	BEGIN");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD DtCallRecordsCleanup smalldatetime NULL");
                sb.AppendLine(" 	END");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DtCallFilesCleanup') ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD DtCallFilesCleanup smalldatetime NULL ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'OlderThanToCleanup') ");
                sb.AppendLine(" 	BEGIN ");
                // default '30' applies only to rows inserted later. Existing rows get their NULL
                // filled by the ISNULL update in the final block.
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD OlderThanToCleanup int NULL default '30' ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	ALTER TABLE dbo.Appconfig SET (LOCK_ESCALATION = TABLE)	");
                sb.AppendLine(" END ");
                // This block tests the stored DbVersion value, not its default. A NULL value
                // counts as 1, and Contacts is created only if no object with that name exists.
                sb.AppendLine(" IF ( (SELECT ISNULL(DbVersion, 1) FROM AppConfig) = '1' ) ");
                sb.AppendLine(" BEGIN ");
                sb.AppendLine(" 	IF ( OBJECT_ID('Contacts') IS NULL ) ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		CREATE TABLE Contacts (ContactID INT NOT NULL IDENTITY PRIMARY KEY, ");
                sb.AppendLine(" 							Name   NVARCHAR(20) DEFAULT NULL, ");
                sb.AppendLine(" 							Number NVARCHAR(20) DEFAULT NULL) ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" END ");
                // Final block: stores DbVersion 2 and fills a NULL OlderThanToCleanup with 30. It
                // then replaces DbVersion's default constraint. That constraint's name is read
                // from sys.default_constraints because it is not known in advance, so it is
                // dropped through dynamic SQL before df_appConfig_dbVersion is added with value 2.
                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 2) ");
                sb.AppendLine(" BEGIN	 ");
                sb.AppendLine(" 	UPDATE Appconfig ");
                sb.AppendLine(" 	   SET OlderThanToCleanup = ISNULL(OlderThanToCleanup, 30), ");
                sb.AppendLine(" 		   DbVersion = '2' ");
                sb.AppendLine(" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(" 	  FROM sys.tables t  ");
                sb.AppendLine(" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (2) FOR DbVersion  ");
                sb.AppendLine(" END ");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Version 3 script: adds DtSchedConvertToMp3 to AppConfig and a Completed flag to Calls,
        /// marks existing calls completed, and moves to version 3.
        /// </summary>
        private static string UpdateTo3
        {
            get
            {
                var sb = new StringBuilder();
                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 3) ");
                sb.AppendLine(" BEGIN");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DtSchedConvertToMp3') ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD DtSchedConvertToMp3 smalldatetime NULL ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	ALTER TABLE dbo.Appconfig SET (LOCK_ESCALATION = TABLE)	");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'Calls' AND COLUMN_NAME = 'Completed') ");
                sb.AppendLine(" 	BEGIN ");
                // New Calls rows get Completed 0 from the column default. The final block then
                // sets every existing row to 1.
                sb.AppendLine(" 		ALTER TABLE Calls ADD Completed tinyint not null default '0'");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" END ");
                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 3) ");
                sb.AppendLine(" BEGIN	 ");
                sb.AppendLine(" 	UPDATE Appconfig ");
                sb.AppendLine(" 	   SET DbVersion = '3'");
                sb.AppendLine(" 	UPDATE Calls SET Completed = 1");
                sb.AppendLine(" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(" 	  FROM sys.tables t  ");
                sb.AppendLine(" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (3) FOR DbVersion  ");
                sb.AppendLine(" END ");
                // Second path for databases whose stored DbVersion is still 2 while the default
                // already reads 3 or more. It only sets DbVersion 3 and marks calls completed; it
                // adds no columns and leaves the constraint alone.
                sb.AppendLine(" IF ( (SELECT ISNULL(DbVersion, 1) FROM AppConfig) = '2' )");
                sb.AppendLine(" BEGIN ");
                sb.AppendLine(" 	UPDATE Appconfig ");
                sb.AppendLine(" 	   SET DbVersion = '3'");
                sb.AppendLine(" 	UPDATE Calls SET Completed = 1");
                sb.AppendLine(" END");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Version 4 script: adds AppConfig columns for the audio folder layout, SMTP and e-mail
        /// settings, and backup scheduling, each only if it is missing. It then fills the two text
        /// columns and moves to version 4.
        /// </summary>
        private static string UpdateTo4
        {
            get
            {
                var sb = new StringBuilder();
                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 4) ");
                sb.AppendLine(" BEGIN ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'TypeAudiosDirectoryTree') ");
                sb.AppendLine(" 	BEGIN ");
                // The column default only covers rows inserted later. The existing AppConfig row
                // gets the same text from the UPDATE after the GO; marker.
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD TypeAudiosDirectoryTree nvarchar(70) NULL default 'Ano, Mês, Dia, IP Gravador, Canal' ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'SmtpServer') ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD SmtpServer nvarchar(100) NULL");
                sb.AppendLine(" 	END");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'SmtpPort') ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD SmtpPort int NULL ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'Email')");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD Email nvarchar(100) NULL");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'EmailPassword')");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD EmailPassword nvarchar(75) NULL default ''");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'BackupPath') ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD BackupPath nvarchar(200) NULL ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'BkpSchedOption') ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD BkpSchedOption nvarchar(20) NULL default 'Não Executar' ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DtBkpSchedule')");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD DtBkpSchedule smalldatetime NULL");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	IF NOT EXISTS ( ");
                sb.AppendLine(" 		   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS ");
                sb.AppendLine(" 		   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'BkpDataOptions') ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD BkpDataOptions nvarchar(20) NULL -- 'db;files'");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	ALTER TABLE dbo.Appconfig SET (LOCK_ESCALATION = TABLE)	");
                sb.AppendLine(" END");
                // This marker makes GetUpdates split the script here. The UPDATE that names the
                // new columns therefore runs as its own batch, after the ALTER TABLE statements
                // above have executed.
                sb.AppendLine(" GO;");
                // This block and the next use the same gate. The first sets DbVersion 4 and the
                // two defaults. The second still sees the old default, because the constraint has
                // not been replaced yet, so it repeats the same UPDATE and then swaps the
                // constraint to 4.
                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 4) ");
                sb.AppendLine(" BEGIN");
                sb.AppendLine(" 	UPDATE Appconfig");
                sb.AppendLine(" 	   SET DbVersion = '4', ");
                sb.AppendLine(" 		   TypeAudiosDirectoryTree ='Ano, Mês, Dia, IP Gravador, Canal',");
                sb.AppendLine(" 		   BkpSchedOption = 'Não Executar'");
                sb.AppendLine(" END");
                sb.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                sb.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                sb.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 4) ");
                sb.AppendLine(" BEGIN	 ");
                sb.AppendLine(" 	UPDATE Appconfig");
                sb.AppendLine(" 	   SET DbVersion = '4', ");
                sb.AppendLine(" 		   TypeAudiosDirectoryTree ='Ano, Mês, Dia, IP Gravador, Canal',");
                sb.AppendLine(" 		   BkpSchedOption = 'Não Executar'");
                sb.AppendLine(" 	DECLARE @Command NVARCHAR(1000) ");
                sb.AppendLine(" 	SELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                sb.AppendLine(" 	  FROM sys.tables t  ");
                sb.AppendLine(" 			JOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                sb.AppendLine(" 			JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                sb.AppendLine(" 	 WHERE t.name = 'AppConfig' ");
                sb.AppendLine(" 	   AND c.name = 'DbVersion' ");
                sb.AppendLine(" 	EXECUTE  sp_executesql @Command ");
                sb.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (4) FOR DbVersion  ");
                sb.AppendLine(" END ");
                return sb.ToString();
            }
        }    
    }
}
