namespace garreVia
{
  /// <summary>
  /// Nine H100 bus settings numbered 0 to 8; H100_MASTER is 0 and H100_SYNC is 8.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0040
  {
    H100_MASTER = 0,
    H100_SLAVE = 1,
    H100_CT_NETREF = 2,
    H100_SCBUS = 3,
    H100_MVIP90 = 4,
    H100_HMVIP = 5,
    H100_TERMINAL = 6,
    H100_STREAM_RATE = 7,
    H100_SYNC = 8,
  }
}
