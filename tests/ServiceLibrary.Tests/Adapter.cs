using System;
using IGFXDEVLib;

namespace ServiceLibrary.Tests
{
    /// <summary>Sets up the stand-in adapter's device data the way the hardware would have it, and reads what was written.</summary>
    internal static class Adapter
    {
        internal static void Reset()
        {
            CUIDriverClass.DeviceData.Clear();
        }

        internal static void Put(Guid feature, object data)
        {
            IgfxDev.GetDevInstance().PutDeviceData(feature, ref data);
        }

        internal static T Get<T>(Guid feature, T data)
        {
            object obj = data;
            IgfxDev.GetDevInstance().GetDeviceData(feature, ref obj);
            return (T)obj;
        }
    }
}
