namespace garreVia
{
  /// <summary>
  /// Six play types numbered 0 to 5: file, currency, date, time, cardinal, number.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0059
  {
    ptFile,
    ptCurrency,
    ptDate,
    ptTime,
    ptCardinal,
    ptNumber,
  }
}
