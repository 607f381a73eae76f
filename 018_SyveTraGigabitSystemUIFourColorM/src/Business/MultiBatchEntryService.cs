/*
 * Lists the LED screens and reads back whether each screen's first live receiving card reports the
 * STSFG function, building a list of ScreenCapabilityInfo plus a route kind. With physical display
 * info, it makes one entry per physical display and then adds any (port, index) pairs from the
 * comm-port dictionary that are not yet covered, unless some screen already has IsCombined set.
 * Without it, it scans every display in the dictionary. A screen whose read-back fails or throws
 * is still kept, marked as not four-colour and counted as a failure. BuildRouteResult then
 * classifies the set as all four-colour, all three-colour or mixed, or fails when no screen was
 * collected.
 */
using System;
using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using LCTServerBaseProxy = SyveTra.Message.Client.ILCTServerBaseProxy;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business
{
    /// <summary>
    /// 进入多批次调节：基于 AllCommPortLedDisplayDic 扫描屏并探测能力。
    /// </summary>
    public class MultiBatchEntryService
    {
        /// <summary>
        /// Fails at once when the proxy is null or its EquipmentTable is null or empty, before any
        /// screen is touched.
        /// </summary>
        public EntryRouteResult ScanAllScreens(LCTServerBaseProxy serverProxy,
            Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic,
            IList<PhysicalDisplayInfo> phyDisplayInfoList)
        {
            if (serverProxy == null || serverProxy.EquipmentTable == null || serverProxy.EquipmentTable.Count <= 0)
            {
                SystemLogCtrl.Error("ScanAllScreens serverProxy is null.");
                return EntryRouteResult.Fail("通讯代理无效，无法进入多批次调节。");
            }

            // 优先按物理屏探测；再从 Dic 补充物理屏未覆盖的屏，避免遗漏
            if (phyDisplayInfoList != null && phyDisplayInfoList.Count > 0)
            {
                // The merge step returns a result rebuilt from the enlarged screen list, so the
                // route kind reflects screens from both sources.
                EntryRouteResult phyResult = ScanByPhysicalDisplays(serverProxy, phyDisplayInfoList);
                return MergeMissingScreensFromDic(serverProxy, phyResult, allCommPortLedDisplayDic);
            }

            return ScanByCommPortDic(serverProxy, allCommPortLedDisplayDic);
        }

        /// <summary>
        /// Passing no physical list sends the call straight to the dictionary-only scan.
        /// </summary>
        public EntryRouteResult ScanAllScreens(LCTServerBaseProxy serverProxy,
            Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic)
        {
            return ScanAllScreens(serverProxy, allCommPortLedDisplayDic, null);
        }

        /// <summary>
        /// Each physical display gives at most one entry. Displays with no LED info are skipped
        /// without counting as a failure; displays whose parts cannot be listed are counted as
        /// failures but not added.
        /// </summary>
        private EntryRouteResult ScanByPhysicalDisplays(
            LCTServerBaseProxy serverProxy,
            IList<PhysicalDisplayInfo> phyDisplayInfoList)
        {
            List<ScreenCapabilityInfo> screens = new List<ScreenCapabilityInfo>();
            int failCount = 0;

            for (int i = 0; i < phyDisplayInfoList.Count; i++)
            {
                PhysicalDisplayInfo phy = phyDisplayInfoList[i];
                if (phy == null || phy.LedInfoDic == null || phy.LedInfoDic.Count == 0)
                {
                    continue;
                }

                List<HardwareScreenDisplayService.ScreenPart> parts =
                    HardwareScreenDisplayService.EnumerateScreenParts(phy);

                if (parts == null || parts.Count == 0)
                {
                    failCount++;
                    continue;
                }

                // Port and index taken from the first part are provisional;
                // TryFillCapabilityFromParts replaces them with the part whose link actually
                // answers.
                HardwareScreenDisplayService.ScreenPart primary = parts[0];
                int screenIndex = ResolveScreenIndex(phy, primary.PortName, primary.Display);
                ScreenCapabilityInfo info = new ScreenCapabilityInfo
                {
                    PortName = primary.PortName,
                    ScreenIndex = screenIndex,
                    DisplayName = BuildPhysicalDisplayName(phy, primary.PortName, screenIndex),
                    PhysicalDisplay = phy,
                    IsComplex = ContainsComplexScreen(phy)
                };

                try
                {
                    // A false result means no part had a live link; an exception from any part
                    // lands in the catch below and stops the remaining parts from being tried.
                    if (!TryFillCapabilityFromParts(serverProxy, phy, parts, info))
                    {
                        info.SupportsFourColor = false;
                        failCount++;
                        SystemLogCtrl.Error("MultiBatchEntryService: 屏能力回读失败，仍保留页签 " + info.DisplayName);
                    }

                    // Screens are added even after a failed read-back, so they still appear,
                    // marked as not four-colour.
                    screens.Add(info);
                }
                catch (Exception ex)
                {
                    info.SupportsFourColor = false;
                    failCount++;
                    screens.Add(info);
                    SystemLogCtrl.Error("MultiBatchEntryService scan failed: " + info.DisplayName + " " + ex);
                }
            }

            return BuildRouteResult(screens, failCount);
        }

        /// <summary>
        /// Makes one entry per non-null display. The screen index is the display's position in its
        /// port's list, and the screen order follows the dictionary's enumeration order.
        /// </summary>
        private EntryRouteResult ScanByCommPortDic(
            LCTServerBaseProxy serverProxy,
            Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic)
        {
            if (allCommPortLedDisplayDic == null || allCommPortLedDisplayDic.Count == 0)
            {
                return EntryRouteResult.Fail("未检测到有效显示屏。");
            }

            List<ScreenCapabilityInfo> screens = new List<ScreenCapabilityInfo>();
            int failCount = 0;

            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> entry in allCommPortLedDisplayDic)
            {
                string portName = entry.Key;
                List<ILEDDisplayInfo> displayList = entry.Value;
                if (string.IsNullOrEmpty(portName) || displayList == null || displayList.Count == 0)
                {
                    continue;
                }

                for (int screenIndex = 0; screenIndex < displayList.Count; screenIndex++)
                {
                    TryScanOneDisplay(serverProxy, portName, screenIndex, displayList[screenIndex], screens, ref failCount);
                }
            }

            return BuildRouteResult(screens, failCount);
        }

        /// <summary>物理屏路径下，对未命中的 (port, index) 补探测，不丢屏。</summary>
        private EntryRouteResult MergeMissingScreensFromDic(
            LCTServerBaseProxy serverProxy,
            EntryRouteResult phyResult,
            Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic)
        {
            if (phyResult == null || phyResult.Screens == null || allCommPortLedDisplayDic == null)
            {
                return phyResult;
            }

            // If any screen is combined, the physical result is returned unchanged and the
            // dictionary supplement is skipped completely.
            bool hasCombined = false;
            for (int c = 0; c < phyResult.Screens.Count; c++)
            {
                if (phyResult.Screens[c] != null && phyResult.Screens[c].IsCombined)
                {
                    hasCombined = true;
                    break;
                }
            }
            if (hasCombined)
            {
                return phyResult;
            }

            // Keys of screens already found, in the "port#index" form made by MakeScreenKey, so
            // dictionary entries with the same key are not scanned twice.
            HashSet<string> existing = new HashSet<string>();
            for (int i = 0; i < phyResult.Screens.Count; i++)
            {
                ScreenCapabilityInfo s = phyResult.Screens[i];
                if (s == null)
                {
                    continue;
                }

                existing.Add(MakeScreenKey(s.PortName, s.ScreenIndex));
            }

            // This count covers only the newly merged screens; failures from the physical pass are
            // not carried over. The count only chooses the error message when the final list is
            // empty.
            int failCount = 0;
            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> entry in allCommPortLedDisplayDic)
            {
                string portName = entry.Key;
                List<ILEDDisplayInfo> displayList = entry.Value;
                if (string.IsNullOrEmpty(portName) || displayList == null)
                {
                    continue;
                }

                for (int screenIndex = 0; screenIndex < displayList.Count; screenIndex++)
                {
                    TryMergeOneDisplay(
                        serverProxy,
                        portName,
                        screenIndex,
                        displayList[screenIndex],
                        phyResult,
                        existing,
                        ref failCount);
                }
            }

            // phyResult.Screens has been extended in place, and the route kind is recomputed over
            // the whole list.
            return BuildRouteResult(phyResult.Screens, failCount);
        }

        /// <summary>
        /// Example: port "COM3" with index 0 gives "COM3#0"; a null port becomes an empty prefix.
        /// </summary>
        private static string MakeScreenKey(string portName, int screenIndex)
        {
            return (portName ?? string.Empty) + "#" + screenIndex;
        }

        /// <summary>
        /// A null display is skipped without counting as a failure. Exceptions are caught per
        /// screen so that one bad screen does not end the whole scan.
        /// </summary>
        private static void TryScanOneDisplay(
            LCTServerBaseProxy serverProxy,
            string portName,
            int screenIndex,
            ILEDDisplayInfo display,
            List<ScreenCapabilityInfo> screens,
            ref int failCount)
        {
            if (display == null)
            {
                return;
            }

            ScreenCapabilityInfo info = CreateScreenCapability(portName, screenIndex, display);
            try
            {
                FillOneDisplayCapability(serverProxy, portName, display, info, ref failCount);
            }
            catch (Exception ex)
            {
                info.SupportsFourColor = false;
                failCount++;
                SystemLogCtrl.Error("MultiBatchEntryService scan failed: " + info.DisplayName + " " + ex);
            }

            screens.Add(info);
        }

        /// <summary>
        /// Adds the new screen to phyResult.Screens and its key to existing, so a repeated (port,
        /// index) later in the dictionary is skipped.
        /// </summary>
        private static void TryMergeOneDisplay(
            LCTServerBaseProxy serverProxy,
            string portName,
            int screenIndex,
            ILEDDisplayInfo display,
            EntryRouteResult phyResult,
            HashSet<string> existing,
            ref int failCount)
        {
            if (display == null)
            {
                return;
            }

            string key = MakeScreenKey(portName, screenIndex);
            if (existing.Contains(key))
            {
                return;
            }

            ScreenCapabilityInfo info = CreateScreenCapability(portName, screenIndex, display);
            try
            {
                FillOneDisplayCapability(serverProxy, portName, display, info, ref failCount);
            }
            catch (Exception ex)
            {
                info.SupportsFourColor = false;
                failCount++;
                SystemLogCtrl.Error("MultiBatchEntryService merge failed: " + info.DisplayName + " " + ex);
            }

            phyResult.Screens.Add(info);
            existing.Add(key);
        }

        /// <summary>
        /// DisplayName is port plus a 1-based screen number; IsComplex is true only when the
        /// display type is COMPLEX.
        /// </summary>
        private static ScreenCapabilityInfo CreateScreenCapability(
            string portName,
            int screenIndex,
            ILEDDisplayInfo display)
        {
            return new ScreenCapabilityInfo
            {
                PortName = portName,
                ScreenIndex = screenIndex,
                DisplayName = BuildDisplayName(portName, screenIndex),
                IsComplex = display.Type == LEDDisplyType.COMPLEX
            };
        }

        /// <summary>
        /// Counts and logs a failure when the read-back returns false; exceptions are not caught
        /// here and reach the calling method's catch block.
        /// </summary>
        private static void FillOneDisplayCapability(
            LCTServerBaseProxy serverProxy,
            string portName,
            ILEDDisplayInfo display,
            ScreenCapabilityInfo info,
            ref int failCount)
        {
            if (TryFillCapability(serverProxy, portName, display, info))
            {
                return;
            }

            info.SupportsFourColor = false;
            failCount++;
            SystemLogCtrl.Error("MultiBatchEntryService: 屏能力回读失败，仍保留页签 " + info.DisplayName);
        }

        /// <summary>
        /// Returns false only when no live link is found for the display, and in that case info is
        /// left untouched. Once the first scan board is recorded it returns true, with
        /// SupportsFourColor set false when the function table is null or has no STSFG entry.
        /// </summary>
        private static bool TryFillCapability(
            LCTServerBaseProxy serverProxy,
            string portName,
            ILEDDisplayInfo display,
            ScreenCapabilityInfo info)
        {
            //获取第一块接收卡的First通讯信息
            global::SyveTra.GigabitSystem.PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo portInfo =
                global::LCT.DataManager.CommonDataManager.HardWareFirstLink.GetAliveScan(serverProxy, portName, display);
            if (portInfo == null)
            {
                return false;
            }

            global::LCT.Utils.Models.ScanBoardPositionNew scanBoardPosition = new global::LCT.Utils.Models.ScanBoardPositionNew
            {
                // The port reported by the link replaces the passed-in port when it is non-empty.
                SelectedPortName = string.IsNullOrEmpty(portInfo.Com) ? portName : portInfo.Com,
                SenderIndex = portInfo.Sender,
                PortIndex = portInfo.Port,
                ScanBdIndex = portInfo.Scanner
            };
            info.FirstScanBoard = scanBoardPosition;

            System.Collections.Generic.Dictionary<HardwareFunctionManager.Mode.ScanFunction, bool> rvCardFH =
                new HardwareFunctionManager.Scanborad.ScanFunctionList().GetRvCardFunction(serverProxy, scanBoardPosition);

            bool hasFourColor = false;
            // A missing STSFG key is treated the same as the function being reported as off.
            if (rvCardFH != null && rvCardFH.ContainsKey(HardwareFunctionManager.Mode.ScanFunction.STSFG))
            {
                hasFourColor = rvCardFH[HardwareFunctionManager.Mode.ScanFunction.STSFG];
            }

            info.SupportsFourColor = hasFourColor;
            return true;
        }

        /// <summary>
        /// Tries the parts in order, skipping null or portless parts, and stops at the first one
        /// with a live link. It then switches info's PortName and ScreenIndex to that part.
        /// </summary>
        private static bool TryFillCapabilityFromParts(
            LCTServerBaseProxy serverProxy,
            PhysicalDisplayInfo phy,
            IList<HardwareScreenDisplayService.ScreenPart> parts,
            ScreenCapabilityInfo info)
        {
            if (parts == null || parts.Count == 0 || info == null)
            {
                return false;
            }

            for (int i = 0; i < parts.Count; i++)
            {
                HardwareScreenDisplayService.ScreenPart part = parts[i];
                if (part == null || part.Display == null || string.IsNullOrEmpty(part.PortName))
                {
                    continue;
                }

                if (!TryFillCapability(serverProxy, part.PortName, part.Display, info))
                {
                    SystemLogCtrl.Error("MultiBatchEntryService: 子屏无有效 link，尝试下一个 " + part.PortName);
                    continue;
                }

                info.PortName = part.PortName;
                info.ScreenIndex = ResolveScreenIndex(phy, part.PortName, part.Display);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the display's position in its port's LedInfoDic list and maps it through
        /// CurConfigLedInfoIndexDic when that list has an entry at that position; otherwise the
        /// position itself is returned. Example: position 1 with mapping [2,5] gives 5. If the
        /// display is not found, the result is 0.
        /// </summary>
        private static int ResolveScreenIndex(PhysicalDisplayInfo phy, string portName, ILEDDisplayInfo display)
        {
            if (phy == null || phy.LedInfoDic == null || string.IsNullOrEmpty(portName) ||
                !phy.LedInfoDic.ContainsKey(portName) || phy.LedInfoDic[portName] == null || display == null)
            {
                return 0;
            }

            int listIndex = phy.LedInfoDic[portName].IndexOf(display);
            if (listIndex < 0)
            {
                return 0;
            }

            if (phy.CurConfigLedInfoIndexDic != null && phy.CurConfigLedInfoIndexDic.ContainsKey(portName) &&
                phy.CurConfigLedInfoIndexDic[portName] != null && listIndex < phy.CurConfigLedInfoIndexDic[portName].Count)
            {
                return phy.CurConfigLedInfoIndexDic[portName][listIndex];
            }

            return listIndex;
        }

        /// <summary>
        /// An empty list fails, with a message chosen by whether any failure was counted. Otherwise
        /// the kind comes from counting capable screens; for example, 1 of 3 capable gives Mixed, 0
        /// gives AllThreeColor, and 3 gives AllFourColor.
        /// </summary>
        private static EntryRouteResult BuildRouteResult(List<ScreenCapabilityInfo> screens, int failCount)
        {
            if (screens.Count == 0)
            {
                return EntryRouteResult.Fail(
                    failCount > 0
                        ? "回读接收卡能力失败，无法进入多批次调节。"
                        : "未检测到有效显示屏。");
            }

            int capableCount = 0;
            for (int i = 0; i < screens.Count; i++)
            {
                if (screens[i] != null && screens[i].SupportsFourColor)
                {
                    capableCount++;
                }
            }

            EntryRouteKind kind;
            if (capableCount == 0)
            {
                kind = EntryRouteKind.AllThreeColor;
            }
            else if (capableCount == screens.Count)
            {
                kind = EntryRouteKind.AllFourColor;
            }
            else
            {
                kind = EntryRouteKind.Mixed;
            }

            return new EntryRouteResult { RouteKind = kind, Screens = screens };
        }

        /// <summary>
        /// Returns the first non-null display in dictionary enumeration order, mapping its index
        /// the same way as ResolveScreenIndex. When no display exists it returns false, with a null
        /// port and a screen index of -1.
        /// </summary>
        public static bool TryGetFirstScreen(PhysicalDisplayInfo phy, out string portName, out int screenIndex,
            out ILEDDisplayInfo display)
        {
            portName = null;
            screenIndex = -1;
            display = null;
            if (phy == null || phy.LedInfoDic == null)
            {
                return false;
            }

            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> pair in phy.LedInfoDic)
            {
                if (string.IsNullOrEmpty(pair.Key) || pair.Value == null || pair.Value.Count == 0)
                {
                    continue;
                }

                for (int i = 0; i < pair.Value.Count; i++)
                {
                    if (pair.Value[i] == null)
                    {
                        continue;
                    }

                    portName = pair.Key;
                    if (phy.CurConfigLedInfoIndexDic != null && phy.CurConfigLedInfoIndexDic.ContainsKey(pair.Key) &&
                        phy.CurConfigLedInfoIndexDic[pair.Key] != null && i < phy.CurConfigLedInfoIndexDic[pair.Key].Count)
                    {
                        screenIndex = phy.CurConfigLedInfoIndexDic[pair.Key][i];
                    }
                    else
                    {
                        screenIndex = i;
                    }

                    display = pair.Value[i];
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True as soon as any non-null display under any port has the COMPLEX type.
        /// </summary>
        public static bool ContainsComplexScreen(PhysicalDisplayInfo phy)
        {
            if (phy == null || phy.LedInfoDic == null)
            {
                return false;
            }

            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> pair in phy.LedInfoDic)
            {
                if (pair.Value == null)
                {
                    continue;
                }

                for (int i = 0; i < pair.Value.Count; i++)
                {
                    if (pair.Value[i] != null && pair.Value[i].Type == LEDDisplyType.COMPLEX)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the physical screen name only when combine info reports at least one screen and the
        /// name is non-empty; otherwise it falls back to the port-based name.
        /// </summary>
        public static string BuildPhysicalDisplayName(PhysicalDisplayInfo phy, string portName, int screenIndex)
        {
            if (phy != null && phy.ScreenCombineInfo != null && phy.ScreenCombineInfo.ScreenCount > 0 &&
                !string.IsNullOrEmpty(phy.PhysicalScreenName))
            {
                return phy.PhysicalScreenName;
            }

            return BuildDisplayName(portName, screenIndex);
        }

        private static string BuildDisplayName(string portName, int screenIndex)
        {
            // The screen number is 1-based: port "COM3" with index 0 gives "COM3-屏1".
            return string.Format("{0}-屏{1}", portName, screenIndex + 1);
        }
    }
}
