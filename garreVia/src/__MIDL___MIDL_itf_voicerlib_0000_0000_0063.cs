namespace garreVia
{
  /// <summary>
  /// Seven categories numbered 0 to 6, with C_ERROR as zero and the default.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0063
  {
    C_ERROR = 0,
    C_CAS = 1,
    C_AUDIO = 2,
    C_FRAMER = 3,
    C_ALARM = 4,
    C_PULSE = 5,
    C_CTBUS = 6,
  }
}
