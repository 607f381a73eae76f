/*
 * Checks the GetScreenPortAddrInfo extension on ILEDDisplayInfo with a minimal screen made only of
 * (sender, port) places. The extension walks the places with GetFirstScanBoardInList and
 * GetNextScanBoardInList, keeps each port the first time it appears, and skips the (255, 255)
 * empty place.
 */
using System.Collections.Generic;
using System.Drawing;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.LEDScreenConfig;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The ports of a screen, from which the main window addresses the global brightness of every
    /// receiving card of the screen (FormMain.LightspotBrightness GetScreenAllPort).
    /// </summary>
    public class ScreenPortsTests
    {
        /// <summary>
        /// Only the place list and the two walk methods carry data; every other member returns an
        /// empty value.
        /// </summary>
        private sealed class Screen : ILEDDisplayInfo
        {
            private readonly List<ScanBoardRegionInfo> _places = new List<ScanBoardRegionInfo>();
            public Screen Add(byte sender, byte port) { _places.Add(new ScanBoardRegionInfo { SenderIndex = sender, PortIndex = port }); return this; }
            public LEDDisplyType Type => LEDDisplyType.Standard;
            public int ScannerCount => _places.Count;
            public ScanBoardRegionInfo this[int index] => _places[index];
            public Point GetScreenPosition() => Point.Empty;
            public Size GetScreenSize() => Size.Empty;
            public Size GetScreenSizeNoBlank() => Size.Empty;
            /// <summary>
            /// Returns 0 and the first place, or -1 and null when there are no places.
            /// </summary>
            public int GetFirstScanBoardInList(out ScanBoardRegionInfo sb) { sb = _places.Count > 0 ? _places[0] : null; return _places.Count > 0 ? 0 : -1; }
            /// <summary>
            /// Returns the next index with its place, or -1 and null once the index passes the last
            /// place.
            /// </summary>
            public int GetNextScanBoardInList(int index, out ScanBoardRegionInfo sb) { sb = index + 1 < _places.Count ? _places[index + 1] : null; return sb == null ? -1 : index + 1; }
            public string UUID { get; set; }
            public VirtualModeType VirtualMode { get; set; }
        }

        [Fact]
        public void EachPortOnceInPlaceOrderWithoutEmptyPlaces()
        {
            // Six places: (0,1), (0,1), (255,255), (0,0), (1,1), (0,0). Dropping the repeats and
            // the empty place leaves (0,1), (0,0), (1,1), in order of first appearance.
            Screen screen = new Screen().Add(0, 1).Add(0, 1).Add(255, 255).Add(0, 0).Add(1, 1).Add(0, 0);
            Assert.True(screen.GetScreenPortAddrInfo(out List<ScreenPortAddrInfo> ports));
            Assert.Equal(3, ports.Count);
            Assert.Equal((0, 1), (ports[0].SenderIndex, ports[0].PortIndex));
            Assert.Equal((0, 0), (ports[1].SenderIndex, ports[1].PortIndex));
            Assert.Equal((1, 1), (ports[2].SenderIndex, ports[2].PortIndex));

            // The call works on a null screen because it is an extension method; it returns false
            // and sets ports to null.
            Assert.False(((ILEDDisplayInfo)null).GetScreenPortAddrInfo(out ports));
            Assert.Null(ports);
        }
    }
}
