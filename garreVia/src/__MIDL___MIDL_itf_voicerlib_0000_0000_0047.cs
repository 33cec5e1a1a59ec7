namespace garreVia
{
  /// <summary>
  /// Six H100_SL bus selections numbered sequentially from 0 to 5.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0047
  {
    H100_SL_CT_A = 0,
    H100_SL_CT_B = 1,
    H100_SL_SCBUS = 2,
    H100_SL_MVIP = 3,
    H100_SL_LOCAL0 = 4,
    H100_SL_LOCAL1 = 5,
  }
}
