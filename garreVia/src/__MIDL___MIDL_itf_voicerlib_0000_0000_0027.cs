namespace garreVia
{
  /// <summary>
  /// Four chat modes numbered 0 to 3, from CHAT_LISTEN to CHAT_SELF_LISTEN.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0027
  {
    CHAT_LISTEN = 0,
    CHAT_TALK = 1,
    CHAT_TALK_LISTEN = 2,
    CHAT_SELF_LISTEN = 3,
  }
}
