namespace garreVia
{
  /// <summary>
  /// Loop modes off, remote and local valued 0, 1, 2, matching the FRAMER_LOOP numbers.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0061
  {
    LOOP_OFF = 0,
    LOOP_REMOTE = 1,
    LOOP_LOCAL = 2,
  }
}
