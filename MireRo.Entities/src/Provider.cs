/*
 * Describes one recording hardware provider tied to a recording server by FenbeVoID: who it is,
 * its model and protocol, its network address settings, an active flag and its list of channels.
 * Every member is a plain field behind a get/set property with no checks. Any value, including
 * null or one out of range, is stored exactly as given.
 */
using System;
using System.Collections.Generic;

namespace MireRo.Entities
{
    public class Provider
    {
        int _fenbeVoId;
        int _providerId;
        /// <summary>
        /// A short, so provider numbers can only run from -32768 through 32767, and a wider value
        /// must be cast before it can be assigned.
        /// </summary>
        short _providerNumber;
        string _name;
        string _model;
        string _protocol;
        string _ip;
        int _port;
        string _mask;
        string _gateway;
        string _mac;
        /// <summary>
        /// Stays DateTime.MinValue until assigned.
        /// </summary>
        DateTime _date;
        bool _active;
        IList<Channel> _channels;

        public int FenbeVoID
        {
            get { return _fenbeVoId; }
            set { _fenbeVoId = value; }
        }

        public int ProviderID
        {
            get { return _providerId; }
            set { _providerId = value; }
        }

        public short ProviderNumber
        {
            get { return _providerNumber; }
            set { _providerNumber = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public string Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }

        public string Mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        /// <summary>
        /// Null until assigned. The setter keeps the caller's list reference, so later changes made
        /// through that list also show through this property.
        /// </summary>
        public IList<Channel> Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }
    }
}
