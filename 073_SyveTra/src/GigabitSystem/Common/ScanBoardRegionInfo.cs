using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// One receiving card (cabinet) of a screen: where it hangs (sending card, output port,
    /// position on the chain) and the pixel area it drives in the screen.
    /// </summary>
    [Serializable]
    public class ScanBoardRegionInfo : ICloneable
    {
        /// <summary>Sending card index; byte.MaxValue marks an empty place.</summary>
        public byte SenderIndex { get; set; }

        /// <summary>Output port of the sending card.</summary>
        public byte PortIndex { get; set; }

        /// <summary>Position of the receiving card on the port's chain.</summary>
        public int ConnectIndex { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>The cabinet's user ID, shown when <see cref="IsHasMrvID"/>.</summary>
        public string MrvID { get; set; }

        public bool IsHasMrvID
        {
            get { return !string.IsNullOrEmpty(MrvID); }
        }

        public ScannerIDInfo MrvIDObject { get; set; }

        public object Clone()
        {
            ScanBoardRegionInfo copy = (ScanBoardRegionInfo)MemberwiseClone();
            copy.MrvIDObject = MrvIDObject == null ? null : (ScannerIDInfo)MrvIDObject.Clone();
            return copy;
        }
    }
}
