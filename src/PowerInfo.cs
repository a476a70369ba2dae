/*
 * Holds power-conservation settings for a graphics device and moves them to and from the device
 * object returned by IgfxDev.GetDevInstance. Each Get or Set method builds a new
 * Utils.CUI_POWER_CONSERVATION_DATA and calls Init on it, then fills in an operation code and a
 * power state taken from bPowerSourceAC. It passes the request as a ref object to GetDeviceData or
 * PutDeviceData under Utils.PowerConservation. Feature flags travel as bits of u32Caps and
 * u32EnabledFeatures and map onto the seven CheckBoxFeature fields: GetPowerFeature fills those
 * fields, and SetPowerFeatures sends the enabled ones back. selectedPowerPolicy drives the set
 * calls and GetPowerFeature, while currentPowerPolicy records the plan last read or applied.
 */
using System;
using System.Xml.Serialization;

namespace ServiceLibrary
{
    /// <summary>
    /// Clone gives each CheckBoxFeature field the result of that feature's own Clone, so the copy
    /// gets its own feature instances rather than sharing them with this object.
    /// </summary>
    public class PowerInfo: ICloneable
    {
        /// <summary>
        /// Chooses the u32PowerState sent with every request, 2 when true and 1 when false, so set
        /// it before calling any Get or Set method.
        /// </summary>
        public bool bPowerSourceAC;
        /// <summary>
        /// Capability bitmask from the last successful read. The bits are 1 S2DDT, 2 GSV, 4 CXSR, 8
        /// DPST, 16 ADB, 64 DPS and 128 GRS, matching the bits that SetPowerFeatures writes into
        /// u32EnabledFeatures.
        /// </summary>
        public uint u32Caps;
        /// <summary>
        /// Backed by the 20-slot array made in the constructor. GetPowerFeature writes the first
        /// u32NumRR device entries into that array in place, and any later slots keep their earlier
        /// values.
        /// </summary>
        public uint[] u32RR
        {
            get { return _u32RR; }
            set { _u32RR = value; }
        }
        public uint u32LowRR
        {
            get { return _u32LowRR; }
            set { _u32LowRR = value; }
        }
        public uint u32NumRR
        {
            get { return _u32NumRR; }
            set { _u32NumRR = value; }
        }
        /// <summary>
        /// Set by GetPowerFeature to true when the device reports a nonzero bIsMFD.
        /// </summary>
        public bool bMFD;

        /*
         * The following features are required to be here since it is one CUI_POWER_CONSERVATION_DATA structure
         * in IGFCoreInterface package.
         */
        public CheckBoxFeature ADB;
        public CheckBoxFeature DPST;
        public CheckBoxFeature GSV;
        public CheckBoxFeature S2DDT;
        public CheckBoxFeature GRS;
        public CheckBoxFeature CXSR;
        public CheckBoxFeature DPS;


        /// <summary>
        /// After GetPowerFeature, the DPST level range runs from u32DPSTMin to u32DPSTMax with
        /// u32DPSTVal as the current level, and SetPowerFeatures sends u32DPSTVal back.
        /// </summary>
        public uint u32DPSTMax;
        public uint u32DPSTMin;
        public uint u32DPSTVal;
        public uint u32DPSTDef;

        /// <summary>
        /// The GSV levels follow the same pattern as the DPST levels: the minimum is fixed at 1,
        /// the current and maximum levels come from the device, and u32GSVVal is sent back.
        /// </summary>
        public uint u32GSVMax;
        public uint u32GSVMin;
        public uint u32GSVVal;
        public uint u32GSVDef;

        /// <summary>
        /// Holds one of the policy codes declared below and is updated only when the plan maps to
        /// MaxBatteryLife, Balanced or MaxPerformance.
        /// </summary>
        public uint currentPowerPolicy;
        /// <summary>
        /// Caller-chosen policy code that is read by SetPowerPlan, SetPowerFeatures and
        /// GetPowerFeature.
        /// </summary>
        public uint selectedPowerPolicy;

        private uint[] _u32RR;
        private uint _u32LowRR;
        private uint _u32NumRR;

        /// <summary>
        /// Allocates the array and all seven features, so none of them is null before the first Get
        /// call.
        /// </summary>
        public PowerInfo()
        {
            _u32RR = new uint[20];

            ADB = new CheckBoxFeature();
            DPST = new CheckBoxFeature();
            GSV = new CheckBoxFeature();
            S2DDT = new CheckBoxFeature();
            GRS = new CheckBoxFeature();
            CXSR = new CheckBoxFeature();
            DPS = new CheckBoxFeature();
        }

        /// <summary>
        /// Policy codes for currentPowerPolicy and selectedPowerPolicy. Only 1 to 3 have a case in
        /// the switches, so Custom or 0 leaves the request's PowerPlan as Init set it.
        /// </summary>
        const int MaxBatteryLife = 1;
        const int Balanced = 2;
        const int MaxPerformance = 3;
        const int Custom = 4;
        /// <summary>
        /// This function is used to get Power Plan information via CUI_POWER_PLAN
        /// </summary>
        public bool GetPowerPlan()
        {
            bool result = false;
            IgfxDev igfxobj = IgfxDev.GetDevInstance();
            if (igfxobj != null)
            {
                Utils.CUI_POWER_CONSERVATION_DATA CUI_Power_Conservation_Data = new Utils.CUI_POWER_CONSERVATION_DATA();
                CUI_Power_Conservation_Data.Init();

                // Operation code 3 goes with every request that asks for a specific plan, while
                // SetPowerFeatures uses 1.
                CUI_Power_Conservation_Data.u32Operation = 3u;
                CUI_Power_Conservation_Data.PowerPlan = Utils.CUI_POWER_PLAN.CUIPWR_PLAN_GET_CURRENT;
                CUI_Power_Conservation_Data.u32PowerState = (bPowerSourceAC == true) ? 2u : 1u;

                // GetDeviceData takes the request as a ref object and may hand back a different
                // object, so the reply is cast back from obj instead of being read from the local.
                object obj = CUI_Power_Conservation_Data;
                result = igfxobj.GetDeviceData(Utils.PowerConservation, ref obj);
                CUI_Power_Conservation_Data = (Utils.CUI_POWER_CONSERVATION_DATA)obj;
                // A nonzero ErrorOccured forces false; otherwise the result is whatever
                // GetDeviceData returned. If no device instance exists, the method returns false
                // without touching any field.
                if (CUI_Power_Conservation_Data.ErrorInfo.ErrorOccured == 0)
                {
                    u32Caps = CUI_Power_Conservation_Data.u32Caps;

                    // A returned plan other than these three leaves currentPowerPolicy at its
                    // previous value.
                    switch (CUI_Power_Conservation_Data.PowerPlan)
                    {
                        case Utils.CUI_POWER_PLAN.CUIPWR_PLAN_BEST_POWER_SAVINGS:
                            currentPowerPolicy = MaxBatteryLife;
                            break;
                        case Utils.CUI_POWER_PLAN.CUIPWR_PLAN_BETTER_POWER_SAVINGS:
                            currentPowerPolicy = Balanced;
                            break;
                        case Utils.CUI_POWER_PLAN.CUIPWR_PLAN_GOOD_POWER_SAVINGS:
                            currentPowerPolicy = MaxPerformance;
                            break;
                    }
                }
                else result = false;
            }

            return result;
        }

        /// <summary>
        /// This function is used to set CUI_POWER_PLAN
        /// </summary>
        public bool SetPowerPlan()
        {
            bool result = false;
            IgfxDev igfxobj = IgfxDev.GetDevInstance();
            if (igfxobj != null)
            {
                Utils.CUI_POWER_CONSERVATION_DATA CUI_Power_Conservation_Data = new Utils.CUI_POWER_CONSERVATION_DATA();
                CUI_Power_Conservation_Data.Init();
                CUI_Power_Conservation_Data.u32Operation = 3u;
                CUI_Power_Conservation_Data.u32PowerState = (bPowerSourceAC == true) ? 2u : 1u;

                // Copies selectedPowerPolicy into currentPowerPolicy before sending, so it changes
                // even when PutDeviceData then reports failure.
                currentPowerPolicy = selectedPowerPolicy;

                switch (currentPowerPolicy)
                {
                    case MaxBatteryLife:
                        CUI_Power_Conservation_Data.PowerPlan = Utils.CUI_POWER_PLAN.CUIPWR_PLAN_BEST_POWER_SAVINGS;
                        break;
                    case Balanced:
                        CUI_Power_Conservation_Data.PowerPlan = Utils.CUI_POWER_PLAN.CUIPWR_PLAN_BETTER_POWER_SAVINGS;
                        break;
                    case MaxPerformance:
                        CUI_Power_Conservation_Data.PowerPlan = Utils.CUI_POWER_PLAN.CUIPWR_PLAN_GOOD_POWER_SAVINGS;
                        break;
                }
                CUI_Power_Conservation_Data.u32Operation = 3u;

                object obj = CUI_Power_Conservation_Data;
                result = igfxobj.PutDeviceData(Utils.PowerConservation, ref obj);
                // Only an ErrorOccured equal to 1 turns a true result from PutDeviceData into
                // false.
                if (1 == CUI_Power_Conservation_Data.ErrorInfo.ErrorOccured)
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// This function is used to set power conservation features
        /// </summary>
        public bool SetPowerFeatures()
        {
            bool result = false;
            IgfxDev igfxobj = IgfxDev.GetDevInstance();
            if (igfxobj != null)
            {
                Utils.CUI_POWER_CONSERVATION_DATA CUI_Power_Conservation_Data = new Utils.CUI_POWER_CONSERVATION_DATA();
                CUI_Power_Conservation_Data.Init();

                CUI_Power_Conservation_Data.u32Operation = 1u;
                CUI_Power_Conservation_Data.u32PowerState = (bPowerSourceAC == true) ? 2u : 1u;

                // Each enabled feature ORs in its own bit. For example, GSV and DPST enabled gives
                // 2 | 8 = 10. The levels and u32LowRR are sent whether or not their features are
                // enabled.
                if (GSV.bEnabled == true)
                    CUI_Power_Conservation_Data.u32EnabledFeatures |= 2u;
                CUI_Power_Conservation_Data.u32GSVCurLevel = u32GSVVal;

                if (DPST.bEnabled == true)
                    CUI_Power_Conservation_Data.u32EnabledFeatures |= 8u;
                CUI_Power_Conservation_Data.u32DPSTCurLevel = u32DPSTVal;

                if (DPS.bEnabled == true)
                    CUI_Power_Conservation_Data.u32EnabledFeatures |= 64u;
                CUI_Power_Conservation_Data.u32LowRR = u32LowRR;

                if (ADB.bEnabled == true)
                    CUI_Power_Conservation_Data.u32EnabledFeatures |= 16u;
                if (CXSR.bEnabled == true)
                    CUI_Power_Conservation_Data.u32EnabledFeatures |= 4u;
                if (S2DDT.bEnabled == true)
                    CUI_Power_Conservation_Data.u32EnabledFeatures |= 1u;
                if (GRS.bEnabled == true)
                    CUI_Power_Conservation_Data.u32EnabledFeatures |= 128u;

                // Here the policy code is cast straight to the plan enum, so its raw number is
                // sent, unlike SetPowerPlan, which maps codes 1 to 3 through a switch.
                CUI_Power_Conservation_Data.PowerPlan = (Utils.CUI_POWER_PLAN)selectedPowerPolicy;

                object obj = CUI_Power_Conservation_Data;
                result = igfxobj.PutDeviceData(Utils.PowerConservation, ref obj);
                if (1 == CUI_Power_Conservation_Data.ErrorInfo.ErrorOccured)
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// This function is used to get all the power conservation features
        /// </summary>
        public bool GetPowerFeature()
        {
            bool result = false;
            IgfxDev igfxobj = IgfxDev.GetDevInstance();
            if (igfxobj != null)
            {
                Utils.CUI_POWER_CONSERVATION_DATA CUI_Power_Conservation_Data = new Utils.CUI_POWER_CONSERVATION_DATA();
                CUI_Power_Conservation_Data.Init();
                // Starts with operation 1. Policies 1 to 3 switch it to 3 and set a matching plan,
                // while any other code keeps operation 1 with PowerPlan left as Init set it.
                CUI_Power_Conservation_Data.u32Operation = 1u;

                switch (selectedPowerPolicy)
                {
                    case MaxBatteryLife:
                        CUI_Power_Conservation_Data.PowerPlan = Utils.CUI_POWER_PLAN.CUIPWR_PLAN_BEST_POWER_SAVINGS;
                        CUI_Power_Conservation_Data.u32Operation = 3u;
                        break;
                    case Balanced:
                        CUI_Power_Conservation_Data.PowerPlan = Utils.CUI_POWER_PLAN.CUIPWR_PLAN_BETTER_POWER_SAVINGS;
                        CUI_Power_Conservation_Data.u32Operation = 3u;
                        break;
                    case MaxPerformance:
                        CUI_Power_Conservation_Data.PowerPlan = Utils.CUI_POWER_PLAN.CUIPWR_PLAN_GOOD_POWER_SAVINGS;
                        CUI_Power_Conservation_Data.u32Operation = 3u;
                        break;
                }

                CUI_Power_Conservation_Data.u32PowerState = (bPowerSourceAC == true) ? 2u : 1u;

                object obj = CUI_Power_Conservation_Data;
                result = igfxobj.GetDeviceData(Utils.PowerConservation, ref obj);
                CUI_Power_Conservation_Data = (Utils.CUI_POWER_CONSERVATION_DATA)obj;
                if (CUI_Power_Conservation_Data.ErrorInfo.ErrorOccured == 0)
                {
                    u32Caps = CUI_Power_Conservation_Data.u32Caps;
                    // A zero capability mask makes the result false and leaves every feature,
                    // level and refresh-rate field unchanged, although u32Caps itself has already
                    // been set to 0.
                    if (CUI_Power_Conservation_Data.u32Caps != 0)
                    {
                        // Supported comes from u32Caps and enabled from u32EnabledFeatures, using
                        // the same bit for each feature. For example, caps 24 marks ADB (16) and
                        // DPST (8) supported.
                        ADB.bSupported = (CUI_Power_Conservation_Data.u32Caps & 16u) != 0;
                        CXSR.bSupported = (CUI_Power_Conservation_Data.u32Caps & 4u) != 0;
                        S2DDT.bSupported = (CUI_Power_Conservation_Data.u32Caps & 1u) != 0;
                        GRS.bSupported = (CUI_Power_Conservation_Data.u32Caps & 128u) != 0;
                        DPST.bSupported = (CUI_Power_Conservation_Data.u32Caps & 8u) != 0;

                        ADB.bEnabled = (CUI_Power_Conservation_Data.u32EnabledFeatures & 16u) != 0;
                        CXSR.bEnabled = (CUI_Power_Conservation_Data.u32EnabledFeatures & 4u) != 0;
                        S2DDT.bEnabled = (CUI_Power_Conservation_Data.u32EnabledFeatures & 1u) != 0;
                        GRS.bEnabled = (CUI_Power_Conservation_Data.u32EnabledFeatures & 128u) != 0;
                        DPST.bEnabled = (CUI_Power_Conservation_Data.u32EnabledFeatures & 8u) != 0;

                        u32DPSTMin = 1; // always 1, hard code here.
                        // The current and maximum DPST levels come from the device, so a caller
                        // should keep any new level between 1 and u32DPSTMax.
                        u32DPSTVal = CUI_Power_Conservation_Data.u32DPSTCurLevel;
                        u32DPSTMax = CUI_Power_Conservation_Data.u32DPSTTotalLevel;

                        GSV.bSupported = (CUI_Power_Conservation_Data.u32Caps & 2u) != 0;
                        GSV.bEnabled = (CUI_Power_Conservation_Data.u32EnabledFeatures & 2u) != 0;

                        u32GSVMin = 1;   // always 1, hard code here.
                        u32GSVVal = CUI_Power_Conservation_Data.u32GSVCurLevel;
                        u32GSVMax = CUI_Power_Conservation_Data.u32GSVTotalLevel;

                        DPS.bSupported = (CUI_Power_Conservation_Data.u32Caps & 64u) != 0;
                        DPS.bEnabled = (CUI_Power_Conservation_Data.u32EnabledFeatures & 64u) != 0;

                        bMFD = (CUI_Power_Conservation_Data.bIsMFD != 0);

                        u32LowRR = CUI_Power_Conservation_Data.u32LowRR;
                        u32NumRR = CUI_Power_Conservation_Data.u32NumRR;
                        // Copies u32NumRR entries into the existing 20-slot array rather than
                        // replacing the array.
                        for (uint i = 0; i < CUI_Power_Conservation_Data.u32NumRR; i++)
                            u32RR[i] = CUI_Power_Conservation_Data.u32RR[i];
                    }
                    else
                        result = false;
                }
            }

            return result;
        }



        /// <summary>
        /// Reads only the cached u32Caps, so it gives a meaningful answer only after GetPowerPlan
        /// or GetPowerFeature has stored a mask. For example, caps 16 or 8 gives true, and caps 4
        /// gives false.
        /// </summary>
        public bool IsDPSTOrADBSupported()
        {
            bool result = false;
            bool bADBSupported = ((u32Caps & 16u) != 0) ? true : false;
            bool bDPSTSupported = ((u32Caps & 8u) != 0) ? true : false;
            if (bADBSupported == true || bDPSTSupported == true)
                result = true;

            return result;
        }

        /// <summary>
        /// Implementation of Clone()
        /// </summary>
        public object Clone()
        {
            // Starts from a fresh instance, whose constructor already made new features, then
            // overwrites those features with clones of this object's features and copies the
            // policy, caps, power-source, bMFD and DPST fields.
            PowerInfo pc = new PowerInfo();

            pc.ADB = (CheckBoxFeature)ADB.Clone();
            pc.DPST = (CheckBoxFeature)DPST.Clone();
            pc.bMFD = bMFD;
            pc.CXSR = (CheckBoxFeature)CXSR.Clone();
            pc.DPS = (CheckBoxFeature)DPS.Clone();
            pc.GRS = (CheckBoxFeature)GRS.Clone();
            pc.GSV = (CheckBoxFeature)GSV.Clone();
            pc.S2DDT = (CheckBoxFeature)S2DDT.Clone();
            pc.bPowerSourceAC = bPowerSourceAC;
            pc.currentPowerPolicy = currentPowerPolicy;
            pc.selectedPowerPolicy = selectedPowerPolicy;
            pc.u32Caps = u32Caps;
            pc.u32DPSTDef = u32DPSTDef;
            pc.u32DPSTMax = u32DPSTMax;
            pc.u32DPSTMin = u32DPSTMin;
            pc.u32DPSTVal = u32DPSTVal;

            return pc;
        }
    }
}
