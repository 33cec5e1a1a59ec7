/*
 * Two GSM format choices; GSM_ZALTANEX is zero and therefore the default.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0017
  {
    GSM_ZALTANEX = 0,
    GSM_RAW = 1,
  }
}
