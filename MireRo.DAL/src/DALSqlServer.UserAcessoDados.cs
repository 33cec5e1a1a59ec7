/*
 * Creates or updates a SQL Server login and database user meant for reading data, then enables or
 * disables that login. A new login gets the db_datareader and db_denydatawriter roles and SELECT
 * on dbo.Relatorio_Ligacoes. It then gets an explicit DENY of SELECT, INSERT, UPDATE and DELETE on
 * every table listed in sys.tables. An existing login only has its password replaced. Names and
 * passwords go into the statement text through QuoteIdentifier and QuoteLiteral, not through
 * parameters. The method returns false when any step outside the per-table loop throws, or when at
 * least one per-table DENY failed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using MireRo.Driver.DataAccess;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        public bool AddUserAcessoDados(string userName, string userPassword, bool enabled)
        {
            try
            {
                using (dynamic conn = CreateConnection(GetConnectionString()))
                {
                    conn.Open();
                    // allDenied stays true unless one of the per-table DENY statements throws, and
                    // it is the return value when no other error occurs.
                    var allDenied = true;

                    // Verificar se já existe Login com esse username (Essa validação é a mesma para updates, já que update não permite alteração do username)
                    var query = "SELECT 1 FROM sys.server_principals WHERE TYPE = 'S' AND UPPER(LTRIM(RTRIM(name))) = UPPER(LTRIM(RTRIM(@userName)))";

                    // The lookup trims and upper-cases both sides and looks only at SQL logins
                    // (TYPE 'S'), so "Bob " and "bob" count as the same login; a null userName is
                    // sent as an empty string.
                    dynamic queryCommand = CreateCommand(query, conn);
                    queryCommand.Parameters.AddWithValue("@userName", userName ?? string.Empty);
                    bool loginAlreadyExists = queryCommand.ExecuteScalar() > 0;

                    // Only a login not found on the server goes through the full role, grant and
                    // deny setup.
                    if (!loginAlreadyExists)
                    {
                        // Cria Login
                        CreateCommand("CREATE LOGIN " + QuoteIdentifier(userName) + " WITH PASSWORD=N'" + QuoteLiteral(userPassword) + "', DEFAULT_DATABASE=[GravadorRamal], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF", conn).ExecuteNonQuery();

                        // Criar Usuário de DB
                        CreateCommand("CREATE USER " + QuoteIdentifier(userName) + " FOR LOGIN " + QuoteIdentifier(userName), conn).ExecuteNonQuery();
                        
                        // Role de select dados - Add login to the selected role
                        using (dynamic command = CreateCommand("sp_addrolemember", conn))
                        {
                            command.CommandType = CommandType.StoredProcedure;
                            command.Parameters.AddWithValue("rolename", "db_datareader");
                            // membername is passed as a stored procedure parameter value, so it
                            // takes the raw userName without bracket quoting.
                            command.Parameters.AddWithValue("membername", userName);
                            command.ExecuteNonQuery();
                        }

                        // Role de negar escrita de dados - Add login to the selected role
                        using (dynamic command = CreateCommand("sp_addrolemember", conn))
                        {
                            command.CommandType = CommandType.StoredProcedure;
                            command.Parameters.AddWithValue("rolename", "db_denydatawriter");
                            command.Parameters.AddWithValue("membername", userName);
                            command.ExecuteNonQuery();
                        }

                        // Setar Relatorio_Ligacoes com permissão de leitura
                        CreateCommand("GRANT SELECT ON OBJECT:: dbo.Relatorio_Ligacoes TO " + QuoteIdentifier(userName), conn).ExecuteNonQuery();
                        
                        // Remover acessos de todas tabelas (ler/escrever)
                        IDataReader tables = CreateCommand("SELECT name FROM sys.tables", conn).ExecuteReader();
                        try
                        {
                            while (tables.Read())
                            {
                                // A separate connection is opened and closed for each table row
                                // while the reader keeps conn busy; with 40 tables that means 40
                                // short-lived connections.
                                dynamic connLocal = CreateConnection(GetConnectionString());
                                // Conn Principal não pode estar ocupada para que o deny funcione
                                connLocal.Open();
                                try
                                {
                                    // tables[0] is the table name, and it is bracket-quoted like
                                    // the user name. A failed DENY is logged and only clears
                                    // allDenied, so the loop goes on with the remaining tables.
                                    CreateCommand("DENY SELECT, INSERT, UPDATE, DELETE ON OBJECT:: " + QuoteIdentifier(tables[0].ToString()) + " TO " + QuoteIdentifier(userName), connLocal).ExecuteNonQuery();
                                }
                                catch (System.Exception exc)
                                {
                                    MireRo.RecUtils.Logger.Error(exc, "DAL");
                                    allDenied = false;
                                }
                                connLocal.Close();
                            }
                        }
                        catch (System.Exception exc)
                        {
                        }
                        finally
                        {
                            // Closing the reader in finally frees conn again for the ALTER LOGIN
                            // statement that follows the branch.
                            tables.Close();
                        }
                    }
                    else
                    {
                        // For an existing login, roles, grants and denies are left as they are and
                        // only the password is set.
                        CreateCommand("ALTER LOGIN " + QuoteIdentifier(userName) + " WITH PASSWORD = N'" + QuoteLiteral(userPassword) + "'", conn).ExecuteNonQuery();
                    }

                    // This runs on both branches, so a call on an existing login also switches its
                    // enabled state to match the enabled argument.
                    CreateCommand("ALTER LOGIN " + QuoteIdentifier(userName) + " " + (enabled == true ? "ENABLE" : "DISABLE"), conn).ExecuteNonQuery();
                    
                    return allDenied;
                }
            }
            catch (System.Exception exc)
            {
                // Any failure outside the per-table loop is logged and turned into false rather
                // than thrown, so callers see the same result as for a partial DENY failure.
                MireRo.RecUtils.Logger.Error(exc, "DAL");
                return false;
            }
        }

        /// <summary>
        /// Wraps the name in brackets and doubles every "]", so a]b becomes [a]]b], and null
        /// becomes [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside N'...', for example O'Neil becomes
        /// O''Neil; the callers add the surrounding quotes.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
