// The library in use: the stand-in adapter is set up as hardware would be (two displays, a few modes),
// then CDisplayConfig reads the topology, lists the modes of its first path and validates a change.
using System;
using System.Collections.Generic;
using IGFXDEVLib;
using ServiceLibrary;

namespace Example
{
    class Program
    {
        /// <summary>
        /// Every mode here is 32 bpp and progressive; only width, height and refresh rate differ,
        /// and these are the only fields the stub compares when it validates a mode.
        /// </summary>
        static CUI_MODE_INFO Mode(ushort x, ushort y, ushort rr)
        {
            return new CUI_MODE_INFO() { wSourceX = x, wSourceY = y, wRefreshRate = rr, wColorBPP = 32, bIsProgressive = _CUI_SCAN_LINE_ORDER.CUI_PROGRESSIVE };
        }

        static void Main()
        {
            // The first entry, 1920 x 1080 at 60 Hz, is what the stub returns as the optimal mode,
            // since it takes SupportedModes[0]. That read would throw on an empty list, so the
            // list needs at least one mode.
            CUIDriverClass.SupportedModes = new List<CUI_MODE_INFO>() { Mode(1920, 1080, 60), Mode(1920, 1080, 50), Mode(1280, 1024, 60), Mode(1280, 1024, 75) };
            // Op mode 8 stands for an extended desktop of two displays, as the op-mode table in
            // DisplayConfigTests pairs them. dwNumOfPaths must match the array, because the stub's
            // validation loops that many times over pSafePathInfo. The DFP starts at x 1920, where
            // the 1920-wide LFP ends, so it spans 1920 to 3200.
            CUIDriverClass.CurrentTopology = new CUI_TOPOLOGY()
            {
                dwOpMode = 8,
                dwNumOfPaths = 2,
                pSafePathInfo = new[]
                {
                    new CUI_PATH_INFO() { dwTargetId = Utils.CUIDEVICE_LFP1, modeInfo = Mode(1920, 1080, 60), iRight = 1920, iBottom = 1080 },
                    new CUI_PATH_INFO() { dwTargetId = Utils.CUIDEVICE_DFP1, modeInfo = Mode(1280, 1024, 60), iLeft = 1920, iRight = 3200, iBottom = 1024 },
                },
            };

            CDisplayConfig displayConfig = new CDisplayConfig();
            CDisplayConfig.CTopology topology = new CDisplayConfig.CTopology();
            // The stub hands back a copy of CurrentTopology with its own path array, so later
            // changes to topology leave the stub's state as it was.
            displayConfig.GetConfiguration(ref topology);
            Console.WriteLine("Current topology: {0}, {1} displays", topology.OpMode, topology.OpMode.U16NActiveDevices);
            foreach (CDisplayConfig.CPathInfo path in topology.PathInfo)
            {
                Console.WriteLine("  display 0x{0:X4}: {1} x {2} at {3} Hz, from ({4}, {5})", path.TargetDevice.U32DeviceID,
                    path.currentMode.U16HzRes, path.currentMode.U16VtRes, path.currentMode.U16RefreshRate, path.Position.ILeft, path.Position.ITop);
            }

            // A single-display topology holding only the first path, so the mode query is made for
            // that display alone. The stub returns all of SupportedModes whatever the paths are:
            // 1920 x 1080 and 1280 x 1024, with two rates each.
            CDisplayConfig.CTopology firstPath = new CDisplayConfig.CTopology();
            firstPath.OpMode.ViewType = eViewType.SINGLE_DISPLAY;
            firstPath.OpMode.U16NActiveDevices = 1;
            firstPath.U32NumOfPaths = 1;
            firstPath.PathInfo.Add(topology.PathInfo[0]);
            CDisplayConfig.CThreePipe_CSortedModeList modeList = new CDisplayConfig.CThreePipe_CSortedModeList();
            displayConfig.getGraphicsModes(ref firstPath, ref modeList);
            Console.WriteLine("Modes of display 0x{0:X4}:", topology.PathInfo[0].TargetDevice.U32DeviceID);
            foreach (CDisplayConfig.CThreePipe_CSortedMode mode in modeList.SortedModeList)
            {
                // Each entry of ModeInfo carries one refresh rate of this resolution.
                List<string> rates = mode.ModeInfo.ConvertAll(details => details.SupportedRefreshRate.ToString());
                Console.WriteLine("  {0} x {1}: {2} Hz", mode.U16HzRes, mode.U16VtRes, string.Join(", ", rates));
            }

            CDisplayConfig.CThreePipe_CValidateAdviceConfigModeArgs request = new CDisplayConfig.CThreePipe_CValidateAdviceConfigModeArgs();
            request.reqTopology = topology;
            // request shares topology's PathInfo list, so this change still reaches the request
            // although it comes after the assignment. 1280 x 1024 at 75 Hz is in SupportedModes,
            // so the stub gives this path validation code 1 rather than 2, as it does the first
            // path at 1920 x 1080 and 60 Hz.
            topology.PathInfo[1].currentMode.U16RefreshRate = 75;
            Console.WriteLine("Display 0x{0:X4} at 1280 x 1024, 75 Hz validates: {1}", topology.PathInfo[1].TargetDevice.U32DeviceID,
                displayConfig.ValidateMode(ref request));
        }
    }
}
