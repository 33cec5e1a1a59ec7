namespace garreVia
{
  /// <summary>
  /// Plain switch: OFF is 0 and the default, ON is 1.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0076
  {
    OFF = 0,
    ON = 1,
  }
}
