/*
 * Exposes static queries and updates for graphics adapter and per-display settings, each built on
 * at most one round trip through IgfxDev.GetDevInstance. A method creates a Utils request
 * structure, sometimes keyed by a display's U32DeviceID, boxes it as object and hands it by ref to
 * GetDeviceData or PutDeviceData. It then casts the object handed back to read the reply. No state
 * is kept between calls, so the methods can be used in any order. Getters combine the call's
 * boolean with the reply's ErrorInfo.ErrorOccured flag and write their ref outputs only on the
 * no-error path, while setters return only the PutDeviceData result. When GetDevInstance yields
 * null, every method returns false without touching its outputs.
 */
using System;

using IGFXDEVLib;
using static ServiceLibrary.Utils;


namespace ServiceLibrary
{
    //This the class providing the interface for access and modify the display properties
    public class Settings
    {
        //---------------------------------------------------------------------------------
        // Retrieves the Gfx Family Name
        //---------------------------------------------------------------------------------
        public static bool GetDisplayDriverInformation(ref GRAPHICS_FAMILY_NAME gfxFamilyName)
        {
            // Returns false when gfxFamilyName or the interface is null. Otherwise it returns the
            // GetDeviceData result, forced to false when the reply reports an error.
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();

            if ((null != gfxFamilyName) && (null != GfxDevObj)) {

                Utils.CUI_GRAPHICS_FAMILY_NAME GfxFamilyNameInfoObj = new Utils.CUI_GRAPHICS_FAMILY_NAME();
                Object objGfxFamilyNameInfoObj = GfxFamilyNameInfoObj as Object;
                status = GfxDevObj.GetDeviceData(Utils.GraphicsFamilyName, ref objGfxFamilyNameInfoObj);
                GfxFamilyNameInfoObj = (Utils.CUI_GRAPHICS_FAMILY_NAME)objGfxFamilyNameInfoObj;
                if (GfxFamilyNameInfoObj.ErrorInfo.ErrorOccured == 0) {
                    // The raw family value is cast straight to GRAPHICS_FAMILY, so a value the
                    // enum does not name still passes through as a number instead of failing.
                    gfxFamilyName.eFamilyName = (GRAPHICS_FAMILY)GfxFamilyNameInfoObj.eFamilyName;
                    gfxFamilyName.wReserved = GfxFamilyNameInfoObj.wReserved;
                    gfxFamilyName.wRevision = GfxFamilyNameInfoObj.wRevision;
                }
                else {
                    status = false;
                }
            }
            return status;
        }


        //---------------------------------------------------------------------------------
        //  Retrieves the Display Hardware information 
        //---------------------------------------------------------------------------------
        public static bool GetDisplayHWInformation(ref uint u32MajorVersion, ref uint u32MinorVersion)
        {
            // Unlike most getters here, a reply with ErrorOccured equal to 0 sets the result to
            // true even if GetDeviceData itself returned false.
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != GfxDevObj) {

                Utils.CUIVBIOS GfxVBiosVersion = new Utils.CUIVBIOS();
                Object objGfxVBiosVersion = GfxVBiosVersion as Object;
                status = GfxDevObj.GetDeviceData(Utils.VBiosVersion, ref objGfxVBiosVersion);
                GfxVBiosVersion = (Utils.CUIVBIOS)objGfxVBiosVersion;
                if (GfxVBiosVersion.ErrorInfo.ErrorOccured == 0) {
                    status = true;
                    // Both versions are written only on the no-error path; after a reported error
                    // the caller's incoming values remain.
                    u32MajorVersion = ((Utils.CUIVBIOS)objGfxVBiosVersion).u32MajorVersion;
                    u32MinorVersion = ((Utils.CUIVBIOS)objGfxVBiosVersion).u32MinorVersion;
                }
                else {
                    status = false;
                }
            }
            return status;
        }

        //--------------------------------------------------------------------------------
        //  Gets the DVMT memory info - pre allocated memory, max and available memory
        //--------------------------------------------------------------------------------
        public static bool GetDVMTInfo(ref uint u32MaxMem, ref uint u32MinMem, ref uint u32AvailableMem)
        {
            // The three outputs are written whenever the reply carries no error. A false
            // GetDeviceData with no reported error therefore still writes them, yet the method
            // returns false.
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != GfxDevObj) {

                Utils.CUIMEMINFO MemInfo = new Utils.CUIMEMINFO();
                Object objMemInfo = MemInfo as Object;
                status = GfxDevObj.GetDeviceData(Utils.MemoryInfo, ref objMemInfo);
                MemInfo = (Utils.CUIMEMINFO)objMemInfo;
                if (MemInfo.ErrorInfo.ErrorOccured == 0) {
                    u32MinMem = MemInfo.u32PreAllocatedSize;
                    u32MaxMem = MemInfo.u32MaxMemorySize;
                    u32AvailableMem = MemInfo.u32UsedMemorySize;
                }
                else {
                    status = false;
                }
            }
            return status;
        }
        //--------------------------------------------------------------------------------
        //  Gets display size to detect simulated devices
        //--------------------------------------------------------------------------------
        public static bool GetDisplaySize(CDevice device, ref uint u32Height, ref uint u32Width)
        {
            // Returns false for a null device or interface, leaving both size outputs as they
            // were.
            bool status = false;
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != device && null != GfxDevObj) {

                Utils.CUI_DEVICE_PARAMETERS DisplaySize = new Utils.CUI_DEVICE_PARAMETERS();
                // The request is keyed by this display's ID, so the reply describes only that
                // device.
                DisplaySize.u32Device = device.U32DeviceID;
                Object objDisplaySize = DisplaySize as Object;
                status = GfxDevObj.GetDeviceData(Utils.DisplayParameters, ref objDisplaySize);
                DisplaySize = (Utils.CUI_DEVICE_PARAMETERS)objDisplaySize;
                // The result follows GetDeviceData even when the height/width flag is clear, and
                // in that case both outputs keep the caller's values. For example, u32Flags of 0
                // with no error and a successful call returns true with height and width
                // unchanged, so callers should pre-set them.
                if (DisplaySize.ErrorInfo.ErrorOccured == 0) {
                    //DISPLAY_PARAM_SUPPORTED_HEIGHT_WIDTH check if the device supports the public 
                    //apis to retrieve item 
                    if ((DisplaySize.u32Flags & (uint)Utils.DisplayParametersSupportedFlags.DISPLAY_PARAM_SUPPORTED_HEIGHT_WIDTH) != 0) {
                        u32Height = DisplaySize.u32nDisplayHeight;
                        u32Width = DisplaySize.u32nDisplayWidth;
                    }
                }
                else {
                    status = false;
                }
            }
            return status;
        }
        //--------------------------------------------------------------------------------
        //  Gets the SDVO Information
        //--------------------------------------------------------------------------------
        public static bool GetSDVOInformation(ref SDVO_ENCODER_DATA sdvoEncoderData)
        {
            // The reply carries two encoder records, with suffixes 1 and 2, and each is copied
            // field by field into the caller's structure. Nothing is copied when an error is
            // reported.
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != GfxDevObj) {
                // Get SDVO Information.
                Utils.CUI_SDVO_ENCODER_DATA SDVOEncoderDataInfo = new Utils.CUI_SDVO_ENCODER_DATA();
                Object objSDVOEncoderDataInfo = SDVOEncoderDataInfo as Object;
                status = GfxDevObj.GetDeviceData(Utils.SDVOEncoder, ref objSDVOEncoderDataInfo);
                SDVOEncoderDataInfo = (Utils.CUI_SDVO_ENCODER_DATA)objSDVOEncoderDataInfo;
                // If sdvoEncoderData is a value type, the ref parameter is what makes these field
                // writes visible to the caller.
                if (SDVOEncoderDataInfo.ErrorInfo.ErrorOccured == 0) {
                    // Retrieve the SDVO Encoder data for Primary SDVO device
                    sdvoEncoderData.u32DeviceID1 = SDVOEncoderDataInfo.u32DeviceID1;
                    sdvoEncoderData.u32DeviceRevID1 = SDVOEncoderDataInfo.u32DeviceRevID1;
                    sdvoEncoderData.u32DeviceSDVOVersionMajor1 = SDVOEncoderDataInfo.u32DeviceSDVOVersionMajor1;
                    sdvoEncoderData.u32DeviceSDVOVersionMinor1 = SDVOEncoderDataInfo.u32DeviceSDVOVersionMinor1;
                    sdvoEncoderData.u32Flags1 = SDVOEncoderDataInfo.u32Flags1;
                    sdvoEncoderData.u32SDVOFirmwareRev1 = SDVOEncoderDataInfo.u32SDVOFirmwareRev1;
                    sdvoEncoderData.u32VendorID1 = SDVOEncoderDataInfo.u32VendorID1;
                    sdvoEncoderData.u64SDVOFirmwareSignature1 = SDVOEncoderDataInfo.u64SDVOFirmwareSignature1;
                    // Retrieve the SDVO Encoder data for Secondary SDVO device
                    sdvoEncoderData.u32DeviceID2 = SDVOEncoderDataInfo.u32DeviceID2;
                    sdvoEncoderData.u32DeviceRevID2 = SDVOEncoderDataInfo.u32DeviceRevID2;
                    sdvoEncoderData.u32DeviceSDVOVersionMajor2 = SDVOEncoderDataInfo.u32DeviceSDVOVersionMajor2;
                    sdvoEncoderData.u32DeviceSDVOVersionMinor2 = SDVOEncoderDataInfo.u32DeviceSDVOVersionMinor2;
                    sdvoEncoderData.u32Flags2 = SDVOEncoderDataInfo.u32Flags2;
                    sdvoEncoderData.u32SDVOFirmwareRev2 = SDVOEncoderDataInfo.u32SDVOFirmwareRev2;
                    sdvoEncoderData.u32VendorID2 = SDVOEncoderDataInfo.u32VendorID2;
                    sdvoEncoderData.u64SDVOFirmwareSignature2 = SDVOEncoderDataInfo.u64SDVOFirmwareSignature2;
                }
                else {
                    status = false;
                }
            }
            return status;
        }
        //--------------------------------------------------------------------------------
        //  Gets the feature support list
        //--------------------------------------------------------------------------------
        public static bool GetFeatureSupportList(ref uint u32FeatureSupport)
        {
            // Like GetDisplayHWInformation, a reply with no error forces the result to true
            // whatever GetDeviceData returned, and u32FeatureSupport is written only in that case.
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != GfxDevObj) {

                Utils.CUI_FEATURE_SUPPORT_ARGS IgfxFeatureSupport = new Utils.CUI_FEATURE_SUPPORT_ARGS();
                Object objIgfxFeatureSupport = IgfxFeatureSupport as Object;
                status = GfxDevObj.GetDeviceData(Utils.FeatureSupport, ref objIgfxFeatureSupport);
                IgfxFeatureSupport = (Utils.CUI_FEATURE_SUPPORT_ARGS)objIgfxFeatureSupport;
                if (IgfxFeatureSupport.ErrorInfo.ErrorOccured == 0) {
                    u32FeatureSupport = IgfxFeatureSupport.u32FeatureSupport;
                    status = true;
                }
                else {
                    status = false;
                }
            }
            return status;
        }
        //--------------------------------------------------------------------------------
        //  Gets the driver version information.
        //--------------------------------------------------------------------------------
        static public bool GetDriverVersion(ref uint u32Major, ref uint u32Minor)
        {
            // On a reported error, both version outputs keep their incoming values and false is
            // returned. Otherwise the GetDeviceData result is passed through.
            bool status = false;
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance(); ;
            if (null != GfxDevObj) {
                Utils.DRIVER_VERSIONINFO_DATA DisplayDriverVersionInfo = new Utils.DRIVER_VERSIONINFO_DATA();

                Object objDisplayDriverVersionInfo = DisplayDriverVersionInfo as Object;

                status = GfxDevObj.GetDeviceData(Utils.DriverVersionInfo, ref objDisplayDriverVersionInfo);
                DisplayDriverVersionInfo = (Utils.DRIVER_VERSIONINFO_DATA)objDisplayDriverVersionInfo;
                if (DisplayDriverVersionInfo.ErrorInfo.ErrorOccured == 0) {
                    u32Major = DisplayDriverVersionInfo.u32Major;
                    u32Minor = DisplayDriverVersionInfo.u32Minor;
                }
                else {
                    status = false;
                }
            }
            return status;
        }

        //---------------------------------------------------------------------------------
        // Gets the driver registry key value
        //---------------------------------------------------------------------------------
        static public bool GetDriverRegDWORD(string sEntry, ref uint u32Value, int u32Displaynumber)
        {
            // u32Value is both input and output. Its incoming value is placed in the request and
            // is replaced by the driver's value only when the reply reports no error.
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != GfxDevObj) {

                Utils.CUI_DRIVER_REG_DWORD dwValue = new Utils.CUI_DRIVER_REG_DWORD();
                dwValue.Init();
                dwValue.u32DisplayNumber = u32Displaynumber;// device Display number or Index number
                dwValue.u32Value = u32Value;
                // sEntry must not be null. u16Entry must also hold at least sEntry.Length + 1
                // chars, because the loop copies each char and the terminating 0 goes at index
                // Length. For example, a 5-char name fills indices 0 to 4 and ends with 0 at index
                // 5.
                char[] strSplit = sEntry.ToCharArray();
                int i = 0;
                for (; i < strSplit.GetLength(0); i++) {
                    dwValue.u16Entry[i] = (char)strSplit[i];
                }
                dwValue.u16Entry[i] = (char)0;
                Object objdwValueInfo = dwValue as Object;
                status =
                    GfxDevObj.GetDeviceData
                                (Utils.DriverRegDWORD,
                                 ref objdwValueInfo);
                // Is the function called successful?
                if (((Utils.CUI_DRIVER_REG_DWORD)objdwValueInfo).ErrorInfo.ErrorOccured == 0) {
                    // Retrieve the driver reg dword value information
                    u32Value = ((Utils.CUI_DRIVER_REG_DWORD)objdwValueInfo).u32Value;
                }
                else {
                    status = false;
                }
            }
            return status;
        }
        //---------------------------------------------------------------------------------
        //  Sets the driver registry key value
        //---------------------------------------------------------------------------------
        static public bool SetDriverRegDWORD(string sEntry, uint u32Value, int u32DisplayNumber)
        {
            // Returns the PutDeviceData result directly; the reply's ErrorInfo is not read on this
            // path.
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != GfxDevObj) {

                Utils.CUI_DRIVER_REG_DWORD dwValue = new Utils.CUI_DRIVER_REG_DWORD();
                dwValue.Init();
                dwValue.u32Value = u32Value;// value to be set
                dwValue.u32DisplayNumber = u32DisplayNumber;// device Display number or Index number
                // Builds the entry name the same way as GetDriverRegDWORD: the chars are copied
                // one by one and terminated with 0 at index sEntry.Length, so the same length
                // limit applies.
                char[] strSplit = sEntry.ToCharArray();
                int i = 0;
                for (; i < strSplit.GetLength(0); i++) {
                    dwValue.u16Entry[i] = (char)strSplit[i];
                }

                dwValue.u16Entry[i] = (char)0;
                Object objdwValueInfo = dwValue as Object;
                status =
                          GfxDevObj.PutDeviceData
                                        (Utils.DriverRegDWORD,
                                         ref objdwValueInfo);
            }
            return status;
        }
        //---------------------------------------------------------------------------------
        // Gets the static detection support state
        //---------------------------------------------------------------------------------
        static public bool GetStaticDetection(ref bool bStaticDetection)
        {
            // bStaticDetection is written only when the reply reports no error. Otherwise the
            // method returns false and the caller's value stays.
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (GfxDevObj != null) {

                Utils.CUI_STATIC_INFO pStaticInfo = new Utils.CUI_STATIC_INFO();

                Object objStaticDetection = pStaticInfo as Object;
                status =
                    GfxDevObj.GetDeviceData
                                (Utils.StaticDetection,
                                 ref objStaticDetection);
                // Is the function called successful?
                if (((Utils.CUI_STATIC_INFO)objStaticDetection).ErrorInfo.ErrorOccured == 0) {
                    // Retrieve the static detection information
                    if (((Utils.CUI_STATIC_INFO)objStaticDetection).bIsStaticDetectionSupported == 1)
                        bStaticDetection = true;
                    else
                        bStaticDetection = false;
                }
                else {
                    status = false;
                }
            }
            return status;
        }
        //--------------------------------------------------------------------------------
        // Gets the mode colorimetry support and colorimetry preference
        //--------------------------------------------------------------------------------
        static public bool GetCOLORIMETRYInfo(CDevice curDevice, ref CheckBoxFeature colorimetry, ref uint colorimetryType)
        {
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            // Returns false for a null device or interface, leaving colorimetry and
            // colorimetryType unchanged.
            if ((null != curDevice) && (null != GfxDevObj)) {

                Utils.CUI_COLORIMETRY_INFO pcolorInfo = new Utils.CUI_COLORIMETRY_INFO();
                pcolorInfo.u32DisplayUID = curDevice.U32DeviceID;
                Object objDeviceInfo = pcolorInfo as Object;
                status = GfxDevObj.GetDeviceData(Utils.COLORIMETRY_INFO_GUI, ref objDeviceInfo);
                pcolorInfo = (Utils.CUI_COLORIMETRY_INFO)objDeviceInfo;
                if (pcolorInfo.ErrorInfo.ErrorOccured == 0) {
                    // Restore colorimetry default
                    colorimetry.bEnabled = false;
                    colorimetry.bSupported = false;
                    // Only a preference of exactly 1 counts as enabled.
                    colorimetry.bEnabled = (1 == pcolorInfo.bEnablePreference) ? true : false;

                    // colorimetryType becomes 1 for xvYCC and 2 for YCbCr. For any other reported
                    // value it keeps the caller's value while bSupported stays false.
                    if (Utils.CUI_COLORIMETRY_SUPPORTED.SUPPORTS_xvYCC == pcolorInfo.eColorimetry) {
                        colorimetryType = 1;
                        colorimetry.bSupported = true;
                    }
                    else if (Utils.CUI_COLORIMETRY_SUPPORTED.SUPPORTS_YCbCr == pcolorInfo.eColorimetry) {
                        colorimetryType = 2;
                        colorimetry.bSupported = true;
                    }
                }
                else {
                    status = false;
                }
            }
            return status;
        }
        //--------------------------------------------------------------------------------
        //  Sets the colorimetry type and colorimetry preference
        //--------------------------------------------------------------------------------
        static public bool SetCOLORIMETRYInfo(CDevice curDevice, bool isXvycc, ref CheckBoxFeature colorimetry)
        {
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if ((null != GfxDevObj) && (null != curDevice)) {

                Utils.CUI_COLORIMETRY_INFO pAllInfo = new Utils.CUI_COLORIMETRY_INFO();
                pAllInfo.u32DisplayUID = curDevice.U32DeviceID;
                // The xvYCC request also initialises MediaSourceHDMIGBD and zeroes its Size and
                // Version. The YCbCr request leaves that member as constructed.
                if (true == isXvycc) {
                    pAllInfo.eColorimetry = Utils.CUI_COLORIMETRY_SUPPORTED.SUPPORTS_xvYCC;
                    pAllInfo.MediaSourceHDMIGBD.Init();
                    pAllInfo.MediaSourceHDMIGBD.Size = 0;
                    pAllInfo.MediaSourceHDMIGBD.Version = 0;
                }
                else {
                    pAllInfo.eColorimetry = Utils.CUI_COLORIMETRY_SUPPORTED.SUPPORTS_YCbCr;
                }
                // bEnablePreference becomes 1 or 0 from colorimetry.bEnabled. colorimetry is only
                // read here, even though it is passed by ref.
                pAllInfo.bEnablePreference = (true == colorimetry.bEnabled) ? 1 : 0;
                Object objDeviceInfo = pAllInfo as Object;
                status = GfxDevObj.PutDeviceData(Utils.COLORIMETRY_INFO_GUI, ref objDeviceInfo);
            }
            return status;
        }

        //----------------------------------------------------------------------
        // Gets the MBM information
        //----------------------------------------------------------------------
        static public bool GetMBMInfo(CDevice curDevice, ref CheckBoxFeature MBM)
        {
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            // Only devices for which IsLFP returns true are queried. For any other device the
            // method returns false and MBM keeps its values.
            if (GfxDevObj != null && curDevice != null && curDevice.IsLFP()) {
                Utils.CUI_MBM_INFO pAllInfo = new Utils.CUI_MBM_INFO();
                pAllInfo.u32DisplayUID = curDevice.U32DeviceID;

                Object objDeviceInfo = pAllInfo as Object;
                status = GfxDevObj.GetDeviceData(Utils.MBMInfo, ref objDeviceInfo);

                pAllInfo = (Utils.CUI_MBM_INFO)objDeviceInfo;
                // Both the call result and the reply's error flag must be good before MBM is
                // touched, which is stricter than most getters here.
                if (status == true && pAllInfo.ErrorInfo.ErrorOccured == 0) {
                    //reset the CheckBoxFeature MBM to initial state first
                    MBM.bEnabled = false;
                    MBM.bSupported = false;

                    MBM.bSupported = (1 == pAllInfo.bIsFeatureSupported) ? true : false;
                    MBM.bEnabled = (1 == pAllInfo.bEnableMBM) ? true : false;
                }
            }
            return status;
        }

        //---------------------------------------------------------------------
        // Enable or Disable the MBM feature
        //---------------------------------------------------------------------
        static public bool SetMBMInfo(CDevice curDevice, ref CheckBoxFeature MBM)
        {
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            // Unlike GetMBMInfo, this path has no IsLFP check, so the request is sent for any
            // non-null device.
            if (GfxDevObj != null && curDevice != null) {
                // The request sets only the display ID and bEnableMBM, as 1 or 0. Other fields
                // stay at their defaults, and the reply is not read.
                Object objDeviceInfo = new Utils.CUI_MBM_INFO() { u32DisplayUID = curDevice.U32DeviceID, bEnableMBM = (true == MBM.bEnabled) ? (byte)1 : (byte)0 };
                status = GfxDevObj.PutDeviceData(Utils.MBMInfo, ref objDeviceInfo);
            }
            return status;
        }
        //---------------------------------------------------------------------
        // Get the BrandName Information 
        //---------------------------------------------------------------------
        static public bool GetBrandNameInfo(ref string strBrandName, ref string stradapterName)
        {
            bool status = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != GfxDevObj) {

                Utils.CPU_INFO cpuInfo = new Utils.CPU_INFO();
                cpuInfo.Init();
                Object objcpuInfo = cpuInfo as Object;
                status =
                    GfxDevObj.GetDeviceData
                                (Utils.CPUNameInfo,
                                 ref objcpuInfo);
                cpuInfo = (Utils.CPU_INFO)objcpuInfo;

                // Both outputs are written only when the call succeeded and no error was reported.
                // Otherwise false is returned and the caller's strings remain.
                if (status == true && cpuInfo.ErrorInfo.ErrorOccured == 0) {
                    // The adapter name is copied into a buffer of CUSTLEN_DESC_STRING chars.
                    // u16AdapterType must not be longer than that, or the copy throws
                    // IndexOutOfRangeException.
                    char[] utf16AdpterType = new char[(int)Utils.Constants.CUSTLEN_DESC_STRING];
                    int j;
                    for (j = 0; j < cpuInfo.u16AdapterType.Length; j++) {
                        utf16AdpterType[j] = (char)cpuInfo.u16AdapterType[j];
                    }

                    // Temp holds the whole buffer, trailing 0 chars included, so it must be cut at
                    // the terminator below.
                    string Temp = new System.String(utf16AdpterType);

                    char[] strAdapterType = new char[(int)Utils.Constants.CUSTLEN_DESC_STRING];
                    int nameLength = utf16AdpterType.GetLength(0);
                    // k stops at the first 0 char, or at the buffer length when there is none. For
                    // example, a buffer starting with A, B and then 0 gives k = 2 and a two-char
                    // adapter name.
                    int k = 0;
                    for (; k < nameLength; k++) {
                        strAdapterType[k] = (char)utf16AdpterType[k];
                        if (utf16AdpterType[k] == (char)0) {
                            break;
                        }
                    }

                    int len = k;
                    stradapterName = Temp.Substring(0, len);

                    // CPU identifiers from Utils.Constants map to fixed brand strings. Any other
                    // identifier yields an empty brand while the method still returns true.
                    switch (cpuInfo.ulCPUID) {
                        case (uint)Utils.Constants.INTEL_CORE_i3:
                            strBrandName = "Core i3";
                            break;

                        case (uint)Utils.Constants.INTEL_CORE_i5:
                            strBrandName = "Core i5";
                            break;


                        case (uint)Utils.Constants.INTEL_CORE_i7:
                            strBrandName = "Core i7";
                            break;

                        case (uint)Utils.Constants.INTEL_PENTIUM:
                            strBrandName = "Pentium";
                            break;

                        case (uint)Utils.Constants.INTEL_CELERON:
                            strBrandName = "Celeron";
                            break;

                        default:
                            strBrandName = System.String.Empty;
                            break;
                    }
                }
                else {
                    status = false;
                }
            }
            return status;
        }
    }
}
