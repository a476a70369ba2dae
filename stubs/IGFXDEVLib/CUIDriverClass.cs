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
            throw new NotImplementedException();
        }

        public void GetOptimalMode(Guid FeatureGuid, ref CUI_GET_CURRCONFIG_ARGS currentConfigArgs)
        {
            throw new NotImplementedException();
        }

        public void GetModeEnumArgs(Guid FeatureGuid, ref CUI_MODE_ENUM_ARGS modeEnumArgs)
        {
            throw new NotImplementedException();
        }

        public void ValidateOrAdviseCfgModeArgs(Guid FeatureGuid, ref CUI_VAL_ADV_CFG_MODE_ARGS validateAdvCfgArgs,
            ref CUI_TOPOLOGY systemTopology, out uint dwError, out uint[] dwValidationError)
        {
            throw new NotImplementedException();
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
