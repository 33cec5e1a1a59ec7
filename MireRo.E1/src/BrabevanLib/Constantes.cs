/*
 * Holds the numeric codes the rest of the library compares against and passes around: driver
 * return and error codes, configuration indices, line and call states, event and message
 * identifiers, detection and generation selectors, and ISDN cause and party-number values. Every
 * member is a public const short on one class, so callers read them as Constantes.NAME and the
 * compiler copies each value into the calling code. There is no state and no call order. Some
 * groups are bit flags meant to be combined, others are plain sequential numbers, and several
 * names from different groups share a value, so the group a value came from decides how it is
 * read.
 */
namespace MireRo.E1.BrabevanLib
{
    /// <summary>
    /// The class holds only constants and is reached through its type name. Because a const value
    /// is copied into callers when they compile, changing a number here takes effect only in code
    /// compiled again against it.
    /// </summary>
    class Constantes
    {
        public const short FACTOR_TIMER = 100; 
        

        // DIALOGIC RET CODES
        // Previously defined in the conversions - return by the driver
        public const short DG_MAX_PATH = 255; //AT MAX_PATH;
        public const short DG_MAX_PLAY_QUEUE = 30; // v_fifo_play{CHANNELS_ANA_COUNT}
        // return codes
        // Entry Point
        public const short DG_EXIT_SUCCESS = 0x0000;
        /// <summary>
        /// Shares the 0x07 high byte with the conversion and EEPROM codes and sits just below
        /// DG_ERROR_CONV_SOURCE (0x0701), so a range test on 0x0700..0x07FF matches this generic
        /// failure as well as those errors.
        /// </summary>
        public const short DG_EXIT_FAILURE = 0x0700;
        /// <summary>
        /// Opens the 0x04 group. The board-initialisation codes run without gaps from 0x0400 to
        /// 0x0406, and the driver and port codes restart at 0x0450.
        /// </summary>
        public const short DG_ERROR_MEMORY_ALLOCATION = 0x0400;
        // Board initialization
        public const short DG_ERROR_MAXCARDS = 0x0401;
        public const short DG_ERROR_FIRMWARE_NOT_FOUND = 0x0402;
        public const short DG_ERROR_FIRMWARE_IO_TIMEOUT = 0x0403;
        public const short DG_ERROR_READING_PORTCOUNT = 0x0404;
        public const short DG_ERROR_LOADING_DEVICEDRIVER = 0x0405;
        public const short DG_ERROR_CREATING_EVENT = 0x0406;

        /// <summary>
        /// The driver, card and port codes run from 0x0450 to 0x045D with no gaps, followed by a
        /// warning at 0x0460. That warning is still nonzero, so a plain "not DG_EXIT_SUCCESS" test
        /// treats it the same as an error.
        /// </summary>
        public const short DG_ERROR_DRIVER_CLOSED = 0x0450;
        public const short DG_ERROR_CARD_OUT_OF_RANGE = 0x0451;
        public const short DG_ERROR_PORT_OUT_OF_RANGE = 0x0452;
        public const short DG_ERROR_PARAM_OUTOFRANGE = 0x0453;
        public const short DG_ERROR_DRIVER_ALREADY_OPEN = 0x0454;
        public const short DG_ERROR_CONFIGFILE_NOT_FOUND = 0x0455;
        public const short DG_FEATURE_NOT_SUPPORTED = 0x0456;
        public const short DG_ERROR_RESOURCE_UNAVAILABLE = 0x0457;
        public const short DG_ERROR_RESOURCE_FULL = 0x0458;
        public const short DG_ERROR_INVALIDPARAM = 0x0459;
        public const short DG_ERROR_AUTO_SIGNALING_ON = 0x045A;
        public const short DG_ERROR_AUTO_SIGNALING_OFF = 0x045B;
        public const short DG_ERROR_PORT_ALREADY_IN_USE = 0x045C;
        public const short DG_ERROR_PORT_IS_NOT_IN_USE = 0x045D;
        public const short DG_WARNING_OLDFILEFORMAT = 0x0460;

        /// <summary>
        /// Starts the 0x05 group. The thread-state codes follow at 0x0501 to 0x0505, and playback
        /// errors begin later at 0x0550.
        /// </summary>
        public const short DG_ERROR_COULD_NOT_CREATE_THREAD = 0x0500;
        // local Functions return codes
        public const short DG_ERROR_THREAD_NOT_RUNNING = 0x0501;
        public const short DG_ERROR_FIFO_UNAVAILABLE = 0x0502;
        public const short DG_ERROR_THREAD_ALREADY_RUNNING = 0x0503;
        public const short DG_ERROR_THREAD_ENABLED = 0x0504;
        public const short DG_ERROR_THREAD_DISABLED = 0x0505;
        // DIALOGIC Operation Functions Return Codes
        // Playback Errors
        public const short DG_ERROR_NOT_PLAYING = 0x0550;
        public const short DG_ERROR_ALREADY_PLAYING = 0x0551;
        public const short DG_ERROR_PLAY_OPENFILE = 0x0552;
        public const short DG_ERROR_PLAY_EMPTYLIST = 0x0553;
        public const short DG_ERROR_AUDIO_FORMAT_UNSUPPORTED = 0x0554;
        public const short DG_ERROR_PLAY_INVALID_FILENAME = 0x0555;
        public const short DG_ERROR_PLAY_BUFFER_FULL = 0x0556;
        // Recoding Errors
        public const short DG_ERROR_REC_STOPPING = 0x0600;
        public const short DG_ERROR_REC_OPENFILE = 0x0601;
        public const short DG_ERROR_REC_ALREADY_RECORDING = 0x0602;
        public const short DG_ERROR_REC_NOT_RECORDING = 0x0603;
        // Convert Errors
        public const short DG_ERROR_CONV_SOURCE = 0x0701;
        public const short DG_ERROR_CONV_TARGET = 0x0702;
        public const short DG_ERROR_CONV = 0x0703;
        // EEPROM Errors
        public const short DG_ERROR_ADDRESS_OUT_OF_RANGE = 0x0770;
        public const short DG_ERROR_EEPROM_PROTECTED = 0x0771;
        // Reading/writing a disk file
        public const short DG_ERROR_PLAY_OPEN_FILE = 0x0800;
        // Serial I/O Error codes
        public const short DG_ERROR_SERIAL_FAILURE = 0x1000;
        // Defines
        // range valid to EEPROM
        public const short EEPROM_MIN_ADD = 0x70;
        public const short EEPROM_MAX_ADD = 0x7F;

        // AGC ===============================
        public const short DG_ENABLE_AGC = 0x01;
        public const short DG_DISABLE_AGC = 0x00;
        //===================================================

        // LE G.711 E OBTEM O GSM ==============

        public const short ENCODE = 0x0001;
        public const short DECODE = 0x0000;
        public const short FAST = 0x0001;
        // exemplo/tamanho do quadro GSM = 20ms x 8 KHz
        public const short TAM_GSM = 160;
        //    ====================================================

        public const short ssNormal = 0; public const short ssDigitReceived = 1; public const short ssAbnormal = 2; public const short ssStopped = 3;
        // v_digit_type
        public const short dtDTMF = 1; public const short dtMFP = 2;
        // v_ssignal_port
        public const short spFlashing = 0; public const short spDialing = 1; public const short spNone = 2; public const short spWaitingDigits = 3; public const short spOffHook = 4;
        // v_digit_type
        public const short dtPulse = 0; public const short dtTone = 1; public const short dtMFT = 2; public const short dtMFF = 3; public const short dtCustomMF = 4; public const short dtCustonTone1 = 5;
        /// <summary>
        /// Continues the second digit-type list. It runs from dtPulse = 0 to dtDirectMF = 7 with no
        /// gaps.
        /// </summary>
        public const short dtCustonTone2 = 6; public const short dtDirectMF = 7;
        // v_timer_setting
        public const short edOff = 0; public const short edWaiting = 1; public const short edMaxDigits = 2; public const short edDigitTimeOut = 3; public const short edInterDigitTimeOut = 4; public const short edTermDigit = 5; public const short edDigitOverMessage = 6;
        // Para utilizar Grupo B e formatos de linha digital
        public const short DG_A3_COMPELED = 0;
        public const short DG_A3_PULSED = 1;
        // E1 - tipos de valores que podem ser configurados pelo ConfigBoard
        public const short E1CFG_SEIZURE_TIMEOUT = 0;
        public const short E1CFG_RETENTION_TIMEOUT = 1;
        public const short E1CFG_ANSWER_TIMEOUT = 2;
        public const short E1CFG_BLOCKING_ON = 3;
        public const short E1CFG_BLOCKING_OFF = 4;
        public const short E1CFG_MFT_TIMEOUT = 5;
        public const short E1CFG_MFF_TIMEOUT = 6;
        public const short E1CFG_MAXDIGITS_RX = 7;
        public const short E1CFG_SEND_ID_AFTERDIGIT = 8;
        public const short E1CFG_GROUP_B = 9;
        public const short E1CFG_GROUP_II = 10;
        /// <summary>
        /// Despite the missing E1CFG_ prefix, this and the next constant take slots 11 and 12 of
        /// the E1 configuration sequence.
        /// </summary>
        public const short SILENCE_THRESHOLD = 11;
        public const short SILENCE_THRESHOLD_AFTER = 12;
        public const short E1CFG_GENERATE_RINGBACK = 13;
        public const short E1CFG_R2_COUNTRY = 14;
        public const short E1CFG_SIGTYPE = 15;
        public const short E1CFG_MAX = 16;
        /// <summary>
        /// The message-store selectors run from 0 to 4. ALL (4) is one past STO_SENT rather than a
        /// combination of the others.
        /// </summary>
        public const short REC_UNREAD = 0;
        public const short REC_READ = 1;
        public const short STO_UNSENT = 2;
        public const short STO_SENT = 3;
        public const short ALL = 4;
        /// <summary>
        /// These four GSM call-handling values (0 to 3) share numbers with other GSM groups, for
        /// example GSM_TERMINATE_AND_ACCEPT and GSM_AT_IDLE are both 1.
        /// </summary>
        public const short GSM_RELEASE_CALLS = 0;
        public const short GSM_TERMINATE_AND_ACCEPT = 1;
        public const short GSM_PUT_ON_HOLD = 2;
        public const short GSM_CONFERENCE = 3;
        /// <summary>
        /// This sequence starts at 1 and runs to GSM_CUSD = 46 without gaps, so 0 is none of its
        /// states.
        /// </summary>
        public const short GSM_AT_IDLE = 1;
        public const short GSM_AT_RECEIVING = 2;
        public const short GSM_IDLE = 3;
        public const short GSM_EF = 4;
        public const short GSM_E0 = 5;
        public const short GSM_IPR = 6;
        public const short GSM_CPIN = 7;
        public const short GSM_COPS = 8;
        public const short GSM_SNFS = 9;
        public const short GSM_SAIC = 10;
        public const short GSM_CLIP = 11;
        public const short GSM_CMEE = 12;
        public const short GSM_CLIR = 13;
        public const short GSM_CSCS = 14;
        public const short GSM_CSMS = 15;
        public const short GSM_CNMI = 16;
        public const short GSM_SMGO = 17;
        public const short GSM_CPMS = 18;
        public const short GSM_CMGF = 19;
        public const short GSM_Q3 = 20;
        public const short GSM_ALL = 21;
        public const short GSM_SMS1 = 22;
        public const short GSM_SMS2 = 23;
        public const short GSM_SMS3 = 24;
        public const short GSM_SYSSTART = 25;
        /// <summary>
        /// The PIN and PUK entries are contiguous from 26 to 40. A single test 26 &lt;= v &lt;= 40
        /// therefore covers every one of them.
        /// </summary>
        public const short GSM_SIM_PIN = 26;
        public const short GSM_SIM_PUK = 27;
        public const short GSM_SIM_PIN2 = 28;
        public const short GSM_SIM_PUK2 = 29;
        public const short GSM_PHSIM_PIN = 30;
        public const short GSM_PHSIM_PUK = 31;
        public const short GSM_PHFSIM_PIN = 32;
        public const short GSM_PHFSIM_PUK = 33;
        public const short GSM_PHNET_PUK = 34;
        public const short GSM_PHNS_PIN = 35;
        public const short GSM_PHNS_PUK = 36;
        public const short GSM_PHSP_PIN = 37;
        public const short GSM_PHSP_PUK = 38;
        public const short GSM_PHC_PIN = 39;
        public const short GSM_PHC_PUK = 40;
        public const short GSM_CLEAR = 41;
        public const short GSM_CLEAR0 = 42;
        public const short GSM_LIST = 43;
        public const short GSM_SNFPT = 44;
        public const short GSM_CCWA = 45;
        public const short GSM_CUSD = 46;
        /// <summary>
        /// The GSM configuration indices run from 0 to 6. GSMCFG_MAX (7) is one past the last
        /// index, so it equals the number of entries.
        /// </summary>
        public const short GSMCFG_DIGIT_TIMEOUT = 0;
        public const short GSMCFG_ID_RESTRICTION = 1;
        public const short GSMCFG_USSD_ENABLE = 2;
        public const short GSMCFG_CALL_WAITING_ENABLE = 3;
        public const short GSMCFG_RETRY_TIMEOUT = 4;
        public const short GSMCFG_ANSWER_TIMEOUT = 5;
        public const short GSMCFG_MESSAGE_CONFIRMATION = 6;
        public const short GSMCFG_MAX = 7;

        /// <summary>
        /// The CAS configuration indices run from 0 to 10 (11 entries). This group has no MAX
        /// member.
        /// </summary>
        public const short CASCFG_RING = 0;
        public const short CASCFG_CALLER_HANGUP = 1;
        public const short CASCFG_IDLE = 2;
        public const short CASCFG_ANSWER = 3;
        public const short CASCFG_PICKUP = 4;
        public const short CASCFG_DROP_DELAY_BEFORE = 5;
        public const short CASCFG_DROP = 6;
        public const short CASCFG_FLASH1_CMD = 7;
        public const short CASCFG_FLASH1_DELAY = 8;
        public const short CASCFG_FLASH2_CMD = 9;
        public const short CASCFG_FLASH2_DELAY = 10;
        /// <summary>
        /// The call-progress configuration indices run from 0 to 31 without gaps.
        /// </summary>
        public const short CPCFG_ANSWER_SENSITIVITY = 0;
        public const short CPCFG_ANSWER_SENSITIVITY_TIME = 1;
        public const short CPCFG_GENERICTONETIMEOUT = 2;
        public const short CPCFG_GENERICTONETIME = 3;
        public const short CPCFG_LINETONETIMEOUT = 4;
        public const short CPCFG_LINETONETIME = 5;
        public const short CPCFG_FAXTONETIMEOUT = 6;
        public const short CPCFG_FAXTONETIME = 7;
        public const short CPCFG_CALLPROGRESSTIMEOUT = 8;
        public const short CPCFG_BUSYMINTIME = 9;
        public const short CPCFG_BUSYMAXTIME = 10;
        public const short CPCFG_CALLINGMINTONETIME = 11;
        public const short CPCFG_CALLINGMAXTONETIME = 12;
        public const short CPCFG_CALLINGMINSILTIME = 13;
        public const short CPCFG_CALLINGMAXSILTIME = 14;
        public const short CPCFG_TONEINTERRUPTIONMINTIME = 15;
        public const short CPCFG_TONEINTERRUPTIONMAXTIME = 16;
        public const short CPCFG_LINETONEMINTIME = 17;
        public const short CPCFG_LINETONEMAXTIME = 18;
        public const short CPCFG_LINEFREQ = 19;
        public const short CPCFG_CALLINGFREQ = 20;
        public const short CPCFG_BUSYFREQ = 21;
        public const short CPCFG_GENERICFREQ = 22;
        public const short CPCFG_GENERICFREQ2 = 23;
        public const short CPCFG_GENERICFREQ3 = 24;
        public const short CPCFG_GENERICFREQ4 = 25;
        public const short CPCFG_GENERICFREQ5 = 26;
        public const short CPCFG_SILENCE = 27;
        public const short CPCFG_AUDIO = 28;
        public const short CPCFG_FAX1 = 29;
        public const short CPCFG_FAX2 = 30;
        public const short CPCFG_BUSYSENSIBILITY = 31;
        /// <summary>
        /// Unlike E1CFG_MAX and GSMCFG_MAX, this value is not one past the last index (31). It
        /// can't serve as the entry count.
        /// </summary>
        public const short CPCFG_MAX = 999;
        // DtiFuncLib
        public const short DG_DIGITAL_INTERFACE = 1;
        public const short DG_FXO_INTERFACE = 2;
        public const short DG_FX_INTERFACE = 3;
        public const short DG_GSM_INTERFACE = 4;
        public const short DG_FXS_INTERFACE = 5;
        public const short DG_UNKNOWN_INTERFACE = 99;
        /// <summary>
        /// The FX subtypes run from 0 to 3, with 0 meaning none, so a zeroed field reads as no FX
        /// type.
        /// </summary>
        public const short DG_FX_TYPE_NONE = 0;
        public const short DG_FX_TYPE_FXS = 1;
        public const short DG_FX_TYPE_FXO = 2;
        public const short DG_FX_TYPE_FXO2 = 3;
        /// <summary>
        /// The codes run from 0x1 to 0x0F. They skip 0x10 to 0x13 and resume at 0x14 to 0x17. Codes
        /// 0x8 to 0x0F are only reserved placeholders.
        /// </summary>
        public const short LOGGER_FREE_WITH_BILLING = 0x1;
        public const short LOGGER_BUSY = 0x2;
        public const short LOGGER_NUMBER_CHANGED = 0x3;
        public const short LOGGER_CONGESTION = 0x4;
        public const short LOGGER_FREE_WITHOUT_BILLING = 0x5;
        public const short LOGGER_FREE_RETENTION = 0x6;
        public const short LOGGER_LEVEL_NUMBER_AVAILABLE = 0x7;
        public const short LOGGER_RESERVED_8 = 0x8;
        public const short LOGGER_RESERVED_9 = 0x9;
        public const short LOGGER_RESERVED_10 = 0x0A;
        public const short LOGGER_RESERVED_11 = 0x0B;
        public const short LOGGER_RESERVED_12 = 0x0C;
        public const short LOGGER_RESERVED_13 = 0x0D;
        public const short LOGGER_RESERVED_14 = 0x0E;
        public const short LOGGER_RESERVED_15 = 0x0F;
        public const short LOGGER_B_ENDCALL = 0x14;
        public const short LOGGER_B_RETURN = 0x15;
        public const short LOGGER_LINEREADY = 0x16;
        public const short LOGGER_LINEOFF = 0x17;
        // LOGIC FOR R2 ONLY
        public const short LOGGER_R2DMF = 0x64;
        // AGC (TYPE) - usado pelo comando e2restartagc
        public const short AGC_TYPE_LOGGER = 0x01;
        public const short AGC_TYPE_CONFERENCE = 0x02;
        /// <summary>
        /// The alarms are single-bit flags from 0x0001 to 0x0100, so nine of them fit in the low
        /// nine bits. They are combined with OR and tested with AND. For example, ALARM_LOSS |
        /// ALARM_SYNC = 0x0090, and (0x0090 &amp; ALARM_SYNC) != 0.
        /// </summary>
        public const short ALARM_RSLIP = 0x0001;
        public const short ALARM_RAIS = 0x0002;
        public const short ALARM_AISS = 0x0004;
        public const short ALARM_AIS16S = 0x0008;
        public const short ALARM_LOSS = 0x0010;
        public const short ALARM_CRC4SYNC = 0x0020;
        public const short ALARM_MFSYNC = 0x0040;
        public const short ALARM_SYNC = 0x0080;
        public const short ALARM_LINKDOWN = 0x0100;
        /// <summary>
        /// These are sequential, not flags: CHAT_TALK | CHAT_LISTEN is 1 | 0 = 1, not
        /// CHAT_TALK_LISTEN (2).
        /// </summary>
        public const short CHAT_LISTEN = 0;
        public const short CHAT_TALK = 1;
        public const short CHAT_TALK_LISTEN = 2;
        // valores de CP_ENABLE
        public const short CP_ENABLE_ALL = 0x01;
        public const short CP_ENABLE_GENERIC_TONE = 0x02;
        public const short CP_ENABLE_LINETONE_OR_BUSY = 0x03;
        public const short CP_ENABLE_BUSY_OR_FAX = 0x04;
        public const short CP_DISABLE = 0x05;
        public const short CP_MAX = 0x06;
        // paises validos para utilizacao do protocolo R2
        public const short R2_COUNTRY_BR = 0x0001;
        public const short R2_COUNTRY_AR = 0x0002;
        public const short R2_COUNTRY_MX = 0x0003;
        // definicao de tipos de interface R2 (de acordo com as tabelas de sinalizacao)
        public const short R2_TYPE_MFC = 0x0001;
        public const short R2_TYPE_CB_FXO = 0x0002;
        public const short R2_TYPE_CB_FXS = 0x0003;
        // RET CODE AUXILIAR
        public const short NOT_A_VALID_FILE = 1;
        public const short RIFF_NOT_FOUND = 2;
        public const short WAVE_NOT_FOUND = 3;
        public const short FMT_NOT_FOUND = 4;
        public const short FACT_NOT_FOUND = 5;
        public const short DATA_NOT_FOUND = 6;
        /// <summary>
        /// The formats run from 0 to 5. Zero is ffWaveULaw, a real format, so a zeroed field
        /// selects mu-law rather than meaning no format.
        /// </summary>
        public const short ffWaveULaw = 0;
        public const short ffSig = 1;
        public const short ffWavePCM = 2;
        public const short ffGsm610 = 3;
        public const short ffWaveALaw = 4;
        public const short ffWave49 = 5;
        // Detect
        public const short DETECT_OFF = 0x0000;
        public const short DETECT_DTMF = 0x0001;
        public const short DETECT_MFT = 0x0002;
        public const short DETECT_MFF = 0x0004;
        public const short DETECT_MF = 0x0008;
        public const short DETECT_TONE1 = 0x0010;
        public const short DETECT_TONE2 = 0x0020;
        public const short DETECT_TONE3 = 0x0040;
        public const short DETECT_TONE4 = 0x0080;
        public const short DETECT_AUDIO = 0x0100;
        public const short DETECT_TONE5 = 0x0200;
        public const short DETECT_TONE6 = 0x0400;
        public const short DETECT_TONE7 = 0x0800;
        public const short DETECT_TONE8 = 0x1000;
        // Obsolete or Backward Compatibility
        public const short DETECT_ALL_MF = 0x7000;
        public const short DETECT_ALL_TONE = 0x7001;
        // Replica 15MAR98
        public const short DG_ENABLE = 0x01;
        public const short DG_DISABLE = 0x00;
        // Play 21MAR98
        public const short ptFile = 0;
        public const short ptCurrency = 1;
        public const short ptDate = 2;
        public const short ptTime = 3;
        public const short ptCardinal = 4;
        public const short ptNumber = 5;
        // Play 20APR98
        public const short mpAborted = 0;
        public const short mpRetriesExceeded = 1;
        public const short mpOk = 2;
        public const short mpCanceled = 3;
        // device code for compatibily drivers
        public const short VBE13060PCI = 0x4040;
        public const short VB0408PCI = 0x4208;
        public const short VBE13060PCI_R = 0x04440;
        public const short VBE16060PCI = 0x04640;
        public const short VBE16060PCI_R = 0x04800;
        public const short VBE13030PCI = 0x04A00;
        public const short VB0404FX_R = 0x04C18;
        public const short VB6060PCIE = 0x04E01;
        public const short VB3030PCIE = 0x05001;
        public const short VB0404GSM = 0x052A0;
        public const short VB1224PCIE = 0x054CA;
        public const short VB0404FX = 0x05610;
        public const short VB0408PCIE = 0x05809;
        public const short VB1200PCIE = 0x05A02;
        // INDICA SILENCIO completo estabelecido na match
        public const short DG_SILENCE_DETECTED = 0x0001;
        // tabela de MENSAGENS de FIFOS
        public const short C_GRUPO_B = 0x1005;
        public const short C_NOTCOMPLETED = 0x1015;
        public const short C_B_ENDCALL = 0x1014;
        public const short C_ANSWERED = 0x1012;
        public const short C_CONGESTION = 0x1013;
        public const short C_SEIZURE = 0x100B;
        public const short C_GROUP_II = 0x1017;
        public const short C_NUMBER_RECEIVED = 0x100D;
        public const short C_UNAVAILABLE = 0x1011;
        public const short C_GROUP_I = 0x101C;
        public const short C_ID_RECEIVED = 0x100A;
        public const short C_E1_IDLE = 0x102A;
        public const short C_E1_SEIZURE_ACK = 0x102D;
        public const short C_SEND_GROUP_B = 0x102E;
        public const short C_SEND_BACKWARD_SIGNAL = 0x102F;
        // Variaveis deteccao silencio no fax falhando
        // flag de condição de estado do silencio
        public const short SILENCE_OFF = 0;
        public const short SILENCE_ON = 1;
        // Error Codes

        // v_cmd_write local retries once
        // v_cmd_write ERROR_CMD_OVERFLOW server retries once
        public const short ERROR_FIFO_FULL = 0x0079;
        public const short ERROR_READ_FAILURE = 0x0080;
        public const short ERROR_CARD_RESET = 0x0099;
        public const short ERROR_CMD_OVERFLOW = 0x0098;
        /// <summary>
        /// The call-progress results are contiguous from 0x20 (silence) to 0x29 (tone 8), a run of
        /// ten, with 0x40 and 0x41 for undefined and invalid.
        /// </summary>
        public const short CP_SILENCE = 0x0020;
        public const short CP_AUDIO = 0x0021;
        public const short CP_TONE1 = 0x0022;
        public const short CP_TONE2 = 0x0023;
        public const short CP_TONE3 = 0x0024;
        public const short CP_TONE4 = 0x0025;
        public const short CP_TONE5 = 0x0026;
        public const short CP_TONE6 = 0x0027;
        public const short CP_TONE7 = 0x0028;
        public const short CP_TONE8 = 0x0029;
        public const short CP_UNDEFINED = 0x0040;
        public const short CP_INVALID = 0x0041;
        // V_CONFIG_GET && V_CONFIG_SET
        public const short CFG_DETECT_SILENCE = 0;
        public const short CFG_DETECT_FREQDTMF = 1;
        public const short CFG_DETECT_FREQMFT = 2;
        public const short CFG_DETECT_FREQMFF = 3;
        public const short CFG_DETECT_FREQMF = 4;
        public const short CFG_DETECT_FREQTONE1 = 5;
        public const short CFG_DETECT_FREQTONE2 = 6;
        public const short CFG_DETECT_FREQTONE3 = 7;
        public const short CFG_DETECT_FREQTONE4 = 8;
        public const short CFG_DETECT_FREQTONE5 = 9;
        public const short CFG_DETECT_FREQTONE6 = 10;
        public const short CFG_DETECT_FREQTONE7 = 11;
        public const short CFG_DETECT_FREQTONE8 = 12;



        /* Tabela de EVENTOS */

        // CODES to Events (desc final MsgCode)
        public const short C_ERROR = 0x43; // cValueByte High (1:HDLC, 2:CAS, 3:AUDIO)
        // C_CCSS : E1 Tabela de CAS e Software de Sinalizacao
        public const short C_CAS = 0x01;
        // C_AUDIO : Tabela de audio
        public const short C_AUDIO = 0x02;
        // C_FRAMER : Tabela de E1 HDLC e Software de Sinalizacao
        public const short C_FRAMER = 0x03;
        // C_ALARM : E1 alarme
        public const short C_ALARM = 0x04;
        // C_PULSE : E1 estado de pulsos nao é mais utilizado
        public const short C_PULSE = 0x05;
        // C_CTBUS estado/evento de BUS Telefonico de 2Mbit/s
        public const short C_CTBUS = 0x06;
        // C_LINESTATE : informa mudança de estado linha do canal
        public const short C_LINESTATE = 0x07;
        /// <summary>
        /// Follows C_LINESTATE (0x07), which closes the event range 0x01 to 0x08. The UART events
        /// then resume at 0x10.
        /// </summary>
        public const short C_ALARME_H100 = 0x08;
        // C_UART1 : GSM Uart TEST
        public const short C_UART1 = 0x10;
        public const short C_UART2 = 0x11;
        public const short C_SENDSMS = 0x12;
        public const short C_UART3 = 0x13;
        // Opcoes de Loop para funcao de remote/local move
        public const short FRAMER_LOOP_OFF = 0;
        public const short FRAMER_LOOP_REMOTE = 1;
        public const short FRAMER_LOOP_LOCAL = 2;
        // Codigos das E1 enviados como identificador para Byte Alto
        public const short E1_A = 1;
        public const short E1_B = 2;
        public const short E1_C = 3;
        public const short E1_D = 4;
        // T_SILENCE : Tons Procura 'Tone Detection'
        public const short T_AUDIO = 0;
        public const short T_LINE = 1;
        public const short T_CALLING = 2;
        public const short T_BUSY = 3;
        public const short T_FAX1 = 4;
        public const short T_FAX2 = 5;
        public const short T_GTONE = 6;
        public const short T_GTONE2 = 7;
        public const short T_GTONE3 = 8;
        public const short T_GTONE4 = 9;
        public const short T_GTONE5 = 10;
        public const short T_SILENCE = 11;
        public const short T_OPINC = 12;
        // SYNC_CARD desc H100 Clock
        public const short SYNC_LINE_A = 0x01;
        public const short SYNC_LINE_B = 0x02;
        public const short SYNC_INTERNAL = 0x03;
        public const short SYNC_H100_CT_A = 0x04;
        public const short SYNC_H100_CT_B = 0x05;
        public const short SYNC_H100_SCBUS_2048 = 0x06;
        public const short SYNC_H100_SCBUS_4096 = 0x07;
        public const short SYNC_H100_SCBUS_8192 = 0x08;
        public const short SYNC_H100_MVIP = 0x09;
        public const short SYNC_H100_H_MVIP = 0x0A;
        public const short SYNC_H100_CT_NETREF = 0x0B;
        public const short SYNC_H100_CLK_LINE_A = 0x0C;
        public const short SYNC_H100_CLK_LINE_B = 0x0D;
        public const short SYNC_H100_INTERNAL = 0x0E;
        public const short SYNC_LINE_C = 0x0F;
        public const short SYNC_LINE_D = 0x10;
        /// <summary>
        /// These reuse sync numbers: MASTER_SYNC_A and MASTER_SYNC_B equal SYNC_LINE_A and
        /// SYNC_LINE_B, MASTER_INTERNAL_SYNC equals SYNC_INTERNAL (3), and SLAVE_MODE (4) equals
        /// SYNC_H100_CT_A.
        /// </summary>
        public const short MASTER_INTERNAL_SYNC = 0x03;
        public const short MASTER_SYNC_A = 0x01;
        public const short MASTER_SYNC_B = 0x02;
        public const short SLAVE_MODE = 0x04;

        // Gain value
        public const short TX_GAIN = 0x00;
        public const short RX_GAIN = 0x01;
        public const short REC_GAIN = 0x02;
        public const short PLAY_GAINA = 0x03;
        // Obrigatorio quando usar se GSM (GSM_DIGIVOICE ou GSM_RAW)
        public const short GSM_DIGIVOICE = 0;
        public const short GSM_RAW = 1;
        // Retorno do TONE
        public const short AUDIO_DETECTED = 0; // aud_fax_voice
        public const short TIMEOUT_DETECTED = 1; // aud_fax_timeout
        public const short DG_AUDIO_DETECTED = 0;
        // Alarmes
        public const short ALARM_GETSTATUS = 0;
        public const short ALARM_MANUAL_NOTIFY = 1;
        public const short ALARM_AUTOMATIC_NOTIFY = 2;
        // resultado de match_thread
        public const short mkOK = 0;
        public const short mkNoDialTone = 1;
        public const short mkDelivered = 2;
        public const short mkNoAnswer = 3;
        public const short mkBusy = 4;
        public const short mkAnswered = 5;
        public const short mkAborted = 6;
        public const short mkDialToneAfterDial = 7;
        public const short mkFaxDetected = 8;
        // csStartPhrase : tocar primeira frase
        public const short csPlayingStartPhrase = 0;
        // csPicking: tirar do gancho
        public const short csPickingUp = 1;
        // csInitialFlash : flash inicial
        public const short csInitialFlash = 2;
        // csDialingPrefix : discar prefixo
        public const short csDialingPrefix = 3;
        // csStartAnalysis  : analise de tons
        public const short csStartAnalysis = 4;
        // csNoAnswerReturn : flash e volta no call
        public const short csNoAnswerReturn = 5;
        // csPlayingBusyPhrase : tocar segunda frase
        public const short csPlayingBusyPhrase = 6;
        // csPlayingNoAnswerPhrase : tocar terceira frase
        public const short csPlayingNoAnswerPhrase = 7;
        // csWaitingDialTone : Pedir tom de discagem
        public const short csWaitingDialTone = 8;
        // csDialing : discar para o cliente
        public const short csDialing = 9;
        // csCalling : cliente esta chamando
        public const short csCalling = 10;
        //==============================================
        // protocolo de sinalizacao R2
        public const short R2_IDLE = 9;
        public const short R2_CLEAR_FOWARD = R2_IDLE;
        public const short R2_SEIZURE = 1;
        public const short R2_BACKWARD_DISCONNECTION = R2_SEIZURE;
        public const short R2_SEIZURE_ACK = 13;
        public const short R2_BILLING = R2_SEIZURE_ACK;
        public const short R2_CLEAR_BACK = R2_SEIZURE_ACK;
        public const short R2_ANSWERED = 5;
        public const short R2_BLOCKED = 13;
        public const short R2_FAILURE = 13;
        /// <summary>
        /// 0x10 and 0x20 lie above the four-bit range of the line states, so they can't be mistaken
        /// for a state value.
        /// </summary>
        public const short R2_ENABLEDETECTION = 0x10;
        public const short R2_DISABLEDETECTION = 0x20;
        // option value for the key word type
        public const short wtDTMF = 0;
        public const short wtMFP = 1;
        public const short wtCustom = 2;
        /// <summary>
        /// Zero is neither call direction.
        /// </summary>
        public const short INCOMINGCALL = 1;
        public const short OUTGOINGCALL = 2;
        public const short ctExternal = 0;
        public const short ctWithFlash = 1;
        /// <summary>
        /// The ms results run from 0 to 3. msAborted is 0, so a zeroed result reads as aborted.
        /// </summary>
        public const short msAborted = 0;
        public const short msTimeOut = 1;
        public const short msRetriesExceeded = 2;
        public const short msValidOptionDetected = 3;
        // GENERATE

        public const short GENERATE_OFF = 0;
        public const short GENERATE_DTMF = 1;
        public const short GENERATE_MFT = 2;
        public const short GENERATE_MFF = 3;
        public const short GENERATE_MF = 4;
        public const short GENERATE_TONE1 = 5;
        public const short GENERATE_TONE2 = 6;
        // MENSAGENS do CHANNEL SERVER para o LOGICO
        public const short C_NEXT_DIGIT = 0x1006;
        public const short C_ENDTHREAD = 0x1007;
        public const short C_TIMEOUT = 0x1008;
        public const short C_ASK_FOR_ID = 0x1009;
        public const short C_WAITFORDIGITS = 0x100C;
        // definicao de codigos de sinalizacao de fim de numeracao e audio
        public const short C_END_MF = 0x100E;
        public const short C_BUSY = 0x100F;
        public const short C_ENDCALL = 0x1010;
        public const short C_PREP_RX_GRUPO_II = 0x1016;
        public const short C_PEDE_GRUPO_B = 0x1018;
        public const short C_SEND_ID = 0x1019;
        public const short C_PEDE_GRUPO_I = 0x101A;
        public const short C_ENVIA_GRUPO_A = 0x101B;
        // Nova mensagem ao tocar o primeiro tom
        public const short C_RING = 0x101D;
        public const short C_CALLPROGRESS = 0x101E;
        public const short C_RESET_THREAD = 0x101F;
        public const short C_SET_CALLPROGRESS = 0x102B;
        public const short C_TIMEOUT_AUDIO = 0x102C;
        // Q931
        // edit in 13APR98/22MAY98
        public const short Q931_SWITCH_UNKNOWN = 0;
        public const short Q931_SWITCH_NI2 = 1;
        public const short Q931_SWITCH_DMS100 = 2;
        public const short Q931_SWITCH_LUCENT5E = 3;
        public const short Q931_SWITCH_ATT4ESS = 4;
        public const short Q931_SWITCH_EUROISDN_E1 = 5;
        public const short Q931_SWITCH_EUROISDN_T1 = 6;
        public const short Q931_SWITCH_NI1 = 7;
        public const short Q931_SWITCH_GR303_EOC = 8;
        public const short Q931_SWITCH_GR303_TMC = 9;
        public const short Q931_SWITCH_QSIG = 10;
        /// <summary>
        /// The cause values are written in hex, so NORMAL_CALL_CLEARING is 16, USER_BUSY is 17 and
        /// INTERWORKING_UNSPECIFIED (0x7F) is 127, the largest seven-bit value. Unlisted values
        /// such as 0x18 have no name here.
        /// </summary>
        public const short ISDN_CAUSE_UNALLOCATED_NUMBER = (0x01);
        public const short ISDN_CAUSE_NO_ROUTE_SPECIFIC_TRANSIT_NETWORK = (0x02);
        public const short ISDN_CAUSE_NO_ROUTE_DESTINATION = (0x03);
        public const short ISDN_CAUSE_SEND_SPECIAL_INFORMATION_TONE = (0x04);
        public const short ISDN_CAUSE_MISDIALLED_TRUNK_PREFIX = (0x05);
        public const short ISDN_CAUSE_CHANNEL_UNACCEPTABLE = (0x06);
        public const short ISDN_CAUSE_CALL_AWARDED = (0x07);
        public const short ISDN_CAUSE_PREEMPTION = (0x08);
        public const short ISDN_CAUSE_PREEMPTION_CIRCUIT_RESERVED = (0x09);
        public const short ISDN_CAUSE_NORMAL_CALL_CLEARING = (0x10);
        public const short ISDN_CAUSE_USER_BUSY = (0x11);
        public const short ISDN_CAUSE_NO_USER_RESPONDING = (0x12);
        public const short ISDN_CAUSE_NO_ANSWER_FROM_USER = (0x13);
        public const short ISDN_CAUSE_SUBSCRIBER_ABSENT = (0x14);
        public const short ISDN_CAUSE_CALL_REJECTED = (0x15);
        public const short ISDN_CAUSE_NUMBER_CHANGED = (0x16);
        public const short ISDN_CAUSE_REDIRECTION_TO_NEW_DESTINATION = (0x17);
        public const short ISDN_CAUSE_EXCHANGE_ROUTING_ERROR = (0x19);
        public const short ISDN_CAUSE_NON_SELECTED_USER_CLEARING = (0x1A);
        public const short ISDN_CAUSE_DESTINATION_OUT_OF_ORDER = (0x1B);
        public const short ISDN_CAUSE_INVALID_NUMBER_FORMAT = (0x1C);
        public const short ISDN_CAUSE_FACILITY_REJECTED = (0x1D);
        public const short ISDN_CAUSE_STATUS_ENQUIRY = (0x1E);
        public const short ISDN_CAUSE_NORMAL_UNSPECIFIED = (0x1F);
        public const short ISDN_CAUSE_NO_CIRCUIT_CHANNEL_AVAILABLE = (0x22);
        public const short ISDN_CAUSE_NETWORK_OUT_OF_ORDER = (0x26);
        public const short ISDN_CAUSE_PERMANENT_FRAME_MODE_CONNECTION_OUT_SERVICE = (0x27);
        public const short ISDN_CAUSE_PERMANENT_FRAME_MODE_CONNECTION_OPERATIONAL = (0x28);
        public const short ISDN_CAUSE_TEMPORARY_FAILURE = (0x29);
        public const short ISDN_CAUSE_SWITCHING_EQUIPAMENT_CONGESTION = (0x2A);
        public const short ISDN_CAUSE_ACCESS_INFORMATION_DISCARDED = (0x2B);
        public const short ISDN_CAUSE_REQUEST_CIRCUIT_CHANNEL_NOT_AVAILABLE = (0x2C);
        public const short ISDN_CAUSE_PRECEDENCE_CALL_BLOCKED = (0x2E);
        public const short ISDN_CAUSE_RESOURCE_UNAVAILABLE_UNSPECIFIED = (0x2F);
        public const short ISDN_CAUSE_QOS_NOT_AVAILABLE = (0x31);
        public const short ISDN_CAUSE_REQUESTED_FACILITY_NOT_SUBSCRIBED = (0x32);
        public const short ISDN_CAUSE_OUTGOING_CALLS_BARRED_WITHIN_CUG = (0x35);
        public const short ISDN_CAUSE_INGOING_CALLS_BARRED_WITHIN_CUG = (0x37);
        public const short ISDN_CAUSE_BEARER_CAPABILITY_NOT_AUTHORIZED = (0x39);
        public const short ISDN_CAUSE_BEARER_CAPABILITY_NOT_PRESENTLY_AVAILABLE = (0x3A);
        public const short ISDN_CAUSE_INCONSISTENCY_IN_DESIGNEATED_OUTGOING = (0x3E);
        public const short ISDN_CAUSE_SERVICE_NOT_AVAILABLE_SPECIFIED = (0x3F);
        public const short ISDN_CAUSE_BEARER_CAPABILITY_NOT_IMPLEMENTED = (0x41);
        public const short ISDN_CAUSE_CHANNEL_TYPE_NOT_IMPLEMENTED = (0x42);
        public const short ISDN_CAUSE_REQUEST_FACILITY_NOT_IMPLEMENTED = (0x45);
        public const short ISDN_CAUSE_ONLY_RESTRICTED_DIGITAL_BEARER_AVAILABLE = (0x46);
        public const short ISDN_CAUSE_SERVICE_OPTION_NOT_IMPLEMENTED = (0x4F);
        public const short ISDN_CAUSE_INVALID_CALL_REFERENCE_VALUE = (0x51);
        public const short ISDN_CAUSE_IDENTIFIED_CHANNEL_NOT_EXIST = (0x52);
        public const short ISDN_CAUSE_SUSPENDED_CALL_EXIST_CALL_IDENTITY_NOT = (0x53);
        public const short ISDN_CAUSE_CALL_IDENTITY_IN_USE = (0x54);
        public const short ISDN_CAUSE_NO_CALL_SUSPENDED = (0x55);
        public const short ISDN_CAUSE_REQUESTED_CALL_IDENITY_HAS_BEEN_CLEARED = (0x56);
        public const short ISDN_CAUSE_USER_NOT_MEMBER_OF_CUG = (0x57);
        public const short ISDN_CAUSE_INCOMPATIBLE_DESTINATION = (0x58);
        public const short ISDN_CAUSE_NON_EXISTENT_CUG = (0x5A);
        public const short ISDN_CAUSE_INVALID_TRANSIT_NETWORK_SELECTION = (0x5B);
        public const short ISDN_CAUSE_INVALID_MESSAGE_UNSPECIFIED = (0x5F);
        public const short ISDN_CAUSE_MANDATORY_INFORMATION_MISSING = (0x60);
        public const short ISDN_CAUSE_MESSAGE_TYPE_NON_EXISTENT = (0x61);
        public const short ISDN_CAUSE_MESSAGE_NOT_COMPATIBLE_EXISTENT_IMPLEMENTED = (0x62);
        public const short ISDN_CAUSE_INFORMATION_ELEMENT_NON_EXISTENT = (0x63);
        public const short ISDN_CAUSE_INVALID_INFORMATION_ELEMENT = (0x64);
        public const short ISDN_CAUSE_MESSAGE_NOT_COMPATIBLE_WITH_CALL_STATE = (0x65);
        public const short ISDN_CAUSE_RECOVERY_ON_TIMER_EXPIRY = (0x66);
        public const short ISDN_CAUSE_PARAMETER_NOT_EXISTENT_IMPLEMENTED = (0x67);
        public const short ISDN_CAUSE_MESSAGE_WITH_UNRECOGNIZED_PARAMETER = (0x6E);
        public const short ISDN_CAUSE_PROTOCOL_ERROR_UNSPECIFIED = (0x6F);
        public const short ISDN_CAUSE_INTERWORKING_UNSPECIFIED = (0x7F);
        // IE and miscellaneous
        // identifiers for predefined values of the isdnstate
        public const short ISDN_SET_LOCALTYPE = (0x00);
        public const short ISDN_SET_SWITCHTYPE = (0x01);
        public const short ISDN_SET_MIN_DIGITS = (0x02);
        public const short ISDN_SET_MAX_DIGITS = (0x03);
        public const short ISDN_SET_OVERLAPDIAL = (0x04);
        public const short ISDN_SET_AUTO_SIGNALING = (0x05);
        public const short ISDN_SET_EXCLUSIVE_CHANNEL = (0x06);
        public const short ISDN_SET_GENERATE_RING_TONE = (0x07);
        // value for some identifiers
        public const short ISDN_UNKNOWN = (0x00);
        public const short ISDN_NI2 = (0x01);
        public const short ISDN_DMS100 = (0x02);
        public const short ISDN_LUCENT5E = (0x03);
        public const short ISDN_ATT4ESS = (0x04);
        public const short ISDN_EUROISDN_E1 = (0x05);
        public const short ISDN_EUROISDN_T1 = (0x06);
        public const short ISDN_NI1 = (0x07);
        public const short ISDN_GR303_EOC = (0x08);
        public const short ISDN_GR303_TMC = (0x09);
        public const short ISDN_QSIG = (0x0A);
        public const short ISDN_ITU = (0x15);
        /// <summary>
        /// ISDN_NET and ISDN_CPE (0 and 1) share values with ISDN_UNKNOWN and ISDN_NI2, so the
        /// identifier they're set under decides which reading applies.
        /// </summary>
        public const short ISDN_NET = (0x00);
        public const short ISDN_CPE = (0x01);
        // some 'defined' values of the Q931 protocol
        // table of Type of Number - 4bit (bit0..bit3)
        public const short ISDN_PARTY_NUMBER_TYPE_UNKNOWN = (0x0);
        public const short ISDN_PARTY_NUMBER_TYPE_INTERNATIONAL = (0x1);
        public const short ISDN_PARTY_NUMBER_TYPE_NATIONAL = (0x2);
        public const short ISDN_PARTY_NUMBER_TYPE_NETWORK = (0x3);
        public const short ISDN_PARTY_NUMBER_TYPE_SUBSCRIBER = (0x4);
        public const short ISDN_PARTY_NUMBER_TYPE_ABBREVIATED = (0x6);
        public const short ISDN_PARTY_NUMBER_TYPE_RESERVED = (0x7);
        // table of Numbering Plan Identification (NPI - 4bit (bit0..bit3)
        public const short ISDN_PARTY_NUMBER_PLAN_UNKNOWN = (0x0);
        public const short ISDN_PARTY_NUMBER_PLAN_ISDN = (0x1);
        public const short ISDN_PARTY_NUMBER_PLAN_DATA = (0X3);
        public const short ISDN_PARTY_NUMBER_PLAN_TELEX = (0x4);
        public const short ISDN_PARTY_NUMBER_PLAN_NATIONAL = (0x8);
        public const short ISDN_PARTY_NUMBER_PLAN_PRIVATE = (0x9);
        public const short ISDN_PARTY_NUMBER_PLAN_RESERVED = (0xF);
        // table of Presentation Indicator (bit0,bit1)
        public const short ISDN_PARTY_NUMBER_PRESENTATION_ALLOWED = (0x0);
        public const short ISDN_PARTY_NUMBER_PRESENTATION_RESTRICTED = (0x1);
        public const short ISDN_PARTY_NUMBER_PRESENTATION_UNAVAILABLE = (0x2);
        public const short ISDN_PARTY_NUMBER_PRESENTATION_RESERVED = (0x3);
        public const short ISDN_PARTY_NUMBER_PRESENTATION_NOT_USED = (0x4);
        // table of Screening Indicator (bit0,bit1)
        public const short ISDN_PARTY_NUMBER_SCREENING_NOT_SCREENED = (0x0);
        public const short ISDN_PARTY_NUMBER_SCREENING_VER_PASS = (0x1);
        public const short ISDN_PARTY_NUMBER_SCREENING_VER_FAIL = (0x2);
        public const short ISDN_PARTY_NUMBER_SCREENING_NETWORK = (0x3);
        public const short ISDN_PARTY_NUMBER_SCREENING_NOT_USED = (0x4);
        // message code
        public const short C_CALL_PROCEEDING = 0x1030;
        /// <summary>
        /// DG_PAUSE and DG_RELEASE are 1 and 0, the same numbers as DG_ENABLE and DG_DISABLE.
        /// </summary>
        public const short DG_PAUSE = 0x01;
        public const short DG_RELEASE = 0x00;
    }
}
