/*
 * Declares a late-bound COM dispatch interface for a telephony card library, with calls for
 * dialing, playback, recording, R2, E1, ISDN, GSM and H.100 switching. No logic runs in managed
 * code: each member is a stub that the runtime turns into an IDispatch::Invoke call on the COM
 * object, using the member's DispId. Almost every call is keyed by a short Port or Card number.
 * Most return a short status; a few return bool, an int, or nothing. Any state shared between
 * calls, such as formats, playlists, chat rooms and per-port threads, lives in the COM object, and
 * later calls reach it by passing the same Port, Card or handle. StartBrabevanLib and
 * ShutdownBrabevanLib take no arguments and act on the library as a whole.
 */
namespace garreVia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The Guid must match the interface identifier the COM server registers. With ComImport the
    /// runtime only wraps an existing COM object, so casting an object to this type throws
    /// InvalidCastException if the object does not answer QueryInterface for that identifier.
    /// Because the interface is InterfaceIsIDispatch, calls are bound by DispId through
    /// IDispatch::Invoke rather than by vtable slot. Member order here therefore does not matter,
    /// but editing a DispId silently rebinds that method to a different server member.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("0AFAC220-AE08-4FC1-BC70-6DAC052C20E9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _Dvoicerlib
    {
        
        /// <summary>
        /// -552 is the standard ActiveX dispatch identifier for an about box, not a
        /// library-specific number. It is the only negative DispId in this interface. Every member
        /// carries the same MethodImpl flags, so any change to them should be made uniformly.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();
        
        /// <summary>
        /// Takes no Port or Card, so it is not bound to any one channel. Its short result has the
        /// same type that ReturnCodeToString accepts for conversion to text.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        short StartBrabevanLib();
        
        /// <summary>
        /// Also takes no arguments. For comparison, HangUp(3) becomes an Invoke with DispId 4 and
        /// the single argument 3, while this call carries an empty argument list.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        short ShutdownBrabevanLib();
        
        /// <summary>
        /// PauseAfterPickup is an int while most other per-port values are short, so it can carry
        /// values above 32767.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        short PickUp(short Port, int PauseAfterPickup);
        
        /// <summary>
        /// Port is a short, so the largest positive port number any Port argument can express is
        /// 32767.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        short HangUp(short Port);
        
        /// <summary>
        /// Command is an int, wider than the short command selectors of SetDetectionType or
        /// ConfigCustomCAS, so values outside the short range reach the server unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        short SendR2Command(short Port, int Command);
        
        /// <summary>
        /// Nothing is cached on the managed side. Each call is a fresh round trip through
        /// IDispatch::Invoke, so polling this in a tight loop costs one dispatch per poll.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        short GetPortStatus(short Port);
        
        /// <summary>
        /// CPType is a short selector whose meaning is defined by the COM server; this interface
        /// gives no list of valid values.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        short EnableCallProgress(short Port, short CPType);
        
        /// <summary>
        /// Takes only the Port, so undoing EnableCallProgress does not need the CPType that was
        /// used to enable it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        short DisableCallProgress(short Port);
        
        /// <summary>
        /// Enable is a short rather than a bool, so the server receives whatever integer is passed,
        /// not just 0 or 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        short SetDetectionType(short Port, short Command, short Enable);
        
        /// <summary>
        /// Keyed by Card rather than Port. GetCardNumber maps an absolute port to the card index
        /// this expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        short SetFrequency(short Card, short Frequency);
        
        /// <summary>
        /// Number is marshalled as a BSTR, and a null managed string arrives as a null BSTR.
        /// DialType is a short code that MakeCall also takes. PauseAfterDial is an int, like
        /// PauseAfterPickup.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        short Dial(short Port, [MarshalAs(UnmanagedType.BStr)] string Number, int PauseAfterDial, short DialType);
        
        /// <summary>
        /// The three delays are ushort, so 0 to 65535 can be passed and negative values cannot be
        /// expressed. No Port or Card argument is given, so the delays are not tied to one channel.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        short SetDialDelays(ushort CommaDelay, ushort DotDelay, ushort SemicolonDelay);
        
        /// <summary>
        /// Gain is a short whole number here, unlike SetDigitGain, which takes a float.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        short SetRecordGain(short Port, short Gain);
        
        /// <summary>
        /// GetPlayFormat returns a short of the same type, so the format stored for a Port can be
        /// read back through that member.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        short SetPlayFormat(short Port, short FileFormat);
        
        /// <summary>
        /// GetRecordFormat is the matching reader and also returns a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        short SetRecordFormat(short Port, short FileFormat);
        
        /// <summary>
        /// EnableAnswerDetection and DisableAnswerDetection form a pair that needs nothing but the
        /// Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        short EnableAnswerDetection(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        short DisableAnswerDetection(short Port);
        
        /// <summary>
        /// Sensibility has the same short type as the PulseSensibility argument of MenuStart and
        /// PromptStart. Those two members can switch pulse detection on through their own bool
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        short EnablePulseDetection(short Port, short Sensibility);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        short DisablePulseDetection(short Port);
        
        /// <summary>
        /// Both timeouts are int, so they can exceed 32767, whereas MenuStart and PromptStart take
        /// short timeouts. TermDigits travels as a BSTR, and MaxDigits as a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        short GetDigits(short Port, short MaxDigits, [MarshalAs(UnmanagedType.BStr)] string TermDigits, int DigitsTimeOut, int InterDigitsTimeOut);
        
        /// <summary>
        /// Needs only the Port and has no digit-count or string argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        short ClearDigits(short Port);
        
        /// <summary>
        /// szDigits is declared LPWStr rather than BStr, like the other sz-prefixed string
        /// arguments in this interface, so it is marshalled as a pointer to a null-terminated
        /// UTF-16 string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        short ReadDigits(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szDigits);
        
        /// <summary>
        /// Besides Port and the two BSTR strings, Origin is the only argument, and it is an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        short PlayFile(short Port, [MarshalAs(UnmanagedType.BStr)] string FileName, [MarshalAs(UnmanagedType.BStr)] string TermDigits, int Origin);
        
        /// <summary>
        /// IsPlaying takes the same Port and returns a bool, so it can be used to see whether
        /// playback is still running.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        short StopPlayFile(short Port);
        
        /// <summary>
        /// Unlike PlayFile, there is no Origin argument; the only values passed are Port, FileName
        /// and TermDigits.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        short RecordFile(short Port, [MarshalAs(UnmanagedType.BStr)] string FileName, [MarshalAs(UnmanagedType.BStr)] string TermDigits);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]
        short StopRecordFile(short Port);
        
        /// <summary>
        /// Paused is a bool here, whereas PauseInputBuffer takes its Paused flag as a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(38)]
        short RecordPause(short Port, bool Paused);
        
        /// <summary>
        /// Returns a bool through Invoke rather than a short status, so its result cannot be passed
        /// to ReturnCodeToString.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        bool IsPlaying(short Port);
        
        /// <summary>
        /// Like IsPlaying, this returns a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        bool IsRecording(short Port);
        
        /// <summary>
        /// Keyed by Card with a Cmd selector, and GainValue is a float, so fractional gains reach
        /// the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        short SetDigitGain(short Card, short Cmd, float GainValue);
        
        /// <summary>
        /// Digit is an sbyte, holding -128 to 127. That is enough for one ASCII character: for
        /// example, '5' cast to sbyte is 53.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        short SetDigitFrequency(short Card, short Cmd, short Frequency, sbyte Digit, int FrequencyValue);
        
        /// <summary>
        /// Dig is a short, not a string, unlike the Digit arguments of the SetCall members, which
        /// are BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        short GenerateMF(short Port, short TypeMF, short Dig);
        
        /// <summary>
        /// Value is a short. SetLoggerSilenceThreshold takes a similar short threshold for the
        /// logger path.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        short SetSilenceThreshold(short Port, short Value);
        
        /// <summary>
        /// Takes two float values whose meaning depends on the short DetectionType selector, and
        /// applies per Card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        short SetCardDetections(short Card, short DetectionType, float Value1, float Value2);
        
        /// <summary>
        /// Keyed per Card, not per Port, so one call reports for the whole card index passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        short GetAlarmStatus(short Card);
        
        /// <summary>
        /// Device selects a framer on the card. SetE1CRC4Option uses the same Card plus device
        /// pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        short SetFramerLoop(short Card, short Device, short LoopType);
        
        /// <summary>
        /// ChatRoom is an int, the same type as the handle CreateChatRoom returns, so that handle
        /// can be passed straight in.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        short SetPortChatLog(short Port, int ChatRoom, short Enable);
        
        /// <summary>
        /// txrx selects the direction with a short code, and Value is a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        short SetPortGain(short Port, short txrx, short Value);
        
        /// <summary>
        /// CreateE1Thread, ConfigE1Thread, EnableE1Thread, DisableE1Thread, GetE1ThreadStatus and
        /// DestroyE1Thread all take the same Port, so together they address one per-port object in
        /// the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        short CreateE1Thread(short Port);
        
        /// <summary>
        /// Takes the same single Port key that CreateE1Thread took.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(51)]
        short DestroyE1Thread(short Port);
        
        /// <summary>
        /// ID travels as a BSTR. Most other string inputs passed with a Port use BStr as well; the
        /// GSM and text members instead use LPWStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(53)]
        short SetPortID(short Port, [MarshalAs(UnmanagedType.BStr)] string ID);
        
        /// <summary>
        /// Both Count arguments are short. SetNextE1RxCount has the same shape and DispId 88.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(56)]
        short SetStartE1RxCount(short Port, short Count);
        
        /// <summary>
        /// The version is returned directly as a short. GetLibVersion, by contrast, fills a string
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(57)]
        short GetVersion(short Card);
        
        /// <summary>
        /// Returns an int handle. ChatAddPort, ChatRemovePort, ChatEnablePort, ChatDisablePort and
        /// DestroyChatRoom take this handle to name the room, so the caller must keep it. MaxPorts
        /// is a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(58)]
        int CreateChatRoom(short Card, short MaxPorts);
        
        /// <summary>
        /// Needs both a Card and the handle that CreateChatRoom returned, so the caller must keep
        /// the pair together.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(59)]
        short DestroyChatRoom(short Card, int Handle);
        
        /// <summary>
        /// Takes only the chat room handle and a Port; the Card is not passed again.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(60)]
        short ChatAddPort(int Handle, short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61)]
        short ChatRemovePort(int Handle, short Port);
        
        /// <summary>
        /// Direction is a short code. ChatDisablePort takes no direction, so it has no
        /// per-direction form.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(62)]
        short ChatEnablePort(int Handle, short Port, short Direction);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63)]
        short ChatDisablePort(int Handle, short Port);
        
        /// <summary>
        /// Returns a bool, unlike PlayList, which returns a short status. Each item carries a short
        /// type, a value string, a Mask string and an int pause.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(64)]
        bool PlayListAdd(short Port, short ItemType, [MarshalAs(UnmanagedType.BStr)] string StringValue, [MarshalAs(UnmanagedType.BStr)] string Mask, int PauseBefore);
        
        /// <summary>
        /// PlayListClear is one of only five void members, along with AboutBox and the three
        /// ReturnCode conversion members, so it reports no result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65)]
        void PlayListClear(short Port);
        
        /// <summary>
        /// The count is a short, and PlayListRemoveItem takes its Index as a short too, so indices
        /// stay within the same range as the count.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(66)]
        short PlayListGetCount(short Port);
        
        /// <summary>
        /// Returns a bool rather than a short status, like PlayListAdd.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(67)]
        bool PlayListRemoveItem(short Port, short Index);
        
        /// <summary>
        /// Takes no item arguments of its own, only the Port and termination digits; it shares the
        /// Port key with PlayListAdd.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(68)]
        short PlayList(short Port, [MarshalAs(UnmanagedType.BStr)] string TermDigits);
        
        /// <summary>
        /// Value is a BSTR even for an amount, so the caller formats it first; for example, 12.50
        /// is passed as the text 12.50.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(69)]
        short PlayCurrency(short Port, [MarshalAs(UnmanagedType.BStr)] string Value, [MarshalAs(UnmanagedType.BStr)] string TermDigits, int PauseBefore);
        
        /// <summary>
        /// Has the same four-argument shape as PlayCurrency and PlayCardinal: a Value string, a
        /// TermDigits string and an int pause.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(70)]
        short PlayNumber(short Port, [MarshalAs(UnmanagedType.BStr)] string Value, [MarshalAs(UnmanagedType.BStr)] string TermDigits, int PauseBefore);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(71)]
        short PlayCardinal(short Port, [MarshalAs(UnmanagedType.BStr)] string Value, [MarshalAs(UnmanagedType.BStr)] string TermDigits, int PauseBefore);
        
        /// <summary>
        /// Like PlayNumber, the time is passed as a string, not as a DateTime or a number.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(72)]
        short PlayTime(short Port, [MarshalAs(UnmanagedType.BStr)] string Value, [MarshalAs(UnmanagedType.BStr)] string TermDigits, int PauseBefore);
        
        /// <summary>
        /// The only Play member with a Mask argument besides PlayListAdd, so its argument list has
        /// five parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(73)]
        short PlayDate(short Port, [MarshalAs(UnmanagedType.BStr)] string Value, [MarshalAs(UnmanagedType.BStr)] string Mask, [MarshalAs(UnmanagedType.BStr)] string TermDigits, int PauseBefore);
        
        /// <summary>
        /// InvalidDigitRetries is a short count placed between two BSTR phrase names.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(74)]
        short MenuErrorSettings(short Port, [MarshalAs(UnmanagedType.BStr)] string InvalidDigitPhrase, short InvalidDigitRetries, [MarshalAs(UnmanagedType.BStr)] string TimeOutPhrase);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(75)]
        short MenuAbort(short Port);
        
        /// <summary>
        /// TimeOut is a short here, so it tops out at 32767, whereas GetDigits takes int timeouts.
        /// EnablePulseDetection is a bool argument, separate from the EnablePulseDetection member.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(76)]
        short MenuStart(short Port, [MarshalAs(UnmanagedType.BStr)] string PlayMessage, [MarshalAs(UnmanagedType.BStr)] string ValidDigits, short TimeOut, bool EnablePulseDetection, short PulseSensibility);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(77)]
        short CancelGetDigits(short Port);
        
        /// <summary>
        /// Takes five BSTR strings and no numeric argument besides Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(78)]
        short PromptSettings(short Port, [MarshalAs(UnmanagedType.BStr)] string PlaybackPhrase, [MarshalAs(UnmanagedType.BStr)] string ConfirmationPhrase, [MarshalAs(UnmanagedType.BStr)] string RetryDigit, [MarshalAs(UnmanagedType.BStr)] string ConfirmationDigit, [MarshalAs(UnmanagedType.BStr)] string CancelDigit);
        
        /// <summary>
        /// Has twelve arguments: digit bounds, two timeouts and Retries as shorts, WithConfirmation
        /// and WithPlayback as bools, and pulse settings matching MenuStart.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(79)]
        short PromptStart(short Port, [MarshalAs(UnmanagedType.BStr)] string PromptMessage, short MinDigit, short MaxDigit, short TimeOut, short InterdigitTimeOut, [MarshalAs(UnmanagedType.BStr)] string TermDigits, bool WithConfirmation, bool WithPlayback, short Retries, bool EnablePulseDetection, short PulseSensibility);
        
        /// <summary>
        /// Takes only the Port, like MenuAbort.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(80)]
        short PromptAbort(short Port);
        
        /// <summary>
        /// Slot and bus are returned as int, wider than the short most card queries return.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(82)]
        int GetCardSlot(short Card);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(83)]
        int GetCardBus(short Card);
        
        /// <summary>
        /// Reports the port count for one card, while GetPortsCount takes no argument and reports
        /// the total.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(84)]
        short GetCardPortsCount(short Card);
        
        /// <summary>
        /// Together with GetRelativeChannelNumber, this splits an absolute port into a card and
        /// channel pair, and GetAbsolutePortNumber takes that pair back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(85)]
        short GetCardNumber(short AbsolutePort);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(86)]
        short GetRelativeChannelNumber(short AbsolutePort);
        
        /// <summary>
        /// The inverse direction of GetCardNumber and GetRelativeChannelNumber: a Card and
        /// RelativePort in, a single short port number out.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(87)]
        short GetAbsolutePortNumber(short Card, short RelativePort);
        
        /// <summary>
        /// Has the same shape as SetStartE1RxCount, with a Port and a short Count.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(88)]
        short SetNextE1RxCount(short Port, short Count);
        
        /// <summary>
        /// The AGC pair takes only the Port. EnableInputBuffer also has an Agc_Enable short of its
        /// own.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(91)]
        short EnableAGC(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(92)]
        short DisableAGC(short Port);
        
        /// <summary>
        /// DisableDTMFFilter and EnableDTMFFilter each need only the Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(93)]
        short DisableDTMFFilter(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(94)]
        short EnableDTMFFilter(short Port);
        
        /// <summary>
        /// Takes no arguments, so its count is not tied to any port or card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(95)]
        short GetCommandCount();
        
        /// <summary>
        /// The ConnectionType selector and three short parameters mirror DisconnectBus, which has
        /// the same five-argument shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(96)]
        short ConnectBus(short Card, short ConnectionType, short Param1, short Param2, short Param3);
        
        /// <summary>
        /// Keyed by Card, with an H100Type selector and two short parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(97)]
        short SetH100(short Card, short H100Type, short Param1, short Param2);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(98)]
        short R2AskForID(short Port);
        
        /// <summary>
        /// SignallingType is a short code; R2AskForID next to it takes only the Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(99)]
        short R2AskForGroupII(short Port, short SignallingType);
        
        /// <summary>
        /// UdpPort is a short, so ports above 32767 must be cast from ushort and arrive negative:
        /// for example, 40000 becomes 40000 minus 65536, which is -25536.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(100)]
        short EnableDebug(short UdpPort);
        
        /// <summary>
        /// Takes no arguments, so it is not tied to the UdpPort passed when debug output was
        /// enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(101)]
        short DisableDebug();
        
        /// <summary>
        /// The SetCall members up to SetCallNoAnswerPhrase each take the Port plus one group of
        /// settings. They are separate calls from MakeCall.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(102)]
        short SetCallNoAnswerRingCount(short Port, short RingCount);
        
        /// <summary>
        /// Pause is a short and AutoHangUp is a bool. FileName travels as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(103)]
        short SetCallAfterAnswer(short Port, [MarshalAs(UnmanagedType.BStr)] string FileName, short Pause, bool AutoHangUp);
        
        /// <summary>
        /// Returns a bool, not a short status, so its result is not a return code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(104)]
        bool IsCallInProgress(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(105)]
        short AbortCall(short Port);
        
        /// <summary>
        /// WithAnalysis is a bool, and DialType is the same short code that Dial takes. Number and
        /// InitialPhrase travel as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(106)]
        short MakeCall(short Port, short CallType, [MarshalAs(UnmanagedType.BStr)] string Number, [MarshalAs(UnmanagedType.BStr)] string InitialPhrase, bool WithAnalysis, short DialType);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(107)]
        short SetCallBusyPhrase(short Port, [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// FlashTime is an int here, while Flash and SetFlash take short times.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(108)]
        short SetCallFlashTime(short Port, int FlashTime);
        
        /// <summary>
        /// PauseBefore is an int, like the pause arguments of the Play members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(109)]
        short SetCallPauseBeforeAnalysis(short Port, int PauseBefore);
        
        /// <summary>
        /// WaitDialTone is a bool, so it has only two settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(110)]
        short SetCallWaitForDialTone(short Port, bool WaitDialTone);
        
        /// <summary>
        /// Digit is a BSTR string, and the two pauses are shorts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(111)]
        short SetCallStartFlash(short Port, short Count, [MarshalAs(UnmanagedType.BStr)] string Digit, short PauseAfterFlash, short PauseAfterDigit);
        
        /// <summary>
        /// SetCallBusyReturnFlash and SetCallNoAnswerReturnFlash share one signature: a Count, a
        /// Digit string and a single PauseAfter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(112)]
        short SetCallBusyReturnFlash(short Port, short Count, [MarshalAs(UnmanagedType.BStr)] string Digit, short PauseAfter);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(113)]
        short SetCallNoAnswerReturnFlash(short Port, short Count, [MarshalAs(UnmanagedType.BStr)] string Digit, short PauseAfter);
        
        /// <summary>
        /// Has a Digit string and one short PauseAfter, with no flash count.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(114)]
        short SetCallAfterPickup(short Port, [MarshalAs(UnmanagedType.BStr)] string Digit, short PauseAfter);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(115)]
        short SetCallNoAnswerPhrase(short Port, [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// Takes no arguments, unlike GetCardPortsCount, which reports for a single card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(119)]
        short GetPortsCount();
        
        /// <summary>
        /// Also takes no arguments. Its result bounds the Card values that the card-keyed members
        /// accept.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(120)]
        short GetCardsCount();
        
        /// <summary>
        /// Cmd is a short selector and Value an int, the same shape as ConfigCallProgress and
        /// ConfigGSMThread.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(121)]
        short ConfigE1Thread(short Port, short Cmd, int Value);
        
        /// <summary>
        /// Takes only a file path as a BSTR, with no Port or Card argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(122)]
        short ReadConfigurationFile([MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// Duration and Pause are int and not tied to a port, unlike the per-port dial members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(123)]
        short SetDTMFConfig(int Duration, int Pause);
        
        /// <summary>
        /// szCID is declared LPWStr, as is szE1Number in GetE1Number, rather than BStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(124)]
        short GetCallerID(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szCID);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(125)]
        short GetE1Number(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szE1Number);
        
        /// <summary>
        /// CreateLoggerControl and DestroyLoggerControl share the Port key with GetLoggerCallType,
        /// InsertLoggerFifo and SetLoggerSilenceThreshold.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(126)]
        short CreateLoggerControl(short Port, short Type);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(127)]
        short DestroyLoggerControl(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(128)]
        short DisableEchoCancelation(short Port);
        
        /// <summary>
        /// Besides the Port, all four settings are shorts: Type, Taps, Training and NLP.
        /// DisableEchoCancelation takes only the Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(129)]
        short EnableEchoCancelation(short Port, short Type, short Taps, short Training, short NLP);
        
        /// <summary>
        /// Takes a Card and six short parameters, all passed unchanged through Invoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(130)]
        short SendCommand(short Card, short Param1, short Param2, short Param3, short Param4, short Param5, short Param6);
        
        /// <summary>
        /// Takes two shorts and no Port or Card argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(144)]
        short SetFaxFrequencies(short First, short Second);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(146)]
        short GetLoggerCallType(short Port);
        
        /// <summary>
        /// CreateCustomCAS takes a config path as a BSTR. ConfigCustomCAS and DestroyCustomCAS take
        /// the same Port afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(147)]
        short CreateCustomCAS(short Port, [MarshalAs(UnmanagedType.BStr)] string ConfigFile);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(148)]
        short DestroyCustomCAS(short Port);
        
        /// <summary>
        /// Param and ParamValue are both short, so values are limited to -32768 through 32767.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(149)]
        short ConfigCustomCAS(short Port, short Param, short ParamValue);
        
        /// <summary>
        /// MSec is a short, so the longest flash it can request is 32767 milliseconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(150)]
        short Flash(short Port, short MSec, short PauseAfterFlash);
        
        /// <summary>
        /// Flag is a short code, keyed per Card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(151)]
        short ResetError(short Card, short Flag);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(152)]
        short Resync(short Card);
        
        /// <summary>
        /// SyncMode is a short, keyed per Card like Resync.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(153)]
        short SetCardSyncMode(short Card, short SyncMode);
        
        /// <summary>
        /// Takes no arguments and returns a bool rather than a status code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(154)]
        bool GetDriverEnabled();
        
        /// <summary>
        /// The h100 members take Port numbers, except h100_DisconnectAll, which takes a Card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(160)]
        short h100_AllocPort(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(161)]
        short h100_EnablePort(short Port);
        
        /// <summary>
        /// The order of arguments matters: PortSource comes first and PortTarget second.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(162)]
        short h100_HalfDuplexConnect(short PortSource, short PortTarget);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(163)]
        short h100_FullDuplexConnect(short Port1, short Port2);
        
        /// <summary>
        /// Takes a single Port, while the full-duplex disconnect takes both Ports.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(164)]
        short h100_HalfDuplexDisconnect(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(165)]
        short h100_FullDuplexDisconnect(short Port1, short Port2);
        
        /// <summary>
        /// Takes the start and end of a port range and returns a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(166)]
        short h100_GetFreePortByRange(short PortStart, short PortEnd);
        
        /// <summary>
        /// Cmd and DataValue are both shorts, on the same Port key as the logger members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(167)]
        short InsertLoggerFifo(short Port, short Cmd, short DataValue);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(168)]
        short SetAlarmMode(short Card, short Mode);
        
        /// <summary>
        /// Enable is a short, and E1Device picks the device on the card, as Device does in
        /// SetFramerLoop.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(169)]
        short SetE1CRC4Option(short Card, short E1Device, short Enable);
        
        /// <summary>
        /// CreateCallProgress takes a config path. ConfigCallProgress and DestroyCallProgress take
        /// the same Port, separately from EnableCallProgress.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(170)]
        short CreateCallProgress(short Port, [MarshalAs(UnmanagedType.BStr)] string ConfigFile);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(171)]
        short DestroyCallProgress(short Port);
        
        /// <summary>
        /// Cmd is a short and Value an int, the same shape as ConfigE1Thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(172)]
        short ConfigCallProgress(short Port, short Cmd, int Value);
        
        /// <summary>
        /// IdleStart and IdleAbort take only the Port. Their settings come from IdleSettings on the
        /// same Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(173)]
        short IdleStart(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(174)]
        short IdleAbort(short Port);
        
        /// <summary>
        /// Has ten arguments: three bools, five shorts, and TermDigits as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(175)]
        short IdleSettings(short Port, bool AutoPickUp, short RingCount, short PauseAfterPickup, bool WatchTrunkBefore, bool WatchTrunkAfter, short Format, short TimeOut, short Max, [MarshalAs(UnmanagedType.BStr)] string TermDigits);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(176)]
        short GetCardType(short Card);
        
        /// <summary>
        /// Binds one Port to a Card and a CardChannel. ResetPortResource takes no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(177)]
        short DefinePortResource(short Port, short Card, short CardChannel);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(178)]
        short ResetPortResource();
        
        /// <summary>
        /// Agc_Enable is a short, not a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(179)]
        short EnableInputBuffer(short Port, short Agc_Enable);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(180)]
        short DisableInputBuffer(short Port);
        
        /// <summary>
        /// Mode is a short, and no Port or Card is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(181)]
        short SetGSMMode(short Mode);
        
        /// <summary>
        /// The callback address travels as a 32-bit int and is not tied to any port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(183)]
        short SetAudioInputCallback(int FunctionPointer);
        
        /// <summary>
        /// Takes only the Port, like StopPlayFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(184)]
        short StopPlayBuffer(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(186)]
        short GetPortCardType(short Port);
        
        /// <summary>
        /// SilenceTime is an int while AudioTime is a short, so the two limits have different
        /// ranges.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(187)]
        short EnableSilenceDetection(short Port, int SilenceTime, short AudioTime);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(188)]
        short DisableSilenceDetection(short Port);
        
        /// <summary>
        /// Keyed per Card and returns a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(189)]
        short GetTest(short Card);
        
        /// <summary>
        /// Enable is a short rather than a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(190)]
        short SetFastDetection(short Port, short Enable);
        
        /// <summary>
        /// Samples and remaining_size are int, and SamplesSize is a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(191)]
        short PlayBuffer(short Port, int Samples, short SamplesSize, int remaining_size);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(192)]
        short GetRecordFormat(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(193)]
        short GetPlayFormat(short Port);
        
        /// <summary>
        /// Value is a float, FreqIndex and Digit are shorts, and the call is keyed per Card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(194)]
        short SetCustomMF(short Card, short FreqIndex, short Digit, float Value);
        
        /// <summary>
        /// Has the same five-short shape as ConnectBus.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(195)]
        short DisconnectBus(short Card, short ConnType, short Param1, short Param2, short Param3);
        
        /// <summary>
        /// GetPortInterface and GetCardInterface mirror each other, one keyed by Port and one by
        /// Card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(196)]
        short GetPortInterface(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(197)]
        short GetCardInterface(short Card);
        
        /// <summary>
        /// EnableE1Thread, DisableE1Thread and GetE1ThreadStatus take the Port used in
        /// CreateE1Thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(198)]
        short EnableE1Thread(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(199)]
        short DisableE1Thread(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(200)]
        short GetE1ThreadStatus(short Port);
        
        /// <summary>
        /// Keyed per Card, like h100_DisconnectAll, which follows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(201)]
        short H100_SetDefault(short Card);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(202)]
        short h100_DisconnectAll(short Card);
        
        /// <summary>
        /// Takes two Ports. LocalBridgeDisconnect takes the same pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(203)]
        short LocalBridgeConnect(short Port1, short Port2);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(204)]
        short LocalBridgeDisconnect(short Port1, short Port2);
        
        /// <summary>
        /// Takes no arguments, so it is not tied to a card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(205)]
        short ForceSingleSpan();
        
        /// <summary>
        /// GroupBType is a short code, keyed per Port like the other R2 members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(206)]
        short R2SendGroupB(short Port, short GroupBType);
        
        /// <summary>
        /// Paused is a short, unlike the bool taken by RecordPause.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(207)]
        short PauseInputBuffer(short Port, short Paused);
        
        /// <summary>
        /// Twist1 and Twist2 are both short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(208)]
        short SetTwist(short Port, short Twist1, short Twist2);
        
        /// <summary>
        /// Takes no arguments, like ForceSingleSpan.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(209)]
        short DisableAutoFramers();
        
        /// <summary>
        /// Takes only the Port. AbortCall has the same shape but its own DispId, 105.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(210)]
        short DialAbort(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(211)]
        short R2SendBackwardSignal(short Port, short Signal);
        
        /// <summary>
        /// Enable and RingType are both short codes.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(212)]
        short SetRing(short Port, short Enable, short RingType);
        
        /// <summary>
        /// FlashMinTime and FlashMaxTime are short, so each is limited to 32767.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(213)]
        short SetFlash(short Port, short FlashMinTime, short FlashMaxTime);
        
        /// <summary>
        /// Takes no arguments and returns a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(214)]
        short GetCardNumberStartError();
        
        /// <summary>
        /// The eight file conversion members, from Wave49ToGsmRaw through GsmToWave, each take only
        /// a Source and a Target path as BSTRs and need no Port or Card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(215)]
        short Wave49ToGsmRaw([MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string Target);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(216)]
        short Wave49ToGsm([MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string Target);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(217)]
        short WaveToGsmRaw([MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string Target);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(218)]
        short WaveToGsm([MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string Target);
        
        /// <summary>
        /// Has the same two-path shape as the conversions before it, with the direction reversed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(219)]
        short GsmRawToWave49([MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string Target);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(220)]
        short GsmToWave49([MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string Target);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(221)]
        short GsmRawToWave([MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string Target);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(222)]
        short GsmToWave([MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string Target);
        
        /// <summary>
        /// Type is a short, keyed per Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(223)]
        short SetFXCardType(short Port, short Type);
        
        /// <summary>
        /// Takes a short code of the type most members return. ReturnCodeGSMToString and
        /// ReturnCodeToStringCauseBusy have the same shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(224)]
        void ReturnCodeToString(short wReturn, [MarshalAs(UnmanagedType.LPWStr)] string s);
        
        /// <summary>
        /// wNewData is passed by reference, so the server may change the caller's variable, and the
        /// caller must pass a variable rather than a constant.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(225)]
        short WriteCode(short wCard, ref short wNewData);
        
        /// <summary>
        /// wData is also passed by reference, so its value after the call may differ from the value
        /// passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(226)]
        short CheckCode(short wCard, ref short wData);
        
        /// <summary>
        /// silence is a short threshold on the logger path.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(227)]
        short SetLoggerSilenceThreshold(short Port, short silence);
        
        /// <summary>
        /// CreateGSMThread, ConfigGSMThread, EnableGSMThread, DisableGSMThread and DestroyGSMThread
        /// all take the same Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(228)]
        short CreateGSMThread(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(229)]
        short DestroyGSMThread(short Port);
        
        /// <summary>
        /// Command is a short and Value an int, the same shape as ConfigE1Thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(230)]
        short ConfigGSMThread(short Port, short Command, int Value);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(231)]
        short EnableGSMThread(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(232)]
        short DisableGSMThread(short Port);
        
        /// <summary>
        /// The GSM string members declare their text arguments as LPWStr rather than BStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(233)]
        short GSMGetSMS(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szMessage);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(234)]
        short GSMSendCommand(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szCommand);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(235)]
        short GSMGetMessage(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szMessage);
        
        /// <summary>
        /// Takes two LPWStr strings, szPIN and szNewPIN.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(236)]
        short GSMSetPinNumber(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szPIN, [MarshalAs(UnmanagedType.LPWStr)] string szNewPIN);
        
        /// <summary>
        /// szNumber and szMessage are both LPWStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(237)]
        short GSMSendSMS(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szNumber, [MarshalAs(UnmanagedType.LPWStr)] string szMessage);
        
        /// <summary>
        /// Takes only the Port. GSMGetSignalQuality takes an LPWStr szMessage as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(238)]
        short GSMCheckSignalQuality(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(239)]
        short GSMGetSignalQuality(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szMessage);
        
        /// <summary>
        /// Has the same shape as ReturnCodeToString but is a separate member with its own DispId,
        /// 240.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(240)]
        void ReturnCodeGSMToString(short wReturn, [MarshalAs(UnmanagedType.LPWStr)] string s);
        
        /// <summary>
        /// Status is a short code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(241)]
        short GSMListSMS(short Port, short Status);
        
        /// <summary>
        /// flagClear is a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(242)]
        short GSMClearAllSMS(short Port, short flagClear);
        
        /// <summary>
        /// Index is a short, as in GSMReadAndDeleteSMS.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(243)]
        short GSMDeleteSMS(short Port, short Index);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(244)]
        short GSMRestartPort(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(245)]
        short GSMReadAndDeleteSMS(short Port, short Index);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(246)]
        short GSMGetIndexList(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szMessage);
        
        /// <summary>
        /// Command and call are both shorts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(247)]
        short GSMCallControl(short Port, short Command, short call);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(248)]
        short GSMGetLastCommand(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szCommand);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(249)]
        short GSMGetMemory(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szMessage);
        
        /// <summary>
        /// Enable and Type are both shorts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(250)]
        short EnableFSKDetection(short Port, short Enable, short Type);
        
        /// <summary>
        /// szNameID is declared LPWStr, while SetNameID takes its Name as a BStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(251)]
        short GetNameID(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szNameID);
        
        /// <summary>
        /// szVersion is declared LPWStr, and nInfo is a short that comes after the string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(252)]
        short GetLibVersion([MarshalAs(UnmanagedType.LPWStr)] string szVersion, short nInfo);
        
        /// <summary>
        /// CreateLoggerCCS and DestroyLoggerCCS share the Port key, and Type is a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(253)]
        short CreateLoggerCCS(short Port, short Type);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(254)]
        short DestroyLoggerCCS(short Port);
        
        /// <summary>
        /// ConnectAudioChannels and DisconnectAudioChannels take the same two Ports.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(255)]
        short ConnectAudioChannels(short Port1, short Port2);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(256)]
        short DisconnectAudioChannels(short Port1, short Port2);
        
        /// <summary>
        /// SilenceTime, AudioTime and Threashold are all shorts here, unlike
        /// EnableSilenceDetection, whose SilenceTime is an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(257)]
        short EnableMailBoxDetection(short Port, short SilenceTime, short AudioTime, short Threashold);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(258)]
        short DisableMailBoxDetection(short Port);
        
        /// <summary>
        /// szMessage is declared LPWStr, like the other GSM read members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(259)]
        short GSMGetSMSConfirmation(short Port, [MarshalAs(UnmanagedType.LPWStr)] string szMessage);
        
        /// <summary>
        /// CardInfo is declared LPWStr and keyed per Card.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(260)]
        short GetCardInfo(short Card, [MarshalAs(UnmanagedType.LPWStr)] string CardInfo);
        
        /// <summary>
        /// Enable is a short. AudioMonitor has the same two-short shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(261)]
        short TxRxMixEnable(short Port, short Enable);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(262)]
        short AudioMonitor(short Port, short Enable);
        
        /// <summary>
        /// The ISDN thread members are keyed by Card and Framer rather than by Port, unlike the E1,
        /// GSM and CB thread members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(263)]
        short CreateISDNThread(short Card, short Framer);
        
        /// <summary>
        /// Command is a short and Value an int, with the same Card and Framer pair as
        /// CreateISDNThread.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(264)]
        short ConfigISDNThread(short Card, short Framer, short Command, int Value);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(265)]
        short DestroyISDNThread(short Card, short Framer);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(266)]
        short EnableISDNThread(short Card, short Framer);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(267)]
        short DisableISDNThread(short Card, short Framer);
        
        /// <summary>
        /// Returns the status for one Card and Framer pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(268)]
        short GetISDNThreadStatus(short Card, short Framer);
        
        /// <summary>
        /// Keyed by Port, not by Card and Framer like the ISDN thread members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(269)]
        short SendISDNCommand(short Port, short Command);
        
        /// <summary>
        /// GetText and SetText both declare Text as LPWStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(270)]
        short GetText(short Port, [MarshalAs(UnmanagedType.LPWStr)] string Text);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(271)]
        short SetText(short Port, [MarshalAs(UnmanagedType.LPWStr)] string Text);
        
        /// <summary>
        /// Returns a short cause. ReturnCodeToStringCauseBusy takes a short of the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(272)]
        short GetBusyCause(short Port);
        
        /// <summary>
        /// Cause is a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(273)]
        short SetHangUpCause(short Port, short Cause);
        
        /// <summary>
        /// Name travels as a BStr, while GetNameID uses an LPWStr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(274)]
        short SetNameID(short Port, [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(275)]
        void ReturnCodeToStringCauseBusy(short wReturn, [MarshalAs(UnmanagedType.LPWStr)] string s);
        
        /// <summary>
        /// Besides the Port, all four numbering fields are shorts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(276)]
        short SetCallingNumber(short Port, short Number_Type, short Numbering_Plan, short Presentation_Indicator, short Screening_Indicator);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(277)]
        short SetCalledNumber(short Port, short Number_Type, short Numbering_Plan);
        
        /// <summary>
        /// The three bearer fields are all shorts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(278)]
        short SetBearerCapability(short Port, short Coding_Standard, short Transfer_Capability, short Layer1_Protocol);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(279)]
        short SetReverseCharging(short Port, short Reverse_Charging);
        
        /// <summary>
        /// GetSpan and GetSpanChannel each take a Port. GetSpanAbsolute takes a Card, a Span and a
        /// Span_Channel and returns a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(280)]
        short GetSpan(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(281)]
        short GetSpanChannel(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(282)]
        short GetSpanAbsolute(short Card, short Span, short Span_Channel);
        
        /// <summary>
        /// CreateCBThread, ConfigCBThread and DestroyCBThread all take the same Port.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(283)]
        short CreateCBThread(short Port);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(284)]
        short DestroyCBThread(short Port);
        
        /// <summary>
        /// Command is a short and Value an int, the same shape as ConfigE1Thread and
        /// ConfigGSMThread.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(285)]
        short ConfigCBThread(short Port, short Command, int Value);
    }
}
