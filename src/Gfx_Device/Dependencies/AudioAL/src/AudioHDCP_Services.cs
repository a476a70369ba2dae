/*
 * Holds audio feature settings and exchanges them with the device through the IgfxDev instance,
 * under Utils.Audio_Features_GUID. GetAudioFeature reads a CUI_AUDIO_FEATURE_INFO and copies it
 * into the properties. SetAudioFeature packs the current properties into a new one and writes it.
 * Both return false without touching the device when GetDevInstance yields null. Clone copies the
 * settings into a new AudioFeatures.
 */
using IGFXDEVLib;
using System;


namespace ServiceLibrary
{
    /// <summary>
    /// Fields and properties are plain storage with no validation, so a change reaches the device
    /// only when SetAudioFeature runs.
    /// </summary>
    public class AudioFeatures :ICloneable
    {
        private uint _AudioConfig;
        private uint _NumAudioDisplays;
        private uint _AudioImpPriority;
        private bool _AudioWtVideo;
        private bool _bAudioSupport;
        private bool _bAudioWOVideoSupport;
        private bool _bAudioWOVideoDefault;

        /// <summary>
        /// Fixed at three slots, matching the array allocated in both device calls; SetAudioFeature
        /// sends only the first NumAudioDisplays entries.
        /// </summary>
        public uint[] u32AudioDisplaysinTopology = new uint[3];

        public uint AudioConfig
        {
            get { return _AudioConfig; }
            set { _AudioConfig = value; }
        }
        public uint NumAudioDisplays
        {
            get { return _NumAudioDisplays; }
            set { _NumAudioDisplays = value; }
        }
        public uint AudioPriority
        {
            get { return _AudioImpPriority; }
            set { _AudioImpPriority = value; }
        }
        public bool AudioWtVideo
        {
            get { return _AudioWtVideo; }
            set { _AudioWtVideo = value; }
        }

        /// <summary>
        /// Filled only by GetAudioFeature; SetAudioFeature does not send this value or
        /// bAudioWOVideoSupport.
        /// </summary>
        public bool bAudioSupport
        {
            get 
            {
               return _bAudioSupport;
            }
            set { _bAudioSupport = value; }
        }


        public bool bAudioWOVideoSupport
        {
            get
            {
                return _bAudioWOVideoSupport;
            }
            set { _bAudioWOVideoSupport = value; }
        }

        public bool bAudioWOVideoDefault
        {
            get
            {
                return _bAudioWOVideoDefault;
            }
             set { _bAudioWOVideoDefault = value; }
        }

        #region Public-api
        public bool SetAudioFeature()
        {
            bool bSuccess = false;
            IgfxDev IGFXDev = IgfxDev.GetDevInstance();

            if (IGFXDev != null)
            {
                Utils.CUI_AUDIO_FEATURE_INFO obj = new Utils.CUI_AUDIO_FEATURE_INFO();
                obj.u32AudioDisplayinTopology = new uint[3];
                // bOperation is 1 on this write path and 0 on the read path in GetAudioFeature.
                obj.bOperation = 1;
                obj.bAudioWtVideo = this.AudioWtVideo;
                obj.u32AudioCofigType = this.AudioConfig;
                obj.u32NumAudioDisplays = this.NumAudioDisplays;
                obj.u32ImpOrdinal = this.AudioPriority;
                obj.bAudioWOVideoDefault = this.bAudioWOVideoDefault;
                // NumAudioDisplays must not exceed 3, the length of both arrays, or indexing
                // throws; a value of 0 copies no topology entries.
                for (int i = 0; i < this.NumAudioDisplays; i++)
                {
                    obj.u32AudioDisplayinTopology[i] = this.u32AudioDisplaysinTopology[i];
                }

                // The data is boxed into an object local because PutDeviceData takes it by ref
                // object.
                Object obj1 = obj;
                bSuccess = IGFXDev.PutDeviceData(Utils.Audio_Features_GUID, ref obj1);

            }
            return bSuccess;
        }

        public bool GetAudioFeature()
        {
            bool bSuccess = false;
            IgfxDev IGFXDev = IgfxDev.GetDevInstance();

            if (IGFXDev != null)
            {
                Utils.CUI_AUDIO_FEATURE_INFO obj = new Utils.CUI_AUDIO_FEATURE_INFO();
                obj.u32AudioDisplayinTopology = new uint[3];
                obj.Init();
                obj.bOperation = 0;

                Object obj1 = obj;
                bSuccess = IGFXDev.GetDeviceData(Utils.Audio_Features_GUID, ref obj1);
                // The call may replace the boxed value, so the result is read back through obj1
                // rather than the original local.
                obj = (Utils.CUI_AUDIO_FEATURE_INFO)obj1;
                // Properties change only when the call succeeds and ErrorInfo reports no error;
                // otherwise they keep their earlier values, while the return value is still the
                // call's own result.
                if (bSuccess && (obj.ErrorInfo.ErrorOccured == 0))
                {

                    this.AudioWtVideo = obj.bAudioWtVideo;
                    this.AudioConfig = obj.u32AudioCofigType;
                    this.AudioPriority = obj.u32ImpOrdinal;
                    this.NumAudioDisplays = obj.u32NumAudioDisplays;
                    this.bAudioSupport = obj.bAudioSupport;
                    this.bAudioWOVideoSupport = obj.bAudioWOVideoSupport;
                    this.bAudioWOVideoDefault = obj.bAudioWOVideoDefault;
                    // All three slots are copied regardless of NumAudioDisplays.
                    for (int i = 0; i < 3; i++)
                    {
                        this.u32AudioDisplaysinTopology[i] = obj.u32AudioDisplayinTopology[i];
                    }
                }
            }
            return bSuccess;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            AudioFeatures features = new AudioFeatures();

           features._AudioConfig=this._AudioConfig;
           features._AudioImpPriority=this._AudioImpPriority;
          features._AudioWtVideo=this._AudioWtVideo;
	      features._bAudioSupport=this._bAudioSupport;
          features._bAudioWOVideoSupport=this._bAudioWOVideoSupport;
          features._bAudioWOVideoDefault=this._bAudioWOVideoDefault;
          features._NumAudioDisplays=this._NumAudioDisplays;
          features.u32AudioDisplaysinTopology=this.u32AudioDisplaysinTopology;

            return features;
        }

        #endregion
    }
}
