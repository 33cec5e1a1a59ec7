namespace garreVia
{
  /// <summary>
  /// Four outcomes where mpOk is 2, so the zero default is mpAborted.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0058
  {
    mpAborted,
    mpRetriesExceeded,
    mpOk,
    mpCanceled,
  }
}
