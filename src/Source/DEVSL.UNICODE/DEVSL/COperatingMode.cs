/*
 * Records a display configuration as a view type plus a count of active devices, and turns the
 * view type into a user-facing label. Each view type has its own flag property, and Compare treats
 * two modes as equal only when both fields match. The class is marked serializable, so both fields
 * travel with it.
 */
using System;

namespace ServiceLibrary
{
    [Serializable]
    public class COperatingMode
    {
        /// ViewType
        private eViewType viewType;
        /// u16NActiveDevices
        private ushort u16NActiveDevices;

        #region Access Methods
        public eViewType ViewType
        {
            get
            {
                return viewType;
            }
            set
            {
                viewType = value;
            }
        }

        /// <summary>
        /// The count is stored exactly as given, and nothing here checks it against the view type.
        /// </summary>
        public ushort U16NActiveDevices
        {
            get
            {
                return u16NActiveDevices;
            }
            set
            {
                u16NActiveDevices = value;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// A view type outside the four handled cases yields the fallback label rather than
        /// throwing.
        /// </summary>
        public override string ToString()
        {
            string viewTypeStr = "";
            switch (viewType)
            {
                case eViewType.SINGLE_DISPLAY:
                    viewTypeStr = "Single Display";
                    break;
                case eViewType.TWIN_MODE:
                    viewTypeStr = "Dual Display Twin";
                    break;
                case eViewType.CLONE_MODE:
                    viewTypeStr = "Dual Display Clone";
                    break;
                case eViewType.EXTENDED_DESKTOP:
                    viewTypeStr = "Extended Desktop";
                    break;
                default:
                    viewTypeStr = "Un Known OpMode";
                    break;
            }
            return viewTypeStr;
        }

        /// <summary>
        /// Equality is by value on both fields, not by reference. For example, two clone modes with
        /// 2 and 3 active devices compare false.
        /// </summary>
        public bool Compare(COperatingMode OpMode1)
        {

            bool Compared = false;
            if (OpMode1.viewType == viewType && OpMode1.u16NActiveDevices == u16NActiveDevices)
            {
                Compared = true;
            }
            return Compared;
        }
        #endregion
        #region Public Methods (Check For Current View)
        /// <summary>
        /// Each of these four flags compares the single viewType field against a different value,
        /// so at most one is true. None is true for a view type outside the four cases.
        /// </summary>
        public bool IsSPSD
        {
            get
            {
                bool IsSPSD = false;
                if (eViewType.SINGLE_DISPLAY == viewType)
                    IsSPSD = true;
                return IsSPSD;
            }
        }
        #endregion
        #region Public Methods (Check For Current View)
        public bool IsTwin
        {
            get
            {
                bool IsTwin = false;
                if (eViewType.TWIN_MODE == viewType)
                    IsTwin = true;
                return IsTwin;
            }
        }
        #endregion
        #region Public Methods (Check For Current View)
        public bool IsClone
        {
            get
            {
                bool fIsClone = false;
                if (eViewType.CLONE_MODE == viewType)
                    fIsClone = true;
                return fIsClone;
            }
        }
        #endregion
        #region Public Methods (Check For Current OpMode)
        public bool IsExtended
        {
            get
            {
                bool IsExtended = false;
                if (eViewType.EXTENDED_DESKTOP == viewType)
                    IsExtended = true;
                return IsExtended;
            }
        }
        #endregion
    }
}
