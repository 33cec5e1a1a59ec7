/*
 * Carries one line's display data for a screen as plain get/set properties. It groups text fields,
 * three integer sort keys and references to ChannelStatus and Record values. Nothing here
 * computes, validates or orders anything, so each value reads back exactly as the caller set it.
 */
using MireRo.Web.Library;
using MireRo.Web.Library.Enumeradores;
using System;
using System.ComponentModel.DataAnnotations;

namespace MireRo.Domain.ViewModel
{
    public class ChannelVM
    {
        private int codigo;
        private string name;
        private string channelName;
        private string channelType;
        private string type;
        /// <summary>
        /// Duration and Phone are stored as strings, so whoever sets them decides the formatting,
        /// and nothing in this class parses them.
        /// </summary>
        private string duration;
        private string phone;
        /// <summary>
        /// The OrderBy fields are plain ints that default to 0. No sorting happens in this class,
        /// so any ordering depends on the numbers that callers assign.
        /// </summary>
        private int orderByName;
        private int orderByColor;
        private int orderByType;
        private ChannelStatus channelStatus;
        private Record record;


        public int Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }

        public string ChannelType
        {
            get { return channelType; }
            set { channelType = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        public int OrderByName
        {
            get { return orderByName; }
            set { orderByName = value; }
        }

        public int OrderByColor
        {
            get { return orderByColor; }
            set { orderByColor = value; }
        }

        public int OrderByType
        {
            get { return orderByType; }
            set { orderByType = value; }
        }

        public ChannelStatus ChannelStatus
        {
            get { return channelStatus; }
            set { channelStatus = value; }
        }

        public Record Record
        {
            get { return record; }
            set { record = value; }
        }
    }
}
