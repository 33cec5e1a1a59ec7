using System.Windows.Forms;

namespace MireRo.RecServer
{
    public static class DataGridViewUtils
    {
        /// <summary>
        /// The text in the current row's cell of the named column ("" without a current row).
        /// </summary>
        public static string GetValueByColumnName(DataGridView grid, string columnName)
        {
            return grid.CurrentRow == null ? "" : System.Convert.ToString(grid.CurrentRow.Cells[columnName].Value);
        }
    }
}
