/*
 * Enable choices numbered 1 to 5, so a zero or default value matches no member.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0021
  {
    CP_ENABLE_ALL = 1,
    CP_ENABLE_GENERIC_TONE = 2,
    CP_ENABLE_LINETONE_OR_BUSY = 3,
    CP_ENABLE_BUSY_OR_FAX = 4,
    CP_MAX = 5,
  }
}
