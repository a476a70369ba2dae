using System;

namespace ServiceLibrary
{
    class ColorUtils
    {
        private const string sDesktopGammaLocation = @"Software\Intel\Display\igfxcui\igfxsrvc\DesktopGammaDefault";
        private const string sGammaDefault = "GammaDefault";
        private const string sContrastDefault = "ContrastDefault";
        private const string sHueDefault = "HueDefault";
        private const string sSaturationDefault = "SaturationDefault";
        private const string sBrightnessDefault = "BrightnessDefault";

        /* Color-Format buffer offset */
        private const uint REDGAMMA = 0;
        private const uint GREENGAMMA = 4;
        private const uint BLUEGAMMA = 8;
        private const uint REDBRIGHTNESS = 12;
        private const uint GREENBRIGHTNESS = 16;
        private const uint BLUEBRIGHTNESS = 20;
        private const uint REDCONTRAST = 24;
        private const uint GREENCONTRAST = 28;
        private const uint BLUECONTRAST = 32;
        private const uint REDSATURATION = 36;
        private const uint GREENSATURATION = 40;
        private const uint BLUESATURATION = 44;
        private const uint ALLHUE_BYTE1 = 48;
        private const uint ALLHUE_BYTE2 = 49;
        private const uint GAMUTEXPANSION = 52;

        private const int RedIndex = 0;
        private const int GreenIndex = 1;
        private const int BlueIndex = 2;
        private const int NumColors = 3;

        int m_GammaDefault;
        int m_BrightnessDefault;
        int m_ContrastDefault;
        int m_HueDefault;
        int m_SaturationDefault;

        float[,] RGB_To_YUV_709 = { {  0.256788f,  0.504129f,  0.097906f },
                                  { -0.148223f, -0.290993f,  0.439216f },
                                  {  0.439216f, -0.367788f, -0.071427f },
                                    };

        float[,] YUV_To_RGB_709 = { { 1.164383f,  0.000000f,  1.596027f },
                                  { 1.164383f, -0.391762f, -0.812968f },
                                  { 1.164383f,  2.017232f,  0.000000f },
                                    };

        float[,] RGB_To_YUV_601 = {{0.299000f, 0.587000f, 0.114000f },
                                   {-0.169000f,-0.322000f, 0.500000f },
                                   {0.500000f,  -0.419000f,-0.081300f},
                                            };

        float[,] YUV_To_RGB_601 = {{1.000000f, 0.000000f, 1.407500f },
                                  {1.000000f,-0.345500f,-0.716900f},
                                  {1.000000f, 1.779000f, 0.000000f},
                                             };


        //*********************************************************************
        //Method: ColorUtils
        //Description: Constructor for ColorUtils class. 
        //
        //Parameters:
        //
        //Outputs:
        //*****/
        public ColorUtils()
        {
            GetDefaultDesktopGamma();
        }

        //*********************************************************************
        //Method:IsSupported (CDevice curDevice, ref bool bSupported)
        //Description: Verify whether Color Adjustments features are supported for 
        //              specified device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT:
        //       bSupported: TRUE if Color Corrections are supported
        //                 : FALSE if Color Corrections are not supported
        //
        //*****/


        public bool IsSupported (CDevice curDevice , ref bool bSupported)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }
            if (curDevice.U32DeviceID == 0)
            {
                return bStatus;
            }

            IgfxDev curDev = IgfxDev.GetDevInstance();
            if (curDevice.U32DeviceID != 0 && curDev != null)
            {
                Utils.CUIBOOLEAN cuiBoolean = new Utils.CUIBOOLEAN();
                cuiBoolean.dwDevice = curDevice.U32DeviceID;

                object pParam = cuiBoolean;
                bStatus = curDev.GetDeviceData(Utils.GammaSupport, ref pParam);
                cuiBoolean = (Utils.CUIBOOLEAN)pParam;

                if (cuiBoolean.ErrorInfo.ErrorOccured == 0)
                { 
                    bSupported = (cuiBoolean.Value == 1)? true : false;
                }
                else
                {
                    bStatus = false;
                }
            }
            return bStatus;
        }

        //*********************************************************************
        //Method: GetMainScreenGammaValues(CDevice curDevice,ref ColorFeature feature)
        //Description: Retrieve the Default, Minimum and Maximum Gamma 
        //             values for the given device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT:
        //       feature.I32DefaultValue: Default Gamma value for the given device
        //       feature.I32MinValue: Minimum Gamma value for the given device
        //       feature.I32MaxValue: Maximum Gamma value for the given device
        //
        //*****/

        public bool GetMainScreenGammaValues (CDevice curDevice, ref ColorFeature feature)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }

            if (curDevice.U32DeviceID != 0 && feature != null)
            {
                feature.I32DefaultValue = m_GammaDefault;
                feature.I32MinValue = 40;
                feature.I32MaxValue = 500;

                bStatus = true;
             }

            return bStatus;
        }

        //*********************************************************************
        //Method: GetMainScreenBrightnessValues(CDevice curDevice,ref ColorFeature feature)
        //Description: Retrieve the Default, Minimum and Maximum Brightness 
        //             values for the given device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT:
        //       feature.I32DefaultValue: Default Brightness value for the given device
        //       feature.I32MinValue: Minimum Brightness value for the given device
        //       feature.I32MaxValue: Maximum Brightness value for the given device
        //
        //*****/

        public bool GetMainScreenBrightnessValues(CDevice curDevice, ref ColorFeature feature)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }

            if (curDevice.U32DeviceID != 0 && feature != null)
            {
                feature.I32DefaultValue = m_BrightnessDefault;
                feature.I32MinValue = -60;
                feature.I32MaxValue = 100;

                bStatus = true;
            }

            return bStatus;
        }

        //*********************************************************************
        //Method: GetMainScreenContrastValues(CDevice curDevice,ref ColorFeature feature)
        //Description: Retrieve the Default, Minimum and Maximum Contrast 
        //             values for the given device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT:
        //       feature.I32DefaultValue: Default Contrast value for the given device
        //       feature.I32MinValue: Minimum Contrast value for the given device
        //       feature.I32MaxValue: Maximum Contrast value for the given device
        //
        //*****/

        public bool GetMainScreenContrastValues(CDevice curDevice, ref ColorFeature feature)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }

            if (curDevice.U32DeviceID != 0 && feature != null)
            {
                feature.I32DefaultValue = m_ContrastDefault;
                feature.I32MinValue = 40;
                feature.I32MaxValue = 100;

                bStatus = true;
            }

            return bStatus;
        }

        //*********************************************************************
        //Method: GetMainScreenHueValues(CDevice curDevice,ref ColorFeature feature)
        //Description: Retrieve the Default, Minimum and Maximum Hue 
        //             values for the given device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT:
        //       feature.I32DefaultValue: Default Hue value for the given device
        //       feature.I32MinValue: Minimum Hue value for the given device
        //       feature.I32MaxValue: Maximum Hue value for the given device
        //
        //*****/

        public bool GetMainScreenHueValues(CDevice curDevice, ref ColorFeature feature)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }
            if (curDevice.U32DeviceID != 0 && feature != null)
            {
                feature.I32DefaultValue = m_HueDefault;
                feature.I32MinValue = 0;
                feature.I32MaxValue = 360;

                bStatus = true;
            }

            return bStatus;

        }

        //*********************************************************************
        //Method: GetMainScreenSaturationValues(CDevice curDevice,ref ColorFeature feature)
        //Description: Retrieve the Default, Minimum and Maximum Saturation 
        //             values for the given device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT:
        //       feature.I32DefaultValue: Default Saturation value for the given device
        //       feature.I32MinValue: Minimum Saturation value for the given device
        //       feature.I32MaxValue: Maximum Saturation value for the given device
        //
        //*****/
        public bool GetMainScreenSaturationValues(CDevice curDevice, ref ColorFeature feature)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }
            if (curDevice.U32DeviceID != 0 && feature != null)
            {
                feature.I32DefaultValue = m_SaturationDefault;
                feature.I32MinValue = -100;
                feature.I32MaxValue = 100;

                bStatus = true;
            }

            return bStatus;

        }



        //*********************************************************************
        //Method: GetColor(CDevice curDevice, ref ColorFeature Gamma,ref ColorFeature Brightness, 
        //                  ref ColorFeature Contrast, ref ColorFeature Hue,ref ColorFeature Saturation,
        //                 ref GamutExpansion gamutExpansion)
        //Description: Retrieve the Current Gamma, Brightness, Contrast, 
        //              Hue, Saturation and Gamut Expansion Values 
        //              for the given device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT:
        //       Gamma: Structure containing current Gamma values for the given device
        //       Brightness: Structure containing current Brightness values for the given device
        //       Contrast: Structure containing current Contrast values for the given device
        //       Hue: Structure containing current Hue values for the given device
        //       Saturation: Structure containing current Saturation values for the given device
        //       GamutExpansion: Structure containing current GamutExpansion values for the given device
        //*****/
       public bool GetColor (CDevice curDevice, ref ColorFeature Gamma,ref ColorFeature Brightness, ref ColorFeature Contrast, ref ColorFeature Hue,ref ColorFeature Saturation, ref GamutExpansion gamutExpansion)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }

            IgfxDev curDev = IgfxDev.GetDevInstance();
            if (curDevice.U32DeviceID != 0 && Gamma != null && Brightness != null && Contrast != null && curDev != null)
            {
                Utils.CUI_COLOR_VALUES cuiColorValues = new Utils.CUI_COLOR_VALUES();
                cuiColorValues.Init();
                cuiColorValues.dwDeviceID = curDevice.U32DeviceID;

                object pParam = cuiColorValues;
                
                bStatus = curDev.GetDeviceData(Utils.ColorValues, ref pParam);
                cuiColorValues = (Utils.CUI_COLOR_VALUES)pParam;
                
                if (bStatus == false)
                {
                    SetDefaultColorValues(ref cuiColorValues.colorBuffer);
                    bStatus = true;
                }


                Gamma.I32CurrentValues[RedIndex] = cuiColorValues.colorBuffer[REDGAMMA + 0] | (cuiColorValues.colorBuffer[REDGAMMA + 1] << 8);
                Gamma.I32CurrentValues[GreenIndex] = cuiColorValues.colorBuffer[GREENGAMMA + 0] | (cuiColorValues.colorBuffer[GREENGAMMA + 1] << 8);
                Gamma.I32CurrentValues[BlueIndex] = cuiColorValues.colorBuffer[BLUEGAMMA + 0] | (cuiColorValues.colorBuffer[BLUEGAMMA + 1] << 8);
                if (cuiColorValues.colorBuffer[REDBRIGHTNESS] > 100)
                {
                    Brightness.I32CurrentValues[RedIndex] = cuiColorValues.colorBuffer[REDBRIGHTNESS] - 256;
                }
                else
                {
                    Brightness.I32CurrentValues[RedIndex] = cuiColorValues.colorBuffer[REDBRIGHTNESS];
                }
                
                if (cuiColorValues.colorBuffer[GREENBRIGHTNESS] > 100)
                {
                    Brightness.I32CurrentValues[GreenIndex] = cuiColorValues.colorBuffer[GREENBRIGHTNESS] - 256;
                }
                else
                {
                    Brightness.I32CurrentValues[GreenIndex] = cuiColorValues.colorBuffer[GREENBRIGHTNESS];
                }
                
                if (cuiColorValues.colorBuffer[BLUEBRIGHTNESS] > 100)
                {
                    Brightness.I32CurrentValues[BlueIndex] = cuiColorValues.colorBuffer[BLUEBRIGHTNESS] - 256;
                }
                else
                {
                    Brightness.I32CurrentValues[BlueIndex] = cuiColorValues.colorBuffer[BLUEBRIGHTNESS];
                }
                
                Contrast.I32CurrentValues[RedIndex]   = cuiColorValues.colorBuffer[REDCONTRAST];
                Contrast.I32CurrentValues[GreenIndex] = cuiColorValues.colorBuffer[GREENCONTRAST];
                Contrast.I32CurrentValues[BlueIndex]  = cuiColorValues.colorBuffer[BLUECONTRAST];
                if (Saturation != null)
                {
                    if (cuiColorValues.colorBuffer[REDSATURATION] > 100)
                    {
                        Saturation.I32CurrentValues[RedIndex] = cuiColorValues.colorBuffer[REDSATURATION] - 256;
                    }
                    else
                    {
                        Saturation.I32CurrentValues[RedIndex] = cuiColorValues.colorBuffer[REDSATURATION];
                    }
                    
                    if (cuiColorValues.colorBuffer[GREENSATURATION] > 100)
                    {
                        Saturation.I32CurrentValues[GreenIndex] = cuiColorValues.colorBuffer[GREENSATURATION] - 256;
                    }
                    else
                    {
                        Saturation.I32CurrentValues[GreenIndex] = cuiColorValues.colorBuffer[GREENSATURATION];
                    }

                    if (cuiColorValues.colorBuffer[BLUESATURATION] > 100)
                    {
                        Saturation.I32CurrentValues[BlueIndex] = cuiColorValues.colorBuffer[BLUESATURATION] - 256;
                    }
                    else
                    {
                        Saturation.I32CurrentValues[BlueIndex] = cuiColorValues.colorBuffer[BLUESATURATION];
                    }

                }

                if (Hue != null)
                {
                    Hue.I32CurrentValues[0] = cuiColorValues.colorBuffer[ALLHUE_BYTE1];
                    if (cuiColorValues.colorBuffer[ALLHUE_BYTE2] != 0)
                    {
                        Hue.I32CurrentValues[0] = Hue.I32CurrentValues[0] + cuiColorValues.colorBuffer[ALLHUE_BYTE2] + 1;
                    }
                }
                
                if (gamutExpansion != null)
                {
                    gamutExpansion.bEnabled = Convert.ToBoolean(cuiColorValues.colorBuffer[GAMUTEXPANSION] & 0x80);
                    gamutExpansion.GamutExpansionLevel = Convert.ToUInt32(cuiColorValues.colorBuffer[GAMUTEXPANSION] & 0x7F);
                    if (gamutExpansion.GamutExpansionLevel == 0)
                    {
                        gamutExpansion.GamutExpansionLevel = 5;
                    }
                }
            }
            return bStatus;
        }
        //*********************************************************************
        //Method:SetColor(CDevice curDevice, ColorFeature Gamma,ColorFeature Brightness, 
        //                  ColorFeature Contrast, ColorFeature Hue,ColorFeature Saturation,
        //                 GamutExpansion gamutExpansion)
        //Description: Set the Gamma, Brightness, Contrast, Hue, Saturation and 
        //             Gamut Expansion Values for the given device
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //       Gamma: Structure containing current Gamma values for the given device
        //       Brightness: Structure containing current Brightness values for the given device
        //       Contrast: Structure containing current Contrast values for the given device
        //       Hue: Structure containing current Hue values for the given device
        //       Saturation: Structure containing current Saturation values for the given device
        //       GamutExpansion: Structure containing current GamutExpansion values for the given device
        //
        //*****/
       public bool SetColor(CDevice curDevice, ColorFeature Gamma, ColorFeature Brightness, ColorFeature Contrast, ColorFeature Hue, ColorFeature Saturation, GamutExpansion gamutExpansion)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }

            IgfxDev curDev = IgfxDev.GetDevInstance();
            if (curDevice.U32DeviceID != 0 && Gamma != null && Brightness != null && Contrast != null && curDev != null)
            {
                Utils.CUI_COLOR_VALUES cuiColorValues = new Utils.CUI_COLOR_VALUES();
                cuiColorValues.Init();
                cuiColorValues.dwDeviceID = curDevice.U32DeviceID;

                
                cuiColorValues.colorBuffer[REDGAMMA + 0]    = (byte)Gamma.I32CurrentValues[RedIndex];
                cuiColorValues.colorBuffer[REDGAMMA + 1]    = (byte)(Gamma.I32CurrentValues[RedIndex] >> 8);
                cuiColorValues.colorBuffer[GREENGAMMA + 0]  = (byte)Gamma.I32CurrentValues[GreenIndex];
                cuiColorValues.colorBuffer[GREENGAMMA + 1]  = (byte)(Gamma.I32CurrentValues[GreenIndex] >> 8);
                cuiColorValues.colorBuffer[BLUEGAMMA + 0]   = (byte)Gamma.I32CurrentValues[BlueIndex];
                cuiColorValues.colorBuffer[BLUEGAMMA + 1]   = (byte)(Gamma.I32CurrentValues[BlueIndex] >> 8);
            
                cuiColorValues.colorBuffer[REDBRIGHTNESS]     = (byte)Brightness.I32CurrentValues[RedIndex];
                cuiColorValues.colorBuffer[GREENBRIGHTNESS]   = (byte)Brightness.I32CurrentValues[GreenIndex];
                cuiColorValues.colorBuffer[BLUEBRIGHTNESS]    = (byte)Brightness.I32CurrentValues[BlueIndex];

                cuiColorValues.colorBuffer[REDCONTRAST]       = (byte)Contrast.I32CurrentValues[RedIndex];
                cuiColorValues.colorBuffer[GREENCONTRAST]     = (byte)Contrast.I32CurrentValues[GreenIndex];
                cuiColorValues.colorBuffer[BLUECONTRAST]      = (byte)Contrast.I32CurrentValues[BlueIndex];
                
                if (Saturation != null)
                {
                    cuiColorValues.colorBuffer[REDSATURATION]     = (byte)Saturation.I32CurrentValues[RedIndex];
                    cuiColorValues.colorBuffer[GREENSATURATION] = (byte)Saturation.I32CurrentValues[GreenIndex];
                    cuiColorValues.colorBuffer[BLUESATURATION] = (byte)Saturation.I32CurrentValues[BlueIndex];
                }

                if (Hue != null)
                {
                    byte hue_value_low = (byte)Hue.I32CurrentValues[0];
                    byte hue_value_high = 0;

                    if (Hue.I32CurrentValues[0] > 255)
                    {
                        hue_value_high = 255;
                    }
                    cuiColorValues.colorBuffer[ALLHUE_BYTE1] = hue_value_low;
                    cuiColorValues.colorBuffer[ALLHUE_BYTE2] = hue_value_high;
                }

                if (gamutExpansion != null && gamutExpansion.bSupported)
                {
                    cuiColorValues.colorBuffer[GAMUTEXPANSION] = (byte)gamutExpansion.GamutExpansionLevel;
                    if (gamutExpansion.bEnabled == true)
                    {
                        //set the MSB
                        cuiColorValues.colorBuffer[GAMUTEXPANSION] = (byte)(cuiColorValues.colorBuffer[GAMUTEXPANSION] | Convert.ToInt32(0x80));
                    }
                }

                object pParam = cuiColorValues;
                curDev.PutDeviceData(Utils.ColorValues, ref pParam);
                bStatus = UpdateMainGammaRamp(curDevice);
            }

            return bStatus;
        }


        //*********************************************************************
        //Method:get_GammaRamp(CDevice curDevice, ref GammaRamp gRamp)
        //Description: Retrieves current device's gamma ramp. 
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT: 
        //       gRamp: Structure containing Red, Green and Blue component values of the device's gamma ramp
        //
        //*****/
        public bool get_GammaRamp(CDevice curDevice, ref GammaRamp gRamp)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }
            byte[] pColor = new byte[56];
            uint[] lG  = new uint [3];
            int[]  lB  = new int [3];
            uint[] lC  = new uint [3];
            if (curDevice.U32DeviceID != 0 && gRamp != null)
            {
                bStatus = GetColor(curDevice, ref pColor);
                if (bStatus == true)
                {
                    lG[RedIndex] = (uint)(pColor[REDGAMMA + 0] | (pColor[REDGAMMA + 1] << 8));
                    lG[GreenIndex] = (uint)(pColor[GREENGAMMA + 0] | (pColor[GREENGAMMA + 1] << 8));
                    lG[BlueIndex] = (uint)(pColor[BLUEGAMMA + 0] | (pColor[BLUEGAMMA + 1] << 8));
                    
                    if (pColor[REDBRIGHTNESS] > 100)
                    {
                        lB[RedIndex] = pColor[REDBRIGHTNESS] - 256;
                    }
                    else
                    {
                        lB[RedIndex] = pColor[REDBRIGHTNESS];
                    }
                    if (pColor[GREENBRIGHTNESS] > 100)
                    {
                        lB[GreenIndex] = pColor[GREENBRIGHTNESS] - 256;
                    }
                    else
                    {
                        lB[GreenIndex] = pColor[GREENBRIGHTNESS];
                    }
                    if (pColor[BLUEBRIGHTNESS] > 100)
                    {
                        lB[BlueIndex] = pColor[BLUEBRIGHTNESS] - 256;
                    }
                    else
                    {

                        lB[BlueIndex] = pColor[BLUEBRIGHTNESS];
                    }

                    lC[RedIndex] = (uint)pColor[REDCONTRAST];
                    lC[GreenIndex] = (uint)pColor[GREENCONTRAST];
                    lC[BlueIndex] = (uint)pColor[BLUECONTRAST];
                }

                Utils.GAMMA_BUFFER Gamma = new Utils.GAMMA_BUFFER();
                Gamma.Init();
                GenerateMainGammaRamp(ref Gamma, lG, lB, lC);
                for (int c = 0; c < 256; c++)
                {
                    gRamp.u16Red[c]   = Gamma.Red[c];
                    gRamp.u16Blue[c]  = Gamma.Blue[c];
                    gRamp.u16Green[c] = Gamma.Green[c];
                }                
            }
            return bStatus;
        }

        //*********************************************************************
        //Method:IsHLSSupported(CDevice curDevice, ref bool bSupported)
        //Description: Verifies whether Hue and Saturation Corrections are supported by 
        //             the current device
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT: 
        //       bSupported: true if supported
        //                 : false if not supported
        //
        //*****/
       public bool IsHLSSupported(CDevice curDevice, ref bool bSupported)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }

            IgfxDev curDev = IgfxDev.GetDevInstance();
            if (curDev != null && curDevice.U32DeviceID != 0)
            {
                Utils.CUI_HLS_ARGS HLSArgs = new Utils.CUI_HLS_ARGS();
                HLSArgs.Init();
                HLSArgs.stCustomWGParams.Init();
                HLSArgs.dwDisplayUID = curDevice.U32DeviceID;

                object pParam = HLSArgs;
                
                bStatus = curDev.GetDeviceData(Utils.HLSArgs, ref pParam);

                if (((Utils.CUI_HLS_ARGS)pParam).ErrorInfo.ErrorOccured == 0)
                {
                    bSupported = (((Utils.CUI_HLS_ARGS)pParam).bIsFeatureSupported == 1) ? true : false;
                }
            }
            return bStatus;
        }

        //*********************************************************************
        //Method: GetColorSpace(CDevice curDevice, ref bool bRGB)
        //Description: Retrieve Current Color Space (RGB/ other) for the device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT: 
        //        bRGB = true    Current color space is RGB
        //               false   Current color space is other than RGB 
        //
        //*****/
       public bool GetColorSpace(CDevice curDevice, ref bool bRGB)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }

            IgfxDev curDev = IgfxDev.GetDevInstance();
            if (curDev != null && curDevice.U32DeviceID != 0)
            {
                Utils.CUI_HLS_ARGS HLSArgs = new Utils.CUI_HLS_ARGS();
                HLSArgs.Init();
                HLSArgs.dwDisplayUID = curDevice.U32DeviceID;

                object pParam = HLSArgs;
                
                bStatus = curDev.GetDeviceData(Utils.HLSArgs, ref pParam);

                if (((Utils.CUI_HLS_ARGS)pParam).ErrorInfo.ErrorOccured == 0)
                {
                    bRGB = (((Utils.CUI_HLS_ARGS)pParam).bIsRGB == 1) ? true : false;
                }
           }
            return bStatus;
        }

       //*********************************************************************
        //Method: SetHueSaturationValues(CDevice curDevice, int Hue, int Saturation)
        //Description: Set the Current Hue and Saturation Corrections for the device.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //       Hue:  Hue values
        //       Saturation:  Saturation values
        //OUTPUT: 
        //
        //*****/
       public bool SetHueSaturationValues(CDevice curDevice, int Hue, int Saturation)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }
            
            IgfxDev curDev = IgfxDev.GetDevInstance();
            bool bRGB = false;
            if (curDevice.U32DeviceID != 0 && curDev != null)
            {
                Utils.CUI_HLS_ARGS HLSArgs = new Utils.CUI_HLS_ARGS();
                HLSArgs.Init();
                HLSArgs.dwDisplayUID = curDevice.U32DeviceID;
                GetColorSpace(curDevice, ref bRGB);

                if ((Hue == 0 || 360 == Hue ) && Saturation == 0)
                {
                    HLSArgs.CoEff[0] = HLSArgs.CoEff[4] = HLSArgs.CoEff[8] = 1;
                }
                else
                {
                    ApplyHueSaturationCorrection(Hue, Saturation, bRGB, ref HLSArgs.CoEff);
                }
                
                object pParam = HLSArgs;
                
                bStatus = curDev.PutDeviceData(Utils.HLSArgs, ref pParam);
            }
            return bStatus;
        }


        //*********************************************************************
        //Method:GetColor(CDevice curDevice, ref byte[] pColor)
        //Description: Retrieves Color configuration buffer.
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT: 
        //  pColor: pColor[0],[1]  Red Gamma
        //          pColor[2],[3]  Unused
        //          pColor[4],[5]  Green Gamma
        //          pColor[6],[7]  Unused
        //          pColor[8],[9]  Blue Gamma
        //          pColor[10],[11] Unused
        //          pColor[12]    Red Brightness  
        //          pColor[16]    Green Brightness  
        //          pColor[20]    Blue Brightness  
        //          pColor[24]    Red Contrast  
        //          pColor[28]    Green Contrast  
        //          pColor[32]    Blue Contrast  
        //          pColor[36]    Red Saturation
        //          pColor[40]    Green Saturation
        //          pColor[44]    Blue Saturation
        //          pColor[48]    All-hue Shift 0~255
        //          pColor[49]    All-hue Shift 256~360
        //          pColor[52]    Gamut Expansion
        //
        //*****/
        bool GetColor(CDevice curDevice, ref byte[] pColor)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }
            IgfxDev curDev = IgfxDev.GetDevInstance();
            if (curDev != null && curDevice.U32DeviceID != 0)
            {
                Utils.CUI_COLOR_VALUES cuiColorValues = new Utils.CUI_COLOR_VALUES();
                cuiColorValues.Init();
                cuiColorValues.dwDeviceID = curDevice.U32DeviceID;

                object pParam = cuiColorValues;
                bStatus = curDev.GetDeviceData(Utils.ColorValues, ref pParam);
                if (((Utils.CUI_COLOR_VALUES)pParam).ErrorInfo.ErrorOccured == 0)
                {
                    for (int i = 0; i < 56; i++)
                    {
                        pColor[i] = ((Utils.CUI_COLOR_VALUES)pParam).colorBuffer[i];                        
                    }                  
                }
                else
                {
                    if (bStatus == false)
                    {
                        SetDefaultColorValues(ref pColor);
                        bStatus = true;
                    }
                }

                
            }
            return bStatus;
        }

        //*********************************************************************
        //Method:UpdateMainGammaRamp(CDevice curDevice)
        //Description: Applies the specified gamma ramp to the device.
        //INPUT: 
        //      curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT: 
        //*****/
       bool UpdateMainGammaRamp(CDevice curDevice)
        {
            bool bStatus = false;
            if (curDevice == null)
            {
                return bStatus;
            }

            byte[] pColor = new byte[56];
            uint[] lG = new uint[3];
            int[] lB = new int[3];
            uint[] lC = new uint[3];
            Utils.GAMMA_BUFFER_WERRROR GammaError = new Utils.GAMMA_BUFFER_WERRROR();
            
            IgfxDev curDev = IgfxDev.GetDevInstance();
            
            if (curDev != null && curDevice.U32DeviceID != 0)
            {
                bStatus = GetColor(curDevice, ref pColor);
                if (bStatus == true)
                {
                    lG[RedIndex] = (uint)(pColor[REDGAMMA + 0] | (pColor[REDGAMMA + 1] << 8));
                    lG[GreenIndex] = (uint)(pColor[GREENGAMMA + 0] | (pColor[GREENGAMMA + 1] << 8));
                    lG[BlueIndex] = (uint)(pColor[BLUEGAMMA + 0] | (pColor[BLUEGAMMA + 1] << 8));

                    if (pColor[REDBRIGHTNESS] > 100)
                    {
                        lB[RedIndex] = pColor[REDBRIGHTNESS] - 256;
                    }
                    else
                    {
                        lB[RedIndex] = pColor[REDBRIGHTNESS];
                    }
                    
                    if (pColor[GREENBRIGHTNESS] > 100)
                    {
                        lB[GreenIndex] = pColor[GREENBRIGHTNESS] - 256;
                    }
                    else
                    {
                        lB[GreenIndex] = pColor[GREENBRIGHTNESS];
                    }
                    
                    if (pColor[BLUEBRIGHTNESS] > 100)
                    {
                        lB[BlueIndex] = pColor[BLUEBRIGHTNESS] - 256;
                    }
                    else
                    {

                        lB[BlueIndex] = pColor[BLUEBRIGHTNESS];
                    }

                    lC[RedIndex] = (uint)pColor[REDCONTRAST];
                    lC[GreenIndex] = (uint)pColor[GREENCONTRAST];
                    lC[BlueIndex] = (uint)pColor[BLUECONTRAST];

                    GammaError.Gamma.Init();
                    GammaError.dwDevice = curDevice.U32DeviceID;
                    GenerateMainGammaRamp(ref GammaError.Gamma, lG, lB, lC);

                    object pParam = GammaError;
                    bStatus = curDev.PutDeviceData(Utils.Gamma, ref pParam);
                }
            }
            return bStatus;
        }

        

       //*********************************************************************
        //Method:GetDriverDefaultValues()
        //Description: Retrieves Default Brightness, Gamma and Contrast.
        //INPUT: 
        //OUTPUT:
        //
        //*****/
        bool GetDriverDefaultValues()
        {
            bool bStatus = false;

            IgfxDev curDev = IgfxDev.GetDevInstance();
            
            if (curDev != null)
            {
                object pParam = (object) new Utils.CUI_COLOR_DEFAULT();

                bStatus = curDev.GetDeviceData(Utils.DefaultColorValues, ref pParam);

                if (((Utils.CUI_COLOR_DEFAULT)pParam).ErrorInfo.ErrorOccured == 0)
                {
                    if (bStatus == true)
                    {
                        m_BrightnessDefault = ((Utils.CUI_COLOR_DEFAULT)pParam).iBrightnessDefault;
                        m_GammaDefault = ((Utils.CUI_COLOR_DEFAULT)pParam).iGammaDefault;
                        m_GammaDefault = m_GammaDefault * 10;
                        m_ContrastDefault = ((Utils.CUI_COLOR_DEFAULT)pParam).iContrastDefault;
                    }
                }
            }
            return bStatus;
        }

        

        //*********************************************************************
        //Method: SetDefaultColorValues(ref byte[] pColor)
        //Description: Sets the default color values for Brightness, Contrast, 
        //             Gamma, Hue and Saturation
        //INPUT: 
        //       pColor: Array to which default color information is written
        //
        //*****/

        public void SetDefaultColorValues(ref byte[] pColor)
        {
            pColor[REDGAMMA + 0] = pColor[GREENGAMMA + 0] = pColor[BLUEGAMMA + 0] = (byte)(0xFF & m_GammaDefault); 
            pColor[REDGAMMA + 1] = pColor[GREENGAMMA + 1] = pColor[BLUEGAMMA + 1] = (byte)((0xFF00 & m_GammaDefault) >> 8);
            pColor[REDBRIGHTNESS] = pColor[GREENBRIGHTNESS] = pColor[BLUEBRIGHTNESS] = (byte)m_BrightnessDefault;
            pColor[REDCONTRAST] = pColor[GREENCONTRAST] = pColor[BLUECONTRAST] = (byte)m_ContrastDefault;
            pColor[REDSATURATION] = pColor[GREENSATURATION] = pColor[BLUESATURATION] = (byte)m_SaturationDefault;
            byte hue_value_low = (byte)m_HueDefault;
            byte hue_value_high = 0;

            if (m_HueDefault > 255)
            {
                hue_value_high = 255;
            }
            pColor[ALLHUE_BYTE1] = hue_value_low;
            pColor[ALLHUE_BYTE2] = hue_value_high;
        }

        //*********************************************************************
        //Method:GetColorDefault(out iBrightnessDefault,out iContrastDefault,
        //                        out iGammaDefault,out iHueDefault,out iSaturationDefault)
        //Description: Retrieves Default Brightness, Gamma, Contrast, Hue and Saturation.
        //INPUT: 
        //OUTPUT: iBrightnessDefault: Default Brightness value
        //        iContrastDefault:   Default Contrast value
        //        iGammaDefault:      Default Gamma value
        //        iHueDefault:        Default Hue value
        //        iSaturationDefault: Default Saturation value
        //
        //*****/
        public int GetColorDefault(out int iBrightnessDefault, out int iContrastDefault, out int iGammaDefault, out int iHueDefault, out int iSaturationDefault)
        {
            iBrightnessDefault = m_BrightnessDefault;
            iContrastDefault = m_ContrastDefault;
            iGammaDefault = m_GammaDefault;
            iHueDefault = m_HueDefault;
            iSaturationDefault = m_SaturationDefault;

            return 0;
        }

        //*********************************************************************
        //Method: GetDefaultDesktopGamma()
        //Description: Retrieves user defined default values if any or driver 
        //             default values.
        //INPUT: 
        //OUTPUT:
        //*****/
        void GetDefaultDesktopGamma()
        {
            bool bBrightness = false;
            bool bContrast = false;
            bool bHue = false;
            bool bGamma = false;
            bool bSaturation = false;

            Microsoft.Win32.RegistryKey key;
                        
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sDesktopGammaLocation);
            if (key != null)
            {
                String sBrightness = null;
                String sContrast  = null;
                String sHue  = null;
                String sGamma = null;
                String sSaturation = null;

                if (key.GetValue(sBrightnessDefault) != null)
                {
                    sBrightness = key.GetValue(sBrightnessDefault).ToString();
                }
                if (key.GetValue(sContrastDefault) != null)
                {
                    sContrast = key.GetValue(sContrastDefault).ToString();
                }
                if (key.GetValue(sHueDefault) != null)
                {
                    sHue = key.GetValue(sHueDefault).ToString();
                }
                if (key.GetValue(sGammaDefault) != null)
                {
                    sGamma = key.GetValue(sGammaDefault).ToString();
                }
                if (key.GetValue(sSaturationDefault) != null)
                {
                    sSaturation = key.GetValue(sSaturationDefault).ToString();
                }

                if (sBrightness != null)
                {
                    m_BrightnessDefault = Convert.ToInt32(sBrightness, 10);
                    bBrightness = true;
                }
                if (sContrast != null)
                {
                    m_ContrastDefault = Convert.ToInt32(sContrast, 10);
                    bContrast = true;
                }
                if (sGamma != null)
                {
                    m_GammaDefault = Convert.ToInt32(Convert.ToDouble(sGamma) * 100);
                    bGamma = true;
                }
                if (sHue != null)
                {
                    m_HueDefault = Convert.ToInt32(sHue, 10);
                    bHue = true;
                }
                if (sSaturation != null)
                {
                    m_SaturationDefault = Convert.ToInt32(sSaturation, 10);
                    bSaturation = true;
                }
                key.Close();
            }

            if ((bBrightness == false) || (bContrast == false) || (bGamma == false))
            {
                bool bstatus = GetDriverDefaultValues();

                if (bstatus == true)
                {
                    bBrightness = true;
                    bContrast = true;
                    bGamma = true;
                    bHue = true;
                    bSaturation = true;
                }
            }

            //set defaults which are not present in registry/driver to something 
            //identfiable
            if ((bBrightness == false) || (-60 > m_BrightnessDefault) || (100 < m_BrightnessDefault)) 
            {
                m_BrightnessDefault = 0;
            }
            if ((bContrast == false) || (40 > m_ContrastDefault) || (100 < m_ContrastDefault))
            {
                m_ContrastDefault = 50;
            }
            if ((bGamma == false) || (40 > m_GammaDefault) || (500 < m_GammaDefault))
            {
                m_GammaDefault = 100;
            }
            if ((bHue == false) || (0 > m_HueDefault) || (360 < m_HueDefault))
            {
                m_HueDefault = 0;
            }
            if ((bSaturation == false) || (-100 > m_SaturationDefault) || (100 < m_SaturationDefault))
            {
                m_SaturationDefault = 0;
            }
        }


        //*********************************************************************
        //Method: GenerateMainGammaRamp(ref Utils.GAMMA_BUFFER pGamma, uint[] lGamma, 
        //                                int[] lBrightness, uint[] lContrast)
        //Description: Generated the gamma ramp using Gamma, Brightness and Contrast values
        //INPUT:
        //      lGammac[] -Gamma value of the Red, Green and Blue components
        //      lBrightness[] -Brightness value of the Red, Green and Blue components
        //      lContrast[] -Contrast value of the Red, Green and Blue components
        //OUTPUT:
        //      pGamma -Retrieves generated gamma ramp
        //
        //*****/

        void GenerateMainGammaRamp(ref Utils.GAMMA_BUFFER pGamma, uint[] lGamma, int[] lBrightness, uint[] lContrast)
        {
            double dGamma;
            double dBrightness;
            double dContrast;
            double gn;
            double Contrast = 0;
            for (uint i = 0; i < 3; i++)
            {
                dGamma = lGamma[i];
                gn = 100 / dGamma;
                dBrightness = lBrightness[i];
                dContrast = lContrast[i];
                double xx;
                double gg;
                double v;
                int d;
                int z = (int)(dContrast - 50);
                if (z == 0)
                {
                    Contrast = 1;
                }
                else if (z < 0)
                {
                    Contrast = 1.0 - (Math.Abs(z) / 50f);
                }
                else if (z > 0)
                {
                    Contrast = 1.0 + (4.0 * z) / 50.0;
                }

                for (int x = 0; x < 256; x++)
                {
                    d = (int)((x * Contrast) + dBrightness);
                    v = d / 255.0;
                    xx = Math.Pow(v, gn);
                    
                    gg = xx / v;
                    d = (int)(d * gg);
                    if (d < 0)
                    {
                        d = 0;
                    }
                    else if (d > 255)
                    {
                        d = 255;
                    }

                    if (i == RedIndex)
                    {
                        pGamma.Red[x] = (ushort)d;
                        pGamma.Red[x] = (byte)d;
                        pGamma.Red[x] = (ushort)((pGamma.Red[x]) << 8);
                    }
                    else if (i == GreenIndex)
                    {
                        pGamma.Green[x] = (byte)d;
                        pGamma.Green[x] = (ushort)((pGamma.Green[x]) << 8);
                    }
                    else
                    {
                        pGamma.Blue[x] = (byte)d;
                        pGamma.Blue[x] = (ushort)((pGamma.Blue[x]) << 8);
                    }
                }
            }
        }

        //*********************************************************************
        //Method: ApplyHueSaturationCorrection(int Hue, int Saturation, bool bRGB, ref float[] pCoEff)
        //Description: Calculate Hue and Saturation coefficients
        //INPUT: 
        //       Hue:  Hue values
        //       Saturation: Saturation values
        //       bRGB: TRUE if current Color space is RGB
        //             FALSE if current Color space is Other than RGB
        //OUTPUT:
        //       pCoEff: Buffer returned with the coefficients in the format
        //                pCoEff[0] pCoEff[1] pCoEff[2]
        //                pCoEff[3] pCoEff[4] pCoEff[5]
        //                pCoEff[6] pCoEff[7] pCoEff[8]
        //
        //*****/

        void ApplyHueSaturationCorrection(int Hue, int Saturation, bool bRGB, ref float[] pCoEff)
        {
            
            float fHue = (float)Hue;
            float fSaturation = (float)Saturation;

            float hue_in_radian;
            float cos_hue;
            float sin_hue;
            float sat_inc;
            
            hue_in_radian = fHue * (float)0.017453292;
            cos_hue = (float)Math.Cos(hue_in_radian);
            sin_hue = (float)Math.Sin(hue_in_radian);

            //Output = Input*YUV_To_RGB*Sat_Inc*Hue_Rot_Matrix*RGB_To_YUV
            float[,] RGB_YUV_tmp = new float[3, 3];
            float[,] RGB_YUV_tmp1 = new float[3, 3];
            float[,] Hue_Rot_Matrix = {{1,0,0},
                                   {0,cos_hue,-sin_hue},
                                   {0,sin_hue, cos_hue},
                                };
            
            sat_inc = (fSaturation > 0) ? (1 + ((3 * fSaturation) / 100)) : (1 + (fSaturation / 100));
            

            float[,] Sat_Inc_Mat = {{1,0, 0},
                                   {0,sat_inc, 0},
                                   {0,0,sat_inc},
                                  };
           
            if (bRGB)
            { 
                //Line 3
                matrixMult3x3(YUV_To_RGB_709, Sat_Inc_Mat, ref RGB_YUV_tmp);
                //Line 4
                matrixMult3x3(RGB_YUV_tmp, Hue_Rot_Matrix, ref RGB_YUV_tmp1);
                //Line 5
                matrixMult3x3(RGB_YUV_tmp1, RGB_To_YUV_709, ref RGB_YUV_tmp);

            }
            else
            {
                matrixMult3x3(Sat_Inc_Mat, Hue_Rot_Matrix, ref RGB_YUV_tmp);
            }

            //copy the RGM_YUV_tmp values into the pCoEff array with the pCoEff in the order,
            // pCoEff = { { 0, 1, 2 }, { 3, 4, 5 }, { 6, 7, 8 } };

            int index = 0;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    pCoEff[index++] = RGB_YUV_tmp[i, j];
                }
            }

        }

        //*********************************************************************
        //Method: IsWideGamutSupported(CDevice device, ref bool bSupported)
        //Description: Verify whether Wide Color Gamut feature is supported 
        //              for specified device
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //OUTPUT:
        //       bSupported: TRUE if Wide Color Gamut feature  is supported
        //                 : FALSE if Wide Color Gamut feature  are not supported
        //
        //*****/
        public bool IsWideGamutSupported(CDevice device, ref bool bSupported)
        {
            bool bStatus = false;
            IgfxDev curDev = IgfxDev.GetDevInstance();
            
            if(curDev != null)
            {
                Utils.CUI_WIDE_GAMUT wideGamut = new Utils.CUI_WIDE_GAMUT();
                wideGamut.Init();
                wideGamut.dwDeviceID = device.U32DeviceID;

                object pParam = wideGamut;
                
                bStatus = curDev.GetDeviceData(Utils.WideGamutGUID, ref pParam);
                if (((Utils.CUI_WIDE_GAMUT)pParam).ErrorInfo.ErrorOccured == 0)
                {
                    if (bStatus == true)
                    {
                        bSupported = (((Utils.CUI_WIDE_GAMUT)pParam).bIsWGSupported == 1) ? true : false;
                    }
                }
            }     
            return bStatus;
        }

        //*********************************************************************
        //Method: SetWideGamut(CDevice device, GamutExpansion gamutExpansion)
        //Description: Set the Gamut Expansion Values for the given device
        //INPUT: 
        //       curDevice: Retrieves Device ID's and display ID's for current device
        //       GamutExpansion: Structure containing current GamutExpansion values for the given device
        //
        //*****/
        public bool SetWideGamut(CDevice device, GamutExpansion gamutExpansion)
        {
            bool bStatus = false;
            IgfxDev curDev = IgfxDev.GetDevInstance();

            if (curDev != null)
            {

                Utils.CUI_WIDE_GAMUT wideGamut = new Utils.CUI_WIDE_GAMUT();
                wideGamut.Init();
                wideGamut.dwDeviceID = device.U32DeviceID;
                wideGamut.bIsWGEnabled = gamutExpansion.bEnabled ? 1 : 0;
                wideGamut.gamutExpansionLevel = gamutExpansion.GamutExpansionLevel;
                wideGamut.bUseCustomCSC = 0;
                wideGamut.eFlag = Utils.CUI_CSC_CUSTOM_FLAG_EN.DESKTOP_AND_VIDEO;
                object pParam = wideGamut;
                bStatus = curDev.PutDeviceData(Utils.WideGamutGUID, ref pParam);
            }
            return bStatus;
        }

        //*********************************************************************
        //Method: matrixMult3x3(float[,] matrix1,float[,] matrix2, ref float[,] resultantMatrix)
        //Description: Multiplies two matrices
        //INPUT: 
        //       matrix1: Matrix1 of size3x3
        //       matrix2: Matrix2 of size3x3
        //Output:
        //      resultantMatrix: Matrix after multiplying matrix1 and matrix2 given in paramategerd matric1*parametrized matrix2
        //
        void matrixMult3x3(float[,] matrix1,float[,] matrix2, ref float[,] resultantMatrix)
        {
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    resultantMatrix[i, j] = matrix1[i, 0] * matrix2[0, j] + matrix1[i, 1] * matrix2[1, j] + matrix1[i, 2] * matrix2[2, j];
                }
            }

        }


    }

    public class GRAPHICS_FAMILY_NAME
    {
        public GRAPHICS_FAMILY eFamilyName;
        public UInt16 wRevision;
        public UInt16 wReserved;
    }

    public class SDVO_ENCODER_DATA
    {
        public UInt32 u32Flags1;
        public UInt32 u32VendorID1;
        public UInt32 u32DeviceID1;
        public UInt32 u32DeviceRevID1;
        public UInt32 u32DeviceSDVOVersionMinor1;
        public UInt32 u32DeviceSDVOVersionMajor1;
        public UInt32 u32SDVOFirmwareRev1;
        public UInt64 u64SDVOFirmwareSignature1;

        public UInt32 u32Flags2;
        public UInt32 u32VendorID2;
        public UInt32 u32DeviceID2;
        public UInt32 u32DeviceRevID2;
        public UInt32 u32DeviceSDVOVersionMinor2;
        public UInt32 u32DeviceSDVOVersionMajor2;
        public UInt32 u32SDVOFirmwareRev2;
        public UInt64 u64SDVOFirmwareSignature2;
    }

}
