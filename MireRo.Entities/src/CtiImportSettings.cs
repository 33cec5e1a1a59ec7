/*
 * Holds the settings for one scheduled import of call records. It keeps the exchange and import it
 * belongs to, a connection string, file paths and names, the file and ticket now being read,
 * credentials, an active flag and the order in which files are taken. The constructor fills every
 * member, so a new instance never has a null string.
 */
using System;

namespace MireRo.Entities
{
    public class CtiImportSettings
    {
        /// <summary>
        /// Chooses the file attribute that input files are sorted by; the constructor picks Name.
        /// </summary>
        public enum EnumOrderFilesBy { Name, CreationTime, LastWriteTime, Date, None }

        public CtiImportSettings()
        {
            // The three IDs and PreservFor start at -1 rather than 0, so an instance never filled
            // in can be told apart.
            ID = -1;
            TelephoneExchangeID = -1;
            ImportID = -1;
            // Periodicity is a DateTime, not a TimeSpan, and starts at DateTime.MinValue.
            Periodicity = DateTime.MinValue;

            ConnectionString = string.Empty;
            AuxiliaryPath = string.Empty;
            CommandSafeRenameFile = string.Empty;
            Prefix = string.Empty;
            Select = string.Empty;
            CurrentFile = string.Empty;
            CurrentTicket = string.Empty;

            PreservFor = -1;
            User = string.Empty;
            Password = String.Empty;

            Active = false;

            OrderFilesBy = EnumOrderFilesBy.Name;
        }

        public int ID { get; set; }

        public int TelephoneExchangeID { get; set; }

        public int ImportID { get; set; }

        public DateTime Periodicity { get; set; }

        public string ConnectionString { get; set; }

        public string AuxiliaryPath { get; set; }

        public string CommandSafeRenameFile { get; set; }

        public string Prefix { get; set; }

        public string Select { get; set; }

        public string CurrentFile { get; set; }

        public string CurrentTicket { get; set; }

        public int PreservFor { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public bool Active { get; set; }

        public EnumOrderFilesBy OrderFilesBy { get; set; }
    }
}
