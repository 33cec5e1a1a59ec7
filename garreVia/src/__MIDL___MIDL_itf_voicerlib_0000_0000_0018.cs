/*
 * Wait outcome: AUDIO_DETECTED is 0 and TIMEOUT_DETECTED is 1, nothing else named.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0018
  {
    AUDIO_DETECTED = 0,
    TIMEOUT_DETECTED = 1,
  }
}
