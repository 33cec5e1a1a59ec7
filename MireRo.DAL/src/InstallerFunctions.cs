/*
 * Builds T-SQL scripts that create two SQL Server scalar or table-valued functions, plus a
 * matching drop statement, for use when installing the database. Each property getter assembles
 * its CREATE FUNCTION text anew with a StringBuilder on every read, and DropFunction turns a
 * Functions member into a conditional DROP for the object of the same name. Because SQL Server
 * requires CREATE FUNCTION to be the first statement in its batch, each script must be sent as its
 * own batch, typically after running DropFunction for that function.
 */
using System;
using System.Linq;
using System.Text;

namespace MireRo.DAL
{
    public static class InstallerFunctions
    {
        /// <summary>
        /// Each member name must equal the text after "ufn_" in the matching CREATE script, since
        /// DropFunction builds the object name from the member name.
        /// </summary>
        public enum Functions
        {
            CallAccessRules,
            AdjustTextValues,
        }

        public static string CallAccessRules
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // @tipoDeCentral selects which sources fill the result: 'A' (the default) runs
                // both the Calls part and the CtiCalls part, 'R' runs only the Calls part, 'C'
                // runs only the CtiCalls part, and any other value returns an empty table.
                sb.AppendLine("CREATE FUNCTION ufn_CallAccessRules(@UserFenbeVoID INT, @UserID INT, @DtBegin DATETIME, @DtEnd DATETIME, @tipoDeCentral NVARCHAR(1) = 'A') ");
                sb.AppendLine("RETURNS @ACESSOS TABLE ( CallID         INT,");
                sb.AppendLine("                         FenbeVoID     INT,");
                sb.AppendLine("                         FilialCallID   INT,");
                sb.AppendLine("                         ProviderName   VARCHAR(MAX),");
                sb.AppendLine("                         ChannelName    VARCHAR(MAX),");
                sb.AppendLine("                         ChannelID      INT,");
                sb.AppendLine("                         [Date]         VARCHAR(10),");
                sb.AppendLine("                         [Time]         VARCHAR(8),");
                sb.AppendLine("                         Duration       CHAR(8),");
                sb.AppendLine("                         CallType       SMALLINT,");
                sb.AppendLine("                         DtBegin        DATETIME,");
                sb.AppendLine("                         DtEnd          DATETIME,");
                sb.AppendLine("                         DtDtmf         DATETIME,");
                sb.AppendLine("                         Dtmf           VARCHAR(MAX),");
                sb.AppendLine("                         Note           VARCHAR(MAX),");
                sb.AppendLine("                         FilePath       VARCHAR(MAX),");
                sb.AppendLine("                         Channel        TINYINT,");
                sb.AppendLine("                         UserID         INT,");
                sb.AppendLine("                         IsCallData     BIT,");
                sb.AppendLine("                         CtiID          INT )");
                sb.AppendLine("AS BEGIN");
                // The result depends on whether the user has a UsersToRoles row with RoleID 1
                // under @UserFenbeVoID. Without one, calls are limited to the user's
                // CallsAccessRules; with one, every call in the date range is returned.
                sb.AppendLine("    IF ( SELECT COUNT(1) ");
                sb.AppendLine("            FROM UsersToRoles ");
                sb.AppendLine("           WHERE UserID  = @UserID");
                sb.AppendLine("             AND FenbeVoID = @UserFenbeVoID");
                sb.AppendLine("             AND RoleID  = 1 ) = 0");
                sb.AppendLine("     BEGIN");
                sb.AppendLine("         IF ( @tipoDeCentral = 'A' OR @tipoDeCentral = 'R' )");
                sb.AppendLine("             BEGIN");
                sb.AppendLine("                 INSERT INTO @ACESSOS(CallID, FenbeVoID, FilialCallID, ProviderName, ChannelName, ChannelID, [Date], [Time], Duration,");
                sb.AppendLine("                                     CallType, DtBegin, DtEnd, DtDtmf, Dtmf, Note, FilePath, Channel, UserID, IsCallData, CtiID)");
                // DISTINCT collapses repeated rows when several access rules for the same user
                // match one call, because the join yields one row per matching rule and cr.UserID
                // is always @UserID. Style 103 gives dd/mm/yyyy and style 108 gives hh:mi:ss.
                sb.AppendLine("                 SELECT DISTINCT c.CallID, c.FenbeVoID, c.FilialCallID, c.ProviderName, c.ChannelName, c.ChannelID, CONVERT(nvarchar(10), c.DtBegin, 103) AS [Date], ");
                // Duration is the difference in seconds added to date zero and then formatted as
                // hh:mi:ss. For example, a begin of 10:00:00 and an end of 10:02:05 give 125
                // seconds, which becomes "00:02:05". Whole days are dropped, so a call longer than
                // 24 hours wraps around.
                sb.AppendLine("                        CONVERT(nvarchar(8), c.DtBegin, 108) AS [Time], CONVERT(CHAR(8), DATEADD(SECOND, (DATEDIFF(S, c.DtBegin, c.DtEnd)),0),108) AS [Duration],");
                sb.AppendLine("                        c.Outgoing AS [CallType], c.DtBegin, c.DtEnd, c.DtDtmf, c.Dtmf, c.Note, c.FilePath, ch.Channel, cr.UserID, 1, 0");
                sb.AppendLine("                   FROM Calls c ");
                sb.AppendLine("                        INNER JOIN Channels ch ON (c.ChannelID = ch.ChannelID) AND (c.FenbeVoID = ch.FenbeVoID)");
                sb.AppendLine("                        INNER JOIN ( select car.FenbeVoID, car.TargetFenbeVoID, car.ChannelID, car.UserID, car.DtCallsPeriodBegin, car.DtCallsPeriodEnd");
                sb.AppendLine("                                      from CallsAccessRules car");
                sb.AppendLine("                                     where car.UserID = @UserID");
                sb.AppendLine("                                       and car.FenbeVoID = @UserFenbeVoID");
                sb.AppendLine("                                   ) AS cr ON (c.ChannelID = cr.ChannelID) AND (c.FenbeVoID = cr.TargetFenbeVoID)");
                sb.AppendLine("                  WHERE c.DtBegin BETWEEN @DtBegin AND @DtEnd ");
                // A null rule period bound compares the call with itself, so it never excludes
                // anything. A rule with no begin or end date therefore covers the whole
                // @DtBegin..@DtEnd window, which BETWEEN checks inclusively at both ends.
                sb.AppendLine("                    AND c.DtBegin >= ISNULL(cr.DtCallsPeriodBegin, c.DtBegin)");
                sb.AppendLine("                    AND c.DtBegin <= ISNULL(cr.DtCallsPeriodEnd, c.DtBegin)");
                sb.AppendLine("             END");
                sb.AppendLine("         END");
                sb.AppendLine("     ELSE");
                sb.AppendLine("     BEGIN");
                sb.AppendLine("         IF ( @tipoDeCentral = 'A' OR @tipoDeCentral = 'R' )");
                sb.AppendLine("             BEGIN");
                sb.AppendLine("                 INSERT INTO @ACESSOS(CallID, FenbeVoID, FilialCallID, ProviderName, ChannelName, ChannelID, [Date], [Time], ");
                sb.AppendLine("                                     Duration, CallType, DtBegin, DtEnd, DtDtmf, Dtmf, Note, FilePath, Channel, UserID, IsCallData, CtiID)");
                sb.AppendLine("                 SELECT c.CallID, c.FenbeVoID, c.FilialCallID, c.ProviderName, c.ChannelName, c.ChannelID, ");
                sb.AppendLine("                        CONVERT(nvarchar(10), c.DtBegin, 103) AS [Date], ");
                sb.AppendLine("                        CONVERT(nvarchar(8), c.DtBegin, 108) AS [Time], ");
                sb.AppendLine("                        CONVERT(CHAR(8), DATEADD(SECOND, (DATEDIFF(S, c.DtBegin, c.DtEnd)),0),108) AS [Duration],");
                // This branch does not join CallsAccessRules, so UserID is filled from the
                // parameter and there is no join fan-out that would need DISTINCT.
                sb.AppendLine("                        c.Outgoing AS [CallType], c.DtBegin, c.DtEnd, c.DtDtmf, c.Dtmf, c.Note, c.FilePath, ch.Channel, @UserID, 1, 0");
                sb.AppendLine("                   FROM Calls c ");
                sb.AppendLine("                        INNER JOIN Channels ch ON (c.ChannelID = ch.ChannelID) AND (c.FenbeVoID = ch.FenbeVoID)");
                sb.AppendLine("                  WHERE c.DtBegin BETWEEN @DtBegin AND @DtEnd ");
                sb.AppendLine("             END");
                sb.AppendLine("     END");
                sb.AppendLine(" ");
                // CTI rows are added after the Calls rows and under the same access rule, but the
                // rule is checked per row with EXISTS instead of the IF/ELSE used above. Each CTI
                // row must join to an existing call with the same FenbeVoID and CallID.
                sb.AppendLine("     IF ( @tipoDeCentral = 'A' OR @tipoDeCentral = 'C' )");
                sb.AppendLine("             BEGIN");
                sb.AppendLine("         INSERT INTO @ACESSOS (CallID, FenbeVoID, FilialCallID, ProviderName, ChannelName, ChannelID, [Date], [Time], ");
                sb.AppendLine("                                 Duration, CallType, DtBegin, DtEnd, DtDtmf, Dtmf, Note, FilePath, Channel, UserID, IsCallData, CtiID )");
                sb.AppendLine("         SELECT cti.CallId, cti.FenbeVoID, null, c.ProviderName, cti.Extension, c.ChannelID, ");
                sb.AppendLine("                CONVERT(nvarchar(10), cti.CallDateTime, 103) AS [Date], ");
                sb.AppendLine("                CONVERT(nvarchar(8), cti.CallDateTime, 108) AS [Time],");
                // CTI rows are marked with IsCallData 0 and carry cti.ID in CtiID. FilialCallID
                // and Channel are null, ChannelName holds the extension, and Dtmf holds the
                // dialled number. By contrast, Calls rows carry 1 and 0 in these two flag columns.
                sb.AppendLine("                cti.Duration, cti.CallType, cti.CallDateTime, c.DtEnd,  cti.CallDateTime, cti.DialledNumber, cti.Note, c.FilePath, null, @UserID, 0, cti.ID");
                sb.AppendLine("           FROM CtiCalls cti");
                sb.AppendLine("                INNER JOIN Calls c ON (cti.FenbeVoID = c.FenbeVoID AND cti.CallID = c.CallID)");
                sb.AppendLine("          WHERE cti.CallDateTime BETWEEN @DtBegin AND @DtEnd ");
                sb.AppendLine("            AND ( EXISTS ( SELECT 1 FROM UsersToRoles ");
                sb.AppendLine("                            WHERE UserID = @UserID AND FenbeVoID = @UserFenbeVoID AND RoleID = 1 )");
                sb.AppendLine("                  OR EXISTS ( SELECT 1 FROM CallsAccessRules car");
                sb.AppendLine("                               WHERE car.UserID = @UserID");
                sb.AppendLine("                                 AND car.FenbeVoID = @UserFenbeVoID");
                sb.AppendLine("                                 AND car.ChannelID = c.ChannelID");
                sb.AppendLine("                                 AND car.TargetFenbeVoID = c.FenbeVoID");
                // The rule period is tested against the linked call's DtBegin, not against
                // cti.CallDateTime, while the @DtBegin..@DtEnd window above filters on
                // cti.CallDateTime.
                sb.AppendLine("                                 AND c.DtBegin >= ISNULL(car.DtCallsPeriodBegin, c.DtBegin)");
                sb.AppendLine("                                 AND c.DtBegin <= ISNULL(car.DtCallsPeriodEnd, c.DtBegin) ) )");
                sb.AppendLine("     END");
                sb.AppendLine("     RETURN;");
                sb.AppendLine(" END");
                return sb.ToString();
            }
        }

        public static string AdjustTextValues
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The function normalises a text value. Null becomes an empty string, outer spaces
                // are trimmed, and every single quote is removed; for example, "  it's  " becomes
                // "its". Input and output are limited to 4000 characters.
                sb.AppendLine("CREATE FUNCTION ufn_AdjustTextValues ( @value NVARCHAR(4000) ) RETURNS NVARCHAR(4000)");
                sb.AppendLine("AS");
                sb.AppendLine("BEGIN");
                sb.AppendLine("DECLARE @tmp NVARCHAR(4000);");
                sb.AppendLine("SET @tmp = CASE WHEN @value IS NULL THEN '' ELSE RTRIM(LTRIM(@value)) END");
                // Inside a T-SQL literal, '''' is one quote character, so this REPLACE strips all
                // apostrophes rather than doubling them.
                sb.AppendLine("SET @tmp = REPLACE(@tmp, '''', '' )");
                sb.AppendLine("RETURN ( @tmp );");
                sb.AppendLine("END; ");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Formatting the enum writes its member name. For example, Functions.AdjustTextValues
        /// yields "IF OBJECT_ID ('ufn_AdjustTextValues') IS NOT NULL DROP FUNCTION
        /// ufn_AdjustTextValues", so running this against a database without the function does
        /// nothing.
        /// </summary>
        public static string DropFunction(Functions function)
        {
            return String.Format("IF OBJECT_ID ('ufn_{0}') IS NOT NULL DROP FUNCTION ufn_{0}", function);

        }


    }
}
