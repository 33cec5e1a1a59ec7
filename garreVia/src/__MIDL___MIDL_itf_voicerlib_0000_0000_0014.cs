/*
 * Four connector kinds valued in steps of 64, so only bits 6 and 7 ever differ.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0014
  {
    RJ45 = 0,
    BNC = 64, // 0x00000040
    ANTENA = 128, // 0x00000080
    CENTRONICS = 192, // 0x000000C0
  }
}
