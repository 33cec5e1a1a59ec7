/*
 * Describes one queued audio file: where it is, where it should go, and which call and FenbeVoID
 * it belongs to.
 */
using System;

namespace MireRo.Entities
{
    public class AudioFilesStack
    {
        public int AudioFilesStackID { get; set; }

        public int FenbeVoID { get; set; }

        public int CallID { get; set; }

        public string FilePath { get; set; }

        public string TargetFilePath { get; set; }

        public DateTime DtCreated { get; set; }
    }
}
