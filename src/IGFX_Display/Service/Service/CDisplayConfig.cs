/*
 * Translates between the service's own display-configuration objects and the driver structures
 * exchanged through IgfxDev, and holds those objects as nested types. Each public query or set
 * method gets the shared instance from IgfxDev.GetDevInstance, fills a Utils or CUI_ argument
 * struct from the caller's object, and passes it by ref, often boxed, to GetDeviceData,
 * PutDeviceData or a dedicated call. It then copies the reply back into the same caller object.
 * Operating modes cross the boundary through a pair of private translators that map view type plus
 * active-device count to a single driver code and back. Most driver-calling methods catch every
 * exception and report failure as false or zero rather than throwing. The nested classes carry
 * modes, topologies, custom timings and the available-configuration tree, with their own compare,
 * search and repair logic.
 */
namespace ServiceLibrary
{
	using System;
    using System.Collections.Generic;
    using IGFXDEVLib;
    using Microsoft.Win32;
    using System.Runtime.Serialization;
    using System.IO;

	/// <summary>
	/// CDisplayConfig holds all the views and view collection information.
	/// </summary>
    public class CDisplayConfig
    {      
        /// <summary>
        /// Total number of ACTIVE displays supported.
        /// </summary>
        public const uint MAX_ACTIVE_DISPLAYS = 4;       

        /// <summary>
        /// Holds no instance fields; every method fetches the device through IgfxDev.GetDevInstance
        /// on each call, so nothing has to be set up before the first call.
        /// </summary>
        public CDisplayConfig()
        {
        }

        /// <summary>
        /// Asks the driver to validate the topology and, if it is not valid, takes over the advised modes.
        /// </summary>
        /// <param name="ValTopology">Topology to be validated.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool AdviceMode(ref CTopology ValTopology)
        {
            // Two-step exchange with the driver. A validate request goes first, and only when the
            // driver rejects the topology is a second request sent with the advise operation. The
            // modes from that reply overwrite the caller's path modes. A null device instance
            // returns false without touching ValTopology.
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if (igfxDev != null)
            {
                try
                {
                    // Only op mode, path count and per-path source, target and ordinal are filled
                    // in this request; unlike ValidateMode, no mode fields are sent.
                    CUI_VAL_ADV_CFG_MODE_ARGS InArgs = new CUI_VAL_ADV_CFG_MODE_ARGS();
                    // Writes straight into the struct field through ref. For an op mode the
                    // translator does not map, the field keeps the value the new struct started
                    // with.
                    TranslateViewOpModetoCOMOpMode(ValTopology.OpMode, ref InArgs.systemTopology.dwOpMode);
                    InArgs.systemTopology.dwNumOfPaths = ValTopology.U32NumOfPaths;
                    // The array is sized from U32NumOfPaths, so PathInfo must hold at least that
                    // many entries; otherwise the indexing below throws and the method returns
                    // false.
                    InArgs.systemTopology.pSafePathInfo = new CUI_PATH_INFO[ValTopology.U32NumOfPaths];

                    for (int pathIndex = 0; pathIndex < InArgs.systemTopology.dwNumOfPaths; pathIndex++)
                    {
                        InArgs.systemTopology.pSafePathInfo[pathIndex].dwSourceId = ValTopology.PathInfo[pathIndex].U32SourceID;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].dwTargetId = ValTopology.PathInfo[pathIndex].TargetDevice.U32DeviceID;
                        // The cast maps Imp_Ordinal to the driver enum by integer value, so both
                        // enums must keep the same numbering.
                        InArgs.systemTopology.pSafePathInfo[pathIndex].eImpOrdinal = (CUI_IMP_ORDINAL)ValTopology.PathInfo[pathIndex].EImpOrdinal;
                    }

                    InArgs.operation = CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VALIDATE_CONFIG;
                    CUI_VAL_ADV_CFG_MODE_ARGS OutArgs = new CUI_VAL_ADV_CFG_MODE_ARGS();

                    // The same InArgs object is reused for the second call; only its operation
                    // field changes between the two requests.
                    bool bIsValid = igfxDev.ValidateOrAdviseCfgModeArgs(Utils.ValidateAdviseArgs, InArgs, ref OutArgs);

                    if (!bIsValid)
                    {
                        // The advise call's own result is not checked; whatever OutArgs holds
                        // afterwards is copied back into the topology.
                        InArgs.operation = CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VAL_ADV_CFG_MODE_ADVISE_SUP_MODES;
                        igfxDev.ValidateOrAdviseCfgModeArgs(Utils.ValidateAdviseArgs, InArgs, ref OutArgs);

                        // The loop bound comes from the driver's reply, not from ValTopology. A
                        // reply with more paths than PathInfo holds throws, and the method then
                        // returns false.
                        for (int pathIndex = 0; pathIndex < OutArgs.systemTopology.dwNumOfPaths; pathIndex++)
                        {
                            // CThreePipe_CMode is a class, so PathMode refers into the caller's
                            // topology and the assignments below change it in place. Interlace and
                            // preferred compensation are not copied back.
                            CThreePipe_CMode PathMode = ValTopology.PathInfo[pathIndex].currentMode;
                            PathMode.U16HzRes = OutArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceX;
                            PathMode.U16VtRes = OutArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceY;
                            PathMode.U16RefreshRate = OutArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRefreshRate;
                            PathMode.U16PixelDepth = OutArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wColorBPP;
                            PathMode.U16Rotation = OutArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRotation;
                            PathMode.compensationArgs.U16Compensation = OutArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCompensation;
                            PathMode.compensationArgs.U16CustomX = OutArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomX;
                            PathMode.compensationArgs.U16CustomY = OutArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomY;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception, including an index past the end of PathInfo, becomes false.
                    return false;
                }

                // True means the exchange completed, not that the topology was valid. A rejected
                // topology that received advised modes also returns true.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks the driver to validate the requested topology.
        /// </summary>
        /// <param name="ValArgs">Requested topology, receives the validation errors.</param>
        /// <returns>TRUE if the topology is valid.</returns>
        public bool ValidateMode(ref CThreePipe_CValidateAdviceConfigModeArgs ValArgs)
        {
            // Starts false, so a missing device or any exception reports the topology as not
            // valid.
            bool retVal = false;
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if (igfxDev != null)
            {
                try
                {
                    // Unlike AdviceMode, the full current mode of each path is sent: scan order,
                    // rotation, colour depth and compensation included.
                    CTopology ReqTopology = ValArgs.reqTopology;
                    CUI_VAL_ADV_CFG_MODE_ARGS InArgs = new CUI_VAL_ADV_CFG_MODE_ARGS();
                    TranslateViewOpModetoCOMOpMode(ReqTopology.OpMode, ref InArgs.systemTopology.dwOpMode);
                    InArgs.systemTopology.dwNumOfPaths = ReqTopology.U32NumOfPaths;
                    InArgs.systemTopology.pSafePathInfo = new CUI_PATH_INFO[ReqTopology.U32NumOfPaths];

                    for (int pathIndex = 0; pathIndex < InArgs.systemTopology.dwNumOfPaths; pathIndex++)
                    {
                        CThreePipe_CMode PathMode = ReqTopology.PathInfo[pathIndex].currentMode;

                        InArgs.systemTopology.pSafePathInfo[pathIndex].dwSourceId = ReqTopology.PathInfo[pathIndex].U32SourceID;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].dwTargetId = ReqTopology.PathInfo[pathIndex].TargetDevice.U32DeviceID;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].eImpOrdinal = (CUI_IMP_ORDINAL)ReqTopology.PathInfo[pathIndex].EImpOrdinal;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceX = PathMode.U16HzRes;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceY = PathMode.U16VtRes;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRotation = PathMode.U16Rotation;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRefreshRate = PathMode.U16RefreshRate;
                        // BInterlaceFlag true maps to CUI_INTERLACED and false to CUI_PROGRESSIVE;
                        // the driver field keeps its own name bIsProgressive.
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.bIsProgressive = PathMode.BInterlaceFlag ? _CUI_SCAN_LINE_ORDER.CUI_INTERLACED : _CUI_SCAN_LINE_ORDER.CUI_PROGRESSIVE;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCompensation = PathMode.compensationArgs.U16Compensation;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomX = PathMode.compensationArgs.U16CustomX;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomY = PathMode.compensationArgs.U16CustomY;
                        InArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wColorBPP = PathMode.U16PixelDepth;
                    }

                    InArgs.operation = CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VALIDATE_CONFIG;
                    CUI_VAL_ADV_CFG_MODE_ARGS OutArgs = new CUI_VAL_ADV_CFG_MODE_ARGS();

                    // The call's bool result is ignored. The verdict comes only from dwError and
                    // the per-path dwValidateError array in OutArgs.
                    igfxDev.ValidateOrAdviseCfgModeArgs(Utils.ValidateAdviseArgs, InArgs, ref OutArgs);
                    // The raw driver code is handed back even when the method goes on to return
                    // false.
                    ValArgs.U32Error = OutArgs.dwError;

                    // Only a dwError of 1 can give true, and then only when every per-path entry
                    // is also 1. Worked: entries {1, 1} return true while {1, 5} return false. An
                    // empty per-path array with dwError 1 also returns true.
                    if (1 == OutArgs.dwError)
                    {
                        bool bAllPathsValid = true;

                        foreach (uint u32ValidateError in OutArgs.dwValidateError)
                        {
                            // Entries are appended, not replaced, so a reused ValArgs keeps errors
                            // from earlier calls ahead of the new ones.
                            ValArgs.validateError.Add(u32ValidateError);

                            if (1 != u32ValidateError)
                            {
                                bAllPathsValid = false;
                            }
                        }

                        retVal = bAllPathsValid;
                    }
                    else
                    {
                        retVal = false;

                        // Per-path codes are still copied on failure so the caller can see which
                        // path entries the driver flagged.
                        foreach (uint u32ValidateError in OutArgs.dwValidateError)
                        {
                            ValArgs.validateError.Add(u32ValidateError);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the current topology from the driver.
        /// </summary>
        /// <param name="SysTopology">Receives the current topology.</param>
        /// <returns>TRUE.</returns>
        public bool GetConfiguration(ref CTopology SysTopology)
        {
            // Fills SysTopology from the driver's current three-pipe configuration. PathInfo is
            // replaced by a new list on each successful read.
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if (igfxDev != null)
            {
                try
                {
                    CUI_GET_CURRCONFIG_ARGS CurrConfig = new CUI_GET_CURRCONFIG_ARGS();
                    // The call's result is not checked; CurrConfig is read afterwards regardless.
                    igfxDev.GetCurrentSystemConfig(Utils.CurSysConfig3Pipe, ref CurrConfig);

                    // The driver's path count becomes the topology's count and bounds the loop
                    // over pSafePathInfo below.
                    SysTopology.U32NumOfPaths = CurrConfig.systemTopology.dwNumOfPaths;
                    TranslateCOMOpModetoViewOpMode(ref SysTopology.OpMode, CurrConfig.systemTopology.dwOpMode);
                    // Convert.ToBoolean treats any non-zero value as true.
                    SysTopology.bIsIDDCRotSupported = Convert.ToBoolean(CurrConfig.systemTopology.bIsIDDCRotSupported);
                    // A fresh list drops any paths the caller held before.
                    SysTopology.PathInfo = new List<CPathInfo>();

                    for (int pathIndex = 0; pathIndex < SysTopology.U32NumOfPaths; pathIndex++)
                    {
                        // CPathInfo's constructor creates the mode, position, device and
                        // optimal-mode objects, so their fields can be written directly below.
                        CPathInfo Path = new CPathInfo();
                        Path.U32SourceID = CurrConfig.systemTopology.pSafePathInfo[pathIndex].dwSourceId;
                        Path.TargetDevice.U32DeviceID = CurrConfig.systemTopology.pSafePathInfo[pathIndex].dwTargetId;
                        Path.EImpOrdinal = (Imp_Ordinal)CurrConfig.systemTopology.pSafePathInfo[pathIndex].eImpOrdinal;
                        Path.currentMode.U16HzRes = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceX;
                        Path.currentMode.U16VtRes = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceY;
                        Path.currentMode.U16RefreshRate = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRefreshRate;

                        // Scan order is mapped explicitly in both directions. Any other value
                        // leaves BInterlaceFlag at the new path's default.
                        if (_CUI_SCAN_LINE_ORDER.CUI_PROGRESSIVE == CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.bIsProgressive)
                        {
                            Path.currentMode.BInterlaceFlag = false;
                        }
                        else if (_CUI_SCAN_LINE_ORDER.CUI_INTERLACED == CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.bIsProgressive)
                        {
                            Path.currentMode.BInterlaceFlag = true;
                        }

                        Path.currentMode.U16Rotation = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRotation;
                        Path.currentMode.U16PixelDepth = Convert.ToUInt16(CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wColorBPP);
                        // Both the preferred and the current compensation are read here;
                        // AdviceMode and ValidateMode only deal with the current one.
                        Path.currentMode.preferredCompensationArgs.U16Compensation = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.stPreferredCompensation.wCompensation;
                        Path.currentMode.preferredCompensationArgs.U16CustomX = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.stPreferredCompensation.wCustomX;
                        Path.currentMode.preferredCompensationArgs.U16CustomY = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.stPreferredCompensation.wCustomY;
                        Path.currentMode.compensationArgs.U16Compensation = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCompensation;
                        Path.currentMode.compensationArgs.U16CustomX = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomX;
                        Path.currentMode.compensationArgs.U16CustomY = CurrConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomY;

                        // TV targets always report 60 here, whatever the driver returned.
                        // GetOptimalMode sends the same 60 for TV paths.
                        if (Path.TargetDevice.IsTV())
                        {
                            Path.currentMode.U16RefreshRate = 60;
                        }

                        // Positions are read only for an extended op mode. In other modes Position
                        // keeps the zeros of the new CRectangle.
                        if (SysTopology.OpMode.IsExtended)
                        {
                            Path.Position.ILeft = CurrConfig.systemTopology.pSafePathInfo[pathIndex].iLeft;
                            Path.Position.IRight = CurrConfig.systemTopology.pSafePathInfo[pathIndex].iRight;
                            Path.Position.ITop = CurrConfig.systemTopology.pSafePathInfo[pathIndex].iTop;
                            Path.Position.IBottom = CurrConfig.systemTopology.pSafePathInfo[pathIndex].iBottom;
                        }

                        SysTopology.PathInfo.Add(Path);
                    }

                    // Releases the driver-side path buffer once every path has been copied. An
                    // exception jumps past this call into the catch.
                    igfxDev.FreePathInfo();
                }
                catch (Exception)
                {
                }
            }

            // Returns true on every path, including a missing device or an exception, so the
            // result says nothing about what was read.
            return true;
        }

        /// <summary>
        /// Queries the optimal mode of one path of the topology.
        /// </summary>
        /// <param name="OptTopology">Topology, receives the optimal mode at optPath.</param>
        /// <param name="optPath">Index of the path to query.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetOptimalMode(ref CTopology OptTopology, int optPath)
        {
            // Sends the whole topology so the driver judges one path in context. Only optPath is
            // marked as queried; the other paths keep their own mode-info type.
            bool retVal = false;
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if (igfxDev != null)
            {
                try
                {
                    CUI_GET_CURRCONFIG_ARGS OptConfig = new CUI_GET_CURRCONFIG_ARGS();
                    // The path count and op mode are taken from the caller's topology, so PathInfo
                    // must hold U32NumOfPaths entries.
                    OptConfig.systemTopology.dwNumOfPaths = OptTopology.U32NumOfPaths;
                    TranslateViewOpModetoCOMOpMode(OptTopology.OpMode, ref OptConfig.systemTopology.dwOpMode);
                    OptConfig.systemTopology.pSafePathInfo = new CUI_PATH_INFO[OptTopology.U32NumOfPaths];

                    for (int pathIndex = 0; pathIndex < OptTopology.U32NumOfPaths; pathIndex++)
                    {
                        CPathInfo Path = OptTopology.PathInfo[pathIndex];

                        // Exactly one path carries CUI_OPTIMAL_MODE_QUERIED; an optPath outside
                        // the path range marks none, and the read-back below then throws and gives
                        // false.
                        if (pathIndex == optPath)
                        {
                            OptConfig.systemTopology.pSafePathInfo[pathIndex].eModeInfoType = CUI_MODE_INFO_TYPE.CUI_OPTIMAL_MODE_QUERIED;
                        }
                        else
                        {
                            // The cast goes by integer value, so ModeInfoType and
                            // CUI_MODE_INFO_TYPE must keep the same numbering.
                            OptConfig.systemTopology.pSafePathInfo[pathIndex].eModeInfoType = (CUI_MODE_INFO_TYPE)Path.EModeInfoType;
                        }

                        OptConfig.systemTopology.pSafePathInfo[pathIndex].dwSourceId = Path.U32SourceID;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].dwTargetId = Path.TargetDevice.U32DeviceID;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].eImpOrdinal = (CUI_IMP_ORDINAL)Path.EImpOrdinal;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceX = Path.currentMode.U16HzRes;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceY = Path.currentMode.U16VtRes;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRefreshRate = Path.currentMode.U16RefreshRate;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRotation = Path.currentMode.U16Rotation;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wColorBPP = Path.currentMode.U16PixelDepth;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCompensation = Path.currentMode.compensationArgs.U16Compensation;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomX = Path.currentMode.compensationArgs.U16CustomX;
                        OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomY = Path.currentMode.compensationArgs.U16CustomY;

                        // TV paths are sent with a refresh of 60, overriding the stored value, in
                        // line with what GetConfiguration reports for TV targets.
                        if (Path.TargetDevice.IsTV())
                        {
                            OptConfig.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRefreshRate = 60;
                        }
                    }

                    // The call reports whether an optimal mode was found; OptConfig is updated
                    // through ref either way.
                    retVal = igfxDev.GetOptimalMode(Utils.OptimalModeGuid, ref OptConfig);

                    if (retVal)
                    {
                        // optimalMode is a class instance, so these writes land in the caller's
                        // path. Only optPath's entry is read back; the other paths in the reply
                        // are ignored.
                        CThreePipe_COptimalMode OptimalMode = OptTopology.PathInfo[optPath].optimalMode;
                        OptimalMode.U16OptimalHzRes = OptConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wSourceX;
                        OptimalMode.U16OptimalVtRes = OptConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wSourceY;
                        OptimalMode.U16OptimalRefreshRate = OptConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wRefreshRate;
                        OptimalMode.U16OptimalPixelDepth = OptConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wColorBPP;
                        OptimalMode.U16OptimalRotation = OptConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wRotation;
                    }

                    // The driver buffer is released whether or not a mode was found, but not after
                    // an exception.
                    igfxDev.FreeOptimalMode();
                }
                catch (Exception)
                {
                    // Any exception, including one from an out-of-range optPath, gives false.
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Converts the driver's operating mode into view type and active device count.
        /// </summary>
        /// <param name="OpMode">Receives the operating mode.</param>
        /// <param name="u32OpMode">Driver operating mode.</param>
        /// <returns>Number of active devices.</returns>
        private ushort TranslateCOMOpModetoViewOpMode(ref COperatingMode OpMode, uint u32OpMode)
        {
            // Each driver code is matched as a single exact value, so a value combining two codes
            // falls to the default branch. Worked: 32 gives CLONE_MODE with 3 devices, 64 gives
            // EXTENDED_DESKTOP with 4, and 2 gives TWIN_MODE with 2.
            switch (u32OpMode)
            {
                case 1:
                    OpMode.ViewType = eViewType.SINGLE_DISPLAY;
                    OpMode.U16NActiveDevices = 1;
                    break;
                case 2:
                    OpMode.ViewType = eViewType.TWIN_MODE;
                    OpMode.U16NActiveDevices = 2;
                    break;
                case 4:
                    OpMode.ViewType = eViewType.CLONE_MODE;
                    OpMode.U16NActiveDevices = 2;
                    break;
                case 32:
                    OpMode.ViewType = eViewType.CLONE_MODE;
                    OpMode.U16NActiveDevices = 3;
                    break;
                case 128:
                    OpMode.ViewType = eViewType.CLONE_MODE;
                    OpMode.U16NActiveDevices = 4;
                    break;
                case 8:
                    OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
                    OpMode.U16NActiveDevices = 2;
                    break;
                case 16:
                    OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
                    OpMode.U16NActiveDevices = 3;
                    break;
                case 64:
                    OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
                    OpMode.U16NActiveDevices = 4;
                    break;
                // Unknown codes give UNKNOWN and zero active devices, so later loops bounded by
                // U16NActiveDevices do nothing.
                default:
                    OpMode.ViewType = eViewType.UNKNOWN;
                    OpMode.U16NActiveDevices = 0;
                    break;
            }

            // The count is also returned, though every caller here reads OpMode instead.
            return OpMode.U16NActiveDevices;
        }

        /// <summary>
        /// Converts view type and active device count into the driver's operating mode.
        /// </summary>
        /// <param name="OpMode">Operating mode.</param>
        /// <param name="u32OpMode">Receives the driver operating mode.</param>
        /// <returns>Driver operating mode.</returns>
        private uint TranslateViewOpModetoCOMOpMode(COperatingMode OpMode, ref uint u32OpMode)
        {
            // A null OpMode leaves u32OpMode untouched. Callers pass a struct field through ref,
            // so whatever that field held before is what the driver receives.
            if (OpMode != null)
            {
                // SINGLE_DISPLAY and TWIN_MODE ignore U16NActiveDevices; clone and extended choose
                // their code from it.
                switch (OpMode.ViewType)
                {
                    case eViewType.SINGLE_DISPLAY:
                        u32OpMode = 1;
                        break;
                    case eViewType.TWIN_MODE:
                        u32OpMode = 2;
                        break;
                    case eViewType.CLONE_MODE:
                        // A count outside 2 to 4 matches no inner case and leaves u32OpMode as it
                        // was. The outer default branch, by contrast, writes 0. Worked: CLONE_MODE
                        // with 3 devices gives 32.
                        switch (OpMode.U16NActiveDevices)
                        {
                            case 2:
                                u32OpMode = 4;
                                break;
                            case 3:
                                u32OpMode = 32;
                                break;
                            case 4:
                                u32OpMode = 128;
                                break;
                        }
                        break;
                    case eViewType.EXTENDED_DESKTOP:
                        // Extended desktop uses its own codes for 2, 3 and 4 devices; the reverse
                        // translator maps them back to the same counts.
                        switch (OpMode.U16NActiveDevices)
                        {
                            case 2:
                                u32OpMode = 8;
                                break;
                            case 3:
                                u32OpMode = 16;
                                break;
                            case 4:
                                u32OpMode = 64;
                                break;
                        }
                        break;
                    default:
                        // Any view type not listed, UNKNOWN included, sends 0.
                        u32OpMode = 0;
                        break;
                }
            }

            // Returned as well as written through ref, so GetConvertedCOMOpMode can use either.
            return u32OpMode;
        }

        /// <summary>
        /// Reads all the configurations supported by the driver.
        /// </summary>
        /// <param name="configs">Receives the configurations.</param>
        /// <returns>Number of configurations processed.</returns>
        public uint GetTotalConfig(ref CAvailableConfigs configs)
        {
            // index doubles as the return value. After a full loop it equals u32Total, skipped
            // Starter entries included. It stays 0 when the query fails or no device is found.
            uint index = 0;
            Utils.CUI_TEST_CONFIG TestConfigData = new Utils.CUI_TEST_CONFIG();
            TestConfigData.Init();

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (configs != null))
            {
                // Both are reset before the query, so a failed call leaves an empty tree rather
                // than stale data. u32AvailableDevs is not set again in this method.
                configs.u32AvailableDevs = 0;
                configs.AvailableViewTypesList.Clear();

                try
                {
                    // The struct is boxed. GetDeviceData fills the boxed copy through ref, and it
                    // is unboxed back below; TestConfigData itself does not change until that
                    // cast.
                    object Data = TestConfigData;

                    if (igfxDev.GetDeviceData(Utils.TestConfig, ref Data))
                    {
                        TestConfigData = (Utils.CUI_TEST_CONFIG)Data;

                        CAvailableViewTypes AvailableViewTypes = new CAvailableViewTypes();
                        CAvailableViews AvailableViews = new CAvailableViews();
                        uint u32CurrentOpMode = 0;
                        bool bIsStarterEdition = false;

                        // EditionID is read from the standard Windows version key; a missing key
                        // leaves bIsStarterEdition false.
                        RegistryKey VersionKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\MICROSOFT\\WINDOWS NT\\CURRENTVERSION");
                        if (VersionKey != null)
                        {
                            // The default 0 converts to the string "0", so a missing value never
                            // contains Starter.
                            string EditionID = Convert.ToString(VersionKey.GetValue("EditionID", 0));
                            if (EditionID != null)
                            {
                                bIsStarterEdition = EditionID.Contains("Starter");
                                VersionKey.Close();
                            }
                        }

                        for (index = 0; index < TestConfigData.u32Total; index++)
                        {
                            // Each driver entry is one configuration: an op mode code plus
                            // MAX_ACTIVE_DISPLAYS device IDs.
                            uint u32OpMode = TestConfigData.ConfigList[index].u32OperatingMode;

                            //Two display extended mode is skipped on Starter edition.
                            if (bIsStarterEdition && (8 == u32OpMode))
                            {
                                // Skipped entries still advance index, so the return value counts
                                // them.
                                continue;
                            }

                            // A bucket lookup happens only when the code differs from the previous
                            // entry; consecutive entries with the same code reuse AvailableViews.
                            // Worked: codes 1, 1, 4, 1 do a lookup for 1, one for 4, and a third
                            // for 1 that finds the existing SINGLE_DISPLAY type and appends to its
                            // bucket.
                            if (u32CurrentOpMode != u32OpMode)
                            {
                                COperatingMode OpMode = new COperatingMode();
                                bool bViewTypeFound = false;

                                u32CurrentOpMode = u32OpMode;
                                TranslateCOMOpModetoViewOpMode(ref OpMode, u32CurrentOpMode);

                                // Searches existing view types. Within a found type, GetIndexOf
                                // either finds the bucket for the device count or signals with -1
                                // that a new one must be created.
                                foreach (CAvailableViewTypes ViewTypes in configs.AvailableViewTypesList)
                                {
                                    if (OpMode.ViewType == ViewTypes.ViewType)
                                    {
                                        bViewTypeFound = true;
                                        AvailableViewTypes = ViewTypes;

                                        int viewsIndex = AvailableViewTypes.GetIndexOf(OpMode.U16NActiveDevices);
                                        if (-1 != viewsIndex)
                                        {
                                            AvailableViews = AvailableViewTypes.AvailableViewsList[viewsIndex];
                                        }
                                        else
                                        {
                                            AvailableViews = new CAvailableViews();
                                            AvailableViews.u16NActiveDevices = OpMode.U16NActiveDevices;
                                            AvailableViewTypes.AvailableViewsList.Add(AvailableViews);
                                        }

                                        // Leaves the search once the view type is found; a type
                                        // appears at most once in the list because new ones are
                                        // added only when not found.
                                        break;
                                    }
                                }

                                // A view type seen for the first time gets a new entry holding one
                                // bucket for this device count.
                                if (!bViewTypeFound)
                                {
                                    AvailableViewTypes = new CAvailableViewTypes();
                                    AvailableViewTypes.ViewType = OpMode.ViewType;
                                    configs.AvailableViewTypesList.Add(AvailableViewTypes);

                                    AvailableViews = new CAvailableViews();
                                    AvailableViews.u16NActiveDevices = OpMode.U16NActiveDevices;
                                    AvailableViewTypes.AvailableViewsList.Add(AvailableViews);
                                }
                            }

                            // Each driver entry becomes one CView with all MAX_ACTIVE_DISPLAYS
                            // slots filled, unused ones included, and is added to the bucket
                            // chosen above.
                            CView View = new CView();
                            for (uint devIndex = 0; devIndex < MAX_ACTIVE_DISPLAYS; devIndex++)
                            {
                                View.Devices[devIndex].U32DeviceID = TestConfigData.ConfigList[index].u32DispDev[devIndex];
                            }

                            View.IsDeviceRepeating();
                            AvailableViews.ViewList.Add(View);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return index;
        }

        /// <summary>
        /// Reads the modes supported by the devices.
        /// </summary>
        /// <param name="devModes">Devices and operating mode, receives the modes.</param>
        /// <returns>Number of modes.</returns>
        public uint GetGraphicsModes(ref CDeviceModes devModes)
        {
            uint retVal = 0;

            // More than two active devices use the quad-view request, two or fewer the legacy one.
            // Both end in GetDeviceData with Utils.QuadViewMode but send different argument
            // structs.
            if (devModes.OpMode.U16NActiveDevices > 2)
            {
                retVal = GetQuadViewGraphicModes(ref devModes);
            }
            else
            {
                retVal = GetLegacyGraphicsModes(ref devModes);
            }

            return retVal;
        }

        /// <summary>
        /// Reads the modes supported by the devices as a sorted list.
        /// </summary>
        /// <param name="devModes">Devices and operating mode, receives the modes.</param>
        /// <returns>Number of modes.</returns>
        public uint GetGraphicsModes(ref CSortedModeList devModes)
        {
            uint retVal = 0;

            // Same split as the CDeviceModes overload; the CSortedModeList variants group the
            // returned modes by resolution.
            if (devModes.OpMode.U16NActiveDevices > 2)
            {
                retVal = GetQuadViewGraphicModes(ref devModes);
            }
            else
            {
                retVal = GetLegacyGraphicsModes(ref devModes);
            }

            return retVal;
        }

        /// <summary>
        /// Fills devModes.VidModeList.Modes with one CMode per driver mode, in driver order, and
        /// returns how many were added. The list is cleared before the call, so a failed query
        /// leaves it empty.
        /// </summary>
        public uint GetLegacyGraphicsModes(ref CDeviceModes devModes)
        {
            uint index = 0;
            Utils.CUIDEVICEMODE_WERROR DeviceMode = new Utils.CUIDEVICEMODE_WERROR();

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (devModes != null))
            {
                try
                {
                    TranslateViewOpModetoCOMOpMode(devModes.OpMode, ref DeviceMode.dwOperatingMode);
                    // All four device slots are sent whatever the active count, so Views.Devices
                    // must hold at least four entries.
                    DeviceMode.dwPrimaryDevice = devModes.Views.Devices[0].U32DeviceID;
                    DeviceMode.dwSecondaryDevice = devModes.Views.Devices[1].U32DeviceID;
                    DeviceMode.dwThirDevice = devModes.Views.Devices[2].U32DeviceID;
                    DeviceMode.dwFourthDevice = devModes.Views.Devices[3].U32DeviceID;
                    // Flags pass through unchanged here, whereas the sorted and quad-view variants
                    // send u32Flags + 1.
                    DeviceMode.dwFlags = devModes.u32Flags;
                    devModes.VidModeList.Modes.Clear();

                    // Boxed so GetDeviceData can replace the struct through ref; the unboxing cast
                    // below reads the reply.
                    object Data = DeviceMode;

                    if (igfxDev.GetDeviceData(Utils.QuadViewMode, ref Data))
                    {
                        DeviceMode = (Utils.CUIDEVICEMODE_WERROR)Data;

                        // index is both loop counter and return value, so it ends at vmlNumModes
                        // on success.
                        for (index = 0; index < DeviceMode.VidModeList.vmlNumModes; index++)
                        {
                            devModes.VidModeList.Modes.Add(new CMode(DeviceMode.VidModeList.vmlModes[index]));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return index;
        }

        /// <summary>
        /// Builds a resolution-keyed list. Each distinct width and height gets one CSortedMode with
        /// the union of its pixel depths and a de-duplicated, sorted list of scan rates.
        /// u32SupportedBPPs and SupportedRRList collect the same across all resolutions.
        /// </summary>
        public uint GetLegacyGraphicsModes(ref CSortedModeList devModes)
        {
            uint index = 0;
            Utils.CUIDEVICEMODE_WERROR DeviceMode = new Utils.CUIDEVICEMODE_WERROR();

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (devModes != null))
            {
                try
                {
                    // The result collections are reset before the query, so a failed call leaves
                    // them empty.
                    devModes.SortedModeList.Clear();
                    devModes.u32SupportedBPPs = 0;
                    devModes.SupportedRRList.Clear();
                    TranslateViewOpModetoCOMOpMode(devModes.OpMode, ref DeviceMode.dwOperatingMode);
                    DeviceMode.dwPrimaryDevice = devModes.Views.Devices[0].U32DeviceID;
                    DeviceMode.dwSecondaryDevice = devModes.Views.Devices[1].U32DeviceID;
                    DeviceMode.dwThirDevice = devModes.Views.Devices[2].U32DeviceID;
                    DeviceMode.dwFourthDevice = devModes.Views.Devices[3].U32DeviceID;
                    // The flags word is sent one higher than the caller's u32Flags, as in the
                    // quad-view variants.
                    DeviceMode.dwFlags = devModes.u32Flags + 1;
                    // Only this sorted legacy variant puts FixedMode into the request.
                    devModes.FixedMode.AssignToCOMMode(ref DeviceMode.FixedMode);

                    object Data = DeviceMode;

                    if (igfxDev.GetDeviceData(Utils.QuadViewMode, ref Data))
                    {
                        DeviceMode = (Utils.CUIDEVICEMODE_WERROR)Data;

                        for (index = 0; index < DeviceMode.VidModeList.vmlNumModes; index++)
                        {
                            Utils.CUIVIDEO_MODE COMMode = DeviceMode.VidModeList.vmlModes[index];
                            // Linear search, so modes sharing a resolution land in the same bucket
                            // whatever order the driver returns them in.
                            CSortedMode SortedMode = devModes.FindXYResolution(COMMode.vmHzRes, COMMode.vmVtRes);

                            if (SortedMode == null)
                            {
                                // New buckets start with pixel depth 0 so the OR below builds the
                                // set from scratch.
                                SortedMode = new CSortedMode(COMMode.vmHzRes, COMMode.vmVtRes, 0);
                                devModes.SortedModeList.Add(SortedMode);
                            }

                            // Pixel depths are shifted right by two and OR-ed, so the field is a
                            // union of bits. Worked: depths 32 and 16 become 8 and 4, which OR to
                            // 12.
                            SortedMode.U16PixelDepth |= (ushort)(COMMode.vmPixelDepth >> 2);
                            // The list-wide set is the OR of every bucket's set.
                            devModes.u32SupportedBPPs |= SortedMode.U16PixelDepth;
                            // The bucket keeps the standard of the last mode seen for it, while
                            // the list-wide field ORs all of them together.
                            SortedMode.U32SupportedStandard = COMMode.dwSupportedStandard;
                            devModes.u32SupportedTVStds |= COMMode.dwSupportedStandard;

                            // Any non-zero InterlaceFlag counts as interlaced.
                            bool bIsInterlaced = COMMode.InterlaceFlag > 0;

                            // A scan rate is keyed by both refresh rate and interlace, so 60
                            // progressive and 60 interlaced are two entries. The list-wide list is
                            // checked only when the bucket gained a new entry.
                            if (!SortedMode.ScanRateList.Exists(sRate => (sRate.u16RefreshRate == COMMode.vmRefreshRate) && (sRate.IsInterlaced == bIsInterlaced)))
                            {
                                SortedMode.ScanRateList.Add(new CScanRate(COMMode.vmRefreshRate, bIsInterlaced));

                                if (!devModes.SupportedRRList.Exists(sRate => (sRate.u16RefreshRate == COMMode.vmRefreshRate) && (sRate.IsInterlaced == bIsInterlaced)))
                                {
                                    devModes.SupportedRRList.Add(new CScanRate(COMMode.vmRefreshRate, bIsInterlaced));
                                }
                            }
                        }

                        // Scan rates are sorted by refresh rate alone. List.Sort is not stable, so
                        // interlaced and progressive entries with equal rates have no fixed order.
                        foreach (CSortedMode SortedMode in devModes.SortedModeList)
                        {
                            SortedMode.ScanRateList.Sort((sRate1, sRate2) => sRate1.u16RefreshRate.CompareTo(sRate2.u16RefreshRate));
                        }

                        devModes.SupportedRRList.Sort((sRate1, sRate2) => sRate1.u16RefreshRate.CompareTo(sRate2.u16RefreshRate));
                        // Resolutions end up ordered by width and then height through
                        // CSortedMode.CompareTo.
                        devModes.SortedModeList.Sort((sMode1, sMode2) => sMode1.CompareTo(sMode2));
                    }
                }
                catch (Exception)
                {
                }
            }

            // Returns the number of raw driver modes, not of distinct resolutions: 10 modes over 3
            // resolutions returns 10.
            return index;
        }

        /// <summary>
        /// Quad-view counterpart of the unsorted legacy query. It uses the CUI_QUADVIEW_MODE_LIST
        /// struct, sends u32Flags + 1 in dwDeviceModeInfo, clears the list, and appends one CMode
        /// per returned mode.
        /// </summary>
        public uint GetQuadViewGraphicModes(ref CDeviceModes QVModeList)
        {
            uint index = 0;
            Utils.CUI_QUADVIEW_MODE_LIST QuadViewModes = new Utils.CUI_QUADVIEW_MODE_LIST();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (QVModeList != null))
            {
                try
                {
                    TranslateViewOpModetoCOMOpMode(QVModeList.OpMode, ref QuadViewModes.dwOpMode);
                    // All four device slots are sent, so Views.Devices must hold four entries even
                    // for three active devices.
                    QuadViewModes.dwPrimaryDevice = QVModeList.Views.Devices[0].U32DeviceID;
                    QuadViewModes.dwSecondaryDevice = QVModeList.Views.Devices[1].U32DeviceID;
                    QuadViewModes.dwThirdDevice = QVModeList.Views.Devices[2].U32DeviceID;
                    QuadViewModes.dwFourthDevice = QVModeList.Views.Devices[3].U32DeviceID;
                    QuadViewModes.dwDeviceModeInfo = QVModeList.u32Flags + 1;
                    QVModeList.VidModeList.Modes.Clear();

                    object Data = QuadViewModes;

                    if (igfxDev.GetDeviceData(Utils.QuadViewMode, ref Data))
                    {
                        QuadViewModes = (Utils.CUI_QUADVIEW_MODE_LIST)Data;

                        // index is returned, so on success it equals vmlNumModes.
                        for (index = 0; index < QuadViewModes.VidModeList.vmlNumModes; index++)
                        {
                            QVModeList.VidModeList.Modes.Add(new CMode(QuadViewModes.VidModeList.vmlModes[index]));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return index;
        }

        /// <summary>
        /// Same bucketing as the sorted legacy variant, driven by the quad-view struct. Unlike that
        /// variant, FixedMode is not sent.
        /// </summary>
        public uint GetQuadViewGraphicModes(ref CSortedModeList QVModeList)
        {
            uint index = 0;
            Utils.CUI_QUADVIEW_MODE_LIST QuadViewModes = new Utils.CUI_QUADVIEW_MODE_LIST();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (QVModeList != null))
            {
                try
                {
                    TranslateViewOpModetoCOMOpMode(QVModeList.OpMode, ref QuadViewModes.dwOpMode);
                    QuadViewModes.dwPrimaryDevice = QVModeList.Views.Devices[0].U32DeviceID;
                    QuadViewModes.dwSecondaryDevice = QVModeList.Views.Devices[1].U32DeviceID;
                    QuadViewModes.dwThirdDevice = QVModeList.Views.Devices[2].U32DeviceID;
                    QuadViewModes.dwFourthDevice = QVModeList.Views.Devices[3].U32DeviceID;
                    QuadViewModes.dwDeviceModeInfo = QVModeList.u32Flags + 1;
                    // Results are reset before the query, so a failed call leaves them empty.
                    QVModeList.SortedModeList.Clear();
                    QVModeList.u32SupportedBPPs = 0;
                    QVModeList.SupportedRRList.Clear();

                    object Data = QuadViewModes;

                    if (igfxDev.GetDeviceData(Utils.QuadViewMode, ref Data))
                    {
                        QuadViewModes = (Utils.CUI_QUADVIEW_MODE_LIST)Data;

                        for (index = 0; index < QuadViewModes.VidModeList.vmlNumModes; index++)
                        {
                            Utils.CUIVIDEO_MODE COMMode = QuadViewModes.VidModeList.vmlModes[index];
                            // Linear search for an existing bucket with the same width and height.
                            CSortedMode SortedMode = QVModeList.FindXYResolution(COMMode.vmHzRes, COMMode.vmVtRes);

                            if (SortedMode == null)
                            {
                                SortedMode = new CSortedMode(COMMode.vmHzRes, COMMode.vmVtRes, 0);
                                QVModeList.SortedModeList.Add(SortedMode);
                            }

                            // Same shift-and-OR as the legacy variant: a depth of 32 adds the bit
                            // value 8.
                            SortedMode.U16PixelDepth |= (ushort)(COMMode.vmPixelDepth >> 2);
                            QVModeList.u32SupportedBPPs |= SortedMode.U16PixelDepth;
                            SortedMode.U32SupportedStandard = COMMode.dwSupportedStandard;
                            QVModeList.u32SupportedTVStds |= COMMode.dwSupportedStandard;

                            bool bIsInterlaced = COMMode.InterlaceFlag > 0;

                            // Same two-level de-duplication of scan rates: per resolution first,
                            // then list-wide only for rates new to the bucket.
                            if (!SortedMode.ScanRateList.Exists(sRate => (sRate.u16RefreshRate == COMMode.vmRefreshRate) && (sRate.IsInterlaced == bIsInterlaced)))
                            {
                                SortedMode.ScanRateList.Add(new CScanRate(COMMode.vmRefreshRate, bIsInterlaced));

                                if (!QVModeList.SupportedRRList.Exists(sRate => (sRate.u16RefreshRate == COMMode.vmRefreshRate) && (sRate.IsInterlaced == bIsInterlaced)))
                                {
                                    QVModeList.SupportedRRList.Add(new CScanRate(COMMode.vmRefreshRate, bIsInterlaced));
                                }
                            }
                        }

                        foreach (CSortedMode SortedMode in QVModeList.SortedModeList)
                        {
                            SortedMode.ScanRateList.Sort((sRate1, sRate2) => sRate1.u16RefreshRate.CompareTo(sRate2.u16RefreshRate));
                        }

                        QVModeList.SupportedRRList.Sort((sRate1, sRate2) => sRate1.u16RefreshRate.CompareTo(sRate2.u16RefreshRate));
                        // Final order is by width, then height.
                        QVModeList.SortedModeList.Sort((sMode1, sMode2) => sMode1.CompareTo(sMode2));
                    }
                }
                catch (Exception)
                {
                }
            }

            // Counts raw driver modes, not buckets.
            return index;
        }

        /// <summary>
        /// Reads the current system configuration.
        /// </summary>
        /// <param name="SysConfig">Receives the configuration.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetConfiguration(ref CSystemConfig SysConfig)
        {
            // Fills SysConfig in three stages: the driver's current configuration, then rotation
            // from CRotationInterface, then scaling from GetAspectRatioSettings. Later stages
            // overwrite values the first stage wrote.
            bool retVal = false;
            Utils.CUI_SYSTEM_CONFIG COMSysConfig = new Utils.CUI_SYSTEM_CONFIG();
            COMSysConfig.Init();

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (SysConfig != null))
            {
                try
                {
                    uint i = 0;
                    // Boxed so GetDeviceData can fill it through ref; the cast below reads the
                    // reply.
                    object Data = COMSysConfig;

                    if (igfxDev.GetDeviceData(Utils.CurSysConfig, ref Data))
                    {
                        COMSysConfig = (Utils.CUI_SYSTEM_CONFIG)Data;
                        // The op mode decides how many DispCfg slots are filled. An unknown code
                        // gives zero devices, so every loop is skipped and the method still
                        // returns true.
                        TranslateCOMOpModetoViewOpMode(ref SysConfig.OpMode, COMSysConfig.dwOpMode);

                        // Slots past the active count keep whatever the caller's object held.
                        for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                        {
                            CDspConfig DspCfg = SysConfig.DispCfg[i];

                            DspCfg.DisplayDev.U32DeviceID = COMSysConfig.DispCfg[i].dwDisplayDev;
                            DspCfg.Resolution.AssignFromCOMMode(COMSysConfig.DispCfg[i].Resolution);
                            // This orientation is provisional; the rotation loop below replaces it
                            // for every active device.
                            DspCfg.DisplayOrientation.Orientation = COMSysConfig.dwDevRot[i];

                            // Positions are read only for extended desktop; other modes keep the
                            // previous Position values.
                            if (eViewType.EXTENDED_DESKTOP == SysConfig.OpMode.ViewType)
                            {
                                DspCfg.Position.IBottom = COMSysConfig.DispCfg[i].iBottom;
                                DspCfg.Position.ILeft = COMSysConfig.DispCfg[i].iLeft;
                                DspCfg.Position.IRight = COMSysConfig.DispCfg[i].iRight;
                                DspCfg.Position.ITop = COMSysConfig.DispCfg[i].iTop;
                            }

                            DspCfg.Scaling.u32AspectOption = COMSysConfig.dwDevAspectOption[i];
                            DspCfg.Scaling.u32DevCurrentXX = COMSysConfig.dwDevCurrentXX[i];
                            DspCfg.Scaling.u32DevCurrentYY = COMSysConfig.dwDevCurrentYY[i];

                            // TV parameters are read only when IsTV reports a TV device; other
                            // slots keep their old TV values.
                            if (DspCfg.DisplayDev.IsTV())
                            {
                                DspCfg.TVParam.bIsHDTV = COMSysConfig.DispCfg[i].bIsHDTV;
                                DspCfg.TVParam.u32AvbStandard = COMSysConfig.DispCfg[i].dwAvbStandard;
                                DspCfg.TVParam.u32TvFormat = COMSysConfig.DispCfg[i].dwTvFormat;
                                DspCfg.TVParam.u32TvStandard = COMSysConfig.DispCfg[i].dwTvStandard;
                                DspCfg.TVParam.u32OverScanX = COMSysConfig.DispCfg[i].dwOverScanX;
                                DspCfg.TVParam.u32OverScanY = COMSysConfig.DispCfg[i].dwOverScanY;
                                DspCfg.TVParam.u32Flags = COMSysConfig.DispCfg[i].dwFlags;
                            }
                        }

                        // In clone mode one DDC rotation query covers the whole set; other modes
                        // ask for each device's angle separately below.
                        CRotationInterface.CDDCRotationOptions DDCRotation = new CRotationInterface.CDDCRotationOptions();

                        if (eViewType.CLONE_MODE == SysConfig.OpMode.ViewType)
                        {
                            for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                            {
                                DDCRotation.Views.Devices[i].U32DeviceID = SysConfig.DispCfg[i].DisplayDev.U32DeviceID;
                            }

                            CRotationInterface.GetDDCRotationSettings(ref DDCRotation);
                        }

                        for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                        {
                            // In clone mode slot 1 takes the secondary angle and every other slot,
                            // 2 and 3 included, takes the primary angle. Worked: three clone
                            // devices get primary, secondary, primary.
                            if ((eViewType.CLONE_MODE == SysConfig.OpMode.ViewType) && (1 == i))
                            {
                                SysConfig.DispCfg[i].DisplayOrientation.Orientation = DDCRotation.SecondaryRotationAngle;
                            }
                            else if (eViewType.CLONE_MODE == SysConfig.OpMode.ViewType)
                            {
                                SysConfig.DispCfg[i].DisplayOrientation.Orientation = DDCRotation.PrimaryRotationAngle;
                            }
                            else
                            {
                                SysConfig.DispCfg[i].DisplayOrientation.Orientation = CRotationInterface.GetRotationAngle(SysConfig.DispCfg[i].DisplayDev);
                            }
                        }

                        // One CAspectOptions is reused for every device. Only index, device and
                        // mode change between calls, so the op mode and view devices are set once.
                        CAspectOptions AspectOptions = new CAspectOptions();
                        AspectOptions.OpMode.ViewType = SysConfig.OpMode.ViewType;
                        AspectOptions.OpMode.U16NActiveDevices = SysConfig.OpMode.U16NActiveDevices;

                        for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                        {
                            AspectOptions.Views.Devices[i].U32DeviceID = SysConfig.DispCfg[i].DisplayDev.U32DeviceID;
                        }

                        for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                        {
                            AspectOptions.u16DeviceIndex = (ushort)i;
                            // curDevice and currentMode are set to the slot's own objects, not
                            // copies.
                            AspectOptions.curDevice = SysConfig.DispCfg[i].DisplayDev;
                            AspectOptions.currentMode = SysConfig.DispCfg[i].Resolution;

                            // A failed query keeps the scaling that was read from the driver
                            // configuration above.
                            if (GetAspectRatioSettings(ref AspectOptions))
                            {
                                SysConfig.DispCfg[i].Scaling.u32AspectOption = AspectOptions.u32CurrentAspectOption;
                                SysConfig.DispCfg[i].Scaling.u32DevCurrentXX = AspectOptions.customScalingX.u32CustomActionCurrent;
                                SysConfig.DispCfg[i].Scaling.u32DevCurrentYY = AspectOptions.customScalingY.u32CustomActionCurrent;
                            }
                        }

                        // True once the configuration query succeeded, even if the rotation or
                        // scaling queries failed.
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Applies the system configuration.
        /// </summary>
        /// <param name="SysConfig">Configuration to be applied.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool SetConfiguration(CSystemConfig SysConfig)
        {
            // Writes the configuration with one PutDeviceData, then applies rotation, scaling for
            // non-TV devices and TV parameters for TV devices through their own interfaces. Those
            // follow-up calls run only after the main write succeeded, and their results are not
            // checked.
            bool retVal = false;
            Utils.CUI_SYSTEM_CONFIG COMSysConfig = new Utils.CUI_SYSTEM_CONFIG();
            COMSysConfig.Init();

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (SysConfig != null))
            {
                try
                {
                    uint i = 0;
                    // Init has already prepared COMSysConfig; the translator writes the op mode
                    // code into it through ref.
                    TranslateViewOpModetoCOMOpMode(SysConfig.OpMode, ref COMSysConfig.dwOpMode);

                    // Only the active slots are copied; the rest of COMSysConfig stays as Init
                    // left it.
                    for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                    {
                        CDspConfig DspCfg = SysConfig.DispCfg[i];

                        COMSysConfig.DispCfg[i].dwDisplayDev = DspCfg.DisplayDev.U32DeviceID;
                        DspCfg.Resolution.AssignToCOMMode(ref COMSysConfig.DispCfg[i].Resolution);
                        COMSysConfig.dwDevRot[i] = DspCfg.DisplayOrientation.Orientation;

                        // Positions are sent only for extended desktop.
                        if (eViewType.EXTENDED_DESKTOP == SysConfig.OpMode.ViewType)
                        {
                            COMSysConfig.DispCfg[i].iBottom = DspCfg.Position.IBottom;
                            COMSysConfig.DispCfg[i].iLeft = DspCfg.Position.ILeft;
                            COMSysConfig.DispCfg[i].iRight = DspCfg.Position.IRight;
                            COMSysConfig.DispCfg[i].iTop = DspCfg.Position.ITop;
                        }

                        COMSysConfig.dwDevAspectOption[i] = DspCfg.Scaling.u32AspectOption;
                        COMSysConfig.dwDevCurrentXX[i] = DspCfg.Scaling.u32DevCurrentXX;
                        COMSysConfig.dwDevCurrentYY[i] = DspCfg.Scaling.u32DevCurrentYY;

                        // TV fields are sent only for slots whose device reports IsTV.
                        if (DspCfg.DisplayDev.IsTV())
                        {
                            COMSysConfig.DispCfg[i].bIsHDTV = DspCfg.TVParam.bIsHDTV;
                            COMSysConfig.DispCfg[i].dwAvbStandard = DspCfg.TVParam.u32AvbStandard;
                            COMSysConfig.DispCfg[i].dwTvFormat = DspCfg.TVParam.u32TvFormat;
                            COMSysConfig.DispCfg[i].dwTvStandard = DspCfg.TVParam.u32TvStandard;
                            COMSysConfig.DispCfg[i].dwOverScanX = DspCfg.TVParam.u32OverScanX;
                            COMSysConfig.DispCfg[i].dwOverScanY = DspCfg.TVParam.u32OverScanY;
                            COMSysConfig.DispCfg[i].dwFlags = DspCfg.TVParam.u32Flags;
                        }
                    }

                    // Both flags pass through from the caller; bIsInvOptimizationReqd defaults to
                    // true in CSystemConfig.
                    COMSysConfig.bIsInvOptimizationReqd = SysConfig.bIsInvOptimizationReqd;
                    COMSysConfig.bOnlyDispSettingsChanged = SysConfig.bOnlyDispSettingsChanged;

                    object Data = COMSysConfig;

                    if (igfxDev.PutDeviceData(Utils.CurSysConfig, ref Data))
                    {
                        CRotationInterface.CDDCRotationOptions DDCRotation = new CRotationInterface.CDDCRotationOptions();

                        // Clone mode sets rotation once as a pair taken from slots 0 and 1; other
                        // modes set each device's angle separately.
                        if (eViewType.CLONE_MODE == SysConfig.OpMode.ViewType)
                        {
                            for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                            {
                                DDCRotation.Views.Devices[i].U32DeviceID = SysConfig.DispCfg[i].DisplayDev.U32DeviceID;
                            }

                            // Reads DispCfg[1] even with a single active device. CSystemConfig
                            // always creates four slots, so this index exists.
                            DDCRotation.PrimaryRotationAngle = SysConfig.DispCfg[0].DisplayOrientation.Orientation;
                            DDCRotation.SecondaryRotationAngle = SysConfig.DispCfg[1].DisplayOrientation.Orientation;
                            CRotationInterface.SetDDCRotationSettings(DDCRotation);
                        }
                        else
                        {
                            for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                            {
                                CRotationInterface.SetRotationAngle(SysConfig.DispCfg[i].DisplayDev, SysConfig.DispCfg[i].DisplayOrientation.Orientation);
                            }
                        }

                        CAspectOptions AspectOptions = new CAspectOptions();
                        AspectOptions.OpMode.ViewType = SysConfig.OpMode.ViewType;
                        AspectOptions.OpMode.U16NActiveDevices = SysConfig.OpMode.U16NActiveDevices;

                        for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                        {
                            AspectOptions.Views.Devices[i].U32DeviceID = SysConfig.DispCfg[i].DisplayDev.U32DeviceID;
                        }

                        for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                        {
                            // TV devices are skipped here and handled by the TV loop below, so
                            // each active device gets exactly one of the two follow-up calls.
                            if (!SysConfig.DispCfg[i].DisplayDev.IsTV())
                            {
                                AspectOptions.u32CurrentAspectOption = SysConfig.DispCfg[i].Scaling.u32AspectOption;
                                AspectOptions.customScalingX.u32CustomActionCurrent = SysConfig.DispCfg[i].Scaling.u32DevCurrentXX;
                                AspectOptions.customScalingY.u32CustomActionCurrent = SysConfig.DispCfg[i].Scaling.u32DevCurrentYY;
                                AspectOptions.u16DeviceIndex = (ushort)i;
                                AspectOptions.curDevice.U32DeviceID = SysConfig.DispCfg[i].DisplayDev.U32DeviceID;
                                AspectOptions.currentMode = SysConfig.DispCfg[i].Resolution;
                                // The result is ignored, so a failed scaling write does not change
                                // retVal.
                                SetAspectRatioSettings(AspectOptions);
                            }
                        }

                        for (i = 0; i < SysConfig.OpMode.U16NActiveDevices; i++)
                        {
                            if (SysConfig.DispCfg[i].DisplayDev.IsTV())
                            {
                                // A new video-parameter object per TV device carries the slot's TV
                                // settings to TVParam.SetVideoParameter.
                                TVParam.CVideoParameter VideoParam = new TVParam.CVideoParameter();
                                VideoParam.curDevice.U32DeviceID = SysConfig.DispCfg[i].DisplayDev.U32DeviceID;
                                VideoParam.bIsHDTV = SysConfig.DispCfg[i].TVParam.bIsHDTV;
                                VideoParam.u32OverScanX = SysConfig.DispCfg[i].TVParam.u32OverScanX;
                                VideoParam.u32OverScanY = SysConfig.DispCfg[i].TVParam.u32OverScanY;
                                VideoParam.u32Flags = SysConfig.DispCfg[i].TVParam.u32Flags;
                                VideoParam.u32TVStandard = SysConfig.DispCfg[i].TVParam.u32TvStandard;
                                VideoParam.u32TvFormat = SysConfig.DispCfg[i].TVParam.u32TvFormat;
                                VideoParam.u32AvailableTVStandard = SysConfig.DispCfg[i].TVParam.u32AvbStandard;
                                TVParam.SetVideoParameter(VideoParam);
                            }
                        }

                        // True means the main write succeeded. The rotation, scaling and TV calls
                        // do not affect it.
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Detects the attached devices.
        /// </summary>
        /// <param name="DetectedDevs">Receives the attached devices.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetAvailableDevices(ref CDevice DetectedDevs)
        {
            bool retVal = false;
            Utils.CUI_DETECT_DEVICE DetectDevice = new Utils.CUI_DETECT_DEVICE();
            // Flag 2 selects this detection request; GetPassiveDetectDevices sends 3 and is
            // otherwise the same exchange.
            DetectDevice.dwFlags = 2;

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (DetectedDevs != null))
            {
                try
                {
                    object Data = DetectDevice;

                    // Boxed for the ref call; the cast below reads the driver's reply.
                    if (igfxDev.GetDeviceData(Utils.DetectDevice, ref Data))
                    {
                        DetectDevice = (Utils.CUI_DETECT_DEVICE)Data;
                        // The attached devices come back as one value, stored as it is in
                        // DetectedDevs.U32DeviceID.
                        DetectedDevs.U32DeviceID = DetectDevice.dwAttachedDevices;
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Detects the attached devices.
        /// </summary>
        /// <returns>Attached devices.</returns>
        public uint GetAvailableDevices()
        {
            // Same request as the ref overload but without a try block, so an exception from
            // GetDeviceData reaches the caller. On a failed call or a missing device the result is
            // dwAttachedDevices as the new struct left it.
            Utils.CUI_DETECT_DEVICE DetectDevice = new Utils.CUI_DETECT_DEVICE();
            DetectDevice.dwFlags = 2;

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if (igfxDev != null)
            {
                object Data = DetectDevice;

                if (igfxDev.GetDeviceData(Utils.DetectDevice, ref Data))
                {
                    DetectDevice = (Utils.CUI_DETECT_DEVICE)Data;
                }
            }

            return DetectDevice.dwAttachedDevices;
        }

        /// <summary>
        /// Passively detects the attached devices.
        /// </summary>
        /// <param name="DetectedDevs">Receives the attached devices.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetPassiveDetectDevices(ref CDevice DetectedDevs)
        {
            // Differs from GetAvailableDevices only in flag 3 and in having no try block, so
            // exceptions from the call reach the caller.
            bool retVal = false;
            Utils.CUI_DETECT_DEVICE DetectDevice = new Utils.CUI_DETECT_DEVICE();
            DetectDevice.dwFlags = 3;

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if (igfxDev != null)
            {
                object Data = DetectDevice;

                if (igfxDev.GetDeviceData(Utils.DetectDevice, ref Data))
                {
                    DetectDevice = (Utils.CUI_DETECT_DEVICE)Data;
                    DetectedDevs.U32DeviceID = DetectDevice.dwAttachedDevices;
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns true without reading sysConfig.
        /// </summary>
        public bool GetIsConfigValid(ref CBasicSystemConfig sysConfig)
        {
            return true;
        }

        /// <summary>
        /// Reads the modes supported by the topology.
        /// </summary>
        /// <param name="reqTopology">Requested topology.</param>
        /// <param name="reqModeList">Receives the optimal mode and the sorted mode list.</param>
        /// <returns>TRUE.</returns>
        public bool getGraphicsModes(ref CTopology reqTopology, ref CThreePipe_CSortedModeList reqModeList)
        {
            // Enumerates the modes the driver allows for the requested topology, stores the
            // driver's optimal mode and flags, and groups the progressive modes by resolution into
            // reqModeList.SortedModeList. There is no try block, and the result is true on every
            // path.
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if (igfxDev != null)
            {
                CUI_MODE_ENUM_ARGS ModeEnumArgs = new CUI_MODE_ENUM_ARGS();
                // The path array has three entries, so at most three paths fit; a fourth path
                // throws IndexOutOfRangeException, and that exception reaches the caller.
                ModeEnumArgs.systemTopology.pSafePathInfo = new CUI_PATH_INFO[3];
                // Unlike the other methods, the op mode sent here is the numeric value of the
                // eViewType enum itself, not the translated driver code.
                ModeEnumArgs.systemTopology.dwOpMode = Convert.ToUInt32(reqTopology.OpMode.ViewType);
                ModeEnumArgs.systemTopology.dwNumOfPaths = reqTopology.U32NumOfPaths;

                for (int pathIndex = 0; pathIndex < reqTopology.U32NumOfPaths; pathIndex++)
                {
                    CPathInfo ReqPath = reqTopology.PathInfo[pathIndex];

                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].dwTargetId = ReqPath.TargetDevice.U32DeviceID;
                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].eModeInfoType = (CUI_MODE_INFO_TYPE)ReqPath.EModeInfoType;
                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].eImpOrdinal = (CUI_IMP_ORDINAL)ReqPath.EImpOrdinal;

                    // Extended desktop gives each path its own source, numbered by path index;
                    // every other mode puts all paths on source 0.
                    if (eViewType.EXTENDED_DESKTOP == reqTopology.OpMode.ViewType)
                    {
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].dwSourceId = (uint)pathIndex;
                    }
                    else
                    {
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].dwSourceId = 0;
                    }

                    // TV paths send format and overscan and leave the refresh rate at the new
                    // struct's value; other paths send their refresh rate.
                    if (ReqPath.TargetDevice.IsTV())
                    {
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.tvFormats.dwCurrentTVFormat = ReqPath.currentMode.TVParam.u32TVFormat;
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.dwOverScanX = ReqPath.currentMode.TVParam.u32OverScanX;
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.dwOverScanY = ReqPath.currentMode.TVParam.u32OverScanY;
                    }
                    else
                    {
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRefreshRate = ReqPath.currentMode.U16RefreshRate;
                    }

                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceX = ReqPath.currentMode.U16HzRes;
                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wSourceY = ReqPath.currentMode.U16VtRes;
                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wRotation = ReqPath.currentMode.U16Rotation;
                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.wColorBPP = ReqPath.currentMode.U16PixelDepth;
                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCompensation = ReqPath.currentMode.compensationArgs.U16Compensation;
                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomX = ReqPath.currentMode.compensationArgs.U16CustomX;
                    ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomY = ReqPath.currentMode.compensationArgs.U16CustomY;

                    // Interlace maps to the scan-line order enum the same way as in
                    // CThreePipe_CMode.AssignToCOMMode.
                    if (ReqPath.currentMode.BInterlaceFlag)
                    {
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.bIsProgressive = _CUI_SCAN_LINE_ORDER.CUI_INTERLACED;
                    }
                    else
                    {
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].modeInfo.bIsProgressive = _CUI_SCAN_LINE_ORDER.CUI_PROGRESSIVE;
                    }

                    // Positions are sent only for extended desktop.
                    if (eViewType.EXTENDED_DESKTOP == reqTopology.OpMode.ViewType)
                    {
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].iTop = ReqPath.Position.ITop;
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].iBottom = ReqPath.Position.IBottom;
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].iLeft = ReqPath.Position.ILeft;
                        ModeEnumArgs.systemTopology.pSafePathInfo[pathIndex].iRight = ReqPath.Position.IRight;
                    }
                }

                // Optimal mode, flags and the mode list are read only when the call succeeds.
                // SortedModeList is appended to, not cleared.
                if (igfxDev.GetModeEnumArgs(Utils.ModeEnumArgsGuid, ref ModeEnumArgs))
                {
                    reqModeList.optimalMode.U16OptimalHzRes = ModeEnumArgs.optimalMode.wSourceX;
                    reqModeList.optimalMode.U16OptimalVtRes = ModeEnumArgs.optimalMode.wSourceY;
                    reqModeList.optimalMode.U16OptimalRefreshRate = Convert.ToUInt16(ModeEnumArgs.optimalMode.wRefreshRate);
                    reqModeList.optimalMode.U16OptimalPixelDepth = ModeEnumArgs.optimalMode.wColorBPP;
                    reqModeList.optimalMode.U16OptimalRotation = ModeEnumArgs.optimalMode.wRotation;
                    reqModeList.optimalMode.OptimalCompensation.U16Compensation = ModeEnumArgs.optimalMode.systemCompensation.stCurrentCompensation.wCompensation;
                    reqModeList.optimalMode.OptimalCompensation.U16CustomX = ModeEnumArgs.optimalMode.systemCompensation.stCurrentCompensation.wCustomX;
                    reqModeList.optimalMode.OptimalCompensation.U16CustomY = ModeEnumArgs.optimalMode.systemCompensation.stCurrentCompensation.wCustomY;
                    reqModeList.u32flags = ModeEnumArgs.dwFlags;

                    // SortedMode starts empty, and the first progressive mode replaces it. After
                    // that, a new group starts whenever width or height differs from the current
                    // group. Groups come only from consecutive runs: modes ordered 1024x768,
                    // 800x600, 1024x768 give three groups, two of them for 1024x768.
                    CThreePipe_CSortedMode SortedMode = new CThreePipe_CSortedMode();

                    for (int modeIndex = 0; modeIndex < ModeEnumArgs.dwNumOfModes; modeIndex++)
                    {
                        //Only progressive modes are listed.
                        if (_CUI_SCAN_LINE_ORDER.CUI_INTERLACED != ModeEnumArgs.pSafeModeInfo[modeIndex].bIsProgressive)
                        {
                            // The Count test tells the first progressive mode apart from later
                            // ones.
                            if (0 != SortedMode.ModeInfo.Count)
                            {
                                if ((SortedMode.U16HzRes != ModeEnumArgs.pSafeModeInfo[modeIndex].wSourceX)
                                    || (SortedMode.U16VtRes != ModeEnumArgs.pSafeModeInfo[modeIndex].wSourceY))
                                {
                                    // The finished group is stored before a new one starts for the
                                    // new resolution.
                                    reqModeList.SortedModeList.Add(SortedMode);
                                    SortedMode = new CThreePipe_CSortedMode(ModeEnumArgs.pSafeModeInfo[modeIndex].wSourceX, ModeEnumArgs.pSafeModeInfo[modeIndex].wSourceY);
                                }
                            }
                            else
                            {
                                SortedMode = new CThreePipe_CSortedMode(ModeEnumArgs.pSafeModeInfo[modeIndex].wSourceX, ModeEnumArgs.pSafeModeInfo[modeIndex].wSourceY);
                            }

                            // Every detail is stored as progressive, because interlaced modes were
                            // filtered out above.
                            CThreePipe_CSortedModeDetails ModeDetails = new CThreePipe_CSortedModeDetails();
                            // Convert.ToUInt16 keeps the refresh rate in the 16-bit scan rate
                            // field.
                            ModeDetails.SupportedRefreshRate.u16RefreshRate = Convert.ToUInt16(ModeEnumArgs.pSafeModeInfo[modeIndex].wRefreshRate);
                            ModeDetails.SupportedRefreshRate.IsInterlaced = false;
                            ModeDetails.BIsInterlaced = false;
                            ModeDetails.U16PixelDepth = ModeEnumArgs.pSafeModeInfo[modeIndex].wColorBPP;
                            ModeDetails.SupportedRotation = Convert.ToUInt32(ModeEnumArgs.pSafeModeInfo[modeIndex].wRotation);
                            ModeDetails.PreferredCompensation.U16Compensation = Convert.ToUInt16(ModeEnumArgs.pSafeModeInfo[modeIndex].stPreferredCompensation.wCompensation);
                            ModeDetails.PreferredCompensation.U16CustomX = ModeEnumArgs.pSafeModeInfo[modeIndex].stPreferredCompensation.wCustomX;
                            ModeDetails.PreferredCompensation.U16CustomY = ModeEnumArgs.pSafeModeInfo[modeIndex].stPreferredCompensation.wCustomY;
                            ModeDetails.SupportedCompensation.U16Compensation = Convert.ToUInt16(ModeEnumArgs.pSafeModeInfo[modeIndex].systemCompensation.stCompensationCaps.wCompensation);
                            ModeDetails.SupportedCompensation.U16CustomX = ModeEnumArgs.pSafeModeInfo[modeIndex].systemCompensation.stCompensationCaps.wCustomX;
                            ModeDetails.SupportedCompensation.U16CustomY = ModeEnumArgs.pSafeModeInfo[modeIndex].systemCompensation.stCompensationCaps.wCustomY;
                            SortedMode.ModeInfo.Add(ModeDetails);
                        }
                    }

                    // The group in progress is added after the loop. With no progressive mode at
                    // all, this is the empty group made before the loop.
                    reqModeList.SortedModeList.Add(SortedMode);
                }

                // Released whether or not the enumeration call succeeded.
                igfxDev.FreeModeEnumArgs();
            }

            return true;
        }

        /// <summary>
        /// Returns true without reading or changing ValAdvConfigMode.
        /// </summary>
        public bool ValidateAdviseConfigMode(ref CValidateAdviceCfgMode ValAdvConfigMode)
        {
            return true;
        }

        /// <summary>
        /// Reads the scaling settings of a device.
        /// </summary>
        /// <param name="Scaling">Device and mode, receives the scaling settings.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetAspectRatioSettings(ref CAspectOptions Scaling)
        {
            // Stays false unless the driver query succeeds.
            bool retVal = false;
            Utils.CUI_ASPECT_OPTIONS COMAspectOptions = new Utils.CUI_ASPECT_OPTIONS();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (Scaling != null))
            {
                try
                {
                    // The request names the device twice: by ID and, through u16DeviceIndex, by
                    // its slot among the four view devices.
                    COMAspectOptions.u32DeviceID = Scaling.curDevice.U32DeviceID;
                    // The current mode is written into the request through ref, so the driver
                    // answers for that mode.
                    Scaling.currentMode.AssignToCOMMode(ref COMAspectOptions.mode);
                    TranslateViewOpModetoCOMOpMode(Scaling.OpMode, ref COMAspectOptions.dwOperatingMode);
                    COMAspectOptions.dwPrimaryDevice = Scaling.Views.Devices[0].U32DeviceID;
                    COMAspectOptions.dwSecondaryDevice = Scaling.Views.Devices[1].U32DeviceID;
                    COMAspectOptions.dwThirdDevice = Scaling.Views.Devices[2].U32DeviceID;
                    COMAspectOptions.dwFourthDevice = Scaling.Views.Devices[3].U32DeviceID;
                    // At most one of the four flags is set, and an index of 4 or more sets none.
                    // Worked: index 2 sets only bIsThirdDevice.
                    COMAspectOptions.bIsPrimary = (0 == Scaling.u16DeviceIndex);
                    COMAspectOptions.bIsSecondaryDevice = (1 == Scaling.u16DeviceIndex);
                    COMAspectOptions.bIsThirdDevice = (2 == Scaling.u16DeviceIndex);
                    COMAspectOptions.bIsFourthDevice = (3 == Scaling.u16DeviceIndex);

                    object Data = COMAspectOptions;

                    if (igfxDev.GetDeviceData(Utils.DisplayCompensation, ref Data))
                    {
                        COMAspectOptions = (Utils.CUI_ASPECT_OPTIONS)Data;
                        // Current, supported and preferred options and the full X and Y ranges are
                        // copied; SetAspectRatioSettings later sends only part of this back.
                        Scaling.u32CurrentAspectOption = COMAspectOptions.dwCurrentAspectOption;
                        Scaling.u32SupportedAspectOption = COMAspectOptions.dwSupportedAspectOption;
                        Scaling.u32PreferredAspectOption = COMAspectOptions.dwPreferredAspectOption;
                        Scaling.customScalingX.u32CustomActionCurrent = COMAspectOptions.customScalingX.dwCustomActionCurrent;
                        Scaling.customScalingX.u32CustomActionMax = COMAspectOptions.customScalingX.dwCustomActionMax;
                        Scaling.customScalingX.u32CustomActionMin = COMAspectOptions.customScalingX.dwCustomActionMin;
                        Scaling.customScalingX.u32CustomDefault = COMAspectOptions.customScalingX.dwCustomDefault;
                        Scaling.customScalingX.u32CustomStep = COMAspectOptions.customScalingX.dwCustomStep;
                        Scaling.customScalingY.u32CustomActionCurrent = COMAspectOptions.customScalingY.dwCustomActionCurrent;
                        Scaling.customScalingY.u32CustomActionMax = COMAspectOptions.customScalingY.dwCustomActionMax;
                        Scaling.customScalingY.u32CustomActionMin = COMAspectOptions.customScalingY.dwCustomActionMin;
                        Scaling.customScalingY.u32CustomDefault = COMAspectOptions.customScalingY.dwCustomDefault;
                        Scaling.customScalingY.u32CustomStep = COMAspectOptions.customScalingY.dwCustomStep;
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Applies the scaling settings of a device.
        /// </summary>
        /// <param name="Scaling">Device, mode and scaling settings.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool SetAspectRatioSettings(CAspectOptions Scaling)
        {
            bool retVal = false;
            Utils.CUI_ASPECT_OPTIONS COMAspectOptions = new Utils.CUI_ASPECT_OPTIONS();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (Scaling != null))
            {
                try
                {
                    // Builds the same device, mode, op-mode and slot fields as
                    // GetAspectRatioSettings, so the driver matches the write to the same device
                    // slot.
                    COMAspectOptions.u32DeviceID = Scaling.curDevice.U32DeviceID;
                    Scaling.currentMode.AssignToCOMMode(ref COMAspectOptions.mode);
                    TranslateViewOpModetoCOMOpMode(Scaling.OpMode, ref COMAspectOptions.dwOperatingMode);
                    COMAspectOptions.dwPrimaryDevice = Scaling.Views.Devices[0].U32DeviceID;
                    COMAspectOptions.dwSecondaryDevice = Scaling.Views.Devices[1].U32DeviceID;
                    COMAspectOptions.dwThirdDevice = Scaling.Views.Devices[2].U32DeviceID;
                    COMAspectOptions.dwFourthDevice = Scaling.Views.Devices[3].U32DeviceID;
                    COMAspectOptions.bIsPrimary = (0 == Scaling.u16DeviceIndex);
                    COMAspectOptions.bIsSecondaryDevice = (1 == Scaling.u16DeviceIndex);
                    COMAspectOptions.bIsThirdDevice = (2 == Scaling.u16DeviceIndex);
                    COMAspectOptions.bIsFourthDevice = (3 == Scaling.u16DeviceIndex);
                    // Current and supported options are sent; the preferred option and range
                    // limits are not.
                    COMAspectOptions.dwCurrentAspectOption = Scaling.u32CurrentAspectOption;
                    COMAspectOptions.dwSupportedAspectOption = Scaling.u32SupportedAspectOption;

                    //Custom scaling.
                    if (8 == COMAspectOptions.dwCurrentAspectOption)
                    {
                        // Custom X and Y are sent only for option 8. For any other option they
                        // stay at the new struct's defaults.
                        COMAspectOptions.customScalingX.dwCustomActionCurrent = Scaling.customScalingX.u32CustomActionCurrent;
                        COMAspectOptions.customScalingY.dwCustomActionCurrent = Scaling.customScalingY.u32CustomActionCurrent;
                    }

                    object Data = COMAspectOptions;

                    // True only when the driver accepts the write.
                    if (igfxDev.PutDeviceData(Utils.DisplayCompensation, ref Data))
                    {
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the information of a display device.
        /// </summary>
        /// <param name="DevInfo">Device, receives the information.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetDisplayDeviceInfo(ref CDeviceInfo DevInfo)
        {
            bool retVal = false;
            Utils.CUI_DEVICE_INFO COMDevInfo = new Utils.CUI_DEVICE_INFO();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (DevInfo != null))
            {
                try
                {
                    // Only the device ID is sent; the reply fills the device-type flags and the
                    // native mode.
                    COMDevInfo.dwDeviceID = DevInfo.DisplayDev.U32DeviceID;

                    object Data = COMDevInfo;

                    if (igfxDev.GetDeviceData(Utils.DeviceInfo, ref Data))
                    {
                        COMDevInfo = (Utils.CUI_DEVICE_INFO)Data;
                        DevInfo.bIsAudioSupportedDevice = COMDevInfo.bIsAudioSupportedDevice;
                        DevInfo.bIsCEDevice = COMDevInfo.bIsCEDevice;
                        DevInfo.bIsDisplayLinkDevice = COMDevInfo.bIsDisplayLinkDevice;
                        DevInfo.bIsDPDevice = COMDevInfo.bIsDPDevice;
                        DevInfo.bIsHDMIDevice = COMDevInfo.bIsHDMIDevice;
                        DevInfo.bIsXVYCCSupportedDevice = COMDevInfo.bIsXVYCCSupportedDevice;
                        DevInfo.NativeMode.U16HzRes = COMDevInfo.NativeMode.vmHzRes;
                        DevInfo.NativeMode.U16VtRes = COMDevInfo.NativeMode.vmVtRes;
                        DevInfo.NativeMode.U16RefreshRate = COMDevInfo.NativeMode.vmRefreshRate;
                        DevInfo.NativeMode.U16PixelDepth = COMDevInfo.NativeMode.vmPixelDepth;
                        // Any non-zero InterlaceFlag counts as interlaced, as in CMode's
                        // CUIVIDEO_MODE constructor.
                        DevInfo.NativeMode.BInterlaceFlag = COMDevInfo.NativeMode.InterlaceFlag > 0;
                        DevInfo.NativeMode.U32SupportedStandard = COMDevInfo.NativeMode.dwSupportedStandard;
                        DevInfo.NativeMode.U32PreferredStandard = COMDevInfo.NativeMode.dwPreferredStandard;
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the connectors of a display device.
        /// </summary>
        /// <param name="ConnectorInfo">Device, receives the connector information.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetConnectorInfo(ref CConnectorInfo ConnectorInfo)
        {
            bool retVal = false;
            Utils.CUI_CONNECTOR_INFO COMConnectorInfo = new Utils.CUI_CONNECTOR_INFO();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (ConnectorInfo != null))
            {
                try
                {
                    // Only the device ID is sent; the four connector values come back from the
                    // driver.
                    COMConnectorInfo.dwDeviceID = ConnectorInfo.DisplayDev.U32DeviceID;

                    object Data = COMConnectorInfo;

                    if (igfxDev.GetDeviceData(Utils.ConnectorInfo, ref Data))
                    {
                        COMConnectorInfo = (Utils.CUI_CONNECTOR_INFO)Data;
                        ConnectorInfo.u32ActiveConnector = COMConnectorInfo.dwActiveConnector;
                        ConnectorInfo.u32AttachedConnector = COMConnectorInfo.dwAttachedConnector;
                        ConnectorInfo.u32DeviceInfo = COMConnectorInfo.dwDeviceInfo;
                        ConnectorInfo.u32SupportedConnector = COMConnectorInfo.dwSupportedConnector;
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds a basic or advanced custom mode.
        /// </summary>
        /// <param name="ModeInfo">Custom mode, receives the driver's error code in U32Flag.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool AddCustomMode(ref CCustomModeInfo ModeInfo)
        {
            bool retVal = false;
            Utils.CUI_ADD_CUSTOM_MODE COMCustomMode = new Utils.CUI_ADD_CUSTOM_MODE();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (ModeInfo != null))
            {
                try
                {
                    COMCustomMode.dwDeviceID = ModeInfo.DisplayDev.U32DeviceID;
                    // U32Flag selects the payload: 1 sends the basic mode and 2 the advanced
                    // timing. Any other value sends only the device, the flag and the force
                    // setting.
                    COMCustomMode.dwFlag = ModeInfo.U32Flag;
                    COMCustomMode.bForceModeAddition = ModeInfo.BForceModeAddition;

                    switch (ModeInfo.U32Flag)
                    {
                        case 1:
                            COMCustomMode.BasicMode.dwHActive = ModeInfo.BasicMode.U32HActive;
                            COMCustomMode.BasicMode.dwVActive = ModeInfo.BasicMode.U32VActive;
                            COMCustomMode.BasicMode.dwRR = ModeInfo.BasicMode.U32RR;
                            COMCustomMode.BasicMode.dwColor = ModeInfo.BasicMode.U32Color;
                            COMCustomMode.BasicMode.bScanType = ModeInfo.BasicMode.BScanType;
                            COMCustomMode.BasicMode.dwTimingAlgo = ModeInfo.BasicMode.U32TimingAlgo;
                            // Underscan is scaled by 1.5 and rounded by Convert.ToUInt32, which
                            // rounds halves to even. Worked: 10 becomes 15, 3 becomes 4.5 and then
                            // 4, and 5 becomes 7.5 and then 8.
                            COMCustomMode.BasicMode.dwUnderscan = Convert.ToUInt32(ModeInfo.BasicMode.U32Underscan * 1.5);
                            break;
                        case 2:
                            COMCustomMode.AdvMode.bHSyncPolarity = ModeInfo.AdvMode.BHSyncPolarity;
                            COMCustomMode.AdvMode.bScanType = ModeInfo.AdvMode.BScanType;
                            COMCustomMode.AdvMode.bVSyncPolarity = ModeInfo.AdvMode.BVSyncPolarity;
                            COMCustomMode.AdvMode.dwColor = ModeInfo.AdvMode.U32Color;
                            COMCustomMode.AdvMode.dwHActive = ModeInfo.AdvMode.U32HActive;
                            COMCustomMode.AdvMode.dwHBackPorch = ModeInfo.AdvMode.U32HBackPorch;
                            COMCustomMode.AdvMode.dwHFrontPorch = ModeInfo.AdvMode.U32HFrontPorch;
                            COMCustomMode.AdvMode.dwHSyncWidth = ModeInfo.AdvMode.U32HSyncWidth;
                            COMCustomMode.AdvMode.dwVActive = ModeInfo.AdvMode.U32VActive;
                            COMCustomMode.AdvMode.dwVBackPorch = ModeInfo.AdvMode.U32VBackPorch;
                            COMCustomMode.AdvMode.dwVFrontPorch = ModeInfo.AdvMode.U32VFrontPorch;
                            // The scan rate travels as hundredths in an integer. Convert rounds
                            // rather than truncates, so 59.94, stored as 5993.99…, still becomes
                            // 5994. GetCustomModeTiming divides by 100.0 to undo this.
                            COMCustomMode.AdvMode.dwVScanRate = Convert.ToUInt32(ModeInfo.AdvMode.DVScanRate * 100.0);
                            COMCustomMode.AdvMode.dwVSyncWidth = ModeInfo.AdvMode.U32VSyncWidth;
                            break;
                    }

                    object Data = COMCustomMode;

                    if (igfxDev.PutDeviceData(Utils.AddCustomModes, ref Data))
                    {
                        COMCustomMode = (Utils.CUI_ADD_CUSTOM_MODE)Data;
                        // On success U32Flag is overwritten with the driver's extended error, so
                        // the caller's input flag is lost and U32Flag now holds the outcome.
                        ModeInfo.U32Flag = (uint)COMCustomMode.ErrorInfo.ExtendedError;
                        retVal = true;
                    }
                    else
                    {
                        // A rejected write sets U32Flag to 1 and returns false; an exception
                        // leaves U32Flag as the caller set it.
                        ModeInfo.U32Flag = 1;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the custom modes of a device.
        /// </summary>
        /// <param name="ModeList">Device, receives the custom modes.</param>
        /// <returns>Number of custom modes.</returns>
        public uint GetCustomModes(ref CCustomModeList ModeList)
        {
            uint index = 0;
            Utils.CUI_CUSTOM_MODE_LIST COMModeList = new Utils.CUI_CUSTOM_MODE_LIST();
            COMModeList.Init();

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (ModeList != null))
            {
                try
                {
                    COMModeList.dwDeviceID = ModeList.DisplayDev.U32DeviceID;
                    // The flag passes through unchanged and selects which custom modes the driver
                    // lists.
                    COMModeList.dwFlag = ModeList.U32Flag;

                    object Data = COMModeList;

                    if (igfxDev.GetDeviceData(Utils.CustomModeList, ref Data))
                    {
                        COMModeList = (Utils.CUI_CUSTOM_MODE_LIST)Data;

                        // Modes are appended, so a reused list keeps its earlier entries unless
                        // CCustomModeList.Clear ran first.
                        for (index = 0; index < COMModeList.dwTotalModes; index++)
                        {
                            ModeList.Modelist.Add(new CBasicCustomMode(COMModeList.Modelist[index]));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // The count of modes returned by the driver, or 0 when the query failed.
            return index;
        }

        /// <summary>
        /// Reads the detailed timing of a basic custom mode.
        /// </summary>
        /// <param name="TimingInfo">Basic mode, receives the advanced timing.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetCustomModeTiming(ref CCustomModeTiming TimingInfo)
        {
            bool retVal = false;
            Utils.CUI_CUSTOM_MODE_TIMING COMTiming = new Utils.CUI_CUSTOM_MODE_TIMING();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (TimingInfo != null))
            {
                try
                {
                    COMTiming.dwDeviceID = TimingInfo.DisplayDev.U32DeviceID;
                    COMTiming.dwFlag = TimingInfo.U32Flag;
                    // Only the basic fields are sent; the driver answers with the full advanced
                    // timing for that basic mode. Underscan and timing algorithm are not part of
                    // this request.
                    COMTiming.BasicMode.dwHActive = TimingInfo.BasicMode.U32HActive;
                    COMTiming.BasicMode.dwVActive = TimingInfo.BasicMode.U32VActive;
                    COMTiming.BasicMode.dwRR = TimingInfo.BasicMode.U32RR;
                    COMTiming.BasicMode.dwColor = TimingInfo.BasicMode.U32Color;
                    COMTiming.BasicMode.bScanType = TimingInfo.BasicMode.BScanType;

                    object Data = COMTiming;

                    if (igfxDev.GetDeviceData(Utils.CustomModeTiming, ref Data))
                    {
                        COMTiming = (Utils.CUI_CUSTOM_MODE_TIMING)Data;
                        TimingInfo.AdvMode.BHSyncPolarity = COMTiming.AdvMode.bHSyncPolarity;
                        TimingInfo.AdvMode.BScanType = COMTiming.AdvMode.bScanType;
                        TimingInfo.AdvMode.BVSyncPolarity = COMTiming.AdvMode.bVSyncPolarity;
                        TimingInfo.AdvMode.U32Color = COMTiming.AdvMode.dwColor;
                        TimingInfo.AdvMode.U32HActive = COMTiming.AdvMode.dwHActive;
                        TimingInfo.AdvMode.U32HBackPorch = COMTiming.AdvMode.dwHBackPorch;
                        TimingInfo.AdvMode.U32HFrontPorch = COMTiming.AdvMode.dwHFrontPorch;
                        TimingInfo.AdvMode.U32HSyncWidth = COMTiming.AdvMode.dwHSyncWidth;
                        TimingInfo.AdvMode.U32VActive = COMTiming.AdvMode.dwVActive;
                        TimingInfo.AdvMode.U32VBackPorch = COMTiming.AdvMode.dwVBackPorch;
                        TimingInfo.AdvMode.U32VFrontPorch = COMTiming.AdvMode.dwVFrontPorch;
                        // Stored as hundredths, so 5994 comes back as 59.94, the inverse of
                        // AddCustomMode.
                        TimingInfo.AdvMode.DVScanRate = COMTiming.AdvMode.dwVScanRate / 100.0;
                        TimingInfo.AdvMode.U32VSyncWidth = COMTiming.AdvMode.dwVSyncWidth;
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Removes the listed custom modes of a device.
        /// </summary>
        /// <param name="ModeList">Device and the custom modes to be removed.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool RemoveCustomModes(ref CCustomModeList ModeList)
        {
            bool retVal = false;
            int index = 0;
            Utils.CUI_CUSTOM_MODE_LIST COMModeList = new Utils.CUI_CUSTOM_MODE_LIST();
            COMModeList.Init();

            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (ModeList != null))
            {
                try
                {
                    COMModeList.dwDeviceID = ModeList.DisplayDev.U32DeviceID;
                    COMModeList.dwFlag = ModeList.U32Flag;

                    // Each listed mode is copied into COMModeList.Modelist at the same index. A
                    // list longer than that array throws, which is caught and gives false.
                    for (index = 0; index < ModeList.Modelist.Count; index++)
                    {
                        ModeList.Modelist[index].CopyToCOMMode(ref COMModeList.Modelist[index]);
                    }

                    // index equals Modelist.Count after the loop, so the total sent matches the
                    // number of modes copied.
                    COMModeList.dwTotalModes = (uint)index;

                    object Data = COMModeList;

                    // Written with PutDeviceData on the same key that GetCustomModes reads with
                    // GetDeviceData.
                    if (igfxDev.PutDeviceData(Utils.CustomModeList, ref Data))
                    {
                        retVal = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the S3D capabilities of a device.
        /// </summary>
        /// <param name="S3DCaps">Device, receives the capabilities.</param>
        /// <returns>TRUE if the device supports S3D.</returns>
        public bool GetS3DCaps(ref CS3DCaps S3DCaps)
        {
            // Upper bound on per-mode entries copied, whatever ulNumEntries says.
            const int MaxS3DModes = 20;

            bool retVal = false;
            Utils.CUI_S3D_CAPS COMS3DCaps = new Utils.CUI_S3D_CAPS();
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (S3DCaps != null))
            {
                try
                {
                    COMS3DCaps.dwDeviceUID = S3DCaps.DisplayDev.U32DeviceID;

                    object Data = COMS3DCaps;

                    if (igfxDev.GetDeviceData(Utils.S3DGetCaps, ref Data))
                    {
                        COMS3DCaps = (Utils.CUI_S3D_CAPS)Data;
                        S3DCaps.BSupportsS3DLRFrames = COMS3DCaps.bSupportsS3DLRFrames;
                        S3DCaps.eCurrentS3DFormat = (eCUIS3DFormat)COMS3DCaps.eCurrentS3DFormat;

                        // Both limits apply. Worked: ulNumEntries 25 copies 20 entries, and
                        // ulNumEntries 3 copies 3.
                        for (int modeIndex = 0; (modeIndex < MaxS3DModes) && (modeIndex < COMS3DCaps.ulNumEntries); modeIndex++)
                        {
                            CS3DModeCaps ModeCaps = new CS3DModeCaps();
                            ModeCaps.U32ResWidth = COMS3DCaps.S3DCapsPerMode[modeIndex].ulResWidth;
                            ModeCaps.U32ResHeight = COMS3DCaps.S3DCapsPerMode[modeIndex].ulResHeight;
                            ModeCaps.U32RefreshRate = COMS3DCaps.S3DCapsPerMode[modeIndex].ulRefreshRate;
                            ModeCaps.IsInterlaced = COMS3DCaps.S3DCapsPerMode[modeIndex].bInterlaced;
                            ModeCaps.U32GFXS3DFormats = COMS3DCaps.S3DCapsPerMode[modeIndex].dwGFXS3DFormats;
                            ModeCaps.U32MonitorS3DFormats = COMS3DCaps.S3DCapsPerMode[modeIndex].dwMonitorS3DFormats;
                            ModeCaps.ByBPP = COMS3DCaps.S3DCapsPerMode[modeIndex].ucBPP;
                            // Entries are appended, so a reused CS3DCaps needs Clear first to
                            // avoid duplicates.
                            S3DCaps.S3DModelist.Add(ModeCaps);
                        }

                        // The result is the device's LR-frame support, not whether the query
                        // worked. A successful query on a device without that support returns
                        // false, with S3DModelist still filled.
                        retVal = S3DCaps.BSupportsS3DLRFrames;
                    }
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        public uint GetConvertedCOMOpMode(COperatingMode OpMode)
        {
            // Starts at 0, so a null, unknown or unmapped op mode yields 0.
            uint u32OpMode = 0;
            TranslateViewOpModetoCOMOpMode(OpMode, ref u32OpMode);
            return u32OpMode;
        }

        public COperatingMode GetConvertedUIOpMode(uint comOPMode)
        {
            // A new COperatingMode is returned; unknown codes give UNKNOWN with zero devices.
            COperatingMode OpMode = new COperatingMode();
            TranslateCOMOpModetoViewOpMode(ref OpMode, comOPMode);
            return OpMode;
        }

        /// <summary>
        /// Reads the AVI info frame of an HDMI device.
        /// </summary>
        /// <param name="hdmiInfo">Device, receives the info frame data.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool GetHDMIInfo(ref CHDMIInfo hdmiInfo)
        {
            bool retVal = false;
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (hdmiInfo != null))
            {
                Utils.CUI_AVI_INFOFRAME AviInfoFrame = new Utils.CUI_AVI_INFOFRAME();
                AviInfoFrame.Init();
                // Only the device ID is set before the query; the reply fills the rest.
                AviInfoFrame.dwDeviceID = hdmiInfo.uiDeviceID;

                object Data = AviInfoFrame;
                // No try block here, so exceptions from the call reach the caller.
                retVal = igfxDev.GetDeviceData(Utils.AVIFrameInfo, ref Data);
                // Unboxed whether or not the call succeeded.
                AviInfoFrame = (Utils.CUI_AVI_INFOFRAME)Data;

                // The caller's fields change only when the call succeeded and ErrorInfo reports no
                // error. The returned value is the call result alone, so true can come back with
                // hdmiInfo unchanged.
                if (retVal && (0 == AviInfoFrame.ErrorInfo.ErrorOccured))
                {
                    hdmiInfo.uiDeviceID = AviInfoFrame.dwDeviceID;
                    hdmiInfo.bITContent = AviInfoFrame.bITContent;
                    hdmiInfo.uiQRange = AviInfoFrame.dwQuantRange;
                    hdmiInfo.uiPAR = AviInfoFrame.dwAspectRatio;
                    hdmiInfo.uiFlags = AviInfoFrame.dwFlags;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Writes the AVI info frame of an HDMI device.
        /// </summary>
        /// <param name="hdmiInfo">Device and info frame data.</param>
        /// <returns>TRUE or FALSE.</returns>
        public bool SetHDMIInfo(ref CHDMIInfo hdmiInfo)
        {
            bool retVal = false;
            IgfxDev igfxDev = IgfxDev.GetDevInstance();

            if ((igfxDev != null) && (hdmiInfo != null))
            {
                Utils.CUI_AVI_INFOFRAME AviInfoFrame = new Utils.CUI_AVI_INFOFRAME();
                AviInfoFrame.dwDeviceID = hdmiInfo.uiDeviceID;
                AviInfoFrame.dwQuantRange = hdmiInfo.uiQRange;
                AviInfoFrame.bITContent = hdmiInfo.bITContent;
                AviInfoFrame.dwAspectRatio = hdmiInfo.uiPAR;
                AviInfoFrame.dwFlags = hdmiInfo.uiFlags;

                // Nothing is sent while uiFlags is 0, and the result is then false.
                if (0 < AviInfoFrame.dwFlags)
                {
                    object Data = AviInfoFrame;
                    retVal = igfxDev.PutDeviceData(Utils.AVIFrameInfo, ref Data);
                }
            }

            return retVal;
        }

        /// <summary>
        /// CConfig holds the display devices in a particular view.
        /// </summary>
        public class CConfig
        {   
            /// <summary>
            /// OpMode will be single display, clone, twin, extended but holds actual no of devices participating.
            /// </summary>
            public COperatingMode OpMode = new COperatingMode();

            /// <summary>
            /// Actual devices in the viewcollection.
            /// </summary>
            public CView ConfigElements = new CView();

            /// <summary>
            /// Resets the object to default value.
            /// </summary>
            public void Clear()
            {
            }
        }

        /// <summary>
        /// CAvailableViews holds the list of Available views of same active display count.
        /// </summary>
        public class CAvailableViews
        {
            /// <summary>
            /// No of active displays in this CAvailableViews.
            /// </summary>
            public ushort u16NActiveDevices = 0;

            /// <summary>
            /// List of Available valid Views of same active displays.
            /// </summary>
            public List<CView> ViewList = new List<CView>();

            /// <summary>
            /// Resets the object.
            /// </summary>
            public void Clear()
            {
                // Drops the views but keeps u16NActiveDevices.
                ViewList.Clear();
            }
        }

        /// <summary>
        /// CAvailableViewTypes holds the list of CAvailableViews according to active display count,
        /// of one particular ViewType.
        /// </summary>
        public class CAvailableViewTypes
        {
            /// <summary>
            /// Type of the view i.e. Single, TWIN, CLONE OR EXTENDED.
            /// </summary>
            public eViewType ViewType = new eViewType();

            /// <summary>
            /// List of CAvailableViews of same Viewtype with different active displays.
            /// </summary>
            public List<CAvailableViews> AvailableViewsList = new List<CAvailableViews>();

            /// <summary>
            /// Resets the object.
            /// </summary>
            public void Clear()
            {
                // Drops the buckets but keeps ViewType.
                AvailableViewsList.Clear();
            }

            /// <summary>
            /// Method to find the Index equal to the NActiveDevices.
            /// </summary>
            /// <param name="NActiveDevices">Active Device Count.</param>
            /// <returns>Index of the CAvailableViews having u16NActiveDevices equal to NActiveDevices.</returns>
            public int GetIndexOf(ushort NActiveDevices)
            {
                // Linear search returning the first bucket with the given device count, or -1.
                // GetTotalConfig relies on -1 to create a new bucket.
                int Index = -1;
                int i = -1;

                try
                {
                    for (i = 0; i < this.AvailableViewsList.Count; i++)
                    {
                        if (NActiveDevices == (AvailableViewsList[i].u16NActiveDevices))
                        {
                            Index = i;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }

                return Index;
            }
        }

        /// <summary>
        /// CAvailableConfigsholds the list of CAvailableViewTypes of different view types.
        /// </summary>
        public class CAvailableConfigs
        {           
            /// <summary>
            /// Max displays found in limits of MAX_ACTIVE_DISPLAY provided by driver.
            /// </summary>
            public uint u32AvailableDevs = 0;

            /// <summary>
            /// List of valid Configs of the driver.
            /// </summary>
            public List<CAvailableViewTypes> AvailableViewTypesList = new List<CAvailableViewTypes>();

            /// <summary>
            /// Resets the object.
            /// </summary>
            public void Clear()
            {
                u32AvailableDevs = 0;
                AvailableViewTypesList.Clear();
            }

            /// <summary>
            ///  Method to find the Index equal to the ViewType.
            /// </summary>
            /// <param name="ViewType">The View Type.</param>
            /// <returns>Index of the CAvailableViewTypes defined by the ViewType.</returns>
            public int GetIndexOf(eViewType ViewType)
            {
                // Linear search for the first entry with the view type, or -1 when none exists.
                int Index = -1;
                int i = -1;

                try
                {                    
                    for (i = 0; i < this.AvailableViewTypesList.Count; i++)
                    {
                        if (ViewType == this.AvailableViewTypesList[i].ViewType)
                        {
                            Index = i;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }

                return Index;
            }

            /// <summary>
            /// Method to check if the View Collection is valid.
            /// </summary>
            /// <param name="Config">Config defining the Device and ViewType.</param>
            /// <returns>TRUE or FALSE.</returns>
            public bool IsValidConfig(CConfig Config)
            {
                // True when some view under the same view type and device count matches
                // Config.ConfigElements through CView.Compare. The break leaves only the innermost
                // loop, but retVal is never reset, so one match is enough.
                bool retVal = false;

                try
                {
                    foreach (CAvailableViewTypes AvailableViewTypes in AvailableViewTypesList)
                    {
                        if (Config.OpMode.ViewType == AvailableViewTypes.ViewType)
                        {
                            foreach (CAvailableViews AvailableViews in AvailableViewTypes.AvailableViewsList)
                            {
                                if (Config.OpMode.U16NActiveDevices == AvailableViews.u16NActiveDevices)
                                {
                                    //loop to check that the config is supported or not.
                                    foreach (CView View in AvailableViews.ViewList)
                                    {
                                        if (Config.ConfigElements.Compare(View))
                                        {
                                            retVal = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                return retVal;
            }

            /// <summary>
            /// Updates the device at index "u16CorruptDeviceIndex" so that the config is valid.
            /// </summary>
            /// <param name="ViewCollection">List of Views of same active display attached.</param>
            /// <param name="View">Views updated if one in list is found that contains device other than the one to be corrected
            /// as "u16CorruptDeviceIndex" along with the device at u16CorruptDeviceIndex.</param>
            /// <param name="u16CorruptDeviceIndex">Index of corrupt device in View.</param>
            /// <returns>TRUE or FALSE.</returns>
            private bool MakeCorruptConfigValid(CAvailableViews ViewCollection, ref CView View, ushort u16CorruptDeviceIndex)
            {
                // Takes the first view for which CompareExcluded against View and the given index
                // returns true. Only that index's device is copied into View; its other slots keep
                // their values.
                bool retVal = false;

                try
                {
                    foreach (CView CurrentView in ViewCollection.ViewList)
                    {
                        if (View.CompareExcluded(CurrentView, u16CorruptDeviceIndex))
                        {
                            retVal = true;
                            View.Devices[u16CorruptDeviceIndex].U32DeviceID = CurrentView.Devices[u16CorruptDeviceIndex].U32DeviceID;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }

                return retVal;
            }

            /// <summary>
            /// Method to make the Configuration valid using the u16FixedDevice value as a base.
            /// </summary>
            /// <param name="Config">Config that needs to be validated.</param>
            /// <param name="u16FixedDevice">Assuming u16FixedDevice is a valid value.</param>
            /// <returns>TRUE or FALSE.</returns>
            public bool MakeConfigValid(ref CConfig Config, ushort u16FixedDevice)
            {               
                // Starts from IsValidConfig, then works inside the first bucket with the same view
                // type and device count. It tries in order: an exact match, replacing a repeated
                // device, replacing each non-fixed slot, copying a whole view sharing the fixed
                // slot's device, and finally copying the bucket's first view. With no such bucket
                // the IsValidConfig result is returned. u16FixedDevice is a slot index, not a
                // device ID.
                bool retVal = IsValidConfig(Config);

                try
                {    
                    ushort DupDeviceIndex = 0;

                    foreach (CAvailableViewTypes AvailableViewTypes in AvailableViewTypesList)
                    {                        
                        if (Config.OpMode.ViewType == AvailableViewTypes.ViewType)
                        {
                            foreach (CAvailableViews AvailableViews in AvailableViewTypes.AvailableViewsList)
                            {
                                if (Config.OpMode.U16NActiveDevices == AvailableViews.u16NActiveDevices)
                                {
                                    //loop to check that the config is supported or not.
                                    foreach (CView View in AvailableViews.ViewList)
                                    {
                                        // An exact match needs no change; the break leaves only
                                        // this view loop.
                                        if (Config.ConfigElements.Compare(View))
                                        {
                                            retVal = true;
                                            break;
                                        }
                                    }

                                    //Loop to find and replace corrupt device.
                                    if (false == retVal)
                                    {
                                        // Reset before IsDeviceRepeating writes the repeated slot
                                        // through ref; u16FixedDevice is passed so that slot is
                                        // left alone.
                                        DupDeviceIndex = 0;

                                        //try to find dup device Index.
                                        if (true == Config.ConfigElements.IsDeviceRepeating(ref DupDeviceIndex, u16FixedDevice))
                                        {
                                            if (true == MakeCorruptConfigValid(AvailableViews, ref  Config.ConfigElements, DupDeviceIndex))
                                            {
                                                retVal = true;
                                                // This break leaves the bucket loop, so the
                                                // remaining steps are skipped.
                                                break;
                                            }
                                        }                                        
                                    }

                                    if (false == retVal)
                                    {
                                        // Slots are tried from 0 upward, skipping the fixed one,
                                        // and the first that can be repaired wins. Worked: with
                                        // fixed slot 0, slot 1 is tried, then 2, then 3.
                                        for (ushort index = 0; index < MAX_ACTIVE_DISPLAYS; index++)
                                        {
                                            if (index != u16FixedDevice)
                                            {
                                                if (true == MakeCorruptConfigValid(AvailableViews, ref  Config.ConfigElements, index))
                                                {
                                                    retVal = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }                                    

                                    //loop to find the config that has fixed display as one of its device element.
                                    if (false == retVal)
                                    {
                                        foreach (CView View in AvailableViews.ViewList)
                                        {
                                            // A view qualifies when it holds the same device in
                                            // the fixed slot.
                                            if (View.Devices[u16FixedDevice].U32DeviceID == Config.ConfigElements.Devices[u16FixedDevice].U32DeviceID)
                                            {
                                                // The whole view is copied, every slot included; the
                                                // fixed slot's device stays the same because it
                                                // matched.
                                                for (int i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                                                {
                                                    Config.ConfigElements.Devices[i].U32DeviceID = View.Devices[i].U32DeviceID;
                                                }

                                                retVal = true;
                                                break;
                                            }
                                        }
                                    }                                    

                                    //if everything else fails, assign first member of same OpMode as config.
                                    if (false == retVal)
                                    {
                                        // Last resort: the bucket's first view replaces every
                                        // slot, so the fixed device may change here.
                                        if (AvailableViews.ViewList != null && AvailableViews.ViewList[0] != null)
                                        {
                                            for (int i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                                            {
                                                Config.ConfigElements.Devices[i].U32DeviceID = AvailableViews.ViewList[0].Devices[i].U32DeviceID;
                                            }

                                            retVal = true;
                                        }
                                    }

                                    // Only the first bucket with the right device count is
                                    // considered; this break leaves the bucket loop whether or not
                                    // a repair worked.
                                    break;
                                }
                            }                            
                        }
                    }       
                }
                catch (Exception)
                {
                }

                return retVal;
            }
        }

        /// <summary>
        /// Represents a particular Display Mode.
        /// </summary>
        public class CMode
        {
            /// <summary>
            /// Horizontal Resolution
            /// </summary>
            private ushort u16HzRes;

            /// <summary>
            /// Vertical Resolution
            /// </summary>
            private ushort u16VtRes;

            /// <summary>
            /// RefreshRate
            /// </summary>
            private ushort u16RefreshRate;

            /// <summary>
            /// Pixel Depth
            /// </summary>
            private ushort u16PixelDepth;

            /// <summary>
            /// Supported TV mode type
            /// </summary>
            private uint u32SupportedStandard;

            /// <summary>
            /// Preferred TV mode type
            /// </summary>
            private uint u32PreferredStandard;

            /// <summary>
            /// Is this mode interlaced or not
            /// </summary>
            private bool bInterlaceFlag;

            public CMode()
            {
            }

            /// <summary>
            /// Only resolution and refresh rate are set; depth, standards and interlace keep their
            /// defaults.
            /// </summary>
            public CMode(ushort u16HzResolution, ushort u16VtResolution, ushort u16RR)
            {
                this.U16HzRes = u16HzResolution;
                this.U16VtRes = u16VtResolution;
                this.U16RefreshRate = u16RR;
            }

            /// <summary>
            /// Copies every field of the driver mode; any non-zero InterlaceFlag counts as
            /// interlaced.
            /// </summary>
            public CMode(Utils.CUIVIDEO_MODE COMMode)
            {
                this.U16HzRes = COMMode.vmHzRes;
                this.U16VtRes = COMMode.vmVtRes;
                this.U16RefreshRate = COMMode.vmRefreshRate;
                this.U16PixelDepth = COMMode.vmPixelDepth;
                this.U32SupportedStandard = COMMode.dwSupportedStandard;
                this.U32PreferredStandard = COMMode.dwPreferredStandard;
                this.BInterlaceFlag = COMMode.InterlaceFlag > 0 ? true : false;
            }

            public ushort U16HzRes
            {
                get { return u16HzRes; }
                set { u16HzRes = value; }
            }

            public ushort U16VtRes
            {
                get { return u16VtRes; }
                set { u16VtRes = value; }
            }

            public ushort U16RefreshRate
            {
                get { return u16RefreshRate; }
                set { u16RefreshRate = value; }
            }

            public ushort U16PixelDepth
            {
                get { return u16PixelDepth; }
                set { u16PixelDepth = value; }
            }

            public uint U32SupportedStandard
            {
                get { return u32SupportedStandard; }
                set { u32SupportedStandard = value; }
            }

            public uint U32PreferredStandard
            {
                get { return u32PreferredStandard; }
                set { u32PreferredStandard = value; }
            }

            public bool BInterlaceFlag
            {
                get { return bInterlaceFlag; }
                set { bInterlaceFlag = value; }
            }

            public void Clear()
            {
                this.U16HzRes = 0;
                this.U16VtRes = 0;
                this.U16RefreshRate = 0;
                this.U16PixelDepth = 0;
                this.U32SupportedStandard = 0;
                this.U32PreferredStandard = 0;
                this.BInterlaceFlag = false;
            }

            /// <summary>
            /// Copies all seven values, so the two modes then compare equal.
            /// </summary>
            public void Assign(CMode Mode)
            {
                this.U16HzRes = Mode.U16HzRes;
                this.U16VtRes = Mode.U16VtRes;
                this.U16RefreshRate = Mode.U16RefreshRate;
                this.U16PixelDepth = Mode.U16PixelDepth;
                this.U32SupportedStandard = Mode.U32SupportedStandard;
                this.U32PreferredStandard = Mode.U32PreferredStandard;
                this.BInterlaceFlag = Mode.BInterlaceFlag;
            }

            /// <summary>
            /// Same mapping as the CUIVIDEO_MODE constructor, applied to an existing object.
            /// </summary>
            public void AssignFromCOMMode(Utils.CUIVIDEO_MODE COMMode)
            {
                this.U16HzRes = COMMode.vmHzRes;
                this.U16VtRes = COMMode.vmVtRes;
                this.U16RefreshRate = COMMode.vmRefreshRate;
                this.U16PixelDepth = COMMode.vmPixelDepth;
                this.U32SupportedStandard = COMMode.dwSupportedStandard;
                this.U32PreferredStandard = COMMode.dwPreferredStandard;
                this.BInterlaceFlag = COMMode.InterlaceFlag > 0 ? true : false;
            }

            /// <summary>
            /// This driver mode type carries no TV standards here, so the two standard fields keep
            /// their old values.
            /// </summary>
            public void AssignFromCOMMode(CUI_MODE_INFO COMMode)
            {
                this.U16HzRes = COMMode.wSourceX;
                this.U16VtRes = COMMode.wSourceY;
                this.U16RefreshRate = Convert.ToUInt16(COMMode.wRefreshRate);
                this.U16PixelDepth = Convert.ToUInt16(COMMode.wColorBPP);
                this.BInterlaceFlag = ((int)(COMMode.bIsProgressive) > 0) ? true : false;
            }

            /// <summary>
            /// The inverse of AssignFromCOMMode(CUIVIDEO_MODE); all seven values are written.
            /// </summary>
            public void AssignToCOMMode(ref Utils.CUIVIDEO_MODE COMMode)
            {
                COMMode.vmHzRes = this.U16HzRes;
                COMMode.vmVtRes = this.U16VtRes;
                COMMode.vmRefreshRate = this.U16RefreshRate;
                COMMode.vmPixelDepth = this.U16PixelDepth;
                COMMode.dwSupportedStandard = this.U32SupportedStandard;
                COMMode.dwPreferredStandard = this.U32PreferredStandard;
                // Convert.ToUInt16 on a bool gives 1 for true and 0 for false.
                COMMode.InterlaceFlag = Convert.ToUInt16(this.BInterlaceFlag);
            }

            /// <summary>
            /// U32SupportedStandard is left out of the comparison, so two modes differing only in
            /// supported standards count as equal.
            /// </summary>
            public bool Compare(CMode CompareMode)
            {
                bool retVal = true;

                if ((u16HzRes != CompareMode.u16HzRes)
                    || (u16VtRes != CompareMode.u16VtRes)
                    || (u16RefreshRate != CompareMode.u16RefreshRate)
                    || (u16PixelDepth != CompareMode.u16PixelDepth)
                    || (bInterlaceFlag != CompareMode.bInterlaceFlag)
                    || (u32PreferredStandard != CompareMode.u32PreferredStandard))
                {
                    retVal = false;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Marked serializable so the DataContractSerializer-based DeepCopy helpers can copy paths
        /// and topologies that hold rectangles.
        /// </summary>
        [Serializable()]
        public class CRectangle
        {
            /// <summary>
            /// Left of the rectangle. 
            /// </summary>
            private int iLeft;

            /// <summary>
            /// Right of the rectangle.
            /// </summary>
            private int iRight;

            /// <summary>
            /// Top of the rectangle.
            /// </summary>
            private int iTop;

            /// <summary>
            /// Bottom of the rectangle.
            /// </summary>
            private int iBottom;

            public int ILeft
            {
                get { return this.iLeft; }
                set { this.iLeft = value; }
            }

            public int IRight
            {
                get { return this.iRight; }
                set { this.iRight = value; }
            }

            public int ITop
            {
                get { return this.iTop; }
                set { this.iTop = value; }
            }

            public int IBottom
            {
                get { return this.iBottom; }
                set { this.iBottom = value; }
            }

            public void Clear()
            {
                this.iLeft = 0;
                this.iRight = 0;
                this.iTop = 0;
                this.iBottom = 0;
            }

            /// <summary>
            /// Equal only when all four edges match exactly.
            /// </summary>
            public bool Compare(CRectangle CompareData)
            {
                bool retVal = false;

                if ((CompareData.iLeft == this.iLeft) &&
                    (CompareData.iRight == this.iRight) &&
                    (CompareData.iTop == this.iTop) &&
                    (CompareData.iBottom == this.iBottom))
                {
                    retVal = true;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Represents the display orientation
        /// </summary>
        public class CRotation
        {
            /// <summary>
            /// Display orientation 
            /// </summary>
            private uint orientation;

            /// <summary>
            /// Display orientation 
            /// </summary>
            public uint Orientation
            {
                get { return orientation; }
                set { orientation = value; }
            }

            /// <summary>
            /// To check whether the orientation is landscape.
            /// </summary>
            /// <returns>true if the orientation is landscape.</returns>
            public bool IsLandscape()
            {
                // Only the values 0 and 2 count as landscape.
                bool retVal = false;

                if ((0 == orientation)
                    || (2 == orientation))
                {
                    retVal = true;
                }

                return retVal;
            }

            /// <summary>
            /// To check whether the orientation is Portrait.
            /// </summary>
            /// <returns>true if the orientation is Portrait.</returns>
            public bool IsPortrait()
            {
                // Only the values 1 and 4 count as portrait.
                bool retVal = false;

                if ((1 == orientation)
                    || (4 == orientation))
                {
                    retVal = true;
                }

                return retVal;
            }
        }

        /// <summary>
        /// User defined aspect scaling 
        /// </summary>
        public class CAspectScaling
        {
            /// <summary>
            /// Type of scaling.
            /// </summary>
            public uint u32AspectOption;

            /// <summary>
            /// Custom Scaling X value.
            /// </summary>
            public uint u32DevCurrentXX;

            /// <summary>
            /// Custom Scaling Y value.
            /// </summary>
            public uint u32DevCurrentYY;

            /// <summary>
            /// The options must match. Custom X and Y matter only when both use option 8, so two
            /// non-custom settings with different stored X and Y compare equal.
            /// </summary>
            public bool Compare(CAspectScaling ComparisonData)
            {
                bool retVal = false;

                if (ComparisonData.u32AspectOption == this.u32AspectOption)
                {
                    //Custom scaling.
                    if (8 == ComparisonData.u32AspectOption)
                    {
                        if ((ComparisonData.u32DevCurrentXX == this.u32DevCurrentXX)
                            && (ComparisonData.u32DevCurrentYY == this.u32DevCurrentYY))
                        {
                            retVal = true;
                        }
                    }
                    else
                    {
                        retVal = true;
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// TV specific data.
        /// </summary>
        public class CTVModeParams
        { 
            /// <summary>
            /// Whether HD or SD.
            /// </summary>
            public bool bIsHDTV;

            /// <summary>
            /// TV Standard e.g. NTSC_M, PAL_B etc.
            /// </summary>
            public uint u32TvStandard;

            /// <summary>
            /// TV Format i.e. SVideo, Composite, Compnent etc.
            /// </summary>
            public uint u32TvFormat;

            /// <summary>
            /// Flag.
            /// </summary>
            public uint u32Flags;

            /// <summary>
            /// AVLBLTVStandard i.e. unsupported, supported.
            /// </summary>
            public uint u32AvbStandard;

            /// <summary>
            /// Overscan in X.            
            /// </summary>
            public uint u32OverScanX;

            /// <summary>
            /// Overscan in Y.
            /// </summary>
            public uint u32OverScanY;

            /// <summary>
            /// Only the standard and both overscans are compared; HDTV, format, flags and available
            /// standards are ignored.
            /// </summary>
            public bool Compare(CTVModeParams ComparisonData)
            {
                bool retVal = true;

                if ((ComparisonData.u32TvStandard != this.u32TvStandard)
                    || (ComparisonData.u32OverScanX != this.u32OverScanX)
                    || (ComparisonData.u32OverScanY != this.u32OverScanY))
                {
                    retVal = false;
                }

                return retVal;
            }
        }

        /// <summary>
        /// This will hold the device and its setting for a particular view.
        /// </summary>
        public class CDspConfig
        {
            /// <summary>
            /// Holds the Device ID.
            /// </summary>
            public CDevice DisplayDev = new CDevice();

            /// <summary>
            /// Holds the resolution.
            /// </summary>
            public CMode Resolution = new CMode();

            /// <summary>
            /// Current pan for the device.
            /// </summary>
            public CRectangle Position = new CRectangle();

            /// <summary>
            /// Current orientation/Rotation for the device.
            /// </summary>
            public CRotation DisplayOrientation = new CRotation();

            /// <summary>
            /// Holds the current TV settings like TVStandard,TVFormat etc. for the device with TV.
            /// </summary>
            public CTVModeParams TVParam = new CTVModeParams();

            /// <summary>
            /// Current Scaling option for the device.
            /// </summary>
            public CAspectScaling Scaling = new CAspectScaling();

            /// <summary>
            /// Resets the object to its default value
            /// </summary>
            public void Clear()
            {
                // Resets device, resolution and position only; orientation, TV and scaling values
                // survive.
                this.DisplayDev.U32DeviceID = 0;
                Resolution.Clear();
                Position.Clear();
            }
        }

        /// <summary>
        /// This will hold the device and its setting for a particular view.
        /// </summary>
        public class CBasicDspConfig
        {
            /// <summary>
            /// Holds the Device ID.
            /// </summary>
            public CDevice DisplayDev = new CDevice();

            /// <summary>
            /// Holds the resolution.
            /// </summary>
            public CMode Resolution = new CMode();

            /// <summary>
            /// Current pan for the device.
            /// </summary>
            public CRectangle Position = new CRectangle();

            /// <summary>
            /// Holds the current TV settings like TVStandard,TVFormat etc. for the device with TV.
            /// </summary>
            public CTVModeParams TVParam = new CTVModeParams();

            /// <summary>
            /// Resets the object to its default value
            /// </summary>
            public void Clear()
            {
                // Same partial reset as CDspConfig.Clear: TV values survive.
                this.DisplayDev.U32DeviceID = 0;
                Resolution.Clear();
                Position.Clear();
            }
        }

        /// <summary>
        /// This class holds the current information of the System
        /// </summary>
        public class CSystemConfig
        {
            /// <summary>
            /// OpMode will be single display, clone, twin, extended but holds actual no of devices participating.
            /// </summary>
            public COperatingMode OpMode = new COperatingMode();

            /// <summary>
            /// current setting of each device is specified by DispCfg for particular views.
            /// </summary>
            public CDspConfig[] DispCfg = new CDspConfig[MAX_ACTIVE_DISPLAYS];

            /// <summary>
            /// All four slots are created up front, so code can index DispCfg[0] to DispCfg[3]
            /// without null checks, whatever the active count.
            /// </summary>
            public CSystemConfig()
            {
                for (uint i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                {
                    DispCfg[i] = new CDspConfig();
                }
            }

            //Optimization required for the current configuration
            public bool bIsInvOptimizationReqd = true;

            /// <summary>
            /// Passed to the driver unchanged by SetConfiguration.
            /// </summary>
            public bool bOnlyDispSettingsChanged;

            /// <summary>
            /// Checks, in order, op mode, devices, resolutions, orientations, scaling, TV
            /// parameters and, for extended desktop only, positions. It stops at the first
            /// difference. All four slots are compared regardless of the active count, so data left
            /// in unused slots can make two configurations differ.
            /// </summary>
            public bool CompareSysConfig(CSystemConfig CompareConfig)
            {
                if(CompareConfig == null)
                {
                    return false;
                }

                bool retVal = true;
                int i = 0;
                try
                {
                    // OpMode.Compare decides first; the slot checks run only when it reports a
                    // match.
                    retVal = OpMode.Compare(CompareConfig.OpMode);

                    if (retVal)
                    {
                        for (i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                        {
                            if (CompareConfig.DispCfg[i].DisplayDev.U32DeviceID != (DispCfg[i].DisplayDev.U32DeviceID))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }

                    if (retVal)
                    {
                        for (i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                        {
                            if (false == DispCfg[i].Resolution.Compare(CompareConfig.DispCfg[i].Resolution))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }

                    if (retVal)
                    {
                        for (i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                        {
                            if (CompareConfig.DispCfg[i].DisplayOrientation.Orientation != (DispCfg[i].DisplayOrientation.Orientation))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }

                    if (retVal)
                    {
                        for (i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                        {
                            if (false == DispCfg[i].Scaling.Compare(CompareConfig.DispCfg[i].Scaling))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }

                    if (retVal)
                    {
                        for (i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                        {
                            // TV parameters count only where this configuration's device is a TV.
                            if (DispCfg[i].DisplayDev.IsTV())
                            {
                                if (false == DispCfg[i].TVParam.Compare(CompareConfig.DispCfg[i].TVParam))
                                {
                                    retVal = false;
                                    break;
                                }
                            }
                        }
                    }
                    
                    // Positions matter only for extended desktop; in other modes differing
                    // positions are ignored.
                    if ((true == retVal) && (eViewType.EXTENDED_DESKTOP == OpMode.ViewType))
                    {
                        for (i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                        {
                            if (false == DispCfg[i].Position.Compare(CompareConfig.DispCfg[i].Position))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                return retVal;
            }

            /// <summary>
            /// Method returns the Index of the CDispCfg corresponding to 
            /// the device provided.
            /// </summary>
            /// <param name="U32DevID">Device id.</param>
            /// <returns>Index of the CDispCfg corresponding to the Device id.</returns>
            public int GetDevIndexInCfg(uint U32DevID)
            {
                int index = -1;

                try
                {
                    // Device ID 0 never matches, so asking for 0 returns -1 instead of the first
                    // empty slot.
                    if (0 != U32DevID)
                    {
                        int i = 0;
                        for (i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                        {
                            if (U32DevID == DispCfg[i].DisplayDev.U32DeviceID)
                            {
                                index = i;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                return index;
            }
        }

        /// <summary>
        /// This will hold the device and its setting for a particular view.
        /// </summary>
        public class CValidateAdviceCfgMode
        {
            /// <summary>
            /// Configuration query.
            /// </summary>
            public bool bIsCfgOnly;

            /// <summary>
            /// User defined flags.
            /// </summary>
            public uint u32Flags;

            /// <summary>
            /// Incoming system configuration.
            /// </summary>
            public CSystemConfig InSysConfig = new CSystemConfig();

            /// <summary>
            /// Outgoing system configuration.
            /// </summary>
            public CSystemConfig OutSysConfig = new CSystemConfig();
        }

        public class CBasicSystemConfig
        {
            /// <summary>
            /// OpMode will be single display, clone, twin, extended but holds actual no of devices participating.
            /// </summary>
            public COperatingMode OpMode = new COperatingMode();

            /// <summary>
            /// current setting of each device is specified by DispCfg for particular views.
            /// </summary>
            public CBasicDspConfig[] BasicDispCfg = new CBasicDspConfig[MAX_ACTIVE_DISPLAYS];

            public CBasicSystemConfig()
            {
                for (uint i = 0; i < MAX_ACTIVE_DISPLAYS; i++)
                {
                    BasicDispCfg[i] = new CBasicDspConfig();
                }
            }
        }
        /// <summary>
        /// List of modes which this pipe can support.
        /// </summary>
        public class CModeList
        {
            /// <summary>
            /// Checks whether this Mode is valid or not.
            /// </summary>
            /// <param name="CheckMode">Mode to be checked.</param>
            /// <returns>True is the Mode is supported, false otherwise.</returns>
            private bool IsValidMode(CMode CheckMode)
            {
                // A null mode gives false. Otherwise this is a linear search using CMode.Compare,
                // so a mode matches even when its supported standards differ.
                if (CheckMode == null)
                {
                    return false;
                }

                bool retVal = false;

                foreach (CMode Mode in Modes)
                {
                    if (CheckMode.Compare(Mode))
                    {
                        retVal = true;
                        break;
                    }
                }

                return retVal;
            }

            /// <summary>
            /// The list of modes.
            /// </summary>
            public List<CMode> Modes = new List<CMode>();
        }
        #region CSortedDispMode

        /// <summary>
        /// All the Scan rates supported by the Topology supplied.
        /// </summary>
        public class CScanRate
        {
            /// <summary>
            /// Supported Refresh Rate..
            /// </summary>
            public ushort u16RefreshRate = 0;

            /// <summary>
            /// Stores Progressive or Interlaced Mode.
            /// </summary>
            public bool IsInterlaced = false;

            public CScanRate()
            {
            }

            /// <summary>
            /// A rate built from a refresh rate alone is progressive.
            /// </summary>
            public CScanRate(ushort u16RR)
            {
                u16RefreshRate = u16RR;
                IsInterlaced = false;
            }

            public CScanRate(ushort u16RR, bool bInterlaced)
            {
                u16RefreshRate = u16RR;
                IsInterlaced = bInterlaced;
            }

            public void Clear()
            {
                u16RefreshRate = 0;
                IsInterlaced = false;
            }

            /// <summary>
            /// Format used while converting the scan rate to a string.
            /// </summary>
            private static string _RRFormatString = string.Empty;
            /// <summary>
            /// The three format strings are static, so setting one changes ToString for every
            /// CScanRate.
            /// </summary>
            public static string RRFormatString
            {
                get { return _RRFormatString; }
                set { _RRFormatString = value; }
            }

            /// <summary>
            /// Format string of Interlaced variable.
            /// </summary>
            private static string _InterFormatString = string.Empty;
            public static string InterFormatString
            {
                get { return _InterFormatString; }
                set { _InterFormatString = value; }
            }

            /// <summary>
            /// Format string of Progressive variable.
            /// </summary>
            private static string _ProgrFormatString = string.Empty;
            public static string ProgrFormatString
            {
                get { return _ProgrFormatString; }
                set { _ProgrFormatString = value; }
            }

            /// <summary>
            /// Convert CScanRate to string as specified by the below format.
            /// </summary>
            /// <returns>String.</returns>
            public override string ToString()
            {
                string ret = "";

                ushort WorkingRR = 0;

                WorkingRR = u16RefreshRate;

                // With RRFormatString set, {0} receives the rate and {1} the interlaced or
                // progressive text. Worked: format "{0}{1}" with InterFormatString "i" turns 60
                // interlaced into 60i; with RRFormatString empty the same rate prints as 60.
                if (string.Empty != _RRFormatString)
                {
                    string ScanRateStr = "";

                    if (true == IsInterlaced)
                    {
                        ScanRateStr = _InterFormatString;
                    }
                    else
                    {
                        ScanRateStr = _ProgrFormatString;
                    }
                    ret = string.Format(_RRFormatString, WorkingRR, ScanRateStr);
                }
                else
                {
                    ret = WorkingRR.ToString();
                }

                return ret;
            }
        }

        /// <summary>
        /// All the resolution with the list of Refresh rate supported by the Topology Mode.
        /// </summary>
        public class CSortedMode
        {
            /// <summary>
            /// Horizontal resolution.
            /// </summary>
            private ushort u16HzRes = 0;

            private ushort u16VtRes = 0;

            private ushort u16PixelDepth = 0;

            /// <summary>
            /// Supported TV standards.
            /// </summary>
            private uint u32SupportedStandard = 0;

            /// <summary>
            /// Preferred TV Standards.
            /// </summary>
            private uint u32PreferredStandard = 0;

            /// <summary>
            /// is this Mode Interlaced or not.
            /// </summary>
            private ushort u16InterlaceFlag = 0;

            public List<CScanRate> ScanRateList = new List<CScanRate>();

            public CSortedMode()
            {
            }

            /// <summary>
            /// The mode-list builders pass 0 for the depth and OR bits into it afterwards.
            /// </summary>
            public CSortedMode(ushort u16HzResolution, ushort u16VtResolution, ushort u16BPP)
            {
                this.U16HzRes = u16HzResolution;
                this.U16VtRes = u16VtResolution;
                this.U16PixelDepth = u16BPP;
            }

            /// <summary>
            ///  Gets/Sets the Horizontal resolution.
            /// </summary>
            public ushort U16HzRes
            {
                get { return u16HzRes; }
                set { u16HzRes = value; }
            }

            /// <summary>
            /// Gets/Sets the Vertical resolution.
            /// </summary>
            public ushort U16VtRes
            {
                get { return u16VtRes; }
                set { u16VtRes = value; }
            }

            /// <summary>
            /// Gets/Sets the pixel depth.
            /// </summary>
            public ushort U16PixelDepth
            {
                get { return u16PixelDepth; }
                set { u16PixelDepth = value; }
            }

            /// <summary>
            /// Gets/Sets supported SupportedStandard.
            /// </summary>
            public uint U32SupportedStandard
            {
                get { return u32SupportedStandard; }
                set { u32SupportedStandard = value; }
            }

            /// <summary>
            /// Gets/Sets supported PreferredStandard.
            /// </summary>
            public uint U32PreferredStandard
            {
                get { return u32PreferredStandard; }
                set { u32PreferredStandard = value; }
            }

            /// <summary>
            /// Gets/Sets supported Interlace Flag.
            /// </summary>
            public ushort U16InterlaceFlag
            {
                get { return u16InterlaceFlag; }
                set { u16InterlaceFlag = value; }
            }

            /// <summary>
            /// Resets the object.
            /// </summary>
            public void Clear()
            {
                U16HzRes = 0;
                U16VtRes = 0;
                U16PixelDepth = 0;
                U32SupportedStandard = 0;
                U32PreferredStandard = 0;
                U16InterlaceFlag = 0;
                ScanRateList.Clear();
            }

            /// <summary>
            /// Return 1 if this object is "greater" than Target, 0 if they have 
            /// same ScreenX and ScreenY, and -1 if this object is "less" than Target.
            /// </summary>
            /// <param name="TargetMode">The mode to be compared to.</param>
            /// <returns>return 1 if this object is "greater" than Target, 
            /// 0 if they have same ScreenX and ScreenY, 
            /// and -1 if this object is "less" than Target.</returns>
            public int CompareTo(CSortedMode TargetMode)
            {
                // Orders by width, then height, and null compares equal. Worked: 1024x768 sorts
                // before 1280x720, which sorts before 1280x1024.
                int retVal = 0;

                if (null == TargetMode)
                {
                    return retVal;
                }

                if (U16HzRes == TargetMode.U16HzRes)
                {
                    retVal = U16VtRes.CompareTo(TargetMode.U16VtRes);
                }
                else
                {
                    retVal = U16HzRes.CompareTo(TargetMode.U16HzRes);
                }

                return retVal;
            }

            /// <summary>
            /// Finds the Index of the CScanRate object with the refresh rate same
            /// as the U16InputRR.
            /// </summary>
            /// <param name="U16InputRR">Refresh Rate.</param>
            /// <param name="bIsInterlaced">Interlaced or Progressive.</param>
            /// <returns>Index if Found or -1 otherwise.</returns>
            public int FindScanRateIndex(ushort U16InputRR, bool bIsInterlaced)
            {
                int RetIndex = -1;
                int index = 0;

                try
                {
                    foreach (CScanRate ScanRate in this.ScanRateList)
                    {
                        // For interlaced lookups both rates are halved by integer division before
                        // comparing, so rates differing only in the lowest bit match. Worked: 60
                        // finds 61 but not 59, since 60/2 and 61/2 are both 30 while 59/2 is 29.
                        // Progressive lookups need the exact rate.
                        if (true == bIsInterlaced)
                        {
                            if ((ScanRate.u16RefreshRate / 2 == U16InputRR / 2) && (ScanRate.IsInterlaced == bIsInterlaced))
                            {
                                RetIndex = index;
                                break;
                            }
                        }
                        else if ((ScanRate.u16RefreshRate == U16InputRR) && (ScanRate.IsInterlaced == bIsInterlaced))
                        {
                            RetIndex = index;
                            break;
                        }

                        // index counts positions in ScanRateList, so the returned value can be
                        // used with it directly.
                        index++;
                    }
                }
                catch (Exception)
                {
                }

                return RetIndex;
            }
        }

        /// <summary>
        /// Sorted list of CSortedMode.
        /// </summary>
        public class CSortedModeList
        {
            /// <summary>
            /// Supported BPPs by all the Modes.
            /// </summary>
            public uint u32SupportedBPPs;

            /// <summary>
            /// OR of every mode's supported TV standards, filled by the sorted mode builders.
            /// </summary>
            public uint u32SupportedTVStds;

            /// <summary>
            /// Global flags for the mode.
            /// </summary>
            public uint u32Flags = 0;

            /// <summary>
            /// Finds the mode that exactly matches the horizontal and vertical resolution passed as parameter.            
            /// </summary>
            /// <param name="XRes">Width.</param>
            /// <param name="Yres">Height.</param>
            /// <returns>Reference to CSortedMode that contains the XRes and YRes.</returns>
            public CSortedMode FindXYResolution(ushort XRes, ushort Yres)
            {
                // Returns the first exact width and height match, or null; the builders rely on
                // null to start a new bucket.
                CSortedMode RetMode = null;

                try
                {
                    foreach (CSortedMode MyCSortedMode in SortedModeList)
                    {
                        if ((XRes == MyCSortedMode.U16HzRes) && (Yres == MyCSortedMode.U16VtRes))
                        {
                            RetMode = MyCSortedMode;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }

                return RetMode;
            }

            /// <summary>
            /// Finds the Index to the mode that exactly matches the horizontal and vertical resolution passed as parameter.            
            /// </summary>
            /// <param name="XRes">Width.</param>
            /// <param name="Yres">Height.</param>
            /// <returns>Index to the CSortedMode that contains the XRes and YRes.</returns>
            public int FindXYResolutionIndex(ushort XRes, ushort Yres)
            {
                int RetMode = -1;
                int index = 0;

                try
                {
                    foreach (CSortedMode MyCSortedMode in SortedModeList)
                    {
                        // Also accepts the swapped pair, so a lookup for 768x1024 finds a 1024x768
                        // entry. Whichever form comes first in the list wins.
                        if ((XRes == MyCSortedMode.U16HzRes) && (Yres == MyCSortedMode.U16VtRes))
                        {
                            RetMode = index;
                            break;
                        }
                        else if ((Yres == MyCSortedMode.U16HzRes) && (XRes == MyCSortedMode.U16VtRes))
                        {
                            RetMode = index;
                            break;
                        }

                        index++;
                    }
                }
                catch (Exception)
                {
                }

                return RetMode;
            }

            /// <summary>
            /// Operating mode for this CDeviceModes.
            /// </summary>
            public COperatingMode OpMode = new COperatingMode();

            /// <summary>
            /// Device set selected for which the modelist is created.
            /// </summary>
            public CView Views = new CView();

            /// <summary>
            /// FixedMode selected to generate the modelist.
            /// </summary>
            public CMode FixedMode = new CMode();          

            /// <summary>
            /// The sorted mode list. In the ascending order of ScreenX value.
            /// </summary>
            public List<CSortedMode> SortedModeList = new List<CSortedMode>();

            /// <summary>
            /// List-wide union of scan rates, which the builders keep sorted by refresh rate.
            /// </summary>
            public List<CScanRate> SupportedRRList = new List<CScanRate>();
        }
        #endregion
        /// <summary>
        /// This will hold the list of modes supported by device/s.
        /// </summary>
        public class CDeviceModes
        {
            /// <summary>
            /// Global flags for the mode.
            /// </summary>
            public uint u32Flags = 0;

            /// <summary>
            /// Operating mode for this CDeviceModes.
            /// </summary>
            public COperatingMode OpMode = new COperatingMode();

            /// <summary>
            /// Device set selected for which the modelist is created.
            /// </summary>
            public CView Views = new CView();

            /// <summary>
            /// FixedMode selected to generate the modelist.
            /// </summary>
            public CMode FixedMode = new CMode();

            /// <summary>
            /// List of modes, supported by the device/s.
            /// </summary>
            public CModeList VidModeList = new CModeList();
        }

        /// <summary>
        /// Configuration query to list the device TV modes.
        /// </summary>
        public class CCustomScaling
        {
            /// <summary>
            /// Custom Scaling max.
            /// </summary>
            public uint u32CustomActionMax;

            /// <summary>
            /// Custom Scaling min.
            /// </summary>
            public uint u32CustomActionMin;

            /// <summary>
            /// Custom Scaling current.
            /// </summary>
            public uint u32CustomActionCurrent;

            /// <summary>
            /// Custom Scaling step value.
            /// </summary>
            public uint u32CustomStep;

            /// <summary>
            /// Custom Scaling default.
            /// </summary>
            public uint u32CustomDefault;

            /// <summary>
            /// Resets the object.
            /// </summary>
            public void Clear()
            {
                // Resets every range value to 0.
                u32CustomActionMax = 0;
                u32CustomActionMin = 0;
                u32CustomActionCurrent = 0;
                u32CustomStep = 0;
                u32CustomDefault = 0;
            }

            /// <summary>
            /// A null source leaves every field unchanged.
            /// </summary>
            public void Assign(CCustomScaling SourceData)
            {
                if (SourceData == null)
                {
                    return;
                }
                u32CustomActionMax = SourceData.u32CustomActionMax;
                u32CustomActionMin = SourceData.u32CustomActionMin;
                u32CustomActionCurrent = SourceData.u32CustomActionCurrent;
                u32CustomStep = SourceData.u32CustomStep;
                u32CustomDefault = SourceData.u32CustomDefault;
            }
        }

        /// <summary>
        /// Configuration query to list the aspect ratio or scaling options that have been specified 
        /// </summary>
        public class CAspectOptions
        {
            /// <summary>
            /// Current Scaling Mode.
            /// </summary>
            public uint u32CurrentAspectOption;

            /// <summary>
            /// Supported Scaling \Aspect Ratio.
            /// </summary>
            public uint u32SupportedAspectOption;

            /// <summary>
            /// Preferred Scaling \Aspect Ratio.
            /// </summary>
            public uint u32PreferredAspectOption;

            /// <summary>
            /// Current Mode to be used to set Aspect ratio.
            /// </summary>
            public CMode currentMode = new CMode();

            /// <summary>
            /// Device ID to get the AspectRatio.
            /// </summary>
            public CDevice curDevice = new CDevice();

            /// <summary>
            /// OpMode for this device.
            /// </summary>
            public COperatingMode OpMode = new COperatingMode();

            /// <summary>
            /// V Views.
            /// </summary>
            public CView Views = new CView();

            /// <summary>
            /// From 0 - 3 depending on the device index in the CView above.
            /// Array index in the data above to be modified.
            /// </summary>
            public ushort u16DeviceIndex;

            /// <summary>
            /// Structure Holding Custom Scaling info on X-axis.
            /// </summary>
            public CCustomScaling customScalingX = new CCustomScaling();

            /// <summary>
            /// Structure Holding Custom Scaling info on Y-axis.
            /// </summary>
            public CCustomScaling customScalingY = new CCustomScaling();
        }

        /// <summary>
        /// Configuration query to list the aspect ratio or scaling options that have been specified 
        /// </summary>
        public class CDeviceInfo
        {
            /// <summary>
            /// Currently selected native mode.
            /// </summary>
            public CMode NativeMode = new CMode();

            /// <summary>
            /// If it is an HDMI device.
            /// </summary>
            public bool bIsHDMIDevice;

            /// <summary>
            /// If it is an CE device.
            /// </summary>
            public bool bIsCEDevice;

            /// <summary>
            /// If it is an Display link device.
            /// </summary>
            public bool bIsDisplayLinkDevice;

            /// <summary>
            /// If it is an DP device.
            /// </summary>
            public bool bIsDPDevice;

            /// <summary>
            /// If it is an Audio supported device.
            /// </summary>
            public bool bIsAudioSupportedDevice;

            /// <summary>
            /// If it is a xvYCC supported device.
            /// </summary>
            public bool bIsXVYCCSupportedDevice;

            /// <summary>
            /// Device to query information for.
            /// </summary>
            public CDevice DisplayDev = new CDevice();
        }

        /// <summary>
        /// This API is used to query the connectors detected for the device.
        /// </summary>
        public class CConnectorInfo
        {
            /// <summary>
            /// Supported Connectors.
            /// </summary>
            public uint u32SupportedConnector;

            /// <summary>
            /// Attached Connectors.
            /// </summary>
            public uint u32AttachedConnector;

            /// <summary>
            /// Active Connectors.
            /// </summary>
            public uint u32ActiveConnector;

            /// <summary>
            /// Device info.
            /// </summary>
            public uint u32DeviceInfo;

            /// <summary>
            /// Device to query information for.
            /// </summary>
            public CDevice DisplayDev = new CDevice();
        }

        /// <summary>
        /// Basic Custom Mode.
        /// </summary>
        public class CBasicCustomMode
        {
            /// <summary>
            /// Supported BPPs.
            /// </summary>
            private uint u32Color;

            /// <summary>
            /// Scan type.
            /// </summary>
            private bool bScanType;

            /// <summary>
            /// Vertical Refresh Rate, in Hz.
            /// </summary>
            private uint u32RR;

            /// <summary>
            /// Horizontal resolution.
            /// </summary>
            private uint u32HActive;

            /// <summary>
            /// Vertical resolution.
            /// </summary>
            private uint u32VActive;

            /// <summary>
            /// Timing algorithm.
            /// </summary>
            private uint u32TimingAlgo;

            /// <summary>
            /// Under scan.
            /// </summary>
            private uint u32Underscan;

            /// <summary>
            /// is valid or not.
            /// </summary>
            private bool isValid;

            public CBasicCustomMode()
            {
            }

            /// <summary>
            /// The driver struct's fields map one to one, with underscan copied raw.
            /// </summary>
            public CBasicCustomMode(Utils.CUI_BASIC_MODE COMBasicMode)
            {
                this.u32HActive = COMBasicMode.dwHActive;
                this.u32VActive = COMBasicMode.dwVActive;
                this.u32RR = COMBasicMode.dwRR;
                this.u32Color = COMBasicMode.dwColor;
                this.bScanType = COMBasicMode.bScanType;
                this.u32Underscan = COMBasicMode.dwUnderscan;
                this.u32TimingAlgo = COMBasicMode.dwTimingAlgo;
            }

            /// <summary>
            /// gets/set Supported BPPs.
            /// </summary>
            public uint U32Color
            {
                get { return u32Color; }
                set { u32Color = value; }
            }

            /// <summary>
            /// Gets/sets Scan type.
            /// </summary>
            public bool BScanType
            {
                get { return bScanType; }
                set { bScanType = value; }
            }

            /// <summary>
            /// Gets/sets Vertical Refresh Rate, in Hz.
            /// </summary>
            public uint U32RR
            {
                get { return u32RR; }
                set { u32RR = value; }
            }

            /// <summary>
            /// Gets/sets Horizontal resolution.
            /// </summary>
            public uint U32HActive
            {
                get { return u32HActive; }
                set { u32HActive = value; }
            }

            /// <summary>
            /// Gets/sets Vertical resolution.
            /// </summary>
            public uint U32VActive
            {
                get { return u32VActive; }
                set { u32VActive = value; }
            }

            /// <summary>
            /// Gets Timing algorithm.
            /// </summary>
            public uint U32TimingAlgo
            {
                get { return u32TimingAlgo; }
                set { u32TimingAlgo = value; }
            }

            /// <summary>
            /// Gets/sets Under scan.
            /// </summary>
            public uint U32Underscan
            {
                get { return u32Underscan; }
                set { u32Underscan = value; }
            }

            /// <summary>
            /// REveltes the Horizontal effective Visible doats.
            /// </summary>
            public uint U32HEffective
            {
                get
                {
                    // Underscan is scaled by 1.5 with Convert.ToUInt32 rounding, treated as
                    // thousandths of the active width, and the result rounded by adding 0.5 before
                    // truncation. Worked: HActive 1920 with underscan 10 gives 15, 1920*15/1000 =
                    // 28.8, and 1920 - 28.8 + 0.5 = 1891.7, so 1891.
                    uint Underscan = Convert.ToUInt32(1.5 * u32Underscan);
                    uint HEffective = (uint)(((u32HActive - (((u32HActive) * Underscan) / 1000.0)) + 0.5));
                    return HEffective;
                }
            }

            /// <summary>
            /// REveltes the Vertical effective Visible doats.
            /// </summary>
            public uint U32VEffective
            {
                get
                {
                    // Same formula on the height. Worked: VActive 1080 with underscan 10 gives
                    // 1080*15/1000 = 16.2, and 1080 - 16.2 + 0.5 = 1064.3, so 1064.
                    uint Underscan = Convert.ToUInt32(1.5 * u32Underscan);
                    uint VEffective = (uint)(((u32VActive - (((u32VActive) * Underscan) / 1000.0)) + 0.5));
                    return VEffective;
                }
            }

            /// <summary>
            /// Revealts the validity of the custom mode.
            /// </summary>
            public bool IsValid
            {
                get {
                    isValid = true;
                    // Rules: width at least 320, height at least 200, refresh 24 to 240 inclusive,
                    // non-zero colour, and even active and effective sizes. The getter also stores
                    // the outcome in isValid. Worked: 1920x1080 at 60 with underscan 10 has
                    // effective 1891x1064, and the odd width makes it invalid; with underscan 0 it
                    // is valid.
                    if ((u32HActive < 320) || (u32VActive < 200) || (u32RR < 24) || (u32RR > 240) || (0 == u32Color))
                    {
                        isValid = false;
                    }
                    else if ((0 != (u32HActive & 1)) || (0 != (u32VActive & 1)))
                    {
                        isValid = false;
                    }
                    else if ((0 != (U32HEffective & 1)) || (0 != (U32VEffective & 1)))
                    {
                        isValid = false;
                    }
                    return isValid;
                }
            }

            /// <summary>
            /// Copies the raw underscan, unlike AddCustomMode, which sends it multiplied by 1.5.
            /// </summary>
            public void CopyToCOMMode(ref Utils.CUI_BASIC_MODE COMBasicMode)
            {
                COMBasicMode.dwHActive = u32HActive;
                COMBasicMode.dwVActive = u32VActive;
                COMBasicMode.dwRR = u32RR;
                COMBasicMode.dwColor = u32Color;
                COMBasicMode.bScanType = bScanType;
                COMBasicMode.dwUnderscan = u32Underscan;
                COMBasicMode.dwTimingAlgo = u32TimingAlgo;
            }

            /// <summary>
            /// A null source leaves every field unchanged.
            /// </summary>
            public void Assign(CBasicCustomMode SourceBasicMode)
            {
                if (SourceBasicMode != null)
                {
                    this.u32HActive = SourceBasicMode.u32HActive;
                    this.u32VActive = SourceBasicMode.u32VActive;
                    this.u32RR = SourceBasicMode.u32RR;
                    this.u32Color = SourceBasicMode.u32Color;
                    this.bScanType = SourceBasicMode.bScanType;
                    this.u32Underscan = SourceBasicMode.u32Underscan;
                    this.u32TimingAlgo = SourceBasicMode.u32TimingAlgo;
                }
            }

            public override string ToString()
            {
                string retVal = "";

                string FormatStr = "";

                // Colour 0x0040 is shown as All Color and any other value as a bpp number. The
                // sizes shown are the effective ones after underscan.
                if(u32Color == 0x0040)
                {
                    FormatStr = "All Color";
                }
                else
                {
                    FormatStr = u32Color.ToString() + " bpp";
                }

                retVal = U32HEffective.ToString() + " x " + U32VEffective.ToString() + " " + FormatStr
                    + " " + u32RR.ToString() + " Hz";
                return retVal;
            }
        }

        /// <summary>
        /// Advance Custom Mode.
        /// </summary>
        public class CAdvCustomMode
        {
            /// <summary>
            /// Supported BPPs.
            /// </summary>
            private uint u32Color;

            /// <summary>
            /// Scan type.
            /// </summary>
            private bool bScanType;

            /// <summary>
            /// Horizontal resolution.
            /// </summary>
            private uint u32HActive;

            /// <summary>
            /// Horizontal front porch.
            /// </summary>
            private uint u32HFrontPorch;

            /// <summary>
            /// Horizontal blanking.
            /// </summary>
            private uint u32HBackPorch;

            /// <summary>
            /// Horizontal Sync width.
            /// </summary>
            private uint u32HSyncWidth;

            /// <summary>
            /// Horizontal Sync polarity.
            /// </summary>
            private bool bHSyncPolarity;

            /// <summary>
            /// Vertical resolution.
            /// </summary>
            private uint u32VActive;

            /// <summary>
            /// Vertical front porch.
            /// </summary>
            private uint u32VFrontPorch;

            /// <summary>
            /// Vertical blanking.
            /// </summary>
            private uint u32VBackPorch;

            /// <summary>
            /// Vertical Sync width.
            /// </summary>
            private uint u32VSyncWidth;

            /// <summary>
            /// Vertical Sync polarity.
            /// </summary>
            private bool bVSyncPolarity;

            /// <summary>
            /// Vertical refresh Rate, in Hz.
            /// </summary>
            private double dVScanRate;

            /// <summary>
            /// Horizontal total.
            /// </summary>
            private uint u32HTotal;

            /// <summary>
            /// Vertical total.
            /// </summary>
            private uint u32VTotal;

            /// <summary>
            /// Pixel clock.
            /// </summary>
            private double dPixelClock;

            /// <summary>
            /// is mode valid or not.
            /// </summary>
            private bool isValid;

            /// <summary>
            /// gets/sets Supported BPPs.
            /// </summary>
            public uint U32Color
            {
                get { return u32Color; }
                set { u32Color = value; }
            }

            /// <summary>
            /// Gets/sets Scan type.
            /// </summary>
            public bool BScanType
            {
                get { return bScanType; }
                set { bScanType = value; }
            }

            /// <summary>
            /// Gets/sets Horizontal resolution.
            /// </summary>
            public uint U32HActive
            {
                get { return u32HActive; }
                set { u32HActive = value; }
            }

            /// <summary>
            /// Gets/sets Horizontal front porch.
            /// </summary>
            public uint U32HFrontPorch
            {
                get { return u32HFrontPorch; }
                set { u32HFrontPorch = value; }
            }

            /// <summary>
            /// Gets/sets Horizontal blanking.
            /// </summary>
            public uint U32HBackPorch
            {
                get { return u32HBackPorch; }
                set { u32HBackPorch = value; }
            }

            /// <summary>
            /// Gets/sets Horizontal Sync width.
            /// </summary>
            public uint U32HSyncWidth
            {
                get { return u32HSyncWidth; }
                set { u32HSyncWidth = value; }
            }

            /// <summary>
            /// Gets/sets Horizontal Sync polarity.
            /// </summary>
            public bool BHSyncPolarity
            {
                get { return bHSyncPolarity; }
                set { bHSyncPolarity = value; }
            }

            public double DHScanRate
            {
                get
                {
                    // Vertical total times refresh rate, divided by 1000. Worked: a total of 1125
                    // lines at 60 gives 67.5.
                    return (U32VTotal * DVScanRate) / 1000;
                }
            }

            /// <summary>
            /// Gets/sets Vertical resolution.
            /// </summary>
            public uint U32VActive
            {
                get { return u32VActive; }
                set { u32VActive = value; }
            }

            /// <summary>
            ///  Gets/sets Vertical front porch.
            /// </summary>
            public uint U32VFrontPorch
            {
                get { return u32VFrontPorch; }
                set { u32VFrontPorch = value; }
            }

            /// <summary>
            /// Gets/sets Vertical blanking.
            /// </summary>
            public uint U32VBackPorch
            {
                get { return u32VBackPorch; }
                set { u32VBackPorch = value; }
            }

            /// <summary>
            /// Gets/sets Vertical Sync width.
            /// </summary>
            public uint U32VSyncWidth
            {
                get { return u32VSyncWidth; }
                set { u32VSyncWidth = value; }
            }

            /// <summary>
            /// Gets/sets Vertical Sync polarity.
            /// </summary>
            public bool BVSyncPolarity
            {
                get { return bVSyncPolarity; }
                set { bVSyncPolarity = value; }
            }
            
            /// <summary>
            /// Gets/sets Vertical refresh Rate, in Hz.
            /// </summary>
            public double DVScanRate
            {
                get { return dVScanRate; }
                set { dVScanRate = value; }
            }

            /// <summary>
            /// Gets/sets Horizontal total.
            /// </summary>
            public uint U32HTotal
            {
                get
                {
                    // Recomputed on every read from the four horizontal parts and cached in the
                    // field. Worked: 1920 + 88 + 148 + 44 = 2200.
                    u32HTotal = u32HActive + u32HFrontPorch + u32HBackPorch + u32HSyncWidth;
                    return u32HTotal;
                }
            }

            /// <summary>
            /// Gets/sets Vertical total.
            /// </summary>
            public uint U32VTotal
            {
                get
                {
                    // Recomputed on every read. Worked: 1080 + 4 + 36 + 5 = 1125.
                    u32VTotal = u32VActive + u32VFrontPorch + u32VBackPorch + u32VSyncWidth;
                    return u32VTotal;
                }
            }

            /// <summary>
            /// Gets/sets Pixel clock.
            /// </summary>
            public double DPixelClock
            {
                get
                {
                    // Built from DHScanRate and the horizontal total. Worked: 67.5 * 2200 / 1000 =
                    // 148.5.
                    dPixelClock = (DHScanRate * U32HTotal) / 1000;
                    return dPixelClock;
                }
            }

            /// <summary>
            /// Reveals the validity of the advance custom mode.
            /// </summary>
            public bool IsValid
            {
                get
                {
                    isValid = true;
                    // Same range and evenness rules as the basic mode, but there is no
                    // effective-size check because this mode has no underscan.
                    if ((u32HActive < 320) || (u32VActive < 200) || (dVScanRate < 24) || (dVScanRate > 240) || (0 == u32Color))
                    {
                        isValid = false;
                    }
                    else if ((0 != (u32HActive & 1)) || (0 != (u32VActive & 1)))
                    {
                        isValid = false;
                    }
                    return isValid;
                }
            }

            public override string ToString()
            {
                string retVal = "";

                string FormatStr = "";

                if (u32Color == 0x0040)
                {
                    FormatStr = "All Color";
                }
                else
                {
                    FormatStr = u32Color.ToString() + " bpp";
                }

                // The rate is rounded with Convert.ToUInt32, halves to even: 59.94 shows as 60,
                // 59.5 as 60 and 60.5 as 60.
                retVal = u32HActive.ToString() + " x " + u32VActive.ToString() + " " + FormatStr
                    + " " + (Convert.ToUInt32(dVScanRate)).ToString() + " Hz";
                return retVal;
            }

            /// <summary>
            /// Totals and pixel clock are not copied, because their getters recompute them from the
            /// copied parts. A null source changes nothing.
            /// </summary>
            public void Assign(CAdvCustomMode SourceAdvMode)
            {
                if (SourceAdvMode != null)
                {
                    this.u32HActive = SourceAdvMode.u32HActive;
                    this.u32VActive = SourceAdvMode.u32VActive;
                    this.u32Color = SourceAdvMode.u32Color;
                    this.bScanType = SourceAdvMode.bScanType;
                    this.u32HBackPorch = SourceAdvMode.u32HBackPorch;
                    this.u32HFrontPorch = SourceAdvMode.u32HFrontPorch;
                    this.u32HSyncWidth = SourceAdvMode.u32HSyncWidth;
                    this.bHSyncPolarity = SourceAdvMode.bHSyncPolarity;
                    this.dVScanRate = SourceAdvMode.dVScanRate;
                    this.u32VBackPorch = SourceAdvMode.u32VBackPorch;
                    this.u32VFrontPorch = SourceAdvMode.u32VFrontPorch;
                    this.u32VSyncWidth = SourceAdvMode.u32VSyncWidth;
                    this.bVSyncPolarity = SourceAdvMode.bVSyncPolarity;
                }
            }
        }

        /// <summary>
        /// This API is used to retrieve the list of Basic and Advanced custom modes.
        /// </summary>
        public class CCustomModeInfo
        {
            /// <summary>
            /// Specify the information for the custom modes.
            /// </summary>
            private uint u32Flag;

            /// <summary>
            /// Specify the information for the custom modes.
            /// </summary>
            public uint U32Flag
            {
                get { return u32Flag; }
                set { u32Flag = value; }
            }

            /// <summary>
            /// Device ID to get the custom mode.
            /// </summary>
            public CDevice DisplayDev = new CDevice();
            
            /// <summary>
            /// Basic custom mode.
            /// </summary>
            public CBasicCustomMode BasicMode = new CBasicCustomMode();

            /// <summary>
            /// Advance custom mode.
            /// </summary>
            public CAdvCustomMode AdvMode = new CAdvCustomMode();

            /// <summary>
            /// Is it legacy Mode.
            /// </summary>
            private bool bForceModeAddition;
            /// <summary>
            /// Is it legacy Mode.
            /// </summary>
            public bool BForceModeAddition
            {
                get { return bForceModeAddition; }
                set { bForceModeAddition = value; }
            }
        }

        /// <summary>
        /// Custom Mode.
        /// </summary>
        public class CCustomModeList
        {
            /// <summary>
            /// Specify the information for the custom modes.
            /// </summary>
            private uint u32Flag;

            /// <summary>
            /// Specify the information for the custom modes.
            /// </summary>
            public uint U32Flag
            {
                get { return u32Flag; }
                set { u32Flag = value; }
            }

            /// <summary>
            /// Device ID to get the custom mode.
            /// </summary>
            public CDevice DisplayDev = new CDevice();

            /// <summary>
            /// The list of modes.
            /// </summary>
            public List<CBasicCustomMode> Modelist = new List<CBasicCustomMode>();

            /// <summary>
            /// Resets the object.
            /// </summary>
            public void Clear()
            {
                // Clears device, flag and list so GetCustomModes can refill the object without
                // keeping old entries.
                DisplayDev.U32DeviceID = 0;
                u32Flag = 0;
                Modelist.Clear();
            }
        }

        /// <summary>
        /// This API is used to retrieve the list of Basic and Advanced custom modes.
        /// </summary>
        public class CCustomModeTiming
        {
            /// <summary>
            /// Specify the information for the custom modes.
            /// </summary>
            private uint u32Flag;

            /// <summary>
            /// Specify the information for the custom modes.
            /// </summary>
            public uint U32Flag
            {
                get { return u32Flag; }
                set { u32Flag = value; }
            }

            /// <summary>
            /// Device ID to get the custom mode.
            /// </summary>
            public CDevice DisplayDev = new CDevice();

            /// <summary>
            /// Basic custom mode.
            /// </summary>
            public CBasicCustomMode BasicMode = new CBasicCustomMode();

            /// <summary>
            /// Advance custom mode.
            /// </summary>
            public CAdvCustomMode AdvMode = new CAdvCustomMode();
        }

        /// <summary>
        /// All the modes supported by a device for S3D.
        /// </summary>
        public class CS3DModeCaps
        {
            public uint U32ResWidth;        // The mode's width; MUST be 0 to indicate it's the default catch-all row entry (in this case, if ulNumEntries > 1, the first table entry will be ignored)
            public uint U32ResHeight;       // The mode's height; minimum mode value is normally 720x480 or 720x576 - Ugly interlaced modes are required start at 640x480i. Type allows a maximum mode value of 65535x65535 progressive (limited to 4095x4095 interlaced)
            public uint U32RefreshRate;     // The mode's refresh rate in Hz; maximum mode value is 255Hz. Min mode value should be 24Hz - MUST be specified for interlaced modes
            public byte ByBPP;              // The mode's pixel depth - If this is an interlaced mode, this value must be 0x40 (interlaced 2:2:2 YCbCr is only mandatory pixel depth allowed; 3D only allowed on HDMI, so interlaced RGB9:9:9 is not allowed)
            public bool IsInterlaced;       // TRUE if this is an interlaced display mode; FALSE for progressive
            public uint U32MonitorS3DFormats; // S3D formats supported by this display mode for the display; each CUI_eS3DFormat mode rule within this field should be 0 for unknown if not obtainable
            public uint U32GFXS3DFormats;     // S3D formats supported by this display mode for the GFX; each CUI_eS3DFormat mode rule within this field should be 0 for unknown if not supported
        }

        /// <summary>
        /// stores 3D capabilities of a device.
        /// </summary>
        public class CS3DCaps
        {
            private bool bSupportsS3DLRFrames;
            /// <summary>
            /// TRUE if S3D display with AB or Columb Interleaved support; FALSE if not sure or if it is not an S3D display
            /// If CUI_eS3DFrameInterleav formats are supported and no S3DMode specifies a format other than CUI_eS3DSideBySideHalf,
            /// the driver will attempt to set the display's resolution to 2*Width in the frame sequential mode; if that fails,
            /// S3D content will be presented in the CUI_eS3DSideBySideHalf format.
            /// </summary>
            public bool BSupportsS3DLRFrames 
            {
                get { return bSupportsS3DLRFrames; } 
                set { bSupportsS3DLRFrames = value; } 
            }

            /// <summary>
            /// eCurrentS3DFormat holds the current S3D format settings enabled.
            /// </summary>
            public eCUIS3DFormat eCurrentS3DFormat;
            /// <summary>
            /// Device ID to get the S3D caps.
            /// </summary>
            public CDevice DisplayDev= new CDevice();
            /// <summary>
            /// The array of mode caps. Reference to the list to point to the supported S3D caps for all the modes
            /// supported by this display that are applicable to S3D.
            /// </summary>
            public List<CS3DModeCaps> S3DModelist = new List<CS3DModeCaps>();

            /// <summary>
            /// Resets the object.
            /// </summary>
            public void Clear()
            {
                // Resets to the non-S3D format and drops every mode entry, so GetS3DCaps can
                // refill the object.
                DisplayDev.U32DeviceID = 0;
                BSupportsS3DLRFrames = false;
                S3DModelist.Clear();
                eCurrentS3DFormat = eCUIS3DFormat.CUI_eNonS3D;
            }
        }

        /// <summary>
        /// Data holder for GetHDMIInfo and SetHDMIInfo; SetHDMIInfo sends nothing while uiFlags is
        /// 0.
        /// </summary>
        public class CHDMIInfo
        {
            /// <summary>
            /// Device ID to get the AVI info frame.
            /// </summary>
            public uint uiDeviceID = 0;
            /// <summary>
            /// If true indicates the device knows its source.
            /// </summary>
            public bool bITContent = false;
            /// <summary>
            /// If the device can accept any quantization range, but supports the Quantization Range Selectable bit, then this is Qrange.
            /// </summary>
            public uint uiQRange = 0;
            /// <summary>
            /// Current picture aspect ratio.
            /// </summary>
            public uint uiPAR = 0;
            /// <summary>
            /// Indicates the field validity.
            /// </summary>
            public uint uiFlags = 0;
        }

        /// <summary>
        /// Marked serializable so the DataContractSerializer-based DeepCopy helpers can copy
        /// topologies together with their private fields.
        /// </summary>
        [Serializable()]
        public class CTopology
        {
            /// <summary>
            /// Number of paths.
            /// </summary>
            private uint u32NumOfPaths;

            /// <summary>
            /// Number of paths.
            /// </summary>
            public uint U32NumOfPaths
            {
                get { return u32NumOfPaths; }
                set { u32NumOfPaths = value; }
            }

            /// <summary>
            /// Supports IDDC rotation or not
            /// </summary>
            private bool bisIDDCRotSupported;

            /// <summary>
            /// Supports IDDC rotation or not
            /// </summary>
            public bool bIsIDDCRotSupported
            {
                get { return bisIDDCRotSupported; }
                set { bisIDDCRotSupported = value; }
            }

            /// <summary>
            /// This will define the operation mode like clone,extended or single etc.
            /// </summary>
            public COperatingMode OpMode;                    

            /// <summary>
            /// This will hold the Path info for the specified number of paths.
            /// </summary>
            public List<CPathInfo> PathInfo;

            /// <summary>
            /// OpMode and PathInfo are created here, so both are non-null on a new topology.
            /// U32NumOfPaths starts at 0 and is not tied to PathInfo.Count.
            /// </summary>
            public CTopology()
            {
                OpMode = new COperatingMode();
                PathInfo = new List<CPathInfo>();
            }

            /// <summary>
            /// Swaps the target, mode and other path data of two slots, while each slot keeps its
            /// own importance ordinal and position. Worked: swapping slot 0 (device A, Primary,
            /// left 0) with slot 1 (device B, Secondary, left 1920) leaves B in slot 0 with Primary
            /// and left 0, and A in slot 1 with Secondary and left 1920.
            /// </summary>
            public bool swapPaths(int sourcePath, int destPath)
            {
                // Deep copies keep the two slots from sharing Position and mode objects, so the
                // ordinal and position fix-ups below change only one slot each.
                CPathInfo tempPath = CPathInfo.DeepCopy(PathInfo[sourcePath]);
                PathInfo[sourcePath] = CPathInfo.DeepCopy(PathInfo[destPath]);
                PathInfo[destPath] = CPathInfo.DeepCopy(tempPath);
                // Every path, not only the two swapped, is reset to Mode_Not_Pinned.
                for (int i = 0; i < U32NumOfPaths; i++)
                {
                    PathInfo[i].EModeInfoType = ModeInfoType.Mode_Not_Pinned;
                }
                PathInfo[destPath].EImpOrdinal = PathInfo[sourcePath].EImpOrdinal;
                PathInfo[sourcePath].EImpOrdinal = tempPath.EImpOrdinal;

                PathInfo[destPath].Position.IBottom = PathInfo[sourcePath].Position.IBottom;
                PathInfo[destPath].Position.ILeft = PathInfo[sourcePath].Position.ILeft;
                PathInfo[destPath].Position.IRight = PathInfo[sourcePath].Position.IRight;
                PathInfo[destPath].Position.ITop = PathInfo[sourcePath].Position.ITop;

                PathInfo[sourcePath].Position.IBottom = tempPath.Position.IBottom;
                PathInfo[sourcePath].Position.ITop = tempPath.Position.ITop;
                PathInfo[sourcePath].Position.ILeft = tempPath.Position.ILeft;
                PathInfo[sourcePath].Position.IRight = tempPath.Position.IRight;
                
                return true;
            }

            /// <summary>
            /// Clears the mode of one path and unpins it. A TV target gets refresh 60 instead of 0,
            /// matching the 60 used for TV paths elsewhere. Custom X and Y and interlace are left
            /// as they were.
            /// </summary>
            public bool assignZero(int sourcePath)
            {
                PathInfo[sourcePath].currentMode.U16HzRes = 0;
                PathInfo[sourcePath].currentMode.U16VtRes = 0;
                PathInfo[sourcePath].currentMode.U16RefreshRate = 0;
                PathInfo[sourcePath].currentMode.U16Rotation = 0;
                PathInfo[sourcePath].currentMode.U16PixelDepth = 0;
                PathInfo[sourcePath].currentMode.compensationArgs.U16Compensation = 0;
                PathInfo[sourcePath].EModeInfoType = ModeInfoType.Mode_Not_Pinned;
                if (PathInfo[sourcePath].TargetDevice.IsTV())
                {
                    PathInfo[sourcePath].currentMode.TVParam.u32SupportedTVFormats = 0;
                    PathInfo[sourcePath].currentMode.U16RefreshRate = 60;
                }

                return true;
            }

            /// <summary>
            /// Appends default paths without changing U32NumOfPaths, so the caller must keep the
            /// count in step.
            /// </summary>
            public bool addPaths(uint numofPaths)
            {
                for (int i = 0; i < numofPaths; i++)
                {
                    CPathInfo tempPath = new CPathInfo();                    
                    PathInfo.Add(tempPath);
                }
                return true;
            }

            /// <summary>
            /// An out-of-range index is swallowed and true is still returned; U32NumOfPaths is not
            /// changed.
            /// </summary>
            public bool removePaths(int pathNumber)
            {
                try
                {
                    PathInfo.RemoveAt(pathNumber);
                }
                catch (Exception)
                {
                }

                return true;
            }

            /// <summary>
            /// The loops run to the other topology's U32NumOfPaths. Op mode, target IDs and current
            /// modes (through compareMode) are compared, and positions only in extended desktop.
            /// </summary>
            public bool CompareTopology(ref CTopology CompareTopology)
            {
                if (CompareTopology == null)
                {
                    return false;
                }

                bool retVal = true;
                int pathIndex = 0;

                try
                {
                    retVal = OpMode.Compare(CompareTopology.OpMode);

                    if (retVal)
                    {
                        for (pathIndex = 0; pathIndex < CompareTopology.U32NumOfPaths; pathIndex++)
                        {
                            if (CompareTopology.PathInfo[pathIndex].TargetDevice.U32DeviceID != (PathInfo[pathIndex].TargetDevice.U32DeviceID))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }

                    if (retVal)
                    {
                        for (pathIndex = 0; pathIndex < CompareTopology.U32NumOfPaths; pathIndex++)
                        {
                            if (false == PathInfo[pathIndex].currentMode.compareMode(CompareTopology.PathInfo[pathIndex].currentMode))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }
                    
                    if ((true == retVal) && (eViewType.EXTENDED_DESKTOP == OpMode.ViewType))
                    {
                        for (pathIndex = 0; pathIndex < CompareTopology.U32NumOfPaths; pathIndex++)
                        {
                            if (false == PathInfo[pathIndex].Position.Compare(CompareTopology.PathInfo[pathIndex].Position))
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                return retVal;
            }

            /// <summary>
            /// Round-trips the object through DataContractSerializer in memory, so the result
            /// shares no references with obj. T and everything it holds must be serializable by it,
            /// and any serialization exception reaches the caller.
            /// </summary>
            public static T DeepCopy<T>(T obj)
            {
                object retVal = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(ms, obj);
                    ms.Position = 0;
                    retVal = (T)serializer.ReadObject(ms);
                    ms.Close();
                }
                return (T)retVal;
            }

            /// <summary>
            /// Returns 1 on success and 0 after an exception, with OutConfiguration then partly
            /// written. U16NActiveDevices comes from the path count, so more paths than DispCfg
            /// slots throw and give 0.
            /// </summary>
            public uint ConvertTopology(ref CSystemConfig OutConfiguration)
            {
                try
                {
                    OutConfiguration.OpMode.ViewType = OpMode.ViewType;
                    OutConfiguration.OpMode.U16NActiveDevices = Convert.ToUInt16(U32NumOfPaths);                    

                    for (int i = 0; i < OutConfiguration.OpMode.U16NActiveDevices; i++)
                    {
                        OutConfiguration.DispCfg[i].DisplayDev.U32DeviceID = PathInfo[i].TargetDevice.U32DeviceID;

                        // Clone devices share path 0's resolution, depth and rotation. Refresh and
                        // interlace come from each path when its refresh is non-zero and from path
                        // 0 otherwise. Worked: path 0 at 60 and path 1 at 0 gives path 1 a refresh
                        // of 60.
                        if (OutConfiguration.OpMode.IsClone)
                        {
                            OutConfiguration.DispCfg[i].Resolution.U16HzRes = PathInfo[0].currentMode.U16HzRes;
                            OutConfiguration.DispCfg[i].Resolution.U16VtRes = PathInfo[0].currentMode.U16VtRes;
                            OutConfiguration.DispCfg[i].Resolution.U16PixelDepth = PathInfo[0].currentMode.U16PixelDepth;
                            OutConfiguration.DispCfg[i].DisplayOrientation.Orientation = Convert.ToUInt32(PathInfo[0].currentMode.U16Rotation);

                            if (PathInfo.Count >= i)
                            {
                                if (0 != PathInfo[i].currentMode.U16RefreshRate)
                                {
                                    OutConfiguration.DispCfg[i].Resolution.U16RefreshRate = PathInfo[i].currentMode.U16RefreshRate;
                                    OutConfiguration.DispCfg[i].Resolution.BInterlaceFlag = PathInfo[i].currentMode.BInterlaceFlag;
                                }
                                else
                                {
                                    OutConfiguration.DispCfg[i].Resolution.U16RefreshRate = PathInfo[0].currentMode.U16RefreshRate;
                                    OutConfiguration.DispCfg[i].Resolution.BInterlaceFlag = PathInfo[0].currentMode.BInterlaceFlag;
                                }
                            }
                            else
                            {
                                OutConfiguration.DispCfg[i].Resolution.U16RefreshRate = PathInfo[0].currentMode.U16RefreshRate;
                                OutConfiguration.DispCfg[i].Resolution.BInterlaceFlag = PathInfo[0].currentMode.BInterlaceFlag;
                            }
                        }
                        else
                        {
                            // Outside clone mode every path supplies its own mode, rotation and
                            // scaling.
                            OutConfiguration.DispCfg[i].Resolution.U16HzRes = PathInfo[i].currentMode.U16HzRes;
                            OutConfiguration.DispCfg[i].Resolution.U16VtRes = PathInfo[i].currentMode.U16VtRes;
                            OutConfiguration.DispCfg[i].Resolution.U16RefreshRate = Convert.ToUInt16(PathInfo[i].currentMode.U16RefreshRate);
                            OutConfiguration.DispCfg[i].Resolution.BInterlaceFlag = PathInfo[i].currentMode.BInterlaceFlag;
                            OutConfiguration.DispCfg[i].Resolution.U16PixelDepth = PathInfo[i].currentMode.U16PixelDepth;
                            OutConfiguration.DispCfg[i].DisplayOrientation.Orientation = Convert.ToUInt32(PathInfo[i].currentMode.U16Rotation);
                            OutConfiguration.DispCfg[i].Scaling.u32AspectOption = Convert.ToUInt32(PathInfo[i].currentMode.compensationArgs.U16Compensation);
                            OutConfiguration.DispCfg[i].Scaling.u32DevCurrentXX = Convert.ToUInt32(PathInfo[i].currentMode.compensationArgs.U16CustomX);
                            OutConfiguration.DispCfg[i].Scaling.u32DevCurrentYY = Convert.ToUInt32(PathInfo[i].currentMode.compensationArgs.U16CustomY);
                        }

                        // Positions are copied only in extended desktop.
                        if (OutConfiguration.OpMode.IsExtended)
                        {
                            OutConfiguration.DispCfg[i].Position.IRight = PathInfo[i].Position.IRight;
                            OutConfiguration.DispCfg[i].Position.ILeft = PathInfo[i].Position.ILeft;
                            OutConfiguration.DispCfg[i].Position.ITop = PathInfo[i].Position.ITop;
                            OutConfiguration.DispCfg[i].Position.IBottom = PathInfo[i].Position.IBottom;
                        }

                        // Scaling is taken from the path's compensation for every non-TV device,
                        // in clone mode as well. Non-clone non-TV devices therefore get the same
                        // values written twice.
                        if (!OutConfiguration.DispCfg[i].DisplayDev.IsTV())
                        {
                            OutConfiguration.DispCfg[i].Scaling.u32AspectOption = Convert.ToUInt32(PathInfo[i].currentMode.compensationArgs.U16Compensation);
                            OutConfiguration.DispCfg[i].Scaling.u32DevCurrentXX = Convert.ToUInt32(PathInfo[i].currentMode.compensationArgs.U16CustomX);
                            OutConfiguration.DispCfg[i].Scaling.u32DevCurrentYY = Convert.ToUInt32(PathInfo[i].currentMode.compensationArgs.U16CustomY);
                        }
                    }
                }
                catch (Exception)
                {
                    return 0;
                }

                return 1;
            }

            /// <summary>
            /// In extended desktop the paths are laid out left to right in list order, top-aligned
            /// at 0, each as wide and tall as its current mode. Worked: 1920x1080 then 1280x1024
            /// gives horizontal spans 0 to 1920 and 1920 to 3200, with bottoms 1080 and 1024. Other
            /// op modes leave positions unchanged.
            /// </summary>
            public void AssignDefaultPosition()
            {
                if (eViewType.EXTENDED_DESKTOP == OpMode.ViewType)
                {
                    for (int i = 0; i < U32NumOfPaths; i++)
                    {
                        if (i == 0)
                        {
                            PathInfo[i].Position.ILeft = 0;
                        }
                        else
                        {
                            PathInfo[i].Position.ILeft = PathInfo[i-1].Position.IRight;
                        }

                        PathInfo[i].Position.ITop = 0;
                        PathInfo[i].Position.IRight = PathInfo[i].Position.ILeft + PathInfo[i].currentMode.U16HzRes;
                        PathInfo[i].Position.IBottom = PathInfo[i].Position.ITop + PathInfo[i].currentMode.U16VtRes;
                    }
                }
            }

            /// <summary>
            /// Paths 0, 1 and 2 become Primary, Secondary and Third; any further path keeps its
            /// ordinal.
            /// </summary>
            public void AssigImpOrdinal()
            {
                for (int i = 0; i < U32NumOfPaths; i++)
                {
                    switch (i)
                    {
                        case 0:
                            {
                                PathInfo[i].EImpOrdinal = Imp_Ordinal.Primary;
                                break;
                            }
                        case 1:
                            {
                                PathInfo[i].EImpOrdinal = Imp_Ordinal.Secondary;
                                break;
                            }
                        case 2:
                            {
                                PathInfo[i].EImpOrdinal = Imp_Ordinal.Third;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Casts to CUI_IMP_ORDINAL in this file go by integer value, so the member order must keep
        /// matching the driver enum.
        /// </summary>
        [Serializable()]
        public enum Imp_Ordinal : int
        {
            Invalid = 0,
            Primary,
            Secondary,
            Third,
            MaxOrdinal,
        }

        /// <summary>
        /// Cast to CUI_MODE_INFO_TYPE by integer value in several methods, so the member order must
        /// keep matching the driver enum.
        /// </summary>
        [Serializable()]
        public enum ModeInfoType : int
        {
            Mode_Not_Pinned = 0,
            Mode_Pinned,
            Mode_List_Num_Queried,
            Mode_List_Details_Queried,
            Max_Mode_Info_Type,
        }

        /// <summary>
        /// Marked serializable so the DeepCopy helpers can copy paths, as swapPaths does.
        /// </summary>
        [Serializable()]
        public class CPathInfo
        {
            /// <summary>
            /// TargetDevice
            /// </summary>
            public CDevice TargetDevice;

            /// <summary>
            /// What Ordinal is the Source.
            /// </summary>
            private Imp_Ordinal eImpOrdinal;

            /// <summary>
            /// Source ID.
            /// </summary>
            private uint u32SourceID;

            /// <summary>
            /// How are the Modes reported, (Pinned/Unpinned)
            /// </summary>
            private ModeInfoType eModeInfoType;

            /// <summary>
            /// Current Mode to be used to set Aspect ratio.
            /// </summary>
            public CThreePipe_CMode currentMode;

            public CThreePipe_COptimalMode optimalMode;

            /// <summary>
            /// Position of this device.
            /// </summary>
            public CRectangle Position;

            /// <summary>
            /// Source ID.
            /// </summary>
            public uint U32SourceID
            {
                get { return u32SourceID; }
                set { u32SourceID = value; }
            }

            /// <summary>
            /// What Ordinal is the Source.
            /// </summary>
            public Imp_Ordinal EImpOrdinal
            {
                get { return eImpOrdinal; }
                set { eImpOrdinal = value; }
            }

            /// <summary>
            /// How are the Modes reported, (Pinned/Unpinned)
            /// </summary>
            public ModeInfoType EModeInfoType
            {
                get { return eModeInfoType; }
                set { eModeInfoType = value; }
            }

            public static T DeepCopy<T>(T obj)
            {
                object retVal = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(ms, obj);
                    ms.Position = 0;
                    retVal = (T)serializer.ReadObject(ms);
                    ms.Close();
                }
                return (T)retVal;
            }


            /// <summary>
            /// Every reference member is created here, so a new path can be filled field by field,
            /// as GetConfiguration does.
            /// </summary>
            public CPathInfo()
            {
                currentMode = new CThreePipe_CMode();
                Position = new CRectangle();
                TargetDevice = new CDevice();
                optimalMode = new CThreePipe_COptimalMode();
            }

            /// <summary>
            /// Copies IDs, ordinal, mode-info type, position and the mode through
            /// CThreePipe_CMode.AssignToCOMMode, which carries no compensation. TV targets also get
            /// HDTV, overscan and format fields.
            /// </summary>
            public void AssignToCOMPathInfo(ref CUI_PATH_INFO COMPath)
            {
                COMPath.dwTargetId = TargetDevice.U32DeviceID;
                COMPath.dwSourceId = u32SourceID;
                COMPath.eImpOrdinal = (CUI_IMP_ORDINAL)EImpOrdinal;
                COMPath.eModeInfoType = (CUI_MODE_INFO_TYPE)EModeInfoType;
                COMPath.iBottom = Position.IBottom;
                COMPath.iLeft = Position.ILeft;
                COMPath.iRight = Position.IRight;
                COMPath.iTop = Position.ITop;
                if (currentMode != null)
                {
                    currentMode.AssignToCOMMode(ref COMPath.modeInfo);
                }
                if (this.TargetDevice.IsTV() && (currentMode != null))
                {
                    // Convert.ToInt32 on the bool gives 1 or 0.
                    COMPath.modeInfo.bIsHDTVFormat = Convert.ToInt32(this.currentMode.TVParam.bIsHDTV);
                    COMPath.modeInfo.dwOverScanX = this.currentMode.TVParam.u32OverScanX;
                    COMPath.modeInfo.dwOverScanY = this.currentMode.TVParam.u32OverScanY;
                    COMPath.modeInfo.dwSupportedTVFormats = this.currentMode.TVParam.u32SupportedTVFormats;
                    COMPath.modeInfo.tvFormats.dwCurrentTVFormat = this.currentMode.TVParam.u32TVFormat;
                }
            }

        }

        [Serializable()]
        public class CThreePipe_CTVModeParams
        {
            /// <summary>
            /// Whether HD or SD.bIsHDTV = true HD bIsHDTV= false SD
            /// </summary>
            public bool bIsHDTV;

            /// <summary>
            /// Supported TV formats.
            /// </summary>
            public uint u32SupportedTVFormats;

            /// <summary>
            /// TV Standard e.g. NTSC_M, PAL_B etc.
            /// </summary>
            public uint u32TVFormat;

            /// <summary>
            /// Overscan in X.            
            /// </summary>
            public uint u32OverScanX;

            /// <summary>
            /// Overscan in Y.
            /// </summary>
            public uint u32OverScanY;

            public bool Compare(CThreePipe_CTVModeParams ComparisonData)
            {
                bool retVal = true;

                if ((ComparisonData.u32TVFormat != this.u32TVFormat)
                    && (ComparisonData.u32OverScanX != this.u32OverScanX)
                    && (ComparisonData.u32OverScanY != this.u32OverScanY))
                {
                    retVal = false;
                }

                return retVal;
            }

        }

        /// <summary>
        /// Marked serializable so DeepCopy and copyMode can copy it together with its compensation
        /// and TV objects.
        /// </summary>
        [Serializable()]
        public class CThreePipe_CMode
        {
            /// <summary>
            /// Horizontal Resolution
            /// </summary>
            private ushort u16HzRes;

            /// <summary>
            /// Vertical Resolution
            /// </summary>
            private ushort u16VtRes;

            /// <summary>
            /// Depth of the pixel component
            /// </summary>
            private ushort u16PixelDepth;

            /// <summary>
            /// RefreshRate
            /// </summary>
            private ushort u16RefreshRate;

            /// <summary>
            /// Rotation
            /// </summary>
            private ushort u16Rotation;

            /// <summary>
            /// Is this mode interlaced or not
            /// </summary>
            private bool bInterlaceFlag;

            /// <summary>
            /// Current scaling of the device.
            /// </summary>
            public CThreePipe_CAspectOptions compensationArgs;

            /// <summary>
            /// Preferred scaling of the device.
            /// </summary>
            public CThreePipe_CAspectOptions preferredCompensationArgs;

            /// <summary>
            /// Contains the TV Parameters.
            /// </summary>
            public CThreePipe_CTVModeParams TVParam;
           
            #region Properties
            public ushort U16HzRes
            {
                get { return u16HzRes; }
                set { u16HzRes = value; }
            }

            public ushort U16VtRes
            {
                get { return u16VtRes; }
                set { u16VtRes = value; }
            }

            public ushort U16PixelDepth
            {
                get { return u16PixelDepth; }
                set { u16PixelDepth = value; }
            }

            public ushort U16RefreshRate
            {
                get { return u16RefreshRate; }
                set { u16RefreshRate = value; }
            }

            public ushort U16Rotation
            {
                get { return u16Rotation; }
                set { u16Rotation = value; }
            }

            public bool BInterlaceFlag
            {
                get { return bInterlaceFlag; }
                set { bInterlaceFlag = value; }
            }
            #endregion

            /// <summary>
            /// The compensation and TV objects are created here, so callers can write their fields
            /// directly.
            /// </summary>
            public CThreePipe_CMode()
            {
                compensationArgs = new CThreePipe_CAspectOptions();
                preferredCompensationArgs = new CThreePipe_CAspectOptions();
                TVParam = new CThreePipe_CTVModeParams();
            }

            /// <summary>
            /// Replaces destinationMode with a deep copy of sourcemode, so the caller's variable
            /// refers to a new object afterwards. A serialization failure gives false and leaves
            /// destinationMode as it was.
            /// </summary>
            public bool copyMode(ref CThreePipe_CMode sourcemode, ref CThreePipe_CMode destinationMode)
            {
                try
                {
                    destinationMode = DeepCopy<CThreePipe_CMode>(sourcemode);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public static T DeepCopy<T>(T obj)
            {
                object retVal = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(ms, obj);
                    ms.Position = 0;
                    retVal = (T)serializer.ReadObject(ms);
                    ms.Close();
                }
                return (T)retVal;
            }

            /// <summary>
            /// Resolution and interlace are always checked. Refresh, rotation, depth and current
            /// compensation are checked only while everything so far matched. TV parameters and
            /// preferred compensation are ignored.
            /// </summary>
            public bool compareMode(CThreePipe_CMode compareMode)
            {
                bool retVal = true;

                if (retVal)
                {
                    if (compareMode.U16HzRes != this.U16HzRes)
                    {
                        retVal = false;
                    }
                    if (compareMode.u16VtRes != this.U16VtRes)
                    {
                        retVal = false;
                    }
                }

                if (compareMode.BInterlaceFlag != this.BInterlaceFlag)
                {
                    retVal = false;
                }

                if (retVal)
                {
                    if (compareMode.u16RefreshRate != this.u16RefreshRate)
                    {
                        retVal = false;
                    }
                }

                if (retVal)
                {
                    if (compareMode.U16Rotation != this.U16Rotation)
                    {
                        retVal = false;
                    }
                }

                if (retVal)
                {
                    if (compareMode.U16PixelDepth != this.U16PixelDepth)
                    {
                        retVal = false;
                    }
                }

                if (retVal)
                {
                    if (!this.compensationArgs.compareCompensationArgs(ref compareMode.compensationArgs))
                    {
                        retVal = false;
                    }
                }

                return retVal;
            }

            /// <summary>
            /// Only size, refresh, depth, scan order and rotation are written; compensation and TV
            /// values are not.
            /// </summary>
            public void AssignToCOMMode(ref CUI_MODE_INFO COMMode)
            {
                COMMode.wSourceX = U16HzRes;
                COMMode.wSourceY = U16VtRes;
                COMMode.wRefreshRate = u16RefreshRate;
                COMMode.wColorBPP = U16PixelDepth;
                COMMode.bIsProgressive = BInterlaceFlag ? _CUI_SCAN_LINE_ORDER.CUI_INTERLACED : _CUI_SCAN_LINE_ORDER.CUI_PROGRESSIVE;
                COMMode.wRotation = u16Rotation;
            }
        }

        /// <summary>
        /// Marked serializable because CThreePipe_CMode and CThreePipe_COptimalMode hold it and are
        /// deep-copied.
        /// </summary>
        [Serializable()]
        public class CThreePipe_CAspectOptions
        {
            /// <summary>
            /// Scaling \Aspect Ratio.
            /// </summary>
            private ushort u16Compensation;

            /// <summary>
            /// Custom Scaling X.
            /// </summary>
            private ushort u16CustomX;

            /// <summary>
            /// Custom Scaling Y.
            /// </summary>
            private ushort u16CustomY;

            #region Properties
            public ushort U16Compensation
            {
                get { return u16Compensation; }
                set { u16Compensation = value; }
            }

            public ushort U16CustomX
            {
                get { return u16CustomX; }
                set { u16CustomX = value; }
            }

            public ushort U16CustomY
            {
                get { return u16CustomY; }
                set { u16CustomY = value; }
            }
            #endregion

            /// <summary>
            /// The compensation values must match; custom X and Y are checked only when the value
            /// is 8, as in CAspectScaling.Compare.
            /// </summary>
            public bool compareCompensationArgs(ref CThreePipe_CAspectOptions compareCompensation)
            {
                bool retVal = true;

                if (retVal)
                {
                    if (compareCompensation.U16Compensation != this.U16Compensation)
                    {
                        retVal = false;
                    }
                }

                if (retVal && (8 == compareCompensation.U16Compensation))
                {
                    if (compareCompensation.u16CustomX != this.u16CustomX)
                    {
                        retVal = false;
                    }

                    if (compareCompensation.u16CustomY != this.u16CustomY)
                    {
                        retVal = false;
                    }
                }

                return retVal;
            }
        }

        public class CThreePipe_CSortedModeDetails
        {
            public CScanRate SupportedRefreshRate;

            public bool BIsInterlaced
            {
                get { return bIsInterlaced; }
                set { bIsInterlaced = value; }
            }
            private bool bIsInterlaced;

            public ushort U16PixelDepth 
            {
                get { return u16PixelDepth; }
                set { u16PixelDepth = value; }
            }
            private ushort u16PixelDepth;

            public uint SupportedRotation;

            public CThreePipe_CAspectOptions supportedCompensation;
            public CThreePipe_CAspectOptions preferredCompensation;

            public CThreePipe_CAspectOptions SupportedCompensation;
            public CThreePipe_CAspectOptions PreferredCompensation;

            private CUI_MODE_INFO _modeInfo;
            /// <summary>
            /// getGraphicsModes fills SupportedRefreshRate, SupportedCompensation and
            /// PreferredCompensation, which are created here.
            /// </summary>
            public CThreePipe_CSortedModeDetails()
            {
                SupportedCompensation = new CThreePipe_CAspectOptions();
                PreferredCompensation = new CThreePipe_CAspectOptions();
                SupportedRefreshRate = new CScanRate();
            }
        }

        /// <summary>
        /// This will hold the list of modes supported by device/s.
        /// </summary>
        public class CThreePipe_CSortedMode
        {
            /// <summary>
            /// Horizontal and vertical resolution.
            /// </summary>
            private ushort u16HzRes = 0;
            private ushort u16VtRes = 0;

            /// <summary>
            /// One entry per progressive mode of this resolution, in the driver's order.
            /// </summary>
            public List<CThreePipe_CSortedModeDetails> ModeInfo = new List<CThreePipe_CSortedModeDetails>();

            public CThreePipe_CSortedMode()
            {
            }

            public CThreePipe_CSortedMode(ushort u16HzResolution, ushort u16VtResolution)
            {
                this.U16HzRes = u16HzResolution;
                this.U16VtRes = u16VtResolution;
            }

            /// <summary>
            /// Gets/Sets the Horizontal resolution.
            /// </summary>
            public ushort U16HzRes
            {
                get { return u16HzRes; }
                set { u16HzRes = value; }
            }

            /// <summary>
            /// Gets/Sets the Vertical resolution.
            /// </summary>
            public ushort U16VtRes
            {
                get { return u16VtRes; }
                set { u16VtRes = value; }
            }

            /// <summary>
            /// Resets the object.
            /// </summary>
            public void Clear()
            {
                U16HzRes = 0;
                U16VtRes = 0;
                ModeInfo.Clear();
            }

            /// <summary>
            /// Return 1 if this object is "greater" than Target, 0 if they have 
            /// same ScreenX and ScreenY, and -1 if this object is "less" than Target.
            /// </summary>
            /// <param name="TargetMode">The mode to be compared to.</param>
            /// <returns>return 1 if this object is "greater" than Target, 
            /// 0 if they have same ScreenX and ScreenY, 
            /// and -1 if this object is "less" than Target.</returns>
            public int CompareTo(CThreePipe_CSortedMode TargetMode)
            {
                // Orders by width, then height, and null compares equal, like
                // CSortedMode.CompareTo.
                int retVal = 0;

                if (null == TargetMode)
                {
                    return retVal;
                }

                if (U16HzRes == TargetMode.U16HzRes)
                {
                    retVal = U16VtRes.CompareTo(TargetMode.U16VtRes);
                }
                else
                {
                    retVal = U16HzRes.CompareTo(TargetMode.U16HzRes);
                }

                return retVal;
            }
        }

        [Serializable()]
        public class CThreePipe_COptimalMode
        {
            private ushort u16OptimalHzRes;
            public ushort U16OptimalHzRes
            {
                get { return u16OptimalHzRes; }
                set { u16OptimalHzRes = value; }
            }

            private ushort u16OptimalVtRes;
            public ushort U16OptimalVtRes
            {
                get { return u16OptimalVtRes; }
                set { u16OptimalVtRes = value; }
            }

            private ushort u16OptimalRefreshRate;
            public ushort U16OptimalRefreshRate
            {
                get { return u16OptimalRefreshRate; }
                set { u16OptimalRefreshRate = value; }
            }

            private bool bIsInterlaced;
            public bool BIsInterlaced
            {
                get { return bIsInterlaced; }
                set { bIsInterlaced = value; }
            }

            private ushort u16OptimalPixelDepth;
            public ushort U16OptimalPixelDepth
            {
                get { return u16OptimalPixelDepth; }
                set { u16OptimalPixelDepth = value; }
            }
            private ushort u16OptimalRotation;
            public ushort U16OptimalRotation
            {
                get { return u16OptimalRotation; }
                set { u16OptimalRotation = value; }
            }

            public CThreePipe_CAspectOptions OptimalCompensation;

            /// <summary>
            /// OptimalCompensation is created here so getGraphicsModes can write into it directly.
            /// </summary>
            public CThreePipe_COptimalMode()
            {
                OptimalCompensation = new CThreePipe_CAspectOptions();
            }

        }

        public class CThreePipe_CSortedModeList
        {
            public CTopology topology;
            public CThreePipe_COptimalMode optimalMode;

            /// <summary>
            /// The sorted mode list. In the ascending order of ScreenX value.
            /// </summary>
            public List<CThreePipe_CSortedMode> SortedModeList;

            /// <summary>
            /// Supported BPPs by all the Modes.
            /// </summary>
            public uint u32SupportedBPPs;

            public uint u32SupportedTVFormats;

            /// <summary>
            /// Global flags for the mode.
            /// </summary>
            public uint u32flags = 0;

            /// <summary>
            /// The optimal mode and list exist on a new object, so getGraphicsModes can write and
            /// append without null checks.
            /// </summary>
            public CThreePipe_CSortedModeList()
            {
                optimalMode = new CThreePipe_COptimalMode();
                SortedModeList = new List<CThreePipe_CSortedMode>();
            }

            /// <summary>
            /// Finds the mode that exactly matches the horizontal and vertical resolution passed as parameter.            
            /// </summary>
            /// <param name="XRes">Width.</param>
            /// <param name="Yres">Height.</param>
            /// <returns>Reference to CSortedMode that contains the XRes and YRes.</returns>
            public CThreePipe_CSortedMode FindXYResolution(ushort XRes, ushort Yres)
            {
                // Returns the first exact width and height match, or null.
                CThreePipe_CSortedMode RetMode = null;

                try
                {
                    foreach (CThreePipe_CSortedMode MyCSortedMode in this.SortedModeList)
                    {
                        if ((XRes == MyCSortedMode.U16HzRes) && (Yres == MyCSortedMode.U16VtRes))
                        {
                            RetMode = MyCSortedMode;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }

                return RetMode;
            }

            /// <summary>
            /// Finds the Index to the mode that exactly matches the horizontal and vertical resolution passed as parameter.            
            /// </summary>
            /// <param name="XRes">Width.</param>
            /// <param name="Yres">Height.</param>
            /// <returns>Index to the CSortedMode that contains the XRes and YRes.</returns>
            public int FindXYResolutionIndex(ushort XRes, ushort Yres)
            {
                int RetMode = -1;
                int index = 0;

                try
                {
                    foreach (CThreePipe_CSortedMode MyCSortedMode in this.SortedModeList)
                    {
                        // Also accepts the swapped pair, so 768x1024 finds a 1024x768 entry; the
                        // first match of either form wins.
                        if ((XRes == MyCSortedMode.U16HzRes) && (Yres == MyCSortedMode.U16VtRes))
                        {
                            RetMode = index;
                            break;
                        }
                        else if ((Yres == MyCSortedMode.U16HzRes) && (XRes == MyCSortedMode.U16VtRes))
                        {
                            RetMode = index;
                            break;
                        }

                        index++;
                    }
                }
                catch (Exception)
                {
                }

                return RetMode;
            }
        }

        /// <summary>
        /// Holds the parameters required for the "Validate","Advice" Operations.
        /// "Validate" operation will validate the proposed paths and check feasibility.
        /// </summary>
        public class CThreePipe_CValidateAdviceConfigModeArgs
        {
            private ushort u16Operation;
            public ushort U16operation
            {
                get { return u16Operation; }
                set { u16Operation = value; }
            }

            /// <summary>
            /// Created with the object, so ValidateMode can read its op mode and paths at once.
            /// </summary>
            public CTopology reqTopology = new CTopology();

            private uint u32Error;
            public uint U32Error
            {
                get { return u32Error; }
                set { u32Error = value; }
            }

            /// <summary>
            /// ValidateMode appends to this list, so it grows across repeated validations of the
            /// same object.
            /// </summary>
            public List<uint> validateError = new List<uint>();
        }

	}
}
