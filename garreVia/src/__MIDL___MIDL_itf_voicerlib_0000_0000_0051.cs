namespace garreVia
{
  /// <summary>
  /// Eight dial types numbered implicitly 0 to 7; dtPulse is 0 and the default.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0051
  {
    dtPulse,
    dtTone,
    dtMFT,
    dtMFF,
    dtCustomMF,
    dtCustonTone1,
    dtCustonTone2,
    dtDirectMF,
  }
}
