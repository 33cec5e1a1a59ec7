namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0072
  {
    /// <summary>
    /// Framer configuration codes: E1 sides 1 and 2, then explicit codes 19, 55, 147 and 183; any
    /// other int cast here is unnamed.
    /// </summary>
    CFG_FRAMER_E1_A = 1,
    CFG_FRAMER_E1_B = 2,
    CFG_FRAMER_CRC4_ON = 19, // 0x00000013
    CFG_FRAMER_CRC4_OFF = 55, // 0x00000037
    CFG_FRAMER_CRC4_AIS_ON = 147, // 0x00000093
    CFG_FRAMER_AIS_ON = 183, // 0x000000B7
  }
}
