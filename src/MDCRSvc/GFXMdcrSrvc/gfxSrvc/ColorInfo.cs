/*
 * Holds a display's color settings and moves them between memory and a device through ColorUtils.
 * ColorFeature keeps a range, a default and three per-channel current values, and GammaRamp keeps
 * 256 entries per channel. CheckBoxFeature and its subclass GamutExpansion keep supported, enabled
 * and default flags. ColorInfo ties these together: assign device, call FillColorInfo to create
 * and read the features, change them, then push them with SetColor, SetHueSaturationValues or
 * SetWideGamut. Several ColorInfo methods reuse objects that only FillColorInfo creates, so it has
 * to run first.
 */
using System;
using IGFXDEVLib;

namespace ServiceLibrary
{
    /// <summary>
    /// Color Feature information
    /// </summary>
    [Serializable]
    public class ColorFeature : ICloneable
    {
        private int _i32MinValue;
        private int _i32MaxValue;
        private int _i32DefaultValue;
        /// <summary>
        /// Indexed 0 for red, 1 for green and 2 for blue. Every ColorFeature method reads exactly
        /// these three slots.
        /// </summary>
        private int[] _i32CurrentValues = new int[3];

        /// <summary>
        /// Minimum value
        /// </summary>
        public int I32MinValue
        {
            get { return _i32MinValue; }
            set { _i32MinValue = value; }
        }

        /// <summary>
        /// Maximum value
        /// </summary>
        public int I32MaxValue
        {
            get { return _i32MaxValue; }
            set { _i32MaxValue = value; }
        }

        /// <summary>
        /// Default value
        /// </summary>
        public int I32DefaultValue
        {
            get { return _i32DefaultValue; }
            set { _i32DefaultValue = value; }
        }

        /// <summary>
        /// Current values for Red, Green, and Blue
        /// ColorFeature represents R is 0, G is 1, B is 2
        /// </summary>
        public int[] I32CurrentValues
        {
            get { return this._i32CurrentValues; }
            set { this._i32CurrentValues = value; }
        }

        /// <summary>
        /// Copies the array element by element into the new object's own three-slot array, so the
        /// two objects never share an array. A replacement array with fewer than three entries
        /// makes this throw, and entries past index 2 are dropped.
        /// </summary>
        public object Clone()
        {
            ColorFeature c = new ColorFeature();
            c.I32DefaultValue = this.I32DefaultValue;
            c.I32MaxValue = this.I32MaxValue;
            c.I32MinValue = this.I32MinValue;
            c.I32CurrentValues[0] = this.I32CurrentValues[0];
            c.I32CurrentValues[1] = this.I32CurrentValues[1];
            c.I32CurrentValues[2] = this.I32CurrentValues[2];
            return c;
        }

        /// <summary>
        /// True only when red, green and blue match, for example {50,50,50}. {50,50,51} gives
        /// false.
        /// </summary>
        public bool IsAllColorChannelsValueSame()
        {
            if (this.I32CurrentValues[0] == this.I32CurrentValues[1]
                && this.I32CurrentValues[0] == this.I32CurrentValues[2])
                return true;
            else
                return false;
        }

        /// <summary>
        /// Adds one check to IsAllColorChannelsValueSame: the shared value must also equal
        /// I32DefaultValue. With a default of 50, {50,50,50} gives true, while {60,60,60} gives
        /// false even though the channels agree.
        /// </summary>
        public bool IsSetToDefault()
        {
            if (this.I32CurrentValues[0] == this.I32CurrentValues[1]
                && this.I32CurrentValues[0] == this.I32CurrentValues[2]
                && this.I32CurrentValues[0] == this.I32DefaultValue)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Gamma Ramp
    /// </summary>
    [Serializable]
    public class GammaRamp
    {
        public UInt16[] u16Red = new UInt16[256];
        public UInt16[] u16Blue = new UInt16[256];
        public UInt16[] u16Green = new UInt16[256];

        /// <summary>
        /// Constructor
        /// </summary>
        public GammaRamp()
        {
            u16Red = new UInt16[256];
            u16Green = new UInt16[256];
            u16Blue = new UInt16[256];
        }

        public object Clone()
        {
            GammaRamp g = new GammaRamp();
            // Copies all 256 entries of each channel into the fresh arrays created by the
            // GammaRamp constructor.
            for (int i = 0; i < 256; i++)
            {
                g.u16Red[i] = this.u16Red[i];
                g.u16Green[i] = this.u16Green[i];
                g.u16Blue[i] = this.u16Blue[i];
            }
            return g;
        }
    }

    /// <summary>
    /// CheckBox Feature
    /// </summary>
    public class CheckBoxFeature : ICloneable
    {
        private Boolean _bSupported;

        /// <summary>
        /// Feature supported or not
        /// </summary>
        public Boolean bSupported
        {
            get { return _bSupported; }
            set { _bSupported = value; }
        }
        private Boolean _bEnabled;

        /// <summary>
        /// Feature enabled or not
        /// </summary>
        public Boolean bEnabled
        {
            get { return _bEnabled; }
            set { _bEnabled = value; }
        }
        private Boolean _bDefault;

        /// <summary>
        /// Feature default or not
        /// </summary>
        public Boolean bDefault
        {
            get { return _bDefault; }
            set { _bDefault = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CheckBoxFeature()
        {
            this.Clear();
        }

        /// <summary>
        /// Turns all three flags off. The parameterless constructor calls this, so a new feature
        /// starts as unsupported, disabled and not default.
        /// </summary>
        public void Clear()
        {
            _bEnabled = false;
            _bSupported = false;
            _bDefault = false;
        }

        /// <summary>
        /// The opposite of Clear: all three flags are set to true together.
        /// </summary>
        public void Set()
        {
            _bEnabled = true;
            _bSupported = true;
            _bDefault = true;
        }

        /// <summary>
        /// Copies all three flags from cb without calling Clear.
        /// </summary>
        public CheckBoxFeature(CheckBoxFeature cb)
        {
            bDefault = cb.bDefault;
            bEnabled = cb.bEnabled;
            bSupported = cb.bSupported;
        }

        public object Clone()
        {
            return new CheckBoxFeature(this);
        }
    }

    /// <summary>
    /// Gamut Expansion
    /// </summary>
    [Serializable]
    public class GamutExpansion : CheckBoxFeature
    {
        private UInt32 gamutExpansionLevel;

        public UInt32 GamutExpansionLevel
        {
            get { return gamutExpansionLevel; }
            set { gamutExpansionLevel = value; }
        }

        /// <summary>
        /// This method hides the base Clone rather than overriding it. The copy carries
        /// GamutExpansionLevel only when called through a GamutExpansion reference; through a
        /// CheckBoxFeature or ICloneable reference, the base version runs and returns a plain
        /// CheckBoxFeature.
        /// </summary>
        public new object Clone()
        {
            GamutExpansion c = new GamutExpansion()
            {
                bDefault = this.bDefault,
                bEnabled = this.bEnabled,
                bSupported = this.bSupported,
                GamutExpansionLevel = this.gamutExpansionLevel
            };
            return c;
        }
    }

    /// <summary>
    /// Color Information
    /// </summary>
    [Serializable]
    public class ColorInfo : ICloneable
    {
        private const int RedIndex = 0;
        private const int GreenIndex = 1;
        private const int BlueIndex = 2;

        /// <summary>
        /// Passed to every ColorUtils call, so it must be assigned before any of the methods below
        /// run.
        /// </summary>
        public CDevice device;
        
        public bool bGammaSupport;
        public bool bHLSSupport;
        public uint selectedColor;
        public GammaRamp gammaRamp;
        public ColorFeature Gamma;
        public ColorFeature Brightness;
        public ColorFeature Contrast;
        public ColorFeature Hue;
        public ColorFeature Saturation;
        public GamutExpansion gamutExpansion;

        private ColorUtils colorUtils;

        /// <summary>
        /// Constructor
        /// </summary>
        public ColorInfo()
        {
            // FillColorInfo replaces this helper with a new one, so both code paths always have a
            // ColorUtils instance available.
            this.colorUtils = new ColorUtils();
        }

        /// <summary>
        /// Fill the color information
        /// </summary>
        public void FillColorInfo()
        {
            colorUtils = new ColorUtils();

            // Set to true unconditionally, which means the Gamma, Brightness, Contrast and
            // gamma-ramp branch below always runs.
            bGammaSupport = true;
            colorUtils.IsHLSSupported(device, ref bHLSSupport);
            // Hue and Saturation are created only on this path. When HLS is unsupported they keep
            // their earlier values, which on a fresh object are null, and GetColor later receives
            // them that way.
            if (bHLSSupport)
            {
                this.Hue = new ColorFeature();
                this.Saturation = new ColorFeature();
                colorUtils.GetMainScreenHueValues(device, ref Hue);
                colorUtils.GetMainScreenSaturationValues(device, ref Saturation);
            }
            bool bWideGamutSupported = false;
            colorUtils.IsWideGamutSupported(device, ref bWideGamutSupported);
            // gamutExpansion exists only when the device reports wide gamut, and SetWideGamut
            // relies on it.
            if (bWideGamutSupported)
            {
                gamutExpansion = new GamutExpansion();
                gamutExpansion.bSupported = true;
            }
            if (bGammaSupport)
            {
                Gamma = new ColorFeature();
                Brightness = new ColorFeature();
                Contrast = new ColorFeature();
                colorUtils.GetMainScreenBrightnessValues(device, ref Brightness);
                colorUtils.GetMainScreenContrastValues(device, ref Contrast);
                colorUtils.GetMainScreenGammaValues(device, ref Gamma);
                // Runs after Gamma, Brightness and Contrast are created and read, because GetColor
                // passes all three by ref along with Hue, Saturation and gamutExpansion.
                GetColor();
                // GetGammaRamp reuses this instance by ref, so it depends on this allocation
                // having happened.
                gammaRamp = new GammaRamp();
                colorUtils.get_GammaRamp(device, ref gammaRamp);
            }
        }

        /// <summary>
        /// Get the color
        /// </summary>
        public void GetColor()
        {
            colorUtils.GetColor(this.device, ref this.Gamma, ref this.Brightness, ref this.Contrast,
                ref this.Hue, ref this.Saturation, ref this.gamutExpansion);
        }

        /// <summary>
        /// Set the color
        /// </summary>
        public void SetColor()
        {
            colorUtils.SetColor(this.device, this.Gamma, this.Brightness, this.Contrast, 
                this.Hue, this.Saturation, this.gamutExpansion);

            // Reads the ramp again right after the write, so gammaRamp matches the device's state
            // after SetColor.
            GetGammaRamp();
        }

        public void SetHueSaturationValues()
        {
            // bHLSSupport being true means FillColorInfo created Hue and Saturation, so the reads
            // below have objects to work on.
            if (this.bHLSSupport)
            {
                // Only the red slot is sent; the green and blue entries of Hue and Saturation are
                // ignored here.
                int hueCurr = Hue.I32CurrentValues[RedIndex];
                int satCurr = Saturation.I32CurrentValues[RedIndex];

                colorUtils.SetHueSaturationValues(device, hueCurr, satCurr);
            }
        }

        /// <summary>
        /// Get Gamma Ramp
        /// </summary>
        public void GetGammaRamp()
        {
            colorUtils.get_GammaRamp(device, ref gammaRamp);
        }

        public void SetWideGamut()
        {
            if (this.gamutExpansion != null
                && gamutExpansion.bSupported)
            {
                colorUtils.SetWideGamut(device, this.gamutExpansion);
            }
        }

        public object Clone()
        {
            ColorInfo c = new ColorInfo();

            return c;
        }
    }

}
