namespace garreVia
{
  /// <summary>
  /// Whether an error code is sent: DONTSEND_ERROR is 0, SEND_ERRORCODE 1.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0029
  {
    DONTSEND_ERROR = 0,
    SEND_ERRORCODE = 1,
  }
}
