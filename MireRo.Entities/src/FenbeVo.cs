/*
 * Holds one recording server's connection details, its place in the server hierarchy and its sync
 * schedule. Defaults sit on the fields, so a new instance already has the two port numbers, both
 * flags false and FenbeVoID -1. The two dates stay DateTime.MinValue until assigned.
 */
using System;

namespace MireRo.Entities
{
    public class FenbeVo
    {
        int _FenbeVoID = -1;
        string _Name;
        string _Password;
        string _Address;
        /// <summary>
        /// These port numbers are only starting values. Any int can be set, with no check against
        /// the range 0 through 65535.
        /// </summary>
        int _DatabasePort   = 1433;
        int _MgServicePort  = 7778;
        bool _IsParent      = false;
        bool _IsOwn         = false;
        /// <summary>
        /// ScheduleType is a free-form string and ScheduleValue a short, and nothing here ties the
        /// value's meaning to the type.
        /// </summary>
        string _ScheduleType;
        short _ScheduleValue;
        /// <summary>
        /// DtRunSync is only stored; nothing here works it out from the schedule fields.
        /// </summary>
        DateTime _DtRunSync;
        DateTime _DtCreated;

        public int FenbeVoID
        {
            get { return _FenbeVoID; }
            set { _FenbeVoID = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        public int DatabasePort
        {
            get { return _DatabasePort; }
            set { _DatabasePort = value; }
        }

        public int MgServicePort
        {
            get { return _MgServicePort; }
            set { _MgServicePort = value; }
        }

        public bool IsParent
        {
            get { return _IsParent; }
            set { _IsParent = value; }
        }

        public bool IsOwn
        {
            get { return _IsOwn; }
            set { _IsOwn = value; }
        }

        public string ScheduleType
        {
            get { return _ScheduleType; }
            set { _ScheduleType = value; }
        }

        public short ScheduleValue
        {
            get { return _ScheduleValue; }
            set { _ScheduleValue = value; }
        }

        public DateTime DtRunSync
        {
            get { return _DtRunSync; }
            set { _DtRunSync = value; }
        }

        public DateTime DtCreated
        {
            get { return _DtCreated; }
            set { _DtCreated = value; }
        }

    }
}
