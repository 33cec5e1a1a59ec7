/*
 * Supplies fixed colours for grid cells and status text. Each getter parses an HTML hex string
 * with ColorTranslator on every read instead of storing a Color.
 */
using System.Drawing;

namespace MireRo.Resources
{
    public class Colors
    {
        /// <summary>
        /// Values use #RRGGBB form. For example, #F9F9F9 gives red, green and blue of 249 each, at
        /// full opacity, so alternate rows sit just off the white default below.
        /// </summary>
        public static Color AlternatingRowsDefaultCellStyleBackColor { get { return ColorTranslator.FromHtml("#F9F9F9"); } }
        public static Color DefaultCellStyleBackColor { get { return ColorTranslator.FromHtml("#FFFFFF"); } }
        public static Color DefaultCellStyleForeColor { get { return ColorTranslator.FromHtml("#000000"); } }
        public static Color DefaultCellStyleSelectionBackColor { get { return ColorTranslator.FromHtml("#CCCCCC"); } }
        public static Color DefaultCellStyleSelectionForeColor { get { return ColorTranslator.FromHtml("#000000"); } }
        public static Color DefaultStatusColorfulText { get { return ColorTranslator.FromHtml("#9CD129"); } }
    }
}
