/*
 * Wraps one 32-bit device ID in which IsCRT, IsTV, IsDFP and IsLFP each test their own 4-bit group
 * of the low 16 bits, so one ID can carry several classes at once. For example, 0x0101 passes
 * IsCRT and IsDFP but not IsTV or IsLFP. Clone copies the plain uint field, so changing the clone
 * leaves the source alone.
 */
using System;

namespace ServiceLibrary
{
    [Serializable]
    public class CDevice : ICloneable
    {
        /// u32DeviceID
        private uint u32DeviceID;

        public CDevice()
        {
            u32DeviceID = 0;
        }

        public CDevice(uint u32DevID)
        {
            u32DeviceID = u32DevID;
        }

        public uint U32DeviceID
        {
            get
            {
                return u32DeviceID;
            }
            set
            {
                u32DeviceID = value;
            }
        }

        #region Public methods
        /// <summary>
        /// Zero is the empty value that CView gives each slot by default. Any set bit makes this
        /// false, including bits above 0xFFFF that no class check looks at.
        /// </summary>
        public bool IsNULLDevice()
        {
            bool fIsNull = false;
            if (u32DeviceID == 0)
                fIsNull = true;
            return fIsNull;
        }

        public bool IsCRT()
        {
            bool fIsCRT = false;
            if ((u32DeviceID & 0x000F) > 0)
                fIsCRT = true;
            return fIsCRT;
        }

        public bool IsTV()
        {
            bool fIsTV = false;
            if ((u32DeviceID & 0x00F0) > 0)
                fIsTV = true;
            return fIsTV;
        }

        public bool IsDFP()
        {
            bool fIsDFP = false;
            if ((u32DeviceID & 0x0F00) > 0)
                fIsDFP = true;
            return fIsDFP;
        }

        public bool IsLFP()
        {
            bool fIsLFP = false;
            if ((u32DeviceID & 0xF000) > 0)
                fIsLFP = true;
            return fIsLFP;
        }

        public bool IsHDMI()
        {
            bool fIsHDMI = false;
            return fIsHDMI;
        }
        #endregion

        #region Interface implementation

        public object Clone()
        {
            CDevice curDevice = (CDevice)this.MemberwiseClone();
            return curDevice;
        }
        #endregion
    }
}
