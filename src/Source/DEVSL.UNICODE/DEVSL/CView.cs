/*
 * Models a four-slot display view where each slot holds a CDevice, with copying, whole and partial
 * comparison, and checks for a device appearing in more than one slot. Repeats are found by OR-ing
 * slot IDs into a running mask and testing each next slot against it. Any shared bit therefore
 * counts as a repeat, not just identical IDs.
 */
namespace ServiceLibrary
{
    public class CView
    {
        public CDevice[] Devices;

        public CView()
        {
            // The other methods index slots 0 to 3 directly, so the array must keep four non-null
            // entries. Zero IDs never trigger the repeat checks.
            Devices = new CDevice[4];
            for (uint i = 0; i < 4; i++)
            {
                Devices[i] = new CDevice();
            }
        }

        /// <summary>
        /// Copies the IDs into this view's own CDevice objects instead of sharing the source's
        /// objects. Later changes to either view therefore stay separate.
        /// </summary>
        public void Assign(CView SourceView)
        {
            for (int index = 0; index < 4; index++)
            {
                Devices[index].U32DeviceID = SourceView.Devices[index].U32DeviceID;
            }
        }

        public bool Compare(CView TestView)
        {
            bool fReturn = true;

            for (uint index = 0; index < 4; index++)
            {
                if (Devices[index].U32DeviceID != TestView.Devices[index].U32DeviceID)
                {
                    fReturn = false;
                    break;
                }
            }
            return fReturn;
        }

        /// <summary>
        /// An excluded index of 4 or more skips nothing, which makes this the same as Compare.
        /// </summary>
        public bool CompareExcluded(CView TestView, ushort u16ExcludedDevIndex)
        {
            bool fReturn = true;

            for (uint index = 0; index < 4; index++)
            {
                if (u16ExcludedDevIndex != index)
                {
                    if (Devices[index].U32DeviceID != TestView.Devices[index].U32DeviceID)
                    {
                        fReturn = false;
                        break;
                    }
                }
            }
            return fReturn;
        }

        /// <summary>
        /// Example: slots 0x1, 0x10, 0x1. After two slots the mask is 0x11, and 0x11 &amp; 0x1 is
        /// non-zero, so the third slot is reported as a repeat.
        /// </summary>
        public bool IsDeviceRepeating()
        {
            bool fRepeat = false;
            int AttachedDeviceCount = 0;
            uint ulRepeatMask = 0;
            for (AttachedDeviceCount = 0; AttachedDeviceCount < 4; AttachedDeviceCount++)
            {
                if ((ulRepeatMask & Devices[AttachedDeviceCount].U32DeviceID) > 0)
                {
                    fRepeat = true;
                    break;
                }
                else
                    ulRepeatMask |= Devices[AttachedDeviceCount].U32DeviceID;
            }

            return fRepeat;
        }

        /// <summary>
        /// Seeds the mask with the fixed slot, skips that slot in the loop, and leaves
        /// u16RepeatDeviceIndex at the first clashing slot. With no repeat, the loop runs out and
        /// the index ends at 4. u16FixedDevice must be 0 to 3.
        /// </summary>
        public bool IsDeviceRepeating(ref ushort u16RepeatDeviceIndex, ushort u16FixedDevice)
        {
            bool fRepeat = false;

            uint u32ApprovedDevice = Devices[u16FixedDevice].U32DeviceID;
            for (u16RepeatDeviceIndex = 0; u16RepeatDeviceIndex < 4; u16RepeatDeviceIndex++)
            {
                if (u16RepeatDeviceIndex != u16FixedDevice)
                {
                    if ((u32ApprovedDevice & Devices[u16RepeatDeviceIndex].U32DeviceID) > 0)
                    {
                        fRepeat = true;
                        break;
                    }
                    else
                        u32ApprovedDevice |= Devices[u16RepeatDeviceIndex].U32DeviceID;
                }
            }

            return fRepeat;
        }

    }
}
