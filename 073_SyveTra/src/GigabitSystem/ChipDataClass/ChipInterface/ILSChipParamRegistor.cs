using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>An LS-family chip whose parameter (PM) data is read from its own address.</summary>
    public interface ILSChipParamRegistor
    {
        int ReadPMDataLen { get; }

        uint ReadPMDataRegisterAddr { get; }

        void FromLSChipPMDataBytes(byte[] data, DecodeType decodeType);

        /// <summary>Puts the values read into the card's property.</summary>
        void RefreshScanBoardProperty(ref ScanBoardProperty scanProp);
    }
}
