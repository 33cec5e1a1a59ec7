namespace garreVia
{
  /// <summary>
  /// H100_MS reference sources whose numeric order differs from declaration order: L_NETREF1 is 8,
  /// L_NETREF0 is 9.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0045
  {
    H100_MS_NONE = 0,
    H100_MS_CT_NETREF1 = 6,
    H100_MS_CT_NETREF2 = 7,
    H100_MS_L_NETREF0 = 9,
    H100_MS_L_NETREF1 = 8,
    H100_MS_L_NETREF2 = 10, // 0x0000000A
  }
}
