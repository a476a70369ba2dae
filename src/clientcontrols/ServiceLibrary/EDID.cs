using System;

namespace ServiceLibrary
{
    using System.Linq;
    using Microsoft.Win32;
    using IGFXDEVLib;

    /// <summary>
    /// This class implements API's to gather monitor information from its EDID(Extended Display Identification Data).
    /// Its a VESA standard to enable dynamic configuration of displays according to their capability to display
    /// resolutions and refresh rates.
    /// </summary>
    public class CEDID
	{
		/// <summary>
		/// Source - DDC2
		/// </summary>
		private const byte DDC2 = 2;
		/// <summary>
		/// Version (1.x)
		/// </summary>
		private const ushort VERSION_1 = 1;
		/// <summary>
		/// Version (2.x)
		/// </summary>
		private const ushort VERSION_2 = 2;
		/// <summary>
		/// EDID v 1 offset
		/// </summary>
		private const byte SERIALNUMOFFSET = 4;
		/// <summary>
		/// EDID v 2 offset
		/// </summary>
		private const byte V2MONITORTYPEOFFSET = 1;
        /// <summary>
        /// EDID v 1 offset
        /// </summary>
        private const byte V1MONITORTYPEOFFSET = 0;
		/// <summary>
		/// EDID v 1 serial number length
		/// </summary>
		private const byte V1SERIALNUMBERLENGTH = 4;
		/// <summary>
		/// EDID 2.x serial number length
		/// </summary>
		private const byte V2SERIALNUMBERLENGTH = 16;
		/// <summary>
		/// EDIDv2 gamma offset
		/// </summary>
		private const byte V2GAMMAOFFSET = 1;
		/// <summary>
		/// EDIDv1 gamma offset
		/// </summary>
		private const byte V1GAMMAOFFSET = 3;
		/// <summary>
		/// EDID v 2 offset
		/// </summary>
		private const byte V2HORIZDIMOFFSET = 0;
		/// <summary>
		/// EDID v 1 offset
		/// </summary>
		private const byte V1HORIZDIMOFFSET = 1;
		/// <summary>
		/// Common offset for v1 and v2.
		/// </summary>
		private const byte VERTDIMOFFSET = 2;
		/// <summary>
		/// EDIDv1 Dpms capabilities offset
		/// </summary>
		private const byte V1_DPMSOFFSET = 4;        
		/// <summary>
		/// EDIDv2 Dpms capabilities offset
		/// </summary>
		private const byte V2_DPMSOFFSET = 2;
		/// <summary>
		/// Centimeters to inches conversion factor
		/// </summary>
		private const double CMTOINCHESCONVERSIONFACTOR = 2.54;
		/// <summary>
		/// No of bits in a byte
		/// </summary>
		private const byte NUMBITSINBYTE = 8;
		/// <summary>
		/// Number of established rates
		/// </summary>
		private const byte NUMESTABLISHEDRATES = (byte)3;
		/// <summary>
		/// Total number of std resolution/refresh combinations.
		/// </summary>
		private const byte NUMSTDRATES = (byte)8;
		/// <summary>
		/// 3:4 aspect ratio
		/// </summary>
		private const double ASPECT_RATIO3_4 = 0.75;
		/// <summary>
		/// 4:5 aspect ratio
		/// </summary>
		private const double ASPECT_RATIO4_5 = 0.8;
		/// <summary>
		/// 9:16 aspect ratio
		/// </summary>
		private const double ASPECT_RATIO9_16 = 0.5625;
		/// <summary>
		/// 10:16 aspect ratio
		/// </summary>
		private const double ASPECT_RATIO10_16 = 0.625;
        /// <summary>
        /// Marks an unused standard timing slot.
        /// </summary>
        private const byte UNUSED_CODE = (byte)1;
		/// <summary>
		/// Aspect ratios are stored in the last 2 bits.
		/// </summary>
		private const byte ASPECTRATIOOFFSET = (byte) 6;
		/// <summary>
		/// Last 6 bits represents refresh rate.
		/// </summary>
		private const byte REFRESHRATEOFFSET = (byte) 60;
		/// <summary>
		///  Offset used to offset x resolutions. (Active Horz x 8? )
		/// </summary>
		private const byte PIXELINCREMENTS = (byte)8;
		/// <summary>
		/// Offset used to normalize effective pixel [0-256 mapped to 32-288]
		/// </summary>
		private const byte PIXELOFFSET = (byte)31;

		/// <summary>
		/// Bit 7 indicates a digital display
		/// </summary>
		private const byte DIGITAL_INPUT = (byte) 0x80;
		/// <summary>
		/// Bit 0 indicates a digital type of input
		/// </summary>
		private const byte DIGITAL_TYPE = (byte) 0x01;
		/// <summary>
		///  Bit is 0 for analog types. All 0's mean analog.
		/// </summary>
		private const byte ANALOG_TYPE = (byte) 0x0;
		/// <summary>
		/// Next established timing
		/// </summary>
		private const byte NEXTRATEOFFSET = (byte) 2;
		/// <summary>
		/// Standby mode
		/// </summary>
		private const byte DPMS_STANDBY = (byte) 0x80;
		/// <summary>
		/// Suspend mode
		/// </summary>
		private const byte DPMS_SUSPEND = (byte) 0x40;
		/// <summary>
		/// Off mode
		/// </summary>
		private const byte DPMS_ACTIVEMODE = (byte) 0x20;
		/// <summary>
		/// This mask is used to determine if its true stereo mode or interlaced mode.
		/// </summary>
		private const byte MODEMASK = (byte) 0x80;
		/// <summary>
		/// Useful in checking if all the UI handled mode information bytes are included.
		/// </summary>
		private const byte TOTALBYTESWITHMODESINFO = ((byte) 11);
		/// <summary>
		/// To decode overloaded refresh rate bits.
		/// </summary>
		private const byte MASKTODECODESREFRESHRATE = ((byte) 63);
		/// <summary>
		/// Used to determine if this is an invalid serial number.
		/// Mask has bit 0 of every byte set.
		/// </summary>
		private const uint INVALIDSERIALNUMBERMASK = ((uint)0x01000000 | (uint)0x00010000 | (uint)0x00000100 | (uint)0x00000001);
		/// <summary>
		/// Number of detailed rates.
		/// </summary>
		private const byte NUMDETAILEDRATES = (byte)4;

        /// <summary>
        /// This function returns the EDID Block 
        /// </summary>
        /// <param name="EDIDData">EDIDData is the reference to the structure which contains
        /// the Display Device details for which EDID to be returned</param>
        /// <returns>true if EDID extraction is successful else false</returns>
        public bool GetEDIDBlock(ref CEDID_V1_Block EDIDData)
		{
            bool bResult = false;

            Utils.CUI_EDID_V1 querry;
			querry = new Utils.CUI_EDID_V1();
			querry.Init();

			IgfxDev PDevice;
			PDevice = IgfxDev.GetDevInstance();
			if (PDevice != null)
			{
				querry.dwDevice = EDIDData.DsiplayDev.U32DeviceID;
				querry.dwEDIDBlock = EDIDData.U32EDIDBlock;
				object objQuerry = querry;

				if (PDevice.GetDeviceData(Utils.gEDID, ref objQuerry))
				{
					uint i = 0;
					querry = (Utils.CUI_EDID_V1)objQuerry;

					for (i = 0; i < 8; i++)
					{
						EDIDData.EdidBlock.byEDID_Header[i] = querry.Edid.ucEDID_Header[i];
					}
					for (i = 0; i < 10; i++)
					{
						EDIDData.EdidBlock.byEDID_ProductInfo[i] = querry.Edid.ucEDID_ProductInfo[i];
					}
					for (i = 0; i < 2; i++)
					{
						EDIDData.EdidBlock.byEDID_EDIDVersion[i] = querry.Edid.ucEDID_EDIDVersion[i];
					}
					for (i = 0; i < 5; i++)
					{
						EDIDData.EdidBlock.byEDID_BasicParams[i] = querry.Edid.ucEDID_BasicParams[i];
					}
					for (i = 0; i < 10; i++)
					{
						EDIDData.EdidBlock.byEDID_ColorChars[i] = querry.Edid.ucEDID_ColorChars[i];
					}
					for (i = 0; i < 3; i++)
					{
						EDIDData.EdidBlock.byEDID_EstablishedRates[i] = querry.Edid.ucEDID_EstablishedRates[i];
					}
					for (i = 0; i < 16; i++)
					{
						EDIDData.EdidBlock.byEDID_StandardRates[i] = querry.Edid.ucEDID_StandardRates[i];
					}
					for (i = 0; i < 72; i++)
					{
						EDIDData.EdidBlock.byEDID_DetailedRates[i] = querry.Edid.ucEDID_DetailedRates[i];
					}

					EDIDData.EdidBlock.byEDID_ExtensionFlag = querry.Edid.ucEDID_ExtensionFlag;
					EDIDData.EdidBlock.byEDID_Checksum = querry.Edid.ucEDID_Checksum;
					EDIDData.u16EDIDVersion = querry.EDIDVersion;
                    EDIDData.bInitialized = true;

                    bResult = true;
				}
			}

            return bResult;
		}

        /// <summary>
        /// The class encapsulates the raw EDID Block for a display device
        /// </summary>
        public class CEDID_V1_Mapping
		{
            /// <summary>
            /// Extension flag
            /// </summary>
            public byte byEDID_ExtensionFlag;
            /// <summary>
            /// Checksum
            /// </summary>
            public byte byEDID_Checksum;

            /// <summary>
            /// Clears all variables
            /// </summary>
            public void Clear()
            {
                Array.Clear(byEDID_Header, 0, byEDID_Header.Length);
                Array.Clear(byEDID_ProductInfo, 0, byEDID_ProductInfo.Length);
                Array.Clear(byEDID_EDIDVersion, 0, byEDID_EDIDVersion.Length);
                Array.Clear(byEDID_BasicParams, 0, byEDID_BasicParams.Length);
                Array.Clear(byEDID_ColorChars, 0, byEDID_ColorChars.Length);
                Array.Clear(byEDID_EstablishedRates, 0, byEDID_EstablishedRates.Length);
                Array.Clear(byEDID_StandardRates, 0, byEDID_StandardRates.Length);
                Array.Clear(byEDID_DetailedRates, 0, byEDID_DetailedRates.Length);
                byEDID_ExtensionFlag = 0;
                byEDID_Checksum = 0;
            }
            /// <summary>
            /// EDID HEADER
            /// </summary>
            public byte[] byEDID_Header = new byte[8];
            /// <summary>
            /// manufacturer's registered ID number
            /// edid version, in order product id, serial number, week of manufacture , year of manufacture
            /// </summary>
            public byte[] byEDID_ProductInfo = new byte[10];
            /// <summary>
            /// edid version, ex: 1 3
            /// </summary>
            public byte[] byEDID_EDIDVersion = new byte[2];
            /// <summary>
            /// hcm(cm), vcm(cm), gamma
            /// </summary>
            public byte[] byEDID_BasicParams = new byte[5];
            /// <summary>
            /// color characteristics
            /// </summary>
            public byte[] byEDID_ColorChars = new byte[10];
            /// <summary>
            /// established timings, not very useful practically
            /// </summary>
            public byte[] byEDID_EstablishedRates = new byte[3];
            /// <summary>
            /// standard timings
            /// </summary>
            public byte[] byEDID_StandardRates = new byte[16];
            /// <summary>
            /// detailed timings
            /// </summary>
            public byte[] byEDID_DetailedRates = new byte[72];
        }

        /// <summary>
        /// This class gives all the pertinent informtion gathered from EDID V1 Data.
        /// </summary>
        public class CEDID_V1_Block
		{
			private uint u32EDIDBlock;
			/// <summary>
			/// The display device. User needs to fill this.
			/// </summary>
			public CDevice DsiplayDev = new CDevice();
			/// <summary>
			/// EDID Block data
			/// </summary>
			public CEDID_V1_Mapping EdidBlock = new CEDID_V1_Mapping();
			/// <summary>
			/// Gets or sets U32EDIDBlock.
			/// </summary>
			public uint U32EDIDBlock
			{
				get { return u32EDIDBlock; }
				set { u32EDIDBlock = value; }
			}
			/// <summary>
			/// EDID Versions
			/// </summary>
			public ushort u16EDIDVersion;
            internal bool bInitialized;

			/// <summary>
			/// Clears the EDID block and version
			/// </summary>
			public void Clear()
			{
				EdidBlock.Clear();
				u16EDIDVersion = 0;
			}
			/// <summary>
			/// EDID Version
			/// </summary>
			/// <returns>high byte of u16EDIDVersion</returns>
			private ushort EDIDVersion()
            {
                return (ushort)((u16EDIDVersion & 0xFF00) >> 8);
            }
			/// <summary>
			/// EDID Revision
			/// </summary>
			/// <returns>EdidBlock.byEDID_EDIDVersion[1]</returns>
			private ushort EDIDRevision()
			{
				return EdidBlock.byEDID_EDIDVersion[1];
			}
			/// <summary>
			/// This function encodes all references to digital input types. General EDID information
			/// such as "is this device a digital display".
			/// </summary>
			/// <returns>istrue if displaytype is digital display, false otherwise</returns>
			public bool IsDigitalDisplayType()
			{
				bool bIsDigitalDisplay = false;

                if (this.bInitialized)
                {
                    byte BasicParam = this.EdidBlock.byEDID_BasicParams[0];
                    if ((BasicParam & 0x80) != 0)
                        bIsDigitalDisplay = true;
                }

				return bIsDigitalDisplay;
			}
			/// <summary>
			/// This function retrieves Monitor's Serial Number from the EDID.
			/// </summary>
			/// <returns>Monitor's Serial Number</returns>
			public string MonitorSerial()
			{
				string MonitorID = "";
				if (EDIDVersion() != 0)
				{
					ushort Manufacturer = 0;
					ushort NameHex = 0;
					byte NameDecoded = 0;

					Manufacturer = Utils.MakeWord(EdidBlock.byEDID_ProductInfo[1],
						EdidBlock.byEDID_ProductInfo[0]);
					Manufacturer = (ushort)(Manufacturer << 1);
					//The idea of this loop is to shift out one bit at a time and make a character of it.
					for (int i=0;i<3;i++)
					{
						NameDecoded = (byte)Utils.GetBits(Manufacturer, 15, 5);
						string temp =Convert.ToChar('A' + (NameDecoded - 1)).ToString();
						MonitorID= MonitorID + temp;
						Manufacturer= (ushort)(Manufacturer << 5);
					}
					NameHex = Utils.MakeWord(EdidBlock.byEDID_ProductInfo[2],
						EdidBlock.byEDID_ProductInfo[3]);
					//Make ushort 16 bit format slot into a HEX.ADD IT TO THE STRING.
					MonitorID+= NameHex.ToString("X4"); 
				}
				return MonitorID;
			}
            /// <summary>
            /// This Function retrieves the name of the display device from the EDID
            /// </summary>
            /// <returns>Display Name string</returns>
			public string MonitorName()
            {
                string DisplayName = "";
                if (EDIDVersion() != 0)
                {
					int i = 0;
					int j = 0;
					bool bFound = false;

					//Extract Monitor Name
					//TIMING DESCRIPTIPS IS LOCATED OFFSET 54 FROM THE BEGINNING
					//OF THE EDID (128 BYTES)

					for (j = 0; j < ((18*(NUMDETAILEDRATES-1)) + 1); j+=18)
					{
						if (EdidBlock.byEDID_DetailedRates[j] == 0 &&
							EdidBlock.byEDID_DetailedRates[j + 1] == 0 &&
							EdidBlock.byEDID_DetailedRates[j + 3] == 0xFC)
						{
							bFound = true;
							break;
						}
					}

					if (bFound)
					{
						for (i = 0; i < 13; i++)
						{
							char Name = (char)EdidBlock.byEDID_DetailedRates[j + 5+i];
							if (Name < 32)
								break;
							string t = new String(Name, 1);
							DisplayName+=t;
						}
					}
					else
					{
						// extract serial number
						DisplayName += MonitorSerial();
					}
				}
				return DisplayName;
			}
            /// <summary>
            /// This function gets the Windows defined name of the display device from the registry.
            /// On Vista and later the name is parsed out of the registry value.
            /// </summary>
            /// <returns>Winodws UI defined name</returns>
			public string GetName()
            {
                string DisplayName = "";
                if (1 == EDIDVersion())
                {
                    try
                    {

                        String Key = @"System\CurrentControlSet\Enum\Display\" + MonitorSerial();
                        // Extract display name from registry
                        RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(Key);
                        if (RegKey != null)
                        {
                            String[] SubKeyNames = RegKey.GetSubKeyNames();
                            RegKey.Close();
                            RegKey = null;
                            Key = Key + @"\";
                            RegKey = Registry.LocalMachine.OpenSubKey(Key + SubKeyNames[0]);
                            if (RegKey != null)
                            {
                                DisplayName = (string)RegKey.GetValue("DeviceDesc");
                                RegKey.Close();

                                if (Utils.IsRunningOnVista())
                                    DisplayName = ExtractNameFromRegKey(DisplayName);

                                // CUI will parse for " ( ) " - insert space behind it for better parsing
                                if (DisplayName != null)
                                {
                                    if (DisplayName.Contains("("))
                                        DisplayName = DisplayName.Replace("(", " ");
                                    if (DisplayName.Contains(")"))
                                        DisplayName = DisplayName.Replace(")", " ");
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return DisplayName;

            }

            /// <summary>
            /// This function parses the monitor name string from DeviceDesc string in the registry
            /// </summary>
            /// <param name="Name">DeviceDesc from registry</param>
            /// <returns>Monitor name</returns>
            string ExtractNameFromRegKey(string Name)
            {
                string DisplayName = "";
                int Length = Name.Length;
                int Index = 0;

                //Find "@"
                for (; Index < Length; Index++)
                {
                    if ('@' == Name[Index])
                        break;
                }
                //Found '@' so increment one place
                Index++;
                //Next char should be "%".
                for (; Index < Length; Index++)
                {
                    if ('%' == Name[Index])
                        break;
                }
                //Found '%' so increment one place
                Index++;
                //Second char sould be "%"
                for (; Index < Length; Index++)
                {
                    if ('%' == Name[Index])
                        break;
                }
                //Third char sould be ";"
                Index++;
                for (; Index < Length; Index++)
                {
                    if (';' == Name[Index])
                        break;
                }
                // We have the name, extract it!
                Index++;
                DisplayName = Name.Substring(Index);
                return DisplayName;
            }

			/// <summary>
			/// Retrieves Gamma information from the EDID
			/// </summary>
			/// <returns>Gamma value</returns>
			public double GetGamma()
			{
				double Gamma = 0.0;
                if (1 == EDIDVersion())
                {
                    byte GammaOffset = EdidBlock.byEDID_BasicParams[V1GAMMAOFFSET];
                    Gamma = (GammaOffset + 100) / 100.0;
                }

                return Gamma;
			}
			/// <summary>
			/// Gets the display size, in inches
			/// </summary>
			/// <param name="dVertical">vertical part of the display size, in inches (if non zero EDID is V1)</param>
			/// <param name="dHorizontal">horizontal part of the display size, in inches (if non zero EDID is V1)</param>
			/// <returns>false if unsupported EDID version, true otherwise</returns>
			public bool GetDisplaySize(ref double dVertical, ref double dHorizontal)
            {
                ushort Dimension = 0;
                bool ReturnValue = false;
                if (1 == EDIDVersion())
                {
                    Dimension = EdidBlock.byEDID_BasicParams[V1HORIZDIMOFFSET];
                    dHorizontal = (Dimension * 1.0) / CMTOINCHESCONVERSIONFACTOR;

                    Dimension = EdidBlock.byEDID_BasicParams[VERTDIMOFFSET];
                    dVertical = (Dimension * 1.0) / CMTOINCHESCONVERSIONFACTOR;

                    ReturnValue = true;
                }
                return ReturnValue;
            }
			/// <summary>
			/// Extracts the display capabilties from the EDID
			/// </summary>
			/// <returns>Bitmask representing DPMS capabilities</returns>
			public uint GetDisplayCapabilities()
			{
				uint DisplayCapabilities = 0;
				byte DPMS = 0;
				if (1 == EDIDVersion())
				{
                    DPMS = EdidBlock.byEDID_BasicParams[V1_DPMSOFFSET];

					if ((DPMS & DPMS_STANDBY) != 0)
					{
						DisplayCapabilities |= 0x01;
					}
					if ((DPMS & DPMS_SUSPEND) != 0)
					{
						DisplayCapabilities |= 0x10;
					}
					if ((DPMS & DPMS_ACTIVEMODE) != 0)
					{
						DisplayCapabilities |= 0x100;
					}
				}
				return DisplayCapabilities;
			}


            /// <summary>
            /// Converts a detailed timing DTD mode to a UI native mode.
            /// </summary>
            /// <param name="DTDMode">DTD mode to be converted.</param>
            /// <param name="u16Height">New Height</param>
            /// <param name="u16Width">New Width</param>
            /// <param name="u16RRate">New refresh rate</param>
            /// <returns>true if the mode is valid</returns>
            bool GetModeFromDTDMode(Utils.DTDMODE DTDMode, ref ushort u16Height, ref ushort u16Width, ref ushort u16RRate)
            {
                bool bIsModeValid = false;
                u16Width = (ushort)DTDMode.GetActiveWidth();
                u16Height = (ushort)DTDMode.GetActiveHeight();
                ushort u16TotalWidth = DTDMode.GetTotalWidth();
                ushort u16TotalHeight = DTDMode.GetTotalHeight();
                u16RRate = 0;

                double nRefreshRate = 0;

                if (0 != u16TotalWidth && 0 != u16TotalHeight && 0 != DTDMode.wPixelClock)
                {
                    nRefreshRate = DTDMode.GetRefreshRate();
                    u16RRate = Convert.ToUInt16(nRefreshRate);
                    bIsModeValid = true;
                }
                return bIsModeValid;
            }
			/// <summary>
			/// Caches all the modes supported by this display device to the VidModeList.
			/// </summary>
			/// <param name="VidModeList">VideoMode list to which the display mode information needs to be filled.</param>
			/// <returns>u16NumofModesCached</returns>
			public uint GetEDIDModes(CDisplayConfig.CModeList VidModeList)
			{
				uint u16NumofModesCached = 0;
                byte DayValue;
                switch (EDIDVersion())
                {
					case VERSION_1:
						{
							// make modes: make resolutions from established modes (3 bytes)
							ushort i = 0;
							ushort j = 0;

							for (; i < NUMESTABLISHEDRATES; i++)
							{
								DayValue = 128;
								ushort PreOccupy = (ushort)(i * NUMBITSINBYTE);
								j = 0;
								for (; j < NUMBITSINBYTE; j++)
								{
									if ((EdidBlock.byEDID_EstablishedRates[i] & DayValue) != 0)
									{
										//If the mode is supported, add it to the list
										CDisplayConfig.CMode Mode= new CDisplayConfig.CMode(CEstablishedRates.EdidV1Modes[j + PreOccupy].u16HorzResolution, CEstablishedRates.EdidV1Modes[j + PreOccupy].u16VertResolution, CEstablishedRates.EdidV1Modes[j + PreOccupy].u16RefreshRate);
										VidModeList.Modes.Add(Mode);
										u16NumofModesCached++;
									}
									DayValue >>= 1;
									if (i == (NUMESTABLISHEDRATES - 1))
										j = NUMBITSINBYTE;	
								}
							}

							// Standard one can be more than 8, so will not compare here.
							// Make resolutions from standard modes (up to 8 modes) 
							i = 0;
							j=0;
							for (ushort HzData; j < NUMSTDRATES; j++)
							{
								HzData = EdidBlock.byEDID_StandardRates[i];
								//DRIVERS-3779: Unused code should be ignored.
                                if (HzData != UNUSED_CODE)
								{
									CDisplayConfig.CMode Mode = new CDisplayConfig.CMode();
									Mode.U16RefreshRate = (ushort)((EdidBlock.byEDID_StandardRates[i + 1] & MASKTODECODESREFRESHRATE) + REFRESHRATEOFFSET);
									byte AspectRatio = (byte)(EdidBlock.byEDID_StandardRates[i + 1] >> ASPECTRATIOOFFSET);
									//Add 31 to the stored value and multiply by 8 to get X-Resolution.
									Mode.U16HzRes = (ushort)((EdidBlock.byEDID_StandardRates[i] + PIXELOFFSET ) * PIXELINCREMENTS);

									switch (AspectRatio)
									{
										case 0:
											if (EDIDRevision() < 3)
												Mode.U16VtRes = Mode.U16HzRes;
											else
												Mode.U16VtRes = Convert.ToUInt16(Mode.U16HzRes * ASPECT_RATIO10_16);
											break;
										case 1:
											//Multiply Horizontal resolution with 3/4 to get vertical resolution.
											Mode.U16VtRes = Convert.ToUInt16(Mode.U16HzRes * ASPECT_RATIO3_4);
											break;
										case 2:
											//Multiply Horizontal resolution with 4/5 to get vertical resolution.
											Mode.U16VtRes = Convert.ToUInt16(Mode.U16HzRes * ASPECT_RATIO4_5);
											break;
										case 3:
											//Multiply Horizontal resolution with 9/16 to get vertical resolution.
											Mode.U16VtRes = Convert.ToUInt16(Mode.U16HzRes * ASPECT_RATIO9_16);
											break;
									}
                                    if (Mode.U16VtRes != 0 && Mode.U16HzRes != 0 && Mode.U16RefreshRate != 0)
                                    {
                                        VidModeList.Modes.Add(Mode);
                                        u16NumofModesCached++;
                                    }
								}
								i = (ushort)(i + NEXTRATEOFFSET);
							}

							// Detailed Standards.
							Utils.DTDMODE DTDMode = new Utils.DTDMODE();
							object oDTDMode = DTDMode;
							j = 0;
							for (; j < NUMDETAILEDRATES; j++)
							{
								if (0 != EdidBlock.byEDID_DetailedRates[(j * 18)] ||
									0 != EdidBlock.byEDID_DetailedRates[(j * 18) + 1])
								{
									Utils.OffsetByteArrayToStruct(EdidBlock.byEDID_DetailedRates, (ushort)(j * 18), 18, ref oDTDMode);
									DTDMode = (Utils.DTDMODE)oDTDMode;
                                    ushort u16Width = 0;
                                    ushort u16Height = 0;
                                    ushort u16RRate = 0;
									if (GetModeFromDTDMode(DTDMode, ref u16Height, ref u16Width, ref u16RRate))
									{
                                        // Default to 60 Hz is rate is zero
                                        if ((0 != u16Height) && (0 != u16Width) && (0 == u16RRate))
                                            u16RRate = 60;

                                        bool bResult = false;
                                        bResult = VidModeList.Modes.Exists(mode => mode.U16RefreshRate == u16RRate && mode.U16HzRes == u16Width && mode.U16VtRes == u16Height);

                                        if (!bResult)
                                        {
                                            //After eliminating duplicates we add it to the list
                                            CDisplayConfig.CMode Mode = new CDisplayConfig.CMode(u16Width, u16Height, u16RRate);
                                            VidModeList.Modes.Add(Mode);
                                            u16NumofModesCached++;
                                        }
									}
								}
							}
						}
						break;
					case VERSION_2:
                        u16NumofModesCached = 0;
						break;
					default:
                        u16NumofModesCached = 0;
						break;
				}

                // Sort the modes
                VidModeList.Modes.Sort(delegate(CDisplayConfig.CMode Mode1, CDisplayConfig.CMode Mode2)
                {
                    return Mode1.U16HzRes.CompareTo(Mode2.U16HzRes);
                });

                // Update the Number of Modes
                u16NumofModesCached = (uint)VidModeList.Modes.Count;

				return u16NumofModesCached;
			}
			/// <summary>
			/// Returns the Raw EDID Block
			/// </summary>
			/// <returns>REturns the Raw EDID Block as an array of Bytes </returns>
			public byte[] GetRawEDID()
			{
                byte[][] arEdidParts = { EdidBlock.byEDID_Header, EdidBlock.byEDID_ProductInfo, EdidBlock.byEDID_EDIDVersion,
                    EdidBlock.byEDID_BasicParams, EdidBlock.byEDID_ColorChars, EdidBlock.byEDID_EstablishedRates, EdidBlock.byEDID_StandardRates,
                    EdidBlock.byEDID_DetailedRates, new byte[] { EdidBlock.byEDID_ExtensionFlag, EdidBlock.byEDID_Checksum } };
                byte[] arbytes = arEdidParts.SelectMany(part => part).ToArray();
                return arbytes; 
			}

        }

        /// <summary>
        /// Encapsulates the CMonitorMode class.
        /// </summary>
        internal class CMonitorMode
        {
            /// <summary>
            /// U16 Horizontal Resolution
            /// </summary>
            public ushort u16HorzResolution;
            /// <summary>
            /// U16 Vertical Resolution
            /// </summary>
            public ushort u16VertResolution;
            /// <summary>
            /// U16 Refresh rate
            /// </summary>
            public ushort u16RefreshRate;

            /// <summary>
            /// Initializes a new instance of the <see cref="CEDID.CMonitorMode"/> class.
            /// </summary>
            /// <param name="u16HzRes">The horizontal resolution.</param>
            /// <param name="u16VtRes">The vertical resolution.</param>
            /// <param name="u16RR">The refresh rate.</param>
            public CMonitorMode(ushort u16HzRes, ushort u16VtRes, ushort u16RR)
            {
                u16HorzResolution = u16HzRes;
                u16VertResolution = u16VtRes;
                u16RefreshRate = u16RR;
            }
        }
        /// <summary>
        /// Encapsualtes the CEstablishedRates class.
        /// </summary>
        internal class CEstablishedRates
        {
            public CEstablishedRates()
            {
            }
            /// <summary>
            /// EDID V1 modes
            /// </summary>
            public static CMonitorMode[] EdidV1Modes = 
            {
                new CMonitorMode(720, 400, 70), new CMonitorMode(720, 400, 88),   new CMonitorMode(640, 480, 60),
                new CMonitorMode(640, 480, 67), new CMonitorMode(640, 480, 72),   new CMonitorMode(640, 480, 75),
                new CMonitorMode(800, 600, 56), new CMonitorMode(800, 600, 60),   new CMonitorMode(800, 600, 72),
                new CMonitorMode(800, 600, 75), new CMonitorMode(832, 624, 75),   new CMonitorMode(1024, 768, 87),
                new CMonitorMode(1024, 768, 60), new CMonitorMode(1024, 768, 70), new CMonitorMode(1024, 768, 75),
                new CMonitorMode(1280, 1024, 75), new CMonitorMode(1152, 870, 75),
            };
        }
    }
}
