using System.Linq;
using Xunit;

namespace ServiceLibrary.Tests
{
    public class FeatureTests
    {
        public FeatureTests()
        {
            Adapter.Reset();
        }

        [Theory]
        [InlineData(1u)]
        [InlineData(2u)]
        [InlineData(3u)]
        public void SetPowerPlanThenGetPowerPlanGivesThePlanBack(uint plan)
        {
            PowerInfo power = new PowerInfo() { selectedPowerPolicy = plan };

            Assert.True(power.SetPowerPlan());
            PowerInfo read = new PowerInfo();
            Assert.True(read.GetPowerPlan());

            Assert.Equal(plan, read.currentPowerPolicy);
        }

        [Fact]
        public void GetPowerFeatureGivesTheSupportedAndEnabledFeaturesLevelsAndRefreshRates()
        {
            Utils.CUI_POWER_CONSERVATION_DATA data = new Utils.CUI_POWER_CONSERVATION_DATA();
            data.Init();
            data.u32Caps = Utils.CUI_POWER_DPST | Utils.CUI_POWER_GSV | Utils.CUI_POWER_DPS;
            data.u32EnabledFeatures = Utils.CUI_POWER_DPST;
            data.u32DPSTCurLevel = 3;
            data.u32DPSTTotalLevel = 5;
            data.u32NumRR = 2;
            data.u32RR[0] = 40;
            data.u32RR[1] = 60;
            Adapter.Put(Utils.PowerConservation, data);
            PowerInfo power = new PowerInfo();

            Assert.True(power.GetPowerFeature());

            Assert.True(power.DPST.bSupported && power.DPST.bEnabled);
            Assert.True(power.GSV.bSupported && !power.GSV.bEnabled);
            Assert.False(power.ADB.bSupported);
            Assert.Equal(new uint[] { 1, 3, 5 }, new[] { power.u32DPSTMin, power.u32DPSTVal, power.u32DPSTMax });
            Assert.Equal(new uint[] { 40, 60 }, power.u32RR.Take((int)power.u32NumRR));
            Assert.True(power.IsDPSTOrADBSupported());
        }

        [Fact]
        public void GetPowerFeatureIsFalseWithoutCapabilities()
        {
            PowerInfo power = new PowerInfo();

            Assert.False(power.GetPowerFeature());
            Assert.False(power.IsDPSTOrADBSupported());
        }

        [Fact]
        public void SetPowerFeaturesSendsTheEnabledFeaturesAndLevels()
        {
            PowerInfo power = new PowerInfo() { u32DPSTVal = 4, u32GSVVal = 2, u32LowRR = 40 };
            power.DPST.bEnabled = true;
            power.GRS.bEnabled = true;

            Assert.True(power.SetPowerFeatures());

            Utils.CUI_POWER_CONSERVATION_DATA sent = Adapter.Get(Utils.PowerConservation, new Utils.CUI_POWER_CONSERVATION_DATA());
            Assert.Equal((uint)(Utils.CUI_POWER_DPST | Utils.CUI_POWER_GRS), sent.u32EnabledFeatures);
            Assert.Equal(new uint[] { 4, 2, 40 }, new[] { sent.u32DPSTCurLevel, sent.u32GSVCurLevel, sent.u32LowRR });
        }

        [Fact]
        public void GetAllMediaInfoGivesTheDriversMediaSettings()
        {
            Utils.CUI_MEDIA_INFO info = new Utils.CUI_MEDIA_INFO();
            info.Color.bEnableAlways = 1;
            info.Color.Hue = new Utils.CUI_MEDIA_DATA() { fValue = 10, fDefault = 0, fMin = -180, fMax = 180, fStep = 1 };
            info.Quality.bEnableSharpness = 1;
            info.Quality.Sharpness = new Utils.CUI_MEDIA_DATA() { fValue = 44, fMax = 63 };
            info.Scaling.bEnableNLAS = 1;
            info.Scaling.VerticalCrop.fValue = 0.25f;
            info.Gamut.bGamutExpansion = 1;
            info.Gamut.uiGamutExpansion = 2;
            Adapter.Put(Utils.MediaInfo, info);
            SrvMediaData media = new SrvMediaData();

            Assert.True(media.GetAllMediaInfo());

            Assert.True(media.cColor.cbVideoColor.bEnabled);
            Assert.Equal(new double[] { 10, -180, 180 }, new[] { media.cColor.sdHue.fValue, media.cColor.sdHue.fMin, media.cColor.sdHue.fMax });
            Assert.True(media.cQuality.cbSharpness.bEnabled);
            Assert.Equal(44, media.cQuality.sdSharpness.fValue);
            Assert.True(media.cScaling.cbNLAS.bEnabled);
            Assert.Equal(0.25, media.cScaling.sdVerticalCrop.fValue);
            Assert.True(media.cGamut.cbGamutExpansion.bEnabled);
            Assert.Equal(2u, media.cGamut.uiGamutExpansionVal);
        }

        [Fact]
        public void MediaSettingsSetThenGetGiveTheValuesBack()
        {
            SrvMediaData media = new SrvMediaData();
            media.cColor.cbVideoColor.bEnabled = true;
            media.cColor.sdSaturation.fValue = 1.5;
            media.cQuality.cbNoiseReduction.bEnabled = true;
            media.cQuality.sdDenoiseLuma.fValue = 12;
            media.cScaling.cbNLAS.bEnabled = true;
            media.cScaling.sdHLinearRegion.fValue = 40;
            media.cGamut.cbGamutCompression.bEnabled = true;
            media.cGamut.uiGamutCompressionVal = 3;
            SrvMediaData read = new SrvMediaData();

            Assert.True(media.SetMediaProcAmpInfo());
            Assert.True(read.GetMediaProcAmpInfo());
            Assert.True(media.SetMediaQualityInfo());
            Assert.True(read.GetMediaQualityInfo());
            Assert.True(media.SetMediaScalingInfo());
            Assert.True(read.GetMediaScalingInfo());
            Assert.True(media.SetMediaGamutInfo());
            Assert.True(read.GetMediaGamutInfo());

            Assert.True(read.cColor.cbVideoColor.bEnabled);
            Assert.Equal(1.5, read.cColor.sdSaturation.fValue);
            Assert.True(read.cQuality.cbNoiseReduction.bEnabled);
            Assert.Equal(12, read.cQuality.sdDenoiseLuma.fValue);
            Assert.True(read.cScaling.cbNLAS.bEnabled);
            Assert.Equal(40, read.cScaling.sdHLinearRegion.fValue, 3);
            Assert.True(read.cGamut.cbGamutCompression.bEnabled);
            Assert.Equal(3u, read.cGamut.uiGamutCompressionVal);
        }

        [Fact]
        public void Set3DInfoThenGet3DInfoGivesTheSettingsBack()
        {
            ThreeD threeD = new ThreeD()
            {
                I32BasicVal = Utils.CUI_BASIC_CUSTOM,
                I32TextureQualityVal = Utils.CUI_CUSTOM_TEXTURE_QUALITY_QUALITY,
                I32AnisotropicVal = Utils.CUI_CUSTOM_ANISOTROPIC_8X,
                I32VSyncVal = Utils.CUI_CUSTOM_VSYNC_ALWAYS_OFF,
            };

            Assert.True(threeD.Set3DInfo());
            ThreeD read = new ThreeD();
            Assert.True(read.Get3DInfo());

            Assert.Equal(new uint[] { 3, 2, 8, 2 }, new[] { read.I32BasicVal, read.I32TextureQualityVal, read.I32AnisotropicVal, read.I32VSyncVal });
        }

        [Fact]
        public void SetVideoParameterThenGetVideoParameterGivesTheHDTVStandardBack()
        {
            TVParam.CVideoParameter videoParam = new TVParam.CVideoParameter()
            {
                bIsHDTV = true,
                u32TVStandard = 0x00200000,
                u32AvailableTVStandard = 0x00300005,
                u32OverScanX = Utils.MAX_OVERSCAN_X,
                u32OverScanY = Utils.MAX_OVERSCAN_Y,
            };
            videoParam.curDevice.U32DeviceID = Utils.CUIDEVICE_TV1;

            Assert.True(TVParam.SetVideoParameter(videoParam));
            TVParam.CVideoParameter read = new TVParam.CVideoParameter();
            read.curDevice.U32DeviceID = Utils.CUIDEVICE_TV1;
            Assert.True(TVParam.GetVideoParameter(ref read));

            Assert.True(read.bIsHDTV);
            Assert.True(read.bIsTVFullScreenEnabled);
            Assert.Equal(0x00200000u, read.u32TVStandard);
            Assert.Equal(0x00300000u, read.u32AvailableTVStandard);
        }

        [Fact]
        public void SetVideoParameterMakesTheStandardALegalOne()
        {
            TVParam.CVideoParameter videoParam = new TVParam.CVideoParameter() { u32TVStandard = 0x1, u32AvailableTVStandard = 0xC };

            Assert.True(TVParam.SetVideoParameter(videoParam));
            TVParam.CVideoParameter read = new TVParam.CVideoParameter();
            Assert.True(TVParam.GetVideoParameter(ref read));

            Assert.False(read.bIsHDTV || read.bIsTVFullScreenEnabled);
            Assert.Equal(0x4u, read.u32TVStandard);
        }

        [Fact]
        public void SetStdTVCtrlThenGetStdTVCtrlGivesTheControlsBack()
        {
            CDevice tv = new CDevice(Utils.CUIDEVICE_TV1);
            TVParam.STDTVControlData controls = new TVParam.STDTVControlData();
            controls.Brightness = new TVParam.ExtTVData() { u32Value = 128, u32Min = 0, u32Max = 255, u32Step = 1, u32Default = 128 };
            controls.SizeY.u32Value = 90;

            Assert.True(TVParam.SetStdTVCtrl(tv, controls));
            TVParam.STDTVControlData read = new TVParam.STDTVControlData();
            Assert.True(TVParam.GetStdTVCtrl(tv, ref read));

            Assert.Equal(new uint[] { 128, 255, 1, 128 }, new[] { read.Brightness.u32Value, read.Brightness.u32Max, read.Brightness.u32Step, read.Brightness.u32Default });
            Assert.Equal(90u, read.SizeY.u32Value);
        }

        [Fact]
        public void SetAudioFeatureThenGetAudioFeatureGivesTheConfigurationBack()
        {
            AudioFeatures audio = new AudioFeatures() { AudioConfig = 2, AudioPriority = 1, NumAudioDisplays = 2, AudioWtVideo = true };
            audio.u32AudioDisplaysinTopology[0] = Utils.CUIDEVICE_DFP1;
            audio.u32AudioDisplaysinTopology[1] = Utils.CUIDEVICE_DFP2;

            Assert.True(audio.SetAudioFeature());
            AudioFeatures read = new AudioFeatures();
            Assert.True(read.GetAudioFeature());

            Assert.Equal(new uint[] { 2, 1, 2 }, new[] { read.AudioConfig, read.AudioPriority, read.NumAudioDisplays });
            Assert.True(read.AudioWtVideo);
            Assert.Equal(new[] { Utils.CUIDEVICE_DFP1, Utils.CUIDEVICE_DFP2, 0u }, read.u32AudioDisplaysinTopology);
        }
    }
}
