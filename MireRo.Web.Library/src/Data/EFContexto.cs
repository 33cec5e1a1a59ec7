/*
 * Maps the recording database's tables to Entity Framework entities with composite keys, and runs
 * two stored procedures through raw EXEC statements. OnModelCreating builds the model for this
 * context type. Both procedure wrappers pass alternating name/value arguments to Executar, which
 * turns them into SQL parameters and materialises the rows into the result classes by column name.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SqlClient;
using System.Linq;
using MireRo.Domain;

namespace MireRo.Web.Library.Data
{
    /// <summary>
    /// The web client's EF 5 context over the recording server's SQL Server database: the tables
    /// keep their own names and composite keys (FenbeVoID first), and the database is never created
    /// or checked from here.
    /// </summary>
    public class EFContexto : DbContext
    {
        static EFContexto()
        {
            // Runs once, before the first instance is made, so every context of this type starts
            // with no initializer.
            Database.SetInitializer<EFContexto>(null);
        }

        /// <summary>
        /// DbContext accepts either a full connection string or a name from the configuration file
        /// here.
        /// </summary>
        public EFContexto(string connectionString) : base(connectionString)
        {
        }

        public DbSet<Channels> Channels { get; set; }
        public DbSet<ChannelsStatus> ChannelsStatus { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Table names are taken from the entity class names exactly as they stand.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            // The order of the anonymous type's members fixes the order of the key columns, and
            // each HasForeignKey below lists its properties in the same order as the key it points
            // to.
            modelBuilder.Entity<AppConfig>().HasKey(x => new { x.FenbeVoID, x.AppConfigID });
            modelBuilder.Entity<Contacts>().HasKey(x => new { x.FenbeVoID, x.ContactID });
            modelBuilder.Entity<Providers>().HasKey(x => new { x.FenbeVoID, x.ProviderID });
            modelBuilder.Entity<CtiCalls>().HasKey(x => new { x.FenbeVoID, x.ID });
            modelBuilder.Entity<Channels>().HasKey(x => new { x.FenbeVoID, x.ChannelID })
                .HasRequired(x => x.Providers).WithMany().HasForeignKey(x => new { x.FenbeVoID, x.ProviderID });
            // ChannelsStatus shares its key with Channels in a one-to-zero-or-one relation: a
            // status row's key is also its reference to its channel.
            modelBuilder.Entity<ChannelsStatus>().HasKey(x => new { x.FenbeVoID, x.ChannelID })
                .HasRequired(x => x.Channels).WithOptional(x => x.ChannelsStatus);
            modelBuilder.Entity<Calls>().HasKey(x => new { x.FenbeVoID, x.CallID })
                .HasRequired(x => x.Channels).WithMany(x => x.Calls).HasForeignKey(x => new { x.FenbeVoID, x.ChannelID });
            // A CTI row links to a call through FenbeVoID and CallID, but the link is optional and
            // has no navigation back from CtiCalls.
            modelBuilder.Entity<Calls>().HasMany(x => x.CtiCalls).WithOptional().HasForeignKey(x => new { x.FenbeVoID, x.CallID });
            modelBuilder.Entity<CallsAccessRules>().HasKey(x => new { x.FenbeVoID, x.CallsAccessRuleID })
                .HasRequired(x => x.Channels).WithMany(x => x.CallsAccessRules).HasForeignKey(x => new { x.FenbeVoID, x.ChannelID });
            modelBuilder.Entity<AudioFilesStack>().HasKey(x => new { x.FenbeVoID, x.AudioFilesStackID })
                .HasRequired(x => x.Calls).WithMany(x => x.AudioFilesStack).HasForeignKey(x => new { x.FenbeVoID, x.CallID });
        }

        /// <summary>
        /// The page of calls that usp_GetCallsDS (Installer) returns for the filter.
        /// </summary>
        public virtual IEnumerable<usp_GetCallsDS_Result> usp_GetCallsDS(int? fenbeVoID, int? userID, int? userFenbeVoID, string dateBegin, string dateEnd, string note, int? outgoing, string providerName, string number, string channelName, int? contact, int? minDuration, int? maxDuration, int? startID, int? finalID, int? pageNumber, int? rowsPerPaginate, string orderby, string tipoDeCentral)
        {
            // The pairs must follow the procedure's parameter order, because Executar builds
            // positional placeholders.
            return Executar<usp_GetCallsDS_Result>("usp_GetCallsDS",
                "fenbeVoID", fenbeVoID, "userID", userID, "userFenbeVoID", userFenbeVoID, "dateBegin", dateBegin, "dateEnd", dateEnd,
                "note", note, "outgoing", outgoing, "providerName", providerName, "number", number, "channelName", channelName,
                "contact", contact, "minDuration", minDuration, "maxDuration", maxDuration, "startID", startID, "finalID", finalID,
                "pageNumber", pageNumber, "rowsPerPaginate", rowsPerPaginate, "orderby", orderby, "tipoDeCentral", tipoDeCentral);
        }

        /// <summary>
        /// The last calls the user may see (usp_CallAccessRules, Installer).
        /// </summary>
        public virtual IEnumerable<usp_CallAccessRules_Result> usp_CallAccessRules(int userFenbeVoID, int userID, DateTime dtBegin, DateTime dtEnd)
        {
            return Executar<usp_CallAccessRules_Result>("usp_CallAccessRules",
                "UserFenbeVoID", userFenbeVoID, "UserID", userID, "DtBegin", dtBegin, "DtEnd", dtEnd);
        }

        private IEnumerable<T> Executar<T>(string procedure, params object[] nomesEValores)
        {
            var parametros = new List<SqlParameter>();
            // Even positions hold names and odd positions hold values, so the arguments must come
            // in pairs.
            for (var i = 0; i < nomesEValores.Length; i += 2)
                parametros.Add(new SqlParameter((string)nomesEValores[i], nomesEValores[i + 1] ?? DBNull.Value));

            // This builds, for example, "EXEC usp_CallAccessRules @UserFenbeVoID, @UserID,
            // @DtBegin, @DtEnd". The procedure receives the values by position, so the names only
            // tie each placeholder to its SqlParameter.
            var sql = "EXEC " + procedure + " " + string.Join(", ", parametros.Select(x => "@" + x.ParameterName));
            // ExecuteStoreQuery fills T by matching column names to property names. The
            // ObjectResult it returns runs the query at once and can be enumerated only once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteStoreQuery<T>(sql, parametros.ToArray());
        }
    }

    /// <summary>
    /// A row of usp_GetCallsDS.
    /// </summary>
    public class usp_GetCallsDS_Result
    {
        /// <summary>
        /// Every property is nullable or a string, so a NULL column materialises as null instead of
        /// throwing.
        /// </summary>
        public int? Total { get; set; }
        public int? CallID { get; set; }
        public string ChannelName { get; set; }
        public string Number { get; set; }
        public string Date { get; set; }
        public string Duration { get; set; }
        public string Time { get; set; }
        public string Note { get; set; }
        public string ProviderName { get; set; }
        public short? CallType { get; set; }
        public string FilePath { get; set; }
        public bool? IsCallData { get; set; }
        public int? CtiID { get; set; }
    }

    /// <summary>
    /// The columns of a usp_CallAccessRules row that the summary reads.
    /// </summary>
    public class usp_CallAccessRules_Result
    {
        /// <summary>
        /// Only these properties are filled, and any other columns the procedure returns are not
        /// mapped.
        /// </summary>
        public int? CallID { get; set; }
        public string ProviderName { get; set; }
        public string ChannelName { get; set; }
        public short? CallType { get; set; }
        public DateTime? DtBegin { get; set; }
        public DateTime? DtEnd { get; set; }
        public string Dtmf { get; set; }
        public string Note { get; set; }
    }
}
