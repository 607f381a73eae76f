/*
 * Computes GS6112 timing figures for scan-board setup: a gray-scale depth from the refresh count,
 * GCLK counts per scan from the sub-field count, a no-correction threshold and the hardware driver
 * function code. The class holds no state. The gray-scale method also builds a default register
 * configuration so it can inspect one register bit before it maps the scaled refresh count onto a
 * depth.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using System;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// 6112芯片计算类
    /// </summary>
    public class ChipGS6112Caculator : ICommonCaculator
    {
        /// <summary>
        /// 通过组刷新时间获取灰度级别
        /// </summary>
        /// <param name="scanPop"></param>
        /// <param name="gclkNumPerRef"></param>
        /// <returns></returns>
        public byte GetGrayScaleByGclkNumPerRef(ScanBoardProperty scanPop, int gclkNumPerRef)
        {
            // Eleven is the result when the register configuration yields no data.
            byte grayDepth = 11;
            bool isStartPoint = scanPop.IsStarSwipPoint;
            bool isClearGhost = scanPop.IsClearGhost;
            int subFieldNum = scanPop.SubFields;
            ScanType scanType = scanPop.StandardLedModuleProp.ScanType;

            // Fresh default extend properties, not the ones on scanPop, feed the register config,
            // so per-colour settings on the board property cannot change the bit read below.
            ChipGS6112ExtendProperty redExtProp = new ChipGS6112ExtendProperty();
            ChipGS6112ExtendProperty greenExtProp = new ChipGS6112ExtendProperty();
            ChipGS6112ExtendProperty blueExtProp = new ChipGS6112ExtendProperty();
            ChipGS6112ExtendProperty vRedExtProp = new ChipGS6112ExtendProperty();

            ChipGS6112RegistorConfig config = new ChipGS6112RegistorConfig(scanType, isStartPoint, subFieldNum, isClearGhost, redExtProp,
                greenExtProp, blueExtProp, vRedExtProp);
            byte[] registerData = null;
            config.GetMaskSecondReg(out registerData);
            if (registerData == null)
            {
                return grayDepth;
            }

            // registerData must hold at least five bytes. If bit 2 of byte 4 is set, RefNumPerVs
            // is halved by integer division before being scaled by 60.
            byte maskSecondRegBit2 = (byte)(registerData[4] & 0x04);

            int refreshTime = scanPop.RefNumPerVs;
            refreshTime = (maskSecondRegBit2 == 0x04 ? refreshTime / 2 : refreshTime) * 60;

            // Example: RefNumPerVs 10 with the bit clear gives 600 and depth 12; with the bit set,
            // 5 * 60 = 300 gives 11. A value of 3900 or more gives 15.
            if (refreshTime >= 3900)
            {
                grayDepth = 15;
            }
            else if (refreshTime < 3900 && refreshTime >= 1920)
            {
                grayDepth = 14;
            }
            else if (refreshTime < 1920 && refreshTime >= 960)
            {
                grayDepth = 13;
            }
            else if (refreshTime < 960 && refreshTime >= 480)
            {
                grayDepth = 12;
            }
            else
            {
                grayDepth = 11;
            }

            return grayDepth;
        }

        public bool GetGclkInfoByPartNumPerRef(ScanBoardProperty scanBdProp,
            out int gclkNumPerScan, out int validGclkNumPerScan, out int brightGclkNumPerScan)
        {
            // One or fewer sub-fields give 0x201 GCLKs with 512 valid and bright; two or three
            // give 0x101 with 256; four or more give 0x81 with 128. The total is always the valid
            // count plus one, and true is returned on every path.
            int subFields = scanBdProp.SubFields;
            if (subFields <= 1)
            {
                gclkNumPerScan = 0x201;
                validGclkNumPerScan = 512;
                brightGclkNumPerScan = 512;
            }
            else if (subFields <= 2)
            {
                gclkNumPerScan = 0x101;
                validGclkNumPerScan = 256;
                brightGclkNumPerScan = 256;
            }
            else if (subFields <= 3)
            {
                gclkNumPerScan = 0x101;
                validGclkNumPerScan = 256;
                brightGclkNumPerScan = 256;
            }
            else
            {
                gclkNumPerScan = 0x81;
                validGclkNumPerScan = 128;
                brightGclkNumPerScan = 128;
            }

            return true;
        }


        public ushort CaculateNoCorrectionThreshold(int minOE, int grayDepth, int factor,
           float maxOEThreshold, float minOEThreshold)
        {
            // Only factor affects the result, which is factor times 4; for example, factor 10
            // gives 40.
            return (ushort)(factor * Math.Pow(2, 2)); ;
        }

        public byte GetHWDriverFunction(ChipType chipType)
        {
            // Returns 15 for every chip type, the same value the auto-set default fill stores in
            // DriverFucntion.
            return 15;
        }
    }
}
