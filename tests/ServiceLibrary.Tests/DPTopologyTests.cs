/*
 * Checks DPTopologyServices against the stub's single DisplayPort port, which the constructor
 * rebuilds for every test. The tests cover reading the topology, looking up a leaf's monitor name
 * by its relative address, and writing leaf settings back. The stub finds a leaf by matching its
 * link count and address bytes. Its SetDPTopology replaces the port's leaves but copies each
 * leaf's name from the old leaf at the same address, so a set followed by a get shows the new
 * flags with the old names.
 */
using System.Collections.Generic;
using System.Linq;
using IGFXDEVLib;
using Xunit;

namespace ServiceLibrary.Tests
{
    public class DPTopologyTests
    {
        /// <summary>
        /// The tests need only one port type; one more than it, 3, is a port the stub's list does
        /// not have.
        /// </summary>
        private const int PortType = 2;
        private readonly DPTopologyServices services = new DPTopologyServices();

        // A port with a branch device and two leaves behind it: an inactive DP monitor and an active HDMI one with an internal bridge.
        public DPTopologyTests()
        {
            // The field is static, so assigning a fresh list for each test keeps the changes made
            // by SetDPTopology from reaching the next test.
            CUIDriverClass.DPTopologies = new List<CUI_DP_TOPOLOGY>()
            {
                new CUI_DP_TOPOLOGY()
                {
                    ePortType = (CUI_PORT_TYPES)PortType,
                    Branches = new[] { new CUI_DP_TOPOLOGY_BRANCH() { ulParentBranchIndex = 0, bLoopDetected = 1, RelativeAddress = Address(1, 0x10) } },
                    Leaves = new[]
                    {
                        new CUI_DP_TOPOLOGY_LEAF() { eLeafType = (CUI_DP_DISPLAY_TYPE)DPLeafDevice.DisplayType.DP, bOSAwareDisplay = 1, RelativeAddress = Address(2, 0x10, 0x20), ucMonitorName = Name("DELL U2412M") },
                        new CUI_DP_TOPOLOGY_LEAF() { eLeafType = (CUI_DP_DISPLAY_TYPE)DPLeafDevice.DisplayType.DVI_HDMI, bActiveDisplay = 1, bHasInBuiltBranch = 1, RelativeAddress = Address(2, 0x10, 0x30), ucMonitorName = Name("HP ZR24w") },
                    },
                },
            };
        }

        /// <summary>
        /// Because of params, Address(2, 0x10, 0x20) gives a link count of 2 with the address bytes
        /// 10 and 20.
        /// </summary>
        private static DP_RELATIVEADDRESS Address(byte linkCount, params byte[] address)
        {
            return new DP_RELATIVEADDRESS() { ucTotalLinkCount = linkCount, ucAddress = address };
        }

        private static byte[] Name(string name)
        {
            // Pads the name with zero bytes up to 14: "HP ZR24w" has 8 characters and gets 6
            // zeros. A name longer than 14 characters gives a negative array size and throws.
            return name.Select(c => (byte)c).Concat(new byte[14 - name.Length]).ToArray();
        }

        private DPTopology[] ReadTopology()
        {
            int totalPorts = 0;
            // Four slots are passed, but the stub reports one valid port, so only the first slot
            // is expected to be filled and the count must come back as 1.
            DPTopology[] topologies = { new DPTopology(), new DPTopology(), new DPTopology(), new DPTopology() };
            Assert.True(services.GetDPTopology(ref totalPorts, topologies));
            Assert.Equal(1, totalPorts);
            return topologies;
        }

        [Fact]
        public void GetDPTopologyGivesThePortsBranchesAndLeaves()
        {
            DPTopology port = ReadTopology()[0];

            Assert.True(port.bValid);
            Assert.Equal(PortType, port.PortType);
            DPBranchDevice branch = Assert.Single(port.branches);
            Assert.True(branch.bLooped);
            Assert.Equal(new byte[] { 0x10 }, branch.rad.ucAddress);
            // Each leaf becomes a string of its display type, its parent branch index (0 for both,
            // as none was set), its set flags in the order active, OS-aware, bridge, and then its
            // link count and hex address bytes.
            Assert.Equal(new[] { "DP 0 OS-aware 2:10-20", "DVI_HDMI 0 active bridge 2:10-30" }, port.leaves.Select(l => l.displayType + " " + l.parentIndex
                + (l.bActiveDisplay ? " active" : "") + (l.bOSAwareDisplay ? " OS-aware" : "") + (l.bHasInternalBridge ? " bridge" : "")
                + " " + l.rad.ucTotalLinkCount + ":" + string.Join("-", l.rad.ucAddress.Select(b => b.ToString("X2")))));
        }

        [Fact]
        public void GetDisplayNamesGivesTheLeafsMonitorName()
        {
            DPLeafDevice leaf = ReadTopology()[0].leaves[1];

            // The stub finds leaf 1 by link count 2 and address 10-30, and the expected name has
            // none of the padding zeros.
            Assert.True(services.GetDisplayNames(PortType, leaf));

            Assert.Equal("HP ZR24w", leaf.strName);
        }

        [Fact]
        public void GetDisplayNamesGivesNoNameForALeafThePortDoesNotHave()
        {
            DPLeafDevice leaf = new DPLeafDevice();
            leaf.rad.ucTotalLinkCount = 2;
            leaf.rad.ucAddress = new byte[] { 0x10, 0x40 };

            // No leaf sits at 10-40, so the stub's lookup gives an empty leaf with no name and
            // sets the error flag. The return value is not checked here, only that strName stays
            // null.
            services.GetDisplayNames(PortType, leaf);

            Assert.Null(leaf.strName);
        }

        [Fact]
        public void SetDPTopologyChangesWhatTheNextGetDPTopologyGives()
        {
            List<DPLeafDevice> leaves = ReadTopology()[0].leaves;
            // Only leaf 0's active flag changes, and the list as read is sent back.
            leaves[0].bActiveDisplay = true;

            Assert.True(services.SetDPTopology(PortType, leaves));

            DPTopology port = ReadTopology()[0];
            Assert.Equal(new[] { true, true }, port.leaves.Select(l => l.bActiveDisplay));
            Assert.Equal(new[] { false, true }, port.leaves.Select(l => l.bHasInternalBridge));
            // The names are not part of what is sent, but the stub copies them from the old leaf
            // at the same address, so leaf 0 keeps its name.
            Assert.True(services.GetDisplayNames(PortType, port.leaves[0]));
            Assert.Equal("DELL U2412M", port.leaves[0].strName);
        }

        [Fact]
        public void SetDPTopologyFailsForAPortTheAdapterDoesNotHave()
        {
            // The stub has no port 3, so its FindIndex gives -1 and indexing with that would
            // throw; the test expects a false return instead.
            Assert.False(services.SetDPTopology(PortType + 1, new List<DPLeafDevice>()));
        }
    }
}
