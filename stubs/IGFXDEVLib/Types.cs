// Stand-in for the graphics driver's COM interface (IGFXDEVLib): the types that ServiceLibrary uses,
// with only the members it reads or writes. Not the driver's own interop assembly.
using System;

namespace IGFXDEVLib
{
    public struct CUIDriver_ERROR
    {
        public byte ErrorOccured;
        public uint LastSystemErrorVal;
        public int ExtendedError;
        public IntPtr ExtendedErrorBstr;
    }

    public enum _CUI_SCAN_LINE_ORDER
    {
        CUI_BEG_ENUM_SCAN_LINE_ORDER = 0,
        CUI_PROGRESSIVE = 0,
        CUI_INTERLACED = 1,
    }

    public enum CUI_IMP_ORDINAL
    {
    }

    public enum CUI_MODE_INFO_TYPE
    {
        CUI_OPTIMAL_MODE_QUERIED = 4,
    }

    public enum CUI_VAL_ADV_CFG_MODE_OPERATION
    {
        CUI_VALIDATE_CONFIG = 1,
        CUI_VAL_ADV_CFG_MODE_ADVISE_SUP_MODES = 2,
    }

    public struct CUI_COMPENSATION
    {
        public ushort wCompensation;
        public ushort wCustomX;
        public ushort wCustomY;
    }

    public struct CUI_SYSTEM_COMPENSATION
    {
        public CUI_COMPENSATION stCompensationCaps;
        public CUI_COMPENSATION stCurrentCompensation;
    }

    public struct CUI_TV_FORMATS
    {
        public uint dwCurrentTVFormat;
    }

    public struct CUI_MODE_INFO
    {
        public ushort wSourceX;
        public ushort wSourceY;
        public ushort wRefreshRate;
        public ushort wColorBPP;
        public ushort wRotation;
        public _CUI_SCAN_LINE_ORDER bIsProgressive;
        public CUI_SYSTEM_COMPENSATION systemCompensation;
        public CUI_COMPENSATION stPreferredCompensation;
        public int bIsHDTVFormat;
        public uint dwOverScanX;
        public uint dwOverScanY;
        public uint dwSupportedTVFormats;
        public CUI_TV_FORMATS tvFormats;
    }

    public struct CUI_PATH_INFO
    {
        public uint dwSourceId;
        public uint dwTargetId;
        public CUI_IMP_ORDINAL eImpOrdinal;
        public CUI_MODE_INFO_TYPE eModeInfoType;
        public CUI_MODE_INFO modeInfo;
        public int iLeft;
        public int iRight;
        public int iTop;
        public int iBottom;
    }

    public struct CUI_TOPOLOGY
    {
        public uint dwOpMode;
        public uint dwNumOfPaths;
        public int bIsIDDCRotSupported;
        public CUI_PATH_INFO[] pSafePathInfo;
    }

    public struct CUI_GET_CURRCONFIG_ARGS
    {
        public CUI_TOPOLOGY systemTopology;
    }

    public struct CUI_MODE_ENUM_ARGS
    {
        public CUI_TOPOLOGY systemTopology;
        public uint dwFlags;
        public CUI_MODE_INFO optimalMode;
        public uint dwNumOfModes;
        public CUI_MODE_INFO[] pSafeModeInfo;
    }

    public struct CUI_VAL_ADV_CFG_MODE_ARGS
    {
        public CUI_VAL_ADV_CFG_MODE_OPERATION operation;
        public CUI_TOPOLOGY systemTopology;
        public uint dwError;
        public uint[] dwValidateError;
    }

    public enum CUI_PORT_TYPES
    {
    }

    public enum CUI_DP_DISPLAY_TYPE
    {
    }

    public struct DP_RELATIVEADDRESS
    {
        public byte ucTotalLinkCount;
        public byte[] ucAddress;
    }

    public struct CUI_DP_TOPOLOGY_BRANCH
    {
        public uint ulParentBranchIndex;
        public int bLoopDetected;
        public DP_RELATIVEADDRESS RelativeAddress;
    }

    public struct CUI_DP_TOPOLOGY_LEAF
    {
        public uint ulParentBranchIndex;
        public int bActiveDisplay;
        public int bOSAwareDisplay;
        public int bHasInBuiltBranch;
        public CUI_DP_DISPLAY_TYPE eLeafType;
        public DP_RELATIVEADDRESS RelativeAddress;
        public byte[] ucMonitorName;
    }

    public struct CUI_DP_TOPOLOGY
    {
        public CUI_PORT_TYPES ePortType;
        public CUI_DP_TOPOLOGY_BRANCH[] Branches;
        public CUI_DP_TOPOLOGY_LEAF[] Leaves;
    }

    public struct CUI_GET_DP_TOPOLOGY
    {
        public CUIDriver_ERROR ErrorInfo;
        public uint Cmd;
        public uint ulNumValidPorts;
        public CUI_DP_TOPOLOGY[] topologyList;
    }

    public struct CUI_GET_DP_LEAF_NAME
    {
        public CUIDriver_ERROR ErrorInfo;
        public uint Cmd;
        public CUI_PORT_TYPES ePortType;
        public CUI_DP_TOPOLOGY_LEAF leaf;
    }

    public struct CUI_SET_DP_TOPOLOGY
    {
        public CUI_PORT_TYPES ePortType;
        public uint ulNumLeaves;
        public CUI_DP_TOPOLOGY_LEAF[] Leaves;
    }
}
