namespace MireRo.Web.Library.Enumeradores
{
    /// <summary>
    /// ChannelsStatus.RecordStatus: 0 while the line does not record, 1 while it records.
    /// </summary>
    public enum Record
    {
        NaoGravando = 0,
        Gravando = 1
    }
}
