namespace garreVia
{
  /// <summary>
  /// Six file formats numbered 0 to 5 in declared order, ffWaveULaw being zero.
  /// </summary>
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0053
  {
    ffWaveULaw,
    ffSig,
    ffWavePCM,
    ffGsm610,
    ffWaveALaw,
    ffWave49,
  }
}
