namespace garreVia
{
  /// <summary>
  /// H100_MS clock rates numbered 0 to 3, with H100_MS_8KHz first and default.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0046
  {
    H100_MS_8KHz = 0,
    H100_MS_1536MHz = 1,
    H100_MS_1544MHz = 2,
    H100_MS_2048MHz = 3,
  }
}
