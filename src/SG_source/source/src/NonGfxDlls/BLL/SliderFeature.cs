using System;

namespace ServiceLibrary
{
	/// <summary>
	/// Slider value with its default, range and step.
	/// </summary>
    public class SliderFeature: ICloneable
    {
        public double fValue;  // Current Value
        public double fDefault; // Default Value
        public double fMin;    // Min Value
        public double fMax;    // Max Value
        public  double          fStep;   // Step Value

        public SliderFeature()
        {
            Clear();
        }

        public SliderFeature(SliderFeature sf)
        {
            if (null == sf)
            {
                return;
            }
            fDefault = sf.fDefault;
            fMax = sf.fMax;
            fMin = sf.fMin;
            fStep = sf.fStep;
            fValue = sf.fValue;
        }

        public void Clear()
        {
            fValue = 0;
            fDefault = 0;
            fMin = 0;
            fMax = 0;
            fStep =  0;
        }

        public object Clone()
        {
            return new SliderFeature(this);
        }
    }
}
