/*
 * Audio-versus-silence result; DG_AUDIO_DETECTED is 0, so it is the default value.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0019
  {
    DG_AUDIO_DETECTED = 0,
    DG_SILENCE_DETECTED = 1,
  }
}
