namespace garreVia
{
  /// <summary>
  /// Nine results numbered implicitly 0 to 8; mkOK is 0, so the default equals mkOK.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0065
  {
    mkOK,
    mkNoDialTone,
    mkDelivered,
    mkNoAnswer,
    mkBusy,
    mkAnswered,
    mkAborted,
    mkDialToneAfterDial,
    mkFaxDetected,
  }
}
