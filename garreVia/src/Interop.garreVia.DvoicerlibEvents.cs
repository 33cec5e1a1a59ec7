/*
 * Declares a dispatch-only event interface that a COM component calls back into, and one delegate
 * type per event with the same parameter list. Because the interface is IDispatch-based, the
 * caller picks a method by its DispId and passes arguments by position. So each member's DispId
 * and parameter order, not its name or its place in the list, decide which handler runs and what
 * values it receives. Most events carry a 16-bit port number; the others identify a card and span,
 * or a pair of ports. The delegates are hidden from COM and let managed code give each event a
 * handler of matching type.
 */
namespace garreVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sinks are looked up under this Guid as the interface ID, so changing it breaks the
    /// connection to the source. With InterfaceIsIDispatch no vtable layout is relied on, so
    /// reordering members here does not change which one a DispId reaches.
    /// </summary>
    [ComImport, Guid("DA754265-DA71-4294-A822-622E15579474"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1000)]
    public interface _DvoicerlibEvents
    {
        /// <summary>
        /// DispIds run upward from 0x385 in declaration order. Some are written in decimal: 920,
        /// 930, 940 and 950 are 0x398, 0x3A2, 0x3AC and 0x3B6 in the same series.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x385)]
        void OnAfterPickup([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x386)]
        void OnBusyDetected([In] short Port);
        [DispId(0x387), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnAfterDial([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x388)]
        void OnRingDetected([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x389)]
        void OnLineReady([In] short Port);
        [DispId(0x38a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnLineOff([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x38b)]
        void OnCalling([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x38c)]
        void OnDialToneDetected([In] short Port);
        [DispId(0x38d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnDigitDetected([In] short Port, [In] short Digit);
        [DispId(0x38e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnAnswerDetected([In] short Port, [In] short AnswerType);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x38f)]
        void OnDigitsReceived([In] short Port, [In] short Status);
        [DispId(0x390), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnFaxDetected([In] short Port);
        [DispId(0x391), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnAfterFlash([In] short Port);
        /// <summary>
        /// OnPlayStop and OnRecordStop both pass a StopStatus, while their start counterparts,
        /// OnPlayStart and OnRecordStart, pass only the port.
        /// </summary>
        [DispId(0x392), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnPlayStop([In] short Port, [In] short StopStatus);
        /// <summary>
        /// The DispId after OnPlayStop's 0x392 is 0x396. No member uses 0x393 through 0x395, so a
        /// call on those numbers finds no handler on this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x396)]
        void OnE1StateChange([In] short Port, [In] short State);
        [DispId(0x397), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnE1GroupB([In] short Port, [In] short Value);
        /// <summary>
        /// 920 is decimal for 0x398, between OnE1GroupB (0x397) and OnMenu (0x399).
        /// </summary>
        [DispId(920), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnPlayStart([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x399)]
        void OnMenu([In] short Port, [MarshalAs(UnmanagedType.BStr), In] string OptionSelected, [In] short Status);
        [DispId(0x39a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnPrompt([In] short Port, [MarshalAs(UnmanagedType.BStr), In] string Value, [In] short Status);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x39b)]
        void OnR2Received([In] short Port, [In] short Signal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x39c)]
        void OnCallerID([In] short Port, [MarshalAs(UnmanagedType.BStr), In] string Number);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x39d)]
        void OnRecordStart([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x39e)]
        void OnRecordStop([In] short Port, [In] short StopStatus);
        /// <summary>
        /// ElapsedTime is the only 32-bit parameter in the interface; every other argument is a
        /// short, which tops out at 32767.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x39f)]
        void OnRecording([In] short Port, [In] int ElapsedTime);
        [DispId(0x3a0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnCallStateChange([In] short Port, [In] short Status);
        [DispId(0x3a1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnAfterMakeCall([In] short Port, [In] short Status);
        /// <summary>
        /// 930 is decimal for 0x3A2, following OnAfterMakeCall at 0x3A1.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(930)]
        void OnLoggerEvent([In] short Port, [In] short LoggerStatus);
        /// <summary>
        /// OnE1Alarm, OnErrorDetected and OnE1FramerResponse, and later OnErrorNodeConfig and
        /// OnISDNError, name their first argument Card, not Port. The value is a card number, not a
        /// port index.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3a3)]
        void OnE1Alarm([In] short Card, [In] short E1Id, [In] short AlarmCode, [In] short AlarmData);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3a4)]
        void OnErrorDetected([In] short Card, [In] short ErrorCode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3a5)]
        void OnE1FramerResponse([In] short Card, [In] short Data1, [In] short Data2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3a6)]
        void OnAudioSignalDetected([In] short Port, [In] short SignalCode);
        [DispId(0x3a7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnSilenceDetected([In] short Port, [In] short State);
        [DispId(0x3a8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnFlashDetected([In] short Port);
        /// <summary>
        /// The GSM events from 0x3A9 to 0x3B3, plus OnGSMSIM and OnGSMSMSConfirmation, pass either
        /// just the Port or a Port and a State.
        /// </summary>
        [DispId(0x3a9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnGSMTimeout([In] short Port, [In] short State);
        [DispId(0x3aa), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnGSMMessage([In] short Port, [In] short State);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3ab)]
        void OnGSMSMSSent([In] short Port);
        /// <summary>
        /// 940 is decimal for 0x3AC, between OnGSMSMSSent (0x3AB) and OnGSMSMSReceived (0x3AD).
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(940)]
        void OnGSMError([In] short Port, [In] short State);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3ad)]
        void OnGSMSMSReceived([In] short Port);
        [DispId(0x3ae), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnGSMReady([In] short Port, [In] short State);
        /// <summary>
        /// OnGSMSignalQuality passes only the port; no quality value travels with the call.
        /// </summary>
        [DispId(0x3af), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnGSMSignalQuality([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3b0)]
        void OnGSMReturnOK([In] short Port, [In] short State);
        [DispId(0x3b1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnGSMOtherCall([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3b2)]
        void OnGSMMemory([In] short Port);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3b3)]
        void OnGSMMemoryFull([In] short Port);
        [DispId(0x3b4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnCallProgressTimeout([In] short Port);
        [DispId(0x3b5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnMailBoxDetected([In] short Port, [In] short State);
        /// <summary>
        /// 950 is decimal for 0x3B6, between OnMailBoxDetected (0x3B5) and OnGSMSMSConfirmation
        /// (0x3B7).
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(950)]
        void OnGSMSIM([In] short Port, [In] short State);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3b7)]
        void OnGSMSMSConfirmation([In] short Port);
        /// <summary>
        /// OnChannel is the only event carrying two port numbers, OldPort then NewPort. Dispatch
        /// passes arguments by position, so swapping them in this declaration would swap the values
        /// handlers receive.
        /// </summary>
        [DispId(0x3b8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnChannel([In] short OldPort, [In] short NewPort);
        [DispId(0x3b9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnNameID([In] short Port, [MarshalAs(UnmanagedType.BStr), In] string Name);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3ba)]
        void OnText([In] short Port);
        [DispId(0x3bb), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnReverseCharging([In] short Port);
        /// <summary>
        /// OnErrorNodeConfig has the same four-short shape as OnE1Alarm, but names its second
        /// argument Span where OnE1Alarm has E1Id.
        /// </summary>
        [DispId(0x3bc), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnErrorNodeConfig([In] short Card, [In] short Span, [In] short AlarmCode, [In] short AlarmData);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3bd)]
        void OnISDNError([In] short Card, [In] short Span, [In] short Code);
        /// <summary>
        /// OnAfterHangUp has the highest DispId, 0x3BE, closing the series of 55 events.
        /// </summary>
        [DispId(0x3be), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnAfterHangUp([In] short Port);
    }

    /// <summary>
    /// The delegates below are listed by name, not by DispId. Each repeats the parameter types and
    /// order of the interface method of the same name, so a handler of that delegate type can
    /// receive that event's arguments unchanged. ComVisible(false) keeps them out of what COM can
    /// see.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnAfterDialEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnAfterFlashEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnAfterHangUpEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnAfterMakeCallEventHandler(short Port, short Status);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnAfterPickupEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnAnswerDetectedEventHandler(short Port, short AnswerType);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnAudioSignalDetectedEventHandler(short Port, short SignalCode);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnBusyDetectedEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnCallProgressTimeoutEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnCallStateChangeEventHandler(short Port, short Status);

    /// <summary>
    /// The BStr attribute matches the marshalling declared on OnCallerID's Number parameter, so the
    /// delegate and the interface method describe the string the same way.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnCallerIDEventHandler(short Port, [MarshalAs(UnmanagedType.BStr)] string Number);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnCallingEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnChannelEventHandler(short OldPort, short NewPort);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnDialToneDetectedEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnDigitDetectedEventHandler(short Port, short Digit);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnDigitsReceivedEventHandler(short Port, short Status);

    /// <summary>
    /// Like its interface method, this delegate takes a card number first, not a port, followed by
    /// the E1 index and the alarm code and data.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnE1AlarmEventHandler(short Card, short E1Id, short AlarmCode, short AlarmData);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnE1FramerResponseEventHandler(short Card, short Data1, short Data2);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnE1GroupBEventHandler(short Port, short Value);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnE1StateChangeEventHandler(short Port, short State);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnErrorDetectedEventHandler(short Card, short ErrorCode);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnErrorNodeConfigEventHandler(short Card, short Span, short AlarmCode, short AlarmData);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnFaxDetectedEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnFlashDetectedEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMErrorEventHandler(short Port, short State);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMMemoryEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMMemoryFullEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMMessageEventHandler(short Port, short State);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMOtherCallEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMReadyEventHandler(short Port, short State);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMReturnOKEventHandler(short Port, short State);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMSIMEventHandler(short Port, short State);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMSMSConfirmationEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMSMSReceivedEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMSMSSentEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMSignalQualityEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnGSMTimeoutEventHandler(short Port, short State);

    /// <summary>
    /// OnISDNError passes Card, Span and Code in that order; reordering these parameters would no
    /// longer match the positional arguments of the interface method.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnISDNErrorEventHandler(short Card, short Span, short Code);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnLineOffEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnLineReadyEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnLoggerEventEventHandler(short Port, short LoggerStatus);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnMailBoxDetectedEventHandler(short Port, short State);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnMenuEventHandler(short Port, [MarshalAs(UnmanagedType.BStr)] string OptionSelected, short Status);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnNameIDEventHandler(short Port, [MarshalAs(UnmanagedType.BStr)] string Name);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnPlayStartEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnPlayStopEventHandler(short Port, short StopStatus);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnPromptEventHandler(short Port, [MarshalAs(UnmanagedType.BStr)] string Value, short Status);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnR2ReceivedEventHandler(short Port, short Signal);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnRecordStartEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnRecordStopEventHandler(short Port, short StopStatus);

    /// <summary>
    /// ElapsedTime stays int here, as in OnRecording. Narrowing it to short would break the match
    /// with the interface and could not hold values above 32767.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnRecordingEventHandler(short Port, int ElapsedTime);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnReverseChargingEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnRingDetectedEventHandler(short Port);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnSilenceDetectedEventHandler(short Port, short State);

    [ComVisible(false)]
    public delegate void _DvoicerlibEvents_OnTextEventHandler(short Port);
}
