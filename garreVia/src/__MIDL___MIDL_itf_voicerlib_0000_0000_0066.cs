namespace garreVia
{
  /// <summary>
  /// Eleven call stages implicitly numbered 0 to 10; inserting or reordering members shifts later
  /// values, e.g. csCalling is 10.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0066
  {
    csPlayingStartPhrase,
    csPickingUp,
    csInitialFlash,
    csDialingPrefix,
    csStartAnalysis,
    csNoAnswerReturn,
    csPlayingBusyPhrase,
    csPlayingNoAnswerPhrase,
    csWaitingDialTone,
    csDialing,
    csCalling,
  }
}
