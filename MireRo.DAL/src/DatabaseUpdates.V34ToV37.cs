/*
 * Holds the database upgrade scripts for versions 34 through 37 as private static string
 * properties, each assembling T-SQL text with a StringBuilder and replacing the {VERSION}
 * placeholder with its own number. The version 34 script redefines the paged call-search procedure
 * and then writes the version into AppConfig with no guard. The scripts for 35 to 37 share one
 * pattern. A guard reads the current default of AppConfig.DbVersion, then the script adds a column
 * only if it is missing, stamps DbVersion, and recreates the default constraint so the next
 * script's guard sees the new number.
 */
using System;
using System.Linq;
using System.Text;

namespace MireRo.DAL
{
    /// <summary>
    /// Atualizações de base de dados.
    /// </summary>
    public static partial class DatabaseUpdates
    {
        /// <summary>
        /// Returns the script that redefines usp_GetCallsDS, followed by an AppConfig update
        /// setting DbVersion to 34.
        /// </summary>
        private static string UpdateTo34
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                // The procedure receives all filters as parameters. Ids and numbers use -1 or 0 to
                // mean no filter, and text filters are skipped when empty or NULL.
                sql.AppendLine(@" ALTER PROCEDURE usp_GetCallsDS ( @fenbeVoID int, @userID int, @userFenbeVoID int, @dateBegin NVARCHAR(20), @dateEnd NVARCHAR(20),  ");
                sql.AppendLine(@"                                   @note nvarchar(100), @outgoing int, @providerName nvarchar(50), @number nvarchar(50), @channelName nvarchar(35), ");
                sql.AppendLine(@"                                   @contact int, @minDuration int, @maxDuration int, @startID int, @finalID int, @pageNumber int, @rowsPerPaginate int, @orderby nvarchar(25), @tipoDeCentral nvarchar(1) ) ");
                sql.AppendLine(@"  AS BEGIN ");
                sql.AppendLine(@"  	SET NOCOUNT ON; ");
                // @orderby is pasted directly into the dynamic query, so it is rejected when it is
                // NULL or contains any character other than letters, digits, underscore, space,
                // comma or period. For example, "DtBegin DESC" passes and "Date;DROP" fails.
                sql.AppendLine(@"  	IF ( @orderby IS NULL OR @orderby LIKE '%[^a-zA-Z0-9_ ,.]%' ) ");
                sql.AppendLine(@"  	BEGIN ");
                sql.AppendLine(@"  	    RAISERROR('Invalid sort order.', 16, 1) ");
                sql.AppendLine(@"  	    RETURN ");
                sql.AppendLine(@"  	END ");
                // The whole dynamic batch, with both filter copies and the paging query, must fit
                // in these 4000 characters.
                sql.AppendLine(@"  	DECLARE @sql nvarchar(4000) ");
                sql.AppendLine(@"      DECLARE @vProviderName nvarchar(50), ");
                sql.AppendLine(@"              @vNumber nvarchar(50), ");
                sql.AppendLine(@"              @vChannelName nvarchar(35), ");
                sql.AppendLine(@"              @vNote nvarchar(100) ");
                // The four text filters go through dbo.ufn_AdjustTextValues before use, and only
                // the adjusted values are concatenated into the LIKE clauses below.
                sql.AppendLine(@"      select @vProviderName = dbo.ufn_AdjustTextValues ( @providerName ) ");
                sql.AppendLine(@"      select @vNumber = dbo.ufn_AdjustTextValues ( @number ) ");
                sql.AppendLine(@"      select @vChannelName = dbo.ufn_AdjustTextValues ( @channelName ) ");
                sql.AppendLine(@"      select @vNote = dbo.ufn_AdjustTextValues ( @note ) ");
                sql.AppendLine(@"      SET @sql = ' ' ");
                sql.AppendLine(@"      SET @sql = @sql + 'DECLARE @rowsPerPage INT, ' + CHAR(13) ");
                sql.AppendLine(@"      SET @sql = @sql + '        @pageNum INT, ' + CHAR(13) ");
                sql.AppendLine(@"      SET @sql = @sql + '        @total INT ' + CHAR(13) ");
                // Page size and page number become literals inside the dynamic batch, and CONVERT
                // to NVARCHAR(5) limits each to five characters.
                sql.AppendLine(@"      SET @sql = @sql + 'SET @rowsPerPage = ' + CONVERT(NVARCHAR(5), @rowsPerPaginate ) + ';' + CHAR(13) ");
                sql.AppendLine(@"      SET @sql = @sql + 'SET @pageNum = ' + CONVERT(NVARCHAR(5), @pageNumber ) + ';' + CHAR(13) ");
                // The first dynamic statement counts every matching row into @total. The date and
                // central-type strings have each single quote doubled by REPLACE so they stay
                // inside their quoted literals.
                sql.AppendLine(@"      SET @sql = @sql + 'SELECT @total = COUNT(1) FROM ufn_CallAccessRules(' + CONVERT( NVARCHAR(30), @UserFenbeVoID ) + ', ' + CONVERT( NVARCHAR(30), @UserID ) + ', ''' + REPLACE(@dateBegin, '''', '''''') + ''', ''' + REPLACE(@dateEnd, '''', '''''') + ''', ''' + REPLACE(@tipoDeCentral, '''', '''''') + ''') ' + CHAR(13) ");
                // WHERE 1 = 1 lets each optional filter below start with AND whether or not any
                // earlier filter was added.
                sql.AppendLine(@"      SET @sql = @sql + ' WHERE 1 = 1 ' ");
                sql.AppendLine(@"      IF ( @FenbeVoID > -1 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '	    AND FenbeVoID = ' + CONVERT( NVARCHAR, @FenbeVoID ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                // LEN of NULL is NULL, so a NULL text filter fails this test and adds no clause,
                // just like an empty string.
                sql.AppendLine(@"      IF ( LEN(@vProviderName) > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND ProviderName LIKE ''' + @vProviderName + ''' ' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( LEN(@vNumber) > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND Dtmf LIKE ''%' + @vNumber + '%''' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( LEN(@vChannelName) > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND ChannelName LIKE ''' + CONVERT(NVARCHAR, @vChannelName ) + '''' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( LEN(@vNote) > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND Note LIKE ''%' + @vNote + '%''' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                // Only CallType values 0, 1 and 2 filter the calls. Any other value, such as -1,
                // returns every call type.
                sql.AppendLine(@"  	IF ( @outgoing > -1 AND @outgoing < 3 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND CallType = ' + CONVERT(NVARCHAR, @outgoing) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( @contact > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                // The contact filter looks up the contact's Number when the dynamic query runs and
                // matches it anywhere inside Dtmf.
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND Dtmf LIKE ''%'' + (SELECT Number FROM Contacts WHERE ContactID = ' + CONVERT(NVARCHAR, @contact ) + ') + ''%'' ' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( @MinDuration > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                // Durations are in seconds, measured by DATEDIFF between DtBegin and DtEnd. Both
                // bounds are inclusive, and 0 disables either bound.
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND DATEDIFF(S, DtBegin, DtEnd) >= ' + CONVERT(VARCHAR(15), @MinDuration ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( @MaxDuration > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND DATEDIFF(S, DtBegin, DtEnd) <= ' + CONVERT(VARCHAR(15), @MaxDuration ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                // -1 marks an unused id. A start id alone selects that single CallID. A start id
                // with a final id selects the inclusive range, and a final id without a start id
                // is ignored.
                sql.AppendLine(@"      IF ( @startID <> -1 AND @finalID = -1) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND CallID = ' + CONVERT(VARCHAR(15), @startID ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@" 	 ELSE IF ( @startID <> -1 AND @finalID <> -1) ");
                sql.AppendLine(@" 	 BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND CallID >= ' + CONVERT(VARCHAR(15), @startID ) + 'AND CallID <='+ CONVERT(VARCHAR(15), @finalID) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                // The count statement is closed with a semicolon because a WITH clause must follow
                // a terminated statement.
                sql.AppendLine(@"      SET @sql = @sql + '; ' ");
                sql.AppendLine(@"      SET @sql = @sql + 'WITH SQLPaging AS (' + CHAR(13) ");
                // TOP limits the numbered rows to the end of the requested page. For example, 20
                // rows per page and page 3 number at most 60 rows.
                sql.AppendLine(@"  	SET @sql = @sql + '	SELECT Top(@rowsPerPage * @PageNum) ResultNum = ROW_NUMBER() OVER (ORDER BY ' + @orderby + '), * ' + CHAR(13) ");
                sql.AppendLine(@"      SET @sql = @sql + '      FROM ufn_CallAccessRules(' + CONVERT( NVARCHAR(30), @UserFenbeVoID ) + ', ' + CONVERT( NVARCHAR(30), @UserID ) + ', ''' + REPLACE(@dateBegin, '''', '''''') + ''', ''' + REPLACE(@dateEnd, '''', '''''') + ''', ''' + REPLACE(@tipoDeCentral, '''', '''''') + ''') ' + CHAR(13) ");
                // This second copy of the filters must stay identical to the one used for @total,
                // otherwise the reported total and the paged rows describe different sets.
                sql.AppendLine(@"      SET @sql = @sql + ' WHERE 1 = 1 ' ");
                sql.AppendLine(@"      IF ( @FenbeVoID > -1 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '	    AND FenbeVoID = ' + CONVERT( NVARCHAR, @FenbeVoID ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( LEN(@vProviderName) > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND ProviderName LIKE ''' + @vProviderName + ''' ' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( LEN(@vNumber) > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND Dtmf LIKE ''%' + @vNumber + '%''' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( LEN(@vChannelName) > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND ChannelName LIKE ''' + CONVERT(NVARCHAR, @vChannelName ) + '''' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( LEN(@vNote) > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND Note LIKE ''%' + @vNote + '%''' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"  	IF ( @outgoing > -1 AND @outgoing < 3 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND CallType = ' + CONVERT(NVARCHAR, @outgoing ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( @contact > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND Dtmf LIKE ''%'' + (SELECT Number FROM Contacts WHERE ContactID = ' + CONVERT(NVARCHAR, @contact) + ') + ''%'' ' + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( @MinDuration > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND DATEDIFF(S, DtBegin, DtEnd) >= ' + CONVERT(VARCHAR(15), @MinDuration ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@"      IF ( @MaxDuration > 0 ) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND DATEDIFF(S, DtBegin, DtEnd) <= ' + CONVERT(VARCHAR(15), @MaxDuration ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@" IF ( @startID <> -1 AND @finalID = -1) ");
                sql.AppendLine(@"      BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND CallID = ' + CONVERT(VARCHAR(15), @startID ) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                sql.AppendLine(@" 	 ELSE IF ( @startID <> -1 AND @finalID <> -1) ");
                sql.AppendLine(@" 	 BEGIN ");
                sql.AppendLine(@"  	    SET @sql = @sql + '		AND CallID >= ' + CONVERT(VARCHAR(15), @startID ) + 'AND CallID <='+ CONVERT(VARCHAR(15), @finalID) + CHAR(13) ");
                sql.AppendLine(@"      END ");
                // The same @orderby drives both the ROW_NUMBER numbering and the ORDER BY that TOP
                // uses to choose its rows.
                sql.AppendLine(@"      SET @sql = @sql + '    ORDER BY ' + @orderby + CHAR(13) ");
                sql.AppendLine(@"  	SET @sql = @sql + ') ' ");
                // Rows numbered after the previous pages are returned. With 20 rows per page and
                // page 3, ResultNum 41 to 60 are returned, and every row repeats @total as Total.
                sql.AppendLine(@"      SET @sql = @sql  + CHAR(13) + 'SELECT @total AS Total, CallId, Channelname, Dtmf as Number, Date, Duration, Time, Note, ProviderName, CallType, FilePath, IsCallData, CtiID FROM SQLPaging WHERE ResultNum > ((@PageNum - 1) * @rowsPerPage)' + CHAR(13) ");
                // The procedure's result sets come from this EXEC of the assembled batch.
                sql.AppendLine(@"      EXEC (@sql) ");
                sql.AppendLine(@"  END;");
                // The batch separator ends the ALTER PROCEDURE batch, since that statement must be
                // alone in its batch, before the version update that follows.
                sql.AppendLine(@"  GO;");
                sql.AppendLine(@" 	UPDATE Appconfig");
                sql.AppendLine(@" 	   SET DbVersion = '{VERSION}';");
                // Only the DbVersion literal carries the placeholder in this script, so the result
                // stamps '34'.
                return sql.Replace("{VERSION}", "34").ToString();
            }
        }

        //Alterando versão banco de dados para 35: DEFAULT(35)
        //Criando campo [LineDebounce] [INT] NOT NULL DEFAULT(100)
        //Atualizando versão do banco de dados
        private static string UpdateTo35
        {
            // Returns the script that adds AppConfig.LineDebounce with a default of 100 and moves
            // the database to version 35.
            get
            {
                StringBuilder sql = new StringBuilder();
                // The guard strips parentheses and quotes from the stored column default, so
                // ((34)) becomes 34, and runs the block only when that number is at most 35. A
                // NULL default makes the comparison unknown and skips the block.
                sql.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sql.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sql.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') <= {VERSION}) ");
                sql.AppendLine("BEGIN");
                //Atualizando campos da tabela AppConfig
                sql.AppendLine(" 	IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'LINEDEBOUNCE') ");
                sql.AppendLine(" 		BEGIN ");
                sql.AppendLine(" 		     ALTER TABLE AppConfig ADD [LineDebounce] [INT] NOT NULL DEFAULT(100)");
                sql.AppendLine(" 		END ");
                //Atualizando versão do banco de dados
                sql.AppendLine(" 	UPDATE Appconfig");
                // DbVersion is stored as text, so the number is written as a quoted string.
                sql.AppendLine(" 	   SET DbVersion = '{VERSION}';");
                //Atualizando valor default da coluna para próxima alteração de banco de dados
                sql.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sql.AppendLine("    EXECUTE sp_executesql @sql;");
                // The new default becomes 35, so the next script's guard reads 35, and a later
                // re-run of a lower-numbered script finds a default above its own number and
                // skips.
                sql.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion;");
                sql.AppendLine("END ");
                // Every {VERSION} in the guard, the update and the constraint becomes 35.
                return sql.Replace("{VERSION}", "35").ToString();
            }
        }

        //Alterando versão banco de dados para 36: DEFAULT(36)
        //Criando campo [NormalizeAudioOnFinalize] [tinyint] NOT NULL DEFAULT(0)
        //Criando campo [Normalized] [tinyint] NOT NULL DEFAULT(0)
        //Atualizando versão do banco de dados
        private static string UpdateTo36
        {
            // Returns the script that adds the tinyint flags AppConfig.NormalizeAudioOnFinalize
            // and Calls.Normalized, both defaulting to 0, and moves the database to version 36.
            get
            {
                StringBuilder sql = new StringBuilder();
                // Runs only when the stored DbVersion default is at most 36. For example, a
                // default of 35 passes and a default of 37 skips the whole block.
                sql.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sql.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sql.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') <= {VERSION}) ");
                sql.AppendLine("BEGIN");
                //Atualizando campos das tabelas AppConfig e Calls
                sql.AppendLine(" 	IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'NORMALIZEAUDIOONFINALIZE') ");
                sql.AppendLine(" 		BEGIN ");
                sql.AppendLine(" 		     ALTER TABLE AppConfig ADD [NormalizeAudioOnFinalize] [tinyint] NOT NULL DEFAULT(0)");
                sql.AppendLine(" 		END ");
                // This check targets the Calls table rather than AppConfig, and NOT NULL with
                // DEFAULT(0) fills 0 into rows that already exist.
                sql.AppendLine(" 	IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Calls' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'NORMALIZED') ");
                sql.AppendLine(" 		BEGIN ");
                sql.AppendLine(" 		     ALTER TABLE Calls ADD [Normalized] [tinyint] NOT NULL DEFAULT(0)");
                sql.AppendLine(" 		END ");
                //Atualizando versão do banco de dados
                sql.AppendLine(" 	UPDATE Appconfig");
                sql.AppendLine(" 	   SET DbVersion = '{VERSION}';");
                //Atualizando valor default da coluna para próxima alteração de banco de dados
                sql.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sql.AppendLine("    EXECUTE sp_executesql @sql;");
                sql.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion;");
                sql.AppendLine("END ");
                // All placeholders become 36.
                return sql.Replace("{VERSION}", "36").ToString();
            }
        }

        //Alterando versão banco de dados para 37: DEFAULT(37)
        //Criando campo DefaultHeaderAudios NVARCHAR(50) NULL
        //Atualizando versão do banco de dados
        private static string UpdateTo37
        {
            // Returns the script that adds the nullable AppConfig.DefaultHeaderAudios column and
            // moves the database to version 37.
            get
            {
                StringBuilder sql = new StringBuilder();
                // Runs only when the stored DbVersion default is at most 37, using the same
                // parenthesis and quote stripping as the other guards.
                sql.AppendLine("IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') ");
                sql.AppendLine("       from INFORMATION_SCHEMA.Columns ");
                sql.AppendLine("      where column_name = 'DbVersion' and table_name = 'AppConfig') <= {VERSION}) ");
                sql.AppendLine("BEGIN");
                //Atualizando campos da tabela AppConfig
                sql.AppendLine(" 	IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AppConfig' AND UPPER(LTRIM(RTRIM(COLUMN_NAME))) = 'DEFAULTHEADERAUDIOS') ");
                sql.AppendLine(" 		BEGIN ");
                // The column is nullable with no default, so existing AppConfig rows receive NULL.
                sql.AppendLine(" 		     ALTER TABLE AppConfig ADD DefaultHeaderAudios NVARCHAR(50) NULL ");
                sql.AppendLine(" 		END ");
                //Atualizando versão do banco de dados
                sql.AppendLine(" 	UPDATE Appconfig");
                sql.AppendLine(" 	   SET DbVersion = '{VERSION}';");
                //Atualizando valor default da coluna para próxima alteração de banco de dados
                sql.AppendLine("    DECLARE @sql NVARCHAR(100) = 'ALTER TABLE AppConfig DROP CONSTRAINT df_appConfig_dbVersion';");
                sql.AppendLine("    EXECUTE sp_executesql @sql;");
                // Sets the default to 37, which the guard of any following script reads as the
                // current version.
                sql.AppendLine(" 	ALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT ({VERSION}) FOR DbVersion;");
                sql.AppendLine("END ");
                // All placeholders become 37.
                return sql.Replace("{VERSION}", "37").ToString();
            }
        }
    }
}
