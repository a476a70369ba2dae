/*
 * Checks ColorInfo against the stub adapter. Color values, HLS support and wide-gamut support are
 * stored under their GUIDs as the driver would report them. The tests then check the ranges and
 * current values read back, the gamma ramp built from them, and what each setter writes. Every
 * set-then-read check relies on the stub keeping the last bytes put under a GUID and returning
 * them on the next get, so Adapter.Get sees what the code under test wrote.
 */
using Xunit;

namespace ServiceLibrary.Tests
{
    public class ColorTests
    {
        /// <summary>
        /// Every test works on the LFP1 device, and the setter tests check that its id appears in
        /// what is sent.
        /// </summary>
        private readonly ColorInfo colorInfo = new ColorInfo() { device = new CDevice(Utils.CUIDEVICE_LFP1) };

        /// <summary>
        /// xUnit builds a new instance for each test, so this empties the stub's static DeviceData
        /// before every one; without it, values put by one test would answer the gets of the next.
        /// </summary>
        public ColorTests()
        {
            Adapter.Reset();
        }

        [Fact]
        public void FillColorInfoGivesTheRangesCurrentValuesAndGammaRamp()
        {
            Utils.CUI_COLOR_VALUES colorValues = new Utils.CUI_COLOR_VALUES();
            colorValues.Init();
            byte[] buffer = colorValues.colorBuffer;
            // By the mapping in the comment further down, where 200 stands for 2.00, gamma 100
            // stands for 1.00.
            buffer[Utils.REDGAMMA] = buffer[Utils.GREENGAMMA] = buffer[Utils.BLUEGAMMA] = 100;
            // The byte holds -10 in two's complement (246); the test expects it to be read back as
            // signed, giving -10 for each channel.
            buffer[Utils.REDBRIGHTNESS] = buffer[Utils.GREENBRIGHTNESS] = buffer[Utils.BLUEBRIGHTNESS] = unchecked((byte)-10);
            buffer[Utils.REDCONTRAST] = buffer[Utils.GREENCONTRAST] = buffer[Utils.BLUECONTRAST] = 50;
            buffer[Utils.REDSATURATION] = 20;
            // Only the low byte of 300 goes into the first hue byte.
            buffer[Utils.ALLHUE_BYTE1] = 300 & 0xFF;
            buffer[Utils.ALLHUE_BYTE2] = 255;
            // The test expects 0x83 to read as wide gamut enabled at level 3: the top bit set and
            // 3 in the low bits.
            buffer[Utils.GAMUTEXPANSION] = 0x83;
            Adapter.Put(Utils.ColorValues, colorValues);
            Adapter.Put(Utils.HLSArgs, new Utils.CUI_HLS_ARGS() { bIsFeatureSupported = 1 });
            Adapter.Put(Utils.WideGamutGUID, new Utils.CUI_WIDE_GAMUT() { bIsWGSupported = 1 });

            colorInfo.FillColorInfo();

            Assert.Equal(new[] { 40, 500, 100 }, new[] { colorInfo.Gamma.I32MinValue, colorInfo.Gamma.I32MaxValue, colorInfo.Gamma.I32DefaultValue });
            Assert.Equal(new[] { -60, 100 }, new[] { colorInfo.Brightness.I32MinValue, colorInfo.Brightness.I32MaxValue });
            Assert.Equal(new[] { 40, 100, 50 }, new[] { colorInfo.Contrast.I32MinValue, colorInfo.Contrast.I32MaxValue, colorInfo.Contrast.I32DefaultValue });
            Assert.Equal(new[] { 0, 360 }, new[] { colorInfo.Hue.I32MinValue, colorInfo.Hue.I32MaxValue });
            Assert.Equal(new[] { -100, 100 }, new[] { colorInfo.Saturation.I32MinValue, colorInfo.Saturation.I32MaxValue });
            Assert.Equal(new[] { 100, 100, 100 }, colorInfo.Gamma.I32CurrentValues);
            Assert.Equal(new[] { -10, -10, -10 }, colorInfo.Brightness.I32CurrentValues);
            Assert.Equal(20, colorInfo.Saturation.I32CurrentValues[0]);
            Assert.Equal(300, colorInfo.Hue.I32CurrentValues[0]);
            Assert.True(colorInfo.gamutExpansion.bSupported && colorInfo.gamutExpansion.bEnabled);
            Assert.Equal(3u, colorInfo.gamutExpansion.GamutExpansionLevel);
            // With gamma 1.00 and brightness -10, each input x is expected to map to x - 10: input
            // 255 gives 245 and 128 gives 118, placed in the high byte of the 16-bit entry. Input
            // 5 would fall below zero, and the test expects 0 there.
            Assert.Equal((255 - 10) << 8, colorInfo.gammaRamp.u16Red[255]);
            Assert.Equal((128 - 10) << 8, colorInfo.gammaRamp.u16Blue[128]);
            Assert.Equal(0, colorInfo.gammaRamp.u16Green[5]);
        }

        [Fact]
        public void WithoutHLSAndWideGamutOnlyGammaBrightnessAndContrastAreFilled()
        {
            // Nothing was put, so the stub's get copies nothing and each buffer keeps its zero
            // support flag. The test expects Hue, Saturation and gamutExpansion to stay null while
            // the gamma range is still filled.
            colorInfo.FillColorInfo();

            Assert.Null(colorInfo.Hue);
            Assert.Null(colorInfo.Saturation);
            Assert.Null(colorInfo.gamutExpansion);
            Assert.NotNull(colorInfo.Gamma);
        }

        [Fact]
        public void SetColorThenGetColorGivesTheValuesBackAndAppliesTheGammaRamp()
        {
            colorInfo.FillColorInfo();
            colorInfo.Gamma.I32CurrentValues = new[] { 200, 220, 400 };
            colorInfo.Brightness.I32CurrentValues = new[] { 10, -20, 0 };
            colorInfo.Contrast.I32CurrentValues = new[] { 50, 60, 70 };

            colorInfo.SetColor();
            // Clearing the current values first makes the assertions below show that GetColor read
            // them back from the adapter and did not simply keep what was set.
            colorInfo.Gamma.I32CurrentValues = new int[3];
            colorInfo.Brightness.I32CurrentValues = new int[3];
            colorInfo.Contrast.I32CurrentValues = new int[3];
            colorInfo.GetColor();

            Assert.Equal(new[] { 200, 220, 400 }, colorInfo.Gamma.I32CurrentValues);
            Assert.Equal(new[] { 10, -20, 0 }, colorInfo.Brightness.I32CurrentValues);
            Assert.Equal(new[] { 50, 60, 70 }, colorInfo.Contrast.I32CurrentValues);
            // The applied ramp is read from the Gamma GUID, where SetColor is expected to have put
            // it together with the LFP1 device id.
            Utils.GAMMA_BUFFER_WERRROR applied = Adapter.Get(Utils.Gamma, new Utils.GAMMA_BUFFER_WERRROR());
            Assert.Equal(Utils.CUIDEVICE_LFP1, applied.dwDevice);
            Assert.Equal(colorInfo.gammaRamp.u16Green, applied.Gamma.Green);
            // red: gamma 2.00 and brightness +10 map input 64 to 255 * ((64 + 10) / 255) ^ (1 / 2.00) = 137
            Assert.Equal(137 << 8, applied.Gamma.Red[64]);
        }

        [Fact]
        public void SetHueSaturationValuesSendsTheCorrectionMatrix()
        {
            Adapter.Put(Utils.HLSArgs, new Utils.CUI_HLS_ARGS() { bIsFeatureSupported = 1 });
            // FillColorInfo has to run after the put, since Hue and Saturation stay null unless
            // HLS support was read as set.
            colorInfo.FillColorInfo();
            colorInfo.Hue.I32CurrentValues[0] = 0;
            colorInfo.Saturation.I32CurrentValues[0] = 50;

            colorInfo.SetHueSaturationValues();

            Utils.CUI_HLS_ARGS sent = Adapter.Get(Utils.HLSArgs, new Utils.CUI_HLS_ARGS());
            Assert.Equal(Utils.CUIDEVICE_LFP1, sent.dwDisplayUID);
            Assert.Equal(new float[] { 1, 0, 0, 0, 2.5f, 0, 0, 0, 2.5f }, sent.CoEff);
        }

        [Fact]
        public void SetWideGamutSendsTheExpansionLevel()
        {
            Adapter.Put(Utils.WideGamutGUID, new Utils.CUI_WIDE_GAMUT() { bIsWGSupported = 1 });
            // gamutExpansion exists only once FillColorInfo has read the wide-gamut support flag,
            // so the put has to come first.
            colorInfo.FillColorInfo();
            colorInfo.gamutExpansion.bEnabled = true;
            colorInfo.gamutExpansion.GamutExpansionLevel = 4;

            colorInfo.SetWideGamut();

            Utils.CUI_WIDE_GAMUT sent = Adapter.Get(Utils.WideGamutGUID, new Utils.CUI_WIDE_GAMUT());
            // bIsWGEnabled is cast so that the device id, enabled flag 1 and level 4 fit in one
            // uint array.
            Assert.Equal(new uint[] { Utils.CUIDEVICE_LFP1, 1, 4 }, new[] { sent.dwDeviceID, (uint)sent.bIsWGEnabled, sent.gamutExpansionLevel });
        }
    }
}
