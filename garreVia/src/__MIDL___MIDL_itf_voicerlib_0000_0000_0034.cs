namespace garreVia
{
  /// <summary>
  /// Tone generation modes 0 to 6; GENERATE_OFF is 0, so the default means off.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0034
  {
    GENERATE_OFF = 0,
    GENERATE_DTMF = 1,
    GENERATE_MFT = 2,
    GENERATE_MFF = 3,
    GENERATE_MF = 4,
    GENERATE_TONE1 = 5,
    GENERATE_TONE2 = 6,
  }
}
