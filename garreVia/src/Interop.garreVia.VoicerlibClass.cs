/*
 * Exposes a registered COM control to .NET as a class whose every member is an extern method that
 * the runtime forwards to the native object, so no logic runs in managed code. Constructing the
 * class makes the runtime create the COM object named by its GUID. Each call then reaches the
 * native member through the implemented interfaces, tagged with the dispatch ID on the method, and
 * events come back through the source interface named on the class. Most methods take a port or
 * card number as a 16-bit short and return a short code, and the ReturnCodeToString family accepts
 * a short of that same type to turn into text. Strings cross either as BSTRs or as null-terminated
 * wide strings, depending on the MarshalAs on each parameter, and that choice has to match what
 * the native side expects.
 */
namespace garreVia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the class ID the runtime asks COM to create when this type is constructed, so a
    /// COM server must be registered under it or construction throws a COMException. FCanCreate
    /// marks the coclass as creatable and FControl marks it as a control. ClassInterface None stops
    /// the runtime from generating a class interface, so callers reach members through _Dvoicerlib,
    /// voicerlib or the event interface. The extern virtual methods below stand as this class's
    /// members for those interfaces, and each DispId has to stay equal to the one in the type
    /// library.
    /// </summary>
    [ComImport()]
    [Guid("71506B68-ACF8-4FEB-AB9B-DBDFBFF22DE7")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_DvoicerlibEvents))]
    public class voicerlibClass : _Dvoicerlib, voicerlib, _DvoicerlibEvents_Event
    {
        /// <summary>
        /// Its DispId is negative, unlike every other one here, because -552 is the fixed ID that
        /// OLE reserves for a control's standard about box; containers that invoke it by that ID
        /// rely on it staying unchanged. It is one of five members declared void, so it gives no
        /// return code to check.
        /// </summary>
        [DispId(-552)] // DISPID_ABOUTBOX
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void AboutBox();

        /// <summary>
        /// Takes no arguments and returns a short status. PreserveSig hands the native result back
        /// as the return value instead of turning a failure into an exception, so the caller has to
        /// test the short itself; ReturnCodeToString accepts a short of this same type to describe
        /// it.
        /// </summary>
        [DispId(1)] // StartBrabevanLib
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short StartBrabevanLib();
        
        /// <summary>
        /// Has the same empty signature as StartBrabevanLib at the next DispId, and like it returns
        /// only a short code, which must be inspected because no exception signals failure.
        /// </summary>
        [DispId(2)] // ShutdownBrabevanLib
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ShutdownBrabevanLib();
        
        /// <summary>
        /// The pause is a 32-bit int while the port is a short, so a pause of 40000 fits here,
        /// though it would not fit a short: an unchecked cast would turn it into 40000 − 65536 =
        /// −25536.
        /// </summary>
        [DispId(3)] // PickUp
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PickUp([In] short Port, [In] int PauseAfterPickup);

        /// <summary>
        /// Takes only the port. The DispIds jump from 4 here to 9 on SendR2Command, so the IDs are
        /// not consecutive; each must be kept exactly as written to stay in agreement with the type
        /// library, and none should be renumbered.
        /// </summary>
        [DispId(4)] // HangUp
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short HangUp([In] short Port);

        /// <summary>
        /// The command travels as a 32-bit int, wider than the short port, so command values above
        /// 32767 can be passed without narrowing.
        /// </summary>
        [DispId(9)] // SendR2Command
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SendR2Command([In] short Port, [In] int Command);

        /// <summary>
        /// The answer comes back only as the short return value; there is no out parameter, so the
        /// status and any error code share one 16-bit result.
        /// </summary>
        [DispId(12)] // GetPortStatus
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetPortStatus([In] short Port);

        /// <summary>
        /// CPType is a plain short chosen by the caller. DisableCallProgress, at the next DispId,
        /// takes only the port and no type.
        /// </summary>
        [DispId(14)] // EnableCallProgress
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableCallProgress([In] short Port, [In] short CPType);

        [DispId(15)] // DisableCallProgress
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableCallProgress([In] short Port);

        /// <summary>
        /// Enable is a short, not a bool, so it crosses as a 16-bit integer rather than as a
        /// VARIANT_BOOL; pass the numeric value the native library expects, not a C# true or false.
        /// </summary>
        [DispId(16)] // SetDetectionType
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetDetectionType([In] short Port, [In] short Command, [In] short Enable);

        /// <summary>
        /// The first argument is a card number rather than a port, unlike the calls around it. Both
        /// values are shorts, so each is limited to −32768..32767.
        /// </summary>
        [DispId(18)] // SetFrequency
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetFrequency([In] short Card, [In] short Frequency);

        /// <summary>
        /// Number is marshaled as a BSTR built from the managed string for the call, PauseAfterDial
        /// as an int and DialType as a short. Arguments are positional, so their order must match
        /// the native signature.
        /// </summary>
        [DispId(19)] // Dial
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short Dial([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string Number, [In] int PauseAfterDial, [In] short DialType);

        /// <summary>
        /// This is the only method here that uses ushort. Each delay ranges over 0..65535, so a
        /// negative delay cannot be expressed, and a value such as 50000 fits here though it would
        /// overflow a short. No port or card is given.
        /// </summary>
        [DispId(20)] // SetDialDelays
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetDialDelays([In] ushort CommaDelay, [In] ushort DotDelay, [In] ushort SemicolonDelay);

        /// <summary>
        /// Gain is a short per port. Compare SetPortGain (DispId 49), which adds a txrx short
        /// between the port and the value.
        /// </summary>
        [DispId(22)] // SetRecordGain
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetRecordGain([In] short Port, [In] short Gain);

        /// <summary>
        /// GetPlayFormat (DispId 193) takes the same short port and returns a short, the same type
        /// as FileFormat here.
        /// </summary>
        [DispId(23)] // SetPlayFormat
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetPlayFormat([In] short Port, [In] short FileFormat);

        /// <summary>
        /// Mirrors SetPlayFormat in shape. GetRecordFormat (DispId 192) takes the same port and
        /// returns a short of the same type as FileFormat.
        /// </summary>
        [DispId(24)] // SetRecordFormat
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetRecordFormat([In] short Port, [In] short FileFormat);

        /// <summary>
        /// Takes the port only. DisableAnswerDetection at DispId 26 has the identical signature.
        /// </summary>
        [DispId(25)] // EnableAnswerDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableAnswerDetection([In] short Port);

        [DispId(26)] // DisableAnswerDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableAnswerDetection([In] short Port);

        /// <summary>
        /// Sensibility is a short. MenuStart and PromptStart each take the same kind of value as
        /// PulseSensibility, next to a bool EnablePulseDetection.
        /// </summary>
        [DispId(29)] // EnablePulseDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnablePulseDetection([In] short Port, [In] short Sensibility);

        [DispId(30)] // DisablePulseDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisablePulseDetection([In] short Port);

        /// <summary>
        /// MaxDigits is a short, both timeouts are ints and TermDigits is a BSTR. The two int
        /// timeouts sit side by side, so the compiler cannot catch them being swapped.
        /// </summary>
        [DispId(31)] // GetDigits
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetDigits([In] short Port, [In] short MaxDigits, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits, [In] int DigitsTimeOut, [In] int InterDigitsTimeOut);

        /// <summary>
        /// Takes only the port. CancelGetDigits at DispId 77 has the same single-short signature.
        /// </summary>
        [DispId(32)] // ClearDigits
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ClearDigits([In] short Port);

        /// <summary>
        /// szDigits is marshaled as LPWStr, a pointer to a null-terminated UTF-16 string, rather
        /// than as a BSTR like most string arguments in this class; the native side therefore
        /// receives a plain wide-character pointer with no length prefix.
        /// </summary>
        [DispId(33)] // ReadDigits
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ReadDigits([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szDigits);

        /// <summary>
        /// FileName and TermDigits are adjacent BSTRs, so swapping them still compiles. Origin is a
        /// 32-bit int.
        /// </summary>
        [DispId(34)] // PlayFile
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayFile([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits, [In] int Origin);

        /// <summary>
        /// Takes the port only. StopRecordFile, DialAbort and StopPlayBuffer share this one-short
        /// signature.
        /// </summary>
        [DispId(35)] // StopPlayFile
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short StopPlayFile([In] short Port);

        /// <summary>
        /// Uses the same pair of BSTR strings as PlayFile but has no origin argument.
        /// StopRecordFile and RecordPause, at DispIds 37 and 38, take the same port.
        /// </summary>
        [DispId(36)] // RecordFile
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short RecordFile([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits);

        [DispId(37)] // StopRecordFile
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short StopRecordFile([In] short Port);

        /// <summary>
        /// Paused is a C# bool, which COM interop marshals by default as a VARIANT_BOOL (−1 for
        /// true, 0 for false). PauseInputBuffer (DispId 207) takes its Paused flag as a short
        /// instead.
        /// </summary>
        [DispId(38)] // RecordPause
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short RecordPause([In] short Port, [In] bool Paused);

        /// <summary>
        /// Returns bool rather than a short code, so there is no error value to test. IsRecording
        /// and IsCallInProgress have the same shape.
        /// </summary>
        [DispId(39)] // IsPlaying
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual bool IsPlaying([In] short Port);

        [DispId(40)] // IsRecording
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual bool IsRecording([In] short Port);

        /// <summary>
        /// GainValue is a float, marshaled as a 4-byte single, and it follows a card and a short
        /// Cmd.
        /// </summary>
        [DispId(41)] // SetDigitGain
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetDigitGain([In] short Card, [In] short Cmd, [In] float GainValue);

        /// <summary>
        /// Digit is an sbyte, one signed byte in −128..127, so a digit character must be cast:
        /// (sbyte)'5' gives 53. Frequency is a short, while FrequencyValue is an int.
        /// </summary>
        [DispId(42)] // SetDigitFrequency
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetDigitFrequency([In] short Card, [In] short Cmd, [In] short Frequency, [In] sbyte Digit, [In] int FrequencyValue);

        /// <summary>
        /// Three shorts: the port, TypeMF and Dig. SetCustomMF (DispId 194) works per card and
        /// takes a float value instead.
        /// </summary>
        [DispId(43)] // GenerateMF
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GenerateMF([In] short Port, [In] short TypeMF, [In] short Dig);

        /// <summary>
        /// Value is a short per port. SetLoggerSilenceThreshold (DispId 227) has the same shape
        /// with a lowercase silence parameter.
        /// </summary>
        [DispId(44)] // SetSilenceThreshold
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetSilenceThreshold([In] short Port, [In] short Value);

        /// <summary>
        /// Takes a card rather than a port, followed by a short detection type and two floats.
        /// </summary>
        [DispId(45)] // SetCardDetections
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCardDetections([In] short Card, [In] short DetectionType, [In] float Value1, [In] float Value2);

        /// <summary>
        /// Keyed by card. SetAlarmMode (DispId 168) takes the same card with a short mode.
        /// </summary>
        [DispId(46)] // GetAlarmStatus
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetAlarmStatus([In] short Card);

        /// <summary>
        /// Takes a card, a Device and a LoopType, all shorts. SetE1CRC4Option (DispId 169) uses the
        /// same card-plus-device pattern with an Enable short.
        /// </summary>
        [DispId(47)] // SetFramerLoop
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetFramerLoop([In] short Card, [In] short Device, [In] short LoopType);

        /// <summary>
        /// ChatRoom is an int, the same type that CreateChatRoom returns and that the Chat*Port
        /// methods take as Handle. Enable is a short flag.
        /// </summary>
        [DispId(48)] // SetPortChatLog
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetPortChatLog([In] short Port, [In] int ChatRoom, [In] short Enable);

        /// <summary>
        /// txrx sits between the port and the value, and all three are shorts, so a swap compiles
        /// without any warning.
        /// </summary>
        [DispId(49)] // SetPortGain
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetPortGain([In] short Port, [In] short txrx, [In] short Value);

        /// <summary>
        /// The E1 thread calls (Create 50, Destroy 51, Config 121, Enable 198, Disable 199,
        /// GetE1ThreadStatus 200) are each keyed by a short port, whereas the ISDN thread group is
        /// keyed by a card and framer pair.
        /// </summary>
        [DispId(50)] // CreateE1Thread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CreateE1Thread([In] short Port);

        [DispId(51)] // DestroyE1Thread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyE1Thread([In] short Port);

        /// <summary>
        /// ID is passed as a BSTR. Any numeric identifier must be formatted to a string by the
        /// caller first.
        /// </summary>
        [DispId(53)] // SetPortID
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetPortID([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string ID);

        /// <summary>
        /// Has the same port-and-short-count shape as SetNextE1RxCount at DispId 88.
        /// </summary>
        [DispId(56)] // SetStartE1RxCount
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetStartE1RxCount([In] short Port, [In] short Count);

        /// <summary>
        /// Keyed by card, returning a short. GetLibVersion (DispId 252) instead takes a wide-string
        /// pointer and an nInfo short.
        /// </summary>
        [DispId(57)] // GetVersion
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetVersion([In] short Card);

        /// <summary>
        /// Returns int rather than short. That 32-bit value has the type taken as Handle by
        /// DestroyChatRoom and the four Chat*Port calls, so keep it as an int; narrowing 70000 to
        /// short would give 70000 − 65536 = 4464.
        /// </summary>
        [DispId(58)] // CreateChatRoom
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual int CreateChatRoom([In] short Card, [In] short MaxPorts);

        /// <summary>
        /// Needs both the card and the int handle, whereas the Chat*Port calls take only the handle
        /// with a port.
        /// </summary>
        [DispId(59)] // DestroyChatRoom
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyChatRoom([In] short Card, [In] int Handle);

        /// <summary>
        /// Puts the handle first and the port second, the reverse of most methods here, where the
        /// port leads.
        /// </summary>
        [DispId(60)] // ChatAddPort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ChatAddPort([In] int Handle, [In] short Port);

        [DispId(61)] // ChatRemovePort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ChatRemovePort([In] int Handle, [In] short Port);

        /// <summary>
        /// Direction is a short that follows the handle and port. ChatDisablePort at the next
        /// DispId drops it.
        /// </summary>
        [DispId(62)] // ChatEnablePort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ChatEnablePort([In] int Handle, [In] short Port, [In] short Direction);

        [DispId(63)] // ChatDisablePort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ChatDisablePort([In] int Handle, [In] short Port);

        /// <summary>
        /// Returns bool, not a short code. StringValue and Mask are BSTRs and PauseBefore is an
        /// int. PlayListGetCount, PlayListRemoveItem and PlayList take the same port.
        /// </summary>
        [DispId(64)] // PlayListAdd
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual bool PlayListAdd([In] short Port, [In] short ItemType, [In, MarshalAs(UnmanagedType.BStr)] string StringValue, [In, MarshalAs(UnmanagedType.BStr)] string Mask, [In] int PauseBefore);

        /// <summary>
        /// Declared void, so no result comes back to show whether the clear took effect.
        /// </summary>
        [DispId(65)] // PlayListClear
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void PlayListClear([In] short Port);

        /// <summary>
        /// The count returns as a short, so it cannot exceed 32767.
        /// </summary>
        [DispId(66)] // PlayListGetCount
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayListGetCount([In] short Port);

        /// <summary>
        /// Index is a short, and the result is a bool rather than a code.
        /// </summary>
        [DispId(67)] // PlayListRemoveItem
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual bool PlayListRemoveItem([In] short Port, [In] short Index);

        /// <summary>
        /// Takes only the port and a BSTR of terminating digits; no list contents are passed here.
        /// </summary>
        [DispId(68)] // PlayList
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayList([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits);

        /// <summary>
        /// Value is passed as a string, not a number, so numeric formatting is up to the caller.
        /// PlayNumber, PlayCardinal and PlayTime share this exact four-argument signature, so
        /// calling the wrong one still compiles.
        /// </summary>
        [DispId(69)] // PlayCurrency
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayCurrency([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string Value, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits, [In] int PauseBefore);

        [DispId(70)] // PlayNumber
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayNumber([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string Value, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits, [In] int PauseBefore);

        [DispId(71)] // PlayCardinal
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayCardinal([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string Value, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits, [In] int PauseBefore);

        [DispId(72)] // PlayTime
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayTime([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string Value, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits, [In] int PauseBefore);

        /// <summary>
        /// Differs from the other Play* calls by an extra Mask string before TermDigits. Three
        /// BSTRs in a row make an ordering mistake easy to miss.
        /// </summary>
        [DispId(73)] // PlayDate
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayDate([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string Value, [In, MarshalAs(UnmanagedType.BStr)] string Mask, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits, [In] int PauseBefore);

        /// <summary>
        /// The phrases are BSTRs, and InvalidDigitRetries is a short that sits between them.
        /// </summary>
        [DispId(74)] // MenuErrorSettings
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short MenuErrorSettings([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string InvalidDigitPhrase, [In] short InvalidDigitRetries, [In, MarshalAs(UnmanagedType.BStr)] string TimeOutPhrase);

        [DispId(75)] // MenuAbort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short MenuAbort([In] short Port);

        /// <summary>
        /// TimeOut is a short here, so values over 32767 do not fit. EnablePulseDetection is a
        /// bool, while PulseSensibility is a short.
        /// </summary>
        [DispId(76)] // MenuStart
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short MenuStart([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string PlayMessage, [In, MarshalAs(UnmanagedType.BStr)] string ValidDigits, [In] short TimeOut, [In] bool EnablePulseDetection, [In] short PulseSensibility);

        [DispId(77)] // CancelGetDigits
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CancelGetDigits([In] short Port);

        /// <summary>
        /// Five BSTRs follow the port, and the digits are passed as strings rather than characters.
        /// Their identical types let any swap compile.
        /// </summary>
        [DispId(78)] // PromptSettings
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PromptSettings([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string PlaybackPhrase, [In, MarshalAs(UnmanagedType.BStr)] string ConfirmationPhrase, [In, MarshalAs(UnmanagedType.BStr)] string RetryDigit, [In, MarshalAs(UnmanagedType.BStr)] string ConfirmationDigit, [In, MarshalAs(UnmanagedType.BStr)] string CancelDigit);

        /// <summary>
        /// Takes twelve positional arguments: seven shorts, two BSTRs and three bools. MinDigit,
        /// MaxDigit, TimeOut and InterdigitTimeOut are adjacent shorts, so named arguments guard
        /// against a silent swap.
        /// </summary>
        [DispId(79)] // PromptStart
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PromptStart([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string PromptMessage, [In] short MinDigit, [In] short MaxDigit, [In] short TimeOut, [In] short InterdigitTimeOut, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits, [In] bool WithConfirmation, [In] bool WithPlayback, [In] short Retries, [In] bool EnablePulseDetection, [In] short PulseSensibility);

        [DispId(80)] // PromptAbort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PromptAbort([In] short Port);

        /// <summary>
        /// Returns int rather than short. GetCardBus at DispId 83 has the same card-to-int shape.
        /// </summary>
        [DispId(82)] // GetCardSlot
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual int GetCardSlot([In] short Card);

        [DispId(83)] // GetCardBus
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual int GetCardBus([In] short Card);

        /// <summary>
        /// Returns the value as a short per card. GetPortsCount and GetCardsCount (DispIds 119,
        /// 120) take no arguments.
        /// </summary>
        [DispId(84)] // GetCardPortsCount
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCardPortsCount([In] short Card);

        /// <summary>
        /// GetCardNumber and GetRelativeChannelNumber each take an AbsolutePort and return a short.
        /// GetAbsolutePortNumber takes a Card and a RelativePort of those same types.
        /// </summary>
        [DispId(85)] // GetCardNumber
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCardNumber([In] short AbsolutePort);

        [DispId(86)] // GetRelativeChannelNumber
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetRelativeChannelNumber([In] short AbsolutePort);

        /// <summary>
        /// The card comes first and the relative port second. Both are shorts, so reversing them
        /// compiles.
        /// </summary>
        [DispId(87)] // GetAbsolutePortNumber
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetAbsolutePortNumber([In] short Card, [In] short RelativePort);

        [DispId(88)] // SetNextE1RxCount
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetNextE1RxCount([In] short Port, [In] short Count);

        /// <summary>
        /// Takes the port only. DisableAGC at DispId 92 has the identical signature.
        /// </summary>
        [DispId(91)] // EnableAGC
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableAGC([In] short Port);

        [DispId(92)] // DisableAGC
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableAGC([In] short Port);

        /// <summary>
        /// DisableDTMFFilter has the lower DispId (93) and EnableDTMFFilter the next (94), the
        /// reverse of the enable-then-disable order used elsewhere.
        /// </summary>
        [DispId(93)] // DisableDTMFFilter
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableDTMFFilter([In] short Port);

        [DispId(94)] // EnableDTMFFilter
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableDTMFFilter([In] short Port);

        /// <summary>
        /// Takes no arguments. Its short result is the only value it returns.
        /// </summary>
        [DispId(95)] // GetCommandCount
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCommandCount();

        /// <summary>
        /// Takes a card and four shorts. DisconnectBus (DispId 195) has exactly the same shape,
        /// with ConnType in place of ConnectionType.
        /// </summary>
        [DispId(96)] // ConnectBus
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ConnectBus([In] short Card, [In] short ConnectionType, [In] short Param1, [In] short Param2, [In] short Param3);

        /// <summary>
        /// Takes a card, an H100Type and two generic shorts.
        /// </summary>
        [DispId(97)] // SetH100
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetH100([In] short Card, [In] short H100Type, [In] short Param1, [In] short Param2);

        [DispId(98)] // R2AskForID
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short R2AskForID([In] short Port);

        /// <summary>
        /// SignallingType is a short per port. R2AskForID, just before it, takes only the port.
        /// </summary>
        [DispId(99)] // R2AskForGroupII
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short R2AskForGroupII([In] short Port, [In] short SignallingType);

        /// <summary>
        /// UdpPort is a short, so a UDP port above 32767 can only be passed by an unchecked cast:
        /// (short)40000 is −25536, the same 16 bits as unsigned 40000.
        /// </summary>
        [DispId(100)] // EnableDebug
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableDebug([In] short UdpPort);

        /// <summary>
        /// Takes no arguments and mirrors EnableDebug.
        /// </summary>
        [DispId(101)] // DisableDebug
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableDebug();

        /// <summary>
        /// RingCount is a short per port.
        /// </summary>
        [DispId(102)] // SetCallNoAnswerRingCount
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallNoAnswerRingCount([In] short Port, [In] short RingCount);

        /// <summary>
        /// Pause is a short here, while SetCallPauseBeforeAnalysis takes an int. AutoHangUp is a
        /// bool, marshaled as a VARIANT_BOOL.
        /// </summary>
        [DispId(103)] // SetCallAfterAnswer
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallAfterAnswer([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] short Pause, [In] bool AutoHangUp);

        [DispId(104)] // IsCallInProgress
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual bool IsCallInProgress([In] short Port);

        /// <summary>
        /// Takes the port only. IsCallInProgress, before it, reports through a bool.
        /// </summary>
        [DispId(105)] // AbortCall
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short AbortCall([In] short Port);

        /// <summary>
        /// Takes six positional arguments: the port, a CallType short, two BSTRs, a WithAnalysis
        /// bool and a DialType short. Number and InitialPhrase are adjacent strings.
        /// </summary>
        [DispId(106)] // MakeCall
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short MakeCall([In] short Port, [In] short CallType, [In, MarshalAs(UnmanagedType.BStr)] string Number, [In, MarshalAs(UnmanagedType.BStr)] string InitialPhrase, [In] bool WithAnalysis, [In] short DialType);

        [DispId(107)] // SetCallBusyPhrase
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallBusyPhrase([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string FileName);

        /// <summary>
        /// FlashTime is an int, whereas Flash (DispId 150) takes its MSec as a short capped at
        /// 32767.
        /// </summary>
        [DispId(108)] // SetCallFlashTime
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallFlashTime([In] short Port, [In] int FlashTime);

        [DispId(109)] // SetCallPauseBeforeAnalysis
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallPauseBeforeAnalysis([In] short Port, [In] int PauseBefore);

        /// <summary>
        /// WaitDialTone is a bool rather than a short flag.
        /// </summary>
        [DispId(110)] // SetCallWaitForDialTone
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallWaitForDialTone([In] short Port, [In] bool WaitDialTone);

        /// <summary>
        /// Digit is a BSTR, not a char or a number, and both pauses are shorts.
        /// </summary>
        [DispId(111)] // SetCallStartFlash
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallStartFlash([In] short Port, [In] short Count, [In, MarshalAs(UnmanagedType.BStr)] string Digit, [In] short PauseAfterFlash, [In] short PauseAfterDigit);

        /// <summary>
        /// Has the same shape as SetCallNoAnswerReturnFlash at DispId 113: a port, a count, a digit
        /// string and a short pause.
        /// </summary>
        [DispId(112)] // SetCallBusyReturnFlash
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallBusyReturnFlash([In] short Port, [In] short Count, [In, MarshalAs(UnmanagedType.BStr)] string Digit, [In] short PauseAfter);

        [DispId(113)] // SetCallNoAnswerReturnFlash
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallNoAnswerReturnFlash([In] short Port, [In] short Count, [In, MarshalAs(UnmanagedType.BStr)] string Digit, [In] short PauseAfter);

        /// <summary>
        /// Digit is a string followed by a short pause. No count argument is taken.
        /// </summary>
        [DispId(114)] // SetCallAfterPickup
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallAfterPickup([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string Digit, [In] short PauseAfter);

        [DispId(115)] // SetCallNoAnswerPhrase
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallNoAnswerPhrase([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string FileName);

        /// <summary>
        /// Takes no arguments, and the count is limited to a short.
        /// </summary>
        [DispId(119)] // GetPortsCount
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetPortsCount();

        [DispId(120)] // GetCardsCount
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCardsCount();

        /// <summary>
        /// Value is an int, wider than Cmd. ConfigGSMThread and ConfigCBThread use the same port,
        /// short, int pattern.
        /// </summary>
        [DispId(121)] // ConfigE1Thread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ConfigE1Thread([In] short Port, [In] short Cmd, [In] int Value);

        /// <summary>
        /// FileName is marshaled as a BSTR, and the call takes no port or card.
        /// </summary>
        [DispId(122)] // ReadConfigurationFile
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ReadConfigurationFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        /// <summary>
        /// Takes two ints and no port or card, so the values are not tied to one channel by this
        /// call.
        /// </summary>
        [DispId(123)] // SetDTMFConfig
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetDTMFConfig([In] int Duration, [In] int Pause);

        /// <summary>
        /// szCID is marshaled as an LPWStr pointer, as are GetE1Number and GetNameID, rather than
        /// as a BSTR.
        /// </summary>
        [DispId(124)] // GetCallerID
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCallerID([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szCID);

        [DispId(125)] // GetE1Number
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetE1Number([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szE1Number);

        /// <summary>
        /// Type is a short. CreateLoggerCCS (DispId 253) has the identical port-and-type shape, and
        /// each has a Destroy call that takes only the port.
        /// </summary>
        [DispId(126)] // CreateLoggerControl
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CreateLoggerControl([In] short Port, [In] short Type);

        [DispId(127)] // DestroyLoggerControl
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyLoggerControl([In] short Port);

        /// <summary>
        /// Takes the port only. EnableEchoCancelation, at the next DispId, needs four more shorts.
        /// </summary>
        [DispId(128)] // DisableEchoCancelation
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableEchoCancelation([In] short Port);

        /// <summary>
        /// Type, Taps, Training and NLP are all shorts after the port, so any swap among them
        /// compiles.
        /// </summary>
        [DispId(129)] // EnableEchoCancelation
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableEchoCancelation([In] short Port, [In] short Type, [In] short Taps, [In] short Training, [In] short NLP);

        /// <summary>
        /// Takes a card plus six generic shorts, seven arguments in all, with no names to catch
        /// misordering.
        /// </summary>
        [DispId(130)] // SendCommand
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SendCommand([In] short Card, [In] short Param1, [In] short Param2, [In] short Param3, [In] short Param4, [In] short Param5, [In] short Param6);

        /// <summary>
        /// Takes two shorts and no port or card.
        /// </summary>
        [DispId(144)] // SetFaxFrequencies
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetFaxFrequencies([In] short First, [In] short Second);

        /// <summary>
        /// Returns the type as a short per port.
        /// </summary>
        [DispId(146)] // GetLoggerCallType
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetLoggerCallType([In] short Port);

        /// <summary>
        /// ConfigFile is a BSTR path. ConfigCustomCAS then takes Param and ParamValue as shorts,
        /// and DestroyCustomCAS only the port.
        /// </summary>
        [DispId(147)] // CreateCustomCAS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CreateCustomCAS([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string ConfigFile);

        [DispId(148)] // DestroyCustomCAS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyCustomCAS([In] short Port);

        [DispId(149)] // ConfigCustomCAS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ConfigCustomCAS([In] short Port, [In] short Param, [In] short ParamValue);

        /// <summary>
        /// MSec is a short, so at most 32767 can be given. PauseAfterFlash is also a short.
        /// </summary>
        [DispId(150)] // Flash
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short Flash([In] short Port, [In] short MSec, [In] short PauseAfterFlash);

        /// <summary>
        /// Flag is a short per card. Resync and SetCardSyncMode follow as card-keyed calls.
        /// </summary>
        [DispId(151)] // ResetError
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ResetError([In] short Card, [In] short Flag);

        [DispId(152)] // Resync
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short Resync([In] short Card);

        [DispId(153)] // SetCardSyncMode
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCardSyncMode([In] short Card, [In] short SyncMode);

        /// <summary>
        /// Takes no arguments and returns bool, so there is no code to describe on failure.
        /// </summary>
        [DispId(154)] // GetDriverEnabled
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual bool GetDriverEnabled();

        /// <summary>
        /// The h100_ calls from DispId 160 to 166 take port numbers, not cards.
        /// </summary>
        [DispId(160)] // h100_AllocPort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short h100_AllocPort([In] short Port);

        [DispId(161)] // h100_EnablePort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short h100_EnablePort([In] short Port);

        /// <summary>
        /// The order is source then target, both shorts, so reversing them compiles.
        /// </summary>
        [DispId(162)] // h100_HalfDuplexConnect
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short h100_HalfDuplexConnect([In] short PortSource, [In] short PortTarget);

        [DispId(163)] // h100_FullDuplexConnect
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short h100_FullDuplexConnect([In] short Port1, [In] short Port2);

        /// <summary>
        /// Takes one port, while h100_FullDuplexDisconnect takes two.
        /// </summary>
        [DispId(164)] // h100_HalfDuplexDisconnect
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short h100_HalfDuplexDisconnect([In] short Port);

        [DispId(165)] // h100_FullDuplexDisconnect
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short h100_FullDuplexDisconnect([In] short Port1, [In] short Port2);

        /// <summary>
        /// Takes a start and an end port as shorts and returns a short.
        /// </summary>
        [DispId(166)] // h100_GetFreePortByRange
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short h100_GetFreePortByRange([In] short PortStart, [In] short PortEnd);

        /// <summary>
        /// Cmd and DataValue are shorts per port.
        /// </summary>
        [DispId(167)] // InsertLoggerFifo
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short InsertLoggerFifo([In] short Port, [In] short Cmd, [In] short DataValue);

        [DispId(168)] // SetAlarmMode
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetAlarmMode([In] short Card, [In] short Mode);

        [DispId(169)] // SetE1CRC4Option
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetE1CRC4Option([In] short Card, [In] short E1Device, [In] short Enable);

        /// <summary>
        /// ConfigFile is a BSTR. ConfigCallProgress takes Cmd as a short and Value as an int, and
        /// DestroyCallProgress only the port.
        /// </summary>
        [DispId(170)] // CreateCallProgress
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CreateCallProgress([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string ConfigFile);

        [DispId(171)] // DestroyCallProgress
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyCallProgress([In] short Port);

        [DispId(172)] // ConfigCallProgress
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ConfigCallProgress([In] short Port, [In] short Cmd, [In] int Value);

        /// <summary>
        /// Takes the port only. IdleAbort has the same signature, while IdleSettings carries the
        /// parameters.
        /// </summary>
        [DispId(173)] // IdleStart
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short IdleStart([In] short Port);

        [DispId(174)] // IdleAbort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short IdleAbort([In] short Port);

        /// <summary>
        /// Takes ten positional arguments mixing shorts, three bools and a final BSTR. RingCount,
        /// PauseAfterPickup, Format, TimeOut and Max are shorts, so each is limited to 32767.
        /// </summary>
        [DispId(175)] // IdleSettings
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short IdleSettings([In] short Port, [In] bool AutoPickUp, [In] short RingCount, [In] short PauseAfterPickup, [In] bool WatchTrunkBefore, [In] bool WatchTrunkAfter, [In] short Format, [In] short TimeOut, [In] short Max, [In, MarshalAs(UnmanagedType.BStr)] string TermDigits);

        /// <summary>
        /// Keyed by card. GetPortCardType (DispId 186) returns the same short type per port.
        /// </summary>
        [DispId(176)] // GetCardType
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCardType([In] short Card);

        /// <summary>
        /// Takes a port, a card and a card channel, all shorts. ResetPortResource takes nothing.
        /// </summary>
        [DispId(177)] // DefinePortResource
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DefinePortResource([In] short Port, [In] short Card, [In] short CardChannel);

        [DispId(178)] // ResetPortResource
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ResetPortResource();

        /// <summary>
        /// Agc_Enable is a short, not a bool. DisableInputBuffer takes only the port.
        /// </summary>
        [DispId(179)] // EnableInputBuffer
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableInputBuffer([In] short Port, [In] short Agc_Enable);

        [DispId(180)] // DisableInputBuffer
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableInputBuffer([In] short Port);

        [DispId(181)] // SetGSMMode
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetGSMMode([In] short Mode);

        /// <summary>
        /// FunctionPointer crosses as a 32-bit int value, with no delegate marshaling applied by
        /// this declaration.
        /// </summary>
        [DispId(183)] // SetAudioInputCallback
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetAudioInputCallback([In] int FunctionPointer);

        [DispId(184)] // StopPlayBuffer
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short StopPlayBuffer([In] short Port);

        [DispId(186)] // GetPortCardType
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetPortCardType([In] short Port);

        /// <summary>
        /// SilenceTime is an int while AudioTime is a short. EnableMailBoxDetection takes both as
        /// shorts.
        /// </summary>
        [DispId(187)] // EnableSilenceDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableSilenceDetection([In] short Port, [In] int SilenceTime, [In] short AudioTime);

        [DispId(188)] // DisableSilenceDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableSilenceDetection([In] short Port);

        /// <summary>
        /// Keyed by card, returning a short.
        /// </summary>
        [DispId(189)] // GetTest
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetTest([In] short Card);

        /// <summary>
        /// Enable is a short flag per port.
        /// </summary>
        [DispId(190)] // SetFastDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetFastDetection([In] short Port, [In] short Enable);

        /// <summary>
        /// Samples and remaining_size are ints and SamplesSize a short. StopPlayBuffer takes only
        /// the port.
        /// </summary>
        [DispId(191)] // PlayBuffer
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PlayBuffer([In] short Port, [In] int Samples, [In] short SamplesSize, [In] int remaining_size);

        [DispId(192)] // GetRecordFormat
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetRecordFormat([In] short Port);

        [DispId(193)] // GetPlayFormat
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetPlayFormat([In] short Port);

        /// <summary>
        /// Value is a float. FreqIndex and Digit are shorts here, unlike the sbyte Digit of
        /// SetDigitFrequency.
        /// </summary>
        [DispId(194)] // SetCustomMF
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCustomMF([In] short Card, [In] short FreqIndex, [In] short Digit, [In] float Value);

        [DispId(195)] // DisconnectBus
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisconnectBus([In] short Card, [In] short ConnType, [In] short Param1, [In] short Param2, [In] short Param3);

        /// <summary>
        /// GetPortInterface is keyed by port and GetCardInterface by card, and both return shorts.
        /// </summary>
        [DispId(196)] // GetPortInterface
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetPortInterface([In] short Port);

        [DispId(197)] // GetCardInterface
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCardInterface([In] short Card);

        [DispId(198)] // EnableE1Thread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableE1Thread([In] short Port);

        [DispId(199)] // DisableE1Thread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableE1Thread([In] short Port);

        [DispId(200)] // GetE1ThreadStatus
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetE1ThreadStatus([In] short Port);

        /// <summary>
        /// C# names are case-sensitive, so this one is spelled with a capital H, unlike the h100_
        /// methods. It takes a card.
        /// </summary>
        [DispId(201)] // H100_SetDefault
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short H100_SetDefault([In] short Card);

        [DispId(202)] // h100_DisconnectAll
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short h100_DisconnectAll([In] short Card);

        /// <summary>
        /// Has the same two-port shape as ConnectAudioChannels and h100_FullDuplexConnect.
        /// </summary>
        [DispId(203)] // LocalBridgeConnect
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short LocalBridgeConnect([In] short Port1, [In] short Port2);

        [DispId(204)] // LocalBridgeDisconnect
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short LocalBridgeDisconnect([In] short Port1, [In] short Port2);

        /// <summary>
        /// Takes no arguments. DisableAutoFramers (DispId 209) has the same empty signature.
        /// </summary>
        [DispId(205)] // ForceSingleSpan
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ForceSingleSpan();

        [DispId(206)] // R2SendGroupB
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short R2SendGroupB([In] short Port, [In] short GroupBType);

        /// <summary>
        /// Paused is a short here, whereas RecordPause takes a bool.
        /// </summary>
        [DispId(207)] // PauseInputBuffer
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short PauseInputBuffer([In] short Port, [In] short Paused);

        /// <summary>
        /// Twist1 and Twist2 are adjacent shorts.
        /// </summary>
        [DispId(208)] // SetTwist
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetTwist([In] short Port, [In] short Twist1, [In] short Twist2);

        [DispId(209)] // DisableAutoFramers
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableAutoFramers();

        [DispId(210)] // DialAbort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DialAbort([In] short Port);

        /// <summary>
        /// Signal is a short per port, like GroupBType in R2SendGroupB.
        /// </summary>
        [DispId(211)] // R2SendBackwardSignal
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short R2SendBackwardSignal([In] short Port, [In] short Signal);

        /// <summary>
        /// Enable and RingType are shorts after the port.
        /// </summary>
        [DispId(212)] // SetRing
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetRing([In] short Port, [In] short Enable, [In] short RingType);

        /// <summary>
        /// The minimum comes before the maximum, both shorts, so reversing them compiles silently.
        /// </summary>
        [DispId(213)] // SetFlash
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetFlash([In] short Port, [In] short FlashMinTime, [In] short FlashMaxTime);

        /// <summary>
        /// Takes no arguments and returns a short.
        /// </summary>
        [DispId(214)] // GetCardNumberStartError
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCardNumberStartError();

        /// <summary>
        /// DispIds 215 through 222 each take only a Source and a Target path as BSTRs, with no port
        /// or card. Swapping the two paths compiles.
        /// </summary>
        [DispId(215)] // Wave49ToGsmRaw
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short Wave49ToGsmRaw([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Target);

        [DispId(216)] // Wave49ToGsm
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short Wave49ToGsm([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Target);

        [DispId(217)] // WaveToGsmRaw
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short WaveToGsmRaw([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Target);

        [DispId(218)] // WaveToGsm
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short WaveToGsm([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Target);

        [DispId(219)] // GsmRawToWave49
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GsmRawToWave49([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Target);

        [DispId(220)] // GsmToWave49
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GsmToWave49([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Target);

        [DispId(221)] // GsmRawToWave
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GsmRawToWave([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Target);

        [DispId(222)] // GsmToWave
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GsmToWave([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Target);

        /// <summary>
        /// Type is a short per port.
        /// </summary>
        [DispId(223)] // SetFXCardType
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetFXCardType([In] short Port, [In] short Type);

        /// <summary>
        /// Void, so no status comes back. s is marshaled as an LPWStr pointer, and wReturn is a
        /// short like the other methods' results.
        /// </summary>
        [DispId(224)] // ReturnCodeToString
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void ReturnCodeToString([In] short wReturn, [In, MarshalAs(UnmanagedType.LPWStr)] string s);

        /// <summary>
        /// wNewData is passed by reference, so the native call gets the address of the caller's
        /// variable and any value it writes there is seen after return. The caller must pass a
        /// variable, not a constant.
        /// </summary>
        [DispId(225)] // WriteCode
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short WriteCode([In] short wCard, ref short wNewData);

        /// <summary>
        /// wData is by reference as well, so a variable must be passed and may be changed on
        /// return.
        /// </summary>
        [DispId(226)] // CheckCode
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CheckCode([In] short wCard, ref short wData);

        [DispId(227)] // SetLoggerSilenceThreshold
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetLoggerSilenceThreshold([In] short Port, [In] short silence);

        /// <summary>
        /// The GSM thread calls (DispIds 228 to 232) are keyed by a short port. ConfigGSMThread
        /// adds a short command and an int value.
        /// </summary>
        [DispId(228)] // CreateGSMThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CreateGSMThread([In] short Port);

        [DispId(229)] // DestroyGSMThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyGSMThread([In] short Port);

        [DispId(230)] // ConfigGSMThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ConfigGSMThread([In] short Port, [In] short Command, [In] int Value);

        [DispId(231)] // EnableGSMThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableGSMThread([In] short Port);

        [DispId(232)] // DisableGSMThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableGSMThread([In] short Port);

        /// <summary>
        /// The GSM text calls marshal their strings as LPWStr pointers rather than as BSTRs.
        /// </summary>
        [DispId(233)] // GSMGetSMS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMGetSMS([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szMessage);

        [DispId(234)] // GSMSendCommand
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMSendCommand([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szCommand);

        [DispId(235)] // GSMGetMessage
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMGetMessage([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szMessage);

        /// <summary>
        /// szPIN and szNewPIN are adjacent wide-string pointers, so their order must be kept.
        /// </summary>
        [DispId(236)] // GSMSetPinNumber
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMSetPinNumber([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szPIN, [In, MarshalAs(UnmanagedType.LPWStr)] string szNewPIN);

        /// <summary>
        /// The number comes before the message, both as LPWStr pointers.
        /// </summary>
        [DispId(237)] // GSMSendSMS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMSendSMS([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szNumber, [In, MarshalAs(UnmanagedType.LPWStr)] string szMessage);

        /// <summary>
        /// Takes the port only. GSMGetSignalQuality takes a port and a wide-string pointer.
        /// </summary>
        [DispId(238)] // GSMCheckSignalQuality
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMCheckSignalQuality([In] short Port);

        [DispId(239)] // GSMGetSignalQuality
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMGetSignalQuality([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szMessage);

        /// <summary>
        /// Void, with the same shape as ReturnCodeToString: a short code and an LPWStr pointer.
        /// </summary>
        [DispId(240)] // ReturnCodeGSMToString
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void ReturnCodeGSMToString([In] short wReturn, [In, MarshalAs(UnmanagedType.LPWStr)] string s);

        /// <summary>
        /// Status is a short per port.
        /// </summary>
        [DispId(241)] // GSMListSMS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMListSMS([In] short Port, [In] short Status);

        [DispId(242)] // GSMClearAllSMS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMClearAllSMS([In] short Port, [In] short flagClear);

        /// <summary>
        /// Index is a short. GSMReadAndDeleteSMS (DispId 245) has the same shape.
        /// </summary>
        [DispId(243)] // GSMDeleteSMS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMDeleteSMS([In] short Port, [In] short Index);

        [DispId(244)] // GSMRestartPort
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMRestartPort([In] short Port);

        [DispId(245)] // GSMReadAndDeleteSMS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMReadAndDeleteSMS([In] short Port, [In] short Index);

        [DispId(246)] // GSMGetIndexList
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMGetIndexList([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szMessage);

        /// <summary>
        /// Command and call are both shorts after the port.
        /// </summary>
        [DispId(247)] // GSMCallControl
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMCallControl([In] short Port, [In] short Command, [In] short call);

        [DispId(248)] // GSMGetLastCommand
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMGetLastCommand([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szCommand);

        [DispId(249)] // GSMGetMemory
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMGetMemory([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szMessage);

        /// <summary>
        /// Enable and Type are shorts, not a bool and an enum.
        /// </summary>
        [DispId(250)] // EnableFSKDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableFSKDetection([In] short Port, [In] short Enable, [In] short Type);

        /// <summary>
        /// szNameID is an LPWStr pointer, while SetNameID (DispId 274) passes Name as a BSTR.
        /// </summary>
        [DispId(251)] // GetNameID
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetNameID([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szNameID);

        [DispId(252)] // GetLibVersion
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetLibVersion([In, MarshalAs(UnmanagedType.LPWStr)] string szVersion, [In] short nInfo);

        [DispId(253)] // CreateLoggerCCS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CreateLoggerCCS([In] short Port, [In] short Type);

        [DispId(254)] // DestroyLoggerCCS
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyLoggerCCS([In] short Port);

        /// <summary>
        /// Takes two ports. DisconnectAudioChannels has the same signature.
        /// </summary>
        [DispId(255)] // ConnectAudioChannels
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ConnectAudioChannels([In] short Port1, [In] short Port2);

        [DispId(256)] // DisconnectAudioChannels
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisconnectAudioChannels([In] short Port1, [In] short Port2);

        /// <summary>
        /// SilenceTime, AudioTime and Threashold are all shorts.
        /// </summary>
        [DispId(257)] // EnableMailBoxDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableMailBoxDetection([In] short Port, [In] short SilenceTime, [In] short AudioTime, [In] short Threashold);

        [DispId(258)] // DisableMailBoxDetection
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableMailBoxDetection([In] short Port);

        [DispId(259)] // GSMGetSMSConfirmation
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GSMGetSMSConfirmation([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string szMessage);

        /// <summary>
        /// Keyed by card, with an LPWStr pointer.
        /// </summary>
        [DispId(260)] // GetCardInfo
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetCardInfo([In] short Card, [In, MarshalAs(UnmanagedType.LPWStr)] string CardInfo);

        /// <summary>
        /// Enable is a short flag. AudioMonitor, at the next DispId, has the same shape.
        /// </summary>
        [DispId(261)] // TxRxMixEnable
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short TxRxMixEnable([In] short Port, [In] short Enable);

        [DispId(262)] // AudioMonitor
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short AudioMonitor([In] short Port, [In] short Enable);

        /// <summary>
        /// The ISDN thread calls (DispIds 263 to 268) are keyed by a Card and a Framer, not by a
        /// port.
        /// </summary>
        [DispId(263)] // CreateISDNThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CreateISDNThread([In] short Card, [In] short Framer);

        /// <summary>
        /// Command is a short and Value an int, placed after the card and framer.
        /// </summary>
        [DispId(264)] // ConfigISDNThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ConfigISDNThread([In] short Card, [In] short Framer, [In] short Command, [In] int Value);

        [DispId(265)] // DestroyISDNThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyISDNThread([In] short Card, [In] short Framer);

        [DispId(266)] // EnableISDNThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short EnableISDNThread([In] short Card, [In] short Framer);

        [DispId(267)] // DisableISDNThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DisableISDNThread([In] short Card, [In] short Framer);

        [DispId(268)] // GetISDNThreadStatus
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetISDNThreadStatus([In] short Card, [In] short Framer);

        /// <summary>
        /// Keyed by port, unlike the card-and-framer ISDN thread calls above it.
        /// </summary>
        [DispId(269)] // SendISDNCommand
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SendISDNCommand([In] short Port, [In] short Command);

        /// <summary>
        /// GetText and SetText both pass Text as an LPWStr pointer.
        /// </summary>
        [DispId(270)] // GetText
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetText([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string Text);

        [DispId(271)] // SetText
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetText([In] short Port, [In, MarshalAs(UnmanagedType.LPWStr)] string Text);

        /// <summary>
        /// Returns a short per port. ReturnCodeToStringCauseBusy takes a short of the same type.
        /// </summary>
        [DispId(272)] // GetBusyCause
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetBusyCause([In] short Port);

        /// <summary>
        /// Cause is a short per port.
        /// </summary>
        [DispId(273)] // SetHangUpCause
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetHangUpCause([In] short Port, [In] short Cause);

        [DispId(274)] // SetNameID
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetNameID([In] short Port, [In, MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(275)] // ReturnCodeToStringCauseBusy
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void ReturnCodeToStringCauseBusy([In] short wReturn, [In, MarshalAs(UnmanagedType.LPWStr)] string s);

        /// <summary>
        /// Takes four shorts after the port, so their order has to match the native signature.
        /// </summary>
        [DispId(276)] // SetCallingNumber
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCallingNumber([In] short Port, [In] short Number_Type, [In] short Numbering_Plan, [In] short Presentation_Indicator, [In] short Screening_Indicator);

        [DispId(277)] // SetCalledNumber
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetCalledNumber([In] short Port, [In] short Number_Type, [In] short Numbering_Plan);

        /// <summary>
        /// Coding_Standard, Transfer_Capability and Layer1_Protocol are shorts in that order.
        /// </summary>
        [DispId(278)] // SetBearerCapability
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetBearerCapability([In] short Port, [In] short Coding_Standard, [In] short Transfer_Capability, [In] short Layer1_Protocol);

        /// <summary>
        /// Reverse_Charging is a short flag per port.
        /// </summary>
        [DispId(279)] // SetReverseCharging
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short SetReverseCharging([In] short Port, [In] short Reverse_Charging);

        /// <summary>
        /// GetSpan and GetSpanChannel each take a port. GetSpanAbsolute takes a card, a span and a
        /// span channel.
        /// </summary>
        [DispId(280)] // GetSpan
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetSpan([In] short Port);

        [DispId(281)] // GetSpanChannel
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetSpanChannel([In] short Port);

        [DispId(282)] // GetSpanAbsolute
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short GetSpanAbsolute([In] short Card, [In] short Span, [In] short Span_Channel);

        /// <summary>
        /// The CB thread calls at DispIds 283 to 285 are each keyed by a short port.
        /// </summary>
        [DispId(283)] // CreateCBThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short CreateCBThread([In] short Port);

        [DispId(284)] // DestroyCBThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short DestroyCBThread([In] short Port);

        /// <summary>
        /// Value is an int, following the port and a short command, the same pattern as
        /// ConfigE1Thread and ConfigGSMThread.
        /// </summary>
        [DispId(285)] // ConfigCBThread
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual short ConfigCBThread([In] short Port, [In] short Command, [In] int Value);
    }
}
