namespace garreVia
{
  /// <summary>
  /// Nine switching modes between local and H100 endpoints, numbered 0 through 8 in order.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0039
  {
    LOCAL_LOCAL = 0,
    LOCAL_H100 = 1,
    H100_LOCAL = 2,
    H100_H100_CH = 3,
    H100_H100_SW = 4,
    H100_RESET = 5,
    RX_TX = 6,
    H100_PATERN = 7,
    H100_DEFAULT = 8,
  }
}
