/*
 * Reads and writes display rotation settings through the graphics device interface. Each static
 * method fetches the interface from IgfxDev.GetDevInstance and fills a Utils request structure,
 * usually keyed by a CDevice's U32DeviceID. It boxes that structure as object, passes it by ref to
 * GetDeviceData or PutDeviceData, and casts the returned object to read the reply. No state
 * survives between calls. The four-display DDC variants carry their device IDs, angles and
 * capability masks in the nested CDDCRotationOptions holder, which both the read and the write
 * method consume.
 */
using System;
using IGFXDEVLib;
using static ServiceLibrary.Utils;

namespace ServiceLibrary
{
    public class CRotationInterface
    {
        public static bool IsSupported()
        {
            // dwDevice is left at its constructed value, so this query is not tied to any CDevice.
            // Any nonzero bit in dwSupportedRotations makes the result true, and every failure
            // path returns false.
            bool bStatus = false;
            Utils.CUIROTATION pOrient = new Utils.CUIROTATION();

            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (null != GfxDevObj) {
                Object objOrient = pOrient as Object;
                if (GfxDevObj.GetDeviceData(Utils.Orientation, ref objOrient)) {
                    pOrient = (Utils.CUIROTATION)objOrient;
                    //If there is a device that can rotate then it is supported
                    if (pOrient.dwSupportedRotations != 0) {
                        bStatus = true;
                    }
                }
            }
            return bStatus;
        }



        //-----------------------------------------------------------------
        //  Gets the rotation capability
        //-----------------------------------------------------------------
        public static uint GetRotationCapability(CDevice DisaplyDev)
        {
            // Returns 0 when the interface or device is null or the query fails. Callers cannot
            // tell that apart from a device that reports no supported rotations.
            uint dwRotationCaps = 0;

            Utils.CUIROTATION pOrient = new Utils.CUIROTATION();

            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();

            if (GfxDevObj != null && DisaplyDev != null) {

                // The request is keyed by the display's ID, and the reply's dwSupportedRotations
                // mask is returned unmodified.
                pOrient.dwDevice = DisaplyDev.U32DeviceID;
                Object objOrient = pOrient as Object;
                if (GfxDevObj.GetDeviceData(Utils.Orientation, ref objOrient)) {
                    pOrient = (Utils.CUIROTATION)objOrient;
                    dwRotationCaps = pOrient.dwSupportedRotations;
                }
            }
            return dwRotationCaps;
        }
        //-----------------------------------------------------------------
        // Sets the rotation angle
        // Valid inputs:  0; 90; 180; 270
        //-----------------------------------------------------------------
        public static bool SetRotationAngle(CDevice DisaplyDev, uint RotAngle)
        {
            bool bStatus = false;
            // Get the Device interface instance
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (GfxDevObj != null && DisaplyDev != null) {

                Utils.CUIROTATION pOrient = new Utils.CUIROTATION();
                pOrient.dwDevice = DisaplyDev.U32DeviceID;
                // RotAngle is sent exactly as given, with no range check here. The result reflects
                // only whether PutDeviceData succeeded, and the reply object is not read back.
                pOrient.dwCurrentRotation = RotAngle;
                Object objOrient = pOrient as Object;
                if (GfxDevObj.PutDeviceData(Utils.Orientation, ref objOrient)) {
                    bStatus = true;
                }
            }
            return bStatus;
        }
        //-----------------------------------------------------------------
        //  Gets the rotation angle
        // Valid outputs:  0; 90; 180; 270
        //-----------------------------------------------------------------
        public static uint GetRotationAngle(CDevice DisaplyDev)
        {
            // As in GetRotationCapability, any failure yields 0, which is indistinguishable from a
            // successfully reported angle of 0.
            uint dwRotAngle = 0;
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (GfxDevObj != null && DisaplyDev != null) {
                Utils.CUIROTATION pOrient = new Utils.CUIROTATION();
                pOrient.dwDevice = DisaplyDev.U32DeviceID;

                Object objOrient = pOrient as Object;
                if (GfxDevObj.GetDeviceData(Utils.Orientation, ref objOrient)) {
                    pOrient = (Utils.CUIROTATION)objOrient;
                    dwRotAngle = (uint)pOrient.dwCurrentRotation;
                }
            }
            return dwRotAngle;
        }
        //-----------------------------------------------------------------
        // Gets the ability to apply rotation
        //-----------------------------------------------------------------
        public static bool GetRotationEnable(CDevice DisaplyDev)
        {
            bool bRotationStatus = false;

            // Get the Device interface instance
            Utils.CUIBOOLEAN pOrientEnable = new Utils.CUIBOOLEAN();
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (GfxDevObj != null && DisaplyDev != null) {
                pOrientEnable.dwDevice = DisaplyDev.U32DeviceID;
                Object objOrient = pOrientEnable as Object;
                if (GfxDevObj.GetDeviceData(Utils.RotationEnabled, ref objOrient)) {
                    // Retrieve the rotation state information
                    pOrientEnable = (Utils.CUIBOOLEAN)objOrient;
                    // Any nonzero Value counts as enabled, so a reply of 2 is treated as true as
                    // well as 1.
                    bRotationStatus = pOrientEnable.Value != 0 ? true : false;
                }
            }
            return bRotationStatus;
        }
        //----------------------------------------------------------------------
        // set the ability to apply rotation based  = true to enable rotation
        // and then after rotation is applied, call with false to disable rotation
        //----------------------------------------------------------------------
        public static bool SetRotationEnable(CDevice DisaplyDev, bool bEnableRotation)
        {
            bool bRotationStatus = false;

            // Get the Device interface instance
            Utils.CUIBOOLEAN pOrientEnable = new Utils.CUIBOOLEAN();
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            if (GfxDevObj != null && DisaplyDev != null) {
                pOrientEnable.dwDevice = DisaplyDev.U32DeviceID;
                // Convert.ToByte maps true to 1 and false to 0 for the request's Value byte.
                pOrientEnable.Value = Convert.ToByte(bEnableRotation);
                Object objOrient = pOrientEnable as Object;
                if (GfxDevObj.PutDeviceData(Utils.RotationEnabled, ref objOrient)) {
                    // Retrieve the rotationstate information
                    pOrientEnable = (Utils.CUIBOOLEAN)objOrient;
                    bRotationStatus = pOrientEnable.Value != 0 ? true : false;
                    // The method returns true whenever PutDeviceData succeeds, whatever Value is
                    // echoed back in the reply.
                    bRotationStatus = true;
                }
            }
            return bRotationStatus;
        }
        public static bool GetDDCRotationSettings(ref CDDCRotationOptions DDCRotaton)
        {
            bool bState = false;
            CUI_DDCROTATION_OPTIONS Options = new CUI_DDCROTATION_OPTIONS();

            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();

            if (null != GfxDevObj) {

                // DDCRotaton and its Views.Devices must be non-null and hold at least four
                // entries, because indexes 0 to 3 are read without checks. Their IDs fill the four
                // device slots of the request.
                Options.dwPrimaryDevice = DDCRotaton.Views.Devices[0].U32DeviceID;
                Options.dwSecondaryDevice = DDCRotaton.Views.Devices[1].U32DeviceID;
                Options.dwThirdDevice = DDCRotaton.Views.Devices[2].U32DeviceID;
                Options.dwFourthDevice = DDCRotaton.Views.Devices[3].U32DeviceID;

                Object objOrient = Options as Object;
                if (GfxDevObj.GetDeviceData(Utils.DDCIndependentRotation, ref objOrient)) {
                    Options = (CUI_DDCROTATION_OPTIONS)objOrient;

                    // The caller's options object is updated only when the query succeeds; on
                    // failure it keeps its earlier flags, angles and caps. Each flag becomes true
                    // for any nonzero driver value.
                    DDCRotaton.bIsFeatureEnable = (Options.dwIsFeatureEnable != 0);
                    DDCRotaton.bIsDDCRotationSupported = (Options.dwIsDDCRotationSupported != 0);
                    DDCRotaton.bIs90270RotationSupported = (Options.dwIs90270RotationSupported != 0);

                    DDCRotaton.PrimaryRotationAngle = Options.dwPrimaryRotationAngle;
                    DDCRotaton.SecondaryRotationAngle = Options.dwSecondaryRotationAngle;
                    DDCRotaton.ThirdRotationAngle = Options.dwThirdRotationAngle;
                    DDCRotaton.FourthRotationAngle = Options.dwFourthRotationAngle;

                    DDCRotaton.u32PrimaryRotationCaps = Options.dwPrimaryRotationCaps;
                    DDCRotaton.u32SecondaryRotationCaps = Options.dwSecondaryRotationCaps;
                    DDCRotaton.u32ThirdRotationCaps = Options.dwThirdRotationCaps;
                    DDCRotaton.u32FourthRotationCaps = Options.dwFourthRotationCaps;

                    // The result is true when either the feature is enabled or DDC rotation is
                    // supported. For example, dwIsFeatureEnable 0 with dwIsDDCRotationSupported 1
                    // still yields true, while a successful query with both at 0 yields false.
                    bState = DDCRotaton.bIsFeatureEnable || DDCRotaton.bIsDDCRotationSupported;
                }
            }
            return bState;
        }
        public static bool SetDDCRotationSettings(CDDCRotationOptions DDCRotaton)
        {
            bool bStatus = false;
            CUI_DDCROTATION_OPTIONS Options = new CUI_DDCROTATION_OPTIONS();
            IgfxDev GfxDevObj = IgfxDev.GetDevInstance();
            // As with the getter, Views.Devices must hold at least four entries. Only the four
            // device IDs and four angles are sent; the flag and caps fields of the options object
            // are not used on this path.
            if (null != GfxDevObj && null != DDCRotaton) {
                Options.dwPrimaryDevice = DDCRotaton.Views.Devices[0].U32DeviceID;
                Options.dwSecondaryDevice = DDCRotaton.Views.Devices[1].U32DeviceID;
                Options.dwThirdDevice = DDCRotaton.Views.Devices[2].U32DeviceID;
                Options.dwFourthDevice = DDCRotaton.Views.Devices[3].U32DeviceID;

                Options.dwPrimaryRotationAngle = DDCRotaton.PrimaryRotationAngle;
                Options.dwSecondaryRotationAngle = DDCRotaton.SecondaryRotationAngle;
                Options.dwThirdRotationAngle = DDCRotaton.ThirdRotationAngle;
                Options.dwFourthRotationAngle = DDCRotaton.FourthRotationAngle;

                Object objOrient = Options as Object;
                if (GfxDevObj.PutDeviceData(Utils.DDCIndependentRotation, ref objOrient)) {
                    bStatus = true;
                }
            }
            return bStatus;
        }
        /// <summary>
        /// Caller-side mirror of the DDC rotation request. GetDDCRotationSettings fills the flags
        /// and caps, and both DDC methods use the angles and the device IDs in Views.
        /// </summary>
        public class CDDCRotationOptions
        {
            public bool bIsDDCRotationSupported;
            public bool bIs90270RotationSupported;
            public bool bIsFeatureEnable;

            public uint PrimaryRotationAngle;
            public uint SecondaryRotationAngle;
            public uint ThirdRotationAngle;
            public uint FourthRotationAngle;

            public uint u32PrimaryRotationCaps;
            public uint u32SecondaryRotationCaps;
            public uint u32ThirdRotationCaps;
            public uint u32FourthRotationCaps;

            /// <summary>
            /// Views starts as a new CView, so it is non-null unless a caller replaces it.
            /// </summary>
            public CView Views = new CView();
        }
    }
}
