/*
 * Declares a public enum, nested in the partial SyncDAL class, that gives each Sync procedure a
 * fixed numeric value.
 */
using System;
using System.Data.SqlClient;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    internal partial class SyncDAL : IDisposable
    {
        public enum Procedures
        {
            /// <summary>
            /// Values count up by one from zero, so SyncIndexCounters is 14; inserting or
            /// reordering members changes every value that follows.
            /// </summary>
            SyncCalls = 0,
            SyncCallsAccessRules,
            SyncChannels,
            SyncContacts,
            SyncControls,
            SyncControlsToPermissions,
            SyncMacs,
            SyncPermissions,
            SyncPermissionsToRoles,
            SyncProviders,
            SyncRoles,
            SyncUsers,
            SyncUsersToRoles,
            SyncAppConfig,
            SyncIndexCounters
        }
    }
}
