/*
 * Holds five paired 3D settings, each with a current value and a default, and moves them to and
 * from the graphics driver through the shared IgfxDev instance. Get3DInfo fills all ten properties
 * from one D3DInfo read, and Set3DInfo sends back only the five current values. Callers change the
 * Val properties between a get and a set. Nothing here checks ranges, so any uint passes straight
 * through to the driver.
 */
namespace ServiceLibrary
{
    public class ThreeD
    {
        /// <summary>
        /// Each setting is a Val/Def pair of unsigned values, copied one-to-one from the matching
        /// l-prefixed fields of Utils.CUI_D3D_Info.
        /// </summary>
        private uint _i32BasicVal;
        private uint _i32BasicDef;
        private uint _i32VertexProcessingVal;
        private uint _i32VertexProcessingDef;
        private uint _i32TextureQualityVal;
        private uint _i32TextureQualityDef;
        private uint _i32AnisotropicVal;
        private uint _i32AnisotropicDef;
        private uint _i32VSyncVal;
        private uint _i32VSyncDef;

        public uint I32BasicVal
        {
            get { return _i32BasicVal; }
            set { _i32BasicVal = value; }
        }
        public uint I32BasicDef
        {
            get { return _i32BasicDef; }
            set{_i32BasicDef = value;}
        }
        public uint I32VertexProcessingVal
        {
            get { return _i32VertexProcessingVal; }
            set{ _i32VertexProcessingVal = value;}
        }
        public uint I32VertexProcessingDef
        {
            get{ return _i32VertexProcessingDef;}
            set{ _i32VertexProcessingDef = value;}
        }
        public uint I32TextureQualityVal
        {
            get{ return _i32TextureQualityVal;}
            set { _i32TextureQualityVal = value;}
        }
        public uint I32TextureQualityDef
        {
            get{return _i32TextureQualityDef;}
            set{ _i32TextureQualityDef = value;}
        }
        public uint I32AnisotropicVal
        {
            get{return _i32AnisotropicVal;}
            set{ _i32AnisotropicVal = value;}
        }
        public uint I32AnisotropicDef
        {
            get{return _i32AnisotropicDef;}
            set{_i32AnisotropicDef = value;}
        }
        public uint I32VSyncVal
        {
            get{return _i32VSyncVal;}
            set{ _i32VSyncVal = value;}
        }
        public uint I32VSyncDef
        {
            get{return _i32VSyncDef;}
            set{_i32VSyncDef = value;}
        }




        /// <summary>
        /// Returns false when no device instance exists or the driver read fails. With a device
        /// present the ten properties are overwritten either way; if the read did not complete,
        /// they take the values of the freshly constructed structure.
        /// </summary>
        public bool Get3DInfo()
        {
            bool status = false;
            IgfxDev devInstance = IgfxDev.GetDevInstance();
            if (devInstance != null)
            {
                Utils.CUI_D3D_Info d3dInfo = new Utils.CUI_D3D_Info();
                // The structure is passed as a ref object because GetDeviceData may replace it
                // with a new instance read back from unmanaged memory. The result is therefore
                // taken from d3dInfoInput and not from d3dInfo.
                object d3dInfoInput = d3dInfo;
                status = devInstance.GetDeviceData(Utils.D3DInfo,
                               ref d3dInfoInput);
                d3dInfo = (Utils.CUI_D3D_Info)d3dInfoInput;
                this.I32BasicVal = d3dInfo.lBasicVal;
                this.I32BasicDef = d3dInfo.lBasicDef;
                this.I32VertexProcessingVal = d3dInfo.lVertexProcessingVal;
                this.I32VertexProcessingDef = d3dInfo.lVertexProcessingDef;
                this.I32TextureQualityVal = d3dInfo.lTextureQualityVal;
                this.I32TextureQualityDef = d3dInfo.lTextureQualityDef;
                this.I32AnisotropicVal = d3dInfo.lAnisotropicVal;
                this.I32AnisotropicDef = d3dInfo.lAnisotropicDef;
                this.I32VSyncVal = d3dInfo.lVSyncVal;
                this.I32VSyncDef = d3dInfo.lVSyncDef;
            }
            return status;
        }

        /// <summary>
        /// Builds a new structure from the five current values only. The Def fields are not copied,
        /// so they go out as whatever a new CUI_D3D_Info holds. Anything the driver writes back
        /// into d3dInfoInput is not read here.
        /// </summary>
        public bool Set3DInfo()
        {
            bool status = false;
            IgfxDev devInstance = IgfxDev.GetDevInstance();
            if (devInstance != null)
            {
                Utils.CUI_D3D_Info d3dInfo = new Utils.CUI_D3D_Info();
                d3dInfo.lBasicVal = this.I32BasicVal;
                d3dInfo.lVertexProcessingVal = this.I32VertexProcessingVal;
                d3dInfo.lTextureQualityVal = this.I32TextureQualityVal;
                d3dInfo.lAnisotropicVal = this.I32AnisotropicVal;
                d3dInfo.lVSyncVal = this.I32VSyncVal;
                object d3dInfoInput = d3dInfo;

                status = devInstance.PutDeviceData(Utils.D3DInfo,
                               ref d3dInfoInput);

            }
            return status;
        }

    }
}
