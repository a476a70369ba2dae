/*
 * Holds one CuiOrientation value and maps it to a degree string of 0, 90, 180 or 270. Its
 * landscape and portrait tests each group an orientation with its inverse.
 */
namespace ServiceLibrary
{
    public class CDisplayRotation
    {
        private CuiOrientation orientation;

        public CuiOrientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }

        public override string ToString()
        {
            string rotationStr = "";
            switch (orientation)
            {
                case CuiOrientation.LANDSCAPE:
                    rotationStr = "0";
                    break;
                case CuiOrientation.PORTRAIT:
                    rotationStr = "90";
                    break;
                case CuiOrientation.INV_LANDSCAPE:
                    rotationStr = "180";
                    break;
                case CuiOrientation.INV_PORTRAIT:
                    rotationStr = "270";
                    break;
                default:
                    // Any orientation outside the four named cases, such as one cast from an
                    // unchecked int, yields this text instead of a number.
                    rotationStr = "Un Known Rotation";
                    break;
            }
            return rotationStr;
        }

        public bool IsLandscape()
        {
            bool fIsLandscape = false;
            // Value 0 counts as landscape here. That is also the field's default before
            // Orientation is ever set.
            if (0 == (int)orientation || CuiOrientation.INV_LANDSCAPE == orientation)
                fIsLandscape = true;
            return fIsLandscape;
        }

        public bool IsPortrait()
        {
            bool fIsPortrait = false;
            if (CuiOrientation.PORTRAIT == orientation || CuiOrientation.INV_PORTRAIT == orientation)
                fIsPortrait = true;
            return fIsPortrait;
        }
    }
}
