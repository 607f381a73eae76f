/*
 * Supplies the LS9025 lookup and sizing rules that the scanner capability and chip info objects
 * call. It picks a grey depth from the clock count per part, chooses a fixed set of per-scan clock
 * counts from how many parts a field holds, and works out the shift length of a cabinet row or
 * column. The class keeps no state, so separate instances give the same results.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipLS9025Caculator : ICommonCaculator
    {
        /// <summary>
        /// 根据GclkNumPerRef得到灰度值
        /// </summary>
        /// <param name="scanPop">接受卡属性</param>
        /// <param name="gclkNumPerRef">GclkNumPerRef</param>
        /// <returns>灰度值</returns>
        public byte GetGrayScaleByGclkNumPerRef(ScanBoardProperty scanPop, int gclkNumPerRef)
        {
            // The count is doubled before any threshold test, so each band covers half the raw
            // range: a raw 5000 becomes 10000, which is above 1<<13 (8192) but not above 1<<14
            // (16384), giving 14.
            gclkNumPerRef *= 2;
            byte grayValue;

            // The first two bands both yield 16, so every doubled value above 1<<15 (32768) maps
            // to 16; the scanPop argument plays no part in the result.
            if (gclkNumPerRef > (1 << 16))
            {
                grayValue = 16;
            }
            else if (gclkNumPerRef > (1 << 15))
            {
                grayValue = 16;
            }
            else if (gclkNumPerRef > (1 << 14))
            {
                grayValue = 15;
            }
            else if (gclkNumPerRef > (1 << 13))
            {
                grayValue = 14;
            }
            else if (gclkNumPerRef > (1 << 12))
            {
                grayValue = 13;
            }
            else if (gclkNumPerRef > (1 << 11))
            {
                grayValue = 12;
            }
            else if (gclkNumPerRef > (1 << 10))
            {
                grayValue = 11;
            }
            else
            {
                // A doubled count of 1024 or less lands here, which means any raw count of 512 or
                // less, including zero and negatives.
                grayValue = 10;
            }

            return grayValue;
        }

        /// <summary>
        /// 根据部件数量获取GCLK数量
        /// </summary>
        /// <param name="scanBdProp">接受卡属性</param>
        /// <param name="gclkNumPerScan">扫描唯一总GCLK数量组合(对应寄存器BUSY1_OLD值)</param>
        /// <param name="validGclkNumPerScan">有效GCLK数量组合(对应寄存器SEL_LATCH值)</param>
        /// <param name="brightGclkNumPerScan">亮度GCLK数量组合(对应寄存器BUSY2_NEW值)</param>
        /// <returns>操作是否成功</returns>
        public bool GetGclkInfoByPartNumPerRef(ScanBoardProperty scanBdProp, out int gclkNumPerScan, out int validGclkNumPerScan, out int brightGclkNumPerScan)
        {
              // The tiers halve the clock budget as RefNumPerVs grows: 1 or less gives 1024, 2
              // gives 512, 3 or 4 give 256, and anything above 4 gives 128. The valid and bright
              // counts are always equal, and the total per scan is that value plus 10, e.g. 266
              // for RefNumPerVs 3.
              if (scanBdProp.RefNumPerVs <= 1)
            {
                gclkNumPerScan = 1024 + 10;
                validGclkNumPerScan = 1024;
                brightGclkNumPerScan = 1024;
            }
            else if (scanBdProp.RefNumPerVs <= 2)
            {
                gclkNumPerScan = 512 + 10;
                validGclkNumPerScan = 512;
                brightGclkNumPerScan = 512;
            }
            else if (scanBdProp.RefNumPerVs <= 4)
            {
                gclkNumPerScan = 256 + 10;
                validGclkNumPerScan = 256;
                brightGclkNumPerScan = 256;
            }
            else
            {
                gclkNumPerScan = 128 + 10;
                validGclkNumPerScan = 128;
                brightGclkNumPerScan = 128;
            }

            // No input makes this fail; the result is always true.
            return true;
        }

        /// <summary>
        /// 计算ShitUnitNum
        /// </summary>
        /// <param name="modWidth">模组宽</param>
        /// <param name="modHeight">模组高</param>
        /// <param name="modTotalPointInTable">每模组点数</param>
        /// <param name="directionType">数据走向</param>
        /// <param name="cabinetRealWidth">箱体宽</param>
        /// <param name="cabinetRealHeight">箱体高</param>
        /// <returns>ShitUnitNum</returns>
        public int CaculateShiftUnitNum(int modWidth, int modHeight, int modTotalPointInTable, DataDirectionType directionType, int cabinetRealWidth, int cabinetRealHeight)
        {
            // Counts whole modules along the data direction with integer division, then multiplies
            // by points per module. A 320-wide cabinet of 64-wide modules in ColFirst gives 5
            // modules, and with 16 points per module the result is 80. A zero module width or
            // height on the chosen axis throws DivideByZeroException.
            var number = directionType == DataDirectionType.ColFirst ? cabinetRealWidth / modWidth : cabinetRealHeight / modHeight;

            return number * modTotalPointInTable;
        }
    }
}
