namespace garreVia
{
  /// <summary>
  /// H100_MS modes valued 0, 1 and 3; the value 2 has no name.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0044
  {
    H100_MS_DISABLE = 0,
    H100_MS_CT_A = 1,
    H100_MS_CT_B = 3,
  }
}
