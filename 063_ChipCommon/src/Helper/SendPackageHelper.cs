/*
 * Two small helpers for third-generation protocol work. One packs a data payload and its send
 * timing into a PackageRequestV3, and the other maps a module chip type to a fixed gray-depth
 * offset.
 */
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Common.Log;
using ChipCommon.Interfaces;
using Nova.DMLayer.Object.ScanBoard;
using ThirdGenProtocolLib;
using Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation;
using System.Threading;
using System.Windows;

namespace ChipCommon.Helper
{
    public class SendPackageHelper
    {
        /// <summary>
        /// 获取第三代协议包
        /// </summary>
        public static PackageRequestV3 GetPackageThird(byte[] data, uint tag, int sleepTime = 0, int timeout = 0,
            int afterTimeOut = 0,
            int scanboardindex = 0)
        {
            // The tag argument becomes ScanboardAddr, and timing arguments left at their default
            // of 0 are passed through unchanged.
            return new PackageRequestV3
            {
                DataThree = data,
                ScanboardAddr = tag,
                Timeout = timeout,
                SleepTime = sleepTime,
                ScanBoardIndex = scanboardindex,
                AfterTimeout = afterTimeOut,
            };
        }

        /// <summary>
        /// 不同芯片灰阶深度的偏移值
        /// </summary>
        public static int GetV3GrayDepthOffset(int chipId)
        {
            // Chip ids are compared as ints against ModuleChipType values. Any id not listed,
            // including one that names no chip type, gets 29.
            if (chipId == (int)ModuleChipType.Chip_XM10486G || chipId == (int)ModuleChipType.Chip_LYD23221TTL)
            {
                return 5;
            }
            else if (chipId == (int)ModuleChipType.Chip_MBI5264 || chipId == (int)ModuleChipType.Chip_MBI5268)
            {
                return 25;
            }
            else if ((int)(ModuleChipType.Chip_MBI5754B) == chipId)
            {
                return 28;
            }
            else
                return 29;
        }
    }
}
