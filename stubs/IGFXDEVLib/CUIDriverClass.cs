// Stand-in for the graphics driver's COM interface (IGFXDEVLib.CUIDriverClass): one in-memory adapter.
// Its state is the public static fields below, set by a test or the example the way hardware would be.
// It answers only from that state and from what was written to it; it is not the driver.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IGFXDEVLib
{
    public class CUIDriverClass
    {
        /// <summary>Device data kept per feature GUID, as the bytes of the feature's struct.</summary>
        public static Dictionary<Guid, byte[]> DeviceData = new Dictionary<Guid, byte[]>();

        /// <summary>The adapter's current topology.</summary>
        public static CUI_TOPOLOGY CurrentTopology = new CUI_TOPOLOGY() { pSafePathInfo = new CUI_PATH_INFO[0] };

        /// <summary>The modes the adapter supports; the first one is its optimal mode.</summary>
        public static List<CUI_MODE_INFO> SupportedModes = new List<CUI_MODE_INFO>();

        public void UIPutDeviceData(Guid FeatureGuid, int size, IntPtr data)
        {
            byte[] bytes = new byte[size];
            Marshal.Copy(data, bytes, 0, size);
            DeviceData[FeatureGuid] = bytes;
        }

        public void UIGetDeviceData(Guid FeatureGuid, int size, IntPtr data)
        {
            byte[] bytes;
            if (DeviceData.TryGetValue(FeatureGuid, out bytes))
            {
                Marshal.Copy(bytes, 0, data, Math.Min(size, bytes.Length));
            }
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

        public void GetDPTopology(Guid FeatureGuid, ref CUI_GET_DP_TOPOLOGY dpTopology)
        {
            throw new NotImplementedException();
        }

        public void SetDPTopology(Guid FeatureGuid, ref CUI_SET_DP_TOPOLOGY dpTopology)
        {
            throw new NotImplementedException();
        }

        public void GetLeafDeviceNames(Guid FeatureGuid, ref CUI_GET_DP_LEAF_NAME leafName)
        {
            throw new NotImplementedException();
        }
    }
}
