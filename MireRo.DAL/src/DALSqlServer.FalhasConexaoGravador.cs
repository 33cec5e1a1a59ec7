/*
 * Reads connection-failure entries from the SyncLogs table for a date range and returns them as a
 * per-description summary, a detail list, or both linked together. Each query method widens a
 * midnight end date to the end of that day, builds its SQL, and loads the rows into a new DataSet
 * over its own connection. The combined method calls the summary and detail queries in turn and
 * links their tables by description. It then returns either the linked DataSet or a plain-text
 * report built from it. A separate method turns the notification e-mail rows into one
 * comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Text;
using System.Linq;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.ServerUtil;
using MireRo.RecUtils;
using System.Data.SqlServerCe;

namespace MireRo.DAL
{
    public partial class DALSqlServer : IDAL, IDisposable
    {
        #region Treinamentos e Monitores com Falhas
        /// <summary>
        /// Counts the SyncLogs rows tagged 'Eventos-Falha-Conexao' in the range, grouped by the
        /// part of Description before its first hyphen, and loads them into a table named
        /// "Sintético".
        /// </summary>
        public DataSet GetFalhasConexaoGravadorSintetico(DateTime dtToFilterInicial, DateTime dtToFilterFinal)
        {
            try
            {
                // A start time of exactly midnight is left at midnight, since adding zero hours,
                // minutes and seconds changes nothing.
                if (dtToFilterInicial.TimeOfDay.TotalSeconds == 0)
                    dtToFilterInicial = dtToFilterInicial.Date.AddHours(0).AddMinutes(0).AddSeconds(0);

                // An end value at midnight means the whole day, so it becomes 23:59:59 of the same
                // date; an end value with any time part is kept as given.
                if (dtToFilterFinal.TimeOfDay.TotalSeconds == 0)
                    dtToFilterFinal = dtToFilterFinal.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

                StringBuilder sqlComando = new StringBuilder();
                sqlComando.AppendLine(" SELECT SUBSTRING(Description, 0, CHARINDEX('-', Description, 0)) AS Description, COUNT(*) AS Total ");
                sqlComando.AppendLine(" FROM SyncLogs ");
                // Both bounds are written as text in yyyy-MM-dd HH:mm:ss form, and BETWEEN
                // includes both ends.
                sqlComando.AppendLine(string.Format(" WHERE TableSource = 'Eventos-Falha-Conexao' AND Date BETWEEN '{0}' AND '{1}'", dtToFilterInicial.ToString("yyyy-MM-dd HH:mm:ss"), dtToFilterFinal.ToString("yyyy-MM-dd HH:mm:ss")));
                sqlComando.AppendLine(" GROUP BY SUBSTRING(Description, 0, CHARINDEX('-', Description, 0)) ");
                sqlComando.AppendLine(" ORDER BY SUBSTRING(Description, 0, CHARINDEX('-', Description, 0)) ");

                DataSet CDados = new DataSet();
                using (var _dbMondCnx = CreateConnection(GetConnectionString(null)))
                {
                    _dbMondCnx.Open();
                    // The reader closes the connection once Load has read it through, and the
                    // using block disposes the connection in any case.
                    CDados.Load(CreateCommand(sqlComando.ToString(), _dbMondCnx).ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "Sintético");
                }
                return CDados;
            }
            catch (Exception ex)
            {
                // Logs only the message, then rethrows the original exception so callers still see
                // the failure.
                Logger.SaveLog(ex.Message, "DataSetGetFalhasConexaoGravadorSintetico");
                throw;
            }

        }

        /// <summary>
        /// Lists each matching log row, splitting Description at the first hyphen into the
        /// description prefix and up to 20 characters after it, returned as a text column named
        /// Date, in a table named "Analítico".
        /// </summary>
        public DataSet GetFalhasConexaoGravadorAnalitico(DateTime dtToFilterInicial, DateTime dtToFilterFinal)
        {
            try
            {
                if (dtToFilterInicial.TimeOfDay.TotalSeconds == 0)
                    dtToFilterInicial = dtToFilterInicial.Date.AddHours(0).AddMinutes(0).AddSeconds(0);

                if (dtToFilterFinal.TimeOfDay.TotalSeconds == 0)
                    dtToFilterFinal = dtToFilterFinal.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

                string sqlComando = string.Format(
                                                "SELECT SUBSTRING(Description, 0, CHARINDEX('-', Description, 0)) AS Description, SUBSTRING(Description, CHARINDEX('-', Description, 0) + 1, 20) AS Date" +
                                                 " FROM SyncLogs WHERE TableSource = 'Eventos-Falha-Conexao'" +
                                                 " AND Date BETWEEN '{0}' AND '{1}' ORDER BY Description, Date",
                                    dtToFilterInicial.ToString("yyyy-MM-dd HH:mm:ss"),
                                    dtToFilterFinal.ToString("yyyy-MM-dd HH:mm:ss")
                                );

                DataSet CDados = new DataSet();
                using (var _dbMondCnx = CreateConnection(GetConnectionString(null)))
                {
                    _dbMondCnx.Open();
                    CDados.Load(CreateCommand(sqlComando.ToString(), _dbMondCnx).ExecuteReader(CommandBehavior.CloseConnection), LoadOption.PreserveChanges, "Analítico");
                }
                return CDados;
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message,"GetFalhasConexaoGravadorAnalitico");
                throw;
            }
        }

        /// <summary>
        /// Combines the summary and detail results. It returns the linked DataSet when retDataSet
        /// is true, and a text report when it is false.
        /// </summary>
        public object GetFalhasConexaoGravadorSinteticoRelateToAnalitico(DateTime dtToFilterInicial, DateTime dtToFilterFinal, bool retDataSet = true)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Copy detaches each table from the DataSet that the query returned, because a
                // DataTable can belong to only one DataSet.
                DataTable dtSintetico = GetFalhasConexaoGravadorSintetico(dtToFilterInicial, dtToFilterFinal).Tables[0].Copy();
                DataTable dtAnalitico = GetFalhasConexaoGravadorAnalitico(dtToFilterInicial, dtToFilterFinal).Tables[0].Copy();

                DataSet dsRelacionado = new DataSet();
                dsRelacionado.Tables.Clear();
                dsRelacionado.Tables.Add(dtSintetico);
                dsRelacionado.Tables.Add(dtAnalitico);

                // Links the first columns of the two tables, both holding the description prefix;
                // with createConstraints false, no unique key is forced on the summary table.
                DataRelation dRel = new DataRelation("Detalhes", dsRelacionado.Tables[0].Columns[0], dsRelacionado.Tables[1].Columns[0], false);
                dsRelacionado.Relations.Add(dRel);

                if (!retDataSet)
                {
                    int TotalFalhasConexoes = 0;
                    // For each description, the report prints its total and then the dates of its
                    // detail rows found through the relation. For example, totals of 3 and 2 give
                    // a final line of 5.
                    foreach (DataRow drPai in dtSintetico.Rows)
                    {
                        TotalFalhasConexoes += Convert.ToInt32(drPai["Total"]);
                        sb.AppendLine("Descrição: " + drPai["Description"].ToString() + "      Total:" + drPai["Total"].ToString());
                        sb.AppendLine("-------------------------------------------------------------------------------------------------------------------");
                        sb.AppendLine("Data(s) da(s) ocorrência(s):");
                        foreach (System.Data.DataRow drFilho in drPai.GetChildRows(dRel))
                        {
                            sb.AppendLine("  " + drFilho["Date"]);
                        }

                        sb.AppendLine("");
                        sb.AppendLine("");
                    }

                    sb.AppendLine("");
                    sb.AppendLine("-------------------------------------------------------------------------------------------------------------------");
                    sb.AppendLine("Total de falhas de conexões: " + TotalFalhasConexoes.ToString());

                    return sb.ToString();
                }
                else
                {
                    return dsRelacionado;
                }

            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message,"GetFalhasConexaoGravadorSinteticoToAnalitico");
                throw;
            }
        }

        /// <summary>
        /// Reads the notification e-mail rows and joins their Email values with commas, for example
        /// "a@x,b@y"; it returns an empty string when no row is found.
        /// </summary>
        public string GetEmailRecebimentoNotificacoesComSeparador()
        {
            try
            {
                string separador = ",";
                List<string> ListaEmails = new List<string>();
                foreach (DataRow vLinha in GetEmailRecebimentoNotificacoes("").Tables[0].Rows)
                {
                    ListaEmails.Add(vLinha["Email"].ToString());
                }

                return ListaEmails.Count > 0 ? string.Join(separador, ListaEmails.ToArray()) : string.Empty;
            }
            catch (Exception ex)
            {
                Logger.SaveLog(ex.Message, "GetEmailRecebimentoNotificacoesComSeparador");
                // Records the failure twice, once as a plain message and once with the full
                // exception, before rethrowing.
                Logger.Error(ex, "GetEmailRecebimentoNotificacoesComSeparador");
                throw;
            }
        }

        #endregion
    }
}
