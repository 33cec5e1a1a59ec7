/*
 * Builds T-SQL scripts as C# strings that install SQL Server triggers and seed the id counters
 * they rely on. Most properties return an INSTEAD OF INSERT trigger for one table. It walks the
 * inserted rows with a cursor, gives rows of the local FenbeVo an id from that table's
 * IndexCounters row, stores each row itself, and logs any failure to SyncLogs. Two AFTER triggers
 * keep ChannelsStatus in step with Channels and Providers, and NeededData seeds IndexCounters from
 * current maximum ids when that table is empty. Running a DropTrigger statement before the
 * matching CREATE lets the create succeed on a database that already holds the trigger.
 */
using System;
using System.Linq;
using System.Text;

namespace MireRo.DAL
{
    /// <summary>
    /// Holds SQL text only; nothing here opens a connection or keeps state. Each trigger property
    /// rebuilds its string on every get. Each trigger string is a batch starting with CREATE
    /// TRIGGER, which SQL Server requires to be the first statement of its batch, so a caller has
    /// to send each one on its own rather than joining several into one command.
    /// </summary>
    public static class InstallerTriggers
    {
        /// <summary>
        /// Names of the INSTEAD OF INSERT triggers. DropTrigger(InsertTriggers) turns a value into
        /// tr_&lt;name&gt;_Insert, the form used in the CREATE TRIGGER text of the insert-trigger
        /// properties, such as tr_Contacts_Insert and tr_UserEventsOptions_Insert. Renaming a
        /// member changes the trigger name the drop looks for, so members have to stay in step with
        /// that CREATE text.
        /// </summary>
        public enum InsertTriggers
        {
            Contacts, Users, Roles, Controls, Permissions, CallsAccessRules, Providers, Channels, Macs, 
            /// <summary>
            /// NeededData is listed too, though its property returns a seeding script and creates
            /// no trigger. A drop built from it checks OBJECT_ID for tr_NeededData_Insert first,
            /// and when no such trigger exists the statement does nothing.
            /// </summary>
            UserEvents, UserEventsOptions, AppConfig, Config, NeededData
        }

        /// <summary>
        /// Names of the two AFTER triggers that maintain ChannelsStatus. These values are the whole
        /// name after the tr_ prefix, so they go through the generic DropTrigger, which adds no
        /// _Insert suffix. For example, ChannelsStatusOnChannelsUpdate gives
        /// tr_ChannelsStatusOnChannelsUpdate, matching the CREATE text of the property with the
        /// same name.
        /// </summary>
        public enum SuportTriggers
        {
            ChannelsStatusOnChannelsUpdate, ChannelsStatusOnProvidersUpdate
        }
        
        /// <summary>
        /// Returns a drop statement for an INSTEAD OF INSERT trigger. string.Format calls the
        /// enum's ToString, which yields the member name, and places it twice: inside OBJECT_ID,
        /// where type 'TR' limits the check to triggers, and after DROP TRIGGER. If the trigger is
        /// absent the IF is false and the statement does nothing, so it can run on a database that
        /// never had the trigger.
        /// </summary>
        public static string DropTrigger(InsertTriggers trigger)
        {
            // Example: InsertTriggers.Users gives IF OBJECT_ID ( 'tr_Users_Insert', 'TR' ) IS NOT
            // NULL DROP TRIGGER tr_Users_Insert with a trailing space. Called with an
            // InsertTriggers argument and no type argument, C# overload resolution picks this
            // non-generic method over DropTrigger<T>.
            return string.Format("IF OBJECT_ID ( 'tr_{0}_Insert', 'TR' ) IS NOT NULL DROP TRIGGER tr_{0}_Insert ", trigger);
        }

        /// <summary>
        /// Drops a trigger named tr_ followed by the argument's ToString text, with no suffix. T is
        /// unconstrained, so an enum value, a string or any other object is accepted, and the text
        /// comes from its ToString. To reach an insert trigger through this overload, the caller
        /// has to pass the whole tail, such as the string Contacts_Insert.
        /// </summary>
        public static string DropTrigger<T>(T trigger)
        {
            // Example: SuportTriggers.ChannelsStatusOnProvidersUpdate gives IF OBJECT_ID (
            // 'tr_ChannelsStatusOnProvidersUpdate', 'TR' ) IS NOT NULL DROP TRIGGER
            // tr_ChannelsStatusOnProvidersUpdate. Passing InsertTriggers.Contacts with an explicit
            // <InsertTriggers> type argument would target tr_Contacts, not tr_Contacts_Insert.
            return string.Format("IF OBJECT_ID ( 'tr_{0}', 'TR' ) IS NOT NULL DROP TRIGGER tr_{0} ", trigger);
        }


        /// <summary>
        /// SQL for the Contacts insert trigger. Being INSTEAD OF INSERT, it replaces the caller's
        /// insert: no row reaches Contacts unless the trigger's own INSERT puts it there, possibly
        /// with a changed ContactID. SQL Server does not call an INSTEAD OF trigger again for its
        /// own table from inside itself, so that inner INSERT writes directly. The other insert
        /// properties follow this shape and differ in table, columns and the points noted on them.
        /// </summary>
        public static string ContactsInsert
        {
            // @FenbeVoIDlocal is the FenbeVoID of a FenbeVos row with IsOwn = 1, or 0 when none
            // has it, and it decides which rows are numbered here. A LOCAL cursor over inserted
            // then takes rows one at a time, because each row must see the counter left by the row
            // before it. If the insert carried no rows, the first FETCH finds nothing, the loop
            // never runs and the transaction simply commits.
            get
            {
                // Each row's ContactID is normalised first. A SELECT with no FROM yields one row,
                // so MAX(@ID) is just @ID: a null, zero or negative id becomes 0 and a positive id
                // is kept. For rows of the local FenbeVoID, an id below 1 or equal to the counter
                // takes counter + 1, and a higher id raises the counter to itself. Example: with
                // counter 10 and supplied ids 0, 0, 15 and 7, the rows get 11, 12, 15 and 7, and
                // the counter ends at 15.
                return "CREATE TRIGGER tr_Contacts_Insert ON Contacts INSTEAD OF INSERT " +
                       "AS " +
                       "BEGIN " +
                       "	BEGIN TRANSACTION " +
                       "	BEGIN TRY " +
                       "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                       "		DECLARE @FenbeVoID int, " +
                       "				@ID int, " +
                       "				@Name nvarchar(20), " +
                       "				@Number nvarchar(20), " +
                       "				@Cursor cursor, " +
                       "				@LastID int	 " +
                       "		SET @Cursor = CURSOR LOCAL FOR " +
                       "		SELECT FenbeVoID, ContactID, Name, Number FROM inserted " +
                       "		OPEN @Cursor " +
                       "		FETCH NEXT FROM @Cursor " +
                       "		INTO @FenbeVoID, @ID, @Name, @Number " +
                       "		WHILE @@FETCH_STATUS = 0 " +
                       "		BEGIN " +
                       "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                       "								  WHEN @ID is null THEN 0  " +
                       "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                       "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Contacts' AND FenbeVoID = @FenbeVoID) " +
                       "			IF @FenbeVoID = @FenbeVoIDlocal " +
                       "			BEGIN " +
                       "				IF @ID < 1 OR @ID = @LastID " +
                       "				BEGIN " +
                       "					SET @ID = @LastID + 1 " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Contacts' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "				ELSE IF @ID > @LastID " +
                       "				BEGIN " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Contacts' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "			END " +
                       "			INSERT INTO Contacts (FenbeVoID, ContactID, Name, Number)  " +
                       "			VALUES (@FenbeVoID, @ID, @Name, @Number) " +
                       "			SET @LastID = @ID " +
                       "			FETCH NEXT FROM @Cursor " +
                       "			INTO @FenbeVoID, @ID, @Name, @Number " +
                       "		END " +
                       "		CLOSE @Cursor " +
                       "		DEALLOCATE @Cursor " +
                       "		IF @@TRANCOUNT > 0 " +
                       "			COMMIT TRANSACTION " +
                       "	END TRY " +
                       "	BEGIN CATCH	 " +
                       "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                       "		SELECT @xstate = XACT_STATE() " +
                       "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                       "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                       "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                       "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                       "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                       "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                       "		IF @xstate = -1 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount = 0 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount > 0 " +
                       "			ROLLBACK TRANSACTION; " +
                       "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                       "		VALUES (@FenbeVoID, N'Contacts', @ID, N'INSERT', @ErrorMessage) " +
                       "	END CATCH " + 
                       "END ";
            }
        }

        /// <summary>
        /// SQL for the Users insert trigger; the flow matches ContactsInsert and only the columns
        /// change. The cursor SELECT, both FETCH INTO lists and the INSERT column and VALUES lists
        /// are matched by position, not by name. A column added or removed must therefore change in
        /// all of them at the same place, and its variable needs a type that fits the column, since
        /// a FETCH into a shorter nvarchar variable cuts the text.
        /// </summary>
        public static string UsersInsert
        {
            // The counter read uses an XLOCK hint, which takes an exclusive lock on the
            // IndexCounters row for Users and this FenbeVoID and holds it until the surrounding
            // transaction ends. A second session inserting users for the same FenbeVoID waits at
            // this read until the first commits or rolls back. Two inserts through this trigger
            // therefore cannot read the same counter value.
            get
            {
                // The Users counter row has to exist for the FenbeVoID concerned. When it is
                // absent, @LastID is NULL: for a local row with id 0 the new id is NULL + 1, which
                // is NULL, neither UPDATE changes anything, and the INSERT is attempted with a
                // NULL UserID. NeededData seeds these rows, while CallsAccessRulesInsert and
                // ConfigInsert put a value in place of NULL themselves.
                return "CREATE TRIGGER tr_Users_Insert ON Users INSTEAD OF INSERT " +
                       "AS " +
                       "BEGIN " +
                       "	BEGIN TRANSACTION " +
                       "	BEGIN TRY " +
                       "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                       "		DECLARE @FenbeVoID int, " +
                       "				@ID int, " +
                       "				@Name nvarchar(50), " +
                       "				@UserName nvarchar(20), " +
                       "				@Password nvarchar(15), " +
                       "				@Email nvarchar(100), " +
                       "				@ReceberEmailNotificacao tinyint, " +
                       "				@Cursor cursor, " +
                       "				@LastID int	 " +
                       "		SET @Cursor = CURSOR LOCAL FOR " +
                       "		SELECT FenbeVoID, UserID, Name, UserName, Password, Email, ReceberEmailNotificacao FROM inserted " +
                       "		OPEN @Cursor " +
                       "		FETCH NEXT FROM @Cursor " +
                       "		INTO @FenbeVoID, @ID, @Name, @UserName, @Password, @Email, @ReceberEmailNotificacao " +
                       "		WHILE @@FETCH_STATUS = 0 " +
                       "		BEGIN " +
                       "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                       "								  WHEN @ID is null THEN 0  " +
                       "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                       "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Users' AND FenbeVoID = @FenbeVoID) " +
                       "			IF @FenbeVoID = @FenbeVoIDlocal " +
                       "			BEGIN " +
                       "				IF @ID < 1 OR @ID = @LastID " +
                       "				BEGIN " +
                       "					SET @ID = @LastID + 1 " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Users' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "				ELSE IF @ID > @LastID " +
                       "				BEGIN " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Users' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "			END " +
                       "			INSERT INTO Users (FenbeVoID, UserID, Name, UserName, Password, Email, ReceberEmailNotificacao) " +
                       "			VALUES (@FenbeVoID, @ID, @Name, @UserName, @Password, @Email, @ReceberEmailNotificacao) " +
                       "			SET @LastID = @ID " +
                       "			FETCH NEXT FROM @Cursor " +
                       "			INTO @FenbeVoID, @ID, @Name, @UserName, @Password, @Email, @ReceberEmailNotificacao " +
                       "		END " +
                       "		CLOSE @Cursor " +
                       "		DEALLOCATE @Cursor " +
                       "		IF @@TRANCOUNT > 0 " +
                       "			COMMIT TRANSACTION " +
                       "	END TRY " +
                       "	BEGIN CATCH	 " +
                       "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                       "		SELECT @xstate = XACT_STATE() " +
                       "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                       "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                       "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                       "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                       "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                       "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                       "		IF @xstate = -1 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount = 0 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount > 0 " +
                       "			ROLLBACK TRANSACTION; " +
                       "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                       "		VALUES (@FenbeVoID, N'Users', @ID, N'INSERT', @ErrorMessage) " +
                       "	END CATCH " +
                       "END ";
            }
        }

        public static string RolesInsert
        {
            // All the triggers share this error path. XACT_STATE() is -1 when the transaction can
            // no longer commit and 1 when it can; in both cases the trigger rolls back. A rollback
            // inside a trigger undoes the whole transaction, including the firing insert and every
            // row and counter change already made by this trigger. With XACT_STATE() at 0 nothing
            // is rolled back. The error is not raised again; the CATCH ends by writing it to
            // SyncLogs.
            get
            {
                // The SyncLogs insert runs after the rollback, so it is not part of the undone
                // work and its row remains. It records the FenbeVoID and id of the row being
                // handled when the error hit, which may already be the renumbered id. Inside a
                // trigger, ERROR_PROCEDURE() returns the trigger's name, here tr_Roles_Insert.
                return "CREATE TRIGGER tr_Roles_Insert ON Roles INSTEAD OF INSERT " +
                       "AS " +
                       "BEGIN " +
                       "	BEGIN TRANSACTION " +
                       "	BEGIN TRY " +
                       "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0)" +
                       "		 " +
                       "		DECLARE @FenbeVoID int, " +
                       "				@ID int, " +
                       "				@Name nvarchar(40), " +
                       "				@Cursor cursor, " +
                       "				@LastID int	 " +
                       "		SET @Cursor = CURSOR LOCAL FOR " +
                       "		SELECT FenbeVoID, RoleID, Name FROM inserted " +
                       "		OPEN @Cursor " +
                       "		FETCH NEXT FROM @Cursor " +
                       "		INTO @FenbeVoID, @ID, @Name " +
                       "		WHILE @@FETCH_STATUS = 0 " +
                       "		BEGIN " +
                       "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                       "								  WHEN @ID is null THEN 0  " +
                       "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                       "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Roles' AND FenbeVoID = @FenbeVoID) " +
                       "			IF @FenbeVoID = @FenbeVoIDlocal " +
                       "			BEGIN " +
                       "				IF @ID < 1 OR @ID = @LastID " +
                       "				BEGIN " +
                       "					SET @ID = @LastID + 1 " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                       "					 WHERE TableName = 'Roles' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "				ELSE IF @ID > @LastID " +
                       "				BEGIN " +
                       "					UPDATE IndexCounters " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Roles' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "			END " +
                       "			INSERT INTO Roles (FenbeVoID, RoleID, Name)  " +
                       "			VALUES (@FenbeVoID, @ID, @Name) " +
                       "			SET @LastID = @ID " +
                       "			FETCH NEXT FROM @Cursor " +
                       "			INTO @FenbeVoID, @ID, @Name " +
                       "		END " +
                       "		CLOSE @Cursor " +
                       "		DEALLOCATE @Cursor " +
                       "		IF @@TRANCOUNT > 0 " +
                       "			COMMIT TRANSACTION " +
                       "	END TRY " +
                       "	BEGIN CATCH	 " +
                       "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                       "		SELECT @xstate = XACT_STATE() " +
                       "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                       "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                       "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                       "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                       "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                       "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                       "		IF @xstate = -1 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount = 0 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount > 0 " +
                       "			ROLLBACK TRANSACTION; " +
                       "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                       "		VALUES (@FenbeVoID, N'Roles', @ID, N'INSERT', @ErrorMessage) " +
                       "	END CATCH " +
                       "END ";
            }
        }

        /// <summary>
        /// SQL for the Controls insert trigger, same flow as ContactsInsert. All rows of one insert
        /// share one transaction. If the third row of a three-row insert fails, the rollback also
        /// removes the first two rows and the counter moves made for them, so a retry starts from
        /// the counter as it stood before the statement.
        /// </summary>
        public static string ControlsInsert
        {
            get
            {
                // Only rows of the local FenbeVoID are renumbered. A row from another FenbeVoID
                // keeps ControlID as normalised: an incoming 12 stays 12 and a null or negative
                // one is stored as 0, and that FenbeVoID's counter is not moved. The counter is
                // still read with XLOCK for that FenbeVoID before the test, so those rows lock it
                // too when it exists.
                return "CREATE TRIGGER tr_Controls_Insert ON Controls INSTEAD OF INSERT " +
                       "AS " +
                       "BEGIN " +
                       "	BEGIN TRANSACTION " +
                       "	BEGIN TRY " +
                       "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0)" +
                       "		 " +
                       "		DECLARE @FenbeVoID int, " +
                       "				@ID int, " +
                       "				@Name nvarchar(50), " +
                       "				@Description nvarchar(50), " +
                       "				@Form nvarchar(50), " +
                       "				@Application char(1), " +
                       "				@IsParent bit, " +
                       "				@Cursor cursor, " +
                       "				@LastID int	 " +
                       "		SET @Cursor = CURSOR LOCAL FOR " +
                       "		SELECT FenbeVoID, ControlID, Name, Description, Form, Application, IsParent FROM inserted " +
                       "		OPEN @Cursor " +
                       "		FETCH NEXT FROM @Cursor " +
                       "		INTO @FenbeVoID, @ID, @Name, @Description, @Form, @Application, @IsParent " +
                       "		WHILE @@FETCH_STATUS = 0 " +
                       "		BEGIN " +
                       "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                       "								  WHEN @ID is null THEN 0  " +
                       "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                       "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Controls' AND FenbeVoID = @FenbeVoID) " +
                       "			IF @FenbeVoID = @FenbeVoIDlocal " +
                       "			BEGIN " +
                       "				IF @ID < 1 OR @ID = @LastID " +
                       "				BEGIN " +
                       "					SET @ID = @LastID + 1 " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                       "					 WHERE TableName = 'Controls' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "				ELSE IF @ID > @LastID " +
                       "				BEGIN " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Controls' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "			END " +
                       "			INSERT INTO Controls (FenbeVoID, ControlID, Name, Description, Form, Application, IsParent)  " +
                       "			VALUES (@FenbeVoID, @ID, @Name, @Description, @Form, @Application, @IsParent)" +
                       "			 " +
                       "			SET @LastID = @ID " +
                       "			FETCH NEXT FROM @Cursor " +
                       "			INTO @FenbeVoID, @ID, @Name, @Description, @Form, @Application, @IsParent " +
                       "		END " +
                       "		CLOSE @Cursor " +
                       "		DEALLOCATE @Cursor " +
                       "		IF @@TRANCOUNT > 0 " +
                       "			COMMIT TRANSACTION " +
                       "	END TRY " +
                       "	BEGIN CATCH	 " +
                       "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                       "		SELECT @xstate = XACT_STATE() " +
                       "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                       "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                       "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                       "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                       "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                       "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                       "		IF @xstate = -1 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount = 0 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount > 0 " +
                       "			ROLLBACK TRANSACTION; " +
                       "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                       "		VALUES (@FenbeVoID, N'Controls', @ID, N'INSERT', @ErrorMessage) " +
                       "	END CATCH " + 
                       "END ";
            }
        }



        /// <summary>
        /// SQL for the Permissions insert trigger. Unlike the others, it turns a NULL FenbeVoID on
        /// an incoming row into 0 before the counter lookup. That 0 is also the value stored, so a
        /// permission with no FenbeVoID is handled and saved as belonging to FenbeVoID 0.
        /// </summary>
        public static string PermissionsInsert
        {
            get
            {
                // Example: with no FenbeVos row marked IsOwn, @FenbeVoIDlocal is 0. A row inserted
                // with NULL FenbeVoID and PermissionID 0 becomes FenbeVoID 0 and is numbered from
                // the Permissions counter for FenbeVoID 0. If that counter holds 4, the row is
                // stored with PermissionID 5 and the counter becomes 5.
                return "CREATE TRIGGER tr_Permissions_Insert ON Permissions INSTEAD OF INSERT " +
                       "AS " +
                       "BEGIN " +
                       "	BEGIN TRANSACTION " +
                       "	BEGIN TRY " +
                       "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                       "		DECLARE @FenbeVoID int, " +
                       "				@ID int, " +
                       "				@Name nvarchar(50), " +
                       "				@Cursor cursor, " +
                       "				@LastID int	 " +
                       "		SET @Cursor = CURSOR LOCAL FOR " +
                       "		SELECT FenbeVoID, PermissionID, Name FROM inserted " +
                       "		OPEN @Cursor " +
                       "		FETCH NEXT FROM @Cursor " +
                       "		INTO @FenbeVoID, @ID, @Name " +
                       "		WHILE @@FETCH_STATUS = 0 " +
                       "		BEGIN " +
                       "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                       "								  WHEN @ID is null THEN 0  " +
                       "								  WHEN MAX(@ID) < 1 THEN 0 END) " +
                       "			INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                       "			VALUES (@FenbeVoID, N'Permissions', @FenbeVoIDLocal, N'LOG 2', '' ) " +
                       "			SELECT @FenbeVoID = ISNULL(@FenbeVoID, 0) " +
                       "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Permissions' AND FenbeVoID = @FenbeVoID) " +
                       "			IF @FenbeVoID = @FenbeVoIDlocal OR @FenbeVoID IS NULL " +
                       "			BEGIN " +
                       "				IF @ID < 1 OR @ID = @LastID " +
                       "				BEGIN " +
                       "					SET @ID = @LastID + 1 " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                       "					 WHERE TableName = 'Permissions' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "				ELSE IF @ID > @LastID " +
                       "				BEGIN " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Permissions' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "			END			 " +
                       "			 " +
                       "			INSERT INTO Permissions (FenbeVoID, PermissionID, Name)  " +
                       "			VALUES (@FenbeVoID, @ID, @Name) " +
                       "			SET @LastID = @ID " +
                       "			FETCH NEXT FROM @Cursor " +
                       "			INTO @FenbeVoID, @ID, @Name " +
                       "		END " +
                       "		CLOSE @Cursor " +
                       "		DEALLOCATE @Cursor " +
                       "		IF @@TRANCOUNT > 0 " +
                       "			COMMIT TRANSACTION " +
                       "	END TRY " +
                       "	BEGIN CATCH	 " +
                       "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                       "		SELECT @xstate = XACT_STATE() " +
                       "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                       "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                       "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                       "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                       "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                       "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                       "		IF @xstate = -1 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount = 0 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount > 0 " +
                       "			ROLLBACK TRANSACTION; " +
                       "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                       "		VALUES (@FenbeVoID, N'Permissions', @ID, N'INSERT', @ErrorMessage) " +
                       "	END CATCH " +
                       "END ";
            }
        }

        /// <summary>
        /// SQL for the CallsAccessRules insert trigger. Numbering covers rows of the local
        /// FenbeVoID and also any row whose FenbeVoID differs from its TargetFenbeVoID, so a rule
        /// from another FenbeVo aimed at a different one still gets an id from its own FenbeVoID's
        /// counter. When TargetFenbeVoID is NULL the &lt;&gt; test is not true, and only the local
        /// test can admit the row.
        /// </summary>
        public static string CallsAccessRulesInsert
        {
            // Here an absent counter row reads as 0 instead of NULL, so a local rule with id 0
            // gets id 1 rather than NULL. The UPDATE statements still change only an existing
            // counter row; with none present they affect no rows and no counter row is created.
            get
            {
                // The cursor selects RoleID before UserID, and both FETCH lists and the INSERT use
                // that same order, so each value reaches its own column. The DECLARE block lists
                // UserID first, which has no effect because variables are matched by name there,
                // not by position.
                return
                    "CREATE TRIGGER tr_CallsAccessRules_Insert ON CallsAccessRules INSTEAD OF INSERT " +
                    "AS " +
                    "BEGIN " +
                    "	BEGIN TRANSACTION " +
                    "	BEGIN TRY " +
                    "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                    "		DECLARE @FenbeVoID int, " +
                    "				@ID int, " +
                    "				@ChannelID int, " +
                    "				@TargetFenbeVoID int, " +
                    "				@UserID int, " +
                    "				@RoleID int, " +
                    "				@DtCallsPeriodBegin datetime, " +
                    "				@DtCallsPeriodEnd datetime, " +
                    "				@Cursor cursor, " +
                    "				@LastID int	 " +
                    "		SET @Cursor = CURSOR LOCAL FOR " +
                    "		SELECT FenbeVoID, CallsAccessRuleID, ChannelID, TargetFenbeVoID, RoleID, UserID, DtCallsPeriodBegin, DtCallsPeriodEnd FROM inserted " +
                    "		OPEN @Cursor " +
                    "		FETCH NEXT FROM @Cursor " +
                    "		INTO @FenbeVoID, @ID, @ChannelID, @TargetFenbeVoID, @RoleID, @UserID, @DtCallsPeriodBegin, @DtCallsPeriodEnd " +
                    "		WHILE @@FETCH_STATUS = 0 " +
                    "		BEGIN " +
                    "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                    "								  WHEN @ID is null THEN 0  " +
                    "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                    "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'CallsAccessRules' AND FenbeVoID = @FenbeVoID) " +
                    "			IF (@LastID IS NULL) SET @LastID = 0; " +
                    "			IF (@FenbeVoID = @FenbeVoIDlocal) OR (@FenbeVoID <> @TargetFenbeVoID)" +
                    "			BEGIN " +
                    "				IF @ID < 1 OR @ID = @LastID " +
                    "				BEGIN " +
                    "					SET @ID = @LastID + 1 " +
                    "					UPDATE IndexCounters  " +
                    "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                    "					 WHERE TableName = 'CallsAccessRules' " +
                    "					   AND FenbeVoID = @FenbeVoID " +
                    "				END " +
                    "				ELSE IF @ID > @LastID " +
                    "				BEGIN " +
                    "					UPDATE IndexCounters  " +
                    "					   SET Value = @ID, DtUpdated = GETDATE() " +
                    "					 WHERE TableName = 'CallsAccessRules' " +
                    "					   AND FenbeVoID = @FenbeVoID " +
                    "				END " +
                    "			END " +
                    "			INSERT INTO CallsAccessRules (FenbeVoID, CallsAccessRuleID, ChannelID, TargetFenbeVoID, RoleID, UserID, DtCallsPeriodBegin, DtCallsPeriodEnd)  " +
                    "			VALUES (@FenbeVoID, @ID, @ChannelID, @TargetFenbeVoID, @RoleID, @UserID, @DtCallsPeriodBegin, @DtCallsPeriodEnd) " +
                    "			SET @LastID = @ID " +
                    "			FETCH NEXT FROM @Cursor " +
                    "			INTO @FenbeVoID, @ID, @ChannelID, @TargetFenbeVoID, @RoleID, @UserID, @DtCallsPeriodBegin, @DtCallsPeriodEnd " +
                    "		END " +
                    "		CLOSE @Cursor " +
                    "		DEALLOCATE @Cursor " +
                    "		IF @@TRANCOUNT > 0 " +
                    "			COMMIT TRANSACTION " +
                    "	END TRY " +
                    "	BEGIN CATCH	 " +
                    "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                    "		SELECT @xstate = XACT_STATE() " +
                    "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                    "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                    "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                    "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                    "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                    "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                    "		IF @xstate = -1 " +
                    "			ROLLBACK; " +
                    "		IF @xstate = 1 and @@trancount = 0 " +
                    "			ROLLBACK; " +
                    "		IF @xstate = 1 and @@trancount > 0 " +
                    "			ROLLBACK TRANSACTION; " +
                    "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                    "		VALUES (@FenbeVoID, N'CallsAccessRules', @ID, N'INSERT', @ErrorMessage) " +
                    "	END CATCH " +
                    "END ";
            }
        }

        /// <summary>
        /// SQL for the Providers insert trigger. After storing a provider, a row of the local
        /// FenbeVoID whose Model is not 'E1' also gets a Macs row with the same FenbeVoID, the
        /// provider's final ProviderID and its Mac text. That Macs insert passes through
        /// tr_Macs_Insert when nested triggers are enabled. MacID is not supplied, so it takes the
        /// column's default, and a null or non-positive value is numbered by that trigger.
        /// </summary>
        public static string ProvidersInsert
        {
            // Example: local FenbeVoID 3, Providers counter 4 and Macs counter 9. Inserting a
            // provider with ProviderID 0, Model 'X' and Mac 'M' stores ProviderID 5 and moves the
            // Providers counter to 5. Through the Macs trigger it also adds a Macs row with
            // ProviderID 5 and, when MacID arrives as NULL or 0, MacID 10.
            get
            {
                // A NULL Model makes @Model <> 'E1' unknown, so that provider gets no Macs row,
                // the same as an E1 one. Providers of other FenbeVoIDs never get a Macs row from
                // this trigger.
                return
                    "CREATE TRIGGER tr_Providers_Insert ON Providers INSTEAD OF INSERT " +
                    "AS " +
                    "BEGIN " +
                    "	BEGIN TRANSACTION " +
                    "	BEGIN TRY " +
                    "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                    "		DECLARE @FenbeVoID int, " +
                    "				@ID int, " +
                    "				@Name nvarchar(50), " +
                    "				@Model nvarchar(20), " +
                    "				@Protocol nvarchar(8), " +
                    "				@IP nvarchar(15), " +
                    "				@Port int, " +
                    "				@Active tinyint, " +
                    "				@Date datetime, " +
                    "				@Mask nvarchar(15), " +
                    "				@Gateway nvarchar(15), " +
                    "				@Mac nvarchar(30), " +
                    "				@Provider tinyint, " +
                    "				@Cursor cursor, " +
                    "				@LastID int	 " +
                    "		SET @Cursor = CURSOR LOCAL FOR " +
                    "		SELECT FenbeVoID, ProviderID, Name, Model, Protocol, IP, Port, Active, Date, Mask, Gateway, Mac, Provider FROM inserted " +
                    "		OPEN @Cursor " +
                    "		FETCH NEXT FROM @Cursor " +
                    "		INTO @FenbeVoID, @ID, @Name, @Model, @Protocol, @IP, @Port, @Active, @Date, @Mask, @Gateway, @Mac, @Provider " +
                    "		WHILE @@FETCH_STATUS = 0 " +
                    "		BEGIN " +
                    "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                    "								  WHEN @ID is null THEN 0  " +
                    "								  WHEN MAX(@ID) < 1 THEN 0 END) " +
                    " " +
                    "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Providers' AND FenbeVoID = @FenbeVoID) " +
                    "			IF @FenbeVoID = @FenbeVoIDlocal " +
                    "			BEGIN " +
                    "				IF @ID < 1 OR @ID = @LastID " +
                    "				BEGIN " +
                    "					SET @ID = @LastID + 1 " +
                    "					UPDATE IndexCounters  " +
                    "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                    "					 WHERE TableName = 'Providers' " +
                    "					   AND FenbeVoID = @FenbeVoID " +
                    "				END " +
                    "				ELSE IF @ID > @LastID " +
                    "				BEGIN " +
                    "					UPDATE IndexCounters  " +
                    "					   SET Value = @ID, DtUpdated = GETDATE() " +
                    "					 WHERE TableName = 'Providers' " +
                    "					   AND FenbeVoID = @FenbeVoID " +
                    "				END " +
                    "			END			 " +
                    "			 " +
                    "			INSERT INTO Providers (FenbeVoID, ProviderID, Name, Model, Protocol, IP, Port, Active, Date, Mask, Gateway, Mac, Provider) " +
                    "			VALUES (@FenbeVoID, @ID, @Name, @Model, @Protocol, @IP, @Port, @Active, @Date, @Mask, @Gateway, @Mac, @Provider) " +
                    "			IF (@FenbeVoID = @FenbeVoIDlocal) AND (@Model <> 'E1') " +
                    "			BEGIN " +
                    "				INSERT INTO Macs (FenbeVoID, ProviderID, Mac)  " +
                    "				VALUES (@FenbeVoID, @ID, @Mac) " +
                    "			END " +
                    "			SET @LastID = @ID " +
                    "			FETCH NEXT FROM @Cursor " +
                    "			INTO @FenbeVoID, @ID, @Name, @Model, @Protocol, @IP, @Port, @Active, @Date, @Mask, @Gateway, @Mac, @Provider" +
                    "		END " +
                    "		CLOSE @Cursor " +
                    "		DEALLOCATE @Cursor " +
                    "		IF @@TRANCOUNT > 0 " +
                    "			COMMIT TRANSACTION " +
                    "	END TRY " +
                    "	BEGIN CATCH	 " +
                    "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                    "		SELECT @xstate = XACT_STATE() " +
                    "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                    "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                    "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                    "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                    "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                    "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                    "		IF @xstate = -1 " +
                    "			ROLLBACK; " +
                    "		IF @xstate = 1 and @@trancount = 0 " +
                    "			ROLLBACK; " +
                    "		IF @xstate = 1 and @@trancount > 0 " +
                    "			ROLLBACK TRANSACTION; " +
                    "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                    "		VALUES (@FenbeVoID, N'Providers', @ID, N'INSERT', @ErrorMessage) " +
                    "	END CATCH " +
                    "END ";
            }
        }

        /// <summary>
        /// SQL for the Channels insert trigger, same flow as ContactsInsert over fourteen columns.
        /// The INSERT it performs into Channels is a real insert, so the AFTER trigger
        /// tr_ChannelsStatusOnChannelsUpdate runs for it and sees the ChannelIDs assigned here, not
        /// the ones the caller sent.
        /// </summary>
        public static string ChannelsInsert
        {
            // Each loop pass runs its own single-row INSERT into Channels, so the status trigger
            // runs once per row inside this trigger's transaction. If this trigger's CATCH rolls
            // back, the ChannelsStatus rows that trigger wrote are undone along with everything
            // else.
            get
            {
                return
                    "CREATE TRIGGER tr_Channels_Insert ON Channels INSTEAD OF INSERT " +
                    "AS " +
                    "BEGIN " +
                    "	BEGIN TRANSACTION " +
                    "	BEGIN TRY " +
                    "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                    "		DECLARE @FenbeVoID int, " +
                    "				@ID int, " +
                    "				@ProviderID int, " +
                    "				@Channel tinyint, " +
                    "				@Name nvarchar(35), " +
                    "				@Number nvarchar(30), " +
                    "				@SecsBetweenCalls int, " +
                    "				@Enabled tinyint, " +
                    "				@ShowNameOrNumber tinyint, " +
                    "				@ChannelType nvarchar(3), " +
                    "              @BinaMode nvarchar(20), " +
                    "              @TimeSilence int, " +
                    "              @NoiseIdentify int, " +
                    "              @RxGainLevel tinyint, " +
                    "				@Cursor cursor, " +
                    "				@LastID int	 " +
                    "		SET @Cursor = CURSOR LOCAL FOR " +
                    "		SELECT FenbeVoID, ChannelID, ProviderID, Channel, Name, Number, SecsBetweenCalls, Enabled, ShowNameOrNumber, ChannelType, BinaMode, TimeSilence, NoiseIdentify, RxGainLevel FROM inserted " +
                    "		OPEN @Cursor " +
                    "		FETCH NEXT FROM @Cursor " +
                    "		INTO @FenbeVoID, @ID, @ProviderID, @Channel, @Name, @Number, @SecsBetweenCalls, @Enabled, @ShowNameOrNumber, @ChannelType, @BinaMode, @TimeSilence, @NoiseIdentify, @RxGainLevel " +
                    "		WHILE @@FETCH_STATUS = 0 " +
                    "		BEGIN " +
                    "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                    "								  WHEN @ID is null THEN 0  " +
                    "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                    "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Channels' AND FenbeVoID = @FenbeVoID) " +
                    "			IF @FenbeVoID = @FenbeVoIDlocal " +
                    "			BEGIN " +
                    "				IF @ID < 1 OR @ID = @LastID " +
                    "				BEGIN " +
                    "					SET @ID = @LastID + 1 " +
                    "					UPDATE IndexCounters  " +
                    "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                    "					 WHERE TableName = 'Channels' " +
                    "					   AND FenbeVoID = @FenbeVoID " +
                    "				END " +
                    "				ELSE IF @ID > @LastID " +
                    "				BEGIN " +
                    "					UPDATE IndexCounters  " +
                    "					   SET Value = @ID, DtUpdated = GETDATE() " +
                    "					 WHERE TableName = 'Channels' " +
                    "					   AND FenbeVoID = @FenbeVoID " +
                    "				END " +
                    "			END " +
                    "			INSERT INTO Channels (FenbeVoID, ChannelID, ProviderID, Channel, Name, Number, SecsBetweenCalls, Enabled, ShowNameOrNumber, ChannelType, BinaMode, TimeSilence, NoiseIdentify, RxGainLevel)  " +
                    "			VALUES (@FenbeVoID, @ID, @ProviderID, @Channel, @Name, @Number, @SecsBetweenCalls, @Enabled, @ShowNameOrNumber, @ChannelType, @BinaMode, @TimeSilence, @NoiseIdentify, @RxGainLevel) " +
                    "			SET @LastID = @ID " +
                    "			FETCH NEXT FROM @Cursor " +
                    "			INTO @FenbeVoID, @ID, @ProviderID, @Channel, @Name, @Number, @SecsBetweenCalls, @Enabled, @ShowNameOrNumber, @ChannelType, @BinaMode, @TimeSilence, @NoiseIdentify, @RxGainLevel " +
                    "		END " +
                    "		CLOSE @Cursor " +
                    "		DEALLOCATE @Cursor " +
                    "		IF @@TRANCOUNT > 0 " +
                    "			COMMIT TRANSACTION " +
                    "	END TRY " +
                    "	BEGIN CATCH	 " +
                    "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                    "		SELECT @xstate = XACT_STATE() " +
                    "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                    "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                    "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                    "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                    "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                    "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                    "		IF @xstate = -1 " +
                    "			ROLLBACK; " +
                    "		IF @xstate = 1 and @@trancount = 0 " +
                    "			ROLLBACK; " +
                    "		IF @xstate = 1 and @@trancount > 0 " +
                    "			ROLLBACK TRANSACTION; " +
                    "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                    "		VALUES (@FenbeVoID, N'Channels', @ID, N'INSERT', @ErrorMessage) " +
                    "	END CATCH " +
                    "END ";
            }
        }

        public static string MacsInsert
        {
            get
            {
                // ProviderID is carried through unchanged and only MacID is renumbered, against
                // the IndexCounters row whose TableName is 'Macs'. Macs rows created by
                // tr_Providers_Insert arrive here with the provider's final ProviderID already
                // set.
                return "CREATE TRIGGER tr_Macs_Insert ON Macs INSTEAD OF INSERT " +
                       "AS " +
                       "BEGIN " +
                       "	BEGIN TRANSACTION " +
                       "	BEGIN TRY " +
                       "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                       "		DECLARE @FenbeVoID int, " +
                       "				@ID int, " +
                       "				@ProviderID int, " +
                       "				@Mac varchar(17), " +
                       "				@Cursor cursor, " +
                       "				@LastID int	 " +
                       "		SET @Cursor = CURSOR LOCAL FOR " +
                       "		SELECT FenbeVoID, MacID, ProviderID, Mac FROM inserted " +
                       "		OPEN @Cursor " +
                       "		FETCH NEXT FROM @Cursor " +
                       "		INTO @FenbeVoID, @ID, @ProviderID, @Mac " +
                       "		WHILE @@FETCH_STATUS = 0 " +
                       "		BEGIN " +
                       "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                       "								  WHEN @ID is null THEN 0  " +
                       "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                       "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Macs' AND FenbeVoID = @FenbeVoID) " +
                       "			IF @FenbeVoID = @FenbeVoIDlocal OR @FenbeVoID IS NULL " +
                       "			BEGIN " +
                       "				IF @ID < 1 OR @ID = @LastID " +
                       "				BEGIN " +
                       "					SET @ID = @LastID + 1 " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                       "					 WHERE TableName = 'Macs' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "				ELSE IF @ID > @LastID " +
                       "				BEGIN " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Macs' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "			END " +
                       "			INSERT INTO Macs (FenbeVoID, MacID, ProviderID, Mac) " +
                       "			VALUES (@FenbeVoID, @ID, @ProviderID, @Mac) " +
                       "			SET @LastID = @ID " +
                       "			FETCH NEXT FROM @Cursor " +
                       "			INTO @FenbeVoID, @ID, @ProviderID, @Mac " +
                       "		END " +
                       "		CLOSE @Cursor " +
                       "		DEALLOCATE @Cursor " +
                       "		IF @@TRANCOUNT > 0 " +
                       "			COMMIT TRANSACTION " +
                       "	END TRY " +
                       "	BEGIN CATCH	 " +
                       "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                       "		SELECT @xstate = XACT_STATE() " +
                       "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                       "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                       "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                       "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                       "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                       "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                       "		IF @xstate = -1 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount = 0 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount > 0 " +
                       "			ROLLBACK TRANSACTION; " +
                       "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                       "		VALUES (@FenbeVoID, N'Macs', @ID, N'INSERT', @ErrorMessage) " +
                       "	END CATCH " +
                       "END ";
            }
        }

        /// <summary>
        /// SQL for the AppConfig insert trigger, same flow as ContactsInsert over every listed
        /// setting. It also sets DtUpdated to GETDATE() on the stored row. DtUpdated is not read
        /// from inserted, so a value the caller supplies for it is replaced.
        /// </summary>
        public static string AppConfigInsert
        {
            // Five lists must agree position by position: the cursor SELECT, the first FETCH, the
            // INSERT column list, the VALUES list and the FETCH at the loop end, plus a DECLARE
            // for each variable. Adding a setting means one entry in each. A FETCH whose variable
            // count differs from the SELECT raises an error, which lands in the CATCH and rolls
            // the insert back.
            get
            {
                // Each piece ends or starts with a space or tab, so neighbouring tokens such as a
                // column name and the next comma stay apart once the pieces are concatenated. A
                // new piece without that spacing can fuse two words and break the SQL.
                return
                    "CREATE TRIGGER tr_AppConfig_Insert ON AppConfig INSTEAD OF INSERT " +
                    "AS " +
                    "BEGIN " +
                    "	BEGIN TRANSACTION " +
                    "	BEGIN TRY " +
                    "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                    "		DECLARE @FenbeVoID int, " +
                    "				@ID int, " +
                    "				@AudioFilesBasePath nvarchar(200), " +
                    "				@MinimumTimePerRecord smallint, " +
                    "				@MinimumTimePerRecordForSI smallint, " +
                    "				@StartRecordingWhenAppOpens tinyint, " +
                    "				@KeepRecordingWhenAppClosed tinyint, " +
                    "				@TimeTriesReconnect smallint, " +
                    "				@StartWithWindows tinyint, " +
                    "				@FileType nvarchar(3), " +
                    "				@AppFolder nvarchar(150), " +
                    "				@DtCallFilesCleanup smalldatetime, " +
                    "				@DtCallRecordsCleanup smalldatetime, " +
                    "				@OlderThanToCleanup int, " +
                    "				@DbVersion nvarchar(5), " +
                    "				@ConvertToMp3AfterCall tinyint, " +
                    "				@DtSchedConvertToMp3 smalldatetime, " +
                    "				@TypeAudiosDirectoryTree nvarchar(70), " +
                    "				@SmtpServer nvarchar(100), " +
                    "				@SmtpPort int, " +
                    "				@Email nvarchar(100), " +
                    "				@EmailPassword nvarchar(75), " +
                    "              @Ssl tinyint, " +
                    "				@BackupPath nvarchar(200), " +
                    "				@BkpSchedOption nvarchar(20), " +
                    "				@DtBkpSchedule smalldatetime, " +
                    "				@BkpDataOptions nvarchar(20), " +
                    "				@HideSystrayIcon tinyint, " +
                    "              @BinaInitialPosition tinyint, " +
                    "              @BinaStartByte tinyint, " +
                    "              @BinaEndByte tinyint, " +
                    "              @AudioFilesDestinationPath varchar(250), " +
                    "              @AudioFilesOrigin varchar(250), " +
                    "				@DtTransfer nvarchar(20), " +
                    "				@TimeTransfer smalldatetime, " +
                    "				@TransferFiles tinyint, " +
                    "				@TransferRecords tinyint, " +
                    "				@SelectTransfer tinyint, " +
                    "              @SpaceAlert int, " +
                    "              @NotifySpace tinyint, " +
                    "				@Cursor cursor, " +
                    "				@LastID int	" +
                    "		SET @Cursor = CURSOR LOCAL FOR " +
                    "		SELECT FenbeVoID " +
                    "			  ,AppConfigID " +
                    "			  ,AudioFilesBasePath " +
                    "			  ,MinimumTimePerRecord " +
                    "			  ,MinimumTimePerRecordForSI " +
                    "			  ,StartRecordingWhenAppOpens " +
                    "			  ,KeepRecordingWhenAppClosed " +
                    "			  ,TimeTriesReconnect " +
                    "			  ,StartWithWindows " +
                    "			  ,FileType " +
                    "			  ,AppFolder " +
                    "			  ,DtCallFilesCleanup " +
                    "			  ,DtCallRecordsCleanup " +
                    "			  ,OlderThanToCleanup " +
                    "			  ,DbVersion " +
                    "			  ,ConvertToMp3AfterCall " +
                    "			  ,DtSchedConvertToMp3 " +
                    "			  ,TypeAudiosDirectoryTree " +
                    "			  ,SmtpServer " +
                    "			  ,SmtpPort " +
                    "			  ,Email " +
                    "			  ,EmailPassword " + 
                    "             ,Ssl " +
                    "			  ,BackupPath " +
                    "			  ,BkpSchedOption " +
                    "			  ,DtBkpSchedule " +
                    "			  ,BkpDataOptions " +
                    "			  ,HideSystrayIcon " + 
                    "             ,BinaInitialPosition " + 
                    "             ,BinaStartByte " + 
                    "             ,BinaEndByte " + 
                    "             ,AudioFilesDestinationPath " + 
                    "             ,AudioFilesOrigin " + 
                    "			  ,DtTransfer " + 
                    "             ,TimeTransfer " + 
                    "             ,TransferFiles " + 
                    "             ,TransferRecords " + 
                    "             ,SelectTransfer " +
                    "             ,SpaceAlert " + 
                    "             ,NotifySpace " +
                    "		  FROM inserted " +
                    "		OPEN @Cursor " +
                    "		FETCH NEXT FROM @Cursor " +
                    "		INTO @FenbeVoID " +
                    "			,@ID " +
                    "			,@AudioFilesBasePath " +
                    "			,@MinimumTimePerRecord " +
                    "			,@MinimumTimePerRecordForSI " +
                    "			,@StartRecordingWhenAppOpens " +
                    "			,@KeepRecordingWhenAppClosed " +
                    "			,@TimeTriesReconnect " +
                    "			,@StartWithWindows " +
                    "			,@FileType " +
                    "			,@AppFolder " +
                    "			,@DtCallFilesCleanup " +
                    "			,@DtCallRecordsCleanup " +
                    "			,@OlderThanToCleanup " +
                    "			,@DbVersion " +
                    "			,@ConvertToMp3AfterCall " +
                    "			,@DtSchedConvertToMp3 " +
                    "			,@TypeAudiosDirectoryTree " +
                    "			,@SmtpServer " +
                    "			,@SmtpPort " +
                    "			,@Email " +
                    "			,@EmailPassword " +
                    "          ,@Ssl " +
                    "			,@BackupPath " +
                    "			,@BkpSchedOption " +
                    "			,@DtBkpSchedule " +
                    "			,@BkpDataOptions " +
                    "			,@HideSystrayIcon " +
                    "          ,@BinaInitialPosition " +
                    "          ,@BinaStartByte " +
                    "          ,@BinaEndByte " +
                    "          ,@AudioFilesDestinationPath " +
                    "          ,@AudioFilesOrigin " +
                    "          ,@DtTransfer " +
                    "          ,@TimeTransfer " +
                    "          ,@TransferFiles " +
                    "          ,@TransferRecords " +
                    "          ,@SelectTransfer " + 
                    "          ,@SpaceAlert " +
                    "          ,@NotifySpace " +
                    "		WHILE @@FETCH_STATUS = 0 " +
                    "		BEGIN " +
                    "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                    "								  WHEN @ID is null THEN 0  " +
                    "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                    "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'AppConfig' AND FenbeVoID = @FenbeVoID) " +
                    "			IF @FenbeVoID = @FenbeVoIDlocal " +
                    "			BEGIN " +
                    "				IF @ID < 1 OR @ID = @LastID " +
                    "				BEGIN " +
                    "					SET @ID = @LastID + 1 " +
                    "					UPDATE IndexCounters  " +
                    "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                    "					 WHERE TableName = 'AppConfig' " +
                    "					   AND FenbeVoID = @FenbeVoID " +
                    "				END " +
                    "				ELSE IF @ID > @LastID " +
                    "				BEGIN " +
                    "					UPDATE IndexCounters  " +
                    "					   SET Value = @ID, DtUpdated = GETDATE() " +
                    "					 WHERE TableName = 'AppConfig' " +
                    "					   AND FenbeVoID = @FenbeVoID " +
                    "				END " +
                    "			END " +
                    "			INSERT INTO AppConfig (FenbeVoID " +
                    "									  ,AppConfigID " +
                    "									  ,AudioFilesBasePath " +
                    "									  ,MinimumTimePerRecord " +
                    "									  ,MinimumTimePerRecordForSI " +
                    "									  ,StartRecordingWhenAppOpens " +
                    "									  ,KeepRecordingWhenAppClosed " +
                    "									  ,TimeTriesReconnect " +
                    "									  ,StartWithWindows " +
                    "									  ,FileType " +
                    "									  ,AppFolder " +
                    "									  ,DtCallFilesCleanup " +
                    "									  ,DtCallRecordsCleanup " +
                    "									  ,OlderThanToCleanup " +
                    "									  ,DbVersion " +
                    "									  ,ConvertToMp3AfterCall " +
                    "									  ,DtSchedConvertToMp3 " +
                    "									  ,TypeAudiosDirectoryTree " +
                    "									  ,SmtpServer " +
                    "									  ,SmtpPort " +
                    "									  ,Email " +
                    "									  ,EmailPassword " +
                    "                                     ,Ssl " +
                    "									  ,BackupPath " +
                    "									  ,BkpSchedOption " +
                    "									  ,DtBkpSchedule " +
                    "									  ,BkpDataOptions " +
                    "									  ,HideSystrayIcon " + 
                    "                                     ,BinaInitialPosition " + 
                    "                                     ,BinaStartByte " + 
                    "                                     ,BinaEndByte " + 
                    "                                     ,AudioFilesDestinationPath " + 
                    "                                     ,AudioFilesOrigin " + 
                    "									  ,DtTransfer " + 
                    "                                     ,TimeTransfer " + 
                    "                                     ,TransferFiles " + 
                    "                                     ,TransferRecords " + 
                    "                                     ,SelectTransfer " + 
                    "                                     ,SpaceAlert " + 
                    "                                     ,NotifySpace " +
                    "									  ,DtUpdated)  " +
                    "			VALUES (@FenbeVoID " +
                    "					,@ID " +
                    "					,@AudioFilesBasePath " +
                    "					,@MinimumTimePerRecord " +
                    "					,@MinimumTimePerRecordForSI " +
                    "					,@StartRecordingWhenAppOpens " +
                    "					,@KeepRecordingWhenAppClosed " +
                    "					,@TimeTriesReconnect " +
                    "					,@StartWithWindows " +
                    "					,@FileType " +
                    "					,@AppFolder " +
                    "					,@DtCallFilesCleanup " +
                    "					,@DtCallRecordsCleanup " +
                    "					,@OlderThanToCleanup " +
                    "					,@DbVersion " +
                    "					,@ConvertToMp3AfterCall " +
                    "					,@DtSchedConvertToMp3 " +
                    "					,@TypeAudiosDirectoryTree " +
                    "					,@SmtpServer " +
                    "					,@SmtpPort " +
                    "					,@Email " +
                    "					,@EmailPassword " +
                    "                   ,@Ssl " +
                    "					,@BackupPath " +
                    "					,@BkpSchedOption " +
                    "					,@DtBkpSchedule " +
                    "					,@BkpDataOptions " +
                    "					,@HideSystrayIcon " +
                    "                   ,@BinaInitialPosition " + 
                    "                   ,@BinaStartByte " + 
                    "                   ,@BinaEndByte " + 
                    "                   ,@AudioFilesDestinationPath " + 
                    "                   ,@AudioFilesOrigin " + 
                    "					,@DtTransfer " + 
                    "                   ,@TimeTransfer " + 
                    "                   ,@TransferFiles " + 
                    "                   ,@TransferRecords " + 
                    "                   ,@SelectTransfer " +
                    "                   ,@SpaceAlert " + 
                    "                   ,@NotifySpace " +
                    "					,GETDATE()) " +
                    "			SET @LastID = @ID " +
                    "			FETCH NEXT FROM @Cursor " +
                    "			INTO @FenbeVoID " +
                    "				,@ID " +
                    "				,@AudioFilesBasePath " +
                    "				,@MinimumTimePerRecord " +
                    "				,@MinimumTimePerRecordForSI " +
                    "				,@StartRecordingWhenAppOpens " +
                    "				,@KeepRecordingWhenAppClosed " +
                    "				,@TimeTriesReconnect " +
                    "				,@StartWithWindows " +
                    "				,@FileType " +
                    "				,@AppFolder " +
                    "				,@DtCallFilesCleanup " +
                    "				,@DtCallRecordsCleanup " +
                    "				,@OlderThanToCleanup " +
                    "				,@DbVersion " +
                    "				,@ConvertToMp3AfterCall " +
                    "				,@DtSchedConvertToMp3 " +
                    "				,@TypeAudiosDirectoryTree " +
                    "				,@SmtpServer " +
                    "				,@SmtpPort " +
                    "				,@Email " +
                    "				,@EmailPassword " +
                    "              ,@Ssl " +
                    "				,@BackupPath " +
                    "				,@BkpSchedOption " +
                    "				,@DtBkpSchedule " +
                    "				,@BkpDataOptions " +
                    "				,@HideSystrayIcon " +
                    "              ,@BinaInitialPosition " + 
                    "              ,@BinaStartByte " + 
                    "              ,@BinaEndByte " + 
                    "              ,@AudioFilesDestinationPath " + 
                    "              ,@AudioFilesOrigin " + 
                    "              ,@DtTransfer " + 
                    "              ,@TimeTransfer " + 
                    "              ,@TransferFiles " + 
                    "              ,@TransferRecords " + 
                    "              ,@SelectTransfer " +
                    "              ,@SpaceAlert " + 
                    "              ,@NotifySpace " +
                    "		END " +
                    "		CLOSE @Cursor " +
                    "		DEALLOCATE @Cursor " +
                    "		IF @@TRANCOUNT > 0 " +
                    "			COMMIT TRANSACTION " +
                    "	END TRY " +
                    "	BEGIN CATCH	 " +
                    "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                    "		SELECT @xstate = XACT_STATE() " +
                    "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                    "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                    "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                    "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                    "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                    "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                    "		IF @xstate = -1 " +
                    "			ROLLBACK; " +
                    "		IF @xstate = 1 and @@trancount = 0 " +
                    "			ROLLBACK; " +
                    "		IF @xstate = 1 and @@trancount > 0 " +
                    "			ROLLBACK TRANSACTION; " +
                    "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                    "		VALUES (@FenbeVoID, N'AppConfig', @ID, N'INSERT', @ErrorMessage) " +
                    "	END CATCH	" +
                    "END ";
            }
        }

        /// <summary>
        /// SQL for the UserEvents insert trigger, same flow as ContactsInsert but built with a
        /// StringBuilder, so each piece ends with a line break and the trigger text holds one
        /// statement per line. The property lacks the Insert suffix used by the others, but the
        /// trigger it creates is still tr_UserEvents_Insert.
        /// </summary>
        public static string UserEvents
        {
            get
            {
                var sb = new StringBuilder();
                // The leading space on each line is part of the text. SQL Server ignores it, so
                // CREATE TRIGGER still counts as the first statement of the batch.
                sb.AppendLine(" CREATE TRIGGER tr_UserEvents_Insert ON UserEvents INSTEAD OF INSERT ");
                sb.AppendLine(" AS ");
                sb.AppendLine(" BEGIN ");
                sb.AppendLine(" 	BEGIN TRANSACTION ");
                sb.AppendLine(" 	BEGIN TRY ");
                // @FenbeVoIDlocal is read once, before the loop, so all rows of one insert are
                // judged against the same local FenbeVoID.
                sb.AppendLine("        DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0)	");
                sb.AppendLine(" 		DECLARE @ID int, ");
                sb.AppendLine(" 				@FenbeVoID int,");
                sb.AppendLine(" 				@Name varchar(100),");
                sb.AppendLine(" 				@Cursor cursor,");
                sb.AppendLine(" 				@LastID int	");
                sb.AppendLine(" 		SET @Cursor = CURSOR LOCAL FOR ");
                // This cursor selects UserEventID before FenbeVoID, and both FETCH lists follow
                // that order. Changing the order in only one of them would put ids into
                // @FenbeVoID.
                sb.AppendLine(" 		SELECT UserEventID, FenbeVoID, Name FROM inserted ");
                sb.AppendLine(" 		OPEN @Cursor ");
                sb.AppendLine(" 		FETCH NEXT FROM @Cursor ");
                sb.AppendLine(" 		INTO @ID, @FenbeVoID, @Name ");
                sb.AppendLine(" 		WHILE @@FETCH_STATUS = 0 ");
                sb.AppendLine(" 		BEGIN ");
                // Normalisation example: an incoming UserEventID of -3 gives MAX(-3) < 1, so the
                // CASE returns 0. A value of 8 is kept, and NULL yields 0 from the second branch.
                sb.AppendLine(" 			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID ");
                sb.AppendLine(" 								  WHEN @ID is null THEN 0 ");
                sb.AppendLine(" 								  WHEN MAX(@ID) < 1 THEN 0 END) ");
                // The counter row is found by the text 'UserEvents' and this row's FenbeVoID. That
                // text has to match the TableName NeededData writes for this table.
                sb.AppendLine(" 			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'UserEvents' AND FenbeVoID = @FenbeVoID) ");
                sb.AppendLine(" 			IF @FenbeVoID = @FenbeVoIDlocal ");
                sb.AppendLine(" 			BEGIN ");
                // Example with counter 20: a local row with id 20 becomes 21 and the counter 21. A
                // local row with id 25 keeps 25 and the counter becomes 25. A local row with id 5
                // keeps 5 and the counter stays as it was.
                sb.AppendLine(" 				IF @ID < 1 OR @ID = @LastID ");
                sb.AppendLine(" 				BEGIN ");
                sb.AppendLine(" 					SET @ID = @LastID + 1 ");
                sb.AppendLine(" 					UPDATE IndexCounters ");
                sb.AppendLine(" 					   SET Value = @ID, DtUpdated = GETDATE()  ");
                sb.AppendLine(" 					 WHERE TableName = 'UserEvents' ");
                sb.AppendLine(" 					   AND FenbeVoID = @FenbeVoID ");
                sb.AppendLine(" 				END ");
                sb.AppendLine(" 				ELSE IF @ID > @LastID ");
                sb.AppendLine(" 				BEGIN ");
                sb.AppendLine(" 					UPDATE IndexCounters ");
                sb.AppendLine(" 					   SET Value = @ID, DtUpdated = GETDATE() ");
                sb.AppendLine(" 					 WHERE TableName = 'UserEvents' ");
                sb.AppendLine(" 					   AND FenbeVoID = @FenbeVoID ");
                sb.AppendLine(" 				END ");
                sb.AppendLine(" 			END		");
                // The stored row takes the possibly renumbered @ID. This INSERT targets the
                // trigger's own table, so it does not call this trigger again.
                sb.AppendLine(" 			INSERT INTO UserEvents(UserEventID, FenbeVoID, Name ) ");
                sb.AppendLine(" 			VALUES (@ID, @FenbeVoID, @Name) ");
                // The next pass reads the counter again under XLOCK at the top of the loop. The
                // value used for numbering therefore comes from IndexCounters on every pass.
                sb.AppendLine(" 			SET @LastID = @ID ");
                sb.AppendLine(" 			FETCH NEXT FROM @Cursor ");
                sb.AppendLine(" 			INTO @ID, @FenbeVoID,  @Name ");
                sb.AppendLine(" 		END ");
                sb.AppendLine(" 		CLOSE @Cursor ");
                sb.AppendLine(" 		DEALLOCATE @Cursor ");
                sb.AppendLine(" 		IF @@TRANCOUNT > 0 ");
                sb.AppendLine(" 			COMMIT TRANSACTION ");
                sb.AppendLine(" 	END TRY ");
                sb.AppendLine(" 	BEGIN CATCH	");
                // @ErrorMessage is varchar(4000), so a longer built message is cut at 4000
                // characters. Its parts come from the ERROR_ functions, which return values only
                // inside a CATCH block.
                sb.AppendLine(" 		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; ");
                sb.AppendLine(" 		SELECT @xstate = XACT_STATE() ");
                sb.AppendLine(" 			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) ");
                sb.AppendLine(" 								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) ");
                sb.AppendLine(" 								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) ");
                sb.AppendLine(" 								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() ");
                sb.AppendLine(" 								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) ");
                sb.AppendLine(" 								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); ");
                // The three IF tests cover XACT_STATE() values of -1 and 1; when it is 0, no
                // branch runs and nothing is rolled back.
                sb.AppendLine(" 		IF @xstate = -1 ");
                sb.AppendLine(" 			ROLLBACK; ");
                sb.AppendLine(" 		IF @xstate = 1 and @@trancount = 0 ");
                sb.AppendLine(" 			ROLLBACK; ");
                sb.AppendLine(" 		IF @xstate = 1 and @@trancount > 0 ");
                sb.AppendLine(" 			ROLLBACK TRANSACTION; ");
                // The log row uses TableSource 'UserEvents' and Action 'INSERT', so SyncLogs rows
                // from this trigger can be told apart from those of the other tables.
                sb.AppendLine(" 		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) ");
                sb.AppendLine(" 		VALUES (@FenbeVoID, N'UserEvents', @ID, N'INSERT', @ErrorMessage) ");
                sb.AppendLine(" 	END CATCH ");
                sb.AppendLine(" END");
                return sb.ToString();
            }
        }

        /// <summary>
        /// SQL for the UserEventsOptions insert trigger, same flow as UserEvents. The numbered key
        /// is the column named ID. UserEventID is copied as given, so it is neither checked against
        /// nor renumbered with the UserEvents counter.
        /// </summary>
        public static string UserEventsOptions
        {
            get
            {
                var sb = new StringBuilder();
                sb.AppendLine(" CREATE TRIGGER tr_UserEventsOptions_Insert ON UserEventsOptions INSTEAD OF INSERT ");
                sb.AppendLine(" AS ");
                sb.AppendLine(" BEGIN ");
                sb.AppendLine(" 	BEGIN TRANSACTION ");
                sb.AppendLine(" 	BEGIN TRY ");
                sb.AppendLine(" 		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) ");
                sb.AppendLine(" 		DECLARE @ID int, ");
                sb.AppendLine(" 				@UserEventID int, ");
                sb.AppendLine(" 				@FenbeVoID int, ");
                sb.AppendLine(" 				@Name varchar(100), ");
                sb.AppendLine(" 				@ControlName varchar(100), ");
                sb.AppendLine(" 				@Active tinyint, ");
                sb.AppendLine(" 				@Cursor cursor, ");
                sb.AppendLine(" 				@LastID int	 ");
                sb.AppendLine(" 		SET @Cursor = CURSOR LOCAL FOR ");
                // Cursor order is FenbeVoID, ID, UserEventID, Name, ControlName, Active, and both
                // FETCH lists and the INSERT keep that order.
                sb.AppendLine(" 		SELECT FenbeVoID, ID, UserEventID, Name, ControlName, Active FROM inserted ");
                sb.AppendLine(" 		OPEN @Cursor ");
                sb.AppendLine(" 		FETCH NEXT FROM @Cursor ");
                sb.AppendLine(" 		INTO @FenbeVoID, @ID, @UserEventID, @Name, @ControlName, @Active ");
                sb.AppendLine(" 		WHILE @@FETCH_STATUS = 0 ");
                sb.AppendLine(" 		BEGIN ");
                sb.AppendLine(" 			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID ");
                sb.AppendLine(" 								  WHEN @ID is null THEN 0 ");
                sb.AppendLine(" 								  WHEN MAX(@ID) < 1 THEN 0 END) ");
                // The counter row used is the one with TableName 'UserEventsOptions', which
                // NeededData seeds from MAX(ID) of this table.
                sb.AppendLine(" 			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'UserEventsOptions' AND FenbeVoID = @FenbeVoID) ");
                sb.AppendLine(" 			IF @FenbeVoID = @FenbeVoIDlocal ");
                sb.AppendLine(" 			BEGIN ");
                sb.AppendLine(" 				IF @ID < 1 OR @ID = @LastID ");
                sb.AppendLine(" 				BEGIN ");
                sb.AppendLine(" 					SET @ID = @LastID + 1 ");
                sb.AppendLine(" 					UPDATE IndexCounters ");
                sb.AppendLine(" 					   SET Value = @ID, DtUpdated = GETDATE() ");
                sb.AppendLine(" 					 WHERE TableName = 'UserEventsOptions' ");
                sb.AppendLine(" 					   AND FenbeVoID = @FenbeVoID ");
                sb.AppendLine(" 				END ");
                sb.AppendLine(" 				ELSE IF @ID > @LastID ");
                sb.AppendLine(" 				BEGIN ");
                sb.AppendLine(" 					UPDATE IndexCounters ");
                sb.AppendLine(" 					SET Value = @ID, DtUpdated = GETDATE() ");
                sb.AppendLine(" 					 WHERE TableName = 'UserEventsOptions' ");
                sb.AppendLine(" 					   AND FenbeVoID = @FenbeVoID ");
                sb.AppendLine(" 				END ");
                sb.AppendLine(" 			END		 ");
                sb.AppendLine(" 			INSERT INTO UserEventsOptions(FenbeVoID, ID, UserEventID, Name, ControlName, Active )  ");
                sb.AppendLine(" 			VALUES (@FenbeVoID, @ID, @UserEventID, @Name, @ControlName, @Active) ");
                sb.AppendLine(" 			SET @LastID = @ID ");
                sb.AppendLine(" 			FETCH NEXT FROM @Cursor ");
                sb.AppendLine(" 			INTO @FenbeVoID, @ID, @UserEventID, @Name, @ControlName, @Active ");
                sb.AppendLine(" 		END ");
                sb.AppendLine(" 		CLOSE @Cursor ");
                sb.AppendLine(" 		DEALLOCATE @Cursor ");
                sb.AppendLine(" 		IF @@TRANCOUNT > 0 ");
                sb.AppendLine(" 			COMMIT TRANSACTION ");
                sb.AppendLine(" 	END TRY ");
                sb.AppendLine(" 	BEGIN CATCH	");
                sb.AppendLine(" 		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT;  ");
                sb.AppendLine(" 		SELECT @xstate = XACT_STATE() ");
                sb.AppendLine(" 			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) ");
                sb.AppendLine(" 								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) ");
                sb.AppendLine(" 								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) ");
                sb.AppendLine(" 								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() ");
                sb.AppendLine(" 								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) ");
                sb.AppendLine(" 								+ ' - ErrorMessage: ' + ERROR_MESSAGE());  ");
                sb.AppendLine(" 		IF @xstate = -1 ");
                sb.AppendLine(" 			ROLLBACK; ");
                sb.AppendLine(" 		IF @xstate = 1 and @@trancount = 0 ");
                sb.AppendLine(" 			ROLLBACK; ");
                sb.AppendLine(" 		IF @xstate = 1 and @@trancount > 0 ");
                sb.AppendLine(" 			ROLLBACK TRANSACTION;  ");
                sb.AppendLine(" 		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) ");
                sb.AppendLine(" 		VALUES (@FenbeVoID, N'UserEventsOptions', @ID, N'INSERT', @ErrorMessage) ");
                sb.AppendLine(" 	END CATCH ");
                sb.AppendLine(" END ");
                return sb.ToString();
            }
        }
        /// <summary>
        /// SQL for the Config insert trigger, same flow as ContactsInsert with one extra step. When
        /// no IndexCounters row exists for Config and this FenbeVoID, the highest ConfigID already
        /// stored for that FenbeVoID, or 0, stands in for the counter. NeededData seeds no Config
        /// counter, so on a database without one this step does the numbering.
        /// </summary>
        public static string ConfigInsert
        {
            get
            {
                // Example with no counter row and ConfigIDs 1 to 4 stored for the local FenbeVoID:
                // two rows with ConfigID 0 are stored as 5 and then 6. The second pass runs
                // MAX(ConfigID) again after the first row is in the table. The UPDATE statements
                // change nothing while the counter row is absent.
                return "CREATE TRIGGER tr_Config_Insert ON Config INSTEAD OF INSERT " +
                       "AS " +
                       "BEGIN " +
                       "	BEGIN TRANSACTION " +
                       "	BEGIN TRY " +
                       "		DECLARE @FenbeVoIDlocal INT = ISNULL((SELECT TOP 1 FenbeVoID FROM FenbeVos WHERE IsOwn = 1), 0) " +
                       "		DECLARE @FenbeVoID int, " +
                       "				@ID int, " +
                       "				@Name nvarchar(50), " +
                       "				@Value nvarchar(500), " +
                       "				@ValueType nvarchar(30), " +
                       "				@Description nvarchar(200), " +
                       "				@Cursor cursor, " +
                       "				@LastID int	 " +
                       "		SET @Cursor = CURSOR LOCAL FOR " +
                       "		SELECT FenbeVoID, ConfigID, Name, Value, ValueType, Description FROM inserted " +
                       "		OPEN @Cursor " +
                       "		FETCH NEXT FROM @Cursor " +
                       "		INTO @FenbeVoID, @ID, @Name, @Value, @ValueType, @Description " +
                       "		WHILE @@FETCH_STATUS = 0 " +
                       "		BEGIN " +
                       "			SET @ID = (SELECT CASE WHEN @ID > 0 THEN @ID " +
                       "								  WHEN @ID is null THEN 0  " +
                       "								  WHEN MAX(@ID) < 1 THEN 0 END) " +

                       "			SET @LastID = (SELECT Value FROM IndexCounters (XLOCK) WHERE TableName = 'Config' AND FenbeVoID = @FenbeVoID) " +
                       "			IF (@LastID IS NULL) SET @LastID = ISNULL((SELECT MAX(ConfigID) FROM Config WHERE FenbeVoID = @FenbeVoID), 0) " +
                       "			IF @FenbeVoID = @FenbeVoIDlocal " +
                       "			BEGIN " +
                       "				IF @ID < 1 OR @ID = @LastID " +
                       "				BEGIN " +
                       "					SET @ID = @LastID + 1 " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE()  " +
                       "					 WHERE TableName = 'Config' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "				ELSE IF @ID > @LastID " +
                       "				BEGIN " +
                       "					UPDATE IndexCounters  " +
                       "					   SET Value = @ID, DtUpdated = GETDATE() " +
                       "					 WHERE TableName = 'Config' " +
                       "					   AND FenbeVoID = @FenbeVoID " +
                       "				END " +
                       "			END " +
                       "			INSERT INTO Config (FenbeVoID, ConfigID, Name, Value, ValueType, Description) " +
                       "			VALUES (@FenbeVoID, @ID, @Name, @Value, @ValueType, @Description) " +
                       "			SET @LastID = @ID " +
                       "			FETCH NEXT FROM @Cursor " +
                       "			INTO @FenbeVoID, @ID, @Name, @Value, @ValueType, @Description " +
                       "		END " +
                       "		CLOSE @Cursor " +
                       "		DEALLOCATE @Cursor " +
                       "		IF @@TRANCOUNT > 0 " +
                       "			COMMIT TRANSACTION " +
                       "	END TRY " +
                       "	BEGIN CATCH	 " +
                       "		DECLARE @ErrorMessage VARCHAR(4000), @xstate INT; " +
                       "		SELECT @xstate = XACT_STATE() " +
                       "			   ,@ErrorMessage = ('ErrorNumber: ' + LTRIM(STR(ERROR_NUMBER())) " +
                       "								+ ' - ErrorSeverity: ' + LTRIM(STR(ERROR_SEVERITY())) " +
                       "								+ ' - ErrorState: ' + LTRIM(STR(ERROR_STATE())) " +
                       "								+ ' - ErrorProcedure: ' + ERROR_PROCEDURE() " +
                       "								+ ' - ErrorLine: ' + LTRIM(STR(ERROR_LINE())) " +
                       "								+ ' - ErrorMessage: ' + ERROR_MESSAGE()); " +
                       "		IF @xstate = -1 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount = 0 " +
                       "			ROLLBACK; " +
                       "		IF @xstate = 1 and @@trancount > 0 " +
                       "			ROLLBACK TRANSACTION; " +
                       "		INSERT INTO SyncLogs(FenbeVoID, TableSource, ID, Action, Description) " +
                       "		VALUES (@FenbeVoID, N'Config', @ID, N'INSERT', @ErrorMessage) " +
                       "	END CATCH " +
                       "END ";
            }
        }

        /// <summary>
        /// AFTER INSERT, UPDATE trigger on Channels that keeps ChannelsStatus in step. It refreshes
        /// the status rows of the changed channels from Channels, then adds status rows for
        /// channels of active providers that lack one. It has no TRY, transaction statements or
        /// logging, so an error in it is raised to the Channels statement that fired it.
        /// </summary>
        public static string ChannelsStatusOnChannelsUpdate
        {
            get
            {
                var sb = new StringBuilder();
                sb.AppendLine("CREATE TRIGGER tr_ChannelsStatusOnChannelsUpdate ON Channels AFTER INSERT, UPDATE");
                sb.AppendLine("AS");
                sb.AppendLine("    DECLARE @FenbeVoID INT,");
                sb.AppendLine("            @ChannelID INT");
                sb.AppendLine("    select @FenbeVoID = FenbeVoID,");
                sb.AppendLine("           @ChannelID = ChannelID");
                sb.AppendLine("      from inserted");
                // The UPDATE joins each status row to its channel by FenbeVoID and ChannelID and
                // limits the change to channels present in inserted. ChannelName and Name both
                // take the channel's Name, and ChannelType and Channel are copied across. A
                // channel without a status row is left for the INSERT below.
                sb.AppendLine("	UPDATE ChannelsStatus");
                sb.AppendLine("	   SET ChannelName = c.Name");
                sb.AppendLine("		  ,Name = c.Name");
                sb.AppendLine("		  ,ChannelType = c.ChannelType");
                sb.AppendLine("		  ,Channel = c.Channel");
                sb.AppendLine("	  FROM ChannelsStatus cs INNER JOIN Channels c ON cs.FenbeVoID = c.FenbeVoID AND cs.ChannelID = c.ChannelID");
                sb.AppendLine("	 WHERE EXISTS (SELECT 1 FROM inserted i WHERE i.FenbeVoID = c.FenbeVoID");
                sb.AppendLine("	   AND i.ChannelID = c.ChannelID)");
                // New status rows start with CallStatus '-1' and RecordStatus 0. The LEFT JOIN
                // with cs.ChannelID IS NULL keeps only channels that have no status row yet, so
                // running the trigger again for a channel does not add a second row.
                sb.AppendLine("	INSERT INTO ChannelsStatus (FenbeVoID, ChannelID, ChannelType, ChannelName, Name, Channel, CallStatus, RecordStatus)");
                sb.AppendLine("	SELECT                      c.FenbeVoID, c.ChannelID, c.ChannelType, c.Name, c.Name, c.Channel, [CallStatus] = '-1', [RecordStatus] = 0");
                sb.AppendLine("	  FROM Providers p ");
                sb.AppendLine("			INNER JOIN Channels c ON c.FenbeVoID = p.FenbeVoID AND c.ProviderID = p.ProviderID");
                sb.AppendLine("			LEFT JOIN ChannelsStatus cs ON c.FenbeVoID = cs.FenbeVoID AND c.ChannelID = cs.ChannelID");
                sb.AppendLine("	 WHERE p.Active = 1");
                // The insert is scoped by FenbeVoID, not by channel. Any channel of an active
                // provider under a FenbeVoID found in inserted gets a status row if it lacks one,
                // even when that channel was not in the statement. Example: updating one channel
                // of FenbeVoID 2 also creates status rows for other FenbeVoID 2 channels on active
                // providers. Channels of providers whose Active is not 1 get none.
                sb.AppendLine("	   AND c.FenbeVoID IN (SELECT FenbeVoID FROM inserted)");
                sb.AppendLine("	   AND cs.ChannelID IS NULL");
                return sb.ToString();
            }
        }

        /// <summary>
        /// AFTER INSERT, UPDATE trigger on Providers that removes ChannelsStatus rows for channels
        /// of providers now inactive. It only deletes. Status rows for a provider set back to
        /// active are added by the Channels trigger when a channel under its FenbeVoID is next
        /// inserted or updated.
        /// </summary>
        public static string ChannelsStatusOnProvidersUpdate
        {
            get
            {
                var sb = new StringBuilder();
                // Fires for every insert or update of Providers, including the row-by-row inserts
                // made by tr_Providers_Insert. Like the Channels status trigger, it has no TRY or
                // logging of its own.
                sb.AppendLine("CREATE TRIGGER tr_ChannelsStatusOnProvidersUpdate ON Providers AFTER INSERT, UPDATE");
                sb.AppendLine("AS");
                sb.AppendLine("    DECLARE @FenbeVoID INT,");
                sb.AppendLine("            @ProviderID INT,");
                sb.AppendLine("			@Active TINYINT");
                sb.AppendLine("    select @FenbeVoID = FenbeVoID,");
                sb.AppendLine("           @ProviderID = ProviderID,");
                sb.AppendLine("		   @Active = Active");
                sb.AppendLine("      from inserted");
                // The EXISTS test skips the delete entirely when no changed provider has Active 0;
                // a NULL Active does not count, since NULL = 0 is not true.
                sb.AppendLine("	IF EXISTS (SELECT 1 FROM inserted WHERE Active = 0)");
                sb.AppendLine("	BEGIN");
                // The DELETE with joins removes ChannelsStatus rows reached through Providers and
                // Channels, limited to providers in inserted whose stored Active is 0. Example: an
                // update setting providers 4 and 6 of FenbeVoID 1 to Active 0 deletes the status
                // rows of all their channels under FenbeVoID 1 and leaves other providers' rows
                // alone.
                sb.AppendLine("		DELETE FROM ChannelsStatus");
                sb.AppendLine("		  FROM Providers p ");
                sb.AppendLine("				INNER JOIN Channels c ON c.FenbeVoID = p.FenbeVoID AND c.ProviderID = p.ProviderID");
                sb.AppendLine("				INNER JOIN ChannelsStatus cs ON c.FenbeVoID = cs.FenbeVoID AND c.ChannelID = cs.ChannelID");
                sb.AppendLine("		 WHERE p.Active = 0");
                sb.AppendLine("		   AND EXISTS (SELECT 1 FROM inserted i WHERE i.FenbeVoID = p.FenbeVoID");
                sb.AppendLine("		               AND i.ProviderID = p.ProviderID)");
                sb.AppendLine("		   AND cs.ChannelID IS NOT NULL");
                sb.AppendLine("	END");
                return sb.ToString();
            }
        }
        
        /// <summary>
        /// A seeding script rather than a trigger. When IndexCounters exists but is empty, it adds
        /// one counter row per listed table holding that table's current highest id, so the insert
        /// triggers continue from existing data. Each INSERT sets only TableName and Value;
        /// FenbeVoID and the other columns get whatever the table defines for columns left out.
        /// </summary>
        public static string NeededData {
            get {
                var sb = new StringBuilder();
                sb.AppendLine("DECLARE @hasRecords INT");
                // OBJECT_ID returns NULL for a table that does not exist. In that case @hasRecords
                // stays NULL, the IF below is not true, and no counter is inserted.
                sb.AppendLine("IF (OBJECT_ID('IndexCounters') IS NOT NULL)");
                sb.AppendLine("	SET @hasRecords = (select count(*) from IndexCounters);");
                // Returns the count as a one-row result set before any seeding. A caller reading
                // it gets NULL when the table is absent, 0 when seeding follows, and a positive
                // count when seeding is skipped.
                sb.AppendLine("SELECT @hasRecords ");
                // Seeding happens only on an empty table. If even one counter row exists, none is
                // added, so a table left out of an earlier partial set stays unseeded.
                sb.AppendLine("IF (@hasRecords = 0)");
                sb.AppendLine("BEGIN");
                // Each Value is the table's MAX id, or 0 when the table is empty. Example: Users
                // holding ids 3, 7 and 9 seeds 9, so the next local user inserted with UserID 0
                // gets 10.
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('Users', (select ISNULL(MAX(UserID), 0) from Users))");
                // Roles differs: an empty Roles table seeds 1, not 0, so the first local role
                // inserted with RoleID 0 gets 2.
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('Roles', (select ISNULL(MAX(RoleID), 1) from Roles))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('Contacts', (select ISNULL(MAX(ContactID), 0) from Contacts))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('Permissions', (select ISNULL(MAX(PermissionID), 0) from Permissions))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('Controls', (select ISNULL(MAX(ControlID), 0) from Controls))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('Macs', (select ISNULL(MAX(MacID), 0) from Macs))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('Providers', (select ISNULL(MAX(ProviderID), 0) from Providers))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('Channels', (select ISNULL(MAX(ChannelID), 0) from Channels))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('CallsAccessRules', (select ISNULL(MAX(CallsAccessRuleID), 0) from CallsAccessRules))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('AppConfig', (select ISNULL(MAX(AppConfigID), 0) from AppConfig))");
                // UserEvents and UserEventsOptions use the same rule, counting from UserEventID
                // and ID. Config has no entry in this list; ConfigInsert uses MAX(ConfigID) when
                // its counter row is absent.
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('UserEvents', (select ISNULL(Max(UserEventID),0) from UserEvents))");
                sb.AppendLine("    INSERT INTO IndexCounters (TableName, Value) VALUES('UserEventsOptions', (select ISNULL(Max(ID),0) from UserEventsOptions))");
                sb.AppendLine("END");
                return sb.ToString();
            }
        }
    }
}
