/*
 * Records one logged sync action for a recording server: which table, what action and description,
 * when it happened, and an ID kept beside its own SyncLogID.
 */
namespace MireRo.Entities
{
    using System;

    public class SyncLog
    {
        int _syncLogId;
        int _fenbeVoId;
        /// <summary>
        /// ID is a second integer next to SyncLogID. Apart from the server, it and TableSource are
        /// the only pointers this record holds.
        /// </summary>
        int _id;
        string _tableSource;
        string _action;
        string _description;
        /// <summary>
        /// DateTime.MinValue until set.
        /// </summary>
        DateTime _date;

        public int SyncLogID
        {
            get { return _syncLogId; }
            set { _syncLogId = value; }
        }

        public int FenbeVoID
        {
            get { return _fenbeVoId; }
            set { _fenbeVoId = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string TableSource
        {
            get { return _tableSource; }
            set { _tableSource = value; }
        }

        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }
    }
}
