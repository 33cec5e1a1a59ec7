namespace garreVia
{
  /// <summary>
  /// Five states where spNone is 2, not 0, so the default value is spFlashing.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0054
  {
    spFlashing,
    spDialing,
    spNone,
    spWaitingDigits,
    spOffHook,
  }
}
