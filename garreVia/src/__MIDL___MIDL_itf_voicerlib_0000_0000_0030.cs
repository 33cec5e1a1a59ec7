namespace garreVia
{
  /// <summary>
  /// Alarm flags, each a separate power of two up to 256; ALARM_LOSS | ALARM_SYNC gives 144.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0030
  {
    ALARM_RSLIP = 1,
    ALARM_RAIS = 2,
    ALARM_AISS = 4,
    ALARM_AIS16S = 8,
    ALARM_LOSS = 16, // 0x00000010
    ALARM_CRC4SYNC = 32, // 0x00000020
    ALARM_MFSYNC = 64, // 0x00000040
    ALARM_SYNC = 128, // 0x00000080
    ALARM_LINKDOWN = 256, // 0x00000100
  }
}
