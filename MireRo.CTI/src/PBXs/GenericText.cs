namespace MireRo.CTI.PBXs
{
    /// <summary>
    /// The exchange of the generic text (and XML) imports: call types from the E1_*_CALL configs,
    /// tickets in the standard layout, as GenericXml.
    /// </summary>
    internal class GenericText : GenericXml
    {
    }
}
