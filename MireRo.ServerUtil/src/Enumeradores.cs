namespace MireRo.ServerUtil.Enumeradores
{
    /// <summary>
    /// The Outgoing column of Calls: 0 incoming, 1 outgoing, 2 missed, 3 radio.
    /// </summary>
    public enum CallType
    {
        TODOS = -1, Todos = TODOS,
        Incoming = 0, Entrada = Incoming, ENTRADA = Incoming,
        Outgoing = 1, SAIDA = Outgoing,
        Missed = 2,
        Radio = 3
    }

    public enum TicketStatus { Todos, TodosMenosEstorno, ComTicket, SemTicket, NaoTratado, Tratado }

    public enum CallStatus { TODOS, Complet, NotComplet }
}

namespace MireRo.ServerUtil.Enumeradores
{
    /// <summary>
    /// Commands of the MG4C board. Each name carries its packet's function code (EnumPack, PCTPacket,
    /// PCOPacket, PFIPacket) above a per-type base (PCO 0x100, PCT 0x200, PFI 0x300), so the three
    /// dictionaries never share a value; the driver's names are aliases of EnumPack's on the same code.
    /// </summary>
    public enum MGRequestCommands
    {
        GetDeviceType = 0x140, GetStatus = 0x180, GetName = 0x181, GetIP = 0x182,
        GetSerialNumber = 0x183, ConfigFileUpdate = GetSerialNumber,
        GetBinStatus = 0x1C0, GetBinName = 0x1C1, GetBinIP = 0x1C2,

        GetAudio = 0x240, RecordStart = GetAudio, RecordStartAcknowledged = GetAudio,
        SpeakerStart = 0x241, RecordStop = SpeakerStart, RecordStopAcknowledged = SpeakerStart,
        MicStart = 0x242, ErrorOnChannel = MicStart,
        MicStop = 0x244, ChannelDTMF = MicStop,
        MicToggle = 0x245, ChannelDTMFResult = MicToggle,
        Relay = 0x280, ChannelStatus = Relay,
        RelayStop = 0x281, ChannelDTMFData = RelayStop,
        SetPLRAEnd = 0x2C0, ChannelDisable = SetPLRAEnd,
        SetPLRA = 0x2C1, ChannelEnable = SetPLRA,
        GetAudioStop = 0x2C2, SpeakerStop = 0x2C3,
        SetPLRIEnd = 0x2C4, ChannelSetParameters = SetPLRIEnd,
        Debug = 0x2D1, ChannelSetChannelMode = Debug,
        HardReset = 0x2D2, SetLineDebounce = HardReset,
        SetPLRDA = 0x2F0, SaveIntensitySignal = SetPLRDA,

        PFIEraseWrite = 0x340, PFIEraseRead = 0x380, PFIWriteData = 0x3C0
    }

    /// <summary>
    /// Recorder models; the value is the model's channel count (MG4C.Load).
    /// </summary>
    public enum AudioProviderModel { MG4C = 4 }

    public enum ChannelStatus { Disabled, Disconnected, Ready, LineConnected, Recording }

    /// <summary>
    /// CallFinished is 2, the device's idle status (MG4C.ForceFinalizeCall stores it as one).
    /// </summary>
    public enum ChannelEvents { CallBegin = 1, CallFinished = 2, Data = 3, DeviceData = 4, DeviceClose = 5 }

    /// <summary>
    /// The schedule options of the backup and transfer combos (their texts without spaces); the weekdays equal DayOfWeek.
    /// InativaBackup and NaoExecutar are one value, "do not run": the schedule readers test the first, the combos store
    /// the second. Declared in this order, the value's name (ToString, which the windows store) is NaoExecutar.
    /// </summary>
    public enum DaysToRun { Domingo, Segunda, Terça, Quarta, Quinta, Sexta, Sabado, InativaBackup, NaoExecutar = InativaBackup, TodosOsDias, DiasDaSemana }
}
