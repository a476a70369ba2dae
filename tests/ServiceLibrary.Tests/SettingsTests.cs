/*
 * Checks the static Settings queries and setters against records put into Adapter. Each query
 * copies fields from its driver record into its ref arguments and returns true. When that record's
 * ErrorInfo has ErrorOccured set, the query returns false instead. The setter tests round-trip a
 * value through Adapter: a Set call followed by the matching Get. Every test starts from a reset
 * Adapter.
 */
using System;
using Xunit;

namespace ServiceLibrary.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// A single error record with ErrorOccured 1, shared by every record in the error test, so
        /// that each query sees a driver error.
        /// </summary>
        private static readonly Utils.CUIDriver_ERROR DriverError = new Utils.CUIDriver_ERROR() { ErrorOccured = 1 };

        public SettingsTests()
        {
            // Runs before each test, so records from one test never reach another.
            Adapter.Reset();
        }

        [Fact]
        public void AdapterQueriesGiveWhatTheDriverReports()
        {
            Adapter.Put(Utils.GraphicsFamilyName, new Utils.CUI_GRAPHICS_FAMILY_NAME() { eFamilyName = Utils.CUI_GRAPHICS_FAMILY.CHIPSET_FAMILY_IVYB_MOBILE, wRevision = 9 });
            Adapter.Put(Utils.VBiosVersion, new Utils.CUIVBIOS() { u32MajorVersion = 2143, u32MinorVersion = 7 });
            Adapter.Put(Utils.MemoryInfo, new Utils.CUIMEMINFO() { u32PreAllocatedSize = 32, u32MaxMemorySize = 1024, u32UsedMemorySize = 256 });
            Adapter.Put(Utils.SDVOEncoder, new Utils.CUI_SDVO_ENCODER_DATA() { u32VendorID1 = 0x8086, u64SDVOFirmwareSignature2 = 0x1122334455 });
            Adapter.Put(Utils.FeatureSupport, new Utils.CUI_FEATURE_SUPPORT_ARGS() { u32FeatureSupport = 0x15 });
            Adapter.Put(Utils.DriverVersionInfo, new Utils.DRIVER_VERSIONINFO_DATA() { u32Major = 8, u32Minor = 15 });
            Adapter.Put(Utils.StaticDetection, new Utils.CUI_STATIC_INFO() { bIsStaticDetectionSupported = 1 });
            GRAPHICS_FAMILY_NAME family = new GRAPHICS_FAMILY_NAME();
            SDVO_ENCODER_DATA sdvo = new SDVO_ENCODER_DATA();
            // Every output starts at 0 or false, and every expected value is non-zero or true, so
            // each assertion proves that its query wrote that output.
            uint vbiosMajor = 0, vbiosMinor = 0, maxMem = 0, minMem = 0, usedMem = 0, features = 0, driverMajor = 0, driverMinor = 0;
            bool staticDetection = false;

            Assert.True(Settings.GetDisplayDriverInformation(ref family));
            Assert.True(Settings.GetDisplayHWInformation(ref vbiosMajor, ref vbiosMinor));
            Assert.True(Settings.GetDVMTInfo(ref maxMem, ref minMem, ref usedMem));
            Assert.True(Settings.GetSDVOInformation(ref sdvo));
            Assert.True(Settings.GetFeatureSupportList(ref features));
            Assert.True(Settings.GetDriverVersion(ref driverMajor, ref driverMinor));
            Assert.True(Settings.GetStaticDetection(ref staticDetection));

            // The driver value is Utils.CUI_GRAPHICS_FAMILY.CHIPSET_FAMILY_IVYB_MOBILE, and the
            // test expects it to arrive as the GRAPHICS_FAMILY member with the same name.
            Assert.Equal(GRAPHICS_FAMILY.CHIPSET_FAMILY_IVYB_MOBILE, family.eFamilyName);
            Assert.Equal(9, family.wRevision);
            // The order shows how GetDVMTInfo maps its fields: maxMem is u32MaxMemorySize 1024,
            // minMem is u32PreAllocatedSize 32, and usedMem is u32UsedMemorySize 256.
            Assert.Equal(new uint[] { 2143, 7, 1024, 32, 256, 0x15, 8, 15 }, new[] { vbiosMajor, vbiosMinor, maxMem, minMem, usedMem, features, driverMajor, driverMinor });
            Assert.Equal(0x8086u, sdvo.u32VendorID1);
            Assert.Equal(0x1122334455ul, sdvo.u64SDVOFirmwareSignature2);
            Assert.True(staticDetection);
        }

        [Fact]
        public void AdapterQueriesAreFalseWhereTheDriverReportsAnError()
        {
            Adapter.Put(Utils.GraphicsFamilyName, new Utils.CUI_GRAPHICS_FAMILY_NAME() { ErrorInfo = DriverError });
            Adapter.Put(Utils.VBiosVersion, new Utils.CUIVBIOS() { ErrorInfo = DriverError });
            Adapter.Put(Utils.MemoryInfo, new Utils.CUIMEMINFO() { ErrorInfo = DriverError });
            Adapter.Put(Utils.DisplayParameters, new Utils.CUI_DEVICE_PARAMETERS() { ErrorInfo = DriverError });
            Adapter.Put(Utils.SDVOEncoder, new Utils.CUI_SDVO_ENCODER_DATA() { ErrorInfo = DriverError });
            Adapter.Put(Utils.FeatureSupport, new Utils.CUI_FEATURE_SUPPORT_ARGS() { ErrorInfo = DriverError });
            Adapter.Put(Utils.DriverVersionInfo, new Utils.DRIVER_VERSIONINFO_DATA() { ErrorInfo = DriverError });
            Adapter.Put(Utils.StaticDetection, new Utils.CUI_STATIC_INFO() { ErrorInfo = DriverError });
            // Even with a 260-element adapter-name buffer in place, the query is expected to
            // return false because ErrorInfo is set.
            Adapter.Put(Utils.CPUNameInfo, new Utils.CPU_INFO() { ErrorInfo = DriverError, u16AdapterType = new ushort[260] });
            GRAPHICS_FAMILY_NAME family = new GRAPHICS_FAMILY_NAME();
            SDVO_ENCODER_DATA sdvo = new SDVO_ENCODER_DATA();
            uint u1 = 0, u2 = 0, u3 = 0;
            bool b = false;
            string brand = null, adapter = null;

            Assert.False(Settings.GetDisplayDriverInformation(ref family));
            Assert.False(Settings.GetDisplayHWInformation(ref u1, ref u2));
            Assert.False(Settings.GetDVMTInfo(ref u1, ref u2, ref u3));
            // The LFP1 panel is queried, and false comes from the DisplayParameters record put
            // above with the error set.
            Assert.False(Settings.GetDisplaySize(new CDevice(Utils.CUIDEVICE_LFP1), ref u1, ref u2));
            Assert.False(Settings.GetSDVOInformation(ref sdvo));
            Assert.False(Settings.GetFeatureSupportList(ref u1));
            Assert.False(Settings.GetDriverVersion(ref u1, ref u2));
            Assert.False(Settings.GetStaticDetection(ref b));
            Assert.False(Settings.GetBrandNameInfo(ref brand, ref adapter));
        }

        [Fact]
        public void GetDisplaySizeGivesTheSizeOnlyWhereTheDriverSupportsHeightAndWidth()
        {
            CDevice panel = new CDevice(Utils.CUIDEVICE_LFP1);
            // Height and width start at 1 and 2 so the test can tell when they have been written.
            uint height = 1, width = 2;
            Adapter.Put(Utils.DisplayParameters, new Utils.CUI_DEVICE_PARAMETERS() { u32nDisplayHeight = 1080, u32nDisplayWidth = 1920 });

            Assert.True(Settings.GetDisplaySize(panel, ref height, ref width));
            // With u32Flags left at 0, GetDisplaySize still returns true but leaves height and
            // width untouched, so they keep 1 and 2.
            Assert.Equal(new uint[] { 1, 2 }, new[] { height, width });

            // Once DISPLAY_PARAM_SUPPORTED_HEIGHT_WIDTH is set in u32Flags, the same 1080 and 1920
            // are copied out.
            Adapter.Put(Utils.DisplayParameters, new Utils.CUI_DEVICE_PARAMETERS()
            {
                u32Flags = (uint)Utils.DisplayParametersSupportedFlags.DISPLAY_PARAM_SUPPORTED_HEIGHT_WIDTH,
                u32nDisplayHeight = 1080,
                u32nDisplayWidth = 1920,
            });

            Assert.True(Settings.GetDisplaySize(panel, ref height, ref width));
            Assert.Equal(new uint[] { 1080, 1920 }, new[] { height, width });
        }

        /// <summary>
        /// There is one case for each CPU id constant; id 0 matches none of them and is expected to
        /// give an empty brand rather than null.
        /// </summary>
        [Theory]
        [InlineData((uint)Utils.Constants.INTEL_CORE_i3, "Core i3")]
        [InlineData((uint)Utils.Constants.INTEL_CORE_i5, "Core i5")]
        [InlineData((uint)Utils.Constants.INTEL_CORE_i7, "Core i7")]
        [InlineData((uint)Utils.Constants.INTEL_PENTIUM, "Pentium")]
        [InlineData((uint)Utils.Constants.INTEL_CELERON, "Celeron")]
        [InlineData(0u, "")]
        public void GetBrandNameInfoGivesTheAdapterNameAndTheBrand(uint cpuId, string expectedBrand)
        {
            Utils.CPU_INFO cpuInfo = new Utils.CPU_INFO();
            // Init() runs before the name is copied into u16AdapterType. The copy takes 25 UTF-16
            // units, the exact length of "Intel(R) HD Graphics 4000", with each char widened to
            // ushort.
            cpuInfo.Init();
            cpuInfo.ulCPUID = cpuId;
            Array.Copy(Array.ConvertAll("Intel(R) HD Graphics 4000".ToCharArray(), c => (ushort)c), cpuInfo.u16AdapterType, 25);
            Adapter.Put(Utils.CPUNameInfo, cpuInfo);
            string brand = null, adapter = null;

            Assert.True(Settings.GetBrandNameInfo(ref brand, ref adapter));

            // The adapter name is expected to hold exactly those 25 characters, with nothing from
            // the rest of the buffer.
            Assert.Equal("Intel(R) HD Graphics 4000", adapter);
            Assert.Equal(expectedBrand, brand);
        }

        [Fact]
        public void SetDriverRegDWORDThenGetDriverRegDWORDGivesTheValueBack()
        {
            uint value = 0;

            // Set and Get use the same value name and the same third argument 1; the test expects
            // 7 back.
            Assert.True(Settings.SetDriverRegDWORD("Display1_PipeOptimizationEnable", 7, 1));
            Assert.True(Settings.GetDriverRegDWORD("Display1_PipeOptimizationEnable", ref value, 1));

            Assert.Equal(7u, value);
        }

        /// <summary>
        /// The colorimetry type read back shows which choice was made on Set: 1 after setting with
        /// isXvycc true, 2 after setting with false.
        /// </summary>
        [Theory]
        [InlineData(true, 1u)]
        [InlineData(false, 2u)]
        public void SetCOLORIMETRYInfoThenGetCOLORIMETRYInfoGivesTheTypeAndPreferenceBack(bool isXvycc, uint expectedType)
        {
            CDevice display = new CDevice(Utils.CUIDEVICE_DFP1);
            CheckBoxFeature colorimetry = new CheckBoxFeature() { bEnabled = true };
            CheckBoxFeature read = new CheckBoxFeature();
            uint colorimetryType = 0;

            Assert.True(Settings.SetCOLORIMETRYInfo(display, isXvycc, ref colorimetry));
            Assert.True(Settings.GetCOLORIMETRYInfo(display, ref read, ref colorimetryType));

            // read starts with both flags false, so this shows Get filled in both support and
            // state.
            Assert.True(read.bSupported && read.bEnabled);
            Assert.Equal(expectedType, colorimetryType);
        }

        [Fact]
        public void MBMInfoIsReadOnlyForABuiltInPanel()
        {
            CheckBoxFeature mbm = new CheckBoxFeature() { bEnabled = true };
            CheckBoxFeature read = new CheckBoxFeature();

            // The setting is written for the LFP1 panel only.
            Assert.True(Settings.SetMBMInfo(new CDevice(Utils.CUIDEVICE_LFP1), ref mbm));

            // Reading it for DFP1 returns false and leaves read.bEnabled at false; reading it for
            // LFP1 returns true with enabled set.
            Assert.False(Settings.GetMBMInfo(new CDevice(Utils.CUIDEVICE_DFP1), ref read));
            Assert.False(read.bEnabled);
            Assert.True(Settings.GetMBMInfo(new CDevice(Utils.CUIDEVICE_LFP1), ref read));
            Assert.True(read.bEnabled);
        }
    }
}
