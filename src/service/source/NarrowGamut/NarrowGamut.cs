/*
 * Serializable checkbox feature that can copy its default, enabled and supported flags into a new
 * instance.
 */
using System;
using IGFXDEVLib;
using System.Xml.Serialization;

namespace ServiceLibrary
{
	/// <summary>
	/// Summary description for NarrowGamut.
	/// </summary>
	[Serializable]
	public class NarrowGamut : CheckBoxFeature
	{
		#region ICloneable Members
		public new Object Clone()
		{
			// Only these three flags are copied; any other inherited state keeps the values the
			// constructor gives it.
			return (new NarrowGamut() { bDefault = bDefault, bEnabled = bEnabled, bSupported = bSupported });
		}
		#endregion
	}
}
