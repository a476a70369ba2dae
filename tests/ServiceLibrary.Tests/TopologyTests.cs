/*
 * Checks CDisplayConfig and CTopology against the static CUIDriverClass properties SupportedModes
 * and CurrentTopology, which the tests assign directly. Mode and Path build driver-side mode and
 * path records. Requested and PathMode build the managed topology that a caller would ask for.
 * Each test gets a fresh SupportedModes list from the constructor; CurrentTopology is set only by
 * the test that reads it. The tests cover reading the configuration, getting optimal, advised and
 * grouped modes, validation, path swapping and comparison, and conversion to CSystemConfig.
 */
using System.Linq;
using IGFXDEVLib;
using Xunit;
using static ServiceLibrary.CDisplayConfig;

namespace ServiceLibrary.Tests
{
    public class TopologyTests
    {
        private readonly CDisplayConfig displayConfig = new CDisplayConfig();

        public TopologyTests()
        {
            // A new list is built for every test, so an Insert made by one test never reaches
            // another. In order it holds 1920x1080 at 60 and 50, 720x480 interlaced at 30, and
            // 1280x1024 at 60 and 75.
            CUIDriverClass.SupportedModes = new[] { Mode(1920, 1080, 60), Mode(1920, 1080, 50), Mode(720, 480, 30, _CUI_SCAN_LINE_ORDER.CUI_INTERLACED),
                Mode(1280, 1024, 60), Mode(1280, 1024, 75) }.ToList();
        }

        private static CUI_MODE_INFO Mode(ushort x, ushort y, ushort rr, _CUI_SCAN_LINE_ORDER order = _CUI_SCAN_LINE_ORDER.CUI_PROGRESSIVE)
        {
            // Every mode has 32-bit colour. bIsProgressive takes the scan-line order value and
            // defaults to CUI_PROGRESSIVE.
            return new CUI_MODE_INFO() { wSourceX = x, wSourceY = y, wRefreshRate = rr, wColorBPP = 32, bIsProgressive = order };
        }

        private static CUI_PATH_INFO Path(uint target, CUI_MODE_INFO mode, int left)
        {
            // iRight is left plus the width and iBottom is the height, with top left at its
            // default. For example, Path(TV1, 1280x1024, 1920) spans 1920 to 3200.
            return new CUI_PATH_INFO() { dwTargetId = target, modeInfo = mode, iLeft = left, iRight = left + mode.wSourceX, iBottom = mode.wSourceY };
        }

        /// <summary>
        /// Path i targets CUIDEVICE_DFP1 shifted left by i, so with two paths the second target is
        /// expected to equal CUIDEVICE_DFP2. addPaths is called after U32NumOfPaths is set, with
        /// that count.
        /// </summary>
        private static CTopology Requested(eViewType viewType, params CThreePipe_CMode[] modes)
        {
            CTopology topology = new CTopology();
            topology.OpMode.ViewType = viewType;
            topology.OpMode.U16NActiveDevices = (ushort)modes.Length;
            topology.U32NumOfPaths = (uint)modes.Length;
            topology.addPaths(topology.U32NumOfPaths);
            for (int i = 0; i < modes.Length; i++)
            {
                topology.PathInfo[i].TargetDevice.U32DeviceID = Utils.CUIDEVICE_DFP1 << i;
                topology.PathInfo[i].currentMode = modes[i];
            }
            return topology;
        }

        private static CThreePipe_CMode PathMode(ushort x, ushort y, ushort rr)
        {
            // The pixel depth is 32 to match the wColorBPP that Mode gives.
            return new CThreePipe_CMode() { U16HzRes = x, U16VtRes = y, U16RefreshRate = rr, U16PixelDepth = 32 };
        }

        [Fact]
        public void GetConfigurationReadsTheExtendedTopology()
        {
            // dwOpMode 8 is expected to read back as EXTENDED_DESKTOP.
            CUIDriverClass.CurrentTopology = new CUI_TOPOLOGY()
            {
                dwOpMode = 8,
                dwNumOfPaths = 2,
                pSafePathInfo = new[] { Path(Utils.CUIDEVICE_DFP1, Mode(1920, 1080, 60), 0), Path(Utils.CUIDEVICE_TV1, Mode(1280, 1024, 50), 1920) },
            };
            CTopology topology = new CTopology();

            Assert.True(displayConfig.GetConfiguration(ref topology));

            Assert.Equal(eViewType.EXTENDED_DESKTOP, topology.OpMode.ViewType);
            Assert.Equal(2, topology.OpMode.U16NActiveDevices);
            Assert.Equal(new[] { Utils.CUIDEVICE_DFP1, Utils.CUIDEVICE_TV1 }, topology.PathInfo.Select(p => p.TargetDevice.U32DeviceID));
            Assert.Equal(new[] { 1920, 1280 }, topology.PathInfo.Select(p => (int)p.currentMode.U16HzRes));
            Assert.Equal(new[] { 1080, 1024 }, topology.PathInfo.Select(p => (int)p.currentMode.U16VtRes));
            // The test expects 60 Hz back for both paths, even though the second path record
            // carries a 50 Hz mode.
            Assert.Equal(new[] { 60, 60 }, topology.PathInfo.Select(p => (int)p.currentMode.U16RefreshRate));
            Assert.Equal(new[] { 0, 1920 }, topology.PathInfo.Select(p => p.Position.ILeft));
            // The right edges are the ones Path computed: 0+1920 and 1920+1280.
            Assert.Equal(new[] { 1920, 3200 }, topology.PathInfo.Select(p => p.Position.IRight));
        }

        [Fact]
        public void GetOptimalModeFillsTheQueriedPath()
        {
            CTopology topology = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1280, 1024, 60), PathMode(1280, 1024, 60));

            // Only path 1 is queried; it gets 1920x1080 at 60, the first entry of SupportedModes,
            // while path 0's optimal mode stays 0.
            Assert.True(displayConfig.GetOptimalMode(ref topology, 1));

            Assert.Equal(1920, topology.PathInfo[1].optimalMode.U16OptimalHzRes);
            Assert.Equal(1080, topology.PathInfo[1].optimalMode.U16OptimalVtRes);
            Assert.Equal(60, topology.PathInfo[1].optimalMode.U16OptimalRefreshRate);
            Assert.Equal(0, topology.PathInfo[0].optimalMode.U16OptimalHzRes);
        }

        [Fact]
        public void GetGraphicsModesGroupsTheProgressiveModesByResolution()
        {
            // A TV's list starts with an interlaced mode: it is not listed and opens no group
            CUIDriverClass.SupportedModes.Insert(0, Mode(1920, 1080, 30, _CUI_SCAN_LINE_ORDER.CUI_INTERLACED));
            // After the insert, the list opens with an interlaced 1920x1080 at 30. Interlaced
            // entries are left out of the groups, and the progressive modes are grouped by
            // resolution in list order.
            CTopology topology = Requested(eViewType.SINGLE_DISPLAY, PathMode(1920, 1080, 60));
            CThreePipe_CSortedModeList modeList = new CThreePipe_CSortedModeList();

            Assert.True(displayConfig.getGraphicsModes(ref topology, ref modeList));

            // Each group is written as width x height followed by its refresh rates in list order.
            Assert.Equal(new[] { "1920x1080:60,50", "1280x1024:60,75" }, modeList.SortedModeList.Select(m =>
                m.U16HzRes + "x" + m.U16VtRes + ":" + string.Join(",", m.ModeInfo.Select(d => d.SupportedRefreshRate.u16RefreshRate))));
            // The optimal mode comes out as 1920x1080 at 30, the values of the inserted first
            // entry.
            Assert.Equal(1920, modeList.optimalMode.U16OptimalHzRes);
            Assert.Equal(1080, modeList.optimalMode.U16OptimalVtRes);
            Assert.Equal(30, modeList.optimalMode.U16OptimalRefreshRate);
        }

        [Fact]
        public void ModesConvertTheScanLineOrderBothWays()
        {
            CMode progressive = new CMode();
            progressive.AssignFromCOMMode(Mode(1920, 1080, 60));
            CUI_MODE_INFO interlaced = new CUI_MODE_INFO();
            // Conversion runs both ways: a true BInterlaceFlag becomes CUI_INTERLACED, and the
            // progressive mode read in above gives BInterlaceFlag false.
            new CThreePipe_CMode() { BInterlaceFlag = true }.AssignToCOMMode(ref interlaced);

            Assert.False(progressive.BInterlaceFlag);
            Assert.Equal(_CUI_SCAN_LINE_ORDER.CUI_INTERLACED, interlaced.bIsProgressive);
        }

        [Fact]
        public void ValidateModeAcceptsSupportedModesAndGivesACodePerPath()
        {
            CThreePipe_CValidateAdviceConfigModeArgs valid = new CThreePipe_CValidateAdviceConfigModeArgs();
            valid.reqTopology = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 75));
            CThreePipe_CValidateAdviceConfigModeArgs invalid = new CThreePipe_CValidateAdviceConfigModeArgs();
            // The two requests differ only in path 1's refresh rate: 75 Hz is in SupportedModes
            // and 85 Hz is not.
            invalid.reqTopology = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 85));

            Assert.True(displayConfig.ValidateMode(ref valid));
            Assert.False(displayConfig.ValidateMode(ref invalid));

            // validateError holds one code per path, with 1 for an accepted path. The test does
            // not pin which code the rejected path gets.
            Assert.Equal(new uint[] { 1, 1 }, valid.validateError);
            Assert.Equal(1u, invalid.validateError[0]);
            Assert.NotEqual(1u, invalid.validateError[1]);
        }

        [Fact]
        public void AdviceModeGivesEachPathTheAdvisedMode()
        {
            // Both paths start from empty modes, and afterwards each must equal 1920x1080 at 60
            // with depth 32.
            CTopology topology = Requested(eViewType.CLONE_MODE, new CThreePipe_CMode(), new CThreePipe_CMode());

            Assert.True(displayConfig.AdviceMode(ref topology));

            Assert.All(topology.PathInfo, p => Assert.True(p.currentMode.compareMode(PathMode(1920, 1080, 60))));
        }

        [Fact]
        public void SwapPathsSwapsTargetsAndModesWhileSlotsKeepOrdinalsAndPositions()
        {
            CTopology topology = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 75));
            // Ordinals and positions are assigned before the swap, and path 0 is pinned, so the
            // test can tell what moves and what stays.
            topology.AssigImpOrdinal();
            topology.AssignDefaultPosition();
            topology.PathInfo[0].EModeInfoType = ModeInfoType.Mode_Pinned;

            Assert.True(topology.swapPaths(0, 1));

            // Targets and modes change places. Ordinals and positions stay with their slot, so
            // slot 0 keeps Primary and left 0, and the pinned flag ends up cleared on every path.
            Assert.Equal(new[] { Utils.CUIDEVICE_DFP2, Utils.CUIDEVICE_DFP1 }, topology.PathInfo.Select(p => p.TargetDevice.U32DeviceID));
            Assert.Equal(new[] { 1280, 1920 }, topology.PathInfo.Select(p => (int)p.currentMode.U16HzRes));
            Assert.Equal(new[] { (int)Imp_Ordinal.Primary, (int)Imp_Ordinal.Secondary }, topology.PathInfo.Select(p => (int)p.EImpOrdinal));
            Assert.Equal(new[] { 0, 1920 }, topology.PathInfo.Select(p => p.Position.ILeft));
            Assert.All(topology.PathInfo, p => Assert.Equal(ModeInfoType.Mode_Not_Pinned, p.EModeInfoType));
        }

        [Fact]
        public void AddPathsAndRemovePathsChangeThePathList()
        {
            CTopology topology = Requested(eViewType.SINGLE_DISPLAY, PathMode(1920, 1080, 60));

            // Two paths are added to the one requested path, then index 0, the requested path, is
            // removed. That leaves 1 + 2 - 1 = 2 paths, both with null target devices.
            topology.addPaths(2);
            topology.removePaths(0);

            Assert.Equal(2, topology.PathInfo.Count);
            Assert.All(topology.PathInfo, p => Assert.True(p.TargetDevice.IsNULLDevice()));
        }

        [Fact]
        public void CompareTopologyComparesOpModeTargetsModesAndExtendedPositions()
        {
            CTopology topology = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 75));
            CTopology same = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 75));
            // otherMode differs only in path 1's refresh rate: 60 instead of 75.
            CTopology otherMode = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 60));
            CTopology otherPosition = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 75));
            // Only this path's left edge differs; the topologies it is compared with keep the
            // default left.
            otherPosition.PathInfo[1].Position.ILeft = 1920;
            CTopology otherView = Requested(eViewType.CLONE_MODE, PathMode(1920, 1080, 60), PathMode(1280, 1024, 75));

            Assert.True(topology.CompareTopology(ref same));
            Assert.False(topology.CompareTopology(ref otherMode));
            Assert.False(topology.CompareTopology(ref otherPosition));
            Assert.False(topology.CompareTopology(ref otherView));
        }

        [Fact]
        public void ConvertTopologyGivesCloneDisplaysTheFirstPathsResolution()
        {
            // The second path is given an all-zero mode, yet after conversion it carries the first
            // path's resolution, including 60 Hz.
            CTopology topology = Requested(eViewType.CLONE_MODE, PathMode(1920, 1080, 60), PathMode(0, 0, 0));
            CSystemConfig config = new CSystemConfig();

            Assert.Equal(1u, topology.ConvertTopology(ref config));

            Assert.Equal(eViewType.CLONE_MODE, config.OpMode.ViewType);
            Assert.Equal(2, config.OpMode.U16NActiveDevices);
            Assert.Equal(Utils.CUIDEVICE_DFP2, config.DispCfg[1].DisplayDev.U32DeviceID);
            Assert.True(config.DispCfg[1].Resolution.Compare(config.DispCfg[0].Resolution));
            Assert.Equal(60, config.DispCfg[1].Resolution.U16RefreshRate);
        }

        [Fact]
        public void ConvertTopologyKeepsEachExtendedDisplaysModeAndPosition()
        {
            CTopology topology = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 75));
            // Default positions are assigned first so that the converted rectangles have values to
            // check.
            topology.AssignDefaultPosition();
            CSystemConfig config = new CSystemConfig();

            Assert.Equal(1u, topology.ConvertTopology(ref config));

            Assert.Equal(new[] { 1920, 1280 }, config.DispCfg.Take(2).Select(d => (int)d.Resolution.U16HzRes));
            Assert.Equal(new[] { 60, 75 }, config.DispCfg.Take(2).Select(d => (int)d.Resolution.U16RefreshRate));
            Assert.Equal(new[] { 1920, 3200 }, config.DispCfg.Take(2).Select(d => d.Position.IRight));
            // The bottoms are the mode heights, and the right edges follow from laying the paths
            // left to right: 0+1920, then 1920+1280.
            Assert.Equal(new[] { 1080, 1024 }, config.DispCfg.Take(2).Select(d => d.Position.IBottom));
        }

        [Fact]
        public void AssignDefaultPositionAndAssigImpOrdinalLayThePathsOut()
        {
            // With three paths the lefts run 0, 1920, 3200 and the rights 1920, 3200, 4000
            // (3200+800). Ordinals follow path order: Primary, Secondary, Third.
            CTopology topology = Requested(eViewType.EXTENDED_DESKTOP, PathMode(1920, 1080, 60), PathMode(1280, 1024, 75), PathMode(800, 600, 60));

            topology.AssignDefaultPosition();
            topology.AssigImpOrdinal();

            Assert.Equal(new[] { 0, 1920, 3200 }, topology.PathInfo.Select(p => p.Position.ILeft));
            Assert.Equal(new[] { 1920, 3200, 4000 }, topology.PathInfo.Select(p => p.Position.IRight));
            Assert.Equal(new[] { (int)Imp_Ordinal.Primary, (int)Imp_Ordinal.Secondary, (int)Imp_Ordinal.Third }, topology.PathInfo.Select(p => (int)p.EImpOrdinal));
        }
    }
}
