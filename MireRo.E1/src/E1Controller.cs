/*
 * The recording server's E1 controller: drives the E1 cards through BrabevanLibAL with the E1
 * providers (one a card) and channels of the database, and for each call the cards report keeps a
 * call row: inserted when the call begins (caller id, call type, the wave file the library
 * records), completed when it ends. Messages of the library go on to the main window (OnMessage).
 */
using System;
using System.Collections.Generic;
using MireRo.DAL;
using MireRo.E1.BrabevanLib;
using MireRo.Entities;
using MireRo.RecUtils;
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.E1
{
    public class E1Controller : IE1Controller
    {
        private const short ChannelsByCard = 30;

        private readonly DALSqlServer _dataAccess = new DALSqlServer();
        private readonly BrabevanLibAL _brabevanLib;
        private bool _e1AlarmEnabled = true;

        public E1Controller()
        {
            AudiosBasePath = _dataAccess.GetE1ConfigAudioBasePath();
            if (string.IsNullOrEmpty(AudiosBasePath)) AudiosBasePath = _dataAccess.GetAppConfig(true)?.AudioFilesBasePath;
            AudioRecordFormat = _dataAccess.GetE1ConfigAudioRecordFormat();
            StartRecordWhenAppOpens = _dataAccess.GetE1ConfigStartRecordWhenAppOpens();
            _brabevanLib = new BrabevanLibAL(AudiosBasePath);
            _brabevanLib.OnMessage += (type, parameter) => OnMessage?.Invoke(type, parameter);
            _brabevanLib.OnError += (type, parameter) => Logger.Error(Convert.ToString(parameter), "E1");
            _brabevanLib.OnChannelsReady += channels => OnChannelsReady?.Invoke(channels);
            _brabevanLib.OnCallBegins += CallBegins;
            _brabevanLib.OnCallEnds += CallEnds;
        }

        public bool E1CardsConnected
        {
            get { return _brabevanLib.E1CardsConnected; }
        }

        public bool IsRecording
        {
            get { return _brabevanLib.IsRecording; }
        }

        public int RecordMinimumTime
        {
            get { return _dataAccess.GetAppConfig(true)?.MinimumTimePerRecord ?? 0; }
        }

        /// <summary>
        /// The cards' alarm mode: automatic when enabled, else manual.
        /// </summary>
        public bool E1AlarmEnabled
        {
            get { return _e1AlarmEnabled; }
            set
            {
                _e1AlarmEnabled = value;
                if (value) _brabevanLib.SetAlarmModeToAutomatic();
                else _brabevanLib.SetAlarmModeToManual();
            }
        }

        public bool StartRecordWhenAppOpens { get; set; }
        public string AudiosBasePath { get; set; }
        public string AudioRecordFormat { get; set; }

        public event E1ChannelsEventHandler OnChannelsReady;
        public event MireRo.RecUtils.CommandEventHandler OnMessage;
        public event SimpleEventHandler OnCall;

        /// <summary>
        /// Gives the library each card's protocol from its E1 provider.
        /// </summary>
        public void LoadCardsInfo()
        {
            foreach (var provider in GetE1Providers())
                _brabevanLib.SetE1Protocol(provider.ProviderNumber, provider.Protocol);
        }

        public IList<Provider> GetE1Providers()
        {
            return _dataAccess.GetE1Providers();
        }

        public IList<Channel> GetE1Channels()
        {
            return _dataAccess.GetE1Channels();
        }

        public string GetE1Protocol(short card)
        {
            return _brabevanLib.GetE1Protocol(card);
        }

        /// <summary>
        /// Connects the cards with their protocols and names their channels from the database.
        /// </summary>
        public void StartE1Cards()
        {
            LoadCardsInfo();
            if (!_brabevanLib.ConnectE1Cards()) return;
            if (!string.IsNullOrEmpty(AudioRecordFormat)) SetRecordFormat(AudioRecordFormat);
            _brabevanLib.UpdateChannels(GetE1Channels());
        }

        public void StopE1Cards()
        {
            _brabevanLib.DisconnectE1Cards();
        }

        public void StartRecording()
        {
            _brabevanLib.StartRecording();
        }

        public void StopRecording()
        {
            _brabevanLib.StopRecording();
        }

        /// <summary>
        /// Inserts the new providers (ProviderID 0) with their card's channels and updates the
        /// others and the channels given.
        /// </summary>
        public void SaveE1Providers(IList<Provider> providers, IList<Channel> channels)
        {
            foreach (var provider in providers)
            {
                _brabevanLib.SetE1Protocol(provider.ProviderNumber, provider.Protocol);
                if (provider.ProviderID != 0)
                {
                    _dataAccess.UpdateAudioProviderE1(provider);
                    continue;
                }
                _dataAccess.InsertE1AudioProvider(provider);
                for (var channel = 1; channel <= ChannelsByCard; channel++)
                {
                    var number = (short)((provider.ProviderNumber - 1) * ChannelsByCard + channel);
                    _dataAccess.InsertChannel(provider.ProviderNumber, number, "Canal " + number, true, "E1");
                }
            }
            foreach (var channel in channels)
                _dataAccess.UpdateE1Channel(channel);
            _brabevanLib.UpdateChannels(GetE1Channels());
        }

        public void SaveE1Config()
        {
            _dataAccess.SaveE1AudiosBasePath(AudiosBasePath);
            _dataAccess.SaveE1ConfigAudioRecordFormat(AudioRecordFormat);
            _dataAccess.SaveE1ConfigStartRecordWhenAppOpens(StartRecordWhenAppOpens);
        }

        public void SetRecordFormat(string format)
        {
            AudioRecordFormat = format;
            _brabevanLib.SetRecordFormat((BrabevanLibAL.RecordFormat)Enum.Parse(typeof(BrabevanLibAL.RecordFormat), format));
        }

        public void SetAudiosBasePath(string path)
        {
            AudiosBasePath = path;
            _brabevanLib.AudiosBasePath = path;
        }

        private void CallBegins(IE1Channel channel)
        {
            _dataAccess.InsertCall(channel.ID, channel.CallerID, channel.CallType, channel.BinaDate, channel.CallBeginDate, channel.AudioFilepath);
            OnCall?.Invoke();
        }

        /// <summary>
        /// Completes the row of a call that began; the channel is then ready for its next call.
        /// </summary>
        private void CallEnds(IE1Channel channel)
        {
            if (channel.CallBeginDate == DateTime.MinValue) return;
            _dataAccess.UpdateCall(channel.ID, channel.CallEndDate == DateTime.MinValue ? DateTime.Now : channel.CallEndDate, true, (CallType)channel.CallType);
            channel.ResetPropertiesForNewCall();
            OnCall?.Invoke();
        }
    }
}
