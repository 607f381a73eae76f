/*
 * Declares how a caller asks a chip, for a card's property, for its gray clocks per scan, and for
 * the gray depth that a count of gray clocks per refresh gives.
 */
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip's gray-clock and gray-depth calculations.</summary>
    public interface ICommonCaculator
    {
        bool GetGclkInfoByPartNumPerRef(ScanBoardProperty scanBdProp, out int gclkNumPerScan, out int validGclkNumPerScan, out int brightGclkNumPerScan);

        byte GetGrayScaleByGclkNumPerRef(ScanBoardProperty scanPop, int gclkNumPerRef);
    }
}
