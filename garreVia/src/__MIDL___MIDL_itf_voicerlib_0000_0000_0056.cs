namespace garreVia
{
  /// <summary>
  /// Seven ed states numbered 0 to 6; edOff is zero and the default.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0056
  {
    edOff,
    edWaiting,
    edMaxDigits,
    edDigitTimeOut,
    edInterDigitTimeOut,
    edTermDigit,
    edDigitOverMessage,
  }
}
