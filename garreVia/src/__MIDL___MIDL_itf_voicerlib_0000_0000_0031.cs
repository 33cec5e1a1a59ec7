namespace garreVia
{
  /// <summary>
  /// Call direction: incoming is 1, outgoing is 2, and zero has no name.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0031
  {
    INCOMINGCALL = 1,
    OUTGOINGCALL = 2,
  }
}
