/*
 * Groups integer code tables for monitor control as nested enums inside MCCSConstants, which has
 * no members of its own and serves only as a naming scope. Control codes are split into
 * continuous, non-continuous (plain, RO and WO) and vendor tables, plus a table of command
 * opcodes. The enums ending in Poss list the allowed values of particular non-continuous controls,
 * and each of the twelve reserves 0 for a None member. Every enum has int as its underlying type,
 * so codes convert to and from int with a plain cast.
 */
namespace ServiceLibrary
{
    public class MCCSConstants
    {
        /// <summary>
        /// Declaration order is not numeric order: the list jumps from 26 to 108 and back to 28.
        /// Enum.GetValues returns members sorted by value, not in the order written here. A code
        /// that is not listed, such as 20, still casts to this type without error, but
        /// Enum.IsDefined reports false for it.
        /// </summary>
        public enum Continuous_Controls : int
        {
            mccs_Brightness = 16,
            mccs_Contrast = 18,
            mccs_RedVideoGain = 22,
            mccs_GreenVideoGain = 24,
            mccs_BlueVideoGain = 26,
            mccs_RedVideoBlackLevel = 108,
            mccs_GreenVideoBlackLevel = 110,
            mccs_BlueVideoBlackLevel = 112,
            mccs_Focus = 28,
            mccs_HorizPos = 32,
            mccs_HorizSize = 34,
            mccs_HorizPin = 36,
            mccs_HorizPinBal = 38,
            mccs_HorizMisconv = 40,
            mccs_HorizLin = 42,
            mccs_HorizLinBal = 44,
            mccs_VertPos = 48,
            mccs_VertSize = 50,
            mccs_VertPin = 52,
            mccs_VertPinBal = 54,
            mccs_VertMisconv = 56,
            mccs_VertLin = 58,
            mccs_VertLinBal = 60,
            mccs_ParalDist = 64,
            mccs_TrapDist = 66,
            mccs_Tilt = 68,
            mccs_TopCornerDistControl = 70,
            mccs_TopCornerDistBal = 72,
            mccs_BottomCornerDistControl = 74,
            mccs_BottomCornerDistBal = 76,
            mccs_HorizMoire = 86,
            mccs_VertMoire = 88,
            mccs_HorizAdd = 114,
            mccs_VertAdd = 116,
            mccs_BufferAdd = 118,
            mccs_Update = 120,
            mccs_AdjustFocalPlane = 122,
            mccs_Trapezoid = 126,
            mccs_Keystone = 128,
            mccs_HorizFlip = 130,
            mccs_VertFlip = 132,
            mccs_DisplayScaling = 134,
            mccs_VelocityScanMod = 136,
            mccs_TVColorSat = 138,
            mccs_TVSharpness = 140,
            mccs_TVHue = 144,
            mccs_TVBrightness = 146,
        }

        /// <summary>
        /// These values are also out of order: InputLevelSelect1 = 94 and InputSourceSelect1 = 96
        /// sit among entries above 200, and the allowed values for several of these controls are
        /// listed in the Poss enums below.
        /// </summary>
        public enum Non_Continuous_Controls : int
        {
            mccs_FactoryDefaults = 4,
            mccs_InputLevelSelect1 = 94,
            mccs_OnScreenDisplay = 202,
            mccs_InputLevelSelect2 = 204,
            mccs_InputSourceSelect1 = 96,
            mccs_InputSourceSelect2 = 206,
            mccs_OutputSourceSelect1 = 208,
            mccs_StereoMode = 212,
            mccs_DisplayPowerMode = 214,
            mccs_PresetColorTemp = 216,	//Transient
            mccs_ScanFormat = 218,
            mccs_DisplayMode = 220,
            mccs_OperationMode = 222,
        }

        /// <summary>
        /// The seven codes form an unbroken run of even numbers from 162 to 174.
        /// </summary>
        public enum Non_Continuous_RO_Controls : int
        {
            mccs_AutoSizeCenter = 162,
            mccs_PolarityHorizSync = 164,
            mccs_PolarityVertSync = 166,
            mccs_SyncType = 168,			// Nontransient
            mccs_ScreenOrientation = 170,
            mccs_HorizFrequency = 172,	// Transient
            mccs_VertFrequency = 174,		// Transient
        }

        /// <summary>
        /// Only two codes, 1 and 176, and they are far apart, so nothing can be inferred from their
        /// spacing.
        /// </summary>
        public enum Non_Continuous_WO_Controls : int
        {
            mccs_Degauss = 1,
            mccs_Settings = 176,			// Nontransient
        }

        /// <summary>
        /// Thirty-two codes run without gaps from 224 to 255, so the member number is the code
        /// minus 223. For example, 230 is mccs_Vendor7. Every code here fits in one byte.
        /// </summary>
        public enum Vendor_Controls : int
        {
            mccs_Vendor1 = 224,
            mccs_Vendor2 = 225,
            mccs_Vendor3 = 226,
            mccs_Vendor4 = 227,
            mccs_Vendor5 = 228,
            mccs_Vendor6 = 229,
            mccs_Vendor7 = 230,
            mccs_Vendor8 = 231,
            mccs_Vendor9 = 232,
            mccs_Vendor10 = 233,
            mccs_Vendor11 = 234,
            mccs_Vendor12 = 235,
            mccs_Vendor13 = 236,
            mccs_Vendor14 = 237,
            mccs_Vendor15 = 238,
            mccs_Vendor16 = 239,
            mccs_Vendor17 = 240,
            mccs_Vendor18 = 241,
            mccs_Vendor19 = 242,
            mccs_Vendor20 = 243,
            mccs_Vendor21 = 244,
            mccs_Vendor22 = 245,
            mccs_Vendor23 = 246,
            mccs_Vendor24 = 247,
            mccs_Vendor25 = 248,
            mccs_Vendor26 = 249,
            mccs_Vendor27 = 250,
            mccs_Vendor28 = 251,
            mccs_Vendor29 = 252,
            mccs_Vendor30 = 253,
            mccs_Vendor31 = 254,
            mccs_Vendor32 = 255,
        }

        /// <summary>
        /// Opcodes are written in hex and are also out of numeric order, with the 0xA0 to 0xB1
        /// entries placed last. They are numbered independently of the control codes above, so the
        /// same integer can appear in both: 0x01 here equals 1, the value of mccs_Degauss.
        /// </summary>
        public enum Command_OpCodes : int
        {
            ab_GetVCP = 0x01,
            ab_GetVCPReply = 0x02,
            ab_SetVCP = 0x03,
            ab_Attention = 0xE0,
            ab_IdentReply = 0xE1,
            ab_CapabReply = 0xE3,
            ab_ResourceRequest = 0xE5,
            ab_PowerUsgReply = 0xE6,
            ab_DevBWUsgReply = 0xE8,
            ab_Reset = 0xF0,
            ab_IdentRequest = 0xF1,
            ab_AssignAddr = 0xF2,
            ab_CapabRequest = 0xF3,
            ab_ResourceGrant = 0xF4,
            ab_EnableAppReport = 0xF5,
            ab_PowerMgt = 0xF6,
            ab_PresenceCheck = 0xF7,
            ab_DevBWMgt = 0xF8,
            ab_AppTest = 0xB1,
            ab_AppHWSignal = 0xA0,
            ab_AppTestReply = 0xA1,
            ab_AppStatusMsg = 0xA2,
        }

        public enum ScreenOrientationPoss : int
        {
            sop_None = 0,
            sop_Landscape = 1,
            sop_Portrait = 2,
        }

        public enum ScanFormatPoss : int
        {
            sfp_None = 0,
            sfp_UnderScan = 1,
            sfp_OverScan = 2,
            sfp_LetterBox = 3,
        }

        /// <summary>
        /// Member names are used as they stand, including ilsp_Forth. Values 1 to 4 count upward
        /// from the first entry.
        /// </summary>
        public enum InputLevelSelectPoss : int
        {
            ilsp_None = 0,
            ilsp_First = 1,
            ilsp_Second = 2,
            ilsp_Third = 3,
            ilsp_Forth = 4,
        }

        /// <summary>
        /// Sources mostly come in numbered groups of three, so 1 to 3 form one family and 4 to 6
        /// the next. The SCART entries take four values, 19 to 22, and the triples then resume at
        /// 23.
        /// </summary>
        public enum InputSourceSelectPoss : int
        {
            issp_None = 0,
            issp_DB_15HD_VGA1 = 1,
            issp_DB_15HD_VGA2 = 2,
            issp_DB_15HD_VGA3 = 3,
            issp_BNC_RGB1 = 4,
            issp_BNC_RGB2 = 5,
            issp_BNC_RGB3 = 6,
            issp_EVC1 = 7,
            issp_EVC2 = 8,
            issp_EVC3 = 9,
            issp_MAC1 = 10,
            issp_MAC2 = 11,
            issp_MAC3 = 12,
            issp_RCA_Comp1 = 13,
            issp_RCA_Comp2 = 14,
            issp_RCA_Comp3 = 15,
            issp_S_Video1 = 16,
            issp_S_Video2 = 17,
            issp_S_Video3 = 18,
            issp_SCART_Comp1 = 19,
            issp_SCART_Comp2 = 20,
            issp_SCART_RGB = 21,
            issp_SCART_S_Video = 22,
            issp_Tuner1 = 23,
            issp_Tuner2 = 24,
            issp_Tuner3 = 25,
            issp_YUV1 = 26,
            issp_YUV2 = 27,
            issp_YUV3 = 28,
        }

        public enum StereoModePoss : int
        {
            smp_None = 0,
            smp_Mono = 1,
            smp_FSREF = 2,
            smp_FSLEF = 3,
            smp_2WIREF = 4,
            smp_2WILEF = 5,
            smp_4WIDSB0 = 6,
            smp_4WIDSB1 = 7,
            smp_SBSI = 8,
        }

        public enum DisplayPowerModePoss : int
        {
            dpmp_None = 0,
            dpmp_On = 1,
            dpmp_Standby = 2,
            dpmp_Suspend = 3,
            dpmp_Off = 4,
        }

        public enum DisplayModePoss : int
        {
            dmp_None = 0,
            dmp_Productivity = 1,
            dmp_Games = 2,
            dmp_Movies = 3,
        }

        public enum OperationModePoss : int
        {
            omp_None = 0,
            omp_StandAlone = 1,
            omp_Slave = 2,
        }

        public enum SyncTypePoss : int
        {
            stp_None = 0,
            stp_Separate = 1,
            stp_DigitalComposite = 2,
            stp_CompositeOnGreen = 3,
        }

        /// <summary>
        /// Negative is 1 and Positive is 2, so neither polarity is represented by 0.
        /// </summary>
        public enum PolaritySyncPoss : int
        {
            psp_None = 0,
            psp_Negative = 1,
            psp_Positive = 2,
        }

        /// <summary>
        /// Store and the two Restore actions take 1 to 3, with 0 meaning no action.
        /// </summary>
        public enum SettingsPoss : int
        {
            sp_None = 0,
            sp_Store = 1,
            sp_RestoreFactory = 2,
            sp_RestoreUser = 3,
        }

        /// <summary>
        /// Disabled is 1 and Enabled is 2, so casting a C# bool converted to 0 or 1 does not line
        /// up: false would read as bp_None and true as bp_Disabled.
        /// </summary>
        public enum BooleanPoss : int
        {
            bp_None = 0,
            bp_Disabled = 1,
            bp_Enabled = 2,
        }
    }
}
