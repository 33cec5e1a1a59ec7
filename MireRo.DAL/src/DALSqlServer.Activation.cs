/*
 * Inserts one activation key into the Activation table through a parameterized command and reports
 * success as a boolean.
 */
using System;
using Microsoft;
using System.Data.SqlClient;
using System.Windows.Forms;
using MireRo.Entities;
using MireRo.Driver.DataAccess;
using MireRo.RecUtils;
using MireRo.ServerUtil;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL
    {
        public bool AddActivationKey(string activationKey)
        {
            using (dynamic cn = CreateConnection(GetConnectionString()))
            {
                cn.Open();
                dynamic cmd = CreateCommand("INSERT INTO [Activation] ( ActivationKey ) VALUES (@Key)", cn);
                cmd.Parameters.AddWithValue("Key", activationKey);

                // ExecuteNonQuery gives the affected row count, so one inserted row converts to
                // true and zero to false; failures throw, since nothing here catches them.
                return Convert.ToBoolean(cmd.ExecuteNonQuery());
            }

        }
    }
}
