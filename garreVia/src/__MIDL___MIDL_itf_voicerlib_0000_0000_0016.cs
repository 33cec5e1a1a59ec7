/*
 * Framer loopback modes off, remote and local, numbered 0, 1 and 2 implicitly.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0016
  {
    FRAMER_LOOP_OFF,
    FRAMER_LOOP_REMOTE,
    FRAMER_LOOP_LOCAL,
  }
}
