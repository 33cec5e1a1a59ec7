/*
 * On/off switch for the DG_E1 thread: 0 disabled, 1 enabled.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0022
  {
    DG_E1_THREAD_DISABLED = 0,
    DG_E1_THREAD_ENABLED = 1,
  }
}
