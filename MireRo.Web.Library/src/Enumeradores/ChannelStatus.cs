namespace MireRo.Web.Library.Enumeradores
{
    /// <summary>
    /// ChannelsStatus.CallStatus as a number: 1, 3 and 4 are lines in a call, 2 an idle line, 0 a
    /// line with no status yet; -1 (a line just added, set by the Channels trigger) has no name.
    /// The recording server's Controller writes 1 and 2 as the board's events CallBegin and
    /// CallFinished.
    /// </summary>
    public enum ChannelStatus
    {
        DesligadaTabela = 0,
        InLiga = (int)MireRo.ServerUtil.Enumeradores.ChannelEvents.CallBegin,
        Desligar = (int)MireRo.ServerUtil.Enumeradores.ChannelEvents.CallFinished,
        InicioLocucaoEntrada = 3,
        AbandonadaGerador = 4
    }
}
