/*
 * Declares eCollageType, whose values run from 0 (UNKNOWN) to 3.
 */
using IGFXDEVLib;


namespace ServiceLibrary
{
    public enum eCollageType
    {
        UNKNOWN = 0,
        HORIZONTAL = 1,
        VERTICAL,
        HORIZONTAL_OR_VERTICAL
    }
}
