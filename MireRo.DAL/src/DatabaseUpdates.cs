/*
 * Holds the T-SQL migration scripts that move the database schema from one dbVersion to the next,
 * with one read-only property per target version. From UpdateTo10 on, each script writes its
 * target number into AppConfig.DbVersion only when dbVersion equals the number just below it. On
 * any other version the script leaves the version alone. This makes the scripts order-dependent:
 * running them from lowest to highest takes a database up one step at a time, and a skipped step
 * leaves every later guard false. Most column additions also check information_schema first, so a
 * column that is already present is not added twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MireRo.DAL
{
    public static class DatabaseUpdates
    {
        /// <summary>
        /// Versions 5 to 9 hold only a SQL comment. Running one executes no statement and leaves
        /// DbVersion as it was.
        /// </summary>
        private static string UpdateTo5 => @"--  Sem mudanças";

        private static string UpdateTo6 => @"--  Sem mudanças";

        private static string UpdateTo7 => @"--  Sem mudanças";

        private static string UpdateTo8 => @"--  Sem mudanças";

        private static string UpdateTo9 => @"--  Sem mudanças";

        /// <summary>
        /// Adds the nullable DtSchedMonitorInactive column to AppConfig, then moves 9 to 10. The
        /// column has no default, so existing rows read NULL in it.
        /// </summary>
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

        /// <summary>
        /// A default on a nullable column added without WITH VALUES only fills rows inserted later.
        /// Channels rows already present get NULL in NotifyReboot, not 0.
        /// </summary>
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

        /// <summary>
        /// Only moves DbVersion from 11 to 12; this step makes no schema change.
        /// </summary>
        private static string UpdateTo12 => @"
-- =========================================================================================
-- atualiza para a versão 12 do banco
-- =========================================================================================

IF ( (SELECT dbVersion FROM Appconfig) = 11 )
BEGIN
 UPDATE Appconfig SET DbVersion = 12;
END
";

        /// <summary>
        /// Recreates Calls.Outgoing as a NOT NULL bit defaulting to 0, but only when
        /// df_Calls_Outgoing exists. Dropping the column discards its values, and because the new
        /// column is NOT NULL with a default, every existing row gets 0. The three changes go
        /// through EXEC, so each is compiled only when reached, after the previous one has taken
        /// effect. DbVersion moves to 13 whether or not the constraint was found.
        /// </summary>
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
  EXEC('ALTER TABLE CALLS DROP CONSTRAINT df_Calls_Outgoing')
  EXEC('ALTER TABLE CALLS DROP COLUMN OUTGOING')
  EXEC('ALTER TABLE Calls ADD Outgoing bit not null CONSTRAINT df_calls_outgoing DEFAULT (0)') 
 END
 UPDATE Appconfig SET DbVersion = 13;
END
";

        /// <summary>
        /// Adds DownloadPath and DailyReportPath to AppConfig, each under its own existence test,
        /// so a database that already has one still gets the other. The '%Desktop%' default reaches
        /// only rows inserted afterwards; existing rows get NULL.
        /// </summary>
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

        /// <summary>
        /// Manual is NOT NULL, so SQL Server writes the default 0 into every existing
        /// SystemErrorLogs row while adding the column.
        /// </summary>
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

        /// <summary>
        /// Adds RecordingEndTime and RecordingStartTime to Calls as nullable ints, each tested
        /// separately, so one already present does not block the other.
        /// </summary>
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

        /// <summary>
        /// As with the other nullable columns that carry a default, 'Básica' reaches only AppConfig
        /// rows inserted after RestoreOption exists.
        /// </summary>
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

        /// <summary>
        /// Here only the version change sits inside the dbVersion test. CopyOption is added on any
        /// version where it is absent, guarded only by the information_schema check.
        /// </summary>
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

        /// <summary>
        /// LogCleanDbDays defaults to 90 for rows inserted after it exists; AppConfig rows already
        /// present get NULL.
        /// </summary>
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

        /// <summary>
        /// Adds RemoteAppAddress to RemoteConnection as a nullable nvarchar(30), moving 19 to 20.
        /// </summary>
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
        /// <summary>
        /// UseAscii is a nullable tinyint whose default 0 applies to rows inserted later.
        /// </summary>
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
        /// <summary>
        /// PrintOption follows the same pattern as RestoreOption and CopyOption, with the same
        /// 'Básica' default.
        /// </summary>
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
        /// <summary>
        /// PdfPath is nvarchar(200), shorter than the nvarchar(500) used for DownloadPath and
        /// DailyReportPath.
        /// </summary>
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
        /// <summary>
        /// Besides adding TrayProgram, makes AppFolder end with a backslash: 'C:\App' becomes
        /// 'C:\App\', and a value already ending in '\' is left alone. The test reads AppFolder
        /// into one variable, but the UPDATE has no WHERE, so it appends to every AppConfig row. A
        /// NULL AppFolder makes RIGHT return NULL, the comparison is not true, and nothing changes.
        /// </summary>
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
        /// <summary>
        /// CheckForUpdate is a nullable bit whose default 1 applies only to rows inserted
        /// afterwards.
        /// </summary>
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

        /// <summary>
        /// Clears the stored Email and EmailPassword when the server's current year has reached the
        /// one in the test. Otherwise the only write is a version update limited to rows where
        /// Email is not NULL. The UPDATE after the IF/ELSE sets 26 in either case. Statements
        /// inside EXEC run as separate batches.
        /// </summary>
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

        /// <summary>
        /// Reworks the keys between SMDialogues and SmUniquePositions. SMDialogues gets a clustered
        /// primary key on SMdialogueId only if it has none. SmUniquePositions' current primary key
        /// is looked up by name and dropped on every run of this step. SMDialogueId is then made
        /// NOT NULL, since a primary key column cannot be nullable, and a nonclustered key on
        /// (SMuniquePositionID, SMDialogueId) replaces the old one. Last, the foreign key to
        /// SMDialogues is added if absent; WITH CHECK validates existing rows, so an orphan
        /// SMDialogueId makes it fail.
        /// </summary>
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
	declare @pk nvarchar(255)
	SELECT @pk = constraint_name FROM information_schema.table_constraints WHERE table_name = 'SmUniquePositions' AND constraint_type = 'PRIMARY KEY'
	EXEC('ALTER TABLE dbo.SmUniquePositions DROP CONSTRAINT ' + @pk)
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

        /// <summary>
        /// Adds the nullable datetime ConfigWasModified to AppConfig, moving 27 to 28.
        /// </summary>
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

        /// <summary>
        /// Gives CallLongTime a surrogate key when it has no Id column. The current primary key's
        /// name is found through sys.indexes and that key is dropped. An identity Id is added,
        /// numbering existing rows from 1. CallId becomes a NOT NULL bigint, and a clustered key on
        /// (Id, CallId) is created. Each step runs through exec, so the later ones compile after Id
        /// exists.
        /// </summary>
        private static string UpdateTo29 =>
@"
IF ( (SELECT dbVersion FROM Appconfig) = 28 ) 
BEGIN
 IF NOT EXISTS(select 0 from information_schema.COLUMNS where table_name = 'CallLongTime' and COLUMN_NAME='Id' ) 
 BEGIN
  declare @name nvarchar(255)
  declare @pkname nvarchar(255)
  SELECT     @pkname = d.[name] FROM         sys.tables t   INNER JOIN     sys.indexes d ON d.object_id = t.object_id AND d.is_primary_key = 1 
	WHERE    t.[name]  =  N'CallLongTime'
  exec('ALTER TABLE CallLongTime DROP CONSTRAINT ' + @pkname)
  exec('ALTER TABLE CallLongTime ADD id int identity(1,1);')
  exec('ALTER TABLE CallLongTime ALTER COLUMN CallId bigint not null;')
  exec('ALTER TABLE CallLongTime ADD CONSTRAINT PK_CallLongTime PRIMARY KEY CLUSTERED (Id, CallId);')
 END 
 UPDATE Appconfig SET DbVersion = 29;
END -- v29 let blank here to add next step and dont mix scripts!!";

        /// <summary>
        /// Collapses CallLongTime to one row per CallId when any CallId appears more than once. A
        /// new table with an identity Id key is filled with each grouped CallId once, the old table
        /// is dropped, and the new one is renamed into its place. Rows with CallId 5, 5 and 7
        /// become two rows, 5 and 7, with fresh Ids. The rebuilt table keeps only Id and CallId,
        /// keyed on Id alone.
        /// </summary>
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

        /// <summary>
        /// Adds four nullable columns to Calls: OrigCallId, RecError, AdditionalCalled and
        /// AdditionalCalling. Each is tested and added on its own.
        /// </summary>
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

        /// <summary>
        /// Adds the nullable datetime columns LastPGright and LastPGleft to Calls.
        /// </summary>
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
        /// <summary>
        /// Only moves DbVersion from 32 to 33.
        /// </summary>
        private static string UpdateTo33 =>
@"
IF ( (SELECT dbVersion FROM Appconfig) = 32 ) 
BEGIN
    UPDATE Appconfig SET DbVersion = 33 
END";
        /// <summary>
        /// Repeats the deduplication of the step to 30 with the same statements, moving 33 to 34.
        /// </summary>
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
        /// <summary>
        /// Adds the nullable int columns UceTieStartTime and UceTieEndTime to Calls.
        /// </summary>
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
        /// <summary>
        /// Only moves DbVersion from 35 to 36.
        /// </summary>
        private static string UpdateTo36 =>
@"IF ( (SELECT dbVersion FROM Appconfig) = 35 ) 
BEGIN
  UPDATE Appconfig SET DbVersion = 36
END";
        /// <summary>
        /// Adds the nullable int UceMomentRecording to Calls and moves 36 to 37.
        /// </summary>
        private static string UpdateTo37 =>
@"IF ( (SELECT dbVersion FROM Appconfig) = 36 ) 
BEGIN
	IF NOT EXISTS(select 0 from information_schema.columns where table_name= 'Calls' and column_name = 'UceMomentRecording') 
	BEGIN 
		EXEC('ALTER TABLE dbo.Calls ADD	UceMomentRecording int NULL')
	END
  UPDATE Appconfig SET DbVersion = 37
END";

    }
}
