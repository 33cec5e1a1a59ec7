/*
 * Describes one field in an import's ticket layout. It gives the field's order and where to find
 * it in a record: by Position and Length, by a Csv value or by an XmlNode.
 */
using System;

namespace MireRo.Entities
{
    public class CtiTicketField
    {
        public int ID { get; set; }

        public int ImportID { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public string ComputedField { get; set; }

        public string Name { get; set; }

        public string Csv { get; set; }

        public int FieldOrder { get; set; }

        public int Position { get; set; }

        public int Length { get; set; }

        public string XmlNode { get; set; }
    }
}
