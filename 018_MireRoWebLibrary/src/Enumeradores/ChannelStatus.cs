namespace MireRo.Web.Library.Enumeradores
{
    /// <summary>
    /// ChannelsStatus.CallStatus as a number: 1, 3 and 4 are lines in a call, 2 an idle line, 0 a
    /// line with no status yet; -1 (a line just added, set by the Channels trigger) has no name.
    /// </summary>
    public enum ChannelStatus
    {
        DesligadaTabela = 0,
        InLiga = 1,
        Desligar = 2,
        InicioLocucaoEntrada = 3,
        AbandonadaGerador = 4
    }
}
