/*
 * Looks up one user row in the Users table and maps it into a User entity, either by username
 * alone or by a filter built from whichever fields of a sample User are set. Both methods open
 * their own connection for each call and map only the first row read. A NULL Email becomes an
 * empty string and a NULL notification flag becomes false. When no row matches they return null.
 * Any exception is logged under the "DAL" category and rethrown unchanged, so callers see the
 * original failure.
 */
#region Imports

using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using MireRo.Entities;
using System.Data.SqlClient;
using MireRo.Resources;
using MireRo.RecUtils;
using MireRo.Driver.DataAccess;

#endregion

namespace MireRo.DAL
{
    /// <summary>
    /// Classe de acesso a dados do SqlServer
    /// </summary>
    public partial class DALSqlServer: IDAL, IDisposable
    {
        #region Methods

        /// <summary>
        /// Obtêm o usuário de acordo com o nome de usuário
        /// </summary>
        /// <param name="username">Nome do Usuário</param>
        /// <returns>Entidade com os dados do usuário</returns>
        public User GetUser(string username)
        {
            try
            {
                // The connection is created and disposed within this call, so no connection state
                // is shared with the other methods of the class; GetConnectionString supplies the
                // target database.
                using (var connection = this.CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    // Query a ser enviada 
                    var command = this.CreateCommand("SELECT TOP 1 FenbeVoID, UserID, Name, Username, Password, Email, ReceberEmailNotificacao " +
                                                     " FROM Users WHERE LOWER(Username) = LOWER(@Username)", connection);
                    // Both sides of the comparison are lowered in SQL, so the match ignores letter
                    // case: a stored "Ana" is found for the input "ANA". When several rows match,
                    // TOP 1 without ORDER BY leaves the choice of row to the database.
                    command.Parameters.AddWithValue("Username", username);

                    // O comando retorna um IDataReader
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        // executa a leitura do registro retornado
                        if (reader.Read())
                        {
                            // preenche a classe de usuário com os atributos retornados
                            var user = new User
                            {
                                FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                                UserID = Convert.ToInt32(reader["UserID"]),
                                Name = reader["Name"].ToString(),
                                Username = reader["Username"].ToString(),
                                Password = reader["Password"].ToString(),
                                Email = reader["Email"] != DBNull.Value ? reader["Email"].ToString() : "",
                                ReceberEmailNotificacao = reader["ReceberEmailNotificacao"] != DBNull.Value ? Convert.ToBoolean(reader["ReceberEmailNotificacao"]) : false
                            };

                            // retorna o usuário
                            return user;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // The error is recorded and then rethrown with a bare throw, so the caller
                // receives the original exception and stack trace.
                throw;
            }

            // Reached only when the query ran but the reader found no row; the caller gets null
            // rather than an empty User.
            return null;
        }

        /// <summary>
        /// Obtêm o usuário de acordo com os filtros informados
        /// </summary>
        /// <param name="user">Entidade com os parâmetros de filtro</param>
        /// <returns>Entidade com os dados do usuário</returns>
        public User GetUser(User user)
        {
            // The base filter always restricts to the sample's FenbeVoID, so a sample left with
            // FenbeVoID 0 matches only rows stored with 0.
            var sb = new StringBuilder();
            // There is no TOP 1 here: when the filter matches several rows, only the first one
            // read is mapped and returned, in whatever order the database gives.
            sb.AppendLine("SELECT FenbeVoID, UserID, Name, Username, Password, Email, ReceberEmailNotificacao");
            sb.AppendLine("  FROM Users");
            sb.AppendLine(" WHERE FenbeVoID = @FenbeVoID");
            // 1 = 1 is always true and leaves the result unchanged; every optional condition below
            // is appended as a fragment that starts with AND.
            sb.AppendLine("   AND 1 = 1 ");

            try
            {
                using (var connection = this.CreateConnection(GetConnectionString()))
                {
                    connection.Open();

                    // Optional filters are added only for fields that carry a value: a UserID
                    // above zero, non-blank strings and a true notification flag. A false flag
                    // adds no filter, so it matches users with either setting. UserID is written
                    // into the text as a number, while the other fields use named parameters.
                    // Example: FenbeVoID 3, UserID 0 and Username "ana" give WHERE FenbeVoID =
                    // @FenbeVoID AND 1 = 1 AND UserName = @UserName.
                    if (user.UserID > 0) sb.AppendFormat(" AND UserID = {0} ", user.UserID);
                    if (!String.IsNullOrWhiteSpace(user.Name)) sb.Append(" AND Name = @Name ");
                    if (!String.IsNullOrWhiteSpace(user.Username)) sb.Append(" AND UserName = @UserName ");
                    if (!String.IsNullOrWhiteSpace(user.Password)) sb.Append(" AND Password = @Password ");
                    if (!String.IsNullOrWhiteSpace(user.Email)) sb.Append(" AND Email = @Email ");
                    if (user.ReceberEmailNotificacao) sb.Append(" AND (ReceberEmailNotificacao = 1) ");

                    // Query a ser enviada 
                    var command = this.CreateCommand(sb.ToString(), connection);
                    // Each parameter must be added under exactly the same condition as its clause
                    // above, because a clause without its parameter makes the query fail. The two
                    // blocks therefore have to be changed together. Name, Username, Password and
                    // Email use plain equality, with no LOWER as in the username lookup.
                    command.Parameters.AddWithValue("FenbeVoID", user.FenbeVoID);
                    if (!String.IsNullOrWhiteSpace(user.Name)) command.Parameters.AddWithValue("Name", user.Name);
                    if (!String.IsNullOrWhiteSpace(user.Username)) command.Parameters.AddWithValue("UserName", user.Username);
                    if (!String.IsNullOrWhiteSpace(user.Password)) command.Parameters.AddWithValue("Password", user.Password);
                    if (!String.IsNullOrWhiteSpace(user.Email)) command.Parameters.AddWithValue("Email", user.Email);

                    // O comando retorna um IDataReader
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        // executa a leitura do registro retornado
                        if (reader.Read())
                        {
                            // preenche a classe de usuário com os atributos retornados
                            var userResult = new User
                            {
                                FenbeVoID = Convert.ToInt32(reader["FenbeVoID"]),
                                UserID = Convert.ToInt32(reader["UserID"]),
                                Name = reader["Name"].ToString(),
                                Username = reader["Username"].ToString(),
                                Password = reader["Password"].ToString(),
                                Email = reader["Email"] != DBNull.Value ? reader["Email"].ToString() : "",
                                ReceberEmailNotificacao = reader["ReceberEmailNotificacao"] != DBNull.Value ? Convert.ToBoolean(reader["ReceberEmailNotificacao"]) : false
                            };

                            // retorna o usuário
                            return userResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DAL");
                // Logged and rethrown unchanged, as in the username lookup.
                throw;
            }

            // Null means no row satisfied the combined filter.
            return null;
        }

        #endregion
    }
}
