/*
 * Produces T-SQL text for a SQL Server view over dbo.Calls: one member builds a statement that
 * drops the view if it exists, the other builds its CREATE VIEW. The drop text runs before the
 * create so the create does not fail on an existing view.
 */
using System.Text;

namespace MireRo.DAL {
    /// <summary>
    /// Classe estática preparada para lançar vistas de dados além das tabelas já utilizadas pelo sistema default SQLiteDB.sdf
    /// </summary>
    public static class InstallerViews {
        public static string DropViews( Views view ) {
            // The enum value formats as its name, so Views.Relatorio_Ligacoes yields "IF OBJECT_ID
            // ('Relatorio_Ligacoes') IS NOT NULL DROP VIEW Relatorio_Ligacoes", unbracketed and
            // without a schema.
            return string.Format( "IF OBJECT_ID ('{0}') IS NOT NULL DROP VIEW {0}", view );
        }

        /// <summary>
        /// Each member name must match a created view's name exactly, since DropViews uses the name
        /// verbatim.
        /// </summary>
        public enum Views { Relatorio_Ligacoes };

        public static string RelatorioLigacoes {
            get {
                var sbNew = new StringBuilder();
                sbNew.AppendLine( " CREATE VIEW [dbo].[Relatorio_Ligacoes] " );
                sbNew.AppendLine( " AS " );
                // Style 103 renders dd/mm/yyyy and style 108 renders hh:mi:ss.
                sbNew.AppendLine( " SELECT        CallID AS ID, ProviderName AS Gravador, ChannelName AS [Canal/Ramal], CONVERT(VARCHAR, DtBegin, 103) AS [Data Início Ligação], CONVERT(VARCHAR, DtBegin, 108) AS [Hora Início Ligação], " );
                // For Duração, DtEnd - DtBegin is shown as hh:mi:ss, so 10:00:00 to 10:05:30 gives
                // 00:05:30.
                sbNew.AppendLine( " \t\t\t\tCONVERT(VARCHAR, DtEnd, 103) AS [Data Fim Ligação], CONVERT(VARCHAR, DtEnd, 108) AS [Hora Fim Ligação], CONVERT(varchar, DtEnd - DtBegin, 108)  " );
                // Any Outgoing value other than 1 or 0, including NULL, maps to 'N/D'.
                sbNew.AppendLine( "                          AS Duração, (CASE Outgoing WHEN 1 THEN 'Sainte' WHEN 0 THEN 'Entrante' ELSE 'N/D' END) AS Tipo, Dtmf AS Número, ISNULL(LTRIM(RTRIM(Note)), '')  " );
                sbNew.AppendLine( "                          AS Observação, ISNULL(FilePath, '') AS [Caminho do Áudio] " );
                sbNew.AppendLine( " FROM            dbo.Calls " );

                return sbNew.ToString();
            }
        }
    }
}
