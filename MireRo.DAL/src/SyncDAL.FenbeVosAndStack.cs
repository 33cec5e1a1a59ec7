/*
 * Data access for sync between a server and its parent. It reads and writes the local FenbeVos
 * rows that describe servers, pages through the AudioFilesStack queue and writes SyncLogs. Through
 * a linked server it reaches the parent's GravadorRamal database to read FenbeVos, SyncLogs, Users
 * and Roles, and to update Calls, Users, UsersToRoles and Roles there. Nearly every statement goes
 * through Execute or Query, which open a new connection per call and log and rethrow any
 * exception. Most parent methods call CreateLinkedServer before putting MG_LINKED_SERVER_NAME into
 * a four-part name. FenbeVoID is shared state: several queries filter on it, and UpdateFenbeVo and
 * UpdateFenbeVoIdOnAllTables set it to -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.DAL
{
    /// <summary>
    /// FenbeVos, AudioFilesStack and SyncLogs of this server (SQL Server or compact), and the Users and Roles
    /// of the parent server through the linked server (SQL Server only).
    /// </summary>
    internal partial class SyncDAL : IDisposable
    {
        #region FenbeVos

        public int AddFenbeVo(FenbeVo fenbeVo)
        {
            int res = Execute("INSERT INTO FenbeVos (FenbeVoID, Name, Password, Address, DatabasePort, MgServicePort, IsParent, IsOwn, ScheduleType, ScheduleValue, DtRunSync) " +
                              "VALUES (@NewFenbeVoID, @Name, @Password, @Address, @DatabasePort, @MgServicePort, @IsParent, @IsOwn, @ScheduleType, @ScheduleValue, @DtRunSync)",
                              c => AddFenbeVoParameters(c, fenbeVo, fenbeVo.FenbeVoID));
            return res > 0 ? fenbeVo.FenbeVoID : -1;
        }

        /// <summary>
        /// Finds the row by the entity's current FenbeVoID and can give it a different id in the
        /// same statement. With fenbeVo.FenbeVoID 3 and newFenbeVoID 8, row 3 becomes row 8; the
        /// default -1 keeps 3. Only the FenbeVos row changes, while UpdateFenbeVoIdOnAllTables
        /// moves the other tables. Returns the affected row count.
        /// </summary>
        public int UpdateFenbeVo(FenbeVo fenbeVo, int newFenbeVoID = -1)
        {
            FenbeVoID = -1;
            return Execute("UPDATE FenbeVos SET FenbeVoID = @NewFenbeVoID, Name = @Name, Password = @Password, Address = @Address, DatabasePort = @DatabasePort, " +
                           "MgServicePort = @MgServicePort, IsParent = @IsParent, IsOwn = @IsOwn, ScheduleType = @ScheduleType, ScheduleValue = @ScheduleValue, " +
                           "DtRunSync = @DtRunSync WHERE FenbeVoID = @FenbeVoID",
                           c => AddFenbeVoParameters(c, fenbeVo, newFenbeVoID == -1 ? fenbeVo.FenbeVoID : newFenbeVoID));
        }

        public int DeleteFenbeVo(int fenbeVoID)
        {
            return Execute("DELETE FROM FenbeVos WHERE FenbeVoID = @FenbeVoID", c => c.Parameters.AddWithValue("FenbeVoID", fenbeVoID));
        }

        /// <summary>
        /// Removes every row flagged IsParent, so GetParentFenbeVo returns null until one is added
        /// again. Returns the number of rows removed.
        /// </summary>
        public int DeleteFenbeVosParent()
        {
            return Execute("DELETE FROM FenbeVos WHERE IsParent = 1", c => { });
        }

        /// <summary>
        /// Flags the row of the current FenbeVoID as parent. Convert.ToBoolean of the affected
        /// count gives false for 0, when no row has that id, and true for any other count.
        /// </summary>
        public bool SetFenbeVoFilialToParent()
        {
            return Convert.ToBoolean(Execute("UPDATE FenbeVos SET IsParent = 1 WHERE FenbeVoID = @FenbeVoID", c => c.Parameters.AddWithValue("FenbeVoID", FenbeVoID)));
        }

        /// <summary>
        /// Same as SetFenbeVoFilialToParent, but clears IsParent instead of setting it.
        /// </summary>
        public bool SetFenbeVoParentToFilial()
        {
            return Convert.ToBoolean(Execute("UPDATE FenbeVos SET IsParent = 0 WHERE FenbeVoID = @FenbeVoID", c => c.Parameters.AddWithValue("FenbeVoID", FenbeVoID)));
        }

        /// <summary>
        /// Returns the own server's row. If several rows have IsOwn set, the one with the highest
        /// FenbeVoID wins; returns null when none is flagged.
        /// </summary>
        public FenbeVo GetFenbeVo()
        {
            return Query("SELECT TOP 1 * FROM FenbeVos WHERE IsOwn = 1 ORDER BY FenbeVoID DESC", c => { }, ReadFenbeVo).FirstOrDefault();
        }

        /// <summary>
        /// Returns null when no row has the id, because Query then yields an empty list.
        /// </summary>
        public FenbeVo GetFenbeVo(int fenbeVoID)
        {
            return Query("SELECT * FROM FenbeVos WHERE FenbeVoID = @FenbeVoID", c => c.Parameters.AddWithValue("FenbeVoID", fenbeVoID), ReadFenbeVo).FirstOrDefault();
        }

        public List<FenbeVo> GetFenbeVos()
        {
            return Query("SELECT * FROM FenbeVos ORDER BY FenbeVoID", c => { }, ReadFenbeVo);
        }

        public DataSet GetFenbeVosDs()
        {
            // Unlike Query, this leaves the connection outside a using block.
            // CommandBehavior.CloseConnection makes closing the reader close the connection too.
            // The table inside the DataSet is named FenbeVos.
            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                conn.Open();
                dynamic command = CreateCommand("SELECT * FROM FenbeVos ORDER BY FenbeVoID", conn);
                var ds = new DataSet();
                ds.Load(command.ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "FenbeVos");
                return ds;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, GetType().Name);
                throw;
            }
        }

        public FenbeVo GetParentFenbeVo()
        {
            return Query("SELECT TOP 1 * FROM FenbeVos WHERE IsParent = 1", c => { }, ReadFenbeVo).FirstOrDefault();
        }

        /// <summary>
        /// Reads the parent's own FenbeVos table, not the local one. CreateLinkedServer runs first
        /// so the four-part name resolves.
        /// </summary>
        public FenbeVo GetParentFenbeVoFromLinkedServer()
        {
            CreateLinkedServer();
            return Query(string.Format("SELECT TOP 1 * FROM {0}.GravadorRamal.dbo.FenbeVos WHERE IsParent = 1", MG_LINKED_SERVER_NAME), c => { }, ReadFenbeVo).FirstOrDefault();
        }

        /// <summary>
        /// Finds a server on the parent by name and password together; returns null when the pair
        /// matches nothing.
        /// </summary>
        public FenbeVo GetFenbeVoFromParent(string name, string password)
        {
            CreateLinkedServer();
            return Query(string.Format("SELECT TOP 1 * FROM {0}.GravadorRamal.dbo.FenbeVos WHERE Name = @Name AND Password = @Password", MG_LINKED_SERVER_NAME),
                         c => { c.Parameters.AddWithValue("Name", name); c.Parameters.AddWithValue("Password", password); }, ReadFenbeVo).FirstOrDefault();
        }

        /// <summary>
        /// The own server's DtRunSync, moved on by its ScheduleType and ScheduleValue until it lies ahead; DateTime.MaxValue without one.
        /// </summary>
        public DateTime GetNextSyncScheduleDate()
        {
            var fenbeVo = GetFenbeVo(FenbeVoID);
            // With no row for the current FenbeVoID, or with a DtRunSync that was NULL in the
            // table and so reads as MaxValue, there is no schedule.
            if (fenbeVo == null || fenbeVo.DtRunSync == DateTime.MaxValue) return DateTime.MaxValue;

            var next = fenbeVo.DtRunSync;
            var type = fenbeVo.ScheduleType;
            var step = type == "Minutos" ? TimeSpan.FromMinutes(fenbeVo.ScheduleValue)
                     : type == "Horas" ? TimeSpan.FromHours(fenbeVo.ScheduleValue)
                     : type == "Todos os Dias" || type == "Dias da Semana" ? TimeSpan.FromDays(1) : TimeSpan.FromDays(7);
            // Take 'Horas' with value 2, DtRunSync 08:00 and now 13:30 the same day: 10:00 and
            // 12:00 are not after now, so 14:00 is returned. For 'Dias da Semana', a Friday 08:00
            // start checked at Friday 09:00 steps to Saturday and Sunday, skips both, and returns
            // Monday 08:00.
            while (next <= DateTime.Now || (type == "Dias da Semana" && (next.DayOfWeek == DayOfWeek.Saturday || next.DayOfWeek == DayOfWeek.Sunday)))
                next = next.Add(step);
            return next;
        }

        /// <summary>
        /// Moves the FenbeVoID column's default of every table to the new id (SQL Server only).
        /// </summary>
        public void UpdateFenbeVoIdDefaultValueOnAllTables(int newFenbeVoID)
        {
            // compact: the defaults stay; the DAL's inserts give the FenbeVoID
            if (_dataAccess._useDataBaseCompact) return;
            // Builds one batch by concatenation. For each default constraint on any column named
            // FenbeVoID, it appends a DROP and an ADD of the same constraint with the new value
            // written in as a literal, because a DEFAULT needs a constant. With 12, table T and
            // constraint D, the text is 'ALTER TABLE [T] DROP CONSTRAINT [D]; ALTER TABLE [T] ADD
            // CONSTRAINT [D] DEFAULT (12) FOR FenbeVoID; '. With no such constraint the command
            // stays empty and sp_executesql runs nothing.
            Execute("DECLARE @Command NVARCHAR(MAX) = N''; " +
                    "SELECT @Command = @Command + N'ALTER TABLE ' + QUOTENAME(t.name) + N' DROP CONSTRAINT ' + QUOTENAME(d.name) + N'; ' + " +
                    "       N'ALTER TABLE ' + QUOTENAME(t.name) + N' ADD CONSTRAINT ' + QUOTENAME(d.name) + N' DEFAULT (' + CAST(@NewFenbeVoID AS NVARCHAR(10)) + N') FOR FenbeVoID; ' " +
                    "  FROM sys.tables t " +
                    "       JOIN sys.default_constraints d ON d.parent_object_id = t.object_id " +
                    "       JOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id " +
                    " WHERE c.name = 'FenbeVoID'; " +
                    "EXECUTE sp_executesql @Command",
                    c => c.Parameters.AddWithValue("NewFenbeVoID", newFenbeVoID));
        }

        /// <summary>
        /// Moves the rows of every table but FenbeVos (UpdateFenbeVo's) from one FenbeVoID to another.
        /// </summary>
        public void UpdateFenbeVoIdOnAllTables(int fenbeVoID, int newFenbeVoID)
        {
            FenbeVoID = -1;
            // In the compact branch, each table gets its own UPDATE through a separate Execute and
            // connection. A failure stops the loop with the earlier tables already moved. The
            // table name is joined into the text because a table name cannot be a parameter.
            if (_dataAccess._useDataBaseCompact)
            {
                foreach (string table in Query("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE COLUMN_NAME = 'FenbeVoID' AND TABLE_NAME <> 'FenbeVos'", c => { }, r => (string)r["TABLE_NAME"]))
                    Execute("UPDATE " + table + " SET FenbeVoID = @NewFenbeVoID WHERE FenbeVoID = @FenbeVoID",
                            c => { c.Parameters.AddWithValue("FenbeVoID", fenbeVoID); c.Parameters.AddWithValue("NewFenbeVoID", newFenbeVoID); });
                return;
            }
            // In the server branch, everything runs in one batch. The per-table UPDATEs keep
            // @FenbeVoID and @NewFenbeVoID as names in the text, and sp_executesql declares them
            // and passes the outer parameters in. Constraint checking is switched off on every
            // table around the updates, so foreign keys between tables whose ids are changing do
            // not reject rows midway. CHECK CONSTRAINT ALL turns it back on without revalidating
            // existing rows.
            Execute("DECLARE @Command NVARCHAR(MAX) = N''; " +
                    "SELECT @Command = @Command + N'UPDATE ' + QUOTENAME(t.name) + N' SET FenbeVoID = @NewFenbeVoID WHERE FenbeVoID = @FenbeVoID; ' " +
                    "  FROM sys.tables t JOIN sys.columns c ON c.object_id = t.object_id " +
                    " WHERE c.name = 'FenbeVoID' AND t.name <> 'FenbeVos'; " +
                    "EXECUTE sp_MSforeachtable 'ALTER TABLE ? NOCHECK CONSTRAINT ALL'; " +
                    "EXECUTE sp_executesql @Command, N'@FenbeVoID INT, @NewFenbeVoID INT', @FenbeVoID, @NewFenbeVoID; " +
                    "EXECUTE sp_MSforeachtable 'ALTER TABLE ? CHECK CONSTRAINT ALL'",
                    c => { c.Parameters.AddWithValue("FenbeVoID", fenbeVoID); c.Parameters.AddWithValue("NewFenbeVoID", newFenbeVoID); });
        }

        #endregion

        #region AudioFilesStack, SyncLogs

        public List<AudioFilesStack> GetAudioFilesOnStack(int qtFiles = 1000)
        {
            // Returns the first page of the stack: it starts at AudioFilesStackID 0 and returns at
            // most qtFiles entries, 1000 by default.
            return GetAudioFilesOnStack(0, qtFiles);
        }

        public List<AudioFilesStack> GetAudioFilesOnStack(int initialAudioFilesStackID, int qtFiles)
        {
            // Pages by id rather than by offset, returning up to qtFiles rows of the current
            // FenbeVoID whose id is at least the start, in ascending order. With ids 4, 7 and 9
            // and qtFiles 2, a start of 0 gives 4 and 7, and a next call starting at 8 gives 9.
            return Query("SELECT TOP (@QtFiles) * FROM AudioFilesStack WHERE FenbeVoID = @FenbeVoID AND AudioFilesStackID >= @AudioFilesStackID ORDER BY AudioFilesStackID",
                         c =>
                         {
                             c.Parameters.AddWithValue("QtFiles", qtFiles);
                             c.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                             c.Parameters.AddWithValue("AudioFilesStackID", initialAudioFilesStackID);
                         },
                         r => new AudioFilesStack
                         {
                             AudioFilesStackID = Convert.ToInt32(r["AudioFilesStackID"]),
                             FenbeVoID = Convert.ToInt32(r["FenbeVoID"]),
                             CallID = Convert.ToInt32(r["CallID"]),
                             FilePath = r["FilePath"].ToString(),
                             TargetFilePath = r["TargetFilePath"].ToString(),
                             DtCreated = Convert.ToDateTime(r["DtCreated"])
                         });
        }

        public int DeleteAudioFileStack(AudioFilesStack audioFilesStack)
        {
            // Deletes by the entity's own FenbeVoID and id, not by the FenbeVoID member.
            return Execute("DELETE FROM AudioFilesStack WHERE FenbeVoID = @FenbeVoID AND AudioFilesStackID = @AudioFilesStackID",
                           c =>
                           {
                               c.Parameters.AddWithValue("FenbeVoID", audioFilesStack.FenbeVoID);
                               c.Parameters.AddWithValue("AudioFilesStackID", audioFilesStack.AudioFilesStackID);
                           });
        }

        public int SyncLogAudioFileStack(AudioFilesStack audioFilesStack, Exception exception)
        {
            // Records a failed transfer in SyncLogs with Action 'SYNC' and the entry's id. The
            // description is the file path, a colon and exception.Message, so exception must not
            // be null.
            return Execute("INSERT INTO SyncLogs (FenbeVoID, TableSource, ID, Action, Description) VALUES (@FenbeVoID, 'AudioFilesStack', @ID, 'SYNC', @Description)",
                           c =>
                           {
                               c.Parameters.AddWithValue("FenbeVoID", audioFilesStack.FenbeVoID);
                               c.Parameters.AddWithValue("ID", audioFilesStack.AudioFilesStackID);
                               c.Parameters.AddWithValue("Description", audioFilesStack.FilePath + ": " + exception.Message);
                           });
        }

        /// <summary>
        /// The last logs that the sync procedures wrote for this server and table on the parent server (SQL Server only), newest first.
        /// </summary>
        public List<SyncLog> GetLastSyncLogs(int count, string tableName)
        {
            // Reads through MG_LINKED_SERVER_NAME without calling CreateLinkedServer, so the
            // linked server has to exist already. A NULL ID reads as 0.
            return Query(string.Format("SELECT TOP (@Count) * FROM {0}.GravadorRamal.dbo.SyncLogs WHERE FenbeVoID = @FenbeVoID AND TableSource = @TableSource ORDER BY SyncLogID DESC", MG_LINKED_SERVER_NAME),
                         c =>
                         {
                             c.Parameters.AddWithValue("Count", count);
                             c.Parameters.AddWithValue("FenbeVoID", FenbeVoID);
                             c.Parameters.AddWithValue("TableSource", tableName);
                         },
                         r => new SyncLog
                         {
                             SyncLogID = Convert.ToInt32(r["SyncLogID"]),
                             FenbeVoID = Convert.ToInt32(r["FenbeVoID"]),
                             TableSource = r["TableSource"].ToString(),
                             ID = Convert.ToInt32((r["ID"] is DBNull) ? 0 : r["ID"]),
                             Action = r["Action"].ToString(),
                             Description = r["Description"].ToString(),
                             Date = Convert.ToDateTime(r["Date"])
                         });
        }

        #endregion

        #region Parent server: Calls, Users, Roles

        public int UpdateOnParentCallFilePath(AudioFilesStack audioFilesStack)
        {
            CreateLinkedServer();
            // Finds the parent's Calls row by this entry's FenbeVoID and by FilialCallID equal to
            // the entry's CallID, then sets its FilePath to TargetFilePath. Returns the number of
            // parent rows changed.
            return Execute(string.Format("UPDATE {0}.GravadorRamal.dbo.Calls SET FilePath = @FilePath WHERE FenbeVoID = @FenbeVoID AND FilialCallID = @CallID", MG_LINKED_SERVER_NAME),
                           c =>
                           {
                               c.Parameters.AddWithValue("FilePath", audioFilesStack.TargetFilePath);
                               c.Parameters.AddWithValue("FenbeVoID", audioFilesStack.FenbeVoID);
                               c.Parameters.AddWithValue("CallID", audioFilesStack.CallID);
                           });
        }

        public List<User> GetUsersFromLinkedServer(string username)
        {
            CreateLinkedServer();
            // The username is matched across every FenbeVoID on the parent, so the list can hold
            // several users. DBNull.ToString gives an empty string, so a NULL Email reads as
            // empty, and a NULL ReceberEmailNotificacao reads as false.
            return Query(string.Format("SELECT * FROM {0}.GravadorRamal.dbo.Users WHERE UserName = @UserName", MG_LINKED_SERVER_NAME),
                         c => c.Parameters.AddWithValue("UserName", username),
                         r => new User
                         {
                             FenbeVoID = Convert.ToInt32(r["FenbeVoID"]),
                             UserID = Convert.ToInt32(r["UserID"]),
                             Name = r["Name"].ToString(),
                             Username = r["UserName"].ToString(),
                             Password = r["Password"].ToString(),
                             Email = r["Email"].ToString(),
                             ReceberEmailNotificacao = Convert.ToBoolean((r["ReceberEmailNotificacao"] is DBNull) ? false : r["ReceberEmailNotificacao"])
                         });
        }

        public List<Role> GetRolesFromLinkedServer(string name)
        {
            CreateLinkedServer();
            // Returns every parent role with that name, whatever its FenbeVoID; the list is empty
            // when none matches.
            return Query(string.Format("SELECT * FROM {0}.GravadorRamal.dbo.Roles WHERE Name = @Name", MG_LINKED_SERVER_NAME),
                         c => c.Parameters.AddWithValue("Name", name),
                         r => new Role { FenbeVoID = Convert.ToInt32(r["FenbeVoID"]), RoleID = Convert.ToInt32(r["RoleID"]), Name = r["Name"].ToString() });
        }

        public bool AddUserOnLinkedServer(User user)
        {
            // Returns true when the insert wrote a row.
            return ExecuteOnLinkedServer("INSERT INTO {0}.GravadorRamal.dbo.Users (FenbeVoID, UserID, Name, UserName, Password, Email, ReceberEmailNotificacao) " +
                                         "VALUES (@FenbeVoID, @UserID, @Name, @UserName, @Password, @Email, @ReceberEmailNotificacao)", c => AddUserParameters(c, user));
        }

        public bool UpdateUserOnLinkedServer(User user)
        {
            // Matches on FenbeVoID and UserID and returns false when the parent has no such user.
            return ExecuteOnLinkedServer("UPDATE {0}.GravadorRamal.dbo.Users SET Name = @Name, UserName = @UserName, Password = @Password, Email = @Email, " +
                                         "ReceberEmailNotificacao = @ReceberEmailNotificacao WHERE FenbeVoID = @FenbeVoID AND UserID = @UserID", c => AddUserParameters(c, user));
        }

        /// <summary>
        /// Gives the user on the parent server the roles he has here.
        /// </summary>
        public bool CopyUsersToRolesOnLinkedServer(User user)
        {
            // Replaces rather than merges. The parent's rows for this user are deleted, then the
            // rows of the unprefixed UsersToRoles are copied over in the same batch, so a user
            // with no roles here ends with none on the parent.
            return ExecuteOnLinkedServer("DELETE FROM {0}.GravadorRamal.dbo.UsersToRoles WHERE FenbeVoID = @FenbeVoID AND UserID = @UserID; " +
                                         "INSERT INTO {0}.GravadorRamal.dbo.UsersToRoles (FenbeVoID, UserID, RoleID) " +
                                         "SELECT FenbeVoID, UserID, RoleID FROM UsersToRoles WHERE FenbeVoID = @FenbeVoID AND UserID = @UserID",
                                         c => { c.Parameters.AddWithValue("FenbeVoID", user.FenbeVoID); c.Parameters.AddWithValue("UserID", user.UserID); });
        }

        public bool AddRoleOnLinkedServer(Role role)
        {
            return ExecuteOnLinkedServer("INSERT INTO {0}.GravadorRamal.dbo.Roles (FenbeVoID, RoleID, Name) VALUES (@FenbeVoID, @RoleID, @Name)", c => AddRoleParameters(c, role));
        }

        public bool UpdateRoleOnLinkedServer(Role role)
        {
            // Only Name changes; the role is matched by FenbeVoID and RoleID.
            return ExecuteOnLinkedServer("UPDATE {0}.GravadorRamal.dbo.Roles SET Name = @Name WHERE FenbeVoID = @FenbeVoID AND RoleID = @RoleID", c => AddRoleParameters(c, role));
        }

        #endregion

        #region Helpers

        private int Execute(string query, Action<dynamic> addParameters)
        {
            // Opens a new connection on each call and disposes it through the IDisposable cast,
            // since using needs a static type. dynamic lets the same calls work on whichever
            // connection CreateConnection returns. addParameters runs after the command is built
            // and before it executes. Returns the affected row count.
            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                using (IDisposable connection = conn)
                {
                    conn.Open();
                    dynamic command = CreateCommand(query, conn);
                    addParameters(command);
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, GetType().Name);
                throw;
            }
        }

        private bool ExecuteOnLinkedServer(string query, Action<dynamic> addParameters)
        {
            CreateLinkedServer();
            // The query carries {0} where the linked server name goes; string.Format fills every
            // occurrence, and a nonzero row count becomes true.
            return Convert.ToBoolean(Execute(string.Format(query, MG_LINKED_SERVER_NAME), addParameters));
        }

        private List<T> Query<T>(string query, Action<dynamic> addParameters, Func<dynamic, T> read)
        {
            // Reads every row into the list before the connection is disposed, so no caller holds
            // an open reader. read maps the current row. No rows gives an empty list, which
            // FirstOrDefault turns into null.
            try
            {
                dynamic conn = CreateConnection(GetConnectionString());
                using (IDisposable connection = conn)
                {
                    conn.Open();
                    dynamic command = CreateCommand(query, conn);
                    addParameters(command);
                    var list = new List<T>();
                    using (dynamic reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            list.Add(read(reader));
                    }
                    return list;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, GetType().Name);
                throw;
            }
        }

        /// <summary>
        /// A NULL DtRunSync (no sync scheduled) is DateTime.MaxValue, as FrmManageFenbeVo reads and writes it.
        /// </summary>
        private static FenbeVo ReadFenbeVo(dynamic reader)
        {
            // Nullable columns get defaults here: ports become 0, IsParent and IsOwn false, and
            // ScheduleValue 0. Text columns go through ToString, so NULL becomes an empty string.
            // DtCreated has no such guard and must not be NULL.
            return new FenbeVo
            {
                FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                Name = reader["Name"].ToString(),
                Password = reader["Password"].ToString(),
                Address = reader["Address"].ToString(),
                DatabasePort = Convert.ToInt32((reader["DatabasePort"] is DBNull) ? 0 : reader["DatabasePort"]),
                MgServicePort = Convert.ToInt32((reader["MgServicePort"] is DBNull) ? 0 : reader["MgServicePort"]),
                IsParent = Convert.ToBoolean((reader["IsParent"] is DBNull) ? false : reader["IsParent"]),
                IsOwn = Convert.ToBoolean((reader["IsOwn"] is DBNull) ? false : reader["IsOwn"]),
                ScheduleType = reader["ScheduleType"].ToString(),
                ScheduleValue = Convert.ToInt16((reader["ScheduleValue"] is DBNull) ? 0 : reader["ScheduleValue"]),
                DtRunSync = Convert.ToDateTime((reader["DtRunSync"] is DBNull) ? DateTime.MaxValue : reader["DtRunSync"]),
                DtCreated = Convert.ToDateTime(reader["DtCreated"])
            };
        }

        /// <summary>
        /// DtRunSync DateTime.MaxValue (none) or MinValue (never set) goes in as NULL.
        /// </summary>
        private static void AddFenbeVoParameters(dynamic command, FenbeVo fenbeVo, int newFenbeVoID)
        {
            // Both ids are always added. The INSERT reads only @NewFenbeVoID, while the UPDATE
            // finds the row by @FenbeVoID and sets it to @NewFenbeVoID.
            command.Parameters.AddWithValue("FenbeVoID", fenbeVo.FenbeVoID);
            command.Parameters.AddWithValue("NewFenbeVoID", newFenbeVoID);
            command.Parameters.AddWithValue("Name", fenbeVo.Name);
            // A null Password, Address or ScheduleType is stored as NULL; Name has no such
            // mapping.
            command.Parameters.AddWithValue("Password", (object)fenbeVo.Password ?? DBNull.Value);
            command.Parameters.AddWithValue("Address", (object)fenbeVo.Address ?? DBNull.Value);
            command.Parameters.AddWithValue("DatabasePort", fenbeVo.DatabasePort);
            command.Parameters.AddWithValue("MgServicePort", fenbeVo.MgServicePort);
            command.Parameters.AddWithValue("IsParent", fenbeVo.IsParent);
            command.Parameters.AddWithValue("IsOwn", fenbeVo.IsOwn);
            command.Parameters.AddWithValue("ScheduleType", (object)fenbeVo.ScheduleType ?? DBNull.Value);
            command.Parameters.AddWithValue("ScheduleValue", fenbeVo.ScheduleValue);
            // Mirrors ReadFenbeVo: MaxValue, which ReadFenbeVo produces from a NULL, goes back in
            // as NULL, and so does MinValue, the value of an unset DateTime.
            command.Parameters.AddWithValue("DtRunSync", fenbeVo.DtRunSync == DateTime.MaxValue || fenbeVo.DtRunSync == DateTime.MinValue ? DBNull.Value : (object)fenbeVo.DtRunSync);
        }

        private static void AddUserParameters(dynamic command, User user)
        {
            command.Parameters.AddWithValue("FenbeVoID", user.FenbeVoID);
            command.Parameters.AddWithValue("UserID", user.UserID);
            command.Parameters.AddWithValue("Name", user.Name);
            command.Parameters.AddWithValue("UserName", user.Username);
            // A null Password is stored as an empty string, while a null Email becomes NULL.
            command.Parameters.AddWithValue("Password", (object)user.Password ?? "");
            command.Parameters.AddWithValue("Email", (object)user.Email ?? DBNull.Value);
            command.Parameters.AddWithValue("ReceberEmailNotificacao", user.ReceberEmailNotificacao);
        }

        private static void AddRoleParameters(dynamic command, Role role)
        {
            command.Parameters.AddWithValue("FenbeVoID", role.FenbeVoID);
            command.Parameters.AddWithValue("RoleID", role.RoleID);
            command.Parameters.AddWithValue("Name", role.Name);
        }

        #endregion
    }
}
