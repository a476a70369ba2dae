/*
 * Holds a capability string that subclasses fill in; IsCapRetrieved reports true once that field
 * is no longer null.
 */
namespace ServiceLibrary
{
    class DeviceCapability
    {
        protected string m_strCapability;

        public DeviceCapability()
        {
            m_strCapability = null;
        }

        public virtual bool IsCapRetrieved()
        {
            if (m_strCapability != null) {
                return true;
            }
            return false;
        }
    }
}
