/*
 * Holds video color, quality, scaling and gamut settings as checkbox and slider feature objects
 * and moves them to and from the graphics device through a CUI_MEDIA_INFO structure. Each Get
 * method builds a fresh structure, sets bProcess on the sections it wants, passes it to
 * GetDeviceData, and copies values, defaults and ranges into the four member groups when
 * ErrorInfo.ErrorOccured is zero. Each Set method builds a fresh structure from the current member
 * values, sets bProcess on the sections it writes and passes it to PutDeviceData. The Set methods
 * send only current values and on/off switches, never defaults, ranges or steps. The nested group
 * classes copy themselves through copy constructors that back their Clone methods.
 */
using System;

namespace ServiceLibrary
{
	/// <summary>
	///  This class encapsulates all the Media data
	/// </summary>
	public class SrvMediaData
	{
		/// <summary>
		/// Filled by GetAllMediaInfo and GetMediaProcAmpInfo and sent by SetMediaProcAmpInfo and
		/// SetAllMediaInfo.
		/// </summary>
		public videoColor cColor;		
		/// <summary>
		/// Filled by GetAllMediaInfo and GetMediaQualityInfo and sent by SetMediaQualityInfo and
		/// SetAllMediaInfo.
		/// </summary>
		public videoQuality cQuality;
		/// <summary>
		/// Filled by GetAllMediaInfo in device units or by GetMediaScalingInfo scaled by 100, so
		/// which Get method last filled it decides the units of its slider values.
		/// </summary>
		public videoScaling cScaling;
		/// <summary>
		/// Filled by GetAllMediaInfo and GetMediaGamutInfo and sent by SetMediaGamutInfo and
		/// SetAllMediaInfo.
		/// </summary>
		public videoGamut cGamut;
		public uint uMediaCaps;
		/// <summary>
		/// Allocates every group up front, so the Get methods can write straight into nested fields
		/// such as cColor.sdHue.fValue without null checks.
		/// </summary>
		public SrvMediaData()
		{
			cQuality = new videoQuality();
			cColor = new videoColor();
			cScaling = new videoScaling();
			cGamut = new videoGamut();
			uMediaCaps = 0;
		}
        /// <summary>
        /// Holds two sets of color controls. The cbVideoColor switch travels with the hue,
        /// saturation, contrast and brightness sliders, and the cbTotalColorCorrection switch
        /// travels with the six red to magenta sliders. The Set methods write each switch next to
        /// its sliders.
        /// </summary>
        public class videoColor : ICloneable
        {
            public CheckBoxFeature cbVideoColor;
            public SliderFeature sdHue;
            public SliderFeature sdSaturation;
            public SliderFeature sdContrast;
            public SliderFeature sdBrightness;
            public CheckBoxFeature cbTotalColorCorrection;
            public SliderFeature sdRed;
            public SliderFeature sdGreen;
            public SliderFeature sdBlue;
            public SliderFeature sdYellow;
            public SliderFeature sdCyan;
            public SliderFeature sdMagenta;
            /// <summary>
            /// Creates a separate feature object for each of the twelve fields, so no two fields
            /// share an instance.
            /// </summary>
            public videoColor()
            {
                cbVideoColor = new CheckBoxFeature();
                sdHue = new SliderFeature();
                sdSaturation = new SliderFeature();
                sdContrast = new SliderFeature();
                sdBrightness = new SliderFeature();
                cbTotalColorCorrection = new CheckBoxFeature();
                sdRed = new SliderFeature();
                sdGreen = new SliderFeature();
                sdBlue = new SliderFeature();
                sdYellow = new SliderFeature();
                sdCyan = new SliderFeature();
                sdMagenta = new SliderFeature();
            }
            /// <summary>
            /// Fills each field with the result of the matching feature's Clone instead of copying
            /// the reference from vc. If vc is null it returns at once, and all twelve fields stay
            /// null, unlike after the parameterless constructor.
            /// </summary>
            public videoColor(videoColor vc)
            {
                if (vc == null) return;
                this.cbVideoColor = (CheckBoxFeature)vc.cbVideoColor.Clone();
                this.sdHue = (SliderFeature)vc.sdHue.Clone();
                this.sdSaturation = (SliderFeature)vc.sdSaturation.Clone();
                this.sdContrast = (SliderFeature)vc.sdContrast.Clone();
                this.sdBrightness = (SliderFeature)vc.sdBrightness.Clone();
                this.cbTotalColorCorrection = (CheckBoxFeature)vc.cbTotalColorCorrection.Clone();
                this.sdRed = (SliderFeature)vc.sdRed.Clone();
                this.sdGreen = (SliderFeature)vc.sdGreen.Clone();
                this.sdBlue = (SliderFeature)vc.sdBlue.Clone();
                this.sdYellow= (SliderFeature)vc.sdYellow.Clone();
                this.sdCyan = (SliderFeature)vc.sdCyan.Clone();
                this.sdMagenta = (SliderFeature)vc.sdMagenta.Clone();
            }
            /// <summary>
            /// Delegates to the copy constructor. The result is typed object, so callers cast it
            /// back to videoColor.
            /// </summary>
            public object Clone()
            {
                return new videoColor(this);
            }
        }

        /// <summary>
        /// Holds eight on/off checkboxes, four sliders and the pair of uint fields that choose
        /// which denoise slider applies.
        /// </summary>
        public class videoQuality : ICloneable
        {
            public CheckBoxFeature cbFilmModeDetection;
            public CheckBoxFeature cbNoiseReduction;
            public CheckBoxFeature cbDenoiseAutoDetect;
            public CheckBoxFeature cbSharpness;
            public CheckBoxFeature cbOptimalSharpness;
            public CheckBoxFeature cbSkinToneEnhancement;
            public CheckBoxFeature cbAutoContrastEnhancement;
            public CheckBoxFeature cbImageStabilization;

            /// <summary>
            /// The Get and Set methods test this against the literals 0 and 1. A value of 0 selects
            /// sdDenoiseLuma (DeNoiseType.LUMA) and 1 selects sdDenoiseLumaAndChroma
            /// (DeNoiseType.LUMAAndChroma).
            /// </summary>
            public uint uiNoiseReductionType;
            /// <summary>
            /// The device's default for the noise reduction type. The Get methods fill it, but no
            /// Set method sends it.
            /// </summary>
            public uint uiNoiseReductionTypeDef;

            public SliderFeature sdSharpness;
            public SliderFeature sdDenoiseLuma;
            public SliderFeature sdDenoiseLumaAndChroma;
            public SliderFeature sdSkinTone;
            /// <summary>
            /// Allocates all four sliders and all eight checkboxes, so every reference field is
            /// non-null after construction.
            /// </summary>
            public videoQuality()
            {
                sdSharpness = new SliderFeature();
                sdDenoiseLuma = new SliderFeature();
                sdDenoiseLumaAndChroma = new SliderFeature();
                sdSkinTone = new SliderFeature();

                cbFilmModeDetection = new CheckBoxFeature();
                cbNoiseReduction = new CheckBoxFeature();
                cbDenoiseAutoDetect = new CheckBoxFeature();
                cbSharpness = new CheckBoxFeature();
                cbOptimalSharpness = new CheckBoxFeature();
                cbSkinToneEnhancement = new CheckBoxFeature();
                cbAutoContrastEnhancement = new CheckBoxFeature();
                cbImageStabilization = new CheckBoxFeature();
            }
            /// <summary>
            /// Fills the four sliders and eight checkboxes from their Clone results and copies
            /// uiNoiseReductionType by value. With a null vq it returns early, leaving every
            /// reference field null and both uint fields at zero.
            /// </summary>
            public videoQuality(videoQuality vq)
            {
                if (vq == null) return;
                this.sdDenoiseLuma = (SliderFeature)vq.sdDenoiseLuma.Clone();
                this.sdDenoiseLumaAndChroma = (SliderFeature)vq.sdDenoiseLumaAndChroma.Clone();
                this.sdSharpness = (SliderFeature)vq.sdSharpness.Clone();
                this.sdSkinTone = (SliderFeature)vq.sdSkinTone.Clone();

                this.cbFilmModeDetection = (CheckBoxFeature)vq.cbFilmModeDetection.Clone();
                this.cbDenoiseAutoDetect = (CheckBoxFeature)vq.cbDenoiseAutoDetect.Clone();
                this.cbNoiseReduction = (CheckBoxFeature)vq.cbNoiseReduction.Clone();
                this.cbOptimalSharpness = (CheckBoxFeature)vq.cbOptimalSharpness.Clone();
                this.cbSharpness = (CheckBoxFeature)vq.cbSharpness.Clone();
                this.cbSkinToneEnhancement = (CheckBoxFeature)vq.cbSkinToneEnhancement.Clone();
                this.cbAutoContrastEnhancement = (CheckBoxFeature)vq.cbAutoContrastEnhancement.Clone();
                this.cbImageStabilization = (CheckBoxFeature)vq.cbImageStabilization.Clone();

                this.uiNoiseReductionType = vq.uiNoiseReductionType;
            }
            /// <summary>
            /// Delegates to the copy constructor. Callers cast the object result back to
            /// videoQuality.
            /// </summary>
            public object Clone()
            {
                return new videoQuality(this);
            }
        }

        /// <summary>
        /// Holds the NLAS switch and three crop and region sliders. Their values are percentages
        /// when GetMediaScalingInfo loaded them and raw device values when GetAllMediaInfo did.
        /// </summary>
        public class videoScaling : ICloneable
        {
            public CheckBoxFeature cbNLAS;
            public SliderFeature sdVerticalCrop;
            public SliderFeature sdHLinearRegion;
            public SliderFeature sdNonLinearCrop;
            /// <summary>
            /// Allocates the checkbox and all three sliders so the Get methods can write into them
            /// directly.
            /// </summary>
            public videoScaling()
            {
                cbNLAS = new CheckBoxFeature();
                sdVerticalCrop = new SliderFeature();
                sdHLinearRegion = new SliderFeature();
                sdNonLinearCrop = new SliderFeature();
            }
            /// <summary>
            /// Fills each field from the matching feature's Clone. A null vs returns early and
            /// leaves all four fields null.
            /// </summary>
            public videoScaling(videoScaling vs)
            {
                if (vs == null) return;
                this.cbNLAS = (CheckBoxFeature)vs.cbNLAS.Clone();
                this.sdVerticalCrop = (SliderFeature)vs.sdVerticalCrop.Clone();
                this.sdHLinearRegion = (SliderFeature)vs.sdHLinearRegion.Clone();
                this.sdNonLinearCrop = (SliderFeature)vs.sdNonLinearCrop.Clone();
            }
            /// <summary>
            /// Delegates to the copy constructor. Callers cast the object result back to
            /// videoScaling.
            /// </summary>
            public object Clone()
            {
                return new videoScaling(this);
            }
        }
		/// <summary>
		/// Gives names to the two noise reduction type values that the methods compare as plain
		/// numbers: LUMA is 0 and LUMAAndChroma is 1.
		/// </summary>
		public enum DeNoiseType
		{
			LUMA = 0,
			LUMAAndChroma
		}
        /// <summary>
        /// Holds a checkbox and a uint level for gamut compression and for gamut expansion, plus
        /// the device default for each level.
        /// </summary>
        public class videoGamut : ICloneable
        {
            public CheckBoxFeature cbGamutCompression;
            public CheckBoxFeature cbGamutExpansion;

            public uint uiGamutCompressionVal;
            public uint uiGamutCompressionDefVal;
            public uint uiGamutExpansionVal;
            public uint uiGamutExpansionDefVal;

            /// <summary>
            /// Only the two checkboxes are allocated. All four uint level fields start at zero
            /// until a Get method fills them.
            /// </summary>
            public videoGamut()
            {
                cbGamutCompression = new CheckBoxFeature();
                cbGamutExpansion = new CheckBoxFeature();
            }
            /// <summary>
            /// Fills both checkboxes from their Clone results and copies the two current levels.
            /// With a null vc it returns early, leaving both checkboxes null and every level at
            /// zero.
            /// </summary>
            public videoGamut(videoGamut vc)
            {
                if (vc == null) return;
                this.cbGamutCompression = (CheckBoxFeature)vc.cbGamutCompression.Clone();
                this.cbGamutExpansion = (CheckBoxFeature)vc.cbGamutExpansion.Clone();
                this.uiGamutCompressionVal = vc.uiGamutCompressionVal;
                this.uiGamutExpansionVal = vc.uiGamutExpansionVal;
            }
            /// <summary>
            /// Delegates to the copy constructor. Callers cast the object result back to
            /// videoGamut.
            /// </summary>
            public object Clone()
            {
                return new videoGamut(this);
            }
        }

		/// <summary>
		/// Loads all four groups from one device call by setting every section's bProcess flag.
		/// Returns true when ErrorInfo.ErrorOccured is zero. Otherwise it returns whatever
		/// GetDeviceData returned, and false when no device instance exists.
		/// </summary>
		public bool GetAllMediaInfo()
		{
			// Stays false if GetDevInstance yields null, because nothing else assigns it on that
			// path.
			bool bRet = false;

			// The device instance is looked up again on every call rather than kept in a field.
			IgfxDev ig = IgfxDev.GetDevInstance();
			if(ig!=null) 
			{
				//Call function 
				Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();
				// bProcess marks which sections the request covers. Setting all four makes the
				// returned structure carry color, quality, scaling and gamut together.
				tCMediaInfo.Color.bProcess = 1;
				tCMediaInfo.Quality.bProcess = 1;
				tCMediaInfo.Scaling.bProcess = 1;
				tCMediaInfo.Gamut.bProcess = 1;
				// Boxing lets GetDeviceData take the structure by ref and hand back a filled
				// object. The next lines cast that object back before reading it.
				object setObj = (object)tCMediaInfo;
				bRet = ig.GetDeviceData(Utils.MediaInfo, ref setObj);
				tCMediaInfo = (Utils.CUI_MEDIA_INFO)setObj;
                // Values are copied only when ErrorOccured is exactly zero. Any other code leaves
                // every member group as it was, and the return value stays as GetDeviceData
                // reported.
                if (tCMediaInfo.ErrorInfo.ErrorOccured == 0)
                {
                    //Update Color Data .
                    cColor.cbVideoColor.bEnabled = ((int)tCMediaInfo.Color.bEnableAlways == 1);
                    // Each device number is printed to text and parsed back to a double, both in
                    // the current culture, so the double takes the printed decimal form. For a
                    // float 0.1 this yields 0.1 rather than the exact widened value of about
                    // 0.10000000149.
                    cColor.sdHue.fValue = Convert.ToDouble(tCMediaInfo.Color.Hue.fValue.ToString());
                    cColor.sdBrightness.fValue = Convert.ToDouble(tCMediaInfo.Color.Brightness.fValue.ToString());
                    cColor.sdSaturation.fValue = Convert.ToDouble(tCMediaInfo.Color.Saturation.fValue.ToString());
                    cColor.sdContrast.fValue = Convert.ToDouble(tCMediaInfo.Color.Contrast.fValue.ToString());

                    // Checkbox states count as true only when the device value is exactly 1. Zero,
                    // 2 or any other value reads as false.
                    cColor.cbVideoColor.bDefault = ((int)tCMediaInfo.Color.bEnableAlwaysDef == 1);
                    cColor.sdHue.fDefault = Convert.ToDouble(tCMediaInfo.Color.Hue.fDefault.ToString());
                    cColor.sdSaturation.fDefault = Convert.ToDouble(tCMediaInfo.Color.Saturation.fDefault.ToString());
                    cColor.sdContrast.fDefault = Convert.ToDouble(tCMediaInfo.Color.Contrast.fDefault.ToString());
                    cColor.sdBrightness.fDefault = Convert.ToDouble(tCMediaInfo.Color.Brightness.fDefault.ToString());

                    // Here the hue, saturation, contrast and brightness steps come from the
                    // device's fStep. GetMediaProcAmpInfo instead derives them from the range.
                    cColor.sdHue.fMin = Convert.ToDouble(tCMediaInfo.Color.Hue.fMin.ToString());
                    cColor.sdHue.fMax = Convert.ToDouble(tCMediaInfo.Color.Hue.fMax.ToString());
                    cColor.sdHue.fStep = Convert.ToDouble(tCMediaInfo.Color.Hue.fStep.ToString());

                    cColor.sdSaturation.fMin = Convert.ToDouble(tCMediaInfo.Color.Saturation.fMin.ToString());
                    cColor.sdSaturation.fMax = Convert.ToDouble(tCMediaInfo.Color.Saturation.fMax.ToString());
                    cColor.sdSaturation.fStep = Convert.ToDouble(tCMediaInfo.Color.Saturation.fStep.ToString());

                    cColor.sdContrast.fMin = Convert.ToDouble(tCMediaInfo.Color.Contrast.fMin.ToString());
                    cColor.sdContrast.fMax = Convert.ToDouble(tCMediaInfo.Color.Contrast.fMax.ToString());
                    cColor.sdContrast.fStep = Convert.ToDouble(tCMediaInfo.Color.Contrast.fStep.ToString());

                    cColor.sdBrightness.fMin = Convert.ToDouble(tCMediaInfo.Color.Brightness.fMin.ToString());
                    cColor.sdBrightness.fMax = Convert.ToDouble(tCMediaInfo.Color.Brightness.fMax.ToString());
                    cColor.sdBrightness.fStep = Convert.ToDouble(tCMediaInfo.Color.Brightness.fStep.ToString());

                    // The total color correction switch and its six slider values are read the
                    // same way, with each number going through the text round trip.
                    cColor.cbTotalColorCorrection.bEnabled = ((int)tCMediaInfo.Color.bTotalColorCorrection == 1);
                    cColor.sdRed.fValue = Convert.ToDouble(tCMediaInfo.Color.Red.fValue.ToString());
                    cColor.sdGreen.fValue = Convert.ToDouble(tCMediaInfo.Color.Green.fValue.ToString());
                    cColor.sdBlue.fValue = Convert.ToDouble(tCMediaInfo.Color.Blue.fValue.ToString());
                    cColor.sdYellow.fValue = Convert.ToDouble(tCMediaInfo.Color.Yellow.fValue.ToString());
                    cColor.sdCyan.fValue = Convert.ToDouble(tCMediaInfo.Color.Cyan.fValue.ToString());
                    cColor.sdMagenta.fValue = Convert.ToDouble(tCMediaInfo.Color.Magenta.fValue.ToString());

                    // Defaults for the six correction sliders, read with the same text round trip
                    // as their values.
                    cColor.cbTotalColorCorrection.bDefault = ((int)tCMediaInfo.Color.bTotalColorCorrectionDef == 1);
                    cColor.sdRed.fDefault = Convert.ToDouble(tCMediaInfo.Color.Red.fDefault.ToString());
                    cColor.sdGreen.fDefault = Convert.ToDouble(tCMediaInfo.Color.Green.fDefault.ToString());
                    cColor.sdBlue.fDefault = Convert.ToDouble(tCMediaInfo.Color.Blue.fDefault.ToString());
                    cColor.sdYellow.fDefault = Convert.ToDouble(tCMediaInfo.Color.Yellow.fDefault.ToString());
                    cColor.sdCyan.fDefault = Convert.ToDouble(tCMediaInfo.Color.Cyan.fDefault.ToString());
                    cColor.sdMagenta.fDefault = Convert.ToDouble(tCMediaInfo.Color.Magenta.fDefault.ToString());

                    // The range and step for each of the six correction sliders come straight from
                    // the device in both color-reading methods.
                    cColor.sdRed.fMin = Convert.ToDouble(tCMediaInfo.Color.Red.fMin.ToString());
                    cColor.sdRed.fMax = Convert.ToDouble(tCMediaInfo.Color.Red.fMax.ToString());
                    cColor.sdRed.fStep = Convert.ToDouble(tCMediaInfo.Color.Red.fStep.ToString());

                    cColor.sdGreen.fMin = Convert.ToDouble(tCMediaInfo.Color.Green.fMin.ToString());
                    cColor.sdGreen.fMax = Convert.ToDouble(tCMediaInfo.Color.Green.fMax.ToString());
                    cColor.sdGreen.fStep = Convert.ToDouble(tCMediaInfo.Color.Green.fStep.ToString());

                    cColor.sdBlue.fMin = Convert.ToDouble(tCMediaInfo.Color.Blue.fMin.ToString());
                    cColor.sdBlue.fMax = Convert.ToDouble(tCMediaInfo.Color.Blue.fMax.ToString());
                    cColor.sdBlue.fStep = Convert.ToDouble(tCMediaInfo.Color.Blue.fStep.ToString());

                    cColor.sdYellow.fMin = Convert.ToDouble(tCMediaInfo.Color.Yellow.fMin.ToString());
                    cColor.sdYellow.fMax = Convert.ToDouble(tCMediaInfo.Color.Yellow.fMax.ToString());
                    cColor.sdYellow.fStep = Convert.ToDouble(tCMediaInfo.Color.Yellow.fStep.ToString());

                    cColor.sdCyan.fMin = Convert.ToDouble(tCMediaInfo.Color.Cyan.fMin.ToString());
                    cColor.sdCyan.fMax = Convert.ToDouble(tCMediaInfo.Color.Cyan.fMax.ToString());
                    cColor.sdCyan.fStep = Convert.ToDouble(tCMediaInfo.Color.Cyan.fStep.ToString());

                    cColor.sdMagenta.fMin = Convert.ToDouble(tCMediaInfo.Color.Magenta.fMin.ToString());
                    cColor.sdMagenta.fMax = Convert.ToDouble(tCMediaInfo.Color.Magenta.fMax.ToString());
                    cColor.sdMagenta.fStep = Convert.ToDouble(tCMediaInfo.Color.Magenta.fStep.ToString());

                    //Update Quality Data .
                    cQuality.cbFilmModeDetection.bEnabled = ((int)tCMediaInfo.Quality.bFilmModeDetection == 1);
                    // The film mode detection default comes from bEnableFMDDef, paired with the
                    // bFilmModeDetection flag read just above.
                    cQuality.cbFilmModeDetection.bDefault = ((int)tCMediaInfo.Quality.bEnableFMDDef == 1);
                    cQuality.cbNoiseReduction.bEnabled = ((int)tCMediaInfo.Quality.bEnableNoiseReduction == 1);
                    cQuality.cbNoiseReduction.bDefault = ((int)tCMediaInfo.Quality.bEnableNoiseReductionDef == 1);
                    cQuality.cbDenoiseAutoDetect.bEnabled = ((int)tCMediaInfo.Quality.bEnableDenoiseAutoDetect == 1);
                    cQuality.cbDenoiseAutoDetect.bDefault = ((int)tCMediaInfo.Quality.bEnableDenoiseAutoDetectDef == 1);
                    // Both the current type and its default are stored. The current type then
                    // decides which denoise slider value gets refreshed.
                    cQuality.uiNoiseReductionType = tCMediaInfo.Quality.uiNoiseReductionType;
                    cQuality.uiNoiseReductionTypeDef = tCMediaInfo.Quality.uiNoiseReductionTypeDef;
                    // Only the slider matching the type gets a new value. Type 0 refreshes
                    // sdDenoiseLuma, type 1 refreshes sdDenoiseLumaAndChroma, and the other slider
                    // keeps its earlier value. A type such as 2 refreshes neither.
                    if (tCMediaInfo.Quality.uiNoiseReductionType == 0)
                    {
                        cQuality.sdDenoiseLuma.fValue = tCMediaInfo.Quality.DenoiseLuma.fValue;
                    }
                    else if (tCMediaInfo.Quality.uiNoiseReductionType == 1)
                    {
                        cQuality.sdDenoiseLumaAndChroma.fValue = tCMediaInfo.Quality.DenoiseLumaAndChroma.fValue;
                    }
                    // Defaults and ranges are copied for both denoise sliders whatever the type,
                    // so both always carry the device's current bounds.
                    cQuality.sdDenoiseLuma.fDefault = tCMediaInfo.Quality.DenoiseLuma.fDefault;
                    cQuality.sdDenoiseLumaAndChroma.fDefault = tCMediaInfo.Quality.DenoiseLumaAndChroma.fDefault;

                    cQuality.sdDenoiseLuma.fMin = tCMediaInfo.Quality.DenoiseLuma.fMin;
                    cQuality.sdDenoiseLuma.fMax = tCMediaInfo.Quality.DenoiseLuma.fMax;
                    // Quality slider steps are fixed at 1 rather than taken from the device.
                    cQuality.sdDenoiseLuma.fStep = 1;
                    cQuality.sdDenoiseLumaAndChroma.fMin = tCMediaInfo.Quality.DenoiseLumaAndChroma.fMin;
                    cQuality.sdDenoiseLumaAndChroma.fMax = tCMediaInfo.Quality.DenoiseLumaAndChroma.fMax;
                    cQuality.sdDenoiseLumaAndChroma.fStep = 1;

                    cQuality.cbSharpness.bEnabled = ((int)tCMediaInfo.Quality.bEnableSharpness == 1);
                    cQuality.cbSharpness.bDefault = ((int)tCMediaInfo.Quality.bEnableSharpnessDef == 1);
                    cQuality.cbOptimalSharpness.bEnabled = ((int)tCMediaInfo.Quality.bOptimalSharpness == 1);
                    cQuality.cbOptimalSharpness.bDefault = ((int)tCMediaInfo.Quality.bOptimalSharpnessDef == 1);
                    // Sharpness and skin tone values are assigned directly, without the text round
                    // trip used for the color numbers.
                    cQuality.sdSharpness.fValue = tCMediaInfo.Quality.Sharpness.fValue;
                    cQuality.sdSharpness.fDefault = tCMediaInfo.Quality.Sharpness.fDefault;
                    cQuality.sdSharpness.fMin = tCMediaInfo.Quality.Sharpness.fMin;
                    cQuality.sdSharpness.fMax = tCMediaInfo.Quality.Sharpness.fMax;
                    cQuality.sdSharpness.fStep = 1;
                    cQuality.cbSkinToneEnhancement.bEnabled = ((int)tCMediaInfo.Quality.bSkinToneEnhancement == 1);
                    cQuality.cbSkinToneEnhancement.bDefault = ((int)tCMediaInfo.Quality.bSkinToneEnhancementDef == 1);
                    // Unlike GetMediaQualityInfo, this method also sets the skin tone step to 1.
                    cQuality.sdSkinTone.fDefault = tCMediaInfo.Quality.SkinTone.fDefault;
                    cQuality.sdSkinTone.fMin = tCMediaInfo.Quality.SkinTone.fMin;
                    cQuality.sdSkinTone.fMax = tCMediaInfo.Quality.SkinTone.fMax;
                    cQuality.sdSkinTone.fValue = tCMediaInfo.Quality.SkinTone.fValue;
                    cQuality.sdSkinTone.fStep = 1;
                    // Auto contrast enhancement and image stabilization carry only on/off states
                    // and defaults, with no slider.
                    cQuality.cbAutoContrastEnhancement.bEnabled = ((int)tCMediaInfo.Quality.bAutoContrastEnhancement == 1);
                    cQuality.cbAutoContrastEnhancement.bDefault = ((int)tCMediaInfo.Quality.bAutoContrastEnhancementDef == 1);
                    cQuality.cbImageStabilization.bEnabled = ((int)tCMediaInfo.Quality.bImageStabilization == 1);
                    cQuality.cbImageStabilization.bDefault = ((int)tCMediaInfo.Quality.bImageStabilizationDef == 1);


                    //Update Scaling Data .
                    cScaling.sdHLinearRegion.fValue = tCMediaInfo.Scaling.HLinearRegion.fValue;
                    // Scaling values are stored as the device reports them, without the ×100 that
                    // GetMediaScalingInfo applies. A device value of 0.25 stays 0.25 here but
                    // becomes 25 there.
                    cScaling.sdNonLinearCrop.fValue = tCMediaInfo.Scaling.NonLinearCrop.fValue;
                    cScaling.sdVerticalCrop.fValue = tCMediaInfo.Scaling.VerticalCrop.fValue;

                    // The NLAS switch state and default use the same exact-1 test as every other
                    // checkbox.
                    cScaling.cbNLAS.bEnabled = ((int)tCMediaInfo.Scaling.bEnableNLAS == 1);
                    cScaling.cbNLAS.bDefault = ((int)tCMediaInfo.Scaling.bEnableNLASDef == 1);
                    // Defaults are copied directly, while the ranges below go through the text
                    // round trip.
                    cScaling.sdVerticalCrop.fDefault = tCMediaInfo.Scaling.VerticalCrop.fDefault;
                    cScaling.sdHLinearRegion.fDefault = tCMediaInfo.Scaling.HLinearRegion.fDefault;
                    cScaling.sdNonLinearCrop.fDefault = tCMediaInfo.Scaling.NonLinearCrop.fDefault;
                    // Each step is fixed at 1. Since values here stay in device units, a range of
                    // 0 to 1 has only its two ends on whole steps.
                    cScaling.sdVerticalCrop.fMin = Convert.ToDouble(tCMediaInfo.Scaling.VerticalCrop.fMin.ToString());
                    cScaling.sdVerticalCrop.fMax = Convert.ToDouble(tCMediaInfo.Scaling.VerticalCrop.fMax.ToString());
                    cScaling.sdVerticalCrop.fStep = 1;
                    cScaling.sdHLinearRegion.fMin = Convert.ToDouble(tCMediaInfo.Scaling.HLinearRegion.fMin.ToString());
                    cScaling.sdHLinearRegion.fMax = Convert.ToDouble(tCMediaInfo.Scaling.HLinearRegion.fMax.ToString());
                    cScaling.sdHLinearRegion.fStep = 1;
                    cScaling.sdNonLinearCrop.fMin = Convert.ToDouble(tCMediaInfo.Scaling.NonLinearCrop.fMin.ToString());
                    cScaling.sdNonLinearCrop.fMax = Convert.ToDouble(tCMediaInfo.Scaling.NonLinearCrop.fMax.ToString());
                    cScaling.sdNonLinearCrop.fStep = 1;

                    //Update Gamut Data.
                    cGamut.cbGamutCompression.bEnabled = ((int)tCMediaInfo.Gamut.bGamutCompression == 1);
                    // Gamut on/off states use the exact-1 test. The levels below are copied as
                    // unsigned integers with no conversion.
                    cGamut.cbGamutExpansion.bEnabled = ((int)tCMediaInfo.Gamut.bGamutExpansion == 1);
                    cGamut.cbGamutCompression.bDefault = ((int)tCMediaInfo.Gamut.bGamutCompressionDef == 1);
                    cGamut.cbGamutExpansion.bDefault = ((int)tCMediaInfo.Gamut.bGamutExpansionDef == 1);
                    // Device defaults for both levels are stored separately from the current
                    // levels, which the next lines read.
                    cGamut.uiGamutCompressionDefVal = tCMediaInfo.Gamut.uiGamutCompressionDef;
                    cGamut.uiGamutExpansionDefVal = tCMediaInfo.Gamut.uiGamutExpansionDef;
                    cGamut.uiGamutCompressionVal = tCMediaInfo.Gamut.uiGamutCompression;
                    cGamut.uiGamutExpansionVal = tCMediaInfo.Gamut.uiGamutExpansion;
                    // Reached only when ErrorOccured is zero, and it overrides any false result
                    // from GetDeviceData.
                    bRet = true;
                }
			}
			// Returns false without a device, true after a successful copy, and otherwise
			// GetDeviceData's own result.
			return bRet;
		}

		/// <summary>
		/// Loads only the color group by setting just Color.bProcess. The quality, scaling and
		/// gamut groups keep their earlier contents. The return value follows the same rules as
		/// GetAllMediaInfo.
		/// </summary>
		public bool GetMediaProcAmpInfo()
		{
			bool bRet = false;

			IgfxDev ig = IgfxDev.GetDevInstance();
			if(ig!=null) 
			{
				//Call function 
				Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();
				// Only the color section is requested. The other sections of the returned
				// structure are not read here.
				tCMediaInfo.Color.bProcess = 1;

				object setObj = (object)tCMediaInfo;
				bRet = ig.GetDeviceData(Utils.MediaInfo, ref setObj);
				tCMediaInfo = (Utils.CUI_MEDIA_INFO)setObj;
                // Nothing is copied unless ErrorOccured is zero.
                if (tCMediaInfo.ErrorInfo.ErrorOccured == 0)
                {
                    //Update Color Data .
                    cColor.cbVideoColor.bEnabled = ((int)tCMediaInfo.Color.bEnableAlways == 1);
                    // The four main values, defaults and ranges are widened directly here, not
                    // through text as in GetAllMediaInfo. A float 0.1 therefore lands as about
                    // 0.10000000149 instead of 0.1.
                    cColor.sdHue.fValue = tCMediaInfo.Color.Hue.fValue;
                    cColor.sdBrightness.fValue = tCMediaInfo.Color.Brightness.fValue;
                    cColor.sdSaturation.fValue = tCMediaInfo.Color.Saturation.fValue;
                    cColor.sdContrast.fValue = tCMediaInfo.Color.Contrast.fValue;

                    cColor.cbVideoColor.bDefault = ((int)tCMediaInfo.Color.bEnableAlwaysDef == 1);
                    cColor.sdHue.fDefault = tCMediaInfo.Color.Hue.fDefault;
                    cColor.sdSaturation.fDefault = tCMediaInfo.Color.Saturation.fDefault;
                    cColor.sdContrast.fDefault = tCMediaInfo.Color.Contrast.fDefault;
                    cColor.sdBrightness.fDefault = tCMediaInfo.Color.Brightness.fDefault;

                    cColor.sdHue.fMin = tCMediaInfo.Color.Hue.fMin;
                    cColor.sdHue.fMax = tCMediaInfo.Color.Hue.fMax;
                    // The step is the full span of the range instead of the device fStep. A
                    // minimum of 0 and maximum of 100 give a step of 100, and -50 to 50 also gives
                    // 100.
                    cColor.sdHue.fStep = cColor.sdHue.fMax - cColor.sdHue.fMin;
                    cColor.sdSaturation.fMin = tCMediaInfo.Color.Saturation.fMin;
                    cColor.sdSaturation.fMax = tCMediaInfo.Color.Saturation.fMax;
                    cColor.sdSaturation.fStep = cColor.sdSaturation.fMax - cColor.sdSaturation.fMin;

                    cColor.sdContrast.fMin = tCMediaInfo.Color.Contrast.fMin;
                    cColor.sdContrast.fMax = tCMediaInfo.Color.Contrast.fMax;
                    cColor.sdContrast.fStep = cColor.sdContrast.fMax - cColor.sdContrast.fMin;

                    cColor.sdBrightness.fMin = tCMediaInfo.Color.Brightness.fMin;
                    cColor.sdBrightness.fMax = tCMediaInfo.Color.Brightness.fMax;
                    cColor.sdBrightness.fStep = cColor.sdBrightness.fMax - cColor.sdBrightness.fMin;

                    cColor.cbTotalColorCorrection.bEnabled = ((int)tCMediaInfo.Color.bTotalColorCorrection == 1);
                    // The six correction sliders are read exactly as in GetAllMediaInfo: values,
                    // defaults, ranges and the device's own step all go through the text round
                    // trip.
                    cColor.sdRed.fValue = Convert.ToDouble(tCMediaInfo.Color.Red.fValue.ToString());
                    cColor.sdGreen.fValue = Convert.ToDouble(tCMediaInfo.Color.Green.fValue.ToString());
                    cColor.sdBlue.fValue = Convert.ToDouble(tCMediaInfo.Color.Blue.fValue.ToString());
                    cColor.sdYellow.fValue = Convert.ToDouble(tCMediaInfo.Color.Yellow.fValue.ToString());
                    cColor.sdCyan.fValue = Convert.ToDouble(tCMediaInfo.Color.Cyan.fValue.ToString());
                    cColor.sdMagenta.fValue = Convert.ToDouble(tCMediaInfo.Color.Magenta.fValue.ToString());

                    cColor.cbTotalColorCorrection.bDefault = ((int)tCMediaInfo.Color.bTotalColorCorrectionDef == 1);
                    cColor.sdRed.fDefault = Convert.ToDouble(tCMediaInfo.Color.Red.fDefault.ToString());
                    cColor.sdGreen.fDefault = Convert.ToDouble(tCMediaInfo.Color.Green.fDefault.ToString());
                    cColor.sdBlue.fDefault = Convert.ToDouble(tCMediaInfo.Color.Blue.fDefault.ToString());
                    cColor.sdYellow.fDefault = Convert.ToDouble(tCMediaInfo.Color.Yellow.fDefault.ToString());
                    cColor.sdCyan.fDefault = Convert.ToDouble(tCMediaInfo.Color.Cyan.fDefault.ToString());
                    cColor.sdMagenta.fDefault = Convert.ToDouble(tCMediaInfo.Color.Magenta.fDefault.ToString());
                    cColor.sdRed.fMin = Convert.ToDouble(tCMediaInfo.Color.Red.fMin.ToString());
                    cColor.sdRed.fMax = Convert.ToDouble(tCMediaInfo.Color.Red.fMax.ToString());
                    cColor.sdRed.fStep = Convert.ToDouble(tCMediaInfo.Color.Red.fStep.ToString());
                    cColor.sdGreen.fMin = Convert.ToDouble(tCMediaInfo.Color.Green.fMin.ToString());
                    cColor.sdGreen.fMax = Convert.ToDouble(tCMediaInfo.Color.Green.fMax.ToString());
                    cColor.sdGreen.fStep = Convert.ToDouble(tCMediaInfo.Color.Green.fStep.ToString());
                    cColor.sdBlue.fMin = Convert.ToDouble(tCMediaInfo.Color.Blue.fMin.ToString());
                    cColor.sdBlue.fMax = Convert.ToDouble(tCMediaInfo.Color.Blue.fMax.ToString());
                    cColor.sdBlue.fStep = Convert.ToDouble(tCMediaInfo.Color.Blue.fStep.ToString());
                    cColor.sdYellow.fMin = Convert.ToDouble(tCMediaInfo.Color.Yellow.fMin.ToString());
                    cColor.sdYellow.fMax = Convert.ToDouble(tCMediaInfo.Color.Yellow.fMax.ToString());
                    cColor.sdYellow.fStep = Convert.ToDouble(tCMediaInfo.Color.Yellow.fStep.ToString());
                    cColor.sdCyan.fMin = Convert.ToDouble(tCMediaInfo.Color.Cyan.fMin.ToString());
                    cColor.sdCyan.fMax = Convert.ToDouble(tCMediaInfo.Color.Cyan.fMax.ToString());
                    cColor.sdCyan.fStep = Convert.ToDouble(tCMediaInfo.Color.Cyan.fStep.ToString());
                    cColor.sdMagenta.fMin = Convert.ToDouble(tCMediaInfo.Color.Magenta.fMin.ToString());
                    cColor.sdMagenta.fMax = Convert.ToDouble(tCMediaInfo.Color.Magenta.fMax.ToString());
                    cColor.sdMagenta.fStep = Convert.ToDouble(tCMediaInfo.Color.Magenta.fStep.ToString());
                    // Marks success only after the whole color group has been refreshed.
                    bRet = true;
                }
			}
			return bRet;
		}

		/// <summary>
		/// Sends the two color switches and the ten color slider values in one PutDeviceData call.
		/// Defaults, ranges and steps are not written. Returns PutDeviceData's result without
		/// checking ErrorInfo, or false when no device instance exists.
		/// </summary>
		public bool SetMediaProcAmpInfo()
		{
			bool bRet = false;

			IgfxDev ig = IgfxDev.GetDevInstance();
			if(ig!=null) 
			{
				//Call function 
				Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();

				//Update Color Data .
				tCMediaInfo.Color.bEnableAlways = (cColor.cbVideoColor.bEnabled)?1:0;
				// Each double slider value is narrowed to float on the way out, so precision
				// beyond float is dropped.
				tCMediaInfo.Color.Hue.fValue = (float)cColor.sdHue.fValue;            
				tCMediaInfo.Color.Saturation.fValue = (float)cColor.sdSaturation.fValue;
				tCMediaInfo.Color.Contrast.fValue = (float)cColor.sdContrast.fValue;
				tCMediaInfo.Color.Brightness.fValue = (float)cColor.sdBrightness.fValue;
				// Switches go out as 1 or 0, which matches the exact-1 test the Get methods use
				// when reading them back.
				tCMediaInfo.Color.bTotalColorCorrection = (cColor.cbTotalColorCorrection.bEnabled)?1:0;

				tCMediaInfo.Color.Red.fValue = (float)cColor.sdRed.fValue;            
				tCMediaInfo.Color.Green.fValue = (float)cColor.sdGreen.fValue;
				tCMediaInfo.Color.Blue.fValue = (float)cColor.sdBlue.fValue;
				tCMediaInfo.Color.Yellow.fValue = (float)cColor.sdYellow.fValue;
				tCMediaInfo.Color.Cyan.fValue = (float)cColor.sdCyan.fValue;
				tCMediaInfo.Color.Magenta.fValue = (float)cColor.sdMagenta.fValue;
				// Only the color section is flagged. Quality, scaling and gamut stay as the
				// freshly constructed structure holds them.
				tCMediaInfo.Color.bProcess = 1;
				object setObj = (object)tCMediaInfo;
				// setObj is passed by ref but is not read back afterwards. Only the returned bool
				// reports the outcome.
				bRet = ig.PutDeviceData(Utils.MediaInfo, ref setObj);
			}
			return bRet;
		}

		/// <summary>
		/// Loads only the quality group by setting Quality.bProcess. Unlike GetAllMediaInfo, it
		/// refreshes both denoise slider values whatever the type, and it leaves sdSkinTone.fStep
		/// unchanged.
		/// </summary>
		public bool GetMediaQualityInfo()
		{
			bool bRet = false;

			IgfxDev ig = IgfxDev.GetDevInstance();
			if(ig!=null) 
			{
				//Call function 
				Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();
				// Only the quality section is requested from the device.
				tCMediaInfo.Quality.bProcess = 1;

				object setObj = (object)tCMediaInfo;
				bRet = ig.GetDeviceData(Utils.MediaInfo, ref setObj);
				tCMediaInfo = (Utils.CUI_MEDIA_INFO)setObj;
                // A nonzero ErrorOccured leaves cQuality untouched.
                if (tCMediaInfo.ErrorInfo.ErrorOccured == 0)
                {
                    //Update Quality Data .
                    cQuality.cbFilmModeDetection.bEnabled = ((int)tCMediaInfo.Quality.bFilmModeDetection == 1);
                    cQuality.cbFilmModeDetection.bDefault = ((int)tCMediaInfo.Quality.bEnableFMDDef == 1);
                    cQuality.cbNoiseReduction.bEnabled = ((int)tCMediaInfo.Quality.bEnableNoiseReduction == 1);
                    cQuality.cbNoiseReduction.bDefault = ((int)tCMediaInfo.Quality.bEnableNoiseReductionDef == 1);
                    cQuality.cbDenoiseAutoDetect.bEnabled = ((int)tCMediaInfo.Quality.bEnableDenoiseAutoDetect == 1);
                    cQuality.cbDenoiseAutoDetect.bDefault = ((int)tCMediaInfo.Quality.bEnableDenoiseAutoDetectDef == 1);
                    // The type and its default are stored, but here they do not restrict which
                    // denoise value is copied.
                    cQuality.uiNoiseReductionType = tCMediaInfo.Quality.uiNoiseReductionType;
                    cQuality.uiNoiseReductionTypeDef = tCMediaInfo.Quality.uiNoiseReductionTypeDef;
                    // Both denoise values are taken from the device regardless of
                    // uiNoiseReductionType.
                    cQuality.sdDenoiseLuma.fValue = tCMediaInfo.Quality.DenoiseLuma.fValue;
                    cQuality.sdDenoiseLumaAndChroma.fValue = tCMediaInfo.Quality.DenoiseLumaAndChroma.fValue;

                    cQuality.sdDenoiseLuma.fDefault = tCMediaInfo.Quality.DenoiseLuma.fDefault;
                    cQuality.sdDenoiseLumaAndChroma.fDefault = tCMediaInfo.Quality.DenoiseLumaAndChroma.fDefault;

                    cQuality.sdDenoiseLuma.fMin = tCMediaInfo.Quality.DenoiseLuma.fMin;
                    cQuality.sdDenoiseLuma.fMax = tCMediaInfo.Quality.DenoiseLuma.fMax;
                    // Denoise steps are fixed at 1 rather than read from the device.
                    cQuality.sdDenoiseLuma.fStep = 1;

                    cQuality.sdDenoiseLumaAndChroma.fMin = tCMediaInfo.Quality.DenoiseLumaAndChroma.fMin;
                    cQuality.sdDenoiseLumaAndChroma.fMax = tCMediaInfo.Quality.DenoiseLumaAndChroma.fMax;
                    cQuality.sdDenoiseLumaAndChroma.fStep = 1;

                    // Sharpness and optimal sharpness each carry an on/off state and a default,
                    // tested for an exact 1.
                    cQuality.cbSharpness.bEnabled = ((int)tCMediaInfo.Quality.bEnableSharpness == 1);
                    cQuality.cbSharpness.bDefault = ((int)tCMediaInfo.Quality.bEnableSharpnessDef == 1);
                    cQuality.cbOptimalSharpness.bEnabled = ((int)tCMediaInfo.Quality.bOptimalSharpness == 1);
                    cQuality.cbOptimalSharpness.bDefault = ((int)tCMediaInfo.Quality.bOptimalSharpnessDef == 1);

                    cQuality.sdSharpness.fValue = tCMediaInfo.Quality.Sharpness.fValue;
                    cQuality.sdSharpness.fDefault = tCMediaInfo.Quality.Sharpness.fDefault;
                    cQuality.sdSharpness.fMin = tCMediaInfo.Quality.Sharpness.fMin;
                    cQuality.sdSharpness.fMax = tCMediaInfo.Quality.Sharpness.fMax;
                    // The sharpness step is also fixed at 1.
                    cQuality.sdSharpness.fStep = 1;

                    cQuality.cbSkinToneEnhancement.bEnabled = ((int)tCMediaInfo.Quality.bSkinToneEnhancement == 1);
                    cQuality.cbSkinToneEnhancement.bDefault = ((int)tCMediaInfo.Quality.bSkinToneEnhancementDef == 1);
                    // Skin tone range, default and value are copied, but its step is not set here.
                    // It keeps whatever an earlier call or the constructor left.
                    cQuality.sdSkinTone.fMin = tCMediaInfo.Quality.SkinTone.fMin;
                    cQuality.sdSkinTone.fMax = tCMediaInfo.Quality.SkinTone.fMax;
                    cQuality.sdSkinTone.fDefault = tCMediaInfo.Quality.SkinTone.fDefault;
                    cQuality.sdSkinTone.fValue = tCMediaInfo.Quality.SkinTone.fValue;

                    // Auto contrast enhancement and image stabilization have only switch states
                    // and defaults.
                    cQuality.cbAutoContrastEnhancement.bEnabled = ((int)tCMediaInfo.Quality.bAutoContrastEnhancement == 1);
                    cQuality.cbAutoContrastEnhancement.bDefault = ((int)tCMediaInfo.Quality.bAutoContrastEnhancementDef == 1);
                    cQuality.cbImageStabilization.bEnabled = ((int)tCMediaInfo.Quality.bImageStabilization == 1);
                    cQuality.cbImageStabilization.bDefault = ((int)tCMediaInfo.Quality.bImageStabilizationDef == 1);
                    // Set only after every quality field has been copied.
                    bRet = true;
                }
			}
			return bRet;
		}

		/// <summary>
		/// Sends the quality switches, the noise reduction type and the slider values in one
		/// PutDeviceData call, with only Quality.bProcess set. Returns PutDeviceData's result, or
		/// false without a device.
		/// </summary>
		public bool SetMediaQualityInfo()
		{
			bool bRet = false;

			IgfxDev ig = IgfxDev.GetDevInstance();
			if(ig!=null) 
			{
				//Call function 
				Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();
				//Update Quality Data .
				tCMediaInfo.Quality.bFilmModeDetection = (cQuality.cbFilmModeDetection.bEnabled)?1:0;
				// Checkboxes become 1 or 0, which the Get methods read back with their exact-1
				// test.
				tCMediaInfo.Quality.bEnableNoiseReduction = (cQuality.cbNoiseReduction.bEnabled)?1:0;
				tCMediaInfo.Quality.bEnableDenoiseAutoDetect = (cQuality.cbDenoiseAutoDetect.bEnabled)?1:0;
				// The type is sent as is. uiNoiseReductionTypeDef is not sent.
				tCMediaInfo.Quality.uiNoiseReductionType = cQuality.uiNoiseReductionType;
				// The luma value is written for every type. The luma-and-chroma value is added
				// only for type 1, so with type 0 it stays as the new structure left it.
				tCMediaInfo.Quality.DenoiseLuma.fValue = (float)cQuality.sdDenoiseLuma.fValue;
				if (cQuality.uiNoiseReductionType == 1)
				{
					tCMediaInfo.Quality.DenoiseLumaAndChroma.fValue = (float)cQuality.sdDenoiseLumaAndChroma.fValue;
				}
			
				tCMediaInfo.Quality.bEnableSharpness = (cQuality.cbSharpness.bEnabled)?1:0;
				tCMediaInfo.Quality.bOptimalSharpness = (cQuality.cbOptimalSharpness.bEnabled)?1:0;
				// The sharpness value is narrowed from double to float, alongside its two
				// switches.
				tCMediaInfo.Quality.Sharpness.fValue = (float)cQuality.sdSharpness.fValue;
			
				tCMediaInfo.Quality.bSkinToneEnhancement = (cQuality.cbSkinToneEnhancement.bEnabled)?1:0;
				// The skin tone value is sent with its enhancement switch. Its range and default
				// are not written.
				tCMediaInfo.Quality.SkinTone.fValue = (float)cQuality.sdSkinTone.fValue;
			
				tCMediaInfo.Quality.bAutoContrastEnhancement = (cQuality.cbAutoContrastEnhancement.bEnabled)?1:0;
			
				tCMediaInfo.Quality.bImageStabilization = (cQuality.cbImageStabilization.bEnabled)?1:0;
				// Only the quality section is flagged for the device to process.
				tCMediaInfo.Quality.bProcess = 1;
				
				object setObj = (object)tCMediaInfo;
				// The structure is passed by ref, but only the returned bool is used.
				bRet = ig.PutDeviceData(Utils.MediaInfo, ref setObj);
			}
			return bRet;
		}

		/// <summary>
		/// Loads the scaling group and converts it to percent by multiplying values, defaults and
		/// ranges by 100. A device value of 0.25 shows as 25, and a range of 0 to 1 becomes 0 to
		/// 100. SetMediaScalingInfo divides by 100 to undo this.
		/// </summary>
		public bool GetMediaScalingInfo()
		{
			bool bRet = false;

			IgfxDev ig = IgfxDev.GetDevInstance();
			if(ig!=null) 
			{
				//Call function 
				Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();
				tCMediaInfo.Quality.bProcess = 1;

				object setObj = (object)tCMediaInfo;
				bRet = ig.GetDeviceData(Utils.MediaInfo, ref setObj);
				tCMediaInfo = (Utils.CUI_MEDIA_INFO)setObj;
                // Scaling fields are copied only when ErrorOccured is zero.
                if (tCMediaInfo.ErrorInfo.ErrorOccured == 0)
                {
                    //Update Scaling Data .
                    cScaling.sdHLinearRegion.fValue = tCMediaInfo.Scaling.HLinearRegion.fValue * 100.0f;
                    cScaling.sdNonLinearCrop.fValue = tCMediaInfo.Scaling.NonLinearCrop.fValue * 100.0f;
                    cScaling.sdVerticalCrop.fValue = tCMediaInfo.Scaling.VerticalCrop.fValue * 100.0f;

                    // The NLAS switch and its default are not scaled.
                    cScaling.cbNLAS.bEnabled = ((int)tCMediaInfo.Scaling.bEnableNLAS == 1);
                    cScaling.cbNLAS.bDefault = ((int)tCMediaInfo.Scaling.bEnableNLASDef == 1);
                    cScaling.sdVerticalCrop.fDefault = tCMediaInfo.Scaling.VerticalCrop.fDefault * 100.0f;
                    cScaling.sdHLinearRegion.fDefault = tCMediaInfo.Scaling.HLinearRegion.fDefault * 100.0f;
                    cScaling.sdNonLinearCrop.fDefault = tCMediaInfo.Scaling.NonLinearCrop.fDefault*100.0f;

                    cScaling.sdVerticalCrop.fMin = tCMediaInfo.Scaling.VerticalCrop.fMin * 100.0f;
                    cScaling.sdVerticalCrop.fMax = tCMediaInfo.Scaling.VerticalCrop.fMax * 100.0f;
                    // Under the ×100 scale a step of 1 is one percent, which is 0.01 in device
                    // units.
                    cScaling.sdVerticalCrop.fStep = 1;
                    cScaling.sdHLinearRegion.fMin = tCMediaInfo.Scaling.HLinearRegion.fMin * 100.0f;
                    cScaling.sdHLinearRegion.fMax = tCMediaInfo.Scaling.HLinearRegion.fMax * 100.0f;
                    cScaling.sdHLinearRegion.fStep = 1;
                    cScaling.sdNonLinearCrop.fMin = tCMediaInfo.Scaling.NonLinearCrop.fMin * 100.0f;
                    cScaling.sdNonLinearCrop.fMax = tCMediaInfo.Scaling.NonLinearCrop.fMax * 100.0f;
                    cScaling.sdNonLinearCrop.fStep = 1;
                    // Set only after all scaling fields have been converted and stored.
                    bRet = true;
                }
			}
			return bRet;
		}

		/// <summary>
		/// Writes the NLAS switch and the three scaling values after dividing by 100, the inverse
		/// of GetMediaScalingInfo, so a slider at 25 goes out as 0.25. A 0.25 loaded by
		/// GetAllMediaInfo would go out as 0.0025, so this method pairs with GetMediaScalingInfo.
		/// </summary>
		public bool SetMediaScalingInfo()
		{
			bool bRet = false;

			IgfxDev ig = IgfxDev.GetDevInstance();
			if(ig!=null) 
			{
				//Call function 
				Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();
				//Update Scaling Data .
				tCMediaInfo.Scaling.bEnableNLAS = (cScaling.cbNLAS.bEnabled)?1:0;
				// The cast happens before the division, so the value is narrowed to float and then
				// divided as a float.
				tCMediaInfo.Scaling.VerticalCrop.fValue = (float)cScaling.sdVerticalCrop.fValue / 100.0f;
				tCMediaInfo.Scaling.HLinearRegion.fValue = (float)cScaling.sdHLinearRegion.fValue / 100.0f;
				tCMediaInfo.Scaling.NonLinearCrop.fValue = (float)cScaling.sdNonLinearCrop.fValue / 100.0f;
				// Only the scaling section is flagged for processing.
				tCMediaInfo.Scaling.bProcess = 1;
				object setObj = (object)tCMediaInfo;
				// Returns PutDeviceData's result without any ErrorInfo check.
				bRet = ig.PutDeviceData(Utils.MediaInfo, ref setObj);
			}
			return bRet;
		}

        /// <summary>
        /// Loads only the gamut group by setting Gamut.bProcess. It returns true when ErrorOccured
        /// is zero, otherwise GetDeviceData's result, or false without a device.
        /// </summary>
        public bool GetMediaGamutInfo()
        {
            bool bRet = false;

            IgfxDev ig = IgfxDev.GetDevInstance();
            if (ig != null)
            {
                //Call function 
                Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();
                // Only the gamut section is requested.
                tCMediaInfo.Gamut.bProcess = 1;

                object setObj = (object)tCMediaInfo;
                bRet = ig.GetDeviceData(Utils.MediaInfo, ref setObj);
                tCMediaInfo = (Utils.CUI_MEDIA_INFO)setObj;
                // A nonzero error code leaves cGamut as it was.
                if (tCMediaInfo.ErrorInfo.ErrorOccured == 0)
                {
                    //Update Gamut Data .
                    cGamut.cbGamutCompression.bEnabled = ((int)tCMediaInfo.Gamut.bGamutCompression == 1);
                    cGamut.cbGamutExpansion.bEnabled = ((int)tCMediaInfo.Gamut.bGamutExpansion == 1);
                    cGamut.cbGamutCompression.bDefault = ((int)tCMediaInfo.Gamut.bGamutCompressionDef == 1);
                    cGamut.cbGamutExpansion.bDefault = ((int)tCMediaInfo.Gamut.bGamutExpansionDef == 1);
                    // Defaults and current levels are copied as unsigned integers with no scaling
                    // or conversion.
                    cGamut.uiGamutCompressionDefVal = tCMediaInfo.Gamut.uiGamutCompressionDef;
                    cGamut.uiGamutExpansionDefVal = tCMediaInfo.Gamut.uiGamutExpansionDef;
                    cGamut.uiGamutCompressionVal = tCMediaInfo.Gamut.uiGamutCompression;
                    cGamut.uiGamutExpansionVal = tCMediaInfo.Gamut.uiGamutExpansion;
                    // Reached only after all eight gamut fields have been stored.
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Sends both gamut switches and both current levels with only Gamut.bProcess set. The
        /// default levels are not written. Returns PutDeviceData's result, or false without a
        /// device.
        /// </summary>
        public bool SetMediaGamutInfo()
        {
            bool bRet = false;

            IgfxDev ig = IgfxDev.GetDevInstance();
            if (ig != null)
            {
                //Call function 
                Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();
                //Update Gamut Data .
                tCMediaInfo.Gamut.bProcess = 1;
                // Switches go out as 1 or 0. The levels below go out unchanged as uint.
                tCMediaInfo.Gamut.bGamutCompression = cGamut.cbGamutCompression.bEnabled ? 1 : 0;
                tCMediaInfo.Gamut.bGamutExpansion = cGamut.cbGamutExpansion.bEnabled ? 1 : 0;
                tCMediaInfo.Gamut.uiGamutCompression = cGamut.uiGamutCompressionVal;
                tCMediaInfo.Gamut.uiGamutExpansion = cGamut.uiGamutExpansionVal;
                object setObj = (object)tCMediaInfo;
                // The result comes only from PutDeviceData. setObj is not read back.
                bRet = ig.PutDeviceData(Utils.MediaInfo, ref setObj);
            }
            return bRet;
        }

		/// <summary>
		/// Writes all four groups in one PutDeviceData call. It uses the same per-field rules as
		/// the group setters, except that scaling values are not divided by 100 and the denoise
		/// values follow the type. Returns PutDeviceData's result, or false without a device.
		/// </summary>
		public bool SetAllMediaInfo()
		{
			bool bRet = false;

			IgfxDev ig = IgfxDev.GetDevInstance();
			if(ig!=null) 
			{
				//Call function 
				Utils.CUI_MEDIA_INFO tCMediaInfo = new Utils.CUI_MEDIA_INFO();

				//Update Color Data .
				tCMediaInfo.Color.bEnableAlways = (cColor.cbVideoColor.bEnabled)?1:0;
				// Color values are narrowed from double to float, as in SetMediaProcAmpInfo.
				tCMediaInfo.Color.Hue.fValue = (float)cColor.sdHue.fValue;            
				tCMediaInfo.Color.Saturation.fValue = (float)cColor.sdSaturation.fValue;
				tCMediaInfo.Color.Contrast.fValue = (float)cColor.sdContrast.fValue;
				tCMediaInfo.Color.Brightness.fValue = (float)cColor.sdBrightness.fValue;
				tCMediaInfo.Color.bTotalColorCorrection = (cColor.cbTotalColorCorrection.bEnabled)?1:0;

				tCMediaInfo.Color.Red.fValue = (float)cColor.sdRed.fValue;            
				tCMediaInfo.Color.Green.fValue = (float)cColor.sdGreen.fValue;
				tCMediaInfo.Color.Blue.fValue = (float)cColor.sdBlue.fValue;
				tCMediaInfo.Color.Yellow.fValue = (float)cColor.sdYellow.fValue;
				tCMediaInfo.Color.Cyan.fValue = (float)cColor.sdCyan.fValue;
				tCMediaInfo.Color.Magenta.fValue = (float)cColor.sdMagenta.fValue;

				//Update Quality Data .
				tCMediaInfo.Quality.bFilmModeDetection = (cQuality.cbFilmModeDetection.bEnabled)?1:0;
				// Quality checkboxes become 1 or 0, and the type is sent as stored.
				tCMediaInfo.Quality.bEnableNoiseReduction = (cQuality.cbNoiseReduction.bEnabled)?1:0;
				tCMediaInfo.Quality.bEnableDenoiseAutoDetect = (cQuality.cbDenoiseAutoDetect.bEnabled)?1:0;
				tCMediaInfo.Quality.uiNoiseReductionType = cQuality.uiNoiseReductionType;
				// Only the slider matching the type is sent. For any type other than 0 or 1,
				// neither denoise value is written.
				if (cQuality.uiNoiseReductionType == 0)
				{
					tCMediaInfo.Quality.DenoiseLuma.fValue = (float)cQuality.sdDenoiseLuma.fValue;
				}
				else if (cQuality.uiNoiseReductionType == 1)
				{
					tCMediaInfo.Quality.DenoiseLumaAndChroma.fValue = (float)cQuality.sdDenoiseLumaAndChroma.fValue;
				}
			
				// Sharpness, skin tone, auto contrast and image stabilization are written exactly
				// as in SetMediaQualityInfo.
				tCMediaInfo.Quality.bEnableSharpness = (cQuality.cbSharpness.bEnabled)?1:0;
				tCMediaInfo.Quality.bOptimalSharpness = (cQuality.cbOptimalSharpness.bEnabled)?1:0;
				tCMediaInfo.Quality.Sharpness.fValue = (float)cQuality.sdSharpness.fValue;
			
				tCMediaInfo.Quality.bSkinToneEnhancement = (cQuality.cbSkinToneEnhancement.bEnabled)?1:0;
				tCMediaInfo.Quality.SkinTone.fValue = (float)cQuality.sdSkinTone.fValue;
			
				tCMediaInfo.Quality.bAutoContrastEnhancement = (cQuality.cbAutoContrastEnhancement.bEnabled)?1:0;
			
				tCMediaInfo.Quality.bImageStabilization = (cQuality.cbImageStabilization.bEnabled)?1:0;

				//Update Scaling Data .
				tCMediaInfo.Scaling.bEnableNLAS = (cScaling.cbNLAS.bEnabled)?1:0;
				// Scaling values are sent without dividing by 100, matching GetAllMediaInfo's
				// unscaled read. A slider at 25 from GetMediaScalingInfo would go out here as 25
				// rather than 0.25.
				tCMediaInfo.Scaling.VerticalCrop.fValue = (float)cScaling.sdVerticalCrop.fValue;
                tCMediaInfo.Scaling.HLinearRegion.fValue = (float)cScaling.sdHLinearRegion.fValue;
				tCMediaInfo.Scaling.NonLinearCrop.fValue = (float)cScaling.sdNonLinearCrop.fValue;

                // Gamut switches and levels are written as in SetMediaGamutInfo.
                tCMediaInfo.Gamut.bGamutCompression = cGamut.cbGamutCompression.bEnabled ? 1 : 0;
                tCMediaInfo.Gamut.bGamutExpansion = cGamut.cbGamutExpansion.bEnabled ? 1 : 0;
                tCMediaInfo.Gamut.uiGamutCompression = cGamut.uiGamutCompressionVal;
                tCMediaInfo.Gamut.uiGamutExpansion = cGamut.uiGamutExpansionVal;
                // All four sections are flagged. These flags can come after the field writes
                // because nothing reaches the device until PutDeviceData.
                tCMediaInfo.Color.bProcess = 1;
				tCMediaInfo.Quality.bProcess = 1;
				tCMediaInfo.Scaling.bProcess = 1;
                tCMediaInfo.Gamut.bProcess = 1;

                object setObj = (object)tCMediaInfo;
				// The combined structure goes out in a single call, so there is no partial
				// per-group result to inspect.
				bRet = ig.PutDeviceData(Utils.MediaInfo, ref setObj);
			}
			// Returns false when no device instance exists, otherwise PutDeviceData's result.
			return bRet;
		}
    }
}
