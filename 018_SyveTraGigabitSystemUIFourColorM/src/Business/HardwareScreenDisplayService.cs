/*
 * Lights whole screens in one colour, or turns that display off, by writing a short block to the
 * hardware-display address of every sending card behind each screen. EnumerateScreenParts splits
 * the physical display into screens, and GetSenderIndexes lists the distinct sending cards of each
 * one. The overloads that take a PhysicalDisplayInfo loop over those parts and call the per-screen
 * overloads, which write or read at each sender through MarsDataSend. The service keeps no state,
 * so calls need no set order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business
{
    /// <summary>
    /// Lights a whole screen in one solid colour through its sending cards (the hardware display
    /// at <see cref="FourColorProtocolAddresses.HwScreenDisplayAddr"/>: one flag byte, then R, G, B),
    /// and splits a physical display into its screens (parts).
    /// </summary>
    public class HardwareScreenDisplayService
    {
        /// <summary>
        /// First byte of every write: an on write carries R, G, B after it, while an off write is
        /// this single byte.
        /// </summary>
        private const byte FlagOn = 0x01;
        private const byte FlagOff = 0x00;

        /// <summary>One screen of a physical display: its port, layout and place in the display.</summary>
        public class ScreenPart
        {
            public string PortName { get; set; }

            public ILEDDisplayInfo Display { get; set; }

            /// <summary>Top-left corner of the screen in the physical display.</summary>
            public Point Offset { get; set; }

            public Size Size { get; set; }
        }

        /// <summary>
        /// The screens of a physical display: those of its combination when it has one, else every
        /// screen of every port. Returns an empty list for null or empty input.
        /// </summary>
        public static List<ScreenPart> EnumerateScreenParts(PhysicalDisplayInfo phy)
        {
            List<ScreenPart> parts = new List<ScreenPart>();
            // An empty list makes IsSupported and TryShowSolidColor return false, but TryDisable
            // returns true because it has nothing to try.
            if (phy == null || phy.LedInfoDic == null)
            {
                return parts;
            }

            // When the combination has screens, only they are returned, even if every one is
            // skipped, and the per-port listing below is not used.
            if (phy.ScreenCombineInfo != null && phy.ScreenCombineInfo.LedScreenInfoList != null
                && phy.ScreenCombineInfo.LedScreenInfoList.Count > 0)
            {
                foreach (OneScreenInfoOfSupperDisplay screen in phy.ScreenCombineInfo.LedScreenInfoList)
                {
                    ILEDDisplayInfo display = FindCombinedDisplay(phy, screen);
                    if (display == null)
                    {
                        continue;
                    }
                    Size size = new Size(screen.ScreenWidth, screen.ScreenHeight);
                    // A combination screen with zero or negative width or height falls back to the
                    // box around its cabinets, e.g. 0 x 256 becomes the GetDisplaySize result.
                    if (size.Width <= 0 || size.Height <= 0)
                    {
                        size = GetDisplaySize(display);
                    }
                    parts.Add(new ScreenPart
                    {
                        PortName = screen.CommPortName,
                        Display = display,
                        Offset = new Point(screen.ScreenX, screen.ScreenY),
                        Size = size,
                    });
                }
                return parts;
            }

            // Without a combination, each non-null display of each port becomes one part, placed
            // at its own screen position.
            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> kv in phy.LedInfoDic)
            {
                if (kv.Value == null)
                {
                    continue;
                }
                foreach (ILEDDisplayInfo display in kv.Value)
                {
                    if (display == null)
                    {
                        continue;
                    }
                    parts.Add(new ScreenPart
                    {
                        PortName = kv.Key,
                        Display = display,
                        Offset = display.GetScreenPosition(),
                        Size = GetDisplaySize(display),
                    });
                }
            }
            return parts;
        }

        /// <summary>The distinct sending cards that drive a screen, in first-seen order; empty places are skipped.</summary>
        public static List<byte> GetSenderIndexes(ILEDDisplayInfo display)
        {
            List<byte> senders = new List<byte>();
            if (display == null)
            {
                return senders;
            }
            for (int i = 0; i < display.ScannerCount; i++)
            {
                ScanBoardRegionInfo sb = display[i];
                // A SenderIndex of byte.MaxValue marks an empty place. Contains drops repeats and
                // keeps first-seen order, so cabinets on senders 0, 0, 1, 0 give [0, 1].
                if (sb == null || sb.SenderIndex == byte.MaxValue || senders.Contains(sb.SenderIndex))
                {
                    continue;
                }
                senders.Add(sb.SenderIndex);
            }
            return senders;
        }

        /// <summary>True when every sending card of every part answers a read of the display flag.</summary>
        public bool IsSupported(ILCTServerBaseProxy proxy, PhysicalDisplayInfo phy)
        {
            List<ScreenPart> parts = EnumerateScreenParts(phy);
            if (parts.Count == 0)
            {
                return false;
            }
            foreach (ScreenPart part in parts)
            {
                if (!IsSupported(proxy, part.PortName, part.Display))
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsSupported(ILCTServerBaseProxy proxy, string portName, ILEDDisplayInfo display)
        {
            List<byte> senders = GetSenderIndexes(display);
            if (proxy == null || string.IsNullOrEmpty(portName) || senders.Count == 0)
            {
                return false;
            }
            foreach (byte sender in senders)
            {
                // Stops at the first sender whose reply is null or shorter than the flag length,
                // so one silent card marks the whole screen unsupported.
                byte[] flag = MarsDataSend.ReceiveCommandBySender(proxy, SenderPosition(portName, sender),
                    FourColorProtocolAddresses.HwScreenDisplayAddr, "ReadHwScreenDisplay", FourColorProtocolAddresses.HwScreenDisplayFlagLength);
                if (flag == null || flag.Length < FourColorProtocolAddresses.HwScreenDisplayFlagLength)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Shows the colour on every part; stops early (false) once <paramref name="cancel"/> says so.</summary>
        public bool TryShowSolidColor(ILCTServerBaseProxy proxy, PhysicalDisplayInfo phy, Color color, Func<bool> cancel)
        {
            List<ScreenPart> parts = EnumerateScreenParts(phy);
            if (parts.Count == 0)
            {
                return false;
            }
            foreach (ScreenPart part in parts)
            {
                // Cancellation is checked before each part here and again before each sender
                // inside WriteAll. Parts already written stay lit when it stops.
                if (IsCancelled(cancel) || !TryShowSolidColor(proxy, part.PortName, part.Display, color, cancel))
                {
                    return false;
                }
            }
            return true;
        }

        public bool TryShowSolidColor(ILCTServerBaseProxy proxy, string portName, ILEDDisplayInfo display, Color color, Func<bool> cancel)
        {
            return WriteAll(proxy, portName, display, new byte[] { FlagOn, color.R, color.G, color.B }, "ShowHwScreenColor", cancel);
        }

        /// <summary>Turns the hardware display off on every part (best effort: all are tried).</summary>
        public bool TryDisable(ILCTServerBaseProxy proxy, PhysicalDisplayInfo phy)
        {
            bool ok = true;
            foreach (ScreenPart part in EnumerateScreenParts(phy))
            {
                // &= still calls TryDisable for every later part after a failure, so the display
                // is turned off wherever possible.
                ok &= TryDisable(proxy, part.PortName, part.Display);
            }
            return ok;
        }

        public bool TryDisable(ILCTServerBaseProxy proxy, string portName, ILEDDisplayInfo display)
        {
            // A null cancel means the off write can never be cut short.
            return WriteAll(proxy, portName, display, new byte[] { FlagOff }, "DisableHwScreenColor", null);
        }

        private static bool WriteAll(ILCTServerBaseProxy proxy, string portName, ILEDDisplayInfo display, byte[] data, string tag, Func<bool> cancel)
        {
            List<byte> senders = GetSenderIndexes(display);
            if (proxy == null || string.IsNullOrEmpty(portName) || senders.Count == 0)
            {
                return false;
            }
            // ok &= keeps writing to the remaining senders after a failed write, but a cancel
            // returns false at once, and senders already written keep the new data.
            bool ok = true;
            foreach (byte sender in senders)
            {
                if (IsCancelled(cancel))
                {
                    return false;
                }
                ok &= MarsDataSend.SendCommandBySender(proxy, SenderPosition(portName, sender),
                    FourColorProtocolAddresses.HwScreenDisplayAddr, tag, data);
            }
            return ok;
        }

        private static bool IsCancelled(Func<bool> cancel)
        {
            return cancel != null && cancel();
        }

        private static ScanBoardPositionNew SenderPosition(string portName, byte sender)
        {
            return new ScanBoardPositionNew { SelectedPortName = portName, SenderIndex = sender };
        }

        private static ILEDDisplayInfo FindCombinedDisplay(PhysicalDisplayInfo phy, OneScreenInfoOfSupperDisplay screen)
        {
            // phy.LedInfoDic is non-null here because EnumerateScreenParts returns before this
            // point when it is null.
            if (screen == null || string.IsNullOrEmpty(screen.CommPortName)
                || !phy.LedInfoDic.ContainsKey(screen.CommPortName) || phy.LedInfoDic[screen.CommPortName] == null)
            {
                return null;
            }
            List<ILEDDisplayInfo> displays = phy.LedInfoDic[screen.CommPortName];
            // ScreenIndex is used as the list position unless the port has a current-config index
            // list. In that case the position is where ScreenIndex appears in that list: with [2,
            // 5] and ScreenIndex 5 it is 1, and an absent index gives -1, so the screen is
            // skipped.
            int pos = screen.ScreenIndex;
            if (phy.CurConfigLedInfoIndexDic != null && phy.CurConfigLedInfoIndexDic.ContainsKey(screen.CommPortName)
                && phy.CurConfigLedInfoIndexDic[screen.CommPortName] != null)
            {
                pos = phy.CurConfigLedInfoIndexDic[screen.CommPortName].FindIndex(a => a == screen.ScreenIndex);
            }
            return pos >= 0 && pos < displays.Count ? displays[pos] : null;
        }

        /// <summary>Width and height of the box around a screen's cabinets.</summary>
        private static Size GetDisplaySize(ILEDDisplayInfo display)
        {
            // The box starts at the screen's own position, so a screen with no valid cabinets gets
            // size 0 x 0. With origin (0, 0) and cabinets (0, 0, 128, 128) and (128, 0, 128, 128),
            // right is 256 and bottom is 128, giving 256 x 128.
            Point origin = display.GetScreenPosition();
            int right = origin.X;
            int bottom = origin.Y;
            for (int i = 0; i < display.ScannerCount; i++)
            {
                ScanBoardRegionInfo sb = display[i];
                if (sb == null || sb.SenderIndex == byte.MaxValue)
                {
                    continue;
                }
                right = Math.Max(right, sb.X + sb.Width);
                bottom = Math.Max(bottom, sb.Y + sb.Height);
            }
            return new Size(right - origin.X, bottom - origin.Y);
        }
    }
}
