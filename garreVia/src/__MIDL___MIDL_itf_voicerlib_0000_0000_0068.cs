namespace garreVia
{
  public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0068
  {
    /// <summary>
    /// Alarm handling modes: ALARM_GETSTATUS 0, manual notify 1, automatic notify 2.
    /// </summary>
    ALARM_GETSTATUS,
    ALARM_MANUAL_NOTIFY,
    ALARM_AUTOMATIC_NOTIFY,
  }
}
