/*
 * Holds an import's numeric ID and its Type as text, with no defaults or logic.
 */
using System;

namespace MireRo.Entities
{
    public class CtiImport
    {
        public int ID { get; set; }

        public string Type { get; set; }
    }
}
