/*
 * Checks CDisplayConfig and the types nested in it against the stub adapter. Most tests put a
 * driver struct under a feature GUID, call one method and check what it gives back. Others call a
 * setter and use Adapter.Get to read what it wrote. Set-then-get round trips work because the stub
 * keeps the last bytes put under each GUID and returns them on the next get. The last tests fix
 * how COM operating modes map to a view type and a device count.
 */
using System.Linq;
using Xunit;
using static ServiceLibrary.CDisplayConfig;

namespace ServiceLibrary.Tests
{
    public class DisplayConfigTests
    {
        private readonly CDisplayConfig displayConfig = new CDisplayConfig();

        /// <summary>
        /// Each test gets a new instance, so this empties the static DeviceData before every test.
        /// Without it, an earlier test's puts would answer this test's gets, and the test that
        /// expects an empty store after SetHDMIInfo could not pass.
        /// </summary>
        public DisplayConfigTests()
        {
            Adapter.Reset();
        }

        /// <summary>
        /// Builds a configuration of the given view type with one entry per device id, each at 1280
        /// x 1024, 60 Hz and 32 bpp. DispCfg is indexed, not added to, so it must already hold at
        /// least that many entries.
        /// </summary>
        private static CSystemConfig Config(eViewType viewType, params uint[] devices)
        {
            CSystemConfig config = new CSystemConfig();
            config.OpMode.ViewType = viewType;
            config.OpMode.U16NActiveDevices = (ushort)devices.Length;
            for (int i = 0; i < devices.Length; i++)
            {
                config.DispCfg[i].DisplayDev.U32DeviceID = devices[i];
                config.DispCfg[i].Resolution = new CMode(1280, 1024, 60) { U16PixelDepth = 32 };
            }
            return config;
        }

        /// <summary>
        /// interlaced defaults to 0, meaning progressive; passing 1 marks the mode as interlaced,
        /// which the sorting test shows as 30i.
        /// </summary>
        private static Utils.CUIVIDEO_MODE Mode(ushort x, ushort y, ushort rr, ushort bpp, ushort interlaced = 0)
        {
            return new Utils.CUIVIDEO_MODE() { vmHzRes = x, vmVtRes = y, vmRefreshRate = rr, vmPixelDepth = bpp, InterlaceFlag = interlaced };
        }

        private static Utils.CUIVIDEO_MODE_LIST ModeList(params Utils.CUIVIDEO_MODE[] modes)
        {
            // vmlModes always has 1000 slots, of which only the first vmlNumModes are filled; more
            // than 1000 modes would make CopyTo throw.
            Utils.CUIVIDEO_MODE_LIST list = new Utils.CUIVIDEO_MODE_LIST() { vmlNumModes = (ushort)modes.Length, vmlModes = new Utils.CUIVIDEO_MODE[1000] };
            modes.CopyTo(list.vmlModes, 0);
            return list;
        }

        [Fact]
        public void SetConfigurationThenGetConfigurationGivesTheSingleDisplayBack()
        {
            CSystemConfig config = Config(eViewType.SINGLE_DISPLAY, Utils.CUIDEVICE_DFP1);
            // Orientation and aspect option are moved away from their defaults, so the round trip
            // shows that both are stored and read back along with the mode.
            config.DispCfg[0].DisplayOrientation.Orientation = 90;
            config.DispCfg[0].Scaling.u32AspectOption = 2;

            Assert.True(displayConfig.SetConfiguration(config));
            CSystemConfig read = new CSystemConfig();
            Assert.True(displayConfig.GetConfiguration(ref read));

            Assert.Equal(eViewType.SINGLE_DISPLAY, read.OpMode.ViewType);
            Assert.Equal(Utils.CUIDEVICE_DFP1, read.DispCfg[0].DisplayDev.U32DeviceID);
            Assert.True(read.DispCfg[0].Resolution.Compare(config.DispCfg[0].Resolution));
            Assert.Equal(90u, read.DispCfg[0].DisplayOrientation.Orientation);
            Assert.Equal(2u, read.DispCfg[0].Scaling.u32AspectOption);
        }

        [Fact]
        public void ExtendedConfigurationKeepsThePositions()
        {
            CSystemConfig config = Config(eViewType.EXTENDED_DESKTOP, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1);
            // The second display spans 1280 to 2560, just right of the first display, which is
            // 1280 wide.
            config.DispCfg[1].Position.ILeft = 1280;
            config.DispCfg[1].Position.IRight = 2560;
            config.DispCfg[1].Position.IBottom = 1024;

            Assert.True(displayConfig.SetConfiguration(config));
            CSystemConfig read = new CSystemConfig();
            Assert.True(displayConfig.GetConfiguration(ref read));

            Assert.True(read.CompareSysConfig(config));
            Assert.Equal(2560, read.DispCfg[1].Position.IRight);
        }

        [Fact]
        public void CloneConfigurationRotatesThroughTheDDCRotationSettings()
        {
            CSystemConfig config = Config(eViewType.CLONE_MODE, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1);
            // Two different angles show which display goes to which field: the first display to
            // the primary angle, the second to the secondary.
            config.DispCfg[0].DisplayOrientation.Orientation = 180;
            config.DispCfg[1].DisplayOrientation.Orientation = 90;

            Assert.True(displayConfig.SetConfiguration(config));
            CSystemConfig read = new CSystemConfig();
            Assert.True(displayConfig.GetConfiguration(ref read));

            Utils.CUI_DDCROTATION_OPTIONS sent = Adapter.Get(Utils.DDCIndependentRotation, new Utils.CUI_DDCROTATION_OPTIONS());
            Assert.Equal(new uint[] { 180, 90 }, new[] { sent.dwPrimaryRotationAngle, sent.dwSecondaryRotationAngle });
            Assert.Equal(new uint[] { 180, 90 }, read.DispCfg.Take(2).Select(d => d.DisplayOrientation.Orientation));
        }

        [Fact]
        public void TVConfigurationSendsTheVideoParameters()
        {
            CSystemConfig config = Config(eViewType.SINGLE_DISPLAY, Utils.CUIDEVICE_TV1);
            // u32AvbStandard is expected back as u32AvailableTVStandard, while the overscan goes
            // out in a separate video parameter struct for the TV1 device.
            config.DispCfg[0].TVParam.u32TvStandard = 2;
            config.DispCfg[0].TVParam.u32AvbStandard = 3;
            config.DispCfg[0].TVParam.u32OverScanX = 500;

            Assert.True(displayConfig.SetConfiguration(config));

            TVParam.CVideoParameter videoParam = new TVParam.CVideoParameter();
            videoParam.curDevice.U32DeviceID = Utils.CUIDEVICE_TV1;
            Assert.True(TVParam.GetVideoParameter(ref videoParam));
            Assert.Equal(2u, videoParam.u32TVStandard);
            Assert.Equal(3u, videoParam.u32AvailableTVStandard);
            Utils.CUI_VIDEO_PARAMETER_DATA sent = Adapter.Get(Utils.VideoParameter, new Utils.CUI_VIDEO_PARAMETER_DATA());
            Assert.Equal(Utils.CUIDEVICE_TV1, sent.u32Device);
            Assert.Equal(500u, sent.u32OverScanX);
        }

        [Fact]
        public void TVConfigurationsThatDifferOnlyInStandardCompareUnequal()
        {
            CSystemConfig config = Config(eViewType.SINGLE_DISPLAY, Utils.CUIDEVICE_TV1);
            CSystemConfig otherStandard = Config(eViewType.SINGLE_DISPLAY, Utils.CUIDEVICE_TV1);
            otherStandard.DispCfg[0].TVParam.u32TvStandard = 2;

            // A fresh Config of the same shape compares equal, so the only difference in the
            // second check is TV standard 2.
            Assert.True(config.CompareSysConfig(Config(eViewType.SINGLE_DISPLAY, Utils.CUIDEVICE_TV1)));
            Assert.False(config.CompareSysConfig(otherStandard));
        }

        [Fact]
        public void GetTotalConfigGroupsTheConfigurationsByViewTypeAndDeviceCount()
        {
            Utils.CUI_TEST_CONFIG testConfig = new Utils.CUI_TEST_CONFIG();
            testConfig.Init();
            uint[][] devices = { new[] { Utils.CUIDEVICE_LFP1 }, new[] { Utils.CUIDEVICE_DFP1 }, new[] { Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1 },
                new[] { Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1 }, new[] { Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1, Utils.CUIDEVICE_CRT1 } };
            // Read through the op-mode table at the end: 1 is one display, 4 a clone of two, 8 an
            // extended desktop of two and 16 one of three. So the entries group into two
            // single-device singles, one clone pair, and extended views of two and of three
            // devices with one entry each, as the expected strings below say.
            uint[] opModes = { 1, 1, 4, 8, 16 };
            testConfig.u32Total = 5;
            for (int i = 0; i < 5; i++)
            {
                testConfig.ConfigList[i].u32OperatingMode = opModes[i];
                // The ids are copied into the front of each entry's device array; the three-device
                // entry ends with CRT1, which is checked at Devices[2].
                devices[i].CopyTo(testConfig.ConfigList[i].u32DispDev, 0);
            }
            Adapter.Put(Utils.TestConfig, testConfig);
            CAvailableConfigs configs = new CAvailableConfigs();

            Assert.Equal(5u, displayConfig.GetTotalConfig(ref configs));

            Assert.Equal(new[] { "SINGLE_DISPLAY 1:2", "CLONE_MODE 2:1", "EXTENDED_DESKTOP 2:1 3:1" }, configs.AvailableViewTypesList.Select(t =>
                t.ViewType + " " + string.Join(" ", t.AvailableViewsList.Select(v => v.u16NActiveDevices + ":" + v.ViewList.Count))));
            CAvailableViews extended3 = configs.AvailableViewTypesList[2].AvailableViewsList[1];
            Assert.Equal(Utils.CUIDEVICE_CRT1, extended3.ViewList[0].Devices[2].U32DeviceID);

            CConfig listed = new CConfig();
            listed.OpMode.ViewType = eViewType.CLONE_MODE;
            listed.OpMode.U16NActiveDevices = 2;
            listed.ConfigElements.Devices[0].U32DeviceID = Utils.CUIDEVICE_LFP1;
            listed.ConfigElements.Devices[1].U32DeviceID = Utils.CUIDEVICE_DFP1;
            CConfig other = new CConfig();
            other.OpMode = listed.OpMode;
            other.ConfigElements.Devices[0].U32DeviceID = Utils.CUIDEVICE_DFP1;
            other.ConfigElements.Devices[1].U32DeviceID = Utils.CUIDEVICE_CRT1;
            // LFP1 with DFP1 is the only clone entry listed, so DFP1 with CRT1 is not valid.
            Assert.True(configs.IsValidConfig(listed));
            Assert.False(configs.IsValidConfig(other));

            // After MakeConfigValid, the test expects other to be valid and to have DFP1 as its
            // second device, as the listed clone entry has; the first device is not checked.
            Assert.True(configs.MakeConfigValid(ref other, 1));
            Assert.True(configs.IsValidConfig(other));
            Assert.Equal(Utils.CUIDEVICE_DFP1, other.ConfigElements.Devices[1].U32DeviceID);
        }

        [Fact]
        public void NullArgumentsGiveNoConfigurationsOrModes()
        {
            CAvailableConfigs configs = null;
            CDeviceModes devModes = null;
            CSortedModeList sortedModes = null;

            // For a null argument, each of the three methods is expected to return a count of 0
            // rather than throw.
            Assert.Equal(0u, displayConfig.GetTotalConfig(ref configs));
            Assert.Equal(0u, displayConfig.GetLegacyGraphicsModes(ref devModes));
            Assert.Equal(0u, displayConfig.GetLegacyGraphicsModes(ref sortedModes));
        }

        [Fact]
        public void GetGraphicsModesGivesTheDriversModeList()
        {
            Utils.CUIDEVICEMODE_WERROR deviceModes = new Utils.CUIDEVICEMODE_WERROR();
            deviceModes.VidModeList = ModeList(Mode(1280, 1024, 60, 32), Mode(800, 600, 75, 16));
            // The list goes under QuadViewMode, the GUID the test expects GetGraphicsModes to read
            // for a single display as well; the stub looks data up by GUID alone.
            Adapter.Put(Utils.QuadViewMode, deviceModes);
            CDeviceModes modes = new CDeviceModes();
            modes.OpMode.ViewType = eViewType.SINGLE_DISPLAY;
            modes.OpMode.U16NActiveDevices = 1;

            // The return value is the number of modes, 2, and the modes keep the driver's order,
            // so 800 x 600 at 75 Hz and 16 bpp sits at index 1.
            Assert.Equal(2u, displayConfig.GetGraphicsModes(ref modes));

            Assert.True(modes.VidModeList.Modes[1].Compare(new CMode(800, 600, 75) { U16PixelDepth = 16 }));
        }

        [Fact]
        public void GetGraphicsModesSortsTheModesByResolutionWithTheirScanRates()
        {
            Utils.CUIDEVICEMODE_WERROR deviceModes = new Utils.CUIDEVICEMODE_WERROR();
            // These modes reduce to two resolutions in ascending order. 1280 x 1024 keeps 60 Hz
            // only once, although it comes at both 16 and 32 bpp, and its rates are expected in
            // ascending order with 30i first.
            deviceModes.VidModeList = ModeList(Mode(1280, 1024, 75, 32), Mode(800, 600, 60, 16), Mode(1280, 1024, 60, 16),
                Mode(1280, 1024, 30, 32, 1), Mode(1280, 1024, 60, 32));
            Adapter.Put(Utils.QuadViewMode, deviceModes);
            CSortedModeList modes = new CSortedModeList();
            modes.OpMode.ViewType = eViewType.CLONE_MODE;
            modes.OpMode.U16NActiveDevices = 2;

            Assert.Equal(5u, displayConfig.GetGraphicsModes(ref modes));

            Assert.Equal(new[] { "800x600", "1280x1024" }, modes.SortedModeList.Select(m => m.U16HzRes + "x" + m.U16VtRes));
            Assert.Equal(new[] { "30i", "60", "75" }, modes.SortedModeList[1].ScanRateList.Select(r => r.u16RefreshRate + (r.IsInterlaced ? "i" : "")));
            // Pixel depths are expected as a bit mask shifted down by 2: 16 bpp gives 4 and 32
            // gives 8, so 1280 x 1024, which has both, gives 12. The adapter-wide mask is also 12,
            // and the adapter-wide rate list merges the 60 Hz of 800 x 600 with the others.
            Assert.Equal((16 | 32) >> 2, modes.SortedModeList[1].U16PixelDepth);
            Assert.Equal((uint)((16 | 32) >> 2), modes.u32SupportedBPPs);
            Assert.Equal(new[] { "30i", "60", "75" }, modes.SupportedRRList.Select(r => r.u16RefreshRate + (r.IsInterlaced ? "i" : "")));
        }

        [Fact]
        public void GetGraphicsModesTakesTheQuadViewListForMoreThanTwoDevices()
        {
            Utils.CUI_QUADVIEW_MODE_LIST quadView = new Utils.CUI_QUADVIEW_MODE_LIST();
            quadView.VidModeList = ModeList(Mode(1024, 768, 60, 32));
            // For three devices, the list is a quad-view struct under the same GUID, and both the
            // flat and the sorted mode list must take their one mode from it.
            Adapter.Put(Utils.QuadViewMode, quadView);
            CDeviceModes modes = new CDeviceModes();
            modes.OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
            modes.OpMode.U16NActiveDevices = 3;
            CSortedModeList sortedModes = new CSortedModeList();
            sortedModes.OpMode = modes.OpMode;

            Assert.Equal(1u, displayConfig.GetGraphicsModes(ref modes));
            Assert.Equal(1u, displayConfig.GetGraphicsModes(ref sortedModes));

            Assert.Equal(1024, modes.VidModeList.Modes[0].U16HzRes);
            Assert.Equal(768, sortedModes.SortedModeList[0].U16VtRes);
        }

        [Fact]
        public void DetectionGivesTheAttachedDevices()
        {
            // A bit mask of two devices; active detection, passive detection and the overload
            // without arguments are each expected to report that same mask.
            uint attached = Utils.CUIDEVICE_LFP1 | Utils.CUIDEVICE_DFP1;
            Adapter.Put(Utils.DetectDevice, new Utils.CUI_DETECT_DEVICE() { dwAttachedDevices = attached });
            CDevice active = new CDevice();
            CDevice passive = new CDevice();

            Assert.True(displayConfig.GetAvailableDevices(ref active));
            Assert.True(displayConfig.GetPassiveDetectDevices(ref passive));

            Assert.Equal(attached, active.U32DeviceID);
            Assert.Equal(attached, passive.U32DeviceID);
            Assert.Equal(attached, displayConfig.GetAvailableDevices());
        }

        [Fact]
        public void SetAspectRatioSettingsThenGetAspectRatioSettingsGivesTheScalingBack()
        {
            // The driver reports current option 1, supported mask 0x0F and preferred option 2 for
            // the DFP1 device.
            Adapter.Put(Utils.DisplayCompensation, new Utils.CUI_ASPECT_OPTIONS() { dwCurrentAspectOption = 1, dwSupportedAspectOption = 0x0F, dwPreferredAspectOption = 2 });
            CAspectOptions scaling = new CAspectOptions();
            scaling.curDevice.U32DeviceID = Utils.CUIDEVICE_DFP1;

            Assert.True(displayConfig.GetAspectRatioSettings(ref scaling));
            Assert.Equal(new uint[] { 1, 0x0F, 2 }, new[] { scaling.u32CurrentAspectOption, scaling.u32SupportedAspectOption, scaling.u32PreferredAspectOption });

            scaling.u32CurrentAspectOption = 8;
            scaling.customScalingX.u32CustomActionCurrent = 40;
            scaling.customScalingY.u32CustomActionCurrent = 30;
            // The stub replaces the whole stored struct on each put. 0x0F is read back afterwards
            // only because SetAspectRatioSettings writes the supported mask again along with the
            // new option and the custom sizes.
            Assert.True(displayConfig.SetAspectRatioSettings(scaling));
            CAspectOptions read = new CAspectOptions();
            read.curDevice.U32DeviceID = Utils.CUIDEVICE_DFP1;
            Assert.True(displayConfig.GetAspectRatioSettings(ref read));

            Assert.Equal(new uint[] { 8, 0x0F, 40, 30 }, new[] { read.u32CurrentAspectOption, read.u32SupportedAspectOption,
                read.customScalingX.u32CustomActionCurrent, read.customScalingY.u32CustomActionCurrent });
        }

        [Fact]
        public void DeviceAndConnectorInfoGiveWhatTheDriverReports()
        {
            // Only the HDMI and audio flags are set, so the DP flag is expected to read false.
            Adapter.Put(Utils.DeviceInfo, new Utils.CUI_DEVICE_INFO() { bIsHDMIDevice = true, bIsAudioSupportedDevice = true, NativeMode = Mode(1920, 1080, 60, 32) });
            Adapter.Put(Utils.ConnectorInfo, new Utils.CUI_CONNECTOR_INFO() { dwSupportedConnector = 7, dwAttachedConnector = 3, dwActiveConnector = 1 });
            CDeviceInfo deviceInfo = new CDeviceInfo();
            deviceInfo.DisplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            CConnectorInfo connectorInfo = new CConnectorInfo();
            connectorInfo.DisplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;

            Assert.True(displayConfig.GetDisplayDeviceInfo(ref deviceInfo));
            Assert.True(displayConfig.GetConnectorInfo(ref connectorInfo));

            Assert.True(deviceInfo.bIsHDMIDevice && deviceInfo.bIsAudioSupportedDevice && !deviceInfo.bIsDPDevice);
            Assert.True(deviceInfo.NativeMode.Compare(new CMode(1920, 1080, 60) { U16PixelDepth = 32 }));
            Assert.Equal(new uint[] { 7, 3, 1 }, new[] { connectorInfo.u32SupportedConnector, connectorInfo.u32AttachedConnector, connectorInfo.u32ActiveConnector });
        }

        [Fact]
        public void AddCustomModeSendsTheBasicModeConverted()
        {
            // U32Flag selects the basic mode on the way in and holds the result code afterwards,
            // which is checked at the end.
            CCustomModeInfo modeInfo = new CCustomModeInfo() { U32Flag = Utils.CUI_FLAG_BASIC_MODE };
            modeInfo.DisplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            modeInfo.BasicMode.U32HActive = 1600;
            modeInfo.BasicMode.U32VActive = 900;
            modeInfo.BasicMode.U32RR = 60;
            // Underscan 10 is expected to go out as 15, the only basic-mode field that is not
            // passed through unchanged.
            modeInfo.BasicMode.U32Underscan = 10;

            Assert.True(displayConfig.AddCustomMode(ref modeInfo));

            Utils.CUI_ADD_CUSTOM_MODE sent = Adapter.Get(Utils.AddCustomModes, new Utils.CUI_ADD_CUSTOM_MODE());
            Assert.Equal(new uint[] { Utils.CUIDEVICE_DFP1, 1, 1600, 900, 60, 15 }, new[] { sent.dwDeviceID, sent.dwFlag,
                sent.BasicMode.dwHActive, sent.BasicMode.dwVActive, sent.BasicMode.dwRR, sent.BasicMode.dwUnderscan });
            Assert.Equal((uint)Utils.CUIErrorCode.CUIERROR_NO_ERROR, modeInfo.U32Flag);
        }

        [Fact]
        public void AddCustomModeSendsTheAdvancedModeScanRateInHundredths()
        {
            CCustomModeInfo modeInfo = new CCustomModeInfo() { U32Flag = Utils.CUI_FLAG_ADV_MODE };
            modeInfo.AdvMode.U32HActive = 1600;
            modeInfo.AdvMode.U32HSyncWidth = 32;
            // 59.94 Hz is expected to go out as the whole number 5994, in hundredths of a hertz,
            // with flag 2 for the advanced mode.
            modeInfo.AdvMode.DVScanRate = 59.94;

            Assert.True(displayConfig.AddCustomMode(ref modeInfo));

            Utils.CUI_ADD_CUSTOM_MODE sent = Adapter.Get(Utils.AddCustomModes, new Utils.CUI_ADD_CUSTOM_MODE());
            Assert.Equal(new uint[] { 2, 1600, 32, 5994 }, new[] { sent.dwFlag, sent.AdvMode.dwHActive, sent.AdvMode.dwHSyncWidth, sent.AdvMode.dwVScanRate });
        }

        [Fact]
        public void CustomModesAreListedTimedAndRemoved()
        {
            Utils.CUI_CUSTOM_MODE_LIST driverModes = new Utils.CUI_CUSTOM_MODE_LIST() { dwTotalModes = 2 };
            driverModes.Init();
            driverModes.Modelist[0] = new Utils.CUI_BASIC_MODE() { dwHActive = 1600, dwVActive = 900, dwRR = 60, dwUnderscan = 15 };
            driverModes.Modelist[1] = new Utils.CUI_BASIC_MODE() { dwHActive = 1366, dwVActive = 768, dwRR = 50 };
            Adapter.Put(Utils.CustomModeList, driverModes);
            // The timing's scan rate of 5994 hundredths is expected back as 59.94, compared to two
            // decimal places.
            Adapter.Put(Utils.CustomModeTiming, new Utils.CUI_CUSTOM_MODE_TIMING() { AdvMode = new Utils.CUI_ADV_MODE() { dwHActive = 1600, dwHFrontPorch = 48, dwVScanRate = 5994 } });
            CCustomModeList modeList = new CCustomModeList();
            CCustomModeTiming timing = new CCustomModeTiming();

            Assert.Equal(2u, displayConfig.GetCustomModes(ref modeList));
            Assert.True(displayConfig.GetCustomModeTiming(ref timing));

            Assert.Equal(new[] { "1600x900@60", "1366x768@50" }, modeList.Modelist.Select(m => m.U32HActive + "x" + m.U32VActive + "@" + m.U32RR));
            Assert.Equal(48u, timing.AdvMode.U32HFrontPorch);
            Assert.Equal(59.94, timing.AdvMode.DVScanRate, 2);

            // Dropping the first entry and writing the list back should leave one mode, 1366 x
            // 768, in what RemoveCustomModes stores.
            modeList.Modelist.RemoveAt(0);
            Assert.True(displayConfig.RemoveCustomModes(ref modeList));
            Utils.CUI_CUSTOM_MODE_LIST sent = Adapter.Get(Utils.CustomModeList, driverModes);
            Assert.Equal(1u, sent.dwTotalModes);
            Assert.Equal(1366u, sent.Modelist[0].dwHActive);
        }

        [Fact]
        public void GetS3DCapsGivesThePerModeCapsAndWhetherTheDeviceSupportsS3D()
        {
            // S3DCapsPerMode has 20 slots, but ulNumEntries of 1 limits the list to the first
            // slot.
            Utils.CUI_S3D_CAPS caps = new Utils.CUI_S3D_CAPS() { bSupportsS3DLRFrames = true, eCurrentS3DFormat = Utils.CUI_S3D_FORMAT.CUI_eS3DTopBottom, ulNumEntries = 1,
                S3DCapsPerMode = new Utils.CUI_S3D_MODE_CAPS[20] };
            caps.S3DCapsPerMode[0] = new Utils.CUI_S3D_MODE_CAPS() { ulResWidth = 1920, ulResHeight = 1080, ulRefreshRate = 24, dwMonitorS3DFormats = 1 };
            Adapter.Put(Utils.S3DGetCaps, caps);
            CS3DCaps s3dCaps = new CS3DCaps();

            Assert.True(displayConfig.GetS3DCaps(ref s3dCaps));
            Assert.Equal(eCUIS3DFormat.CUI_eS3DTopBottom, s3dCaps.eCurrentS3DFormat);
            Assert.Equal("1920x1080@24:1", string.Join(" ", s3dCaps.S3DModelist.Select(m => m.U32ResWidth + "x" + m.U32ResHeight + "@" + m.U32RefreshRate + ":" + m.U32MonitorS3DFormats)));

            // Putting the caps again with the LR-frame flag cleared replaces the stored bytes, and
            // GetS3DCaps is then expected to return false.
            caps.bSupportsS3DLRFrames = false;
            Adapter.Put(Utils.S3DGetCaps, caps);
            Assert.False(displayConfig.GetS3DCaps(ref s3dCaps));
        }

        [Fact]
        public void SetHDMIInfoThenGetHDMIInfoGivesTheAVIInfoBack()
        {
            // uiFlags 3 is nonzero, which SetHDMIInfo needs before it writes anything, as the next
            // test shows.
            CHDMIInfo hdmiInfo = new CHDMIInfo() { uiDeviceID = Utils.CUIDEVICE_DFP1, bITContent = true, uiQRange = 2, uiPAR = 1, uiFlags = 3 };

            Assert.True(displayConfig.SetHDMIInfo(ref hdmiInfo));
            CHDMIInfo read = new CHDMIInfo() { uiDeviceID = Utils.CUIDEVICE_DFP1 };
            Assert.True(displayConfig.GetHDMIInfo(ref read));

            Assert.True(read.bITContent);
            Assert.Equal(new uint[] { 2, 1, 3 }, new[] { read.uiQRange, read.uiPAR, read.uiFlags });
        }

        [Fact]
        public void SetHDMIInfoWithoutFlagsSendsNothing()
        {
            CHDMIInfo hdmiInfo = new CHDMIInfo() { uiDeviceID = Utils.CUIDEVICE_DFP1, uiQRange = 2 };

            // With uiFlags left at 0, the call returns false and nothing is put under any GUID, so
            // the store stays as empty as the reset left it.
            Assert.False(displayConfig.SetHDMIInfo(ref hdmiInfo));
            Assert.Empty(IGFXDEVLib.CUIDriverClass.DeviceData);
        }

        /// <summary>
        /// Each row pairs a view type and device count with its COM op mode: one display gives 1
        /// and twin gives 2; clones of 2, 3 and 4 give 4, 32 and 128; extended desktops of 2, 3 and
        /// 4 give 8, 16 and 64. Both directions are checked, so a row that converts only one way
        /// fails.
        /// </summary>
        [Theory]
        [InlineData(eViewType.SINGLE_DISPLAY, 1, 1u)]
        [InlineData(eViewType.TWIN_MODE, 2, 2u)]
        [InlineData(eViewType.CLONE_MODE, 2, 4u)]
        [InlineData(eViewType.CLONE_MODE, 3, 32u)]
        [InlineData(eViewType.CLONE_MODE, 4, 128u)]
        [InlineData(eViewType.EXTENDED_DESKTOP, 2, 8u)]
        [InlineData(eViewType.EXTENDED_DESKTOP, 3, 16u)]
        [InlineData(eViewType.EXTENDED_DESKTOP, 4, 64u)]
        public void OpModesConvertBothWays(eViewType viewType, ushort activeDevices, uint comOpMode)
        {
            COperatingMode opMode = new COperatingMode() { ViewType = viewType, U16NActiveDevices = activeDevices };

            Assert.Equal(comOpMode, displayConfig.GetConvertedCOMOpMode(opMode));
            Assert.True(opMode.Compare(displayConfig.GetConvertedUIOpMode(comOpMode)));
        }

        [Fact]
        public void AnUnknownCOMOpModeConvertsToNoView()
        {
            // 3 is not in the table above, so it converts to UNKNOWN with zero devices.
            COperatingMode opMode = displayConfig.GetConvertedUIOpMode(3);

            Assert.Equal(eViewType.UNKNOWN, opMode.ViewType);
            Assert.Equal(0, opMode.U16NActiveDevices);
        }
    }
}
