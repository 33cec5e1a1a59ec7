using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MireRo.DAL
{
    public static class DatabaseUpdates
    {
        private static string UpdateTo5 => @"--  Sem mudanças";

        private static string UpdateTo6 => @"--  Sem mudanças";

        private static string UpdateTo7 => @"--  Sem mudanças";

        private static string UpdateTo8 => @"--  Sem mudanças";

        private static string UpdateTo9 => @"--  Sem mudanças";

        private static string UpdateTo10 => @"
-- =========================================================================================
-- atualiza para a versão 10 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 9 )
BEGIN
 IF NOT EXISTS(select 0 from information_schema.columns 
  WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DtSchedMonitorInactive')
 BEGIN	
  ALTER TABLE Dbo.Appconfig ADD DtSchedMonitorInactive smalldatetime NULL
 END
 UPDATE Appconfig SET DbVersion = 10;
END
";

        private static string UpdateTo11 => @"
-- =========================================================================================
-- atualiza para a versão 11 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 10 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
   WHERE TABLE_NAME = 'Channels' AND COLUMN_NAME = 'NotifyReboot')
  BEGIN	
   ALTER TABLE Dbo.Channels ADD NotifyReboot tinyint NULL default 0
  END
  UPDATE Appconfig SET DbVersion = 11;
END
";

        private static string UpdateTo12 => @"
-- =========================================================================================
-- atualiza para a versão 12 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 11 )
BEGIN
 UPDATE Appconfig SET DbVersion = 12;
END
";

        private static string UpdateTo13 => @"
-- =========================================================================================
-- atualiza para a versão 13 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 12 )
BEGIN
 IF EXISTS(select * from information_schema.constraint_column_usage where constraint_name = 'df_Calls_Outgoing')
 BEGIN	
  declare @DFName varchar(256)
  select @DFName = [name]  from sys.default_constraints where parent_object_id = object_id(N'[dbo].[Calls]')
  IF @DFName is null
   set @DFName = 'PK__calls__3214EC0708EA5793'
  EXEC('ALTER TABLE CALLS DROP COLUMN OUTGOING')
  EXEC('ALTER TABLE CALLS DROP CONSTRAINT df_Calls_Outgoing')
  EXEC('ALTER TABLE Calls ADD Outgoing bit not null CONSTRAINT df_calls_outgoing DEFAULT (0)') 
 END
 UPDATE Appconfig SET DbVersion = 13;
END
";

        private static string UpdateTo14 => @"
-- =========================================================================================
-- atualiza para a versão 14 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 13 )
BEGIN
 IF NOT EXISTS(select 0 from  information_schema.columns 
   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DownloadPath')
 BEGIN	
  ALTER TABLE Dbo.Appconfig ADD DownloadPath nvarchar(500) NULL default '%Desktop%'
 END
  
 IF NOT EXISTS(select 0 from  information_schema.columns 
   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'DailyReportPath')
 BEGIN	
  ALTER TABLE Dbo.Appconfig ADD DailyReportPath nvarchar(500) NULL default '%Desktop%'
 END
 UPDATE Appconfig SET DbVersion = 14
END
";

        private static string UpdateTo15 => @"
-- =========================================================================================
-- atualiza para a versão 15 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 14 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'systemErrorLogs' AND COLUMN_NAME = 'Manual') 
  BEGIN 
   ALTER TABLE Dbo.SystemErrorLogs ADD Manual bit NOT NULL DEFAULT (0)
  END
  
  UPDATE Appconfig SET DbVersion = 15
END
";

        private static string UpdateTo16 => @"
-- =========================================================================================
-- atualiza para a versão 16 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 15 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'Calls' AND COLUMN_NAME = 'RecordingEndTime') 
  BEGIN 
   ALTER TABLE Dbo.Calls ADD RecordingEndTime int NULL
  END
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'Calls' AND COLUMN_NAME = 'RecordingStartTime') 
  BEGIN 
   ALTER TABLE Dbo.Calls ADD RecordingStartTime int NULL
  END
  
  UPDATE Appconfig SET DbVersion = 16
END
";

        private static string UpdateTo17 => @"
-- =========================================================================================
-- atualiza para a versão 17 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 16 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'RestoreOption') 
  BEGIN 
   ALTER TABLE Dbo.AppConfig ADD RestoreOption nvarchar(20) NULL Default 'Básica';
  END
  
  UPDATE Appconfig SET DbVersion = 17
END
";

        private static string UpdateTo18 => @"
-- =========================================================================================
-- atualiza para a versão 18 do banco
-- =========================================================================================

IF NOT EXISTS(select 0 from  information_schema.columns 
  WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'CopyOption') 
BEGIN 
 ALTER TABLE Dbo.AppConfig ADD CopyOption nvarchar(20) NULL Default 'Básica';
END

GO;

if ( (SELECT dbVersion FROM Appconfig) = 17 )
BEGIN
 UPDATE Appconfig SET DbVersion = 18
END
";

        private static string UpdateTo19 => @"
-- =========================================================================================
-- atualiza para a versão 19 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 18 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'LogCleanDbDays') 
  BEGIN 
   ALTER TABLE Dbo.AppConfig ADD LogCleanDbDays int NULL Default 90;
  END
  
  UPDATE Appconfig SET DbVersion = 19
END
";

        private static string UpdateTo20 =>@"
-- =========================================================================================
-- atualiza para a versão 20 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 19 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'RemoteConnection' AND COLUMN_NAME = 'RemoteAppAddress') 
  BEGIN 
   ALTER TABLE Dbo.RemoteConnection ADD RemoteAppAddress nvarchar(30) NULL Default '0.0.0.0';
  END
  
  UPDATE Appconfig SET DbVersion = 20
END
";
        private static string UpdateTo21 => @"
-- =========================================================================================
-- atualiza para a versão 21 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 20 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'UseAscii') 
  BEGIN 
   ALTER TABLE Dbo.AppConfig ADD UseAscii tinyint NULL Default 0;
  END
  
  UPDATE Appconfig SET DbVersion = 21
END
";
        private static string UpdateTo22 => @"
-- =========================================================================================
-- atualiza para a versão 22 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 21 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'PrintOption') 
  BEGIN 
   ALTER TABLE Dbo.AppConfig ADD PrintOption nvarchar(20) NULL Default 'Básica';
  END
  
  UPDATE Appconfig SET DbVersion = 22
END
";
        private static string UpdateTo23 => @"
-- =========================================================================================
-- atualiza para a versão 23 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 22 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'PdfPath') 
  BEGIN 
   ALTER TABLE Dbo.AppConfig ADD PdfPath nvarchar(200) NULL Default '%Desktop%';
  END
  
  UPDATE Appconfig SET DbVersion = 23
END
";
        private static string UpdateTo24 => @"
-- =========================================================================================
-- atualiza para a versão 24 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 23 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'TrayProgram') 
  BEGIN 
   ALTER TABLE Dbo.AppConfig ADD TrayProgram bit NULL Default 1;
  END
  
  BEGIN 
   DECLARE @AppFolder nvarchar(150)

   SELECT @AppFolder = AppFolder  from Appconfig
   IF RIGHT(@AppFolder, 1) <> '\'
   BEGIN
	   UPDATE Appconfig  SET AppFolder = AppFolder  + '\'
   END
  END   

  UPDATE Appconfig SET DbVersion = 24
END
";
        private static string UpdateTo25 => @"
-- =========================================================================================
-- atualiza para a versão 25 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 24 )
BEGIN
  IF NOT EXISTS(select 0 from  information_schema.columns 
    WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'CheckForUpdate') 
  BEGIN 
   ALTER TABLE Dbo.AppConfig ADD CheckForUpdate bit NULL Default 1;
  END
  
  UPDATE Appconfig SET DbVersion = 25
END
";

        private static string UpdateTo26 => @"
-- =========================================================================================
-- atualiza para a versão 26 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 25 )
BEGIN
  IF YEAR(GETDATE()) >= 2016 
  BEGIN
	EXEC('UPDATE AppConfig SET Email = NULL ')
	EXEC('UPDATE AppConfig SET EmailPassword = NULL ')
	EXEC('UPDATE AppConfig SET DbVersion = 26 ')
  END ELSE
  BEGIN
	EXEC('UPDATE AppConfig SET DbVersion = 26 WHERE Email is not null ')
  END
  UPDATE Appconfig SET DbVersion = 26
END
";

        private static string UpdateTo27 => @"
-- =========================================================================================
-- atualiza para a versão 27 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 26 )
BEGIN

  IF NOT EXISTS(select 0 from  information_schema.table_constraints where table_name = 'SMDialogues' and constraint_type = 'PRIMARY KEY')
  BEGIN
      ALTER TABLE dbo.SMDialogues ADD CONSTRAINT PK_smdialogues PRIMARY KEY CLUSTERED (SMdialogueId)  ON [PRIMARY]
  END
  BEGIN
	ALTER TABLE dbo.SmUniquePositions DROP CONSTRAINT PK__SMUnique__91A1E64FD322E086
	EXEC('ALTER TABLE dbo.SmUniquePositions ALTER COLUMN SMDialogueId int not null')
	ALTER TABLE dbo.SmUniquePositions ADD CONSTRAINT PK__SMUnique__39F1390F49BC4AC2 PRIMARY KEY NONCLUSTERED (SMuniquePositionID, SMDialogueId) ON [PRIMARY]	
  END
    
  IF  NOT EXISTS (
    SELECT * FROM sys.foreign_keys 
    WHERE object_id = OBJECT_ID(N'FK_SMUniquePositions_SMDialogues') AND parent_object_id = OBJECT_ID(N'dbo.SmUniquePositions'))
  BEGIN
    EXEC('ALTER TABLE dbo.SmUniquePositions  WITH CHECK ADD  CONSTRAINT FK_SMUniquePositions_SMDialogues FOREIGN KEY(SMDialogueId) REFERENCES dbo.SMDialogues (SMDialogueId)')
    EXEC('ALTER TABLE dbo.SmUniquePositions CHECK CONSTRAINT FK_SMUniquePositions_SMDialogues')
  END

  UPDATE Appconfig SET DbVersion = 27
END
";

        private static string UpdateTo28 =>
    @"IF ( (SELECT dbVersion FROM Appconfig) = 27 )
BEGIN
  IF NOT EXISTS(select 0 from information_schema.columns 
    WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'ConfigWasModified') 
  BEGIN 
   ALTER TABLE Dbo.AppConfig ADD ConfigWasModified datetime null;
  END 
  UPDATE Appconfig SET DbVersion = 28
END";

        private static string UpdateTo29 =>
@"
IF ( (SELECT dbVersion FROM Appconfig) = 28 ) 
BEGIN
 IF NOT EXISTS(select 0 from information_schema.TABLE_PRIVILEGES where table_name = 'CallLongTime' and COLUMN_NAME='Id' ) 
 BEGIN
  declare @name nvarchar(255)
  exec('ALTER TABLE CallLongTime DROP CONSTRAINT PK_CallLongTime')
  declare @pkname nvarchar(255)
  SELECT     @pkname = d.[name] FROM         sys.tables t   INNER JOIN     sys.indexes d ON d.object_id = t.object_id AND d.is_primary_key = 1 
	WHERE    t.[name]  =  N'CallLongTime'
  exec('ALTER TABLE CallLongTime ADD id int identity(1,1);')
  exec('ALTER TABLE CallLongTime ALTER COLUMN CallId bigint not null;')
  exec('ALTER TABLE CallLongTime ADD CONSTRAINT DF_calllongTime_Id DEFAULT 0 FOR id;')
  exec('ALTER TABLE CallLongTime ADD CONSTRAINT PK_CallLongTime PRIMARY KEY CLUSTERED (Id, CallId);')
 END 
 UPDATE Appconfig SET DbVersion = 29;
END -- v29 let blank here to add next step and dont mix scripts!!";

        private static string UpdateTo30 =>
        @"
IF ( (SELECT dbVersion FROM Appconfig) = 29 ) 
BEGIN
	IF EXISTS(SELECT 0 FROM CallLongTime GROUP BY CallId HAVING COUNT(0) > 1)
	BEGIN
		EXEC('CREATE TABLE CallLongTimeTemp (Id int IDENTITY(1,1) NOT NULL primary key,
					   CallId bigint NOT NULL) ')

		EXEC('INSERT INTO CallLongTimeTemp (CallId) SELECT CallId FROM CallLongTime GROUP BY CallId HAVING CallId = MAX(CallId)')
		EXEC('DROP TABLE CallLongTime')
		EXEC('EXEC sp_rename ''CallLongTimeTemp'', ''CallLongTime''')
	END
  UPDATE Appconfig SET DbVersion = 30
END 
";

        private static string UpdateTo31 =>
@"
IF ( (SELECT dbVersion FROM Appconfig) = 30 ) 
BEGIN
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'OrigCallId') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD	OrigCallId bigint NULL')
	END     
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'RecError') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD	RecError nvarchar(20) NULL')
	END
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'AdditionalCalled') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD	AdditionalCalled nvarchar(25) NULL')
	END
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'AdditionalCalling') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD	AdditionalCalling nvarchar(25) NULL');
	END
	UPDATE Appconfig SET DbVersion = 31
END
";

        private static string UpdateTo32 =>
@"
IF ( (SELECT dbVersion FROM Appconfig) = 31 ) 
BEGIN
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'LastPGright') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD LastPGright datetime NULL')
	END     
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'LastPGleft') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD LastPGleft datetime NULL')
	END
    UPDATE Appconfig SET DbVersion = 32      
END";
        private static string UpdateTo33 =>
@"
IF ( (SELECT dbVersion FROM Appconfig) = 32 ) 
BEGIN
    UPDATE Appconfig SET DbVersion = 33 
END";
        private static string UpdateTo34 =>
@"
IF ( (SELECT dbVersion FROM Appconfig) = 33 ) 
BEGIN
	IF EXISTS(SELECT 0 FROM CallLongTime GROUP BY CallId HAVING COUNT(0) > 1)
	BEGIN
		EXEC('CREATE TABLE CallLongTimeTemp (Id int IDENTITY(1,1) NOT NULL primary key,
					   CallId bigint NOT NULL) ')

		EXEC('INSERT INTO CallLongTimeTemp (CallId) SELECT CallId FROM CallLongTime GROUP BY CallId HAVING CallId = MAX(CallId)')
		EXEC('DROP TABLE CallLongTime')
		EXEC('EXEC sp_rename ''CallLongTimeTemp'', ''CallLongTime''')
	END
  UPDATE Appconfig SET DbVersion = 34 
END";
        private static string UpdateTo35 =>
@"
IF ( (SELECT dbVersion FROM Appconfig) = 34 ) 
BEGIN
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'UceTieStartTime') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD	UceTieStartTime int NULL')
	END     
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'UceTieEndTime') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD	UceTieEndTime int NULL')
	END     
  UPDATE Appconfig SET DbVersion = 35
END";
        private static string UpdateTo36 =>
@"IF ( (SELECT dbVersion FROM Appconfig) = 35 ) 
BEGIN
  UPDATE Appconfig SET DbVersion = 36
END";
        private static string UpdateTo37 =>
@"IF ( (SELECT dbVersion FROM Appconfig) = 36 ) 
BEGIN
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'UceMomentRecording') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD	UceMomentRecording int NULL')
	END
  UPDATE Appconfig SET DbVersion = 37
END";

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

            if (currentVersion <= 31)
                result.Add(UpdateTo31);

            if (currentVersion < 32)
                result.Add(UpdateTo32);

            if (currentVersion <= 33)
            {
                result.Add(UpdateTo33);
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


            var sl = new List<string>();
            foreach (var s in result)
                sl.AddRange(s.Split(new string[] { "GO;" }, StringSplitOptions.RemoveEmptyEntries).Where(x => !string.IsNullOrWhiteSpace(x)));

            return sl;
        }

        private static string UpdateTo2
        {
            get
            {
                var sb = new StringBuilder();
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
                sb.AppendLine(" 		ALTER TABLE AppConfig ADD OlderThanToCleanup int NULL default '30' ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" 	ALTER TABLE dbo.Appconfig SET (LOCK_ESCALATION = TABLE)	");
                sb.AppendLine(" END ");
                sb.AppendLine(" IF ( (SELECT ISNULL(DbVersion, 1) FROM AppConfig) = '1' ) ");
                sb.AppendLine(" BEGIN ");
                sb.AppendLine(" 	IF ( OBJECT_ID('Contacts') IS NULL ) ");
                sb.AppendLine(" 	BEGIN ");
                sb.AppendLine(" 		CREATE TABLE Contacts (ContactID INT NOT NULL IDENTITY PRIMARY KEY, ");
                sb.AppendLine(" 							Name   NVARCHAR(20) DEFAULT NULL, ");
                sb.AppendLine(" 							Number NVARCHAR(20) DEFAULT NULL) ");
                sb.AppendLine(" 	END ");
                sb.AppendLine(" END ");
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
                sb.AppendLine(" IF ( (SELECT ISNULL(DbVersion, 1) FROM AppConfig) = '2' )");
                sb.AppendLine(" BEGIN ");
                sb.AppendLine(" 	UPDATE Appconfig ");
                sb.AppendLine(" 	   SET DbVersion = '3'");
                sb.AppendLine(" 	UPDATE Calls SET Completed = 1");
                sb.AppendLine(" END");
                return sb.ToString();
            }
        }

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
                sb.AppendLine(" GO;");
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
