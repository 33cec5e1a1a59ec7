namespace garreVia
{
  /// <summary>
  /// Four outcomes numbered 0 to 3; the default value is msAborted, not a success.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0057
  {
    msAborted,
    msTimeOut,
    msRetriesExceeded,
    msValidOptionDetected,
  }
}
