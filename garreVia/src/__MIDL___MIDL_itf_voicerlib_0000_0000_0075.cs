namespace garreVia
{
  /// <summary>
  /// ISDN variants numbered 0 to 10 in order, then ISDN_ITU at 21, leaving 11 to 20 unnamed;
  /// ISDN_UNKNOWN is the zero default.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0075
  {
    ISDN_UNKNOWN = 0,
    ISDN_NI2 = 1,
    ISDN_DMS100 = 2,
    ISDN_LUCENT5E = 3,
    ISDN_ATT4ESS = 4,
    ISDN_EUROISDN_E1 = 5,
    ISDN_EUROISDN_T1 = 6,
    ISDN_NI1 = 7,
    ISDN_GR303_EOC = 8,
    ISDN_GR303_TMC = 9,
    ISDN_QSIG = 10, // 0x0000000A
    ISDN_ITU = 21, // 0x00000015
  }
}
