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
