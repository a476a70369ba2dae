/*
 * Reads a monitor's DDC/CI capability string and gets or sets its VCP values over the DDC bus
 * through the IgfxDev atomic I2C calls, with each request and reply travelling in a
 * Utils.CUII2C_WERROR buffer. GetCapability fetches the capability string in chunks and caches it
 * in a MonitorCapability. That cache belongs to the monitor whose ID is held in m_dwMonitorID.
 * Each public call first compares the device's ID with that field and re-reads the string when the
 * monitor has changed. It then checks through IsCapSupported that the VCP code is listed or
 * answers a probe, and only after that calls GetVCP or SetVCP.
 */
using System;
using IGFXDEVLib;

namespace ServiceLibrary
{
    /// <summary>
    /// Instances are stateful, because the cached capability and monitor ID carry over between
    /// calls, so one instance should serve one sequence of calls to a given device.
    /// </summary>
    public class MCCS
    {
        // VESA MCCS Definitions
        private const int VESA_MAX_CAPSTRING = 200;
        /// <summary>
        /// Placed in u32SubAddr of every request, so it is sent as the source address before the
        /// message bytes.
        /// </summary>
        private const int AB_HOST_ADDR = 0x51;
        /// <summary>
        /// Target of every transfer; every reply is also checked for it in bData[0] before its
        /// contents are used.
        /// </summary>
        private const int AB_DEVICE_ADDR = 0x6E;
        private const int AB_SETVCP_OPCODE = 0x03;
        /// <summary>
        /// Length bytes carry the message length in the low 7 bits with the top bit set: 0x84 is a
        /// 4-byte message (opcode, code, value high, value low).
        /// </summary>
        private const int AB_SETVCP_LEN_BYTE = 0x84;
        private const int AB_GETVCP_OPCODE = 0x01;
        private const int AB_GETVCP_LEN_BYTE = 0x82;
        /// <summary>
        /// Bytes read back for a 2-byte Get VCP reply; GetVCP adjusts it for other sizes.
        /// </summary>
        private const int AB_GETVCP_REPLY_LEN = 11;
        private const int AB_GETCAP_OPCODE = 0xF3;
        private const int AB_GETCAP_LEN_BYTE = 0x83;
        /// <summary>
        /// Bytes read per capability chunk; the payload starts at bData[5].
        /// </summary>
        private const int AB_CAP_REPLY_LEN = 38;
        private const int AB_VCPCODE_SUPPORTED = 0;
        private const int AB_VCPCODE_NOTSUPPORTED = 1;
        private const int AB_RESETVCP_OPCODE = 0x09;
        private const int AB_RESETVCP_LEN_BYTE = 0x82;

        /// <summary>
        /// Device ID of the monitor whose capability string is in m_pMonitorCap; public methods
        /// re-read the capabilities when a different device is passed.
        /// </summary>
        private uint m_dwMonitorID;
        /// <summary>
        /// Receives the growing capability string after every chunk, and SetCapString clears its
        /// parsed lists each time.
        /// </summary>
        private MonitorCapability m_pMonitorCap = new MonitorCapability();

        #region DDC/CI APIs

        /// <summary>
        /// Caches the capability of curDevice. bIsSupported is only ever set to true, so on failure
        /// the caller's value is left untouched; the return value is GetCapability's result.
        /// </summary>
        public bool IsSupported(CDevice curDevice, ref bool bIsSupported)
        {
            bool bReturn = false;
            if (null != curDevice)
            {
                m_dwMonitorID = curDevice.U32DeviceID;
                bReturn = GetCapability();

                if (bReturn)
                {
                    bIsSupported = true;
                }
            }

            return bReturn;

        }

        /// <summary>
        /// Sends Get Capabilities requests at rising offsets and appends each reply's payload to
        /// pcMCCCap. It returns false when a transfer fails, and otherwise returns the last
        /// transfer's status once the monitor sends an empty chunk or 200 requests have gone out.
        /// </summary>
        public bool GetCapability()
        {
            bool bStatus = false;
            // Room for 150*60 = 9000 characters of assembled capability string.
            char[] pcMCCCap = new char[150*60];
            int iCapSeqPos = 0;
            Utils.CUII2C_WERROR cui2cErr;
            cui2cErr = new Utils.CUII2C_WERROR();
            cui2cErr.Value.Init();         
            ushort u16Len = 0;
             ushort currLen = 0;
            char[] pcCapMsg = new char[260];
            byte iCapOfstCount=0;
            while (true)
            {
                cui2cErr.Value.bus = Utils.CUII2CBUS.DDCBUS;
                cui2cErr.Value.u32Dev = AB_DEVICE_ADDR;
                cui2cErr.Value.u32SubAddr = AB_HOST_ADDR;
                cui2cErr.Value.u32Flags = 3; // Set Repeat Start for combined R/W
                cui2cErr.u32Device = m_dwMonitorID;
                cui2cErr.Value.bData[0] = AB_GETCAP_LEN_BYTE;
                cui2cErr.Value.bData[1] = AB_GETCAP_OPCODE;
                // The 16-bit offset is sent big-endian; offset 300 gives bData[2]=0x01 and
                // bData[3]=0x2C.
                cui2cErr.Value.bData[2] = (byte)((currLen >> 8) & 0xff);
                cui2cErr.Value.bData[3] = (byte)((currLen) & 0xff);

                // 0x83 masks to 3, so 4 bytes go out: length byte, opcode and the two offset
                // bytes.
                cui2cErr.Value.u32WriteBytes = 1u + AB_GET_ABMSG_LEN(cui2cErr.Value.bData[0]);
                cui2cErr.Value.u32ReadBytes = AB_CAP_REPLY_LEN;

                IgfxDev pIgfxDev = IgfxDev.GetDevInstance();
                if (null != pIgfxDev)
                {
                    // The buffer goes in as an object by ref, and the reply is read from the
                    // object handed back, not from the original variable.
                    object inOutPara = (Utils.CUII2C_WERROR)cui2cErr;
                    bStatus = pIgfxDev.GetDeviceData(Utils.AtomicI2C, ref inOutPara);
                    cui2cErr = (Utils.CUII2C_WERROR)inOutPara;
                    // A failed transfer or a reply not starting with 0x6E ends the loop; bStatus
                    // keeps the transfer's result.
                    if (bStatus == false || AB_DEVICE_ADDR != cui2cErr.Value.bData[0])
                    {
                        break;
                    }

                    // It's reply to Get Capability: payload length is the message length
                    // minus the opcode and the two offset octets

                    u16Len = AB_GET_ABMSG_LEN(cui2cErr.Value.bData[1]);

                    if (u16Len >= 3)
                    {
                        u16Len -= 3;
                    }

                    // A zero-length payload marks the end of the string; the request count caps
                    // the loop at 200 chunks.
                    if (0 >= u16Len || VESA_MAX_CAPSTRING == iCapOfstCount)
                    {
                        break;
                    }

                    // Copying the string
                    int i;
                    for (i = 0; i < (AB_GET_ABMSG_LEN(cui2cErr.Value.bData[1]) - 3); i++)
                    {
                        // A zero byte ends the copy of this chunk early, so later bytes in it are
                        // dropped.
                        if (0 == cui2cErr.Value.bData[5 + i])
                        {
                            break;
                        }
                        pcCapMsg[i] = (char)cui2cErr.Value.bData[5 + i];
                        pcMCCCap[iCapSeqPos] = (char)cui2cErr.Value.bData[5 + i];
                        iCapSeqPos++;
                    }
                    pcCapMsg[i] = '\0';
                }
                // The whole string so far is rebuilt and handed to the cache after every chunk,
                // not only at the end.
                pcMCCCap[iCapSeqPos] = '\0';
                String caps = new string(pcMCCCap,0,iCapSeqPos);
                if (0 < iCapSeqPos)
                {
                    m_pMonitorCap.SetCapString(caps);
                }

                // The next request asks for the offset just past this payload: a length byte of
                // 0xA3 gives 35 - 3 = 32, so the next offset is 32.
                currLen += u16Len;
                iCapOfstCount++;
            }
            return bStatus;
        }

        /// <summary>
        /// Succeeds when the VCP code is supported on curDevice, and then reports a minimum of 0.
        /// The capability string is read again, with one retry, only when the monitor ID has
        /// changed.
        /// </summary>
        public bool GetVCPMinValue(CDevice curDevice, uint u32VCPID, uint u32Size, ref uint MinValue)
        {
            bool bRetVal = false;
            if ((null != curDevice) && (0 != u32VCPID))
            {
                // A different device means the cached capability belongs to another monitor, so it
                // is fetched again before the support check.
                if (m_dwMonitorID != curDevice.U32DeviceID)
                {
                    m_dwMonitorID = curDevice.U32DeviceID;
                    bRetVal = GetCapability();
                    if (false == bRetVal)
                    {
                        // Try again
                        bRetVal = GetCapability();
                    }
                    if (bRetVal)
                    {
                        bRetVal = IsCapSupported((byte)u32VCPID);
                    }
                }
                else
                {
                    // Just Check the capability string
                    bRetVal = IsCapSupported((byte)u32VCPID);
                }

                if (bRetVal)
                {
                    MinValue = 0;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Checks support as GetVCPMinValue does, then reads current and maximum values with one
        /// retry. The outputs are written only on success, with the minimum fixed at 0.
        /// </summary>
        public bool GetVCPCurrentMaxMinValue(CDevice curDevice, uint u32VCPID, uint u32Size, ref uint u32CurrentVal, ref uint u32MaximumVal, ref uint u32MinValue)
        {
            bool bRetVal = false;
            uint u32MaxVal = 0;
            uint u32CurVal = 0;

            if ((null != curDevice) && (0 != u32VCPID))
            {
                if (m_dwMonitorID != curDevice.U32DeviceID)
                {
                    m_dwMonitorID = curDevice.U32DeviceID;
                    bRetVal = GetCapability();
                    if (false == bRetVal)
                    {
                        // Try again
                        bRetVal = GetCapability();
                    }
                    if (bRetVal)
                    {
                        bRetVal = IsCapSupported((byte)u32VCPID);
                    }
                }
                else
                {
                    bRetVal = IsCapSupported((byte)u32VCPID);
                    //Note: Below If condition is a workaround: in pre-OS the driver doesn't install
                    //the monitor IDs, so the check is retried once
                    if (false == bRetVal)
                    {
                        bRetVal = IsCapSupported((byte)u32VCPID);
                    }
                }

                if (bRetVal)
                {
                    //Get Current parameters
                    bRetVal = GetVCP((byte)u32VCPID, ref u32CurVal, ref u32MaxVal, curDevice.U32DeviceID, u32Size);
                    if (false == bRetVal)
                    {
                        //Try again if fails first time
                        bRetVal = GetVCP((byte)u32VCPID, ref u32CurVal, ref u32MaxVal, curDevice.U32DeviceID, u32Size);
                    }
                }

                if (bRetVal)
                {
                    u32CurrentVal = u32CurVal;
                    u32MaximumVal = u32MaxVal;
                    u32MinValue = 0;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Checks support, refreshing the capability string on a monitor change, then writes
        /// u32Value with SetVCP. The returned value comes from the support check.
        /// </summary>
        public bool SetVCPValue(CDevice curDevice, uint u32VCPID, uint u32size, uint u32Value)
        {
            bool bRetVal = false;

            if ((null != curDevice) && (0 != u32VCPID))
            {
                if (m_dwMonitorID != curDevice.U32DeviceID)
                {
                    m_dwMonitorID = curDevice.U32DeviceID;
                    bRetVal = GetCapability();
                    if (false == bRetVal)
                    {
                        // Try again
                        bRetVal = GetCapability();
                    }
                    if (bRetVal)
                    {
                        bRetVal = IsCapSupported((byte)u32VCPID);
                    }
                }
                else
                {
                    // Just Check the capability string
                    bRetVal = IsCapSupported((byte)u32VCPID);
                }

                if (bRetVal)
                {
                    SetVCP(curDevice, u32VCPID, u32size, u32Value);
                }
            }

            return bRetVal;
        }

        #endregion // DDC/CI APIs

        #region Helper Functions

        /// <summary>
        /// Strips the top bit of a DDC/CI length byte: 0x82 gives 2 and 0xA3 gives 35.
        /// </summary>
        private ushort AB_GET_ABMSG_LEN(ushort x)
        {
            return (ushort)(x & 0x7F);
        }


        /// <summary>
        /// Reads one VCP code and unpacks maximum and current values of u32Size bytes each,
        /// big-endian. An ID of 0 means the cached monitor.
        /// </summary>
        private bool GetVCP(byte bCap, ref uint u32CurVal, ref uint u32MaxVal, uint u32MonitorID, uint u32Size)
        {
            bool bStatus = false;
            // Values are packed into a uint, so only sizes 1 to 4 bytes are accepted.
            if ((u32Size > 4) || (u32Size < 1))
            {
                return bStatus;
            }

            Utils.CUII2C_WERROR cui2cErr;
            cui2cErr = new Utils.CUII2C_WERROR();
            cui2cErr.Value.Init();

            cui2cErr.Value.bus = Utils.CUII2CBUS.DDCBUS;
            cui2cErr.Value.u32Dev = AB_DEVICE_ADDR;
            cui2cErr.Value.u32SubAddr = AB_HOST_ADDR;
            cui2cErr.Value.u32Flags = 3; // Set Repeat Start for combined R/W

            if (0 == u32MonitorID)
            {
                u32MonitorID = this.m_dwMonitorID;
            }

            cui2cErr.u32Device = u32MonitorID;
            cui2cErr.Value.bData[0] = AB_GETVCP_LEN_BYTE;
            cui2cErr.Value.bData[1] = AB_GETVCP_OPCODE;
            cui2cErr.Value.bData[2] = bCap;

            // 0x82 masks to 2, so 3 bytes go out: length byte, opcode and VCP code.
            cui2cErr.Value.u32WriteBytes = 1u + AB_GET_ABMSG_LEN(cui2cErr.Value.bData[0]);
            cui2cErr.Value.u32ReadBytes = AB_GETVCP_REPLY_LEN;

            if (2 != u32Size)
            {
                // Each byte of size beyond 2 adds two reply bytes: size 4 reads 15. For size 1 the
                // unsigned subtraction wraps, and the sum wraps back to 9.
                cui2cErr.Value.u32ReadBytes += 2 * (u32Size - 2);
            }

            IgfxDev pIgfxDev = IgfxDev.GetDevInstance();
            if (null != pIgfxDev)
            {
                object inOutPara = (Utils.CUII2C_WERROR)cui2cErr;
                bStatus = pIgfxDev.GetDeviceData(Utils.AtomicI2C, ref inOutPara);
                cui2cErr = (Utils.CUII2C_WERROR)inOutPara;
                if (bStatus)
                {
                    bStatus = false;
                    if (AB_DEVICE_ADDR == cui2cErr.Value.bData[0])
                    {
                        // bData[3] must be zero before any values are read; anything else leaves
                        // bStatus false.
                        if (0x00 == cui2cErr.Value.bData[3])
                        {
                            bStatus = true;
                            u32CurVal = 0;
                            u32MaxVal = 0;
                            for (uint i = 0; i < u32Size; i++)
                            {
                                // Maximum starts at bData[6] and current follows it; for size 2,
                                // max = bData[6]<<8 | bData[7] and current = bData[8]<<8 |
                                // bData[9].
                                u32MaxVal = (uint)((u32MaxVal << 8) + (cui2cErr.Value.bData[6 + i]));
                                u32CurVal = (uint)((u32CurVal << 8) + (cui2cErr.Value.bData[6 + u32Size + i]));
                            }
                        }
                    }
                }

            }

            return bStatus;
        }

        /// <summary>
        /// Fetches the capability string first if it has not been retrieved. A code missing from
        /// the parsed VCP list still counts as supported when a 2-byte Get VCP to the cached
        /// monitor succeeds. It returns false without probing when nothing could be parsed.
        /// </summary>
        private bool IsCapSupported(byte bCap)
        {
            bool bIsSupported = false;

            if (false == m_pMonitorCap.IsCapRetrieved())
            {
                this.GetCapability();
            }

            if (m_pMonitorCap.IsCapSupported())
            {
                if (m_pMonitorCap.IsVcpSupported(bCap))
                {
                    bIsSupported = true;
                }
                else
                {
                    //  See if the code is responsive. If not used after reset data may be stale.
                    uint CurVal = 0;
                    uint MaxVal = 0;
                    bIsSupported = GetVCP(bCap, ref CurVal, ref MaxVal, 0,2 );
                }
            }
            return bIsSupported;
        }

        /// <summary>
        /// Writes a VCP value. Sizes other than 2 are rewritten big-endian after the code byte, and
        /// the reported error flag overrides the call's status.
        /// </summary>
        private bool SetVCP(CDevice curDevice, uint u32VCPID, uint u32size, uint u32Value)
        {
            bool bStatus = false;
            if ((u32size > 4) || (u32size < 1))
            {
                return bStatus;
            }
            Utils.CUII2C_WERROR cui2cErr;
            cui2cErr = new Utils.CUII2C_WERROR();
            cui2cErr.Value.Init();

            cui2cErr.Value.bus = Utils.CUII2CBUS.DDCBUS;
            cui2cErr.Value.u32Dev = AB_DEVICE_ADDR;
            cui2cErr.Value.u32SubAddr = AB_HOST_ADDR;
            cui2cErr.Value.u32Flags = 3; // Set Repeat Start for combined R/W
            cui2cErr.u32Device = curDevice.U32DeviceID;
            cui2cErr.Value.bData[0] = AB_SETVCP_LEN_BYTE;
            cui2cErr.Value.bData[1] = AB_SETVCP_OPCODE;
            cui2cErr.Value.bData[2] = (byte)u32VCPID;
            cui2cErr.Value.bData[3] = (byte) ((u32Value >> 8) & 0xFF);
            cui2cErr.Value.bData[4] = (byte) (u32Value & 0xFF);


            // 0x84 masks to 4, so 5 bytes go out for the 2-byte case.
            cui2cErr.Value.u32WriteBytes = 1u + AB_GET_ABMSG_LEN(cui2cErr.Value.bData[0]);

            cui2cErr.Value.u32ReadBytes = 0;

            if (2 != u32size)
            {
                // Size 3 writes 6 bytes; size 1 wraps back to 4 bytes.
                cui2cErr.Value.u32WriteBytes = cui2cErr.Value.u32WriteBytes + (u32size - 2);
                for (uint i = 0; i < u32size; i++)
                {
                    // Fills from the last value byte backwards: size 3 with 0x123456 sets
                    // bData[3]=0x12, bData[4]=0x34 and bData[5]=0x56, overwriting the two bytes
                    // set above.
                    cui2cErr.Value.bData[2 + u32size - i] = (byte)(u32Value & 0xFF);
                    u32Value = u32Value >> 8;
                }
            }

            IgfxDev pIgfxDev = IgfxDev.GetDevInstance();
            if (null != pIgfxDev)
            {
                object inOutPara = (Utils.CUII2C_WERROR)cui2cErr;
                bStatus = pIgfxDev.PutDeviceData(Utils.AtomicI2C, ref inOutPara);
                cui2cErr = (Utils.CUII2C_WERROR)inOutPara;
                // An error flag of 1 in the returned buffer makes the write fail even if
                // PutDeviceData returned true.
                if (1 == cui2cErr.ErrorInfo.ErrorOccured)
                {
                    bStatus = false;
                }
            }

            return bStatus;
        }

        #endregion // Helper Functions
    }
}
