namespace MireRo.DAL {
    using System;

    using MireRo.Entities;
    using MireRo.Driver.DataAccess;
    using MireRo.ServerUtil;
    using MireRo.Resources;
    using MireRo.RecUtils;
    using SqlCom = System.Data.SqlClient.SqlCommand;

    /// <summary>
    /// Implementação de uma Dal compativel com SQLServer.
    /// </summary>
    public partial class DALSqlServer: IDAL, IDisposable {

        /// <summary>
        /// Método que adiciona o Usuário no banco.
        /// </summary>
        /// <param name="name">nome do user</param>
        /// <param name="userName">user name</param>
        /// <param name="password">senha</param>
        /// <param name="email">email para envio de mensagem</param>
        /// <param name="receberEmailNotificacao">se deseja receber email de notificacao</param>
        /// <returns></returns>
        public bool AddUser(string name, string userName, string password, string email="", bool receberEmailNotificacao=false) {
            bool ret = false;

            try {
                using (var conn = CreateConnection(GetConnectionString())) {
                    conn.Open();
                    string sql;

                    dynamic cmd;

                    if (!this._useDataBaseCompact) {
                        sql = "INSERT INTO Users" +
                            " ( FenbeVoID, Name, UserName, [Password], Email, ReceberEmailNotificacao )" +
                            " VALUES ( @FenbeVoID, @Name, @UserName, @Password, @Email, @ReceberEmailNotificacao )";

                        cmd = CreateCommand(sql, conn);

                        cmd.Parameters.AddWithValue("Name", name);
                        cmd.Parameters.AddWithValue("UserName", userName);
                        cmd.Parameters.AddWithValue("Password", password);
                        cmd.Parameters.AddWithValue("Email", email);
                        cmd.Parameters.AddWithValue("ReceberEmailNotificacao", receberEmailNotificacao);
                        cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);

                    } else {
                        // Acessar o pg de login na seção e dps de alterado dados pessoais como sql compact não tem 
                        // auto increment, no campo userID apenas armazena o ultimo id inserido.
                        // O vinculo da seção com usuario é o campo userId.

                        sql = "INSERT INTO Users" +
                            " ( FenbeVoID, Name, UserName, [Password], Email, ReceberEmailNotificacao, UserID )" +
                            " VALUES ( @FenbeVoID, @Name, @UserName, @Password, @Email, @ReceberEmailNotificacao, @UserID )";

                        string sqlMax = "SELECT MAX(UserID) + 1 FROM Users";

                        cmd = CreateCommand(sqlMax, conn);

                        dynamic numUserID;

                        try {
                            numUserID = Convert.ToInt32(cmd.ExecuteScalar());
                        } catch (Exception) {
                            numUserID = 1;
                        }

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();

                        cmd.Parameters.AddWithValue("Name", name);
                        cmd.Parameters.AddWithValue("UserName", userName);
                        cmd.Parameters.AddWithValue("Password", password);
                        cmd.Parameters.AddWithValue("Email", email);
                        cmd.Parameters.AddWithValue("ReceberEmailNotificacao", receberEmailNotificacao);
                        cmd.Parameters.AddWithValue("FenbeVoID", this.FenbeVoID);
                        cmd.Parameters.AddWithValue("UserID", numUserID);
                    }                        

                    ret = Convert.ToBoolean(cmd.ExecuteNonQuery());
                }
            }
            catch (Exception ex) {
                Logger.Error(ex, "DAL");

                throw;
            }

            return ret;
        }
    }
}
