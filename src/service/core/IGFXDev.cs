/*
 * Wraps one driver COM object behind a lazily created, process-wide instance and exposes its calls
 * as bool-returning methods that catch every exception. PutDeviceData, GetDeviceData and
 * GetProfileList copy a managed structure into CoTaskMem, hand the driver its size and address,
 * then read the same type back so that driver writes reach the caller through a ref parameter. The
 * typed calls pass driver structures straight by ref. FreeModeEnumArgs, FreePathInfo and
 * FreeOptimalMode forward to the driver calls of the same names.
 */
using System;
using System.Runtime.InteropServices;

using IGFXDEVLib;

namespace ServiceLibrary
{
    class IgfxDev
    {
        /// <summary>
        /// Created by the field initializer, so a failure to construct the driver class surfaces
        /// inside GetDevInstance. Each method still checks it for null before use.
        /// </summary>
        private CUIDriverClass DriverInstance = new CUIDriverClass();
       
        private IgfxDev() { }

        /// <summary>
        /// Set on the first successful GetDevInstance call and shared by every caller afterwards.
        /// </summary>
        static IgfxDev DevInstance = null;
        public static Guid OptimalMode = new Guid(0x9B082950, 0x82D7, 0x431B, 0xAD, 0x64, 0xAB, 0xD1, 0xB3, 0xDD, 0x79, 0x6E);

        /// <summary>
        /// Returns the shared wrapper and creates it on first use. If construction throws, the
        /// exception is swallowed and null is returned, and the next call tries again. Callers must
        /// therefore check for null, as ThreeD does.
        /// </summary>
        public static IgfxDev GetDevInstance()
        {
            if (DevInstance == null)
            {
                try
                {
                    DevInstance = new IgfxDev();
                }
                catch (Exception e){} 
            }
            return DevInstance;
        }
        /// <summary>
        /// Serialises obj into a new unmanaged buffer sized by Utils.getSizeOf and passes the
        /// buffer and its size to UIPutDeviceData. It then unmarshals the buffer into a new object
        /// of obj's runtime type and stores that object in obj. If any step throws, the message is
        /// printed, obj keeps its old value and false is returned.
        /// </summary>
        public bool PutDeviceData(Guid FeatureGuid, ref object obj)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                IntPtr unmanagedData = IntPtr.Zero;
                try 
                {
                    unmanagedData = Marshal.AllocCoTaskMem(Utils.getSizeOf(obj));
                    // fDeleteOld is false because the buffer is newly allocated and holds no
                    // earlier structure whose memory would need releasing.
                    Marshal.StructureToPtr(obj, unmanagedData, false);
                    DriverInstance.UIPutDeviceData(FeatureGuid, 
                        Utils.getSizeOf(obj), 
                        unmanagedData);
                    // Reading the buffer back lets values the driver wrote into it reach the
                    // caller.
                    obj = Marshal.PtrToStructure(unmanagedData, obj.GetType());
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                finally
                {
                    // Runs on every path. If allocation failed, unmanagedData is still
                    // IntPtr.Zero, which FreeCoTaskMem ignores.
                    Marshal.FreeCoTaskMem(unmanagedData);
                }
            }
            return status;
        }


        /// <summary>
        /// Uses the same buffer round trip as PutDeviceData but through UIGetDeviceData. The
        /// structure's input fields reach the driver and its output comes back in obj. A failure is
        /// not printed; it returns false and leaves obj unchanged.
        /// </summary>
        public bool GetDeviceData(Guid FeatureGuid, ref object obj)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                IntPtr unmanagedData = IntPtr.Zero;
                try
                {
                    unmanagedData = Marshal.AllocCoTaskMem(Utils.getSizeOf(obj));
                    Marshal.StructureToPtr(obj, unmanagedData, false);
                    DriverInstance.UIGetDeviceData(FeatureGuid, 
                        Utils.getSizeOf(obj), 
                        unmanagedData);
                    obj = Marshal.PtrToStructure(unmanagedData, obj.GetType());
                    status = true;
                }
                catch (Exception e)
                {
                }
                finally
                {
                    Marshal.FreeCoTaskMem(unmanagedData);
                } 
            }
            return status;
        }

        /// <summary>
        /// Fills pData with the current system configuration for FeatureGuid, then passes the same
        /// structure to GetOptimalMode under Utils.OptimalModeGuid, so the second call sees the
        /// first call's output. Returns true only if both calls complete. If the second call
        /// throws, pData already holds the first call's results.
        /// </summary>
        public bool GetCurrentConfiguration(Guid FeatureGuid, ref CUI_GET_CURRCONFIG_ARGS pData)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.GetCurrentSystemConfig(FeatureGuid,
                        ref pData);
                    DriverInstance.GetOptimalMode(Utils.OptimalModeGuid,
                        ref pData);
                    status = true;
                }
                catch (Exception e) 
                {
                    
                }
            }
            return status;
        }


        public bool COMValidate(Guid FeatureGuid)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                IntPtr unmanagedData = IntPtr.Zero;
                try 
                {
                    status = true;
                }
                catch (Exception e)
                {
                }
                finally
                {
                    Marshal.FreeHGlobal(unmanagedData);
                }
            }
            return status;
        }

        public bool GetModes(Guid FeatureGuid, 
                             ref CUI_MODE_ENUM_ARGS pModeData)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                IntPtr unmanagedData = IntPtr.Zero;
                try
                {
                    unmanagedData = Marshal.AllocCoTaskMem(Utils.getSizeOf(pModeData));
                    Marshal.StructureToPtr(pModeData, unmanagedData, false);
                    DriverInstance.GetModeEnumArgs(FeatureGuid, 
                        ref pModeData);
                    pModeData = (CUI_MODE_ENUM_ARGS)Marshal.PtrToStructure(unmanagedData, pModeData.GetType());
                    status = true;
                }
                catch (Exception e)
                {
                }
                finally
                {
                    Marshal.FreeCoTaskMem(unmanagedData);
                }
            }
            return status;
        }

        /// <summary>
        /// Marshals obj into an unmanaged buffer as PutDeviceData does. The driver fills two
        /// profile name arrays, which are returned through the out parameters together with obj
        /// read back from the buffer.
        /// </summary>
        public bool GetProfileList(Guid FeatureGuid, ref object obj, 
            out string[] UserProfiles, 
            out string[] SystemProfiles)
        {
            bool status = false;
            // The out arrays are taken from this holder, so they are assigned on every path. If
            // DriverInstance is null or the call throws before filling the holder, they are
            // whatever a new CUI_PROFILE_NAMES holds.
            Utils.CUI_PROFILE_NAMES profile = new Utils.CUI_PROFILE_NAMES();
            if (DriverInstance != null)
            {
                IntPtr unmanagedData = IntPtr.Zero;
                try
                {
                    unmanagedData = Marshal.AllocCoTaskMem(Utils.getSizeOf(obj));
                    Marshal.StructureToPtr(obj, unmanagedData, false);
                    DriverInstance.GetProfileList(FeatureGuid,
                        Utils.getSizeOf(obj),
                        unmanagedData,
                        out profile.UserProfiles, 
                        out profile.SystemProfiles);
                    obj = Marshal.PtrToStructure(unmanagedData, obj.GetType());
                    status = true;
                    UserProfiles = profile.UserProfiles;
                    SystemProfiles = profile.SystemProfiles;
                }
                catch (Exception e)
                {
                }
                finally
                {
                    Marshal.FreeCoTaskMem(unmanagedData);
                }
            }


            // Repeated after the try block so the out parameters are assigned even when the driver
            // call threw.
            UserProfiles = profile.UserProfiles;
            SystemProfiles = profile.SystemProfiles;
            return status;
        }


        /// <summary>
        /// Passes the structure to the driver by ref with no unmanaged buffer, so the driver's
        /// result lands directly in modeEnumArgs.
        /// </summary>
        public bool GetModeEnumArgs(Guid FeatureGuid, 
            ref CUI_MODE_ENUM_ARGS modeEnumArgs)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.GetModeEnumArgs(FeatureGuid, 
                    ref modeEnumArgs);
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return status;
        }

        public bool FreeModeEnumArgs()
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.FreeModeEnumArgs();
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Exceptions here are not printed, only reported as false.
        /// </summary>
        public bool FreePathInfo()
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.FreePathInfo();
                    status = true;
                }
                catch (Exception e)
                {

                }
            }
            return status;
        }

        /// <summary>
        /// Sends validateAdvCfgArgs to the driver, which returns an overall code and one code per
        /// entry. The result is false when the overall code is not 1 or any per-entry code is not
        /// 1. For example, an overall 1 with codes {1, 1, 3} copies all three codes into
        /// validatedAdvCfgArgs and returns false. An overall 0 leaves the code array zero-filled
        /// and also returns false.
        /// </summary>
        public bool ValidateOrAdviseCfgModeArgs(
                        Guid FeatureGuid,
                        CUI_VAL_ADV_CFG_MODE_ARGS validateAdvCfgArgs,
                        ref CUI_VAL_ADV_CFG_MODE_ARGS validatedAdvCfgArgs)
        {
            // Starts true and is only ever cleared by the checks below.
            bool status = true;
            if (DriverInstance != null)
            {
                try
                {
                    CUI_TOPOLOGY systemTopology = new CUI_TOPOLOGY();
                    uint dwError = 0;
                    uint[] dwValidationError;

                    DriverInstance.ValidateOrAdviseCfgModeArgs(
                        FeatureGuid,
                        ref validateAdvCfgArgs,
                        ref systemTopology,
                        out dwError,
                        out dwValidationError);
                    validatedAdvCfgArgs.dwError = dwError;
                    // Sized to the driver's array before the overall code is checked, so its
                    // length matches the per-entry codes even when they are not copied.
                    validatedAdvCfgArgs.dwValidateError = new uint[dwValidationError.Length];

                    if (1u == dwError)
                    {
                        for (int ii = 0; ii < dwValidationError.Length; ++ii)
                        {
                            validatedAdvCfgArgs.dwValidateError[ii] = dwValidationError[ii];
                            if (1u != dwValidationError[ii])
                            {
                                status = false;
                            }
                        }
                    }
                    else
                    {
                        status = false;
                    }
                    
                    // For the advise operation, the driver's topology is copied path by path into
                    // the caller's structure, using a new path array sized by dwNumOfPaths. Other
                    // operations leave validatedAdvCfgArgs.systemTopology as the caller passed it.
                    if(CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VAL_ADV_CFG_MODE_ADVISE_SUP_MODES == validateAdvCfgArgs.operation)
                    {
                        validatedAdvCfgArgs.systemTopology.dwNumOfPaths = systemTopology.dwNumOfPaths;
                        validatedAdvCfgArgs.systemTopology.pSafePathInfo = new CUI_PATH_INFO[systemTopology.dwNumOfPaths];
                        for (int ii = 0; ii < ((CUI_TOPOLOGY)systemTopology).dwNumOfPaths; ++ii)
                        {
                            
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].dwSourceId = systemTopology.pSafePathInfo[ii].dwSourceId;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].dwTargetId = systemTopology.pSafePathInfo[ii].dwTargetId;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].eImpOrdinal = systemTopology.pSafePathInfo[ii].eImpOrdinal;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.wSourceX = systemTopology.pSafePathInfo[ii].modeInfo.wSourceX;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.wRefreshRate = systemTopology.pSafePathInfo[ii].modeInfo.wRefreshRate;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.wSourceY = systemTopology.pSafePathInfo[ii].modeInfo.wSourceY;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.wRotation = systemTopology.pSafePathInfo[ii].modeInfo.wRotation;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.wColorBPP = systemTopology.pSafePathInfo[ii].modeInfo.wColorBPP;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.systemCompensation.stCompensationCaps = systemTopology.pSafePathInfo[ii].modeInfo.systemCompensation.stCompensationCaps;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.systemCompensation.stCurrentCompensation.wCompensation = systemTopology.pSafePathInfo[ii].modeInfo.systemCompensation.stCurrentCompensation.wCompensation;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.systemCompensation.stCurrentCompensation.wCustomX = systemTopology.pSafePathInfo[ii].modeInfo.systemCompensation.stCurrentCompensation.wCustomX;
                            validatedAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.systemCompensation.stCurrentCompensation.wCustomY = systemTopology.pSafePathInfo[ii].modeInfo.systemCompensation.stCurrentCompensation.wCustomY;

                            validateAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.stPreferredCompensation.wCompensation = systemTopology.pSafePathInfo[ii].modeInfo.stPreferredCompensation.wCompensation;
                            validateAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.stPreferredCompensation.wCustomX = systemTopology.pSafePathInfo[ii].modeInfo.stPreferredCompensation.wCustomX;
                            validateAdvCfgArgs.systemTopology.pSafePathInfo[ii].modeInfo.stPreferredCompensation.wCustomY = systemTopology.pSafePathInfo[ii].modeInfo.stPreferredCompensation.wCustomY;
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
            return status;
        }

        /// <summary>
        /// The driver fills currentConfigArgs by ref. Exceptions are printed and reported as false.
        /// </summary>
        public bool GetCurrentSystemConfig(Guid FeatureGuid, ref CUI_GET_CURRCONFIG_ARGS currentConfigArgs)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.GetCurrentSystemConfig(FeatureGuid, ref currentConfigArgs);
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return status;
        }
        
        /// <summary>
        /// GetCurrentConfiguration makes this same driver call directly, right after reading the
        /// current configuration into the same structure.
        /// </summary>
        public bool GetOptimalMode(Guid FeatureGuid, ref CUI_GET_CURRCONFIG_ARGS currentConfigArgs)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.GetOptimalMode(FeatureGuid, ref currentConfigArgs);
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// The driver fills dpTopology by ref for the given feature. Exceptions are printed and
        /// reported as false.
        /// </summary>
        public bool GetDPTopology(Guid FeatureGuid, ref CUI_GET_DP_TOPOLOGY dpTopology)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.GetDPTopology(FeatureGuid, ref dpTopology);
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Uses the same by-ref pattern, filling leafName from the driver.
        /// </summary>
        public bool GetLeafDeviceNames(Guid FeatureGuid, ref CUI_GET_DP_LEAF_NAME leafName)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.GetLeafDeviceNames(FeatureGuid, ref leafName);
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Passes the caller's topology to the driver by ref. Any changes the driver makes come
        /// back in dpTopology.
        /// </summary>
        public bool SetDPTopology(Guid FeatureGuid, ref CUI_SET_DP_TOPOLOGY dpTopology)
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.SetDPTopology(FeatureGuid, ref dpTopology);
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return status;
        }

        public bool FreeOptimalMode()
        {
            bool status = false;
            if (DriverInstance != null)
            {
                try
                {
                    DriverInstance.FreeOptimalMode();
                    status = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return status;
        }
    }
}
