namespace garreVia
{
  /// <summary>
  /// Three H100_MS parameter selectors, numbered 0, 1 and 2 in order.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0043
  {
    H100_MS_SEL = 0,
    H100_MS_REF = 1,
    H100_MS_REFFR = 2,
  }
}
