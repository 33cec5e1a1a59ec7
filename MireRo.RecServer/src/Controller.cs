/*
 * The recording server's controller: loads the recorders (providers) of the database, connects
 * them, and for each call their channels report writes the audio to a wave file under the audio
 * base path, in the directory tree AppConfig names, and keeps the call row's file path. It also
 * passes messages and statuses on to the main window (IApplication) and to the log socket's client,
 * sends the alert e-mails and converts finished calls to mp3 with lame.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MireRo.DAL;
using MireRo.Driver;
using MireRo.Driver.Extensions;
using MireRo.Driver.Interfaces;
using MireRo.RecServer.Extensions;
using MireRo.RecServer.Interfaces;
using MireRo.RecServer.Socket;
using MireRo.RecUtils;
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.RecServer
{
    public class Controller : IController
    {
        private const int WavHeaderSize = 44;

        private readonly IApplication _application;
        private readonly DALSqlServer _dataAccess = new DALSqlServer();
        private readonly Dictionary<int, CancellationTokenSource> _recordings = new Dictionary<int, CancellationTokenSource>();
        /// <summary>
        /// The open audio file of each channel in a call, and the last file of each channel (a call
        /// that CallBegin continues goes on in it).
        /// </summary>
        private readonly Dictionary<IAudioChannel, FileStream> _files = new Dictionary<IAudioChannel, FileStream>();
        private readonly Dictionary<IAudioChannel, string> _lastFiles = new Dictionary<IAudioChannel, string>();
        private readonly Dictionary<IAudioChannel, ChannelEvents> _callStatuses = new Dictionary<IAudioChannel, ChannelEvents>();
        private string _audioFilesBasePath;
        private SocketAccess _socket;
        private CancellationTokenSource _converting;
        private CancellationTokenSource _normalizing;

        public Controller(IApplication application)
        {
            _application = application;
            ProvidersList = new List<IAudioProvider>();
            LoadProvidersList();
        }

        public bool IsRecording { get; private set; }

        /// <summary>
        /// Recording has been stopped but some channels' calls are still being closed.
        /// </summary>
        public bool IsStoppingRecording
        {
            get { return !IsRecording && _files.Count > 0; }
        }

        public bool HasNewProvider { get; set; }
        public bool IsDriveFail { get; set; }

        public string AudioFilesBasePath
        {
            set { _audioFilesBasePath = value; }
        }

        public List<IAudioProvider> ProvidersList { get; private set; }
        public int _ClickManualConnect { get; set; }
        public int _ClickManualDisconnect { get; set; }
        public Email SendGet { get; set; }

        public event SimpleEventHandler OnCall;
        public event ChannelDtmfEventHandler OnDtmf;
        public event ChannelDtmfEventHandler OnStatusChanged;
        public event MessageEventHandler OnMessage;

        #region Providers

        /// <summary>
        /// Creates, loads and subscribes to each active recorder of the database; with
        /// onlyOnesNotLoaded the ones already in the list are kept as they are.
        /// </summary>
        public void LoadProvidersList(bool onlyOnesNotLoaded = false)
        {
            if (!onlyOnesNotLoaded) ProvidersList = new List<IAudioProvider>();
            var providers = new DataTable();
            providers.Load(_dataAccess.GetAudioProviders());
            foreach (DataRow row in providers.Rows)
            {
                var providerId = Convert.ToInt32(row["ProviderID"]);
                if (ProvidersList.Any(p => p.ProviderID == providerId)) continue;
                var model = (AudioProviderModel)Enum.Parse(typeof(AudioProviderModel), row["Model"].ToString());
                var provider = model.NewProviderByModel();
                provider.Load(Convert.ToInt32(row["FenbeVoID"]), providerId, row["IP"].ToString(), Convert.ToInt32(row["Port"]), row["Name"].ToString(), model, row["Mask"].ToString(), row["Gateway"].ToString(), row["Mac"].ToString(), 10);
                provider.OnMessage += Message;
                provider.OnConnected += ProviderOnConnected;
                provider.OnDisconnected += (p, o) => _application.UpdateProviderStatus(p.IP, false);
                provider.OnLostConnection += ProviderOnLostConnection;
                provider.OnReconnect += (p, o) => Message(o as string);
                provider.OnCantConnect += (p, o) => CantConnectSendMail(p);
                foreach (var channel in provider)
                {
                    channel.OnConnect += ChannelOnConnect;
                    channel.OnData += ChannelOnData;
                    channel.OnDisconnect += ChannelOnDisconnect;
                    channel.OnStatusChanged += c => OnStatusChanged?.Invoke(c, c.Dtmf);
                    channel.OnStatusChanged += ChannelOnStatusChanged;
                    channel.OnDtmf += (c, dtmf) => OnDtmf?.Invoke(c, dtmf);
                }
                ProvidersList.Add(provider);
            }
        }

        public void LoadNewProviders()
        {
            LoadProvidersList(true);
            HasNewProvider = false;
            if (IsRecording) BeginRecord();
        }

        public void Reload(IAudioProvider provider)
        {
            provider.ReloadChannels();
            provider.UpdateAppConfig(this, EventArgs.Empty);
        }

        /// <summary>
        /// Connects every recorder, or the one given, that is not recording yet.
        /// </summary>
        public void BeginRecord(int providerId = -1)
        {
            foreach (var provider in ProvidersList.Where(p => providerId == -1 || p.ProviderID == providerId))
            {
                if (_recordings.ContainsKey(provider.ProviderID)) continue;
                var recording = _recordings[provider.ProviderID] = new CancellationTokenSource();
                provider.Connect(provider.IP, provider.Port, recording.Token, provider.TimeTriesReconnect);
            }
            IsRecording = _recordings.Any();
        }

        /// <summary>
        /// Stops every recorder, or the one given; each closes its open calls as it disconnects.
        /// </summary>
        public void EndRecord(int providerId = -1)
        {
            foreach (var id in _recordings.Keys.Where(id => providerId == -1 || id == providerId).ToList())
            {
                _recordings[id].Cancel();
                _recordings.Remove(id);
            }
            IsRecording = _recordings.Any();
        }

        public bool IsProviderConnected(int providerId)
        {
            return ProvidersList.Any(p => p.ProviderID == providerId && p.Active);
        }

        public void CancelConnection(int providerId)
        {
            EndRecord(providerId);
        }

        public void ProviderFrozen()
        {
            foreach (var provider in ProvidersList.Where(p => p.Active && p.DtLastPackgeReceived < DateTime.Now.AddMinutes(-1)))
                Message(string.Format("- {0} - O Gravador \"{1}\" não envia dados.{2}", DateTime.Now, provider.Name, Environment.NewLine));
        }

        private void ProviderOnConnected(IAudioProvider provider, object parameter)
        {
            _application.UpdateProviderStatus(provider.IP, true);
            if (!provider.IsLostConnection) return;
            provider.IsLostConnection = false;
            provider.IsLostConnectionEmailSent = false;
            if (_dataAccess.ReconnectSendMail() > 0) SendMailReconnect(provider);
        }

        private void ProviderOnLostConnection(IAudioProvider provider, object parameter)
        {
            provider.IsLostConnection = true;
            _application.UpdateProviderStatus(provider.IP, false);
            Message(string.Format("- {0} - A conexão com o Gravador \"{1}\" foi perdida.{2}", DateTime.Now, provider.Name, Environment.NewLine));
            Task.Run(() => SleeptoSendMail());
        }

        private void Message(string message)
        {
            _application.Messages = message;
            OnMessage?.Invoke(message);
            if (_socket != null) _socket.SetSend(message.TrimEnd());
        }

        #endregion

        #region Audio files

        /// <summary>
        /// A new call gets a new file and its row the file's path; a call that CallBegin continues
        /// goes on in the channel's last file.
        /// </summary>
        private void ChannelOnConnect(IAudioChannel channel)
        {
            string path;
            lock (_files) _lastFiles.TryGetValue(channel, out path);
            if (channel.NewCall || path == null)
            {
                path = NewAudioFilePath(channel);
                channel.UpdateCall(path);
            }
            var file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
            if (file.Length == 0) file.Write(WavHeader(0), 0, WavHeaderSize);
            file.Seek(0, SeekOrigin.End);
            lock (_files)
            {
                _files[channel] = file;
                _lastFiles[channel] = path;
            }
            OnCall?.Invoke();
        }

        private void ChannelOnData(IAudioChannel channel, byte[] buffer)
        {
            lock (_files)
            {
                FileStream file;
                if (_files.TryGetValue(channel, out file)) file.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Completes the file's wave header and closes it; a null buffer means the call was too
        /// short and its row deleted, so the file goes too.
        /// </summary>
        private void ChannelOnDisconnect(IAudioChannel channel, byte[] buffer)
        {
            FileStream file;
            lock (_files)
            {
                if (!_files.TryGetValue(channel, out file)) return;
                _files.Remove(channel);
            }
            file.Seek(0, SeekOrigin.Begin);
            file.Write(WavHeader((int)file.Length - WavHeaderSize), 0, WavHeaderSize);
            file.Close();
            if (buffer == null)
            {
                File.Delete(file.Name);
                lock (_files) _lastFiles.Remove(channel);
            }
            OnCall?.Invoke();
        }

        /// <summary>
        /// Keeps the line's ChannelsStatus row, which the web client's Status page reads, in the
        /// numbers of the board's events: CallBegin (with the call's start and caller) when a status
        /// event finds the line in a call, CallFinished when it finds it idle. The board reports each
        /// line several times a second: the row is written only when that changes.
        /// </summary>
        private void ChannelOnStatusChanged(IAudioChannel channel)
        {
            var callStatus = channel.Connected ? ChannelEvents.CallBegin : ChannelEvents.CallFinished;
            lock (_callStatuses)
            {
                ChannelEvents written;
                if (_callStatuses.TryGetValue(channel, out written) && written == callStatus) return;
                _callStatuses[channel] = callStatus;
            }
            if (channel.Connected)
                _dataAccess.UpdateChannelsStatus(channel.ChannelID, channel.ConnectionDate, channel.Dtmf.DtmfToString(), 1, (short)callStatus);
            else
                _dataAccess.UpdateChannelsStatus(channel.ChannelID, DateTime.MinValue, "", 0, (short)callStatus);
        }

        /// <summary>
        /// The board's audio: 8 kHz, one 8-bit sample a byte, mono.
        /// </summary>
        private static byte[] WavHeader(int dataLength)
        {
            var header = new MemoryStream();
            var writer = new BinaryWriter(header);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + dataLength);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(8000);
            writer.Write(8000);
            writer.Write((short)1);
            writer.Write((short)8);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(dataLength);
            return header.ToArray();
        }

        /// <summary>
        /// Base path, then one folder for each level of AppConfig's directory tree (for example
        /// "Ano, Mes, Dia, IP Gravador, Canal"), then channel-date.wav.
        /// </summary>
        private string NewAudioFilePath(IAudioChannel channel)
        {
            var appConfig = _dataAccess.GetAppConfig(true);
            var date = channel.ConnectionDate;
            var folder = _audioFilesBasePath ?? appConfig.AudioFilesBasePath;
            foreach (var level in (appConfig.TypeAudiosDirectoryTree ?? "").Split(',', '\\').Select(l => l.Trim()))
            {
                if (level == "Ano") folder = Path.Combine(folder, date.Year.ToString());
                if (level == "Mes" || level == "Mês") folder = Path.Combine(folder, date.Month.ToString());
                if (level == "Dia") folder = Path.Combine(folder, date.Day.ToString());
                if (level == "IP Gravador") folder = Path.Combine(folder, channel.Provider.IP);
                if (level == "Canal") folder = Path.Combine(folder, channel.Name ?? channel.ChannelNumber.ToString());
            }
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, string.Format("{0}-{1:yyyyMMdd-HHmmss}.wav", channel.ChannelNumber, date));
        }

        /// <summary>
        /// Free space, in megabytes, of the disk that holds the audio files.
        /// </summary>
        public int FreeSpace()
        {
            var path = Path.GetFullPath(_audioFilesBasePath ?? _dataAccess.GetAppConfig(true).AudioFilesBasePath);
            return (int)(new DriveInfo(Path.GetPathRoot(path)).AvailableFreeSpace / (1024 * 1024));
        }

        /// <summary>
        /// Encodes the wave files of the calls finished more than a minute ago to mp3 with lame (only
        /// the normalized ones when normalize), then points their rows at the mp3 and deletes the wave.
        /// </summary>
        public void StartConvertingToMp3(bool normalize = false)
        {
            var converting = _converting = new CancellationTokenSource();
            Task.Run(() =>
            {
                foreach (var call in _dataAccess.GetCallsToConvert(60, normalize))
                {
                    if (converting.IsCancellationRequested) break;
                    // lame opens the files itself: the E1 paths are built with '\', which only Mono's own file calls map
                    var wav = call.Value.Replace('\\', Path.DirectorySeparatorChar);
                    var mp3 = Path.ChangeExtension(wav, "mp3");
                    var lame = Process.Start(new ProcessStartInfo("lame", string.Format("--quiet \"{0}\" \"{1}\"", wav, mp3)) { UseShellExecute = false });
                    lame.WaitForExit();
                    if (lame.ExitCode != 0) continue;
                    _dataAccess.UpdateCall(call.Key, mp3);
                    File.Delete(wav);
                }
            });
        }

        public void CancelConvertingToMp3()
        {
            if (_converting != null) _converting.Cancel();
        }

        /// <summary>
        /// Scales the samples of the finished calls' wave files up to full scale.
        /// </summary>
        public void StartNormalizing()
        {
            var normalizing = _normalizing = new CancellationTokenSource();
            Task.Run(() =>
            {
                foreach (var call in _dataAccess.GetCallsToNormalize())
                {
                    if (normalizing.IsCancellationRequested) break;
                    var audio = File.ReadAllBytes(call.Value);
                    var peak = audio.Skip(WavHeaderSize).Select(b => Math.Abs(b - 128)).DefaultIfEmpty(0).Max();
                    for (var i = WavHeaderSize; peak > 0 && i < audio.Length; i++)
                        audio[i] = (byte)(128 + (audio[i] - 128) * 127 / peak);
                    File.WriteAllBytes(call.Value, audio);
                    _dataAccess.UpdateCallNormalized(call.Key);
                }
            });
        }

        public void CancelNormalize()
        {
            if (_normalizing != null) _normalizing.Cancel();
        }

        #endregion

        #region Socket

        /// <summary>
        /// Starts the log socket: its client gets the channels' status on connecting, then the
        /// messages.
        /// </summary>
        public void StartSocket(int port)
        {
            _socket = new SocketAccess();
            _socket.OnConnected += o => channels_StatusClient();
            _socket.StartListening(port);
        }

        public void StopSocket()
        {
            if (_socket != null) _socket.StopListening();
            _socket = null;
        }

        public void channels_StatusClient()
        {
            if (_socket == null) return;
            foreach (var provider in ProvidersList)
                foreach (var channel in provider)
                    _socket.SetSend(string.Format("{0};{1};{2};{3}", provider.IP, channel.ChannelNumber, channel.Name, channel.Status));
        }

        #endregion

        #region E-mail

        /// <summary>
        /// Sends an alert, in the background, with the e-mail settings of AppConfig to the addresses
        /// that receive notifications; nothing when the settings are incomplete.
        /// </summary>
        private void SendMail(string subject, string body)
        {
            var config = _dataAccess.GetEmailConfig();
            if (!config.IsValidatedToUse) return;
            SendGet = new Email { SmtpServer = config.SmtpServer, SmtpPort = config.SmtpPort, Ssl = config.Ssl, From = config.Email, Password = config.EmailPassword, To = config.To };
            var email = SendGet;
            Task.Run(() =>
            {
                try
                {
                    email.Send(subject, string.Format("{0:dd/MM/yyyy HH:mm:ss} - {1}", DateTime.Now, body));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Controller.SendMail");
                }
            });
        }

        public void SendMailRecAutomatic()
        {
            SendMail("Gravação iniciada", "A gravação foi iniciada automaticamente.");
        }

        public void SendMailRecManual()
        {
            SendMail("Gravação iniciada", "A gravação foi iniciada manualmente.");
        }

        public void SendMailReconnect(IAudioProvider provider)
        {
            SendMail("Gravador reconectado", string.Format("O Gravador \"{0}\" ({1}) foi reconectado.", provider.Name, provider.IP));
        }

        public void SendMailLostConnect()
        {
            var lost = ProvidersList.Where(p => p.IsLostConnection).ToList();
            SendMail("Conexão perdida", string.Join(Environment.NewLine, lost.Select(p => string.Format("A conexão com o Gravador \"{0}\" ({1}) foi perdida.", p.Name, p.IP))));
            lost.ForEach(p => p.IsLostConnectionEmailSent = true);
        }

        public void SendMailStopConnect()
        {
            SendMail("Gravação parada", "A gravação foi parada.");
        }

        public void SendMailClose()
        {
            SendMail("Servidor fechado", "O servidor de gravação foi fechado.");
        }

        public void RecOnAutomaticSendMail()
        {
            if (_dataAccess.RecOnSendMail() > 0) SendMailRecAutomatic();
        }

        public void RecOnManualSendMail()
        {
            if (_dataAccess.RecOnSendMail() > 0) SendMailRecManual();
        }

        public int RecOffSendMail()
        {
            var enabled = _dataAccess.RecOffSendMail();
            if (enabled > 0) SendMailStopConnect();
            return enabled;
        }

        public void LostConnectSendMail()
        {
            if (_dataAccess.LostConnectSendMail() > 0) SendMailLostConnect();
        }

        public void CantConnectSendMail(IAudioProvider provider)
        {
            if (_dataAccess.CantConnectSendMail() > 0)
                SendMail("Falha de conexão", string.Format("Não foi possível conectar ao Gravador \"{0}\" ({1}).", provider.Name, provider.IP));
        }

        /// <summary>
        /// Waits the recorders' reconnection time, then mails the connections still lost that no
        /// mail has told of yet.
        /// </summary>
        public void SleeptoSendMail()
        {
            Thread.Sleep(ProvidersList.Select(p => p.TimeTriesReconnect * 1000).DefaultIfEmpty(0).Max());
            if (ProvidersList.Any(p => p.IsLostConnection && !p.IsLostConnectionEmailSent)) LostConnectSendMail();
        }

        public void ClickManualConnect()
        {
            _ClickManualConnect++;
        }

        public void ClickManualDisconnect()
        {
            _ClickManualDisconnect++;
        }

        #endregion
    }
}
