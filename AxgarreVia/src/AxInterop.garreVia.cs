/*
 * Declares the handler signatures for notifications such as GSM readiness, SIM state and SMS
 * traffic, ISDN errors, line state, playback, recording, prompts, R2 signalling, rings, silence
 * and text. Each delegate pairs a System.Object sender with its own argument type from the
 * AxgarreVia namespace, so a handler written for one notification cannot be attached to another.
 * All of them return void, so whoever raises a notification gets nothing back from its
 * subscribers.
 */
namespace AxgarreVia
{
    /// <summary>
    /// Any method that returns void and takes an object and a _DvoicerlibEvents_OnGSMReadyEvent can
    /// be converted to this type, whatever its parameters are called.
    /// </summary>
    public delegate void _DvoicerlibEvents_OnGSMReadyEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnGSMReadyEvent e);
    public delegate void _DvoicerlibEvents_OnGSMReturnOKEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnGSMReturnOKEvent e);
    public delegate void _DvoicerlibEvents_OnGSMSIMEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnGSMSIMEvent e);
    public delegate void _DvoicerlibEvents_OnGSMSMSConfirmationEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnGSMSMSConfirmationEvent e);
    /// <summary>
    /// As with every delegate here, instances are multicast. Combining handlers with + queues them,
    /// and invoking the result runs each one in subscription order. An exception thrown by one
    /// handler skips the handlers after it.
    /// </summary>
    public delegate void _DvoicerlibEvents_OnGSMSMSReceivedEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnGSMSMSReceivedEvent e);
    public delegate void _DvoicerlibEvents_OnGSMSMSSentEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnGSMSMSSentEvent e);
    public delegate void _DvoicerlibEvents_OnGSMSignalQualityEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnGSMSignalQualityEvent e);
    public delegate void _DvoicerlibEvents_OnGSMTimeoutEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnGSMTimeoutEvent e);
    /// <summary>
    /// The sender is typed System.Object, so a handler that needs the raising object must cast it
    /// itself. A wrong cast throws InvalidCastException at run time.
    /// </summary>
    public delegate void _DvoicerlibEvents_OnISDNErrorEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnISDNErrorEvent e);
    public delegate void _DvoicerlibEvents_OnLineOffEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnLineOffEvent e);
    public delegate void _DvoicerlibEvents_OnLineReadyEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnLineReadyEvent e);
    /// <summary>
    /// The doubled Event in this name follows the argument type
    /// _DvoicerlibEvents_OnLoggerEventEvent.
    /// </summary>
    public delegate void _DvoicerlibEvents_OnLoggerEventEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnLoggerEventEvent e);
    public delegate void _DvoicerlibEvents_OnMailBoxDetectedEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnMailBoxDetectedEvent e);
    public delegate void _DvoicerlibEvents_OnMenuEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnMenuEvent e);
    public delegate void _DvoicerlibEvents_OnNameIDEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnNameIDEvent e);
    public delegate void _DvoicerlibEvents_OnPlayStartEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnPlayStartEvent e);
    public delegate void _DvoicerlibEvents_OnPlayStopEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnPlayStopEvent e);
    public delegate void _DvoicerlibEvents_OnPromptEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnPromptEvent e);
    public delegate void _DvoicerlibEvents_OnR2ReceivedEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnR2ReceivedEvent e);
    public delegate void _DvoicerlibEvents_OnRecordStartEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnRecordStartEvent e);
    public delegate void _DvoicerlibEvents_OnRecordStopEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnRecordStopEvent e);
    public delegate void _DvoicerlibEvents_OnRecordingEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnRecordingEvent e);
    public delegate void _DvoicerlibEvents_OnReverseChargingEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnReverseChargingEvent e);
    public delegate void _DvoicerlibEvents_OnRingDetectedEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnRingDetectedEvent e);
    public delegate void _DvoicerlibEvents_OnSilenceDetectedEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnSilenceDetectedEvent e);
    /// <summary>
    /// Because each delegate is its own type, one of these cannot be assigned to another. Reusing a
    /// method across two notifications needs a separate delegate instance for each.
    /// </summary>
    public delegate void _DvoicerlibEvents_OnTextEventHandler(System.Object sender, AxgarreVia._DvoicerlibEvents_OnTextEvent e);
}
