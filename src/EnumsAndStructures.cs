/*
 * Defines the enumerations for display view mode, stereo 3D format, screen orientation and
 * graphics chipset family. They hold no logic, and every member is given an explicit integer
 * value, so the numbers stay fixed even where they are not consecutive.
 */
namespace ServiceLibrary
{
    public enum eViewType
	{
		UNKNOWN=0,
		SINGLE_DISPLAY=1,
		TWIN_MODE=2,
		CLONE_MODE=3,
		EXTENDED_DESKTOP=4,
		MAX_OPMODE=5
	};
    public enum eCUIS3DFormat
    {
        CUI_eS3DFramePacking = 0,
        CUI_eS3DFieldAlternative = 1,
        CUI_eS3DLineAlternative = 2,
        CUI_eS3DSideBySideFull = 3,
        CUI_eS3DLDepth = 4,
        CUI_eS3DLDepthGraphicsGraphicsDeptch = 5,
        CUI_eS3DTopBottom = 6,
        CUI_eS3DSideBySideHalfHorizSubSampling = 7,
        CUI_eS3DSideBySideHalfQuincunxSubSampling = 8,
        /// <summary>
        /// CUI_eNonS3D stands at 63, well apart from the 0 to 8 run of stereo formats, so a range
        /// check on 0 to 8 leaves it out.
        /// </summary>
        CUI_eNonS3D = 63
    }

    public enum CuiOrientation
    {
        LANDSCAPE = 0,
        PORTRAIT = 1,
        INV_LANDSCAPE = 2,          //To represent inverted landscape (180)
        /// <summary>
        /// INV_PORTRAIT is 4 rather than 3, so no member has the value 3 and casting 3 to this enum
        /// gives an unnamed value.
        /// </summary>
        INV_PORTRAIT = 4            //To represent inverted portrait (270)
    }

    public enum GRAPHICS_FAMILY
    {
            /// <summary>
            /// Members run without gaps from 0 to 21, so any value above 21 is not a named family.
            /// </summary>
            CHIPSET_FAMILY_UNKNOWN = 0,
            CHIPSET_FAMILY_ALMADOR_M = 1,
            CHIPSET_FAMILY_BROOKDALE_G = 2,
            CHIPSET_FAMILY_MONTARAG_M = 3,
            CHIPSET_FAMILY_SPRINGDALE_G = 4,
            CHIPSET_FAMILY_GRANTSDALE_G = 5,
            CHIPSET_FAMILY_ALVISO_G = 6,
            CHIPSET_FAMILY_LAKEPORT_G = 7,
            CHIPSET_FAMILY_CALISTOGA_G = 8,
            CHIPSET_FAMILY_BROADWATER_G = 9,
            CHIPSET_FAMILY_CRESTLINE_G = 10,
            CHIPSET_FAMILY_BEARLAKE_B = 11,
            CHIPSET_FAMILY_CANTIGA = 12,
            CHIPSET_FAMILY_EAGLELAKE = 13,
            CHIPSET_FAMILY_IRONLAKE_DESKTOP = 14,
            CHIPSET_FAMILY_IRONLAKE_MOBILE = 15,
            CHIPSET_FAMILY_GT_DESKTOP = 16,
            CHIPSET_FAMILY_GT_MOBILE = 17,
            CHIPSET_FAMILY_IVYB_DESKTOP = 18,
            CHIPSET_FAMILY_IVYB_MOBILE = 19,
            CHIPSET_FAMILY_HSW_DESKTOP = 20,
            CHIPSET_FAMILY_HSW_MOBILE = 21

    };
}
