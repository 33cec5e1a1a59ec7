namespace garreVia
{
  /// <summary>
  /// H100_REF choices: two sources valued 0 and 1, two DIV entries valued 2 and 3.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0048
  {
    H100_REF_SOURCE1 = 0,
    H100_REF_SOURCE2 = 1,
    H100_REF_DIV1 = 2,
    H100_REF_DIV2 = 3,
  }
}
