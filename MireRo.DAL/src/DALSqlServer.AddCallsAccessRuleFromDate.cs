/*
 * Inserts one access rule into the CallsAccessRules table, giving a user on a channel access to a
 * target's calls from a start date with no end date. The method opens its own connection, binds
 * every column as a named parameter and runs the insert. It logs any exception and returns -1
 * instead of throwing, so callers must check the return value.
 */
using System;
using MireRo.Entities;
using MireRo.Utilities;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Windows.Forms;
using MireRo.DAL.Properties;
using MireRo.RecUtils;
using MireRo.Driver.DataAccess;
using MireRo.Resources;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public int FenbeVoID { get; private set; }

	    /// <summary>
	    /// Returns the number of rows inserted, which is 1 when the insert succeeds, or -1 when any
	    /// exception occurs.
	    /// </summary>
	    public int AddCallsAccessRule(int fenbeVoID, int userID, int channelID, int targetFenbeVoID, DateTime dtBegin)
        {
            try
            {
                // The using block closes and disposes the connection on both the return and the
                // exception path.
                using (var cnn = CreateConnection(GetConnectionString()))
                {
                    cnn.Open();
                    var cmd =
                        CreateCommand
                            (
                                "INSERT INTO CallsAccessRules (FenbeVoID, UserID, ChannelID, TargetFenbeVoID, DtCallsPeriodBegin, DtCallsPeriodEnd) VALUES ( @FenbeVoID, @UserID, @ChannelID, @TargetFenbeVoID, @DtCallsPeriodBegin, @DtCallsPeriodEnd )",
                                cnn
                            );

                    cmd
                        .
                        Parameters
                        .
                        AddWithValue("UserID", userID);

                    cmd
                        .
                        Parameters
                        .
                        AddWithValue
                            (
                                "ChannelID",
                                channelID
                            );

                    cmd
                        .
                        Parameters
                        .
                        AddWithValue
                            (
                                "DtCallsPeriodBegin",
                                dtBegin
                            );

                    // DBNull stores SQL NULL in DtCallsPeriodEnd, so the new rule has a start date
                    // but no end date.
                    cmd
                        .
                        Parameters
                        .
                        AddWithValue("DtCallsPeriodEnd", DBNull.Value);

                    // Parameters are matched to the SQL placeholders by name, so the order they
                    // are added in does not matter.
                    cmd
                        .
                        Parameters
                        .
                        AddWithValue("FenbeVoID", fenbeVoID);

                    cmd
                        .
                        Parameters
                        .
                        AddWithValue("TargetFenbeVoID", targetFenbeVoID);

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception x)
            {
                Logger.Error(x, "DAL");
                // -1 can never be a row count, so it marks failure; only the log records the
                // cause.
                return -1;
            }
        }
	}
}
