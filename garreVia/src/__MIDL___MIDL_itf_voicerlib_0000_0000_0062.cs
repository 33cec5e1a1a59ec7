namespace garreVia
{
  /// <summary>
  /// Selects E1 side A as 1 or B as 2; zero has no name.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0062
  {
    E1_A = 1,
    E1_B = 2,
  }
}
