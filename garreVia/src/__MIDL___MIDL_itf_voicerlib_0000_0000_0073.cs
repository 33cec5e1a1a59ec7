namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0073
  {
    /// <summary>
    /// Echo operations numbered 0 to 4, from ECHO_FREE to ECHO_RESET.
    /// </summary>
    ECHO_FREE = 0,
    ECHO_ALLOC_DEFAULT = 1,
    ECHO_ALLOC = 2,
    ECHO_ADAPT = 3,
    ECHO_RESET = 4,
  }
}
