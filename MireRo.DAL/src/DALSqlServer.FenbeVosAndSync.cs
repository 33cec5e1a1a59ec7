/*
 * Exposes FenbeVo, audio-file stack, linked-server user and role, and sync-log operations by
 * forwarding each call to SyncDataAccess and returning its result unchanged. Two queries run
 * directly here: IsSyncActivated counts FenbeVos rows, and GetUserEventsOptions hands back an open
 * AppConfig reader. UpdateFenbeVoIdOnAllTables also sets _fenbeVoID to -1 after the change, so the
 * instance no longer holds the replaced ID.
 */
#region

using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.Resources;
using System.Windows.Forms;
using MireRo.ServerUtil;

#endregion

namespace MireRo.DAL
{
    public partial class DALSqlServer: IDAL, IDisposable
    {
        #region Métodos

        #region Servidores

        /// <summary>
        /// _fenbeVoID is set to -1 only after SyncDataAccess returns, so an exception there leaves
        /// the held ID in place.
        /// </summary>
        public void UpdateFenbeVoIdOnAllTables(int fenbeVoID, int newFenbeVoID)
        {
            SyncDataAccess.UpdateFenbeVoIdOnAllTables(fenbeVoID, newFenbeVoID);
            _fenbeVoID = -1;
        }

        public int UpdateOnParentCallFilePath(AudioFilesStack audioFilesStack)
        {
            return SyncDataAccess.UpdateOnParentCallFilePath(audioFilesStack);
        }

        public int DeleteAudioFileStack(AudioFilesStack audioFilesStack)
        {
            return SyncDataAccess.DeleteAudioFileStack(audioFilesStack);
        }

        public int DeleteFenbeVo(int fenbeVoID)
        {
            return SyncDataAccess.DeleteFenbeVo(fenbeVoID);
        }

        public int DeleteFenbeVosParent()
        {
            return SyncDataAccess.DeleteFenbeVosParent();
        }

        public bool SetFenbeVoFilialToParent()
        {
            return SyncDataAccess.SetFenbeVoFilialToParent();
        }

        public bool SetFenbeVoParentToFilial()
        {
            return SyncDataAccess.SetFenbeVoParentToFilial();
        }

        public AppConfig GetAppConfigFromLinkedServer(int fenbeVoID)
        {
            return SyncDataAccess.GetAppConfigFromLinkedServer(fenbeVoID);
        }

        /// <summary>
        /// Without an argument, up to 1000 stack entries are requested.
        /// </summary>
        public List<AudioFilesStack> GetAudioFilesOnStack(int qtFiles = 1000)
        {
            return SyncDataAccess.GetAudioFilesOnStack(qtFiles);
        }

        public List<AudioFilesStack> GetAudioFilesOnStack(int initialAudioFilesStackID, int qtFiles)
        {
            return SyncDataAccess.GetAudioFilesOnStack(initialAudioFilesStackID, qtFiles);
        }

        public FenbeVo GetFenbeVo()
        {
            return SyncDataAccess.GetFenbeVo();
        }

        public FenbeVo GetFenbeVo(int fenbeVoID)
        {
            return SyncDataAccess.GetFenbeVo(fenbeVoID);
        }

        public List<FenbeVo> GetFenbeVos()
        {
            return SyncDataAccess.GetFenbeVos();
        }

        public DataSet GetFenbeVosDs()
        {
            return SyncDataAccess.GetFenbeVosDs();
        }

        public FenbeVo GetFenbeVoFromParent(string name, string password)
        {
            return SyncDataAccess.GetFenbeVoFromParent(name, password);
        }

        public FenbeVo GetParentFenbeVo()
        {
            return SyncDataAccess.GetParentFenbeVo();
        }

        public FenbeVo GetParentFenbeVoFromLinkedServer()
        {
            return SyncDataAccess.GetParentFenbeVoFromLinkedServer();
        }

        public DateTime GetNextSyncScheduleDate()
        {
            return SyncDataAccess.GetNextSyncScheduleDate();
        }

        #endregion

        #region Logs

        public int SyncLogAudioFileStack(AudioFilesStack audioFilesStack, Exception exception)
        {
            return SyncDataAccess.SyncLogAudioFileStack(audioFilesStack, exception);
        }

        #endregion

        #region Infra da Sincronização

        /// <summary>
        /// True when at least one own FenbeVo (IsOwn = 1) has a DtRunSync value. Convert.ToBoolean
        /// turns a count such as 2 into true and 0 into false.
        /// </summary>
        public bool IsSyncActivated()
        {
            try
            {
                using (var dbConnection = CreateConnection(GetConnectionString()))
                {
                    dbConnection.Open();
                    var dbCommand = CreateCommand("SELECT COUNT(*) FROM FenbeVos WHERE IsOwn = 1 AND DtRunSync IS NOT NULL", dbConnection);

                    return Convert.ToBoolean(dbCommand.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                throw;
            }
        }

        #endregion

        #region LINKED SERVER

        #region User, Role

        public List<User> GetUsersFromLinkedServer(string username)
        {
            return SyncDataAccess.GetUsersFromLinkedServer(username);
        }

        public List<Role> GetRolesFromLinkedServer(string name)
        {
            return SyncDataAccess.GetRolesFromLinkedServer(name);
        }

        public bool AddUserOnLinkedServer(User user)
        {
            return SyncDataAccess.AddUserOnLinkedServer(user);
        }

        public bool UpdateUserOnLinkedServer(User user)
        {
            return SyncDataAccess.UpdateUserOnLinkedServer(user);
        }

        public bool CopyUsersToRolesOnLinkedServer(User user)
        {
            return SyncDataAccess.CopyUsersToRolesOnLinkedServer(user);
        }

        public bool AddRoleOnLinkedServer(Role role)
        {
            return SyncDataAccess.AddRoleOnLinkedServer(role);
        }

        public bool UpdateRoleOnLinkedServer(Role role)
        {
            return SyncDataAccess.UpdateRoleOnLinkedServer(role);
        }

        #endregion

        #region AppConfig

        /// <summary>
        /// Returns every column of the AppConfig rows of the instance's FenbeVoID as an open reader
        /// opened with CloseConnection, and the caller must close it to release the connection. Any
        /// failure returns null after logging.
        /// </summary>
        public IDataReader GetUserEventsOptions()
        {
            try
            {
                var dbConnection = CreateConnection(GetConnectionString());

                try
                {
                    // CloseDataReader runs before the new reader exists. The returned reader is
                    // not stored in _dr.
                    dbConnection.Open(); CloseDataReader();
                    var dbCommand = CreateCommand(@"SELECT * FROM AppConfig WHERE FenbeVoID = @FenbeVoID", dbConnection);

                    dbCommand.Parameters.AddWithValue("FenbeVoID", FenbeVoID);

                    return dbCommand.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    // The connection is disposed here because on failure there is no reader to
                    // close it. The rethrown exception is then logged by the outer catch, which
                    // returns null.
                    dbConnection.Dispose();
                    throw;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                return null;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
