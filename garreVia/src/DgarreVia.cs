/*
 * Enumerations that name integer codes: interface kinds, signalling and FX types, on/off switches,
 * GSM states and call actions, error codes, message storage states, call-progress results, bridge
 * chips and board interface masks. Each member has an explicit value. Reordering members in source
 * leaves the numbers unchanged, but editing a value changes the integer a name stands for wherever
 * the enum is cast.
 */
namespace garreVia
{
    /// <summary>
    /// No member is 0, so a variable of this type left at its default holds 0 and matches no name.
    /// DG_UNKNOWN_INTERFACE is 0x63 (99), not zero.
    /// </summary>
    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0001
    {
        DG_DIGITAL_INTERFACE = 1,
        DG_FX_INTERFACE = 3,
        DG_FXO_INTERFACE = 2,
        DG_FXS_INTERFACE = 5,
        DG_GSM_INTERFACE = 4,
        DG_UNKNOWN_INTERFACE = 0x63
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0002
    {
        R2_TYPE_CB_FXO = 2,
        R2_TYPE_CB_FXS = 3,
        R2_TYPE_MFC = 1
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0003
    {
        DG_FX_TYPE_FXO = 2,
        DG_FX_TYPE_FXS = 1,
        /// <summary>
        /// Because DG_FX_TYPE_NONE is 0, it is the value of any field of this type left at its
        /// default.
        /// </summary>
        DG_FX_TYPE_NONE = 0
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0004
    {
        SILENCE_OFF = 0,
        SILENCE_ON = 1
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0005
    {
        DG_DISABLE = 0,
        DG_ENABLE = 1
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0006
    {
        DG_DISABLE_AGC = 0,
        DG_ENABLE_AGC = 1
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0007
    {
        /// <summary>
        /// Members are listed by name, not by value. Their values cover 1 through 0x30 (48), each
        /// used exactly once, so no two names share a value.
        /// </summary>
        GSM_ALL = 0x15,
        GSM_AT_IDLE = 1,
        GSM_AT_RECEIVING = 2,
        GSM_CCWA = 0x2b,
        GSM_CLEAR = 40,
        GSM_CLIP = 11,
        GSM_CLIR = 13,
        GSM_CMEE = 12,
        GSM_CMGF = 0x13,
        GSM_CNMA = 0x30,
        GSM_CNMI = 0x10,
        GSM_COPS = 8,
        GSM_CPIN = 7,
        GSM_CPMS = 0x12,
        GSM_CSCS = 14,
        GSM_CSMP = 0x2f,
        GSM_CSMS = 15,
        GSM_CUSD = 0x2c,
        GSM_E0 = 5,
        GSM_EF = 4,
        GSM_IDLE = 3,
        GSM_IPR = 6,
        GSM_LIST = 0x29,
        GSM_PHC_PIN = 0x26,
        GSM_PHC_PUK = 0x27,
        GSM_PHFSIM_PIN = 0x1f,
        GSM_PHFSIM_PUK = 0x20,
        GSM_PHNET_PUK = 0x21,
        GSM_PHNS_PIN = 0x22,
        GSM_PHNS_PUK = 0x23,
        GSM_PHSIM_PIN = 0x1d,
        GSM_PHSIM_PUK = 30,
        GSM_PHSP_PIN = 0x24,
        GSM_PHSP_PUK = 0x25,
        GSM_Q3 = 0x14,
        GSM_SAIC = 10,
        GSM_SCKS = 0x2d,
        GSM_SIM_PIN = 0x19,
        GSM_SIM_PIN2 = 0x1b,
        GSM_SIM_PUK = 0x1a,
        GSM_SIM_PUK2 = 0x1c,
        GSM_SMGO = 0x11,
        GSM_SMS1 = 0x16,
        GSM_SMS2 = 0x17,
        GSM_SNFPT = 0x2a,
        GSM_SNFS = 9,
        GSM_SSCONF = 0x2e,
        GSM_SYSSTART = 0x18
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0008
    {
        GSM_CONFERENCE = 3,
        GSM_PUT_ON_HOLD = 2,
        GSM_RELEASE_CALLS = 0,
        GSM_TERMINATE_AND_ACCEPT = 1
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0009
    {
        ERROR_CMD_FALHA = 0x80,
        ERROR_CMD_INVALIDO = 0x10,
        ERROR_FIFO_FULL = 0x79,
        ERROR_INTERRUPT = 1,
        ERROR_PROCESSO = 2
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0010
    {
        ALL = 4,
        REC_READ = 1,
        REC_UNREAD = 0,
        STO_SENT = 3,
        STO_UNSENT = 2
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0011
    {
        CP_AUDIO = 0x21,
        CP_INVALID = 0x41,
        CP_SILENCE = 0x20,
        /// <summary>
        /// The tones are contiguous, with CP_TONEn equal to 0x21 + n: CP_TONE3 is 0x24 (36) and
        /// CP_TONE8 is 0x29 (41). CP_UNDEFINED and CP_INVALID sit apart at 0x40 and 0x41.
        /// </summary>
        CP_TONE1 = 0x22,
        CP_TONE2 = 0x23,
        CP_TONE3 = 0x24,
        CP_TONE4 = 0x25,
        CP_TONE5 = 0x26,
        CP_TONE6 = 0x27,
        CP_TONE7 = 40,
        CP_TONE8 = 0x29,
        CP_UNDEFINED = 0x40
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0012
    {
        PLX9030 = 0,
        PLX9056 = 1,
        TIB003 = 2
    }

    public enum __MIDL___MIDL_itf_voicerlib_0000_0000_0013
    {
        IFXO = 8,
        IFXS = 0x10,
        /// <summary>
        /// IFXSFXO equals IFXO | IFXS (8 | 16 = 24). IG703 is 0, so a bitwise AND test can never
        /// detect it.
        /// </summary>
        IFXSFXO = 0x18,
        IG703 = 0,
        IGSM = 0x20
    }
}
