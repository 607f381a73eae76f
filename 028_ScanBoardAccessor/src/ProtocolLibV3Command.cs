/*
 * Builds third-generation protocol packages for scan-board commands (brightness, gamma, test
 * patterns, black and lock screens, frame rate) and sends them to receiving equipment. Each
 * command pairs a small payload with a register address through GetPackage, then hands it to
 * SendPackage or, for brightness, directly to
 * SendScanBoardParameters.Instance.Accessor.SendBinData. Overloads without equipment pass true and
 * a null list, while list overloads pass false, the list and a broadcast flag. SendNomalBright
 * also appends to the shared binPackAge collection and, when isSaveFile is set, returns before
 * anything is sent, so that mode only gathers packages. Settings are read from AppConfigHelp on
 * every access, with logged fallbacks.
 */
using ProtocalLibComomon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Common.Params;
using Common.Log;
using Common.ConfigAPPSet;
using ThirdGenProtocolLib;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib.Common;

namespace ScanBoardAccessor
{
    public partial class ProtocolLibV3Command : IParamCommand
    {
        #region 静态常量
        private const uint _defaultBrightGain = 4096;

        private const int SCANCBB_RAMTABLE_COUNT = 26;
        #endregion
        #region 统一属性
        /// <summary>
        /// 极限功耗调节系数
        /// </summary>
        public float FixValue { get; set; }

        /// <summary>
        /// 接收卡
        /// </summary>
        public Nova.DMLayer.Object.ScanBoard.ReceiverCard card { get { return Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance; } }

        public bool IsSaveCMD
        {
            // The config string is parsed on every read, so config changes are picked up without a
            // restart; a missing or non-boolean value is logged and reads as false.
            get
            {
                try
                {
                    return bool.Parse(AppConfigHelp.GetSaveCommand());
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog("ProtocolLibV3Command.IsSaveCMD", e, ErrLevel.Error, PathEnum.Run);
                    return false;
                }
            }
        }

        public string CommandFile
        {
            get
            {
                return ConstPathValue.CMDFilePath;
            }
        }

        public int CommandDataLength
        {
            get
            {
                // Parsed on every access; any parse failure is logged and the length falls back to
                // 256.
                try
                {
                    return int.Parse(AppConfigHelp.GetCommandDataLength());
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog("ProtocolLibV3Command.CommandDataLength", e, ErrLevel.Error, PathEnum.Run);
                    return 256;
                }
            }
        }
        #endregion

        #region 扫描板发送部分

        /// <summary>
        /// 极限功耗调节系数
        /// </summary>
        /// <param name="data"></param>
        public void SendFixVlaue(float data)
        {
            // Only stores the coefficient; no package is built or sent here.
            FixValue = data;
        }

        /// <summary>
        /// 发送亮度控制
        /// </summary>
        /// <param name="brightPercent">100*亮度系数（0.7即70%亮度）</param>
        public PackageResult SendNomalBright(float brightPercent, bool isSendData = true)
        {
            return SendNomalBright(brightPercent, null, isSendData);
        }

        public PackageResult SendNomalBright(float brightPercent, List<AbstractEquipment> listEquip, bool isSendData = true)
        {
            #region 协议

            // Maps a 0–100 percentage onto a 12-bit range and truncates, e.g. 70 gives 70*4095/100
            // = 2866.5, which becomes 2866.
            uint bright = (uint)(brightPercent * 4095f / 100d);
            var packages = new List<PackageRequestV3>();
            // The first byte carries the upper 8 of the 12 bits: 2866 >> 4 = 179 (0xB3).
            packages.Add(GetPackage(new byte[] { (byte)(bright >> 4 & 0xff) }, (uint)0x02000001, 0, 0, 0, 0));
            // The remaining low 4 bits go into the high nibble of a second register: 2866 & 0xF =
            // 2, shifted to 0x20.
            packages.Add(GetPackage(new byte[] { (byte)(bright << 4 & 0xf0) }, (uint)0x020001E6, 0, 0, 0, 0));
            // Both packages are appended to binPackAge on every call, so that collection grows
            // across calls regardless of the mode that follows.
            foreach (var item in packages)
            {
                binPackAge.Add(item);
            }


            // In save-file mode this returns before the card brightness is updated and before
            // anything is sent.
            if (isSaveFile)
            {
                return PackageResult.Success;
            }
            #region 设置Card亮度
            // The card's brightness is set before sending, so it changes even if the send below
            // fails or isSendData is false.
            SetCardBrightness(brightPercent);
            #endregion
            #endregion
            if (isSendData)
            {
                // Without an accessor nothing can be sent, and the caller gets SendAccessFail.
                if (SendScanBoardParameters.Instance.Accessor == null)
                {
                    return PackageResult.SendAccessFail;
                }
                // An empty list is handled like null: the all-equipment flag becomes true and null
                // is passed instead of the list.
                return SendScanBoardParameters.Instance.Accessor.SendBinData(
                    PackageRequestV3Ex.ToBinPackage(packages),
                    listEquip == null || listEquip.Count <= 0,
                    listEquip != null && listEquip.Count > 0 ? listEquip : null,
                    false,
                    true);
            }
            return PackageResult.Success;
        }

        public PackageResult SendGamma(double gammaValue, bool inCabinet)
        {
            // Gamma needs the receiver card instance; without it the call stops with
            // NoControllerInfo.
            if (card == null)
            {
                return PackageResult.NoControllerInfo;
            }
            return SendGammaInfo(gammaValue, inCabinet, 2000);
        }

        /// <summary>
        /// 测试画面
        /// </summary>
        /// <param name="testValue">1：白场，2：红场，3：绿场，4：蓝场，16：黑白横向灰阶， 17：绿横向灰阶，
        /// 18：红横向灰阶，19：蓝横向灰阶，20：白纵向灰阶， 21：白斜向灰阶， 22-25：圆点</param>
        public PackageResult SendTestFrame(byte testValue)
        {
            // The byte is the pattern code listed above, written to 0x02000101; SendNomalTestFrame
            // writes 0 to the same address.
            PackageRequestV3 package = GetPackage(new byte[] { testValue }, (uint)0x02000101, 0, 0, 0, 0);
            return SendPackage(package, true, null, false, 2000);
        }
        /// <summary>
        /// 测试画面
        /// </summary>
        /// <param name="testValue">1：白场，2：红场，3：绿场，4：蓝场，16：黑白横向灰阶， 17：绿横向灰阶，
        /// 18：红横向灰阶，19：蓝横向灰阶，20：白纵向灰阶， 21：白斜向灰阶， 22-25：圆点</param>
        public PackageResult SendTestFrame(byte testValue,List<AbstractEquipment> listEquip=null,bool isBroad=false)
        {
            PackageRequestV3 package = GetPackage(new byte[] { testValue }, (uint)0x02000101, 0, 0, 0, 0);
            // Unlike the black-screen list overload, a null or empty list is passed on as is, with
            // false as the second argument.
            return SendPackage(package, false, listEquip,isBroad, 2000);
        }

        public PackageResult SendNomalTestFrame()
        {
            PackageRequestV3 package = GetPackage(new byte[1], (uint)0x02000101, 0, 0, 0, 0);
            return SendPackage(package, true, null, false, 2000);
        }

        public PackageResult SendNomalTestFrame(List<AbstractEquipment> listEquip = null, bool isBroad = false)
        {
            PackageRequestV3 package = GetPackage(new byte[1], (uint)0x02000101, 0, 0, 0, 0);
            return SendPackage(package, false, listEquip, isBroad, 2000);
        }

        public PackageResult SendBlackTestFrame(bool isBlack)
        {
            if (isBlack)
            {
                // Black screen writes 0xFF to 0x02000100, and clearing it writes 0.
                PackageRequestV3 package = GetPackage(new byte[] { 0xFF }, (uint)0x02000100, 0, 0, 0, 0);
                return SendPackage(package, true, null, false, 2000);
            }
            else
            {
                PackageRequestV3 package = GetPackage(new byte[1], (uint)0x02000100, 0, 0, 0, 0);
                return SendPackage(package, true, null, false, 2000);
            }
        }

        public PackageResult SendBlackTestFrame(bool isBlack, AbstractEquipment Equip = null, bool isBroad = false)
        {
            if (isBlack)
            {
                PackageRequestV3 package = GetPackage(new byte[] { 0xFF }, (uint)0x02000100, 0, 0, 0, 0);
                // When Equip is null the list still holds one null element, passed along with true
                // as the second argument.
                return SendPackage(package, Equip == null, new List<AbstractEquipment>() { Equip }, isBroad, 2000);
            }
            else
            {
                PackageRequestV3 package = GetPackage(new byte[1], (uint)0x02000100, 0, 0, 0, 0);
                return SendPackage(package, Equip == null, new List<AbstractEquipment>() { Equip }, isBroad, 2000);
            }
        }

        public PackageResult SendLockTestFrame(bool isLock)
        {
            // Passing a null list sends it down the all-equipment branch of the overload below.
            return SendLockTestFrame(isLock, null, false);
        }

        public PackageResult SendBlackTestFrame(bool isBlack, List<AbstractEquipment> listEquip, bool isBroad = false)
        {
            byte value = isBlack ? (byte)0xFF : (byte)0x00;
            // A null or empty list falls back to the single-argument overload, so isBroad is
            // ignored in that case.
            if (listEquip != null && listEquip.Count > 0)
            {
                PackageRequestV3 package = GetPackage(new byte[] { value }, (uint)0x02000100, 0, 0, 0, 0);
                return SendPackage(package, false, listEquip, isBroad, 2000);
            }
            else
            {
                return SendBlackTestFrame(isBlack);
            }
        }

        public PackageResult SendLockTestFrame(bool isLock, List<AbstractEquipment> listEquip, bool isBroad = false)
        {
            // Lock uses the same 0xFF/0x00 values as black screen, but at address 0x02000102.
            byte value = isLock ? (byte)0xFF : (byte)0x00;
            if (listEquip != null && listEquip.Count > 0)
            {
                PackageRequestV3 package = GetPackage(new byte[] { value }, (uint)0x02000102, 0, 0, 0, 0);
                return SendPackage(package, false, listEquip, isBroad, 2000);
            }
            else
            {
                if (isLock)
                {
                    PackageRequestV3 package = GetPackage(new byte[] { 0xFF }, (uint)0x02000102, 0, 0, 0, 0);
                    return SendPackage(package, true, null, false, 2000);
                }
                else
                {
                    PackageRequestV3 package = GetPackage(new byte[1], (uint)0x02000102, 0, 0, 0, 0);
                    return SendPackage(package, true, null, false, 2000);
                }
            }
        }

        /// <summary>
        /// 设置画面帧频率
        /// </summary>
        /// <param name="frequency">频率</param>
        /// <returns></returns>
        public PackageResult SendFrequency(int frequency)
        {
            // The rate is the frequency divided by 8 and rounded half to even, e.g. 60 gives 7.5,
            // which rounds to 8, and 120 gives 15.
            int FrameRate = (int)Math.Round((double)(frequency / 8f), 0);
            byte[] frameRateBytes = BitConverter.GetBytes(FrameRate);
            // Keeps the first three bytes of the int, which on a little-endian machine are its
            // low-order bytes, so values above 0xFFFFFF lose their top byte.
            byte[] frameRate3Bytes = new byte[] { frameRateBytes[0], frameRateBytes[1], frameRateBytes[2] };

            #region 查表0200010C
            PackageRequestV3 package200010C = GetPackage(new byte[1] { 0x05 }, (uint)0x0200010C, 0, 0, 0, 0);
            // The result of this first send is discarded, so the write below is attempted even if
            // it fails.
            SendPackage(package200010C, true, null, false, 2000);
            #endregion

            #region  0200010D 写sram
            PackageRequestV3 package200010D = GetPackage(frameRate3Bytes, (uint)0x0200010D, 0, 0, 0, 0);
            PackageResult result1 = SendPackage(package200010D, true, null, false, 2000);


            // The follow-up command at 0x010000C1 is sent only after a successful write, following
            // a 20 ms pause, and its result becomes the method's result.
            if (result1 == PackageResult.Success)
            {
                Thread.Sleep(20);
                #region  010000C1 flash更新
                PackageRequestV3 package10000C1 = GetPackage(new byte[1], (uint)0x010000C1, 0, 0, 0, 0);
                return  SendPackage(package10000C1, true, null, false, 2000);
                #endregion
            }

            // A failed write is returned without sending the follow-up command.
            return result1;
            #endregion
        }
        #endregion
    }
}
