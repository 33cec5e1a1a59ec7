namespace garreVia
{
  /// <summary>
  /// H100_REF_D settings numbered 0 to 3, not by the 1, 192, 193 or 256 in their names.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0050
  {
    H100_REF_D1 = 0,
    H100_REF_D192 = 1,
    H100_REF_D193 = 2,
    H100_REF_D256 = 3,
  }
}
