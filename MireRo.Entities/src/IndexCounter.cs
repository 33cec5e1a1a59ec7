/*
 * Stores an int Value for each TableName and FenbeVoID, plus when it was last updated, with no
 * logic.
 */
using System;

namespace MireRo.Entities
{
    public class IndexCounter
    {
        public int ID { get; set; }
        public int FenbeVoID { get; set; }
        public string TableName { get; set; }
        public int Value { get; set; }
        public DateTime DtRunUpdated { get; set; }
    }
}
