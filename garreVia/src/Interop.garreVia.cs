/*
 * Receives calls on the _DvoicerlibEvents interface and passes each one to a handler stored in a
 * public delegate field. The sink class has one delegate field per event method. Each method reads
 * only its own field: when a handler is present it invokes it with the arguments unchanged and in
 * the same order, and when the field is null it returns and the event is dropped. The internal
 * constructor clears every field and sets the integer cookie to 0, so a caller in the same
 * assembly creates the sink and then assigns only the handlers it needs. The attributes hide the
 * class in type library listings and give COM no class interface of its own, only the event
 * interface it implements. Warning 1591, about missing XML comments on public members, is switched
 * off for the whole file and restored after the namespace.
 */
#pragma warning disable 1591

namespace garreVia {
    
    
    /// <summary>
    ///SinkHelper for ComEventInterfaceAttribute _DvoicerlibEvents.
    ///</summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _DvoicerlibEvents_SinkHelper : garreVia._DvoicerlibEvents {
        
        /// <summary>
        /// Each public field holds the handler for the interface method with the matching event
        /// name, and null means no listener. The fields are public and mutable, so any code holding
        /// the sink can assign, replace, combine with += or clear a handler at any time. The
        /// matching method reads the field's current value on each call, so a change takes effect
        /// on the next event.
        /// </summary>
        public garreVia._DvoicerlibEvents_OnFlashDetectedEventHandler m_OnFlashDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMTimeoutEventHandler m_OnGSMTimeoutDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMMessageEventHandler m_OnGSMMessageDelegate;
        
        /// <summary>
        /// Sending an SMS and receiving one use separate fields (this one and
        /// m_OnGSMSMSReceivedDelegate), so one handler listens to both only if it is stored in both
        /// fields.
        /// </summary>
        public garreVia._DvoicerlibEvents_OnGSMSMSSentEventHandler m_OnGSMSMSSentDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMErrorEventHandler m_OnGSMErrorDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMSMSReceivedEventHandler m_OnGSMSMSReceivedDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMReadyEventHandler m_OnGSMReadyDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMSignalQualityEventHandler m_OnGSMSignalQualityDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMReturnOKEventHandler m_OnGSMReturnOKDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMOtherCallEventHandler m_OnGSMOtherCallDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMMemoryEventHandler m_OnGSMMemoryDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMMemoryFullEventHandler m_OnGSMMemoryFullDelegate;
        
        public garreVia._DvoicerlibEvents_OnCallProgressTimeoutEventHandler m_OnCallProgressTimeoutDelegate;
        
        public garreVia._DvoicerlibEvents_OnMailBoxDetectedEventHandler m_OnMailBoxDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMSIMEventHandler m_OnGSMSIMDelegate;
        
        public garreVia._DvoicerlibEvents_OnGSMSMSConfirmationEventHandler m_OnGSMSMSConfirmationDelegate;
        
        /// <summary>
        /// Only OnChannel reads this field, so a handler placed here never fires for any other
        /// event, even one with the same two-short shape.
        /// </summary>
        public garreVia._DvoicerlibEvents_OnChannelEventHandler m_OnChannelDelegate;
        
        public garreVia._DvoicerlibEvents_OnNameIDEventHandler m_OnNameIDDelegate;
        
        public garreVia._DvoicerlibEvents_OnTextEventHandler m_OnTextDelegate;
        
        public garreVia._DvoicerlibEvents_OnReverseChargingEventHandler m_OnReverseChargingDelegate;
        
        public garreVia._DvoicerlibEvents_OnErrorNodeConfigEventHandler m_OnErrorNodeConfigDelegate;
        
        public garreVia._DvoicerlibEvents_OnISDNErrorEventHandler m_OnISDNErrorDelegate;
        
        /// <summary>
        /// The hang-up and pickup handlers sit in separate fields, so a listener that wants both
        /// line transitions must be assigned to each.
        /// </summary>
        public garreVia._DvoicerlibEvents_OnAfterHangUpEventHandler m_OnAfterHangUpDelegate;
        
        public garreVia._DvoicerlibEvents_OnAfterPickupEventHandler m_OnAfterPickupDelegate;
        
        public garreVia._DvoicerlibEvents_OnBusyDetectedEventHandler m_OnBusyDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnAfterDialEventHandler m_OnAfterDialDelegate;
        
        public garreVia._DvoicerlibEvents_OnRingDetectedEventHandler m_OnRingDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnLineReadyEventHandler m_OnLineReadyDelegate;
        
        public garreVia._DvoicerlibEvents_OnLineOffEventHandler m_OnLineOffDelegate;
        
        public garreVia._DvoicerlibEvents_OnCallingEventHandler m_OnCallingDelegate;
        
        public garreVia._DvoicerlibEvents_OnDialToneDetectedEventHandler m_OnDialToneDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnDigitDetectedEventHandler m_OnDigitDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnAnswerDetectedEventHandler m_OnAnswerDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnDigitsReceivedEventHandler m_OnDigitsReceivedDelegate;
        
        public garreVia._DvoicerlibEvents_OnFaxDetectedEventHandler m_OnFaxDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnAfterFlashEventHandler m_OnAfterFlashDelegate;
        
        /// <summary>
        /// The play-stop handler takes two shorts, while the play-start handler further down takes
        /// one, so one method cannot be assigned to both fields.
        /// </summary>
        public garreVia._DvoicerlibEvents_OnPlayStopEventHandler m_OnPlayStopDelegate;
        
        public garreVia._DvoicerlibEvents_OnE1StateChangeEventHandler m_OnE1StateChangeDelegate;
        
        public garreVia._DvoicerlibEvents_OnE1GroupBEventHandler m_OnE1GroupBDelegate;
        
        public garreVia._DvoicerlibEvents_OnPlayStartEventHandler m_OnPlayStartDelegate;
        
        public garreVia._DvoicerlibEvents_OnMenuEventHandler m_OnMenuDelegate;
        
        public garreVia._DvoicerlibEvents_OnPromptEventHandler m_OnPromptDelegate;
        
        public garreVia._DvoicerlibEvents_OnR2ReceivedEventHandler m_OnR2ReceivedDelegate;
        
        /// <summary>
        /// The caller-ID handler receives a string as its second argument, which OnCallerID passes
        /// on exactly as it arrived.
        /// </summary>
        public garreVia._DvoicerlibEvents_OnCallerIDEventHandler m_OnCallerIDDelegate;
        
        public garreVia._DvoicerlibEvents_OnRecordStartEventHandler m_OnRecordStartDelegate;
        
        public garreVia._DvoicerlibEvents_OnRecordStopEventHandler m_OnRecordStopDelegate;
        
        /// <summary>
        /// This is the only handler type here whose second argument is an int rather than a short,
        /// matching the int that OnRecording receives.
        /// </summary>
        public garreVia._DvoicerlibEvents_OnRecordingEventHandler m_OnRecordingDelegate;
        
        public garreVia._DvoicerlibEvents_OnCallStateChangeEventHandler m_OnCallStateChangeDelegate;
        
        public garreVia._DvoicerlibEvents_OnAfterMakeCallEventHandler m_OnAfterMakeCallDelegate;
        
        public garreVia._DvoicerlibEvents_OnLoggerEventEventHandler m_OnLoggerEventDelegate;
        
        public garreVia._DvoicerlibEvents_OnE1AlarmEventHandler m_OnE1AlarmDelegate;
        
        public garreVia._DvoicerlibEvents_OnErrorDetectedEventHandler m_OnErrorDetectedDelegate;
        
        /// <summary>
        /// The framer-response handler takes three shorts, the same shape as the ISDN error
        /// handler, but each is reached only through its own method.
        /// </summary>
        public garreVia._DvoicerlibEvents_OnE1FramerResponseEventHandler m_OnE1FramerResponseDelegate;
        
        public garreVia._DvoicerlibEvents_OnAudioSignalDetectedEventHandler m_OnAudioSignalDetectedDelegate;
        
        public garreVia._DvoicerlibEvents_OnSilenceDetectedEventHandler m_OnSilenceDetectedDelegate;
        
        /// <summary>
        /// Public integer that this class shares with any code holding the sink. The constructor
        /// sets it to 0, and no method in this class reads or changes it afterwards, so any other
        /// value is written from outside.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Every interface method in this class has the same shape. It reads its own delegate field
        /// and, if that field holds a handler, calls the handler with the event's arguments. With
        /// no handler the call returns silently, and nothing is queued or remembered for a handler
        /// assigned later.
        /// </summary>
        public void OnFlashDetected(short A_1) {
            // Without this check, invoking a null delegate field would throw
            // NullReferenceException back to the caller of the interface method, so each unhandled
            // event would become an error instead of being ignored.
            if ((this.m_OnFlashDetectedDelegate != null)) {
                // If several handlers were combined into the field, they run one after another on
                // the calling thread, in the order they were added. An exception from one of them
                // stops the rest and propagates out of OnFlashDetected to its caller.
                this.m_OnFlashDetectedDelegate(A_1);
                return;
            }
        }
        
        /// <summary>
        /// For example, OnGSMTimeout(3, 7) becomes m_OnGSMTimeoutDelegate(3, 7) when a handler is
        /// set and does nothing when the field is null. Both shorts are passed as given, without
        /// range checks or reordering.
        /// </summary>
        public void OnGSMTimeout(short A_1, short A_2) {
            if ((this.m_OnGSMTimeoutDelegate != null)) {
                this.m_OnGSMTimeoutDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnGSMMessage(short A_1, short A_2) {
            if ((this.m_OnGSMMessageDelegate != null)) {
                this.m_OnGSMMessageDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnGSMSMSSent(short A_1) {
            if ((this.m_OnGSMSMSSentDelegate != null)) {
                this.m_OnGSMSMSSentDelegate(A_1);
                return;
            }
        }
        
        public void OnGSMError(short A_1, short A_2) {
            if ((this.m_OnGSMErrorDelegate != null)) {
                this.m_OnGSMErrorDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnGSMSMSReceived(short A_1) {
            if ((this.m_OnGSMSMSReceivedDelegate != null)) {
                this.m_OnGSMSMSReceivedDelegate(A_1);
                return;
            }
        }
        
        public void OnGSMReady(short A_1, short A_2) {
            if ((this.m_OnGSMReadyDelegate != null)) {
                this.m_OnGSMReadyDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnGSMSignalQuality(short A_1) {
            if ((this.m_OnGSMSignalQualityDelegate != null)) {
                this.m_OnGSMSignalQualityDelegate(A_1);
                return;
            }
        }
        
        /// <summary>
        /// Like every method here, this one returns nothing to its caller, so the handler cannot
        /// report a result back through this call.
        /// </summary>
        public void OnGSMReturnOK(short A_1, short A_2) {
            if ((this.m_OnGSMReturnOKDelegate != null)) {
                this.m_OnGSMReturnOKDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnGSMOtherCall(short A_1) {
            if ((this.m_OnGSMOtherCallDelegate != null)) {
                this.m_OnGSMOtherCallDelegate(A_1);
                return;
            }
        }
        
        public void OnGSMMemory(short A_1) {
            if ((this.m_OnGSMMemoryDelegate != null)) {
                this.m_OnGSMMemoryDelegate(A_1);
                return;
            }
        }
        
        /// <summary>
        /// Memory and memory-full notifications go through separate fields, so a handler for
        /// OnGSMMemory does not receive OnGSMMemoryFull calls.
        /// </summary>
        public void OnGSMMemoryFull(short A_1) {
            if ((this.m_OnGSMMemoryFullDelegate != null)) {
                this.m_OnGSMMemoryFullDelegate(A_1);
                return;
            }
        }
        
        public void OnCallProgressTimeout(short A_1) {
            if ((this.m_OnCallProgressTimeoutDelegate != null)) {
                this.m_OnCallProgressTimeoutDelegate(A_1);
                return;
            }
        }
        
        public void OnMailBoxDetected(short A_1, short A_2) {
            if ((this.m_OnMailBoxDetectedDelegate != null)) {
                this.m_OnMailBoxDetectedDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnGSMSIM(short A_1, short A_2) {
            if ((this.m_OnGSMSIMDelegate != null)) {
                this.m_OnGSMSIMDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnGSMSMSConfirmation(short A_1) {
            if ((this.m_OnGSMSMSConfirmationDelegate != null)) {
                this.m_OnGSMSMSConfirmationDelegate(A_1);
                return;
            }
        }
        
        /// <summary>
        /// Two shorts are forwarded in order. The method adds no checks, so any meaning of A_1 and
        /// A_2 belongs to the handler.
        /// </summary>
        public void OnChannel(short A_1, short A_2) {
            if ((this.m_OnChannelDelegate != null)) {
                this.m_OnChannelDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// The string argument is handed on unchanged, so null or empty text reaches the handler
        /// exactly as the caller supplied it.
        /// </summary>
        public void OnNameID(short A_1, string A_2) {
            if ((this.m_OnNameIDDelegate != null)) {
                this.m_OnNameIDDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnText(short A_1) {
            if ((this.m_OnTextDelegate != null)) {
                this.m_OnTextDelegate(A_1);
                return;
            }
        }
        
        public void OnReverseCharging(short A_1) {
            if ((this.m_OnReverseChargingDelegate != null)) {
                this.m_OnReverseChargingDelegate(A_1);
                return;
            }
        }
        
        /// <summary>
        /// The parameter list is split across two lines but is an ordinary four-short signature,
        /// and all four values are forwarded in their original order.
        /// </summary>
        public void OnErrorNodeConfig(short A_1, short A_2, short A_3
                        , short A_4) {
            if ((this.m_OnErrorNodeConfigDelegate != null)) {
                this.m_OnErrorNodeConfigDelegate(A_1, A_2, A_3, A_4);
                return;
            }
        }
        
        /// <summary>
        /// Three shorts pass straight through to the handler with no transformation.
        /// </summary>
        public void OnISDNError(short A_1, short A_2, short A_3) {
            if ((this.m_OnISDNErrorDelegate != null)) {
                this.m_OnISDNErrorDelegate(A_1, A_2, A_3);
                return;
            }
        }
        
        public void OnAfterHangUp(short A_1) {
            if ((this.m_OnAfterHangUpDelegate != null)) {
                this.m_OnAfterHangUpDelegate(A_1);
                return;
            }
        }
        
        public void OnAfterPickup(short A_1) {
            if ((this.m_OnAfterPickupDelegate != null)) {
                this.m_OnAfterPickupDelegate(A_1);
                return;
            }
        }
        
        public void OnBusyDetected(short A_1) {
            if ((this.m_OnBusyDetectedDelegate != null)) {
                this.m_OnBusyDetectedDelegate(A_1);
                return;
            }
        }
        
        /// <summary>
        /// Dialling-related events are split into OnAfterDial, OnAfterMakeCall and
        /// OnDialToneDetected, each with its own field, so a handler stored in one field hears none
        /// of the others.
        /// </summary>
        public void OnAfterDial(short A_1) {
            if ((this.m_OnAfterDialDelegate != null)) {
                this.m_OnAfterDialDelegate(A_1);
                return;
            }
        }
        
        public void OnRingDetected(short A_1) {
            if ((this.m_OnRingDetectedDelegate != null)) {
                this.m_OnRingDetectedDelegate(A_1);
                return;
            }
        }
        
        public void OnLineReady(short A_1) {
            if ((this.m_OnLineReadyDelegate != null)) {
                this.m_OnLineReadyDelegate(A_1);
                return;
            }
        }
        
        public void OnLineOff(short A_1) {
            if ((this.m_OnLineOffDelegate != null)) {
                this.m_OnLineOffDelegate(A_1);
                return;
            }
        }
        
        public void OnCalling(short A_1) {
            if ((this.m_OnCallingDelegate != null)) {
                this.m_OnCallingDelegate(A_1);
                return;
            }
        }
        
        public void OnDialToneDetected(short A_1) {
            if ((this.m_OnDialToneDetectedDelegate != null)) {
                this.m_OnDialToneDetectedDelegate(A_1);
                return;
            }
        }
        
        /// <summary>
        /// OnDigitDetected and OnDigitsReceived both take two shorts but read different fields, so
        /// a handler must be stored in each field whose events it should receive.
        /// </summary>
        public void OnDigitDetected(short A_1, short A_2) {
            if ((this.m_OnDigitDetectedDelegate != null)) {
                this.m_OnDigitDetectedDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnAnswerDetected(short A_1, short A_2) {
            if ((this.m_OnAnswerDetectedDelegate != null)) {
                this.m_OnAnswerDetectedDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// With no handler in m_OnDigitsReceivedDelegate, the call returns and the two values are
        /// not kept anywhere.
        /// </summary>
        public void OnDigitsReceived(short A_1, short A_2) {
            if ((this.m_OnDigitsReceivedDelegate != null)) {
                this.m_OnDigitsReceivedDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnFaxDetected(short A_1) {
            if ((this.m_OnFaxDetectedDelegate != null)) {
                this.m_OnFaxDetectedDelegate(A_1);
                return;
            }
        }
        
        public void OnAfterFlash(short A_1) {
            if ((this.m_OnAfterFlashDelegate != null)) {
                this.m_OnAfterFlashDelegate(A_1);
                return;
            }
        }
        
        public void OnPlayStop(short A_1, short A_2) {
            if ((this.m_OnPlayStopDelegate != null)) {
                this.m_OnPlayStopDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnE1StateChange(short A_1, short A_2) {
            if ((this.m_OnE1StateChangeDelegate != null)) {
                this.m_OnE1StateChangeDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnE1GroupB(short A_1, short A_2) {
            if ((this.m_OnE1GroupBDelegate != null)) {
                this.m_OnE1GroupBDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnPlayStart(short A_1) {
            if ((this.m_OnPlayStartDelegate != null)) {
                this.m_OnPlayStartDelegate(A_1);
                return;
            }
        }
        
        /// <summary>
        /// The argument order short, string, short is kept when forwarding. OnPrompt below uses the
        /// same shape with its own field.
        /// </summary>
        public void OnMenu(short A_1, string A_2, short A_3) {
            if ((this.m_OnMenuDelegate != null)) {
                this.m_OnMenuDelegate(A_1, A_2, A_3);
                return;
            }
        }
        
        public void OnPrompt(short A_1, string A_2, short A_3) {
            if ((this.m_OnPromptDelegate != null)) {
                this.m_OnPromptDelegate(A_1, A_2, A_3);
                return;
            }
        }
        
        public void OnR2Received(short A_1, short A_2) {
            if ((this.m_OnR2ReceivedDelegate != null)) {
                this.m_OnR2ReceivedDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// A null or empty caller string is not filtered here and is passed to the handler as
        /// received.
        /// </summary>
        public void OnCallerID(short A_1, string A_2) {
            if ((this.m_OnCallerIDDelegate != null)) {
                this.m_OnCallerIDDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnRecordStart(short A_1) {
            if ((this.m_OnRecordStartDelegate != null)) {
                this.m_OnRecordStartDelegate(A_1);
                return;
            }
        }
        
        public void OnRecordStop(short A_1, short A_2) {
            if ((this.m_OnRecordStopDelegate != null)) {
                this.m_OnRecordStopDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// A_2 is an int, so a value such as 70000, which lies beyond the short range of -32768 to
        /// 32767, reaches the handler intact. The short parameters elsewhere are limited to that
        /// range by their type.
        /// </summary>
        public void OnRecording(short A_1, int A_2) {
            if ((this.m_OnRecordingDelegate != null)) {
                this.m_OnRecordingDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// Call-state changes are forwarded as two shorts, in order, to the single handler field
        /// read here.
        /// </summary>
        public void OnCallStateChange(short A_1, short A_2) {
            if ((this.m_OnCallStateChangeDelegate != null)) {
                this.m_OnCallStateChangeDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnAfterMakeCall(short A_1, short A_2) {
            if ((this.m_OnAfterMakeCallDelegate != null)) {
                this.m_OnAfterMakeCallDelegate(A_1, A_2);
                return;
            }
        }
        
        public void OnLoggerEvent(short A_1, short A_2) {
            if ((this.m_OnLoggerEventDelegate != null)) {
                this.m_OnLoggerEventDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// OnE1Alarm carries four shorts, like OnErrorNodeConfig, and forwards them in the same
        /// order.
        /// </summary>
        public void OnE1Alarm(short A_1, short A_2, short A_3, short A_4
                        ) {
            if ((this.m_OnE1AlarmDelegate != null)) {
                this.m_OnE1AlarmDelegate(A_1, A_2, A_3, A_4);
                return;
            }
        }
        
        public void OnErrorDetected(short A_1, short A_2) {
            if ((this.m_OnErrorDetectedDelegate != null)) {
                this.m_OnErrorDetectedDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// Three shorts are forwarded in order, the same as OnISDNError, but to a different field.
        /// </summary>
        public void OnE1FramerResponse(short A_1, short A_2, short A_3) {
            if ((this.m_OnE1FramerResponseDelegate != null)) {
                this.m_OnE1FramerResponseDelegate(A_1, A_2, A_3);
                return;
            }
        }
        
        public void OnAudioSignalDetected(short A_1, short A_2) {
            if ((this.m_OnAudioSignalDetectedDelegate != null)) {
                this.m_OnAudioSignalDetectedDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// The last event method keeps the same rule: when m_OnSilenceDetectedDelegate is null, the
        /// call returns without effect.
        /// </summary>
        public void OnSilenceDetected(short A_1, short A_2) {
            if ((this.m_OnSilenceDetectedDelegate != null)) {
                this.m_OnSilenceDetectedDelegate(A_1, A_2);
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create a sink. Each new instance starts with
        /// cookie 0 and no handlers, which makes every event method a no-op until fields are
        /// assigned.
        /// </summary>
        internal _DvoicerlibEvents_SinkHelper() {
            // The cookie starts at 0, and this class never changes it afterwards.
            this.m_dwCookie = 0;
            // Each event field is set to null in declaration order, so no event has a listener
            // when construction finishes.
            this.m_OnFlashDetectedDelegate = null;
            this.m_OnGSMTimeoutDelegate = null;
            this.m_OnGSMMessageDelegate = null;
            this.m_OnGSMSMSSentDelegate = null;
            this.m_OnGSMErrorDelegate = null;
            this.m_OnGSMSMSReceivedDelegate = null;
            this.m_OnGSMReadyDelegate = null;
            this.m_OnGSMSignalQualityDelegate = null;
            this.m_OnGSMReturnOKDelegate = null;
            this.m_OnGSMOtherCallDelegate = null;
            this.m_OnGSMMemoryDelegate = null;
            this.m_OnGSMMemoryFullDelegate = null;
            this.m_OnCallProgressTimeoutDelegate = null;
            this.m_OnMailBoxDetectedDelegate = null;
            this.m_OnGSMSIMDelegate = null;
            this.m_OnGSMSMSConfirmationDelegate = null;
            this.m_OnChannelDelegate = null;
            this.m_OnNameIDDelegate = null;
            this.m_OnTextDelegate = null;
            this.m_OnReverseChargingDelegate = null;
            this.m_OnErrorNodeConfigDelegate = null;
            this.m_OnISDNErrorDelegate = null;
            this.m_OnAfterHangUpDelegate = null;
            this.m_OnAfterPickupDelegate = null;
            this.m_OnBusyDetectedDelegate = null;
            this.m_OnAfterDialDelegate = null;
            this.m_OnRingDetectedDelegate = null;
            this.m_OnLineReadyDelegate = null;
            this.m_OnLineOffDelegate = null;
            this.m_OnCallingDelegate = null;
            this.m_OnDialToneDetectedDelegate = null;
            this.m_OnDigitDetectedDelegate = null;
            this.m_OnAnswerDetectedDelegate = null;
            this.m_OnDigitsReceivedDelegate = null;
            this.m_OnFaxDetectedDelegate = null;
            this.m_OnAfterFlashDelegate = null;
            this.m_OnPlayStopDelegate = null;
            this.m_OnE1StateChangeDelegate = null;
            this.m_OnE1GroupBDelegate = null;
            this.m_OnPlayStartDelegate = null;
            this.m_OnMenuDelegate = null;
            this.m_OnPromptDelegate = null;
            this.m_OnR2ReceivedDelegate = null;
            this.m_OnCallerIDDelegate = null;
            this.m_OnRecordStartDelegate = null;
            this.m_OnRecordStopDelegate = null;
            this.m_OnRecordingDelegate = null;
            this.m_OnCallStateChangeDelegate = null;
            this.m_OnAfterMakeCallDelegate = null;
            this.m_OnLoggerEventDelegate = null;
            this.m_OnE1AlarmDelegate = null;
            this.m_OnErrorDetectedDelegate = null;
            this.m_OnE1FramerResponseDelegate = null;
            this.m_OnAudioSignalDetectedDelegate = null;
            // Once this last field is cleared the sink can receive interface calls, and every one
            // of them is dropped until a caller stores handlers.
            this.m_OnSilenceDetectedDelegate = null;
        }
    }
}
#pragma warning restore 1591
