/*
 * Reads and writes a cabinet's module layout (valid flag, module rows, module columns) through a
 * FourColorHwClient built on the server proxy given to the constructor. Writes fan out from the
 * widest scope down: TryWriteToScreen picks a combined physical display or a single display,
 * TryWriteToPhysicalDisplay walks the screen parts, and TryWriteToDisplay addresses each scanner
 * region by sender, port and connect index. A fan-out succeeds only when at least one target was
 * tried and none failed. TryReadFromHw falls back to the flash topology when the stored layout is
 * invalid.
 */
using SyveTra.GigabitSystem.Common;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business
{
    public class CabinetOverwriteService
    {
        public const int MaxModuleCount = 64;

        /// <summary>
        /// The only hardware channel; every read and write in this service goes through it.
        /// </summary>
        private readonly FourColorHwClient _hwClient;

        public CabinetOverwriteService(ILCTServerBaseProxy serverProxy)
        {
            _hwClient = new FourColorHwClient(serverProxy);
        }

        public bool TryRead(ScanBoardPositionNew scanBd, out CabinetOverwriteInfo info)
        {
            return _hwClient.TryReadCabinetOverwrite(scanBd, out info);
        }

        public bool TryWrite(ScanBoardPositionNew scanBd, CabinetOverwriteInfo info)
        {
            return _hwClient.TryWriteCabinetOverwrite(scanBd, info);
        }

        /// <summary>
        /// Write cabinet overwrite info to a single display (all its parts).
        /// </summary>
        public bool TryWriteToDisplay(ILEDDisplayInfo display, string portName, CabinetOverwriteInfo info)
        {
            if (display == null || info == null || string.IsNullOrEmpty(portName) || display.ScannerCount <= 0)
                return false;

            // anySent covers the case where every region is skipped, so the method returns false
            // instead of a vacuous true. A failed write does not stop the loop, so later regions
            // are still written.
            bool anySent = false;
            bool allSuccess = true;
            for (int i = 0; i < display.ScannerCount; i++)
            {
                var region = display[i];
                // Regions that are null or carry sender index 0xFF get no write and do not count
                // toward anySent.
                if (region == null || region.SenderIndex == 0xFF)
                    continue;

                anySent = true;
                var scanBd = new ScanBoardPositionNew
                {
                    SelectedPortName = portName,
                    SenderIndex = region.SenderIndex,
                    PortIndex = region.PortIndex,
                    ScanBdIndex = region.ConnectIndex,
                };

                if (!TryWrite(scanBd, info))
                    allSuccess = false;
            }
            return anySent && allSuccess;
        }

        /// <summary>
        /// Write cabinet overwrite info to a combined physical display (multi-port).
        /// Writes to every part of every physical card.
        /// </summary>
        public bool TryWriteToPhysicalDisplay(PhysicalDisplayInfo phy, CabinetOverwriteInfo info)
        {
            if (phy == null || info == null)
                return false;

            var allParts = HardwareScreenDisplayService.EnumerateScreenParts(phy);
            if (allParts == null || allParts.Count == 0)
                return false;

            bool anySent = false;
            bool allSuccess = true;
            for (int i = 0; i < allParts.Count; i++)
            {
                var part = allParts[i];
                // Parts without a display, a port name or scanners are skipped here.
                // TryWriteToDisplay would return false for them and mark the whole write as
                // failed.
                if (part == null || part.Display == null || string.IsNullOrEmpty(part.PortName) || part.Display.ScannerCount <= 0)
                    continue;

                anySent = true;
                if (!TryWriteToDisplay(part.Display, part.PortName, info))
                    allSuccess = false;
            }
            return anySent && allSuccess;
        }

        /// <summary>
        /// Write cabinet overwrite info to a screen (single or combined).
        /// </summary>
        public bool TryWriteToScreen(ScreenCapabilityInfo screen, ILEDDisplayInfo singleDisplay, CabinetOverwriteInfo info)
        {
            if (screen == null || info == null)
                return false;

            // A combined screen is written through its physical display and singleDisplay is
            // ignored. Otherwise singleDisplay is written on the screen's own port, and a null
            // singleDisplay makes the result false.
            if (screen.IsCombined && screen.PhysicalDisplay != null)
                return TryWriteToPhysicalDisplay(screen.PhysicalDisplay, info);

            return TryWriteToDisplay(singleDisplay, screen.PortName, info);
        }

        /// <summary>
        /// The write's result is discarded; use TryWriteToDisplay when success matters.
        /// </summary>
        public void WriteToDisplay(ILEDDisplayInfo display, string portName, CabinetOverwriteInfo info)
        {
            TryWriteToDisplay(display, portName, info);
        }

        public void WriteToScreen(ScreenCapabilityInfo screen, ILEDDisplayInfo singleDisplay, CabinetOverwriteInfo info)
        {
            TryWriteToScreen(screen, singleDisplay, info);
        }

        public bool TryReadFromHw(ScanBoardPositionNew scanBd, out CabinetOverwriteInfo info)
        {
            // info is non-null on every return, including the empty-port false case.
            info = new CabinetOverwriteInfo();
            if (string.IsNullOrEmpty(scanBd.SelectedPortName))
                return false;

            CabinetOverwriteInfo hwInfo;
            if (TryRead(scanBd, out hwInfo) && hwInfo != null)
                info = hwInfo;

            // A valid stored layout wins; the flash topology is consulted only when the read
            // failed or returned an invalid record.
            if (info.IsValid)
                return true;

            FlashTopology topo;
            // Topology counts are accepted only when both validity marker bytes match; rows and
            // columns are then narrowed to one byte each.
            if (_hwClient.TryReadFlashTopology(scanBd, out topo) &&
                topo != null && topo.FlashPubTopology != null &&
                topo.FlashPubTopology.TopoInfoValidL == 0x02 &&
                topo.FlashPubTopology.TopoInfoValidH == 0x05)
            {
                info.IsValid = true;
                info.ModuleRowCount = (byte)topo.FlashPubTopology.FlashRows;
                info.ModuleColumnCount = (byte)topo.FlashPubTopology.FlashCols;
            }
            else
            {
                // Fallback layout of one row by one column, still flagged invalid, so
                // NeedOverwritePrompt reports true for it. Once a port name is present, the method
                // returns true from both branches.
                info.IsValid = false;
                info.ModuleRowCount = 1;
                info.ModuleColumnCount = 1;
            }
            return true;
        }

        public bool NeedOverwritePrompt(CabinetOverwriteInfo info)
        {
            return info == null || !info.IsValid;
        }
    }
}
