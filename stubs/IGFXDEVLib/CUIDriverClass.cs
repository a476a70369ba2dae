// Stand-in for the graphics driver's COM interface (IGFXDEVLib.CUIDriverClass): one in-memory adapter.
// Its state is the public static fields below, set by a test or the example the way hardware would be.
// It answers only from that state and from what was written to it; it is not the driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IGFXDEVLib
{
    public class CUIDriverClass
    {
        /// <summary>Device data kept per feature GUID, as the bytes of the feature's struct.</summary>
        public static Dictionary<Guid, byte[]> DeviceData = new Dictionary<Guid, byte[]>();

        /// <summary>The capability string of the monitor on the DDC bus.</summary>
        public static string MonitorCapabilities = "";

        /// <summary>The monitor's VCP table: current and maximum value per VCP code.</summary>
        public static Dictionary<byte, (uint Current, uint Maximum)> MonitorVcp = new Dictionary<byte, (uint Current, uint Maximum)>();

        /// <summary>The DisplayPort 1.2 topology of each port: its type, branch devices and leaves with their monitor names.</summary>
        public static List<CUI_DP_TOPOLOGY> DPTopologies = new List<CUI_DP_TOPOLOGY>();

        /// <summary>The adapter's current topology.</summary>
        public static CUI_TOPOLOGY CurrentTopology = new CUI_TOPOLOGY() { pSafePathInfo = new CUI_PATH_INFO[0] };

        /// <summary>The modes the adapter supports; the first one is its optimal mode.</summary>
        public static List<CUI_MODE_INFO> SupportedModes = new List<CUI_MODE_INFO>();

        private static readonly Guid AtomicI2C = new Guid("1B9FD916-DA16-4a51-AFBE-8FA712FBB5CE");

        // The driver's layout of an I2C transfer on a display's bus.
        private struct CUII2C
        {
            public int bus;
            public uint u32Dev;
            public uint u32SubAddr;
            public uint u32Flags;
            public uint u32WriteBytes;
            public uint u32ReadBytes;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 130)]
            public byte[] bData;
        }

        private struct CUII2C_WERROR
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public CUII2C Value;
        }

        public void UIPutDeviceData(Guid FeatureGuid, int size, IntPtr data)
        {
            if (AtomicI2C == FeatureGuid)
            {
                AnswerDdcCi(data);
                return;
            }
            byte[] bytes = new byte[size];
            Marshal.Copy(data, bytes, 0, size);
            DeviceData[FeatureGuid] = bytes;
        }

        public void UIGetDeviceData(Guid FeatureGuid, int size, IntPtr data)
        {
            if (AtomicI2C == FeatureGuid)
            {
                AnswerDdcCi(data);
                return;
            }
            byte[] bytes;
            if (DeviceData.TryGetValue(FeatureGuid, out bytes))
            {
                Marshal.Copy(bytes, 0, data, Math.Min(size, bytes.Length));
            }
        }

        // Answers a DDC/CI request (length byte, opcode, arguments) as the monitor would: the reply frame
        // starts with the monitor's source address and a length byte, then the reply opcode.
        private static void AnswerDdcCi(IntPtr data)
        {
            CUII2C_WERROR transfer = (CUII2C_WERROR)Marshal.PtrToStructure(data, typeof(CUII2C_WERROR));
            byte[] request = transfer.Value.bData;
            byte[] reply = new byte[request.Length];
            int replyLength = 0;
            switch (request[1])
            {
                case 0xF3: // Capabilities Request: the fragment at the offset, empty past the end
                    int offset = (request[2] << 8) | request[3];
                    int fragment = Math.Max(0, Math.Min((int)transfer.Value.u32ReadBytes - 6, MonitorCapabilities.Length - offset));
                    reply[2] = 0xE3;
                    reply[3] = request[2];
                    reply[4] = request[3];
                    for (int i = 0; i < fragment; i++)
                    {
                        reply[5 + i] = (byte)MonitorCapabilities[offset + i];
                    }
                    replyLength = 3 + fragment;
                    break;
                case 0x01: // Get VCP Feature: result code, VCP code, type, maximum and current value
                    int width = ((int)transfer.Value.u32ReadBytes - 7) / 2;
                    (uint Current, uint Maximum) vcp;
                    bool bKnown = MonitorVcp.TryGetValue(request[2], out vcp);
                    reply[2] = 0x02;
                    reply[3] = (byte)(bKnown ? 0 : 1);
                    reply[4] = request[2];
                    for (int i = 0; i < width; i++)
                    {
                        reply[6 + i] = (byte)(vcp.Maximum >> (8 * (width - 1 - i)));
                        reply[6 + width + i] = (byte)(vcp.Current >> (8 * (width - 1 - i)));
                    }
                    replyLength = 4 + 2 * width;
                    break;
                case 0x03: // Set VCP Feature: the new value follows the VCP code
                    uint value = 0;
                    for (int i = 3; i < transfer.Value.u32WriteBytes; i++)
                    {
                        value = (value << 8) | request[i];
                    }
                    (uint Current, uint Maximum) current;
                    if (MonitorVcp.TryGetValue(request[2], out current))
                    {
                        MonitorVcp[request[2]] = (value, current.Maximum);
                    }
                    return;
                default:
                    return;
            }
            reply[0] = 0x6E;
            reply[1] = (byte)(0x80 | replyLength);
            transfer.Value.bData = reply;
            Marshal.StructureToPtr(transfer, data, false);
        }

        public void GetProfileList(Guid FeatureGuid, int size, IntPtr data, out string[] UserProfiles, out string[] SystemProfiles)
        {
            UserProfiles = new string[0];
            SystemProfiles = new string[0];
        }

        public void GetCurrentSystemConfig(Guid FeatureGuid, ref CUI_GET_CURRCONFIG_ARGS currentConfigArgs)
        {
            currentConfigArgs.systemTopology = CopyOf(CurrentTopology);
        }

        public void GetOptimalMode(Guid FeatureGuid, ref CUI_GET_CURRCONFIG_ARGS currentConfigArgs)
        {
            for (int i = 0; i < currentConfigArgs.systemTopology.pSafePathInfo.Length; i++)
            {
                if (CUI_MODE_INFO_TYPE.CUI_OPTIMAL_MODE_QUERIED == currentConfigArgs.systemTopology.pSafePathInfo[i].eModeInfoType)
                {
                    currentConfigArgs.systemTopology.pSafePathInfo[i].modeInfo = SupportedModes[0];
                }
            }
        }

        public void GetModeEnumArgs(Guid FeatureGuid, ref CUI_MODE_ENUM_ARGS modeEnumArgs)
        {
            modeEnumArgs.pSafeModeInfo = SupportedModes.ToArray();
            modeEnumArgs.dwNumOfModes = (uint)SupportedModes.Count;
            modeEnumArgs.optimalMode = SupportedModes[0];
        }

        public void ValidateOrAdviseCfgModeArgs(Guid FeatureGuid, ref CUI_VAL_ADV_CFG_MODE_ARGS validateAdvCfgArgs,
            ref CUI_TOPOLOGY systemTopology, out uint dwError, out uint[] dwValidationError)
        {
            CUI_TOPOLOGY requested = validateAdvCfgArgs.systemTopology;
            bool bAdvise = CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VAL_ADV_CFG_MODE_ADVISE_SUP_MODES == validateAdvCfgArgs.operation;
            dwError = 1;
            dwValidationError = new uint[requested.dwNumOfPaths];
            if (bAdvise)
            {
                systemTopology = CopyOf(requested);
            }
            for (int i = 0; i < requested.dwNumOfPaths; i++)
            {
                CUI_MODE_INFO mode = requested.pSafePathInfo[i].modeInfo;
                bool bSupported = SupportedModes.Exists(m => m.wSourceX == mode.wSourceX && m.wSourceY == mode.wSourceY
                    && m.wRefreshRate == mode.wRefreshRate);
                dwValidationError[i] = bSupported ? 1u : 2u;
                if (!bSupported && bAdvise)
                {
                    systemTopology.pSafePathInfo[i].modeInfo = SupportedModes[0];
                }
            }
        }

        public void FreeModeEnumArgs()
        {
        }

        public void FreePathInfo()
        {
        }

        public void FreeOptimalMode()
        {
        }

        private static CUI_TOPOLOGY CopyOf(CUI_TOPOLOGY topology)
        {
            CUI_TOPOLOGY copy = topology;
            copy.pSafePathInfo = (CUI_PATH_INFO[])topology.pSafePathInfo.Clone();
            return copy;
        }

        private static CUI_DP_TOPOLOGY CopyOf(CUI_DP_TOPOLOGY topology)
        {
            CUI_DP_TOPOLOGY copy = topology;
            copy.Branches = (CUI_DP_TOPOLOGY_BRANCH[])topology.Branches.Clone();
            copy.Leaves = (CUI_DP_TOPOLOGY_LEAF[])topology.Leaves.Clone();
            return copy;
        }

        // The port's leaf at the relative address; an empty leaf where there is none.
        private static CUI_DP_TOPOLOGY_LEAF FindLeaf(CUI_DP_TOPOLOGY topology, DP_RELATIVEADDRESS address)
        {
            return Array.Find(topology.Leaves ?? new CUI_DP_TOPOLOGY_LEAF[0], leaf => leaf.RelativeAddress.ucTotalLinkCount == address.ucTotalLinkCount
                && ((IStructuralEquatable)leaf.RelativeAddress.ucAddress).Equals(address.ucAddress, StructuralComparisons.StructuralEqualityComparer));
        }

        public void GetDPTopology(Guid FeatureGuid, ref CUI_GET_DP_TOPOLOGY dpTopology)
        {
            dpTopology.topologyList = DPTopologies.ConvertAll(port => CopyOf(port)).ToArray();
            dpTopology.ulNumValidPorts = (uint)DPTopologies.Count;
        }

        public void SetDPTopology(Guid FeatureGuid, ref CUI_SET_DP_TOPOLOGY dpTopology)
        {
            CUI_PORT_TYPES portType = dpTopology.ePortType;
            int portIndex = DPTopologies.FindIndex(port => port.ePortType == portType);
            CUI_DP_TOPOLOGY topology = DPTopologies[portIndex];
            topology.Leaves = new CUI_DP_TOPOLOGY_LEAF[dpTopology.ulNumLeaves];
            for (int i = 0; i < dpTopology.ulNumLeaves; i++)
            {
                topology.Leaves[i] = dpTopology.Leaves[i];
                topology.Leaves[i].ucMonitorName = FindLeaf(DPTopologies[portIndex], dpTopology.Leaves[i].RelativeAddress).ucMonitorName;
            }
            DPTopologies[portIndex] = topology;
        }

        public void GetLeafDeviceNames(Guid FeatureGuid, ref CUI_GET_DP_LEAF_NAME leafName)
        {
            CUI_PORT_TYPES portType = leafName.ePortType;
            CUI_DP_TOPOLOGY_LEAF leaf = FindLeaf(DPTopologies.Find(port => port.ePortType == portType), leafName.leaf.RelativeAddress);
            if (leaf.ucMonitorName == null)
            {
                leafName.ErrorInfo.ErrorOccured = 1;
                return;
            }
            leafName.leaf.ucMonitorName = (byte[])leaf.ucMonitorName.Clone();
        }
    }
}
