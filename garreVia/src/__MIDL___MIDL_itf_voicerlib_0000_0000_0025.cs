/*
 * Detection speed choice: NORMAL_DETECTION is 0 and default, FAST_DETECTION is 1.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0025
  {
    NORMAL_DETECTION = 0,
    FAST_DETECTION = 1,
  }
}
