namespace garreVia
{
  /// <summary>
  /// A3 mode: DG_A3_COMPELED is 0 and default, DG_A3_PULSED is 1.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0064
  {
    DG_A3_COMPELED = 0,
    DG_A3_PULSED = 1,
  }
}
