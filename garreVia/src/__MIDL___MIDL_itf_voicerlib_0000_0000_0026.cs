/*
 * Two DG actions: DG_RELEASE is 0 and the default, DG_PAUSE is 1.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0026
  {
    DG_RELEASE = 0,
    DG_PAUSE = 1,
  }
}
