namespace garreVia
{
    using System.Runtime.InteropServices;

    // The coclass interface and the event interface that voicerlibClass and
    // _DvoicerlibEvents_EventProvider name; the events are reached through AxgarreVia.Axvoicerlib.
    [CoClass(typeof(voicerlibClass))]
    [Guid("0AFAC220-AE08-4FC1-BC70-6DAC052C20E9")]
    [ComImport()]
    public interface voicerlib : _Dvoicerlib, _DvoicerlibEvents_Event
    {
    }

    [ComVisible(false)]
    [ComEventInterface(typeof(_DvoicerlibEvents), typeof(_DvoicerlibEvents_EventProvider))]
    public interface _DvoicerlibEvents_Event
    {
    }
}
