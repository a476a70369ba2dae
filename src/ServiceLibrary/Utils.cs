/*
 * Defines the constants, GUIDs and interop struct layouts used to pass fixed-size binary blocks to
 * and from native display-driver code, plus a few bit and marshalling helpers. Many structs begin
 * with a CUIDriver_ERROR header and carry fixed-length arrays marked ByValArray, and their Init
 * methods allocate those arrays on the managed side. StructToByteArray flattens a struct into
 * bytes through an unmanaged buffer. ByteArrayToStruct and OffsetByteArrayToStruct go the other
 * way, and all three size the copy with getSizeOf. DTDMODE and DTDMODE_Union decode the 18-byte
 * detailed timing blocks found inside an EDIDDATA_V1 image.
 */
using System;
using System.Runtime.InteropServices;

namespace ServiceLibrary
{
    /// <summary>
    /// Holds no instance state: every member is a constant, a static field or method, or a nested
    /// type. No nested struct carries a StructLayout attribute except DTDMODE_Union. C# therefore
    /// gives the others sequential layout, and the marshaller places their fields in declaration
    /// order. Reordering a field or changing its type changes the binary block the native side
    /// receives.
    /// </summary>
    public class Utils
    {
        public const uint GET_DATA = 1;
        public const uint PUT_DATA = 2;
        /// <summary>
        /// Integer truth values for the int-typed flag fields such as bIsMFD or bEnableTurbo, which
        /// marshal as plain four-byte integers rather than going through bool conversion.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int NUM_PROFILES = 50;

        /// <summary>
        /// Each display family owns one nibble of the device mask, with one bit per instance: CRT
        /// in bits 0-3, TV in 4-7, DFP in 8-11 and LFP in 12-15. A single mask can therefore name
        /// several devices at once; for example CRT1 | DFP2 = 0x0201.
        /// </summary>
        public const uint CUIDEVICE_CRT1 = 0x0001;
        public const uint CUIDEVICE_CRT2 = 0x0002;
        public const uint CUIDEVICE_CRT3 = 0x0004;
        public const uint CUIDEVICE_CRT4 = 0x0008;
        /// <summary>
        /// All four CRT bits, 0x1 | 0x2 | 0x4 | 0x8. Each ALL_ mask below is the same 0xF pattern
        /// shifted into its own family's nibble.
        /// </summary>
        public const uint CUIDEVICE_ALL_CRT = 0x000F;
        /// <summary>
        /// Every CRT bit except the first, 0x2 | 0x4 | 0x8. The MULTI_ masks for TV, DFP and LFP
        /// follow the same rule, with 0xE shifted into their nibble.
        /// </summary>
        public const uint CUIDEVICE_MULTI_CRT = 0x000E;
        public const uint CUIDEVICE_TV1 = 0x0010;
        public const uint CUIDEVICE_TV2 = 0x0020;
        public const uint CUIDEVICE_TV3 = 0x0040;
        public const uint CUIDEVICE_TV4 = 0x0080;
        public const uint CUIDEVICE_ALL_TV = 0x00F0;
        public const uint CUIDEVICE_MULTI_TV = 0x00E0;
        public const uint CUIDEVICE_DFP1 = 0x0100;
        public const uint CUIDEVICE_DFP2 = 0x0200;
        public const uint CUIDEVICE_DFP3 = 0x0400;
        public const uint CUIDEVICE_DFP4 = 0x0800;
        public const uint CUIDEVICE_ALL_DFP = 0x0F00;
        public const uint CUIDEVICE_MULTI_DFP = 0x0E00;
        public const uint CUIDEVICE_LFP1 = 0x1000;
        public const uint CUIDEVICE_LFP2 = 0x2000;
        public const uint CUIDEVICE_LFP3 = 0x4000;
        public const uint CUIDEVICE_LFP4 = 0x8000;
        public const uint CUIDEVICE_ALL_LFP = 0xF000;
        public const uint CUIDEVICE_MULTI_LFP = 0xE000;
        /// <summary>
        /// Union of the four ALL_ masks. ANDing any single device value above with it leaves that
        /// value unchanged.
        /// </summary>
        public const uint CUIDEVICE_ANYDEVICE = 0xFFFF;
        /// <summary>
        /// Union of the four MULTI_ masks, 0x000E | 0x00E0 | 0x0E00 | 0xE000. A test of (dev &amp;
        /// CUIDEVICE_MULTIDEVICE) != 0 is true for any second-to-fourth instance and false for
        /// CRT1, TV1, DFP1 and LFP1.
        /// </summary>
        public const uint CUIDEVICE_MULTIDEVICE = 0xEEEE;
        /// <summary>
        /// Bit 16 sits just above the sixteen device bits, so it never overlaps a real device and
        /// lies outside CUIDEVICE_ANYDEVICE.
        /// </summary>
        public const uint CUIDEVICE_NULL = 0x10000;
        /// <summary>
        /// Array length that the Init methods allocate for DispCfg, dwDevRot and the other
        /// per-device arrays. Their marshalled length is fixed separately by SizeConst = 4, so the
        /// two must be changed together.
        /// </summary>
        public const uint MAX_ACTIVE_DEVICES = 4;

        /// <summary>
        /// Operating-mode values take one bit each, from 1 to 128, so a single dwOpMode mask can be
        /// tested for several modes at once.
        /// </summary>
        public const uint CUIMODE_STANDARD = 1;
        public const uint CUIMODE_SPIPE_SIM = 2;
        public const uint CUIMODE_MPIPE_SIM = 4;
        public const uint CUIMODE_MDS = 8;
        public const uint CUIMODE_TRIVIEW = 16;
        public const uint CUIMODE_TRIVIEW_CLONE = 32;
        public const uint CUIMODE_QUADVIEW = 64;
        public const uint CUIMODE_QUADVIEW_CLONE = 128;
        /// <summary>
        /// MDS | TRIVIEW | QUADVIEW: 8 + 16 + 64 = 88.
        /// </summary>
        public const uint CUIMODE_ALL_EDS = 88;
        /// <summary>
        /// MPIPE_SIM | TRIVIEW_CLONE | QUADVIEW_CLONE: 4 + 32 + 128 = 164.
        /// </summary>
        public const uint CUIMODE_ALL_CLONE = 164;
        /// <summary>
        /// Every mode bit except STANDARD and SPIPE_SIM: 4 + 8 + 16 + 32 + 64 + 128 = 252. This
        /// also equals CUIMODE_ALL_EDS | CUIMODE_ALL_CLONE.
        /// </summary>
        public const uint CUIMODE_ALL_MUTIMODE = 252;
        /// <summary>
        /// Equal to the SizeConst of CUI_TEST_CONFIG.ConfigList, and used as the loop bound in that
        /// struct's Init.
        /// </summary>
        public const uint MAX_TEST_CONFIGURATION = 1056;
        /// <summary>
        /// Equal to the SizeConst of both CUIVIDEO_MODE_LIST.vmlModes and
        /// CUI_CUSTOM_MODE_LIST.Modelist.
        /// </summary>
        public const uint MAX_CUI_VIDEO_MODES = 1000;

        /// <summary>
        /// Detection selectors numbered 1 to 3 rather than one bit each. Since 3 equals 1 | 2, a
        /// mask test for PASSIVE would also match the other two, so compare these for equality.
        /// </summary>
        public const uint CUI_DETECTDEVICE_DO_LEGACY_CRT_DETECT = 1;
        public const uint CUI_DETECTDEVICE_DO_ACTIVE_DETECTION = 2;
        public const uint CUI_DETECTDEVICE_DO_PASSIVE_DETECTION = 3;

        public const uint MIN_RR = 24;
        public const uint MAX_RR = 240;
        public const uint MIN_XRES = 320;
        public const uint MIN_YRES = 200;

        /// <summary>
        /// BASIC_MODE and ADV_MODE are separate bits, and ALL_MODE is their union (1 | 2 = 3).
        /// REMOVE_MODE takes the next bit, 4, so it can be combined with any of them.
        /// </summary>
        public const uint CUI_FLAG_BASIC_MODE = 1;
        public const uint CUI_FLAG_ADV_MODE = 2;
        public const uint CUI_FLAG_ALL_MODE = 3;
        public const uint CUI_FLAG_REMOVE_MODE = 4;
        /// <summary>
        /// The order here is the reverse of CUI_COLORIMETRY_SUPPORTED, where SUPPORTS_YCbCr is 1
        /// and SUPPORTS_xvYCC is 2. The two sets of values are not interchangeable.
        /// </summary>
        public const uint CUI_SUPPORTED_XVYCC = 1;
        public const uint CUI_SUPPORTED_YCBCR = 2;
        /// <summary>
        /// Equal to the SizeConst of CUI_S3D_CAPS.S3DCapsPerMode.
        /// </summary>
        public const uint CUI_MAX_S3D_MODES = 20;

        /// <summary>
        /// One bit each from 1 to 32, so validate, advise and boot flags can be ORed into one
        /// value; for example CUI_VALIDATE_OK | CUI_ADVISE_FAIL = 9.
        /// </summary>
        public const uint CUI_VALIDATE_OK = 1;
        public const uint CUI_VALIDATE_FAIL = 2;
        public const uint CUI_ADVISE_OK = 4;
        public const uint CUI_ADVISE_FAIL = 8;
        public const uint CUI_NO_VALIDATION_HIDE_MODES_UNCHECKED = 16;
        public const uint CUI_FIRST_BOOT = 32;
        public const int MAX_PATH_IN_TOPOLOGY = 2;

        /// <summary>
        /// Single bits 1 to 8. CUI_DEVICE_PARAMETERS_DISPLAY is reused as the only member of
        /// DisplayParametersSupportedFlags, so those two values stay equal.
        /// </summary>
        public const int CUI_DEVICE_PARAMETERS_PHYSICAL = 1;
        public const int CUI_DEVICE_PARAMETERS_SCALING = 2;
        public const int CUI_DEVICE_PARAMETERS_VIEWPORT = 4;
        public const int CUI_DEVICE_PARAMETERS_DISPLAY = 8;

        /// <summary>
        /// Seven single bits, 1 to 64. Their names match, in order, the seven value fields that
        /// follow each u32Flags field in CUI_SDVO_ENCODER_DATA.
        /// </summary>
        public const int ENCODER_FLAG_VENDOR_ID = 1;
        public const int ENCODER_FLAG_DEVICE_ID = 2;
        public const int ENCODER_FLAG_DEVICE_REV_ID = 4;
        public const int ENCODER_FLAG_SDVO_VERSION_MINOR = 8;
        public const int ENCODER_FLAG_SDVO_VERSION_MAJOR = 16;
        public const int ENCODER_FLAG_FIRMWARE_REV = 32;
        public const int ENCODER_FLAG_FIRMWARE_SIGNATURE = 64;

        /// <summary>
        /// A backslash-separated key path; each doubled backslash in the literal is one separator.
        /// sz3dKey below shares the same prefix and differs only in its last segment.
        /// </summary>
        public const string szMediaValues = "Software\\Intel\\Display\\igfxcui\\Media";
        /// <summary>
        /// Value-name strings for the media settings. The string, not the identifier, is the stored
        /// name, and several differ from their identifiers: szEnableNoiseReduction holds
        /// NoiseReductionEnabledAlways, and szEnableOptimalSharpness holds
        /// UISharpnessOptimalEnabledAlways.
        /// </summary>
        public const string szEnableFMD = "EnableFMD";
        public const string szEnableNoiseReduction = "NoiseReductionEnabledAlways";
        public const string szNoiseReductionAutoDetect = "NoiseReductionAutoDetectEnabledAlways";
        public const string szNoiseReductionFactor = "NoiseReductionFactor";
        public const string szNoiseReductionFactorLC = "NoiseReductionFactorLC";
        public const string szNoiseReductionType = "NoiseReductionType";
        public const string szSharpnessFactor = "SharpnessFactor";
        public const string szEnableSharpness = "SharpnessEnabledAlways";
        public const string szProcAmpApplyAlways = "ProcAmpApplyAlways";
        public const string szProcAmpHue = "ProcAmpHue";
        public const string szProcAmpSaturation = "ProcAmpSaturation";
        public const string szProcAmpContrast = "ProcAmpContrast";
        public const string szProcAmpBrightness = "ProcAmpBrightness";
        public const string szEnableNLAS = "EnableNLAS";
        public const string szNLASVerticalCrop = "NLASVerticalCrop";
        public const string szNLASHLinearRegion = "NLASHLinearRegion";
        public const string szNLASNonLinearCrop = "NLASNonLinearCrop";
        public const string szEnableOptimalSharpness = "UISharpnessOptimalEnabledAlways";
        public const string szUINLASHLinearRegion = "UINLASHLinearRegion";
        public const string szUINLASNonLinearCrop = "UINLASNonLinearCrop";
        public const string szEnableSTE = "EnableSTE";
        public const string szEnableACE = "EnableACE";
        public const string szEnableTCC = "EnableTCC";
        public const string szEnableIS = "EnableIS";
        public const string szSatFactorRed = "SatFactorRed";
        public const string szSatFactorBlue = "SatFactorBlue";
        public const string szSatFactorGreen = "SatFactorGreen";
        public const string szSatFactorYellow = "SatFactorYellow";
        public const string szSatFactorMagenta = "SatFactorMagenta";
        public const string szSatFactorCyan = "SatFactorCyan";
        public const string szSkinTone = "SkinTone";
        public const string szEnableGC = "EnableGC";
        public const string szEnableGE = "EnableGE";
        public const string szGamutCompression = "GamutCompression";
        public const string szGamutExpansion = "GamutExpansion";

        /// <summary>
        /// Private feature bits 4 to 64, one bit each. Bits 1 and 2 are not assigned in this group.
        /// </summary>
        private const uint CUI_VIDEO_FMD = 4;
        private const uint CUI_VIDEO_NOISE = 8;
        private const uint CUI_VIDEO_PROCAMP = 16;
        private const uint CUI_VIDEO_NLAS = 32;
        private const uint CUI_VIDEO_SHARPNESS = 64;

        /// <summary>
        /// Every uint default in this block is 0 or 1. Each double default lies within the MIN and
        /// MAX pair of its own feature.
        /// </summary>
        private const uint CLEANUP_DEF_FMD = 1;
        private const uint CLEANUP_DEF_NOISE = 1;
        private const uint CLEANUP_DEF_SHARP = 0;
        private const uint CLEANUP_DEF_SHARP_OPTIMAL = 1;
        private const uint CLEANUP_DEF_NOISEAUTODETECT = 1;
        private const uint CLEANUP_DEF_STE = 0;
        private const uint CLEANUP_DEF_ACE = 0;
        private const uint TCC_DEF_ENABLE = 0;
        /// <summary>
        /// TCC range is 0.0 to 225.0, with a default of 220.0 near the top of that range.
        /// </summary>
        private const double TCC_MIN_ALL = 0.0;
        private const double TCC_DEF_ALL = 220.0;
        private const double TCC_MAX_ALL = 225.0;
        private const uint PROCAMP_DEF_APPLYALWAYS = 0;
        /// <summary>
        /// ProcAmp hue spans -180 to 180 with a default of 0. Saturation and contrast run from 0 to
        /// 10 with a default of 1.0, and brightness runs from -100 to 100 with a default of 0.
        /// </summary>
        private const double PROCAMP_MIN_HUE = -180.0;
        private const double PROCAMP_DEF_HUE = 0.0;
        private const double PROCAMP_MAX_HUE = 180.0;
        private const double PROCAMP_MIN_SAT = 0.0;
        private const double PROCAMP_DEF_SAT = 1.0;
        private const double PROCAMP_MAX_SAT = 10.0;
        private const double PROCAMP_MIN_BRIGHT = -100.0;
        private const double PROCAMP_DEF_BRIGHT = 0.0;
        private const double PROCAMP_MAX_BRIGHT = 100.0;
        private const double PROCAMP_MIN_CONTRAST = 0.0;
        private const double PROCAMP_DEF_CONTRAST = 1.0;
        private const double PROCAMP_MAX_CONTRAST = 10.0;
        /// <summary>
        /// Scaling limits are 0 to 1 for vertical crop, 0.11 to 0.75 for the horizontal linear
        /// region, and 0 to 0.4 for non-linear crop. The horizontal-region default equals its
        /// minimum of 0.11, so any smaller value is out of range while the default itself is not.
        /// </summary>
        private const uint SCALING_DEF_NLAS = 0;
        private const double SCALING_MIN_VCROP = 0.0;
        private const double SCALING_DEF_VCROP = 0.0;
        private const double SCALING_MAX_VCROP = 1.0;
        private const double SCALING_MIN_HLIN_REG = 0.11;
        private const double SCALING_DEF_HLIN_REG = 0.11;
        private const double SCALING_MAX_HLIN_REG = 0.75;
        private const double SCALING_MIN_NLIN_CROP = 0.0;
        private const double SCALING_DEF_NLIN_CROP = 0.0;
        private const double SCALING_MAX_NLIN_CROP = 0.4;
        private const uint GAMUT_EXPANSION_DEF = 1;
        private const uint GAMUT_COMPRESSION_DEF = 1;
        private const uint GAMUT_EXPANSION_VAL_DEF = 0;
        private const uint GAMUT_COMPRESSION_VAL_DEF = 0;

        /// <summary>
        /// AC_DC is the union of DC and AC (1 | 2 = 3).
        /// </summary>
        internal const byte CUI_POWERSTATE_DC = 1;
        internal const byte CUI_POWERSTATE_AC = 2;
        internal const byte CUI_POWERSTATE_AC_DC = 3;
        /// <summary>
        /// Eight power-feature bits, 1 through 128, fill the whole byte, so a byte mask can hold
        /// any combination of them. A ninth feature would not fit the byte type.
        /// </summary>
        internal const byte CUI_POWER_S2DDT = 1;
        internal const byte CUI_POWER_GSV = 2;
        internal const byte CUI_POWER_CXSR = 4;
        internal const byte CUI_POWER_DPST = 8;
        internal const byte CUI_POWER_ADB = 16;
        internal const byte CUI_POWER_SRD = 32;
        internal const byte CUI_POWER_DPS = 64;
        internal const byte CUI_POWER_GRS = 128;
        /// <summary>
        /// Settings selectors numbered 1 to 4, compared as whole values rather than as bits.
        /// </summary>
        internal const byte CUI_POWER_FEATURE_SETTINGS = 1;
        internal const byte CUI_POWER_BACKLIGHT_SETTINGS = 2;
        internal const byte CUI_POWER_PLAN_SETTINGS = 3;
        internal const byte CUI_POWER_TURBO_SETTINGS = 4;

        /// <summary>
        /// Byte length of CUI_COLOR_VALUES.colorBuffer. It matches that field's SizeConst of 56 and
        /// the allocation size in its Init.
        /// </summary>
        internal const int COLOR_BUFFER_SIZE = 56;
        /// <summary>
        /// Main colour ranges; each default lies inside its own MIN to MAX range. For example,
        /// contrast defaults to 50 within 40 to 100, and gamma defaults to 100 within 40 to 500.
        /// </summary>
        internal const int MAIN_GAMMA_MIN = 40;
        internal const int MAIN_GAMMA_MAX = 500;
        internal const int MAIN_GAMMA_DEFAULT = 100;
        internal const int MAIN_BRIGHT_MIN = -60;
        internal const int MAIN_BRIGHT_MAX = 100;
        internal const int MAIN_BRIGHT_DEFAULT = 0;
        internal const int MAIN_CONTRAST_MIN = 40;
        internal const int MAIN_CONTRAST_MAX = 100;
        internal const int MAIN_CONTRAST_DEFAULT = 50;
        internal const int MAIN_HUE_MIN = 0;
        internal const int MAIN_HUE_MAX = 360;
        internal const int MAIN_HUE_DEFAULT = 0;
        internal const int MAIN_SATURATION_MIN = -100;
        internal const int MAIN_SATURATION_MAX = 100;
        internal const int MAIN_SATURATION_DEFAULT = 0;
        /// <summary>
        /// Element count of each nine-element float array (CoEff, flCSCMatrix and the four
        /// fLFPCSCMatrix arrays), matching their SizeConst of 9.
        /// </summary>
        public const int CSC_MATRIX_COEFFICIENTS = 9;
        public const int GE_LEVEL_MIN = 1;
        public const int GE_LEVEL_MAX = 5;

        /// <summary>
        /// Same path prefix as szMediaValues. The value names that follow are grouped with this
        /// key.
        /// </summary>
        public const string sz3dKey = "Software\\Intel\\Display\\igfxcui\\3D";
        public const string szAppName = "Default";
        public const string szBasic = "Basic";
        public const string szVertexProcessing = "VertexProcessing";
        public const string szTextureQuality = "TextureQuality";
        public const string szAnisotropicFilter = "AnisotropicFiltering";
        public const string szVSync = "VSync";

        public const int CUI_BASIC_PERFORMANCE = 0;
        public const int CUI_BASIC_BALANCE = 1;
        public const int CUI_BASIC_QUALITY = 2;
        public const int CUI_BASIC_CUSTOM = 3;
        public const int CUI_CUSTOM_VP_APPLICATION_CHOICE = 0;
        public const int CUI_CUSTOM_VP_DRIVER_CHOICE = 1;
        public const int CUI_CUSTOM_VP_FORCE_SOFTWARE = 2;
        public const int CUI_CUSTOM_TEXTURE_QUALITY_PERFORMANCE = 0;
        public const int CUI_CUSTOM_TEXTURE_QUALITY_BALANCE = 1;
        public const int CUI_CUSTOM_TEXTURE_QUALITY_QUALITY = 2;
        public const int CUI_CUSTOM_ANISOTROPIC_APPLICATION_CHOICE = 0;
        /// <summary>
        /// The anisotropic values are the numbers in their names (2, 4, 8, 16), with 0 for the
        /// application's choice. Because they are not consecutive, code that walks through them
        /// cannot simply step by 1.
        /// </summary>
        public const int CUI_CUSTOM_ANISOTROPIC_2X = 2;
        public const int CUI_CUSTOM_ANISOTROPIC_4X = 4;
        public const int CUI_CUSTOM_ANISOTROPIC_8X = 8;
        public const int CUI_CUSTOM_ANISOTROPIC_16X = 16;
        public const int CUI_CUSTOM_VSYNC_APPLICATION_CHOICE = 0;
        public const int CUI_CUSTOM_VSYNC_ALWAYS_ON = 1;
        public const int CUI_CUSTOM_VSYNC_ALWAYS_OFF = 2;

        public const uint MAX_OVERSCAN_X = 1000;
        public const uint MAX_OVERSCAN_Y = 1000;
        /// <summary>
        /// Mask of the top twelve bits, bits 20 through 31.
        /// </summary>
        public const uint CUI_HDTV_ALL = 0xFFF00000;
        public const byte TV_FORMAT_NEW_POLICY = 249;
        /// <summary>
        /// Length of CUI_AVI_INFOFRAME.barInfo, matching its SizeConst of 8 and the allocation in
        /// its Init.
        /// </summary>
        public const int BAR_INFO_SIZE = 8;
        public const uint ColorBuffer_Size_56 = 2;

        /// <summary>
        /// Read as byte offsets into the 56-byte colour buffer, the twelve per-channel slots are
        /// four bytes apart, from 0 to 44. They run gamma, brightness, contrast, saturation, and
        /// within each group red, green, blue. For example, BLUECONTRAST = 24 + 8 = 32.
        /// </summary>
        public const uint REDGAMMA = 0;
        public const uint GREENGAMMA = 4;
        public const uint BLUEGAMMA = 8;
        public const uint REDBRIGHTNESS = 12;
        public const uint GREENBRIGHTNESS = 16;
        public const uint BLUEBRIGHTNESS = 20;
        public const uint REDCONTRAST = 24;
        public const uint GREENCONTRAST = 28;
        public const uint BLUECONTRAST = 32;
        public const uint REDSATURATION = 36;
        public const uint GREENSATURATION = 40;
        public const uint BLUESATURATION = 44;
        /// <summary>
        /// Hue uses two adjacent single bytes, 48 and 49, instead of a four-byte slot.
        /// GAMUTEXPANSION then starts at 52, and 52 + 4 reaches COLOR_BUFFER_SIZE exactly.
        /// </summary>
        public const uint ALLHUE_BYTE1 = 48;
        public const uint ALLHUE_BYTE2 = 49;
        public const uint GAMUTEXPANSION = 52;
        /// <summary>
        /// Channel indices 0 to 2, with NumColors as the count. A loop of i &lt; NumColors
        /// therefore visits red, green and blue once each.
        /// </summary>
        public const int RedIndex = 0;
        public const int GreenIndex = 1;
        public const int BlueIndex = 2;
        public const int NumColors = 3;
        /// <summary>
        /// Length of CUI_DISPLAY_PROFILE_DATA.ColorValues, matching its SizeConst of 6 and the loop
        /// bound in its Init.
        /// </summary>
        internal const int MAX_COLOR_VALUE_ARRAYSIZE = 6;

        /// <summary>
        /// Returns true only when the OS major version is exactly 6. Any other major version, such
        /// as 5 or 10, falls through the switch and returns false. Environment.OSVersion can report
        /// a lower version than the real one when the process lacks a compatibility manifest, so
        /// the result follows what the runtime reports.
        /// </summary>
        public static Boolean IsRunningOnVista()
        {
            Boolean bIsVista = false;

            switch (Environment.OSVersion.Version.Major)
            {
                // Vista
                case 6:
                    bIsVista = true;
                    break;
            }

            return bIsVista;
        }

        /// <summary>
        /// MSByte is promoted to int before the shift, so no bits are lost before the final cast:
        /// MakeWord(0x34, 0x12) = 0x1234.
        /// </summary>
        public static ushort MakeWord(byte LSByte, byte MSByte)
        {
            return (ushort)((MSByte << 8) | LSByte);
        }

        /// <summary>
        /// The cast to uint happens before the shift, so the high word lands in bits 16-31 rather
        /// than overflowing: MakeLong(0x5678, 0x1234) = 0x12345678.
        /// </summary>
        public static uint MakeLong(ushort LSWord, ushort MSWord)
        {
            uint highWord = (uint)MSWord << 16;
            return highWord | LSWord;
        }

        /// <summary>
        /// Extracts the n-bit field whose highest bit is p. The shift drops the p + 1 - n lower
        /// bits, and the mask keeps n bits. For example, GetBits(0xB6, 5, 3) shifts 0xB6 right by 3
        /// to 0x16, then masks with 0x7 to give 6, the value of bits 5..3. Callers need n - 1 &lt;=
        /// p and n below 32. C# masks shift counts to five bits, so n = 32 yields a zero mask.
        /// </summary>
        public static uint GetBits(uint x, byte p, byte n)
        {
            return (x >> (p + 1 - n)) & ~(uint.MaxValue << n);
        }

        /// <summary>
        /// Turns a struct into its marshalled bytes, which ByteArrayToStruct can later turn back
        /// into a struct. The size comes from getSizeOf, and StructureToPtr writes the struct into
        /// a fresh unmanaged buffer. Marshal.Copy then moves those bytes into the managed array. An
        /// allocation failure, or an access violation inside StructureToPtr, is written to the
        /// console instead of being thrown. Other exceptions propagate.
        /// </summary>
        public static byte[] StructToByteArray(object structObj)
        {
            int size = getSizeOf(structObj);
            byte[] bytes = new byte[size];
            IntPtr buffer = new IntPtr(size);

            try
            {
                try
                {
                    buffer = Marshal.AllocHGlobal(size);
                    try
                    {
                        // fDeleteOld is false because the buffer was just allocated and holds no
                        // earlier structure whose references would need releasing.
                        Marshal.StructureToPtr(structObj, buffer, false);
                    }
                    catch (AccessViolationException e)
                    {
                        // After an access violation here, the copy below still runs, so the
                        // returned bytes are whatever the unmanaged buffer held.
                        Console.Write(" Error message is " + e.Message, "EXCEPTION");
                    }
                    Marshal.Copy(buffer, bytes, 0, size);
                }
                catch (OutOfMemoryException)
                {
                    // When allocation fails, the method still returns the zero-filled array of the
                    // marshalled size.
                    Console.Write("No space left :(");
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            return bytes;
        }

        /// <summary>
        /// Rebuilds a struct from bytes laid out as StructToByteArray produces them. The bytes are
        /// copied into an unmanaged buffer and PtrToStructure reads it back as structObj's runtime
        /// type. The finally block frees the buffer even if the copy throws.
        /// </summary>
        public static void ByteArrayToStruct(byte[] bArr, ref object structObj)
        {
            // The target's current type decides how many bytes are read, so structObj must already
            // hold a boxed instance of the wanted struct. Marshal.SizeOf rejects a null.
            int size = getSizeOf(structObj);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // bArr needs at least size bytes; Marshal.Copy throws if the array is shorter.
                Marshal.Copy(bArr, 0, buffer, size);
                // PtrToStructure creates a new boxed object, which is why structObj is passed by
                // ref. Callers unbox the replaced reference rather than their original variable.
                structObj = Marshal.PtrToStructure(buffer, structObj.GetType());
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Works like ByteArrayToStruct but starts reading at u16Offset, so bArr must hold at least
        /// u16Offset + size bytes. For example, an 18-byte DTDMODE read at offset 54 needs 72
        /// bytes.
        /// </summary>
        public static void OffsetByteArrayToStruct(byte[] bArr, ushort u16Offset, ushort u16Size, ref object structObj)
        {
            int size = getSizeOf(structObj);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.Copy(bArr, u16Offset, buffer, size);
            structObj = Marshal.PtrToStructure(buffer, structObj.GetType());
            Marshal.FreeHGlobal(buffer);
        }

        /// <summary>
        /// Returns the unmanaged size as the marshaller computes it. Each ByValArray counts at its
        /// SizeConst whatever managed array is allocated, and pointer-sized fields such as
        /// CUIDriver_ERROR.ExtendedErrorBstr are included. The result therefore differs between
        /// 32-bit and 64-bit processes.
        /// </summary>
        public static int getSizeOf(object structObj)
        {
            return Marshal.SizeOf(structObj);
        }

        #region GUIDS
        /// <summary>
        /// The numeric Guid constructor takes the first group as an int, the next two as shorts and
        /// the last eight as individual bytes, in that order. Each trailing comment shows the same
        /// value in its usual text form, and the two forms yield equal Guids.
        /// </summary>
        public static Guid TestConfig = new Guid(0x196fa5a2, 0x45ed, 0x11d4, 0xb5, 0x61, 0x0, 0xa0, 0xc9, 0x2e, 0x68, 0x48);          //"196fa5a2-45ed-11d4-b561-00a0c92e6848"
        public static Guid DetectDevice = new Guid(0x44232c3b, 0x4c8d, 0x4277, 0xa1, 0x99, 0x64, 0xe8, 0x9, 0xef, 0xd1, 0x30);       //"44232c3b-4c8d-4277-a199-64e809efd130"
        public static Guid ValidateSysConfig = new Guid(0x14c0b8b, 0x8642, 0x4dc5, 0xac, 0xf, 0x88, 0x8c, 0x99, 0x1a, 0x32, 0x9d);
        public static Guid ValidateAdvise = new Guid(0xe0450afc, 0xc0d, 0x48c2, 0x81, 0xdc, 0xc1, 0x6a, 0x5f, 0x4e, 0x12, 0x5c);    //"e0450afc-0c0d-48c2-81dc-c16a5f4e125c"

        public static Guid DisplayCompensation = new Guid(0xbbd4bc1, 0xb805, 0x11d5, 0xb0, 0x75, 0x00, 0x03, 0x47, 0x68, 0x1b, 0x06); //"0bbd4bc1-b805-11d5-b075-000347681b06"

        public static Guid DeviceInfo = new Guid(0x3542ae69, 0xc6b5, 0x4372, 0x8d, 0xd6, 0xa9, 0x56, 0x5f, 0x1c, 0xee, 0x62);     //"3542ae69-c6b5-4372-8dd6-a9565f1cee62"

        public static Guid ConnectorInfo = new Guid(0xaf2221ef, 0x90fa, 0x4f98, 0xa5, 0x5b, 0x9a, 0x74, 0x4b, 0xd2, 0xb2, 0x1d);    //"af2221ef-90fa-4f98-a55b-9a744bd2b21d"

        public static Guid CurSysConfig = new Guid(0x5e6afe47, 0x6257, 0x43a3, 0xb6, 0xbf, 0x51, 0xdf, 0xdf, 0x96, 0xfc, 0xd7);     //"5e6afe47-6257-43a3-b6bf-51dfdf96fcd7"
        public static Guid CurSysConfig3Pipe = new Guid(0x4d17af7a, 0x2746, 0x4875, 0xb1, 0x5a, 0x9e, 0xc2, 0xb1, 0x18, 0x64, 0xf5);
        public static Guid OptimalModeGuid = new Guid(0x9b082950, 0x82d7, 0x431b, 0xad, 0x64, 0xab, 0xd1, 0xb3, 0xdd, 0x79, 0x6e); //"9b082950-82d7-431b-ad64-abd1b3dd796e"

        public static Guid CUIPersistConfig = new Guid(0x96f2cf65, 0xf35d, 0x460c, 0xab, 0x1c, 0x11, 0xab, 0xf9, 0x3a, 0x8c, 0x1c);    //"96f2cf65-f35d-460c-ab1c-11abf93a8c1c"

        public static Guid CUINextConfig = new Guid(0x5d176783, 0xcaff, 0x4881, 0x8a, 0xde, 0x93, 0x2f, 0xbc, 0xa7, 0x3f, 0x78);    //"5d176783-caff-4881-8ade-932fbca73f78"

        public static Guid TMMModifyConfigData = new Guid(0xa18a1bfd, 0xfc51, 0x4ad0, 0x84, 0x7d, 0xdd, 0xa7, 0x65, 0x01, 0x3a, 0xd2); //"a18a1bfd-fc51-4ad0-847d-dda765013ad2"

        public static Guid QuadViewMode = new Guid(0x72619b0a, 0xdcc6, 0x4568, 0x81, 0x9d, 0x95, 0x02, 0xea, 0x73, 0x60, 0x7d);      //"72619b0a-dcc6-4568-819d-9502ea73607d"

        public static Guid ModeEnumArgsGuid = new Guid(0x9013CCCF, 0xB785, 0x4D73, 0xAD, 0x28, 0xEF, 0x37, 0x37, 0x93, 0x8F, 0xED);

        public static Guid ValidateAdviseArgs = new Guid(0x721328d6, 0x3e8, 0x48cf, 0x95, 0x70, 0x02, 0x78, 0x70, 0x7c, 0xf0, 0x35);  //"721328d6-03e8-48cf-9570-0278707cf035"

        public static Guid AddCustomModes = new Guid(0x20f24146, 0x2c80, 0x4904, 0x82, 0x4d, 0x05, 0xdf, 0xd5, 0xd8, 0x5b, 0xf0);    //"20f24146-2c80-4904-824d-05dfd5d85bf0"

        public static Guid CustomModeList = new Guid(0xdf95d261, 0x87d0, 0x425e, 0xb7, 0xec, 0xd6, 0x8f, 0x0d, 0x47, 0x59, 0xa5);    //"df95d261-87d0-425e-b7ec-d68f0d4759a5"

        public static Guid CustomModeTiming = new Guid(0x6353717f, 0x683d, 0x4d35, 0xa6, 0xff, 0xb5, 0x76, 0xe6, 0x3e, 0xce, 0xdc);   //"6353717f-683d-4d35-a6ff-b576e63ecedc"

        public static Guid S3DGetCaps = new Guid(0x197A492C, 0xC25D, 0x4BB7, 0xB9, 0x6C, 0x1D, 0xB9, 0xFC, 0x6E, 0xC0, 0x78);         //"197a492c-c25d-4bb7-b96c-1db9fc6ec078"

        public static Guid RotationEnabled = new Guid(0xFB9F312C, 0xD7BF, 0x40EA, 0x80, 0xF9, 0xF4, 0x83, 0xA1, 0xC9, 0xDA, 0x22);    //"fb9f312c-d7bf-40ea-80f9-f483a1c9da22"

        public static Guid Orientation = new Guid(0x3F0D2E85, 0xFBD5, 0x11D2, 0x9C, 0x98, 0x00, 0x90, 0x27, 0x5C, 0x8A, 0x13);      //"3f0d2e85-fbd5-11d2-9c98-0090275c8a13"

        public static Guid DDCIndependentRotation = new Guid(0xD498861B, 0xBE6C, 0x444F, 0x95, 0xC7, 0x2D, 0x84, 0x69, 0xCA, 0x55, 0xDF);   //"d498861b-be6c-444f-95c7-2d8469ca55df"

        /// <summary>
        /// The string constructor accepts either letter case. As ProfileManager and ProfileList
        /// show, it also accepts an optional pair of braces and gives the same Guid as the unbraced
        /// text.
        /// </summary>
        internal static Guid GraphicsFamilyName = new Guid("28A83F3E-4046-480a-9CCF-4B1F20440091");
        internal static Guid VBiosVersion = new Guid("3cd22fb0-e38c-11d2-9588-00a0c956b208");
        internal static Guid MemoryInfo = new Guid("4124CBBE-6437-44f0-9F14-FF375AAFF166");
        internal static Guid DisplayParameters = new Guid("E148F169-BE11-4c64-988C-E837E8920631");
        internal static Guid SDVOEncoder = new Guid("E67B70FC-504E-406b-9073-7617EF0D4D36");
        internal static Guid FeatureSupport = new Guid("FE11FB99-C6B5-45bd-A625-ACE4A3BD808B");
        internal static Guid DriverVersionInfo = new Guid("455EC29B-0A17-41e0-9DEE-31C3D9643D73");
        internal static Guid DriverRegDWORD = new Guid("D9D3D3D8-1F85-43f2-B961-2DFAB0C03226");
        internal static Guid StaticDetection = new Guid("D5F9CBB2-EB88-444a-96D5-8013DB8918A2");
        internal static Guid COLORIMETRY_INFO_GUI = new Guid("90F1F6FB-016F-4b13-B315-338B67D16615");
        internal static Guid MBMInfo = new Guid("D84F79B6-433D-4813-A837-E73AF2AB6D49");
        internal static Guid CPUNameInfo = new Guid("3DD087CC-6AD6-475d-9989-70126FCD85A8");
        internal static Guid MediaInfo = new Guid("84FA8F92-FB77-4d1f-B35C-238906F28095");

        public static Guid gEDID = new Guid(0x3cd22fbb, 0xe38c, 0x11d2, 0x95, 0x88, 0x00, 0xa0, 0xc9, 0x56, 0xb2, 0x08);     //"3cd22fbb-e38c-11d2-9588-00a0c956b208"

        internal static Guid PowerConservation = new Guid("b6523540-4d2b-404e-94a9-4095ab24a3b0");
        internal static Guid ColorValues = new Guid("9e47675f-7493-4636-9308-22b02738da0b");
        internal static Guid GammaSupport = new Guid("AD0C9261-651D-42fd-80E3-24A658427B7D");
        internal static Guid Gamma = new Guid("3CD22FB2-E38C-11d2-9588-00a0c956b208");
        internal static Guid HLSArgs = new Guid("CDB22E00-DA2D-4b13-BDF6-58AE2405B9C3");
        internal static Guid DefaultColorValues = new Guid("77F33EA5-84BD-47d9-AF47-7BE4A560D513");
        internal static Guid WideGamutGUID = new Guid("6AC71A07-8E61-49b6-9798-CD6625B54828");
        internal static Guid D3DInfo = new Guid("D587D7CD-27C7-44e3-B3E3-CE6EE0323AEA");
        internal static Guid StdTVControl = new Guid("2C26F588-B60F-4265-9EAA-13DB8CCE0222");
        internal static Guid ExtTVControl = new Guid("8ACC53AC-92CB-4315-BAE0-ED0F12AE8AF5");
        internal static Guid VideoParameter = new Guid("A2781BE5-9231-4461-BBEC-097CA0C9E19C");
        internal static Guid AtomicI2C = new Guid("1B9FD916-DA16-4a51-AFBE-8FA712FBB5CE");
        internal static Guid Audio_Features_GUID = new Guid("E779A72F-5712-41B6-90CB-D0E505AB2BF5");
        internal static Guid DP1_2GUID = new Guid("CB06F611-D9E4-49D3-8E39-D3E524F911D4");

        public static Guid AVIFrameInfo = new Guid(0xe8ae067b, 0xa00f, 0x4e34, 0xbc, 0x18, 0x15, 0x83, 0x64, 0x74, 0x72, 0x2d);     //"e8ae067b-a00f-4e34-bc18-15836474722d"

        internal static Guid ProfileManager = new Guid("{1DE9A2F1-368E-4247-AFBC-8193540C12B3}");
        internal static Guid ProfileList = new Guid("{20566CFA-F710-4143-836D-ADEA96819463}");

        #endregion

        /// <summary>
        /// Marshals as the error header, three uint fields and a fixed run of 1056
        /// DEVICE_CONFIG_DATA entries. At 20 bytes per entry, the array alone takes 21,120 bytes.
        /// </summary>
        public struct CUI_TEST_CONFIG
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Flags;
            public uint u32AvailDev;
            public uint u32Total;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1056)]
            public DEVICE_CONFIG_DATA[] ConfigList;

            /// <summary>
            /// Clears the two counters and gives every entry its four-element device array.
            /// ErrorInfo and u32Flags keep whatever values they held.
            /// </summary>
            public void Init()
            {
                u32AvailDev = 0;
                u32Total = 0;
                ConfigList = new DEVICE_CONFIG_DATA[MAX_TEST_CONFIGURATION];
                for (uint index = 0; index < MAX_TEST_CONFIGURATION; index++)
                {
                    // ConfigList[index] is an array element, which is a variable, so this
                    // assignment updates the stored struct rather than a temporary copy.
                    ConfigList[index].u32DispDev = new uint[MAX_ACTIVE_DEVICES];
                }
            }
        }

        public struct CUIVIDEO_MODE_LIST
        {
            public ushort vmlNumModes;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public CUIVIDEO_MODE[] vmlModes;

            /// <summary>
            /// Leaves the list empty, with a count of zero and a freshly allocated, default-filled
            /// mode array replacing any earlier one.
            /// </summary>
            public void Init()
            {
                vmlNumModes = 0;
                vmlModes = new CUIVIDEO_MODE[MAX_TEST_CONFIGURATION];
            }
        }

        /// <summary>
        /// bStatus is a C# bool, which struct marshalling sends as a four-byte Win32 BOOL by
        /// default.
        /// </summary>
        public struct CUI_VALIDATE_SYSTEM_CONFIG
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwOpMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public CUI_DISPLAY_CONFIG[] DispCfg;
            public bool bStatus;

            /// <summary>
            /// Gives DispCfg MAX_ACTIVE_DEVICES zeroed entries and clears the scalars; ErrorInfo is
            /// left as it was.
            /// </summary>
            public void Init()
            {
                bStatus = false;
                dwOpMode = 0;
                DispCfg = new CUI_DISPLAY_CONFIG[MAX_ACTIVE_DEVICES];
            }
        }

        /// <summary>
        /// Carries two complete CUI_SYSTEM_CONFIG blocks one after the other. Its marshalled size
        /// is therefore twice that of one config, plus this struct's own header and flags.
        /// </summary>
        public struct CUI_VALIDATE_ADVISE_CFG_MODE
        {
            public CUIDriver_ERROR ErrorInfo;
            public bool bIsCfgOnly;
            public uint dwFlags;
            public CUI_SYSTEM_CONFIG in_stSystemCfg;
            public CUI_SYSTEM_CONFIG out_stSystemCfg;

            /// <summary>
            /// Each nested config is first reset to its default value and then given its arrays
            /// through Init. Because in_stSystemCfg and out_stSystemCfg are fields, Init runs on
            /// them in place and not on copies.
            /// </summary>
            public void Init()
            {
                bIsCfgOnly = false;
                dwFlags = 0;
                in_stSystemCfg = new CUI_SYSTEM_CONFIG();
                in_stSystemCfg.Init();
                out_stSystemCfg = new CUI_SYSTEM_CONFIG();
                out_stSystemCfg.Init();
            }
        }

        /// <summary>
        /// Per-device data sits in five arrays of four elements each. The three bool fields each
        /// marshal as four bytes.
        /// </summary>
        public struct CUI_SYSTEM_CONFIG
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwOpMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public CUI_DISPLAY_CONFIG[] DispCfg;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public uint[] dwDevRot;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public uint[] dwDevAspectOption;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public uint[] dwDevCurrentXX;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public uint[] dwDevCurrentYY;
            public bool bIsInvOptimizationReqd;
            public uint dwSDCFlagsForWin7;
            public bool bOnlyDispSettingsChanged;

            /// <summary>
            /// Zeroes the scalar fields and allocates all five per-device arrays at
            /// MAX_ACTIVE_DEVICES; ErrorInfo is not touched.
            /// </summary>
            public void Init()
            {
                dwOpMode = 0;
                DispCfg = new CUI_DISPLAY_CONFIG[MAX_ACTIVE_DEVICES];
                dwDevRot = new uint[MAX_ACTIVE_DEVICES];
                dwDevAspectOption = new uint[MAX_ACTIVE_DEVICES];
                dwDevCurrentXX = new uint[MAX_ACTIVE_DEVICES];
                dwDevCurrentYY = new uint[MAX_ACTIVE_DEVICES];
                bIsInvOptimizationReqd = false;
                bOnlyDispSettingsChanged = false;
                dwSDCFlagsForWin7 = 0;
            }
        }

        public struct CUI_NEXTCONFIG_INFO
        {
            public CUIDriver_ERROR ErrorInfo;
            public bool bIsConfigRequiredFromCUI;
            public CUI_SYSTEM_CONFIG SystemConfig;
            public uint dwPrimaryOrientation;
            public uint dwSecondaryOrientation;
            public uint dwFlags;

            /// <summary>
            /// SystemConfig.Init is called on the field itself, so the nested arrays are allocated
            /// inside this struct rather than in a copy.
            /// </summary>
            public void Init()
            {
                bIsConfigRequiredFromCUI = false;
                dwPrimaryOrientation = 0;
                dwSecondaryOrientation = 0;
                dwFlags = 0;
                SystemConfig.Init();
            }
        }

        public struct CUI_QUADVIEW_MODE_LIST
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwOpMode;
            public uint dwPrimaryDevice;
            public uint dwSecondaryDevice;
            public uint dwThirdDevice;
            public uint dwFourthDevice;
            public uint dwDeviceModeInfo;
            public CUIVIDEO_MODE_LIST VidModeList;

            /// <summary>
            /// Resets the four device fields, the mode fields and the nested mode list; ErrorInfo
            /// keeps its value.
            /// </summary>
            public void Init()
            {
                dwOpMode = 0;
                dwPrimaryDevice = 0;
                dwSecondaryDevice = 0;
                dwThirdDevice = 0;
                dwFourthDevice = 0;
                dwDeviceModeInfo = 0;
                VidModeList.Init();
            }
        }

        public struct CUI_CUSTOM_MODE_LIST
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public uint dwFlag;
            public uint dwTotalModes;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public CUI_BASIC_MODE[] Modelist;

            /// <summary>
            /// Only allocates Modelist, at 1000 entries, which matches MAX_CUI_VIDEO_MODES.
            /// dwDeviceID, dwFlag and dwTotalModes are left unchanged.
            /// </summary>
            public void Init()
            {
                Modelist = new CUI_BASIC_MODE[1000];
            }
        }

        /// <summary>
        /// u16Entry is a fixed 260-element ushort buffer, the same length as
        /// Constants.CUSTLEN_DESC_STRING, and anything placed there must fit within it.
        /// </summary>
        internal struct CUI_DRIVER_REG_DWORD
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal int u32DisplayNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            internal ushort[] u16Entry;
            internal uint u32Value;

            /// <summary>
            /// Allocates a zero-filled entry buffer and clears the value; u32DisplayNumber is not
            /// touched.
            /// </summary>
            internal void Init()
            {
                u16Entry = new ushort[260];
                u32Value = 0;
            }
        }

        /// <summary>
        /// A ushort version and a uint size precede the 28-byte payload. Sequential layout pads two
        /// bytes after Version so that Size is four-byte aligned.
        /// </summary>
        internal struct CUI_MEDIA_SOURCE_HDMI_GBD
        {
            internal ushort Version;
            internal uint Size;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
            internal byte[] GBDPayLoad;

            internal void Init()
            {
                GBDPayLoad = new byte[28];
            }
        }

        /// <summary>
        /// One enum holds unrelated values: CUSTLEN_DESC_STRING is a length of 260, while the other
        /// members are codes 1 to 5. Members from the two groups should not be compared with each
        /// other.
        /// </summary>
        internal enum Constants : uint
        {
            CUSTLEN_DESC_STRING = 260,
            INTEL_CORE_i3 = 1,
            INTEL_CORE_i5 = 2,
            INTEL_CORE_i7 = 3,
            INTEL_PENTIUM = 4,
            INTEL_CELERON = 5,
        }

        internal struct CPU_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint ulCPUID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            internal ushort[] u16AdapterType;

            /// <summary>
            /// Allocates the 260-element adapter buffer, the same length as CUSTLEN_DESC_STRING,
            /// and clears ulCPUID.
            /// </summary>
            internal void Init()
            {
                u16AdapterType = new ushort[260];
                ulCPUID = 0;
            }
        }

        /// <summary>
        /// The named blocks total 8 + 10 + 2 + 5 + 10 + 3 + 16 + 72 + 1 + 1 = 128 bytes, matching a
        /// standard EDID base block; the 128-byte Unused array makes the struct 256 bytes. The
        /// 72-byte detailed area holds four 18-byte descriptors, at byte offsets 54, 72, 90 and
        /// 108.
        /// </summary>
        public struct EDIDDATA_V1
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ucEDID_Header;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] ucEDID_ProductInfo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] ucEDID_EDIDVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] ucEDID_BasicParams;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] ucEDID_ColorChars;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] ucEDID_EstablishedRates;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ucEDID_StandardRates;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 72)]
            public byte[] ucEDID_DetailedRates;
            public byte ucEDID_ExtensionFlag;
            public byte ucEDID_Checksum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] Unused;

            /// <summary>
            /// Allocates each array at its SizeConst. The two single-byte fields need no
            /// allocation.
            /// </summary>
            public void Init()
            {
                ucEDID_Header = new byte[8];
                ucEDID_ProductInfo = new byte[10];
                ucEDID_EDIDVersion = new byte[2];
                ucEDID_BasicParams = new byte[5];
                ucEDID_ColorChars = new byte[10];
                ucEDID_EstablishedRates = new byte[3];
                ucEDID_StandardRates = new byte[16];
                ucEDID_DetailedRates = new byte[72];
                Unused = new byte[128];
            }
        }

        public struct CUI_EDID_V1
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;
            public uint dwEDIDBlock;
            public ushort EDIDVersion;
            public EDIDDATA_V1 Edid;

            /// <summary>
            /// Only the nested EDID arrays are allocated. Edid is a field, so its Init works in
            /// place.
            /// </summary>
            public void Init()
            {
                Edid.Init();
            }
        }

        /// <summary>
        /// Mirrors the standard 18-byte EDID detailed timing descriptor. A two-byte pixel clock in
        /// 10 kHz units comes first, then sixteen bytes in which each 12-bit size is split into a
        /// low byte and a nibble of a shared high byte. On little-endian platforms the marshalled
        /// ushort reads the standard's low-byte-first clock directly.
        /// </summary>
        public struct DTDMODE
        {
            public ushort wPixelClock;
            public byte ucHA_low;
            public byte ucHBL_low;
            public byte ucHAHBL_high;
            public byte ucVA_low;
            public byte ucVBL_low;
            public byte ucVAVBL_high;
            public byte ucHSO_low;
            public byte ucHSPW_low;
            public byte ucVSOVSPW_low;
            public byte ucHSVS_high;
            public byte ucHIS_low;
            public byte ucVIS_low;
            public byte ucHISVIS_high;
            public byte ucHBorder;
            public byte ucVBorder;
            public byte ucFlags;

            /// <summary>
            /// The high nibble of ucHAHBL_high supplies bits 8 to 11 and ucHA_low supplies the low
            /// byte. For example, 0x71 and 0x80 give (0x7 &lt;&lt; 8) | 0x80 = 0x780 = 1920.
            /// </summary>
            public ushort GetActiveWidth()
            {
                return (ushort)(((ucHAHBL_high >> 4) << 8) | ucHA_low);
            }

            /// <summary>
            /// Uses the same split as the width. With ucVAVBL_high = 0x40 and ucVA_low = 0x38, the
            /// result is 0x438 = 1080.
            /// </summary>
            public ushort GetActiveHeight()
            {
                return (ushort)(((ucVAVBL_high >> 4) << 8) | ucVA_low);
            }

            /// <summary>
            /// Blanking comes from the low nibble of the shared byte plus ucHBL_low and is added to
            /// the active width. With 0x71 and 0x18, blanking is 0x118 = 280 and the total is 1920
            /// + 280 = 2200. Each part is at most 4095, so the sum fits a ushort.
            /// </summary>
            public ushort GetTotalWidth()
            {
                return (ushort)((((ucHAHBL_high & 0x0F) << 8) | ucHBL_low) + GetActiveWidth());
            }

            /// <summary>
            /// With ucVAVBL_high = 0x40 and ucVBL_low = 0x2D, blanking is 45 and the total is 1080
            /// + 45 = 1125.
            /// </summary>
            public ushort GetTotalHeight()
            {
                return (ushort)((((ucVAVBL_high & 0x0F) << 8) | ucVBL_low) + GetActiveHeight());
            }

            /// <summary>
            /// Converts the clock from 10 kHz units to Hz and divides by pixels per frame. For
            /// example, 14850 × 10000 / (2200 × 1125) = 148,500,000 / 2,475,000 = 60. Both int
            /// products stay in range for any values these fields can hold. A zero total gives
            /// Infinity or NaN from the double division instead of an exception.
            /// </summary>
            public double GetRefreshRate()
            {
                return (double)(wPixelClock * 10000) / (double)(GetTotalWidth() * GetTotalHeight());
            }
        }

        [StructLayout(LayoutKind.Explicit)]
        public struct DTDMODE_Union
        {
            [FieldOffset(0)]
            public DTDMODE DTDMode;
            [FieldOffset(0)]
            public byte[] byDTDData;

            /// <summary>
            /// Allocates the 18-byte array, the size of one descriptor.
            /// </summary>
            public void Init()
            {
                byDTDData = new byte[18];
            }

            /// <summary>
            /// Copies exactly 18 bytes starting at u16Offset and allocates the array on first use.
            /// byBuffer must hold at least u16Offset + 18 bytes, or the indexer throws. In an
            /// EDIDDATA_V1 byte image the four descriptors start at 54, 72, 90 and 108.
            /// </summary>
            public void Init(byte[] byBuffer, ushort u16Offset)
            {
                if (byDTDData == null)
                {
                    Init();
                }

                for (ushort index = 0; index < 18; index++)
                {
                    byDTDData[index] = byBuffer[u16Offset + index];
                }
            }
        }

        /// <summary>
        /// Fields prefixed b, and IsSupportForStaticDRRS, are ints that take TRUE or FALSE. u32RR
        /// is a fixed array of 20 uints, the same count as CUI_MAX_S3D_MODES but declared
        /// separately.
        /// </summary>
        internal struct CUI_POWER_CONSERVATION_DATA
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32PowerState;
            internal uint u32Operation;
            internal CUI_POWER_PLAN PowerPlan;
            internal uint u32DisplayDevice;
            internal uint u32Caps;
            internal uint u32EnabledFeatures;
            internal uint u32DPSTCurLevel;
            internal uint u32DPSTTotalLevel;
            internal uint u32GSVCurLevel;
            internal uint u32GSVTotalLevel;
            internal int bIsMFD;
            internal int IsSupportForStaticDRRS;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            internal uint[] u32RR;
            internal uint u32LowRR;
            internal uint u32NumRR;
            internal int bIsTurboSupported;
            internal int bEnableTurbo;
            internal int bGfxInTurboBias;
            internal uint u32Bias;

            /// <summary>
            /// Zeroes every scalar except ErrorInfo and PowerPlan and allocates the 20-element
            /// u32RR array.
            /// </summary>
            internal void Init()
            {
                u32PowerState = 0;
                u32Operation = 0;
                u32DisplayDevice = 0;
                u32Caps = 0;
                u32EnabledFeatures = 0;
                u32DPSTCurLevel = 0;
                u32DPSTTotalLevel = 0;
                u32GSVCurLevel = 0;
                u32GSVTotalLevel = 0;
                bIsMFD = 0;
                IsSupportForStaticDRRS = 0;
                u32LowRR = 0;
                u32NumRR = 0;
                bIsTurboSupported = 0;
                bEnableTurbo = 0;
                u32RR = new uint[20];
                u32Bias = 0;
                bGfxInTurboBias = 0;
            }
        }

        internal struct CUI_COLOR_VALUES
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint dwDeviceID;
            internal uint dwColorIndex;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            internal byte[] colorBuffer;

            /// <summary>
            /// Sizes colorBuffer by COLOR_BUFFER_SIZE so the managed length equals the field's
            /// SizeConst of 56.
            /// </summary>
            internal void Init()
            {
                dwDeviceID = 0;
                dwColorIndex = 0;
                colorBuffer = new byte[COLOR_BUFFER_SIZE];
            }
        }

        /// <summary>
        /// Three ramps of 256 ushort entries, 512 bytes each, for 1,536 bytes in all. The
        /// marshalled order is the declaration order Red, Green, Blue, even though Init allocates
        /// Blue before Green.
        /// </summary>
        internal struct GAMMA_BUFFER
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal ushort[] Red;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal ushort[] Green;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal ushort[] Blue;

            internal void Init()
            {
                Red = new ushort[256];
                Blue = new ushort[256];
                Green = new ushort[256];
            }
        }

        /// <summary>
        /// Four matrices of nine floats, 36 bytes each, following an int and a uint. bEnable is an
        /// int flag, not a bool.
        /// </summary>
        internal struct CUI_CSC_CUSTOM_WG_PARAMS
        {
            internal int bEnable;
            internal uint dwFlag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal float[] fLFPCSCMatrix_601;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal float[] fLFPCSCMatrix_709;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal float[] fLFPCSCMatrix_601_YUV;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal float[] fLFPCSCMatrix_709_YUV;

            public void Init()
            {
                fLFPCSCMatrix_601 = new float[9];
                fLFPCSCMatrix_709 = new float[9];
                fLFPCSCMatrix_601_YUV = new float[9];
                fLFPCSCMatrix_709_YUV = new float[9];
            }
        }

        internal struct CUI_HLS_ARGS
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint dwDisplayUID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal float[] CoEff;
            internal int bIsFeatureSupported;
            internal int bIsRGB;
            internal int bIsWGFeatureSuported;
            internal int dwOperationType;
            internal CUI_CSC_CUSTOM_WG_PARAMS stCustomWGParams;

            /// <summary>
            /// Allocates only CoEff. The nested stCustomWGParams needs its own Init before its four
            /// matrices exist.
            /// </summary>
            public void Init()
            {
                CoEff = new float[9];
            }
        }

        /// <summary>
        /// flCSCMatrix is private, so only this struct's own Init sets it, but the marshaller still
        /// includes it in the layout.
        /// </summary>
        internal struct CUI_WIDE_GAMUT
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint dwDeviceID;
            internal int bIsWGSupported;
            internal int bIsWGEnabled;
            internal uint gamutExpansionLevel;
            internal int bUseCustomCSC;
            internal CUI_CSC_CUSTOM_FLAG_EN eFlag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            private float[] flCSCMatrix;

            public void Init()
            {
                flCSCMatrix = new float[9];
            }
        }

        public struct CUI_VIDEO_COPYPROTECT_DATA
        {
            public uint u32CPType;
            public uint u32CPCommand;
            public uint u32CPStandard;
            public uint u32CPKey;
            public uint u32bCP_APSTriggerBits;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] bOEMCopyProtection;

            /// <summary>
            /// Allocates only the 256-byte array; the five uint fields keep their values.
            /// </summary>
            public void Init()
            {
                bOEMCopyProtection = new byte[256];
            }
        }

        /// <summary>
        /// bData is a fixed 130-byte buffer. The bus enum marshals as a four-byte integer.
        /// </summary>
        public struct CUII2C
        {
            public CUII2CBUS bus;
            public uint u32Dev;
            public uint u32SubAddr;
            public uint u32Flags;
            public uint u32WriteBytes;
            public uint u32ReadBytes;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 130)]
            public byte[] bData;

            public void Init()
            {
                bData = new byte[130];
            }
        }

        /// <summary>
        /// bR3R0Valid and bITContent are bools and marshal as four bytes each, while bBarInfoValid
        /// is a uint despite its prefix. barInfo holds BAR_INFO_SIZE bytes.
        /// </summary>
        public struct CUI_AVI_INFOFRAME
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint uiTypeCode;
            public uint uiVersion;
            public uint uiLength;
            public bool bR3R0Valid;
            public bool bITContent;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] barInfo;
            public uint dwDeviceID;
            public uint dwActiveFormatAspectRatio;
            public uint dwNonUniformScaling;
            public uint dwRGBYCCIndicator;
            public uint dwExtColorimetry;
            public uint dwPixelFactor;
            public uint bBarInfoValid;
            public uint dwColorimetry;
            public uint dwAspectRatio;
            public uint dwQuantRange;
            public uint dwVideoCode;
            public uint dwScanInfo;
            public uint dwFlags;

            public void Init()
            {
                barInfo = new byte[BAR_INFO_SIZE];
            }
        }

        public struct CUI_DISPLAY_PROFILE_DATA
        {
            public uint u32DisplayProfileVersion;
            public CUI_PROFILE_PREFERENCE ProfilePreference;
            public CUI_SYSTEM_CONFIG SystemConfig;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            internal CUI_COLOR_VALUES[] ColorValues;

            /// <summary>
            /// SystemConfig is reset to its default value without calling its Init, so its arrays
            /// stay null until SystemConfig.Init runs. ColorValues gets MAX_COLOR_VALUE_ARRAYSIZE
            /// entries.
            /// </summary>
            public void Init()
            {
                SystemConfig = new CUI_SYSTEM_CONFIG();
                ColorValues = new CUI_COLOR_VALUES[MAX_COLOR_VALUE_ARRAYSIZE];
                for (int index = 0; index < MAX_COLOR_VALUE_ARRAYSIZE; index++)
                {
                    // Indexing the array element calls Init on the stored struct, so each entry's
                    // colour buffer is allocated in place.
                    ColorValues[index].Init();
                }
            }
        }

        public struct CUI_MEDIA_PROFILE_DATA
        {
            public uint u32MediaProfileVersion;
            public CUI_PROFILE_PREFERENCE ProfilePreference;
            public bool IsPresetProfile;
            public CUI_MEDIA_INFO MediaInfo;

            public void Init()
            {
                MediaInfo = new CUI_MEDIA_INFO();
            }
        }

        /// <summary>
        /// uProfileName and uNewProfileName are fixed 255-element ushort buffers. bValidProfileOnly
        /// is a bool and marshals as four bytes. The display and media profiles are embedded
        /// inline, so this struct is large.
        /// </summary>
        public struct CUI_PROFILE_DATA
        {
            public CUIDriver_ERROR ErrorInfo;
            public CUI_PROFILE_CATEGORY ProfileCategory;
            public CUI_PROFILE_OPS ProfileOps;
            public bool bValidProfileOnly;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            internal ushort[] uProfileName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            internal ushort[] uNewProfileName;
            public CUI_DISPLAY_PROFILE_DATA DisplayProfile;
            public CUI_MEDIA_PROFILE_DATA MediaProfile;

            /// <summary>
            /// Resets the error header, allocates both name buffers and builds the display profile
            /// with its six initialised colour entries.
            /// </summary>
            public void Init()
            {
                ErrorInfo = new CUIDriver_ERROR();
                uProfileName = new ushort[255];
                uNewProfileName = new ushort[255];
                DisplayProfile = new CUI_DISPLAY_PROFILE_DATA();
                DisplayProfile.Init();
                MediaProfile = new CUI_MEDIA_PROFILE_DATA();
                MediaProfile.Init();
                MediaProfile = new CUI_MEDIA_PROFILE_DATA();
            }
        }

        /// <summary>
        /// bValidProfileOnly is an int here but a bool in CUI_PROFILE_DATA. Both marshal as four
        /// bytes, so their layouts agree at that field.
        /// </summary>
        internal struct CUI_QUERY_PROFILE_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal CUI_PROFILE_CATEGORY ProfileCategory;
            internal int bValidProfileOnly;

            public void Init()
            {
                ErrorInfo = new CUIDriver_ERROR();
            }
        }

        /// <summary>
        /// Value is one byte wide, unlike the four-byte bool fields elsewhere.
        /// </summary>
        public struct CUIBOOLEAN
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;
            public byte Value;
        }

        /// <summary>
        /// Carries one fixed mode plus a full CUIVIDEO_MODE_LIST inline. The struct has no Init of
        /// its own, so VidModeList.Init is called on the field to allocate the list.
        /// </summary>
        public struct CUIDEVICEMODE_WERROR
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwFlags;
            public uint dwOperatingMode;
            public uint dwPrimaryDevice;
            public uint dwSecondaryDevice;
            public uint dwThirDevice;
            public uint dwFourthDevice;
            public CUIVIDEO_MODE FixedMode;
            public CUIVIDEO_MODE_LIST VidModeList;
        }

        public struct CUIDWORD
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;
            public DWORDVALUE Item;
        }

        /// <summary>
        /// The error header that leads many structs here. ErrorOccured is one byte, so sequential
        /// layout pads three bytes before LastSystemErrorVal. ExtendedErrorBstr is kept as a raw
        /// pointer, so no string is converted, and its size follows the process bitness.
        /// </summary>
        public struct CUIDriver_ERROR
        {
            public byte ErrorOccured;
            public uint LastSystemErrorVal;
            public CUIErrorCode ExtendedError;
            public IntPtr ExtendedErrorBstr;
        }

        /// <summary>
        /// CUIERROR_MAX_ERROR sits one past the last named code, 27, so a named code c satisfies 0
        /// &lt;= c &lt; CUIERROR_MAX_ERROR.
        /// </summary>
        public enum CUIErrorCode
        {
            CUIERROR_NO_ERROR = 0,
            CUIERROR_INVALID_DRIVERNAME = 1,
            CUIERROR_INVALID_EDID = 2,
            CUIERROR_UNKNOWN_OPERATING_SYSTEM = 3,
            CUIERROR_INVALID_DDC = 4,
            CUIERROR_DRIVER_FAIL = 5,
            CUIERROR_INCORRECT_DEVICE = 6,
            CUIERROR_DRIVER_NOTSUPPORTED = 7,
            CUIERROR_INVALID_STATE = 8,
            CUIERROR_REGISTRY = 9,
            CUIERROR_UNKNOWN_GENERIC = 10,
            CUIERROR_INVALID_PARAMETER = 11,
            CUIERROR_CFG_DRV_NOT_SUPPORT = 12,
            CUIERROR_CFG_DRV_NOT_SUPPORT_PRIMARY = 13,
            CUIERROR_CFG_DRV_NOT_SUPPORT_SECONDARY = 14,
            CUIERROR_CFG_DEV_NOT_SUPPORT = 15,
            CUIERROR_CFG_DEV_NOT_SUPPORT_PRIMARY = 16,
            CUIERROR_CFG_DEV_NOT_SUPPORT_SECONDARY = 17,
            CUIERROR_CFG_DEV_NOT_SUPPORT_THIRD = 18,
            CUIERROR_CFG_DEV_NOT_SUPPORT_FOURTH = 19,
            CUIERROR_OUT_OF_MEMORY = 20,
            CUIERROR_CUSTOMMODE_INVALID_PARAMETER = 21,
            CUIERROR_EXISTING_MODE = 22,
            CUIERROR_CUSTOMMODE_EXISTING_BASIC_MODE = 23,
            CUIERROR_CUSTOMMODE_EXISTING_DETAIL_MODE = 24,
            CUIERROR_CUSTOMMODE_OUT_OF_BW_LIMIT = 25,
            CUIERROR_CUSTOMMODE_INSUFFICIENT_MEMORY = 26,
            CUIERROR_CUSTOMMODE_INVALID_LFP_RR = 27,
            CUIERROR_MAX_ERROR = 28,
        }

        public enum CUII2CBUS
        {
            DDCBUS = 0,
            I2CBUS = 1,
        }

        /// <summary>
        /// Single bits 1 to 16 that can be combined; for example i2cf_DevValid | i2cf_SubAddrValid
        /// = 6.
        /// </summary>
        public enum CUII2CFLAGS
        {
            i2cf_Init = 1,
            i2cf_DevValid = 2,
            i2cf_SubAddrValid = 4,
            i2cf_ResultsExpected = 8,
            i2cf_NoIndexing = 16,
        }

        public struct CUII2C_WERROR
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public CUII2C Value;
        }

        internal struct CUIMEMINFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32PreAllocatedSize;
            internal uint u32MaxMemorySize;
            internal uint u32UsedMemorySize;
        }

        public struct CUIROTATION
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;
            public uint dwSupportedRotations;
            public uint dwCurrentRotation;
        }

        internal struct CUIVBIOS
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32MajorVersion;
            internal uint u32MinorVersion;
        }

        /// <summary>
        /// Marshals as 20 bytes: eight for the four ushorts, eight for the two uints, two for
        /// InterlaceFlag, and two bytes of trailing padding to four-byte alignment.
        /// </summary>
        public struct CUIVIDEO_MODE
        {
            public ushort vmHzRes;
            public ushort vmVtRes;
            public ushort vmRefreshRate;
            public ushort vmPixelDepth;
            public uint dwSupportedStandard;
            public uint dwPreferredStandard;
            public ushort InterlaceFlag;
        }

        /// <summary>
        /// bForceModeAddition is a bool and marshals as four bytes. Both a basic and an advanced
        /// mode are carried inline.
        /// </summary>
        public struct CUI_ADD_CUSTOM_MODE
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public uint dwFlag;
            public bool bForceModeAddition;
            public CUI_BASIC_MODE BasicMode;
            public CUI_ADV_MODE AdvMode;
        }

        /// <summary>
        /// The bool fields bScanType, bHSyncPolarity and bVSyncPolarity each marshal as four bytes,
        /// so every field in this struct is four bytes wide.
        /// </summary>
        public struct CUI_ADV_MODE
        {
            public uint dwColor;
            public bool bScanType;
            public uint dwHActive;
            public uint dwHFrontPorch;
            public uint dwHBackPorch;
            public uint dwHSyncWidth;
            public bool bHSyncPolarity;
            public uint dwHScanRate;
            public uint dwVActive;
            public uint dwVFrontPorch;
            public uint dwVBackPorch;
            public uint dwVSyncWidth;
            public bool bVSyncPolarity;
            public uint dwVScanRate;
        }

        /// <summary>
        /// The four bool flags marshal as four bytes each. customScalingX and customScalingY are
        /// inline 20-byte CUI_CUSTOM_SCALING blocks.
        /// </summary>
        public struct CUI_ASPECT_OPTIONS
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwPrimaryDevice;
            public uint dwSecondaryDevice;
            public uint dwThirdDevice;
            public uint dwFourthDevice;
            public uint dwOperatingMode;
            public bool bIsSecondaryDevice;
            public bool bIsThirdDevice;
            public bool bIsFourthDevice;
            public bool bIsPrimary;
            public uint u32DeviceID;
            public CUIVIDEO_MODE mode;
            public uint dwCurrentAspectOption;
            public uint dwSupportedAspectOption;
            public uint dwPreferredAspectOption;
            public uint dwCurrentMediaCompensation;
            public uint dwMediaCompensationCaps;
            public CUI_CUSTOM_SCALING customScalingX;
            public CUI_CUSTOM_SCALING customScalingY;
        }

        /// <summary>
        /// bOperation is an int while the four following b fields are bools; both kinds marshal as
        /// four bytes.
        /// </summary>
        internal struct CUI_AUDIO_FEATURE_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal int bOperation;
            internal uint u32AudioCofigType;
            internal uint u32NumAudioDisplays;
            internal uint u32ImpOrdinal;
            internal bool bAudioWtVideo;
            internal bool bAudioSupport;
            internal bool bAudioWOVideoSupport;
            internal bool bAudioWOVideoDefault;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            internal uint[] u32AudioDisplayinTopology;

            /// <summary>
            /// Allocates the three-element topology array; every other field is left unchanged.
            /// </summary>
            internal void Init()
            {
                u32AudioDisplayinTopology = new uint[3];
            }
        }

        public struct CUI_BASIC_MODE
        {
            public uint dwColor;
            public bool bScanType;
            public uint dwRR;
            public uint dwHActive;
            public uint dwVActive;
            public uint dwTimingAlgo;
            public uint dwUnderscan;
        }

        internal struct CUI_COLORIMETRY_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32DisplayUID;
            internal int bEnablePreference;
            internal CUI_COLORIMETRY_SUPPORTED eColorimetry;
            internal CUI_MEDIA_SOURCE_HDMI_GBD MediaSourceHDMIGBD;
        }

        /// <summary>
        /// SUPPORTS_TOTAL_VALUE equals the number of members before it, 0 to 2.
        /// </summary>
        internal enum CUI_COLORIMETRY_SUPPORTED
        {
            SUPPORTS_NONE = 0,
            SUPPORTS_YCbCr = 1,
            SUPPORTS_xvYCC = 2,
            SUPPORTS_TOTAL_VALUE = 3,
        }

        internal struct CUI_COLOR_DEFAULT
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal int iBrightnessDefault;
            internal int iContrastDefault;
            internal int iGammaDefault;
        }

        public struct CUI_CONNECTOR_INFO
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public uint dwSupportedConnector;
            public uint dwAttachedConnector;
            public uint dwActiveConnector;
            public uint dwDeviceInfo;
        }

        /// <summary>
        /// DESKTOP_AND_VIDEO is DESKTOP | VIDEO (1 | 2 = 3), and TOTAL_CSC_FLAGS counts the four
        /// values 0 to 3.
        /// </summary>
        public enum CUI_CSC_CUSTOM_FLAG_EN
        {
            UNKNOWN = 0,
            DESKTOP = 1,
            VIDEO = 2,
            DESKTOP_AND_VIDEO = 3,
            TOTAL_CSC_FLAGS = 4,
        }

        public struct CUI_CUSTOM_MODE_TIMING
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public uint dwFlag;
            public CUI_BASIC_MODE BasicMode;
            public CUI_ADV_MODE AdvMode;
        }

        private enum CUI_CUSTOM_MODE_TIMING_STD
        {
            CUI_GTF_STD = 0,
            CUI_CVT_STD = 1,
            CUI_CVT_RB_STD = 2,
            CUI_CE_861_B = 3,
            CUI_CE_861_D = 4,
        }

        public struct CUI_CUSTOM_SCALING
        {
            public uint dwCustomActionMax;
            public uint dwCustomActionMin;
            public uint dwCustomActionCurrent;
            public uint dwCustomStep;
            public uint dwCustomDefault;
        }

        public struct CUI_D3D_Info
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint lBasicVal;
            public uint lBasicDef;
            public uint lVertexProcessingVal;
            public uint lVertexProcessingDef;
            public uint lTextureQualityVal;
            public uint lTextureQualityDef;
            public uint lAnisotropicVal;
            public uint lAnisotropicDef;
            public uint lVSyncVal;
            public uint lVSyncDef;
        }

        public struct CUI_DDCROTATION_OPTIONS
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwIsDDCRotationSupported;
            public uint dwIs90270RotationSupported;
            public uint dwIsFeatureEnable;
            public uint dwPrimaryDevice;
            public uint dwSecondaryDevice;
            public uint dwThirdDevice;
            public uint dwFourthDevice;
            public uint dwPrimaryRotationAngle;
            public uint dwSecondaryRotationAngle;
            public uint dwThirdRotationAngle;
            public uint dwFourthRotationAngle;
            public uint dwPrimaryRotationCaps;
            public uint dwSecondaryRotationCaps;
            public uint dwThirdRotationCaps;
            public uint dwFourthRotationCaps;
        }

        public struct CUI_DETECT_DEVICE
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwFlags;
            public uint dwAttachedDevices;
            public uint dwPriDev;
            public uint dwSecDev;
        }

        public struct CUI_DEVICE_INFO
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public bool bIsHDMIDevice;
            public bool bIsCEDevice;
            public bool bIsDisplayLinkDevice;
            public bool bIsDPDevice;
            public bool bIsAudioSupportedDevice;
            public bool bIsXVYCCSupportedDevice;
            public CUIVIDEO_MODE NativeMode;
        }

        internal enum DisplayParametersSupportedFlags : uint
        {
            DISPLAY_PARAM_SUPPORTED_HEIGHT_WIDTH = CUI_DEVICE_PARAMETERS_DISPLAY,
        }

        /// <summary>
        /// ptViewPort is private, and so are POINT's fields, so the viewport cannot be read or set
        /// from outside these structs, yet it is still marshalled.
        /// </summary>
        public struct CUI_DEVICE_PARAMETERS
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public uint u32Flags;
            public uint u32nPhysicalWidth;
            public uint u32nPhysicalHeight;
            public uint u32nDisplayWidth;
            public uint u32nDisplayHeight;
            public int bScalingEnabled;
            private POINT ptViewPort;
        }

        /// <summary>
        /// bIsHDTV marshals as four bytes. Resolution is an inline 20-byte CUIVIDEO_MODE, followed
        /// by four signed edge values.
        /// </summary>
        public struct CUI_DISPLAY_CONFIG
        {
            public bool bIsHDTV;
            public uint dwDisplayDev;
            public uint dwTvStandard;
            public uint dwFlags;
            public uint dwTvFormat;
            public uint dwAvbStandard;
            public uint dwOverScanX;
            public uint dwOverScanY;
            public CUIVIDEO_MODE Resolution;
            public int iLeft;
            public int iRight;
            public int iTop;
            public int iBottom;
        }

        /// <summary>
        /// Five uints per control. The TV control structs repeat this block inline, once for each
        /// control they list.
        /// </summary>
        public struct CUI_EXTV_DATA
        {
            public uint u32Value;
            public uint u32Default;
            public uint u32Min;
            public uint u32Max;
            public uint u32Step;
        }

        public struct CUI_EXT_TV_CONTROL_DATA
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public uint u32Flags;
            public CUI_EXTV_DATA Sharpness;
            public CUI_EXTV_DATA AdaptiveFlicker;
            public CUI_EXTV_DATA TwoDFlicker;
            public CUI_EXTV_DATA Saturation;
            public CUI_EXTV_DATA Hue;
            public CUI_EXTV_DATA DotCrawl;
            public CUI_EXTV_DATA LumaFilter;
            public CUI_EXTV_DATA ChromaFilter;
            public CUI_EXTV_DATA DACModeRGB;
            public CUI_EXTV_DATA DACModeYC;
            public CUI_EXTV_DATA DACModeComposite;
            public CUI_EXTV_DATA DACModeHDTV;
            public CUI_EXTV_DATA DACModeHDRGB;
            public CUI_EXTV_DATA DACModeComponent;
        }

        internal struct CUI_FEATURE_SUPPORT_ARGS
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32FeatureSupport;
            internal uint u32Reserved1;
        }

        internal enum CUI_GRAPHICS_FAMILY
        {
            CHIPSET_FAMILY_UNKNOWN = 0,
            CHIPSET_FAMILY_ALMADOR_M = 1,
            CHIPSET_FAMILY_BROOKDALE_G = 2,
            CHIPSET_FAMILY_MONTARAG_M = 3,
            CHIPSET_FAMILY_SPRINGDALE_G = 4,
            CHIPSET_FAMILY_GRANTSDALE_G = 5,
            CHIPSET_FAMILY_ALVISO_G = 6,
            CHIPSET_FAMILY_LAKEPORT_G = 7,
            CHIPSET_FAMILY_CALISTOGA_G = 8,
            CHIPSET_FAMILY_BROADWATER_G = 9,
            CHIPSET_FAMILY_CRESTLINE_G = 10,
            CHIPSET_FAMILY_BEARLAKE_B = 11,
            CHIPSET_FAMILY_CANTIGA = 12,
            CHIPSET_FAMILY_EAGLELAKE = 13,
            CHIPSET_FAMILY_IRONLAKE_DESKTOP = 14,
            CHIPSET_FAMILY_IRONLAKE_MOBILE = 15,
            CHIPSET_FAMILY_GT_DESKTOP = 16,
            CHIPSET_FAMILY_GT_MOBILE = 17,
            CHIPSET_FAMILY_IVYB_DESKTOP = 18,
            CHIPSET_FAMILY_IVYB_MOBILE = 19,
            CHIPSET_FAMILY_HSW_DESKTOP = 20,
            CHIPSET_FAMILY_HSW_MOBILE = 21,
        }

        internal struct CUI_GRAPHICS_FAMILY_NAME
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal CUI_GRAPHICS_FAMILY eFamilyName;
            internal ushort wRevision;
            internal ushort wReserved;
        }

        internal struct CUI_MBM_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32DisplayUID;
            internal int bIsFeatureSupported;
            internal int bEnableMBM;
        }

        /// <summary>
        /// Five floats, 20 bytes, giving a setting's value together with its default, range and
        /// step.
        /// </summary>
        public struct CUI_MEDIA_DATA
        {
            public float fValue;
            public float fDefault;
            public float fMin;
            public float fMax;
            public float fStep;
        }

        /// <summary>
        /// Holds the four video groups inline. Each group begins with bProcess and u32Supported.
        /// </summary>
        public struct CUI_MEDIA_INFO
        {
            public CUIDriver_ERROR ErrorInfo;
            public videoQuality Quality;
            public videoColor Color;
            public videoScaling Scaling;
            public videoGamut Gamut;
        }

        /// <summary>
        /// CUI_NUM_OF_PWR_USER_PLANS counts the five members 0 to 4 before it.
        /// </summary>
        internal enum CUI_POWER_PLAN
        {
            CUIPWR_PLAN_GET_CURRENT = 0,
            CUIPWR_PLAN_BEST_POWER_SAVINGS = 1,
            CUIPWR_PLAN_BETTER_POWER_SAVINGS = 2,
            CUIPWR_PLAN_GOOD_POWER_SAVINGS = 3,
            CUIPWR_PLAN_CUSTOM = 4,
            CUI_NUM_OF_PWR_USER_PLANS = 5,
        }

        public enum CUI_PROFILE_CATEGORY
        {
            CUI_DISPLAY_PROFILE = 0,
            CUI_MEDIA_PROFILE = 1,
        }

        /// <summary>
        /// Each array marshals as a SAFEARRAY of BSTRs, so its length travels with the data instead
        /// of being fixed by SizeConst.
        /// </summary>
        internal struct CUI_PROFILE_NAMES
        {
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_ARRAY | VarEnum.VT_BSTR)]
            internal string[] UserProfiles;
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_ARRAY | VarEnum.VT_BSTR)]
            internal string[] SystemProfiles;
        }

        public enum CUI_PROFILE_OPS
        {
            CUI_SET_PROFILE = 0,
            CUI_GET_PROFILE = 1,
            CUI_RENAME_PROFILE = 2,
            CUI_DELETE_PROFILE = 3,
            CUI_EDIT_PROFILE = 4,
        }

        public enum CUI_PROFILE_PREFERENCE
        {
            CUI_SYSTEM_PROFILE = 0,
            CUI_USER_PROFILE = 1,
        }

        /// <summary>
        /// S3DCapsPerMode is fixed at 20 entries, matching CUI_MAX_S3D_MODES. bSupportsS3DLRFrames
        /// marshals as four bytes.
        /// </summary>
        public struct CUI_S3D_CAPS
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceUID;
            public bool bSupportsS3DLRFrames;
            public uint ulNumEntries;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public CUI_S3D_MODE_CAPS[] S3DCapsPerMode;
            public CUI_S3D_FORMAT eCurrentS3DFormat;
        }

        /// <summary>
        /// Values 0 to 8 are consecutive, and CUI_eNonS3D stands apart at 63, so a range check on 0
        /// to 8 excludes it.
        /// </summary>
        public enum CUI_S3D_FORMAT
        {
            CUI_eS3DFramePacking = 0,
            CUI_eS3DFieldAlternative = 1,
            CUI_eS3DLineAlternative = 2,
            CUI_eS3DSideBySideFull = 3,
            CUI_eS3DLDepth = 4,
            CUI_eS3DLDepthGraphicsGraphicsDeptch = 5,
            CUI_eS3DTopBottom = 6,
            CUI_eS3DSideBySideHalfHorizSubSampling = 7,
            CUI_eS3DSideBySideHalfQuincunxSubSampling = 8,
            CUI_eNonS3D = 63,
        }

        /// <summary>
        /// ucBPP is a single byte followed by a four-byte bool, so the layout pads three bytes
        /// between them.
        /// </summary>
        public struct CUI_S3D_MODE_CAPS
        {
            public uint ulResWidth;
            public uint ulResHeight;
            public uint ulRefreshRate;
            public byte ucBPP;
            public bool bInterlaced;
            public uint dwMonitorS3DFormats;
            public uint dwGFXS3DFormats;
        }

        /// <summary>
        /// Two encoder records in a row, each a u32Flags mask followed by seven values. The ulong
        /// signatures are eight-byte aligned in sequential layout, which can insert padding before
        /// them.
        /// </summary>
        internal struct CUI_SDVO_ENCODER_DATA
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32Flags1;
            internal uint u32VendorID1;
            internal uint u32DeviceID1;
            internal uint u32DeviceRevID1;
            internal uint u32DeviceSDVOVersionMinor1;
            internal uint u32DeviceSDVOVersionMajor1;
            internal uint u32SDVOFirmwareRev1;
            internal ulong u64SDVOFirmwareSignature1;
            internal uint u32Flags2;
            internal uint u32VendorID2;
            internal uint u32DeviceID2;
            internal uint u32DeviceRevID2;
            internal uint u32DeviceSDVOVersionMinor2;
            internal uint u32DeviceSDVOVersionMajor2;
            internal uint u32SDVOFirmwareRev2;
            internal ulong u64SDVOFirmwareSignature2;
        }

        internal struct CUI_STATIC_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal int bIsStaticDetectionSupported;
        }

        public struct CUI_STD_TV_CONTROL_DATA
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public uint u32Flags;
            public CUI_EXTV_DATA PositionX;
            public CUI_EXTV_DATA PositionY;
            public CUI_EXTV_DATA SizeX;
            public CUI_EXTV_DATA SizeY;
            public CUI_EXTV_DATA Brightness;
            public CUI_EXTV_DATA Contrast;
            public CUI_EXTV_DATA Flicker;
        }

        public struct CUI_VIDEO_PARAMETER_DATA
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public uint u32Flags;
            public uint u32Mode;
            public uint u32TVStandard;
            public uint u32AvailableModes;
            public uint u32AvailableTVStandard;
            public uint u32FlickerFilter;
            public uint u32OverScanX;
            public uint u32OverScanY;
            public uint u32MaxUnscaledX;
            public uint u32MaxUnscaledY;
            public uint u32PositionX;
            public uint u32PositionY;
            public uint u32Brightness;
            public uint u32Contrast;
            public CUI_VIDEO_COPYPROTECT_DATA structCopyProtect;
        }

        /// <summary>
        /// 20 bytes: the operating mode followed by four device values. CUI_TEST_CONFIG.Init
        /// allocates u32DispDev for every entry.
        /// </summary>
        public struct DEVICE_CONFIG_DATA
        {
            public uint u32OperatingMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public uint[] u32DispDev;
        }

        internal struct DRIVER_VERSIONINFO_DATA
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32Major;
            internal uint u32Minor;
        }

        public struct DWORDVALUE
        {
            public uint Value;
            public uint Min;
            public uint Max;
            public uint Default;
        }

        /// <summary>
        /// Gamma is an inline GAMMA_BUFFER, and its three ramps are allocated by calling Init on
        /// that field.
        /// </summary>
        internal struct GAMMA_BUFFER_WERRROR
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint dwDevice;
            internal GAMMA_BUFFER Gamma;
        }

        public struct POINT
        {
            private uint x;
            private uint y;
        }

        private enum ROTATION_MASK
        {
            ROTATION_MASK_90 = 1,
            ROTATION_MASK_180 = 2,
            ROTATION_MASK_270 = 4,
        }

        /// <summary>
        /// Uses the same bits as ROTATION_MASK for 90, 180 and 270, plus ROTATION_0 = 0 for no
        /// rotation, which a bit test cannot detect.
        /// </summary>
        private enum ROTATION_VALUE
        {
            ROTATION_0 = 0,
            ROTATION_90 = 1,
            ROTATION_180 = 2,
            ROTATION_270 = 4,
        }

        /// <summary>
        /// Values 1 to 4 are sequential rather than bits, so an operation is exactly one of them at
        /// a time.
        /// </summary>
        public enum VAL_ADV_CFG_MODE_OPERATION
        {
            VALIDATE_CFG = 1,
            VALIDATE_MODE = 2,
            ADVISE_CFG = 3,
            ADVISE_MODE = 4,
        }

        /// <summary>
        /// Each on/off setting is an int paired with a matching ...Def field. The ten
        /// CUI_MEDIA_DATA fields are inline 20-byte blocks.
        /// </summary>
        public struct videoColor
        {
            public int bProcess;
            public uint u32Supported;
            public int bEnableAlways;
            public int bEnableAlwaysDef;
            public int bTotalColorCorrection;
            public int bTotalColorCorrectionDef;
            public CUI_MEDIA_DATA Hue;
            public CUI_MEDIA_DATA Saturation;
            public CUI_MEDIA_DATA Contrast;
            public CUI_MEDIA_DATA Brightness;
            public CUI_MEDIA_DATA Red;
            public CUI_MEDIA_DATA Green;
            public CUI_MEDIA_DATA Blue;
            public CUI_MEDIA_DATA Yellow;
            public CUI_MEDIA_DATA Cyan;
            public CUI_MEDIA_DATA Magenta;
        }

        /// <summary>
        /// Each setting is paired with its ...Def field: two int switches and two uint levels.
        /// </summary>
        public struct videoGamut
        {
            public int bProcess;
            public uint u32Supported;
            public int bGamutCompression;
            public int bGamutCompressionDef;
            public int bGamutExpansion;
            public int bGamutExpansionDef;
            public uint uiGamutCompression;
            public uint uiGamutCompressionDef;
            public uint uiGamutExpansion;
            public uint uiGamutExpansionDef;
        }

        /// <summary>
        /// The int switches come in value and ...Def pairs, and the struct ends with four inline
        /// CUI_MEDIA_DATA blocks.
        /// </summary>
        public struct videoQuality
        {
            public int bProcess;
            public uint u32Supported;
            public int bFilmModeDetection;
            public int bEnableFMDDef;
            public int bEnableNoiseReduction;
            public int bEnableNoiseReductionDef;
            public int bEnableDenoiseAutoDetect;
            public int bEnableDenoiseAutoDetectDef;
            public int bEnableSharpness;
            public int bEnableSharpnessDef;
            public int bOptimalSharpness;
            public int bOptimalSharpnessDef;
            public int bSkinToneEnhancement;
            public int bSkinToneEnhancementDef;
            public int bAutoContrastEnhancement;
            public int bAutoContrastEnhancementDef;
            public int bImageStabilization;
            public int bImageStabilizationDef;
            public uint uiNoiseReductionType;
            public uint uiNoiseReductionTypeDef;
            public CUI_MEDIA_DATA Sharpness;
            public CUI_MEDIA_DATA DenoiseLuma;
            public CUI_MEDIA_DATA DenoiseLumaAndChroma;
            public CUI_MEDIA_DATA SkinTone;
        }

        /// <summary>
        /// One NLAS switch with its default, followed by three inline CUI_MEDIA_DATA blocks.
        /// </summary>
        public struct videoScaling
        {
            public int bProcess;
            public uint u32Supported;
            public int bEnableNLAS;
            public int bEnableNLASDef;
            public CUI_MEDIA_DATA VerticalCrop;
            public CUI_MEDIA_DATA HLinearRegion;
            public CUI_MEDIA_DATA NonLinearCrop;
        }
    }
}
