/*
 * Maps DisplayPort topology data between the device's COM structures and plain managed classes,
 * using the IgfxDev instance and Utils.DP1_2GUID. GetDPTopology reads every valid port and
 * rebuilds each port's branch and leaf lists. A DPLeafDevice obtained there can be passed to
 * GetDisplayNames to fill its name, and SetDPTopology writes a list of leaves back for one port.
 * CopyFromCOMLeaf and CopyToCOMLeaf convert leaves in each direction, and every relative-address
 * byte array is copied into a new array rather than shared.
 */
using IGFXDEVLib;
using System;
using System.Collections.Generic;

namespace ServiceLibrary
{
    public class RAD
    {
        public byte[] ucAddress;
        public byte ucTotalLinkCount;
    }

    public class DPBranchDevice
    {
        public RAD rad;
        public UInt32 parentIndex;
        public bool bLooped;

        public DPBranchDevice()
        {
            rad = new RAD();
        }
    };

    public class  DPLeafDevice
    {
        public enum  DisplayType
        {
            Unknown=0,
            DP,
            DVI_HDMI,
            VGA,
            Total
        };

        public RAD rad;
        public DisplayType displayType;
        public bool bOSAwareDisplay;
        public bool bActiveDisplay;
        public UInt32 parentIndex;
        public string strName;
        public bool bHasInternalBridge;

        public DPLeafDevice()
        {
            rad = new RAD();
        }
    };

    /// <summary>
    /// bValid and PortType are set only for ports the device reports; the lists start empty and are
    /// only ever appended to.
    /// </summary>
    public class DPTopology
    {
        public bool bValid;
        public List<DPBranchDevice> branches;
        public List<DPLeafDevice> leaves;
        public int PortType;
        public DPTopology()
        {
            branches = new List<DPBranchDevice>();
            leaves = new List<DPLeafDevice>();
        }
    }

    public class DPTopologyServices
    {
        /// <summary>
        /// topologyList must already hold a constructed DPTopology at each index below the reported
        /// port count, because entries are written in place. totalPorts changes only on success
        /// with no device error.
        /// </summary>
        public bool GetDPTopology(ref int totalPorts, DPTopology[] topologyList)
        {
            bool bSuccess = false;
            IgfxDev IGFXDev = IgfxDev.GetDevInstance();

            if ((IGFXDev != null) && (topologyList != null))
            {
                CUI_GET_DP_TOPOLOGY obj = new CUI_GET_DP_TOPOLOGY();

                obj.Cmd = 0;
                // Four port slots are provided for the device to fill; ulNumValidPorts then says
                // how many of them are used.
                obj.topologyList = new CUI_DP_TOPOLOGY[4];

                bSuccess = IGFXDev.GetDPTopology(Utils.DP1_2GUID, ref obj);

                if (bSuccess && (obj.ErrorInfo.ErrorOccured == 0))
                {
                    totalPorts = (int)obj.ulNumValidPorts;

                    // Branches and leaves are appended to each port's existing lists, so reused
                    // DPTopology objects keep the entries from earlier calls.
                    for (uint i = 0; i < obj.ulNumValidPorts; i++)
                    {
                        topologyList[i].bValid = true;
                        topologyList[i].PortType = (int)obj.topologyList[i].ePortType;

                        foreach (CUI_DP_TOPOLOGY_BRANCH branchDevice in obj.topologyList[i].Branches)
                        {

                            CUI_DP_TOPOLOGY_BRANCH dpBranchDevice = branchDevice;
                            DPBranchDevice branch = new DPBranchDevice();

                            branch.parentIndex = dpBranchDevice.ulParentBranchIndex;
                            // Convert.ToBoolean maps any nonzero loop flag to true.
                            branch.bLooped = Convert.ToBoolean(dpBranchDevice.bLoopDetected);
                            branch.rad.ucTotalLinkCount = dpBranchDevice.RelativeAddress.ucTotalLinkCount;
                            // The address is copied into a fresh array so the branch keeps no
                            // reference to the COM buffer.
                            branch.rad.ucAddress = new byte[dpBranchDevice.RelativeAddress.ucAddress.Length];
                            dpBranchDevice.RelativeAddress.ucAddress.CopyTo(branch.rad.ucAddress, 0);

                            topologyList[i].branches.Add(branch);
                        }

                        foreach (CUI_DP_TOPOLOGY_LEAF leafDevice in obj.topologyList[i].Leaves)
                        {
                            topologyList[i].leaves.Add(CopyFromCOMLeaf(leafDevice));
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Sends the leaf, converted by CopyToCOMLeaf, with the port cast to CUI_PORT_TYPES, and
        /// overwrites leaf.strName only on success; a null leaf returns false without calling the
        /// device.
        /// </summary>
        public bool GetDisplayNames(int Port, DPLeafDevice leaf)
        {
            bool bSuccess = false;
            IgfxDev IGFXDev = IgfxDev.GetDevInstance();

            if ((IGFXDev != null) && (leaf != null))
            {
                CUI_GET_DP_LEAF_NAME obj = new CUI_GET_DP_LEAF_NAME();
                obj.Cmd = 0;

                obj.ePortType = (CUI_PORT_TYPES)Port;
                obj.leaf = CopyToCOMLeaf(leaf);

                bSuccess = IGFXDev.GetLeafDeviceNames(Utils.DP1_2GUID, ref obj);

                if (bSuccess && (obj.ErrorInfo.ErrorOccured == 0))
                {
                    leaf.strName = "";

                    // Each byte becomes the char with the same code, and reading stops at the
                    // first zero byte. For example, bytes 0x41, 0x42, 0x00, 0x43 give "AB"; if
                    // there is no zero byte, the whole array is used.
                    for (int i = 0; i < obj.leaf.ucMonitorName.Length; i++)
                    {
                        if (obj.leaf.ucMonitorName[i] == 0x0)
                            break;

                        char c = (char)obj.leaf.ucMonitorName[i];
                        leaf.strName += new string(c, 1);
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Builds one leaf entry per list item, in list order, and writes them for the given port
        /// in a single call; an empty list sends zero leaves.
        /// </summary>
        public bool SetDPTopology(int PortType, List<DPLeafDevice> DisplayList)
        {
            bool bSuccess = false;
            IgfxDev IGFXDev = IgfxDev.GetDevInstance();

            if ((IGFXDev != null) && (DisplayList != null))
            {
                CUI_SET_DP_TOPOLOGY obj = new CUI_SET_DP_TOPOLOGY();
                obj.ePortType = (CUI_PORT_TYPES)PortType;
                obj.ulNumLeaves = (uint)DisplayList.Count;
                obj.Leaves = new CUI_DP_TOPOLOGY_LEAF[obj.ulNumLeaves];

                for (int i = 0; i < obj.ulNumLeaves; i++)
                {
                    obj.Leaves[i].ulParentBranchIndex = DisplayList[i].parentIndex;
                    // Booleans are sent as 1 or 0 by Convert.ToInt32.
                    obj.Leaves[i].bActiveDisplay = Convert.ToInt32(DisplayList[i].bActiveDisplay);
                    obj.Leaves[i].bOSAwareDisplay = Convert.ToInt32(DisplayList[i].bOSAwareDisplay);
                    // Enum casts map by numeric value, so DisplayType and CUI_DP_DISPLAY_TYPE are
                    // paired member for member by number.
                    obj.Leaves[i].eLeafType = (CUI_DP_DISPLAY_TYPE)DisplayList[i].displayType;
                    obj.Leaves[i].bHasInBuiltBranch = Convert.ToInt32(DisplayList[i].bHasInternalBridge);
                    obj.Leaves[i].RelativeAddress.ucTotalLinkCount = DisplayList[i].rad.ucTotalLinkCount;
                    // Every leaf's rad.ucAddress must be non-null here, or reading its Length
                    // throws.
                    obj.Leaves[i].RelativeAddress.ucAddress = new byte[DisplayList[i].rad.ucAddress.Length];

                    DisplayList[i].rad.ucAddress.CopyTo(obj.Leaves[i].RelativeAddress.ucAddress, 0);
                }

                bSuccess = IGFXDev.SetDPTopology(Utils.DP1_2GUID, ref obj);

            }

            return bSuccess;
        }

        /// <summary>
        /// strName is not filled here; it stays null until GetDisplayNames sets it.
        /// </summary>
        private DPLeafDevice CopyFromCOMLeaf(CUI_DP_TOPOLOGY_LEAF comLeaf)
        {
            DPLeafDevice leaf = new DPLeafDevice();

            leaf.parentIndex = comLeaf.ulParentBranchIndex;
            leaf.bActiveDisplay = Convert.ToBoolean(comLeaf.bActiveDisplay);
            leaf.bOSAwareDisplay = Convert.ToBoolean(comLeaf.bOSAwareDisplay);
            leaf.displayType = (DPLeafDevice.DisplayType)comLeaf.eLeafType;
            leaf.rad.ucTotalLinkCount = comLeaf.RelativeAddress.ucTotalLinkCount;
            leaf.rad.ucAddress = new byte[comLeaf.RelativeAddress.ucAddress.Length];
            leaf.bHasInternalBridge = Convert.ToBoolean(comLeaf.bHasInBuiltBranch);

            comLeaf.RelativeAddress.ucAddress.CopyTo(leaf.rad.ucAddress, 0);

            return leaf;
        }

        /// <summary>
        /// A null leaf yields a default structure with every field left at its default value.
        /// </summary>
        private CUI_DP_TOPOLOGY_LEAF CopyToCOMLeaf(DPLeafDevice leaf)
        {
            CUI_DP_TOPOLOGY_LEAF comLeaf = new CUI_DP_TOPOLOGY_LEAF();

            if (leaf != null)
            {
                comLeaf.ulParentBranchIndex = leaf.parentIndex;
                comLeaf.bActiveDisplay = Convert.ToInt32(leaf.bActiveDisplay);
                comLeaf.bOSAwareDisplay = Convert.ToInt32(leaf.bOSAwareDisplay);
                comLeaf.bHasInBuiltBranch = Convert.ToInt32(leaf.bHasInternalBridge);
                comLeaf.eLeafType = (CUI_DP_DISPLAY_TYPE)leaf.displayType;
                comLeaf.RelativeAddress = new DP_RELATIVEADDRESS();
                comLeaf.RelativeAddress.ucTotalLinkCount = leaf.rad.ucTotalLinkCount;
                comLeaf.RelativeAddress.ucAddress = new byte[leaf.rad.ucAddress.Length];
                leaf.rad.ucAddress.CopyTo(comLeaf.RelativeAddress.ucAddress, 0);
            }

            return comLeaf;
        }
    }
}
