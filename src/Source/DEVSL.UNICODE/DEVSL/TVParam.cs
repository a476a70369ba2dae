/*
 * Moves TV settings between managed classes and driver request structures through the IgfxDev
 * instance. Each Get fills a request with the device ID and passes it as an object to
 * GetDeviceData with a request code. It then reads the reply back from that object and copies
 * fields out when ErrorInfo.ErrorOccured is not 1. Each Set fills the request from the managed
 * class and hands it to PutDeviceData. Video parameters, standard controls and extended controls
 * each use their own request code and structure. Every range-style control travels as an ExtTVData
 * holding value, default, min, max and step.
 */
using System;

namespace ServiceLibrary
{
    public class TVParam
    {
        /// <summary>
        /// Caller-facing video settings. curDevice selects the device that GetVideoParameter and
        /// SetVideoParameter talk to. tvStdData supplies the brightness, contrast, flicker and
        /// position values that SetVideoParameter sends.
        /// </summary>
        public class CVideoParameter
        {
            /// u32TVStandard
            public uint u32TVStandard;
            /// u32AvailableTVStandard
            public uint u32AvailableTVStandard;
            /// bIsTVFullScreenEnabled
            public bool bIsTVFullScreenEnabled;
            /// bIsHDTV
            public bool bIsHDTV;
            /// u32OverScanX
            public uint u32OverScanX;
            /// u32OverScanY
            public uint u32OverScanY;
            /// u32TvFormat
            public uint u32TvFormat;
            /// u32Flags
            public uint u32Flags;
            /// Clears the data;
            public void ClearData()
            {
                // curDevice and tvStdData are not reset, so the device ID survives the clear that
                // GetVideoParameter does before querying.
                u32TVStandard = 0;
                u32AvailableTVStandard = 0;
                bIsHDTV = false;
                bIsTVFullScreenEnabled = false;
                u32OverScanX = 0;
                u32OverScanY = 0;
                u32TvFormat = 0;
                u32Flags = 0;
            }
            /// curDevice
            public CDevice curDevice = new CDevice();
            /// tvStdData
            public STDTVControlData tvStdData = new STDTVControlData();
        }

        /// <summary>
        /// Clears VideoParam first, so on any failure the caller sees zeroed fields. The returned
        /// flag reports only the transport call, so true can still come back with cleared fields
        /// when ErrorOccured is 1. Without a device instance it returns false without querying.
        /// </summary>
        public static bool GetVideoParameter(ref CVideoParameter VideoParam)
        {
            bool fSuccess = false;
            VideoParam.ClearData();
            IgfxDev ugDev = IgfxDev.GetDevInstance();
            if (ugDev != null)
            {

                Utils.CUI_VIDEO_PARAMETER_DATA pTvData = new Utils.CUI_VIDEO_PARAMETER_DATA();
                pTvData.structCopyProtect.Init();

                pTvData.u32Device = VideoParam.curDevice.U32DeviceID;
                // Byte 2 of the copy-protection block carries a fixed value in the get request.
                // SetVideoParameter writes only bytes 0 and 1.
                pTvData.structCopyProtect.bOEMCopyProtection[2] = 249;
                object tvGetVBuff = pTvData;
                // The request goes in through a ref object, and the reply is read back from that
                // same reference, which the callee may replace.
                fSuccess = ugDev.GetDeviceData(Utils.VideoParameter, ref tvGetVBuff);

                if (fSuccess)
                {
                    pTvData = (Utils.CUI_VIDEO_PARAMETER_DATA)tvGetVBuff;
                    if (1 != pTvData.ErrorInfo.ErrorOccured)
                    {
                        VideoParam.u32TVStandard = pTvData.u32TVStandard;
                        VideoParam.u32AvailableTVStandard = pTvData.u32AvailableTVStandard;

                        // SetVideoParameter writes this byte as Convert.ToByte(bIsHDTV), so 1 or
                        // 0. Any non-zero byte reads back as true.
                        if (0 != pTvData.structCopyProtect.bOEMCopyProtection[0])
                            VideoParam.bIsHDTV = true;
                        // Only the exact pair 1000 and 1000 counts as full screen; 1000 and 999,
                        // for example, does not. The overscan values themselves are not copied
                        // into VideoParam here.
                        if (pTvData.u32OverScanX == 1000 && pTvData.u32OverScanY == 1000)
                            VideoParam.bIsTVFullScreenEnabled = true;
                        else
                            VideoParam.bIsTVFullScreenEnabled = false;
                        if (VideoParam.bIsHDTV)
                        {
                            // uint.MaxValue >> 12 is 0x000FFFFF, so its complement 0xFFF00000
                            // keeps only bits 20 to 31. For example, 0x00300005 becomes
                            // 0x00300000. Non-HDTV outputs keep all bits.
                            VideoParam.u32TVStandard &= ~(uint.MaxValue >> 12);
                            VideoParam.u32AvailableTVStandard &= ~(uint.MaxValue >> 12);
                        }
                    }
                }
            }

            return fSuccess;
        }

        /// <summary>
        /// Sends the whole request in one PutDeviceData call, and returns false without sending if
        /// VideoParam or the device instance is null. Only the u32Value of each tvStdData control
        /// goes out, not its range.
        /// </summary>
        public static bool SetVideoParameter(CVideoParameter VideoParam)
        {
            bool fSuccess = false;

            IgfxDev ugDev = IgfxDev.GetDevInstance();
            if (ugDev != null && VideoParam != null)
            {
                Utils.CUI_VIDEO_PARAMETER_DATA pTvData = new Utils.CUI_VIDEO_PARAMETER_DATA();

                pTvData.structCopyProtect.Init();

                pTvData.u32Device = VideoParam.curDevice.U32DeviceID;
                pTvData.u32TVStandard = VideoParam.u32TVStandard;
                pTvData.u32AvailableTVStandard = VideoParam.u32AvailableTVStandard;
                pTvData.u32Flags = VideoParam.u32Flags;
                // Convert.ToByte turns the bool into 1 or 0. For u32TvFormat it throws
                // OverflowException above 255.
                pTvData.structCopyProtect.bOEMCopyProtection[0] = Convert.ToByte(VideoParam.bIsHDTV);
                pTvData.structCopyProtect.bOEMCopyProtection[1] = Convert.ToByte(VideoParam.u32TvFormat);
                pTvData.u32OverScanX = VideoParam.u32OverScanX;
                pTvData.u32OverScanY = VideoParam.u32OverScanY;
                pTvData.u32Brightness = VideoParam.tvStdData.Brightness.u32Value;
                pTvData.u32Contrast = VideoParam.tvStdData.Contrast.u32Value;
                pTvData.u32FlickerFilter = VideoParam.tvStdData.Flicker.u32Value;
                pTvData.u32PositionX = VideoParam.tvStdData.PositionX.u32Value;
                pTvData.u32PositionY = VideoParam.tvStdData.PositionY.u32Value;

                // TV standard should be legal standard
                if ((pTvData.u32TVStandard & pTvData.u32AvailableTVStandard) == 0)
                {
                    uint u32Index = 0;
                    // Replaces a requested standard that shares no bit with the available set by
                    // the lowest available bit. For example, requested 0x01 with available 0x0C
                    // becomes 0x04. If nothing is available, the loop finds no bit and the request
                    // is sent unchanged.
                    for (uint u32Val = 0x00000001; u32Index < 32; u32Index++, u32Val <<= 1)
                    {
                        if (0 != (u32Val & pTvData.u32AvailableTVStandard))
                        {
                            // Under the default unchecked arithmetic, 1 << 31 is negative as an
                            // int but casts back to 0x80000000, so bit 31 works like the others.
                            pTvData.u32TVStandard = (uint)(1 << (int)u32Index);
                            break;
                        }
                    }
                }

                object tvSetVBuff = pTvData;
                fSuccess = ugDev.PutDeviceData(Utils.VideoParameter, ref tvSetVBuff);
                pTvData = (Utils.CUI_VIDEO_PARAMETER_DATA)tvSetVBuff;
            }
            return fSuccess;
        }

        /// <summary>
        /// Asks for the standard TV controls of curDevice, sending TVControlData.u32Flags with the
        /// request, and fills the seven ExtTVData objects in TVControlData in place. Copying needs
        /// both a true transport result and ErrorOccured not equal to 1. Nothing is cleared first,
        /// so on failure TVControlData keeps its previous contents.
        /// </summary>
        public static bool GetStdTVCtrl(CDevice curDevice, ref STDTVControlData TVControlData)
        {
            bool fSuccess = false;
            IgfxDev ugDev = IgfxDev.GetDevInstance();
            if (curDevice != null && ugDev != null)
            {
                Utils.CUI_STD_TV_CONTROL_DATA tvGetStdTVCtrl = new Utils.CUI_STD_TV_CONTROL_DATA();
                tvGetStdTVCtrl.u32Device = curDevice.U32DeviceID;
                tvGetStdTVCtrl.u32Flags = TVControlData.u32Flags;

                object stdBuff = tvGetStdTVCtrl;
                fSuccess = ugDev.GetDeviceData(Utils.StdTVControl, ref stdBuff);
                tvGetStdTVCtrl = (Utils.CUI_STD_TV_CONTROL_DATA)stdBuff;

                if (1 != tvGetStdTVCtrl.ErrorInfo.ErrorOccured)
                {
                    if (fSuccess)
                    {
                        tvGetStdTVCtrl = (Utils.CUI_STD_TV_CONTROL_DATA)stdBuff;
                        CopyExtTVData(ref TVControlData.Brightness, tvGetStdTVCtrl.Brightness);
                        CopyExtTVData(ref TVControlData.Contrast, tvGetStdTVCtrl.Contrast);
                        CopyExtTVData(ref TVControlData.Flicker, tvGetStdTVCtrl.Flicker);
                        CopyExtTVData(ref TVControlData.PositionX, tvGetStdTVCtrl.PositionX);

                        CopyExtTVData(ref TVControlData.PositionY, tvGetStdTVCtrl.PositionY);
                        CopyExtTVData(ref TVControlData.SizeX, tvGetStdTVCtrl.SizeX);
                        CopyExtTVData(ref TVControlData.SizeY, tvGetStdTVCtrl.SizeY);
                    }
                }
            }
            return fSuccess;
        }

        /// <summary>
        /// Copies all five fields into an existing ExtTVData, which must be non-null.
        /// STDTVControlData and EXTTVControlData create theirs at construction for this.
        /// </summary>
        public static void CopyExtTVData(ref ExtTVData Destination, Utils.CUI_EXTV_DATA Source)
        {
            Destination.u32Default = Source.u32Default;
            Destination.u32Max = Source.u32Max;
            Destination.u32Min = Source.u32Min;
            Destination.u32Step = Source.u32Step;
            Destination.u32Value = Source.u32Value;
        }

        /// <summary>
        /// This overload fills one control inside a driver request structure. ref lets the writes
        /// land in the caller's request field.
        /// </summary>
        public static void CopyExtTVData(ref Utils.CUI_EXTV_DATA Destination, ExtTVData Source)
        {
            Destination.u32Default = Source.u32Default;
            Destination.u32Max = Source.u32Max;
            Destination.u32Min = Source.u32Min;
            Destination.u32Step = Source.u32Step;
            Destination.u32Value = Source.u32Value;
        }

        /// <summary>
        /// Sends the flags plus the full range data of all seven standard controls for curDevice,
        /// not just their values. Returns false without sending if any argument or the device
        /// instance is null. The request is not read back after the call.
        /// </summary>
        public static bool SetStdTVCtrl(CDevice curDevice, STDTVControlData tvStdData)
        {
            bool fSuccess = false;
            IgfxDev ugDev = IgfxDev.GetDevInstance();
            if (null != curDevice && null != ugDev && null != tvStdData)
            {
                Utils.CUI_STD_TV_CONTROL_DATA tvSetStdData = new Utils.CUI_STD_TV_CONTROL_DATA();
                tvSetStdData.u32Device = curDevice.U32DeviceID;
                tvSetStdData.u32Flags = tvStdData.u32Flags;
                CopyExtTVData(ref tvSetStdData.Brightness, tvStdData.Brightness);
                CopyExtTVData(ref tvSetStdData.Contrast, tvStdData.Contrast);
                CopyExtTVData(ref tvSetStdData.Flicker, tvStdData.Flicker);
                CopyExtTVData(ref tvSetStdData.PositionX, tvStdData.PositionX);
                CopyExtTVData(ref tvSetStdData.PositionY, tvStdData.PositionY);
                CopyExtTVData(ref tvSetStdData.SizeX, tvStdData.SizeX);
                CopyExtTVData(ref tvSetStdData.SizeY, tvStdData.SizeY);
                object stdBuff = tvSetStdData;
                fSuccess = ugDev.PutDeviceData(Utils.StdTVControl, ref stdBuff);
            }
            return fSuccess;
        }

        /// <summary>
        /// One adjustable TV control: its current value plus the default, range and step reported
        /// for it. Assign copies the same five fields as CopyExtTVData, but between two managed
        /// objects.
        /// </summary>
        public class ExtTVData
        {
            /// u32Value
            public uint u32Value;
            /// u32Default
            public uint u32Default;
            /// u32Min
            public uint u32Min;
            /// u32Max
            public uint u32Max;
            /// u32Step
            public uint u32Step;

            /// <summary>
            /// Copies the ExtTV data from the given object
            /// </summary>
            public void Assign(ExtTVData SourceData)
            {
                u32Default = SourceData.u32Default;
                u32Max = SourceData.u32Max;
                u32Min = SourceData.u32Min;
                u32Step = SourceData.u32Step;
                u32Value = SourceData.u32Value;
            }
        }

        /// <summary>
        /// Standard TV controls kept as one bundle. Each ExtTVData is created at construction so
        /// that the copy helpers can fill it in place.
        /// </summary>
        public class STDTVControlData
        {
            /// u32Flags
            public uint u32Flags;
            /// curDevice
            public CDevice curDevice = new CDevice();

            // Video parameters
            /// PositionX
            public ExtTVData PositionX = new ExtTVData();
            /// PositionY
            public ExtTVData PositionY = new ExtTVData();
            /// SizeX
            public ExtTVData SizeX = new ExtTVData();
            /// SizeY
            public ExtTVData SizeY = new ExtTVData();
            /// Brightness
            public ExtTVData Brightness = new ExtTVData();
            /// Contrast
            public ExtTVData Contrast = new ExtTVData();
            /// Flicker
            public ExtTVData Flicker = new ExtTVData();
        }

        /// <summary>
        /// Extended TV controls. GetExtTVCtrl and SetExtTVCtrl copy all fourteen ExtTVData fields
        /// in each direction, so a new field needs a line in both.
        /// </summary>
        public class EXTTVControlData
        {
            /// u32Flags
            public uint u32Flags;
            /// curDevice
            public CDevice curDevice = new CDevice();

            /// Sharpness
            public ExtTVData Sharpness = new ExtTVData();
            /// AdaptiveFlicker
            public ExtTVData AdaptiveFlicker = new ExtTVData();
            /// TwoDFlicker
            public ExtTVData TwoDFlicker = new ExtTVData();
            /// Saturation
            public ExtTVData Saturation = new ExtTVData();
            /// Hue
            public ExtTVData Hue = new ExtTVData();
            /// DotCrawl
            public ExtTVData DotCrawl = new ExtTVData();
            /// LumaFilter
            public ExtTVData LumaFilter = new ExtTVData();
            /// ChromaFilter
            public ExtTVData ChromaFilter = new ExtTVData();
            /// DACModeRGB
            public ExtTVData DACModeRGB = new ExtTVData();
            /// DACModeYC
            public ExtTVData DACModeYC = new ExtTVData();
            /// DACModeComposite
            public ExtTVData DACModeComposite = new ExtTVData();
            /// DACModeHDTV
            public ExtTVData DACModeHDTV = new ExtTVData();
            /// DACModeHDRGB
            public ExtTVData DACModeHDRGB = new ExtTVData();
            /// DACModeComponent
            public ExtTVData DACModeComponent = new ExtTVData();
        }

        /// <summary>
        /// Unlike GetStdTVCtrl, the copy here depends only on ErrorOccured not being 1, not on
        /// fSuccess. The returned flag is the transport result alone.
        /// </summary>
        public static bool GetExtTVCtrl(CDevice curDevice, ref EXTTVControlData tvExtData)
        {
            bool fSuccess = false;
            IgfxDev ugDev = IgfxDev.GetDevInstance();
            if (curDevice != null && ugDev != null)
            {
                Utils.CUI_EXT_TV_CONTROL_DATA tvExtCtrl = new Utils.CUI_EXT_TV_CONTROL_DATA();
                tvExtCtrl.u32Device = curDevice.U32DeviceID;
                tvExtCtrl.u32Flags = tvExtData.u32Flags;
                object h = tvExtCtrl;
                fSuccess = ugDev.GetDeviceData(Utils.ExtTVControl, ref h);
                tvExtCtrl = (Utils.CUI_EXT_TV_CONTROL_DATA)h;
                if (1 != tvExtCtrl.ErrorInfo.ErrorOccured)
                {
                    CopyExtTVData(ref tvExtData.AdaptiveFlicker, tvExtCtrl.AdaptiveFlicker);
                    CopyExtTVData(ref tvExtData.ChromaFilter, tvExtCtrl.ChromaFilter);
                    CopyExtTVData(ref tvExtData.DACModeComponent, tvExtCtrl.DACModeComponent);
                    CopyExtTVData(ref tvExtData.DACModeComposite, tvExtCtrl.DACModeComposite);
                    CopyExtTVData(ref tvExtData.DACModeHDRGB, tvExtCtrl.DACModeHDRGB);
                    CopyExtTVData(ref tvExtData.DACModeHDTV, tvExtCtrl.DACModeHDTV);
                    CopyExtTVData(ref tvExtData.DACModeRGB, tvExtCtrl.DACModeRGB);
                    CopyExtTVData(ref tvExtData.DACModeYC, tvExtCtrl.DACModeYC);
                    CopyExtTVData(ref tvExtData.DotCrawl, tvExtCtrl.DotCrawl);
                    CopyExtTVData(ref tvExtData.Hue, tvExtCtrl.Hue);
                    CopyExtTVData(ref tvExtData.LumaFilter, tvExtCtrl.LumaFilter);
                    CopyExtTVData(ref tvExtData.Saturation, tvExtCtrl.Saturation);
                    CopyExtTVData(ref tvExtData.Sharpness, tvExtCtrl.Sharpness);
                    CopyExtTVData(ref tvExtData.TwoDFlicker, tvExtCtrl.TwoDFlicker);
                }
            }
            return fSuccess;
        }

        /// <summary>
        /// Sends the flags plus the full range data of all fourteen extended controls for curDevice
        /// in one PutDeviceData call. Returns false without sending if curDevice or the device
        /// instance is null.
        /// </summary>
        public static bool SetExtTVCtrl(CDevice curDevice, EXTTVControlData tvExtData)
        {
            bool fSuccess = false;
            IgfxDev ugDev = IgfxDev.GetDevInstance();
            if (curDevice != null && ugDev != null)
            {
                Utils.CUI_EXT_TV_CONTROL_DATA tvExtCtrl = new Utils.CUI_EXT_TV_CONTROL_DATA();
                tvExtCtrl.u32Device = curDevice.U32DeviceID;
                tvExtCtrl.u32Flags = tvExtData.u32Flags;
                CopyExtTVData(ref tvExtCtrl.AdaptiveFlicker, tvExtData.AdaptiveFlicker);
                CopyExtTVData(ref tvExtCtrl.ChromaFilter, tvExtData.ChromaFilter);
                CopyExtTVData(ref tvExtCtrl.DACModeComponent, tvExtData.DACModeComponent);
                CopyExtTVData(ref tvExtCtrl.DACModeComposite, tvExtData.DACModeComposite);
                CopyExtTVData(ref tvExtCtrl.DACModeHDRGB, tvExtData.DACModeHDRGB);
                CopyExtTVData(ref tvExtCtrl.DACModeHDTV, tvExtData.DACModeHDTV);
                CopyExtTVData(ref tvExtCtrl.DACModeRGB, tvExtData.DACModeRGB);
                CopyExtTVData(ref tvExtCtrl.DACModeYC, tvExtData.DACModeYC);
                CopyExtTVData(ref tvExtCtrl.DotCrawl, tvExtData.DotCrawl);
                CopyExtTVData(ref tvExtCtrl.Hue, tvExtData.Hue);
                CopyExtTVData(ref tvExtCtrl.LumaFilter, tvExtData.LumaFilter);
                CopyExtTVData(ref tvExtCtrl.Saturation, tvExtData.Saturation);
                CopyExtTVData(ref tvExtCtrl.Sharpness, tvExtData.Sharpness);
                CopyExtTVData(ref tvExtCtrl.TwoDFlicker, tvExtData.TwoDFlicker);
                object h = tvExtCtrl;
                fSuccess = ugDev.PutDeviceData(Utils.ExtTVControl, ref h);
            }
            return fSuccess;
        }
    }
}
