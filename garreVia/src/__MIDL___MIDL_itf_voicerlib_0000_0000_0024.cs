/*
 * Picks which gain is addressed: transmit 0, receive 1, recording 2.
 */
namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0024
  {
    TX_GAIN = 0,
    RX_GAIN = 1,
    REC_GAIN = 2,
  }
}
