/*
 * Implements the ICND2167 chip plugin for edition-3 frequency timing. It takes the scan-board CBB
 * packets that the base class and ReceiverCardOperate build, and overwrites fixed byte offsets for
 * normal display, bad-point detection, power-on and point detection. It also works out theoretical
 * refresh-rate, DCLK and GCLK limits from a per-frame clock-cycle count, and copies shared
 * parameters across the CardParam entries. Smart-setting hooks call the base first and then
 * Chip_ICND2167_AutoSetProperty. The packet builders all read and write the _receiverCard field,
 * and SetRegisterBadPoint must set each register group before it asks for the matching packet.
 */
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using Common.SmartSetting.CommonData;
using LangResource.Localization;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SampleFrameWork.Common;
using ScanBoardAccessor;
using SI.ControllerMode.Model;
using System;
using System.Linq;
using Nova.SILayer.HardwareWrapper;
using Chip_ICND2167_Pro.ExtendProperties;
using Chip_ICND2167_Pro.SmartSettings;
using Chip_ICND2167_Pro.SupportFrequency;
using Chip_ICND2167_Pro.SupportFrequency2_1;

namespace Chip_ICND2167_Pro.SupportFrequency3_0
{
    /// <summary>
    /// Plugin class for ICND2167 at frequency edition 3. The attribute names the UI and
    /// capability-update types that are loaded by full name, and the class adds communication,
    /// scan-board readback conversion and CBB interfaces on top of ChipAbstract3.
    /// </summary>
    [ChipPlugin("ICND2167", "1", true, "1.0.0.1", "222222",
          MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
          AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY3_1",
          UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp",
          VsFreqVersion = FreVerionEnum.Edition3)]
    public class Chip_ICND2167 : ChipAbstract3<Chip_ICND2167_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface

    {
        /// <summary>
        /// Receiver card whose ConstData register groups and Scanboard02Info packets are read and
        /// filled by the CBB methods and the timing calculations below.
        /// </summary>
        private ReceiverCard _receiverCard;
        private const int VsyncDcyc = 6;
        private const int PreConfgDcyc = 36;
        private const int EnOpDcyc = 24;
        private const int EndDcyc = 2;
        private const int ChangeLDcyc = 2;
        /// <summary>
        /// The front porch always reads as 0, and any assignment stores 0 in the base, so this chip
        /// never uses a front porch.
        /// </summary>
        public override ushort VsFrontporch { get => 0; set => base.VsFrontporch = 0; }


        #region 释放引用

        /// <summary>
        /// Each CardParam entry releases its own references first, and the base class then clears
        /// the shared data.
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            // 只需要释放特有的引用----集合CardParam，其他数据加载调用基类的方法
            foreach (var param in CardParam)
            {
                param.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                foreach (var item in Register)
                {
                    // Only registers whose UI DataContext is a UC_ICND2167_ExtendViewModel are
                    // cleared; the as cast turns any other DataContext, or a missing UI, into
                    // null, so those registers are skipped.
                    var vm = item.UC_Resister?.DataContext as UC_ICND2167_ExtendViewModel;
                    vm?.ClearReferences();
                }
            }
            base.ClearRegisterVMReferences();
        }

        #endregion

        #region 点检、逐点检测和开灯时发送的数据协议，对协议不正确进行替换



        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            base.IReplace02Address(ref data, isSmartMode);
            // The base patch runs first, even on short data. Only buffers of at least 512 bytes
            // get the chip overrides, because the fixed offsets written below go up to 493.
            if (data == null || data.Length < 512)
            {
                return;
            }
            //开灯补行开关
            data[425] = (byte)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[11].Red, 1, 1) == 1 ? 0x55 : 0x54);
            // Byte 425 was just set to 0x55 when bit 1 of Red in register group 11 is 1, and to
            // 0x54 otherwise. Byte 493 is always forced to 0x01.
            data[493] = 0x01;
            //b7为亮度存储模式，强制配置为0
            if (data.Length > 473)
                data[473] = (byte)(data[473] & 0x7F);

        }

        /// <summary>
        /// 初始化参数后更新参数状态和解码参数范围
        /// </summary>
        public override void AfterInitParam()
        {
            // The base initialisation runs first so the parameters exist. After it, only the
            // selected CardParam entry gets its status refreshed and its decode range
            // recalculated.
            base.AfterInitParam();
            this.CardParam[this.SelectIndex].SetParamStatus();
            this.CardParam[this.SelectIndex].UpdateDecodeParamRange();
        }
        /// <summary>
        /// 主控2.0 检测CBB
        /// </summary>
        /// <param name="data"></param>
        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Unlike the 02 patch, a buffer shorter than 1024 bytes is left completely untouched,
            // and the base is not called either.
            if (data == null || data.Length < 1024)
            {
                return;
            }
            base.IReplacecbbAddress(data, isSmartMode);
            // After the base patch, ChipHelper writes the chip-specific CBB bytes using the
            // current receiver card.
            ChipHelper.IReplacecbbData(data, this._receiverCard);
        }

        #region 坏点检测

        /// <summary>
        /// Starts from the common CBB patch, which uses isSmartMode false, and then adds the
        /// bad-point timing. Speed is BlankTime divided by DclkUnitCycle in floating point and
        /// rounded up. For example, 100 / 30 = 3.33 gives 4, stored little-endian with the low byte
        /// at 0x40 and the high byte at 0x41.
        /// </summary>
        private void IReplacecbbBadPoint(byte[] data)
        {
            //检测功能函数
            this.IReplacecbbAddress(data);
            //设置坏点达到速度
            int speed = (int)(Math.Ceiling((double)this._receiverCard.ConstData.DecodeParamCBB.BlankTime / this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[0x40] = (byte)(speed);
            data[0x41] = (byte)(speed >> 8);
            //行扫建立时间
            data[0x7B] = 0x21;
        }

        #endregion

        #region 开灯管理:打开消影开关和补行

        /// <summary>
        /// Builds on the common CBB patch. Byte 123 is offset 0x7B, so the 0x40 written there for
        /// power-on takes the place of the row-setup value that the bad-point packet uses.
        /// </summary>
        private void IReplacecbbPowerOn(byte[] data)
        {
            //检测功能函数
            this.IReplacecbbAddress(data);
            //打开消影开关
            data[0x38] = 0x40;
            //消影模式HTOP
            data[0x39] = 0;
            //打开补行
            data[123] = 0x40;
        }
        #endregion


        /// <summary>
        /// 根据分布式参数计算扫描板刷新率等参数
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <param name="param">参数顺序：扫描板参数、箱体指标、接收卡参数</param>
        /// <returns></returns>
        public override object UpdateCapability<T1>(params object[] param)
        {
            // The generic argument T1 is ignored. The calculation is always handed to
            // Chip_ICND2167_Caculator with ModuleChipType.
            return new Chip_ICND2167_Caculator().UpdateCapability<ModuleChipType>(param);
        }


        /// <summary>
        /// 更新pn库中选中频率的P和M
        /// </summary>
        /// <param name="sample"></param>
        /// <param name="index"></param>
        public override void UpdatePMNToSelectFreq(SampleConfig sample, int index)
        {
            // Leaves the entry unchanged when there is no sample or when either multiplier is
            // zero.
            if (sample == null || sample.M1 == 0 || sample.N1 == 0)
            {
                return;
            }
            // Picks the DCLK option whose Key matches the sample's unit cycle. If none matches,
            // FirstOrDefault yields the default value.
            this.CardParam[index].DclkClock = this.CardParam[index].DclkClock_ItemSourse.FirstOrDefault(x => x.Key == sample.DclkUnitcycle); //更新频率值
            // The sample's M1 is stored as P and its N1 as M.
            this.CardParam[index].P = sample.M1;
            this.CardParam[index].M = sample.N1;
        }


        /// <summary>
        /// 从扫描板接收到的数据中接析芯片类型相关的数据	
        /// </summary>
        /// <param name="readScanBoardParam">扫描板接收</param>
        /// <param name="card">接收卡</param>
        public override void AnalysisChipRelatedData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            // Scan-board readback for this chip is parsed with the version 3.1 analysis routine.
            AnalysisChipRelatedDataV3_1(readScanBoardParam, ref card);
        }

        #endregion

        #region 坏点检测

        /// <summary>
        /// Builds four CBB packets in turn: display, bad point, power-on and point detect. Every
        /// ScanboardCbbData call reads the current _receiverCard state, so each register-group
        /// assignment must come before the packet that depends on it.
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // Works on a copy, so bad-point register changes leave the live ChipRegisterGroups
            // untouched.
            this._receiverCard.ConstData.ChipRegisterBadPoint = WriteRegisterHelper.CopyRegValueGroup(this._receiverCard.ConstData.ChipRegisterGroups);
            ChipHelper.SetBadPointRegiser(this._receiverCard);
            _receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            this.IReplacecbbAddress(this._receiverCard.Scanboard02Info.SendDataDisplay);

            // The bad-point packet is built from the same card state as the display packet, and
            // only the patch applied afterwards sets it apart.
            _receiverCard.Scanboard02Info.SendDataBadPoint = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            this.IReplacecbbBadPoint(_receiverCard.Scanboard02Info.SendDataBadPoint);

            //执行控制器开灯功能CBB
            _receiverCard.ConstData.ChipRegisterLatPower = DealPowerOnICReg(WriteRegisterHelper.CopyRegValueGroup(this._receiverCard.ConstData.ChipRegisterGroups));
            // ChipRegisterLatPower has just been set to the 64-entry reordered list from
            // DealPowerOnICReg, and this packet is built from it.
            _receiverCard.Scanboard02Info.SendDataPowerOn = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            this.IReplacecbbPowerOn(_receiverCard.Scanboard02Info.SendDataPowerOn);

            //执行控制器逐点检测CBB
            _receiverCard.ConstData.ChipRegisterPointDetect = this.ChipHelper.GetPointDetectRegGroups();
            // Point-detect register groups come from ChipHelper, and the packet is then patched by
            // IReplacecbbPointDetect.
            _receiverCard.Scanboard02Info.SendDataPointDtect = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            this.IReplacecbbPointDetect(_receiverCard.Scanboard02Info.SendDataPointDtect);
        }

        /// <summary>
        /// 场频3.0在开灯的时候需要做特殊处理
        /// 1.开灯相关的4个寄存器置位后放在开头发送
        /// 2.其余寄存器按原顺序放在中间
        /// 3.开灯相关的4个寄存器清零对应位后放在末尾发送
        /// </summary>
        /// <param name="regValueGroups"></param>
        /// <returns></returns>
        private RegValueGroup[] DealPowerOnICReg(RegValueGroup[] regValueGroups)
        {
            // Exactly 60 register groups are required; any other count, or null, gives an empty
            // array.
            if (regValueGroups == null || regValueGroups.Length != 60)
            {
                return new RegValueGroup[0];
            }
            // The four power-on registers, by index into the 60-entry group list.
            int[] virtualRegs = new int[] { 0x0A, 0x11, 0x13, 0x15 };
            // 64 entries: 4 head copies with the bit set, the 56 remaining registers, and 4 tail
            // copies with the bit cleared.
            RegValueGroup[] dest = new RegValueGroup[64];
            //处理灌开灯寄存器顺序
            for (int i = 0; i < 4; i++)
            {
                var index = virtualRegs[i];
                // Clones are changed, so the caller's groups keep their original values.
                dest[i] = regValueGroups[index].Clone();
                switch (index)
                {
                    case 0x0A:
                        // Register 0x0A uses bit 5. The same bit is set in the Red, Green and Blue
                        // channels.
                        dest[i].Red = UIntOperation.SetBitsValue(dest[i].Red, 5, 5, 1);
                        dest[i].Green = UIntOperation.SetBitsValue(dest[i].Green, 5, 5, 1);
                        dest[i].Blue = UIntOperation.SetBitsValue(dest[i].Blue, 5, 5, 1);
                        break;
                    case 0x11:
                        dest[i].Red = UIntOperation.SetBitsValue(dest[i].Red, 1, 1, 1);
                        dest[i].Green = UIntOperation.SetBitsValue(dest[i].Green, 1, 1, 1);
                        dest[i].Blue = UIntOperation.SetBitsValue(dest[i].Blue, 1, 1, 1);
                        break;
                    case 0x13:
                        dest[i].Red = UIntOperation.SetBitsValue(dest[i].Red, 7, 7, 1);
                        dest[i].Green = UIntOperation.SetBitsValue(dest[i].Green, 7, 7, 1);
                        dest[i].Blue = UIntOperation.SetBitsValue(dest[i].Blue, 7, 7, 1);
                        break;
                    case 0x15:
                        dest[i].Red = UIntOperation.SetBitsValue(dest[i].Red, 2, 2, 1);
                        dest[i].Green = UIntOperation.SetBitsValue(dest[i].Green, 2, 2, 1);
                        dest[i].Blue = UIntOperation.SetBitsValue(dest[i].Blue, 2, 2, 1);
                        break;
                    default:
                        break;
                }
            }
            // ac is the next free slot after the four head entries.
            int ac = 4;
            //处理lut表中回式寄存器顺序
            for (int j = 0; j < 60; j++)
            {
                // Every register except the four is copied in its original order into slots 4 to
                // 59. Registers 0 to 9 land in slots 4 to 13, and register 0x0B lands in slot 14.
                if (Array.IndexOf(virtualRegs, j) == -1)
                {
                    dest[ac++] = regValueGroups[j].Clone();
                }
            }

            // The tail slots 60 to 63 repeat the four registers in the same order, now with their
            // bit cleared. Each power-on bit is therefore set at the start of the sequence and
            // cleared at its end.
            for (int k = 0; k < 4; k++)
            {
                var index = virtualRegs[k];
                dest[60 + k] = regValueGroups[index].Clone();
                var i = 60 + k;
                switch (index)
                {
                    case 0x0A:
                        dest[i].Red = UIntOperation.SetBitsValue(dest[i].Red, 5, 5, 0);
                        dest[i].Green = UIntOperation.SetBitsValue(dest[i].Green, 5, 5, 0);
                        dest[i].Blue = UIntOperation.SetBitsValue(dest[i].Blue, 5, 5, 0);
                        break;
                    case 0x11:
                        dest[i].Red = UIntOperation.SetBitsValue(dest[i].Red, 1, 1, 0);
                        dest[i].Green = UIntOperation.SetBitsValue(dest[i].Green, 1, 1, 0);
                        dest[i].Blue = UIntOperation.SetBitsValue(dest[i].Blue, 1, 1, 0);
                        break;
                    case 0x13:
                        dest[i].Red = UIntOperation.SetBitsValue(dest[i].Red, 7, 7, 0);
                        dest[i].Green = UIntOperation.SetBitsValue(dest[i].Green, 7, 7, 0);
                        dest[i].Blue = UIntOperation.SetBitsValue(dest[i].Blue, 7, 7, 0);
                        break;
                    case 0x15:
                        dest[i].Red = UIntOperation.SetBitsValue(dest[i].Red, 2, 2, 0);
                        dest[i].Green = UIntOperation.SetBitsValue(dest[i].Green, 2, 2, 0);
                        dest[i].Blue = UIntOperation.SetBitsValue(dest[i].Blue, 2, 2, 0);
                        break;
                    default:
                        break;
                }
            }

            return dest;
        }

        /// <summary>
        /// 逐点检测CBB
        /// </summary>
        /// <param name="data"></param>
        private void IReplacecbbPointDetect(byte[] data)
        {

            // Starts from the full bad-point packet, which includes the common CBB patch, the
            // speed bytes and byte 0x7B. The fixed 8-byte patterns below then fill offsets 8 to
            // 55.
            this.IReplacecbbBadPoint(data);
            //按照场频3.1的协议发送
            byte[] corner = new byte[] { 170, 0, 170, 0, 170, 0, 170, 0 };
            Array.Copy(corner, 0, data, 8, 8);
            byte[] detectFirstByte = new byte[] { 170, 1, 170, 1, 170, 1, 170, 1 };
            Array.Copy(detectFirstByte, 0, data, 16, detectFirstByte.Length);
            byte[] earlyCloseByte = new byte[] { 85, 0, 85, 0, 85, 0, 85, 0 };
            Array.Copy(earlyCloseByte, 0, data, 24, earlyCloseByte.Length);

            byte[] onByte = new byte[] { 241, 0, 241, 0, 241, 0, 241, 0 };
            Array.Copy(onByte, 0, data, 32, 8);
            byte[] earlyOpenByte = new byte[] { 242, 0, 242, 0, 242, 0, 242, 0 };
            Array.Copy(earlyOpenByte, 0, data, 40, 8);
            byte[] detectSecondByte = new byte[] { 85, 1, 85, 1, 85, 1, 85, 1 };
            Array.Copy(detectSecondByte, 0, data, 48, detectSecondByte.Length);

            // The scan count and bus count give the total number of detected rows.
            int scanCount = this.ChipHelper.GetScanCount(this._receiverCard);
            int groupCount = this.ChipHelper.GetBusNumber(this._receiverCard);

            // With a bus count above zero, rows = scanCount × groupCount, stored little-endian.
            // For example, 32 × 16 = 512 gives 0x00 at byte 56 and 0x02 at byte 57. Otherwise the
            // bytes are fixed at 0xFF and 0x07.
            if (groupCount > 0)
            {
                data[56] = (byte)(scanCount * groupCount);
                data[57] = (byte)((scanCount * groupCount) >> 8);
            }
            else
            {
                data[56] = 0xFF;
                data[57] = 0x07;
            }
            // Overwrites byte 123 again, this time with twice the scan count truncated to a byte.
            // For example, 32 scans gives 64.
            data[123] = (byte)(scanCount * 2);
        }


        public override void UpdateAllPreinstallsParams()
        {
            // The loop count comes from FrequencyDefaults, but CardParam is indexed with it, so
            // CardParam needs at least as many entries.
            if (FrequencyDefaults is null) return;
            for (int i = 0; i < FrequencyDefaults.Count; i++)
            {
                // DclkFreMin is recomputed on each pass because GetDclkFreMin depends on the
                // current card state.
                DclkFreMin = GetDclkFreMin();
                CardParam[i].SaveUIParamToReceiverCard();
                // Each entry's capability is updated against the top of its own frequency range.
                CardParam[i].UpdateCapability(CardParam[i].GetFrequencyModel().RangeValueMax);

            }
        }

        /// <summary>
        /// 根据DCLK最大频率和当前场频信息计算场频最大值的理论值
        /// </summary>
        /// <returns></returns>
        public override double GetRefeshVsFreMax()
        {
            #region 3.0参数计算
            // Frame length in DCLK cycles = 66 + 16×ScanNum×DataOutDcyc + 2×ScanNum + 2 +
            // 5×ConfgDcyc. For example, ScanNum 32, DataOutDcyc 2 and ConfgDcyc 10 give 66 + 1024
            // + 64 + 2 + 50 = 1206.
            uint dataOutDcyc = this.DataOutDcyc;
            //固定占用时钟数
            uint bindAreaTotalOccupyDCycle = 66;
            //扫描行数数据写区域
            uint scanAreaOccupyDCycle = 16 * this.ScanNum * dataOutDcyc;
            //扫描行数阶梯电压区域
            uint ladderAreaOccupyDCycle = 2 * this.ScanNum;
            //空跳区域
            uint skipAreaOccupyDCady = 2;
            //配置占用时钟数
            uint otherOccupyAreaYCady = 5 * this.ConfgDcyc;
            // Each cycle takes 125/DclkFreMax × 8 units, and the rate is 1e9 divided by the frame
            // time plus the front porch. With DclkFreMax 12.5, 1206 cycles and a front porch of 0,
            // the frame time is 10 × 8 × 1206 = 96480, which gives about 10364.84.
            double t = 1000000000 / (125 / this.DclkFreMax * 8 * (bindAreaTotalOccupyDCycle + scanAreaOccupyDCycle
                + ladderAreaOccupyDCycle + skipAreaOccupyDCady + otherOccupyAreaYCady) + this.VsFrontporchNs);

            #endregion
            return Math.Round(t, 2);
        }



        /// <summary>
        /// 根据DCLK最小时长和当前场频信息计算场频最大值的理论值
        /// </summary>
        /// <returns></returns>
        public override double GetDclkFreMin()
        {
            var maxFre = this.GetMaxFrequency();
            // Inverts the per-cycle time from GetDclkTMin at the maximum frequency, 1000 / (t ×
            // 8), rounded to two decimals. As a side effect it also updates TDclkFreMin.
            return Math.Round(1 / (this.GetDclkTMin(maxFre) * 8) * 1000, 2);
        }

        /// <summary> 
        /// 额外参考场频计算
        /// </summary>		
        public override double GetDclkFreMin(float filedRate)
        {
            // A field rate of zero or below falls back to 60.
            if (filedRate <= 0)
            {
                filedRate = 60;
            }
            double t = this.GetDclkTMin(filedRate);
            return Math.Round(1 / (t * 8) * 1000, 2);
        }

        /// <summary>
        /// 根据DCLK最大频率和当前场频信息计算dclk时长最小值的理论值
        /// </summary>
        /// <returns></returns>
        public override double GetDclkTMin()
        {
            var maxFre = this.GetMaxFrequency();

            var tempValue = this.GetDclkTMin(maxFre);
            return tempValue;
        }

        public override double GetDclkTMin(float filedRate)
        {
            if (filedRate <= 0)
            {
                filedRate = 60;
            }

            // Reverses the frame-length formula: (1e9/fieldRate − front porch) / cycles / 8. At 60
            // with 1206 cycles and a front porch of 0, this is 16666666.67 / 1206 / 8 ≈ 1727.5.
            double t = ((1000000000.0 / filedRate - this.VsFrontporchNs) / (66 + (5 * this.ConfgDcyc) + (16 * ScanNum * this.DataOutDcyc) + ScanNum * 2 + 2)) / 8;

            // Stores the result on the receiver card, truncated to uint, every time this is
            // evaluated.
            this._receiverCard.ConstData.CapabilityParam.TDclkFreMin = (uint)t;
            return t;
        }

        /// <summary>
        /// 根据DCLK最小频率和当前场频信息计算Gclk最小值的理论值
        /// </summary>
        /// <returns></returns>
        public override double GetGclkFreMin()
        {
            // The literal 5.0 makes the ratio floating point, because 5/155 in integer arithmetic
            // would be 0.
            return 5.0 / 155 * this.DclkFreMin;
        }

        /// <summary>
        /// 根据DCLK最大频率和当前场频信息计算Gclk最大值的理论值
        /// </summary>
        /// <returns></returns>
        public override double GetGclkFreMax()
        {
            return 31 * DclkFreMax;
        }

        public override void UpdateGlobalParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                switch (paramEnum)
                {
                    case ReceiverParamEnum.DclkFreMin:
                        // The maximum DCLK is 125 divided by the smallest DclkClock key across all
                        // entries; a minimum key of 10 gives 12.5. This case rounds through an F2
                        // string, while the All case uses Math.Round.
                        DclkFreMax = Convert.ToDouble((125 / (float)this.CardParam.Select(x => x.DclkClock.Key).Min()).ToString("F2"));
                        break;
                    case ReceiverParamEnum.BrightEfficiency:
                        BrightEfficiency = this.CardParam.Select(x => x.BrightEfficiency).Min();
                        break;
                    case ReceiverParamEnum.All:
                        DclkFreMax = Math.Round((125 / (float)this.CardParam.Select(x => x.DclkClock.Key).Min()), 2);
                        BrightEfficiency = this.CardParam.Select(x => x.BrightEfficiency).Min();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the aggregation is logged and swallowed, so the previous
                // DclkFreMax and BrightEfficiency values stay in place.
                LogHelper.WriteLog(new MsgInfo { Caption = "ICND2167场频3.0更新参数异常=>UpdateGlobalParam", Content = ex.Message, ErrLevel = ErrLevel.Error });
            }
        }

        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // No syncing happens while ConstValue reports that editing is in progress.
                if (ConstValue.Instance.IsEditing) return;
                switch (paramEnum)
                {
                    case ReceiverParamEnum.BlankTime:
                        // The selected entry's value is copied to every CardParam entry, including
                        // the selected one.
                        this.CardParam.ForEach(x => x.BlankTime = this.CardParam[this.SelectIndex].BlankTime);
                        break;
                    case ReceiverParamEnum.BalnkStartTimecbb:
                        this.CardParam.ForEach(x => x.BalnkStartTimecbb = this.CardParam[this.SelectIndex].BalnkStartTimecbb);
                        break;
                    case ReceiverParamEnum.RowChangPointEndLabCbb:
                        this.CardParam.ForEach(x => x.RowChangPointEndLabCbb = this.CardParam[this.SelectIndex].RowChangPointEndLabCbb);
                        break;
                    case ReceiverParamEnum.RowCtrlEndCbb:
                        this.CardParam.ForEach(x => x.RowCtrlEndCbb = this.CardParam[this.SelectIndex].RowCtrlEndCbb);
                        break;
                    default:
                        break;
                }
                // After syncing, only the selected entry is saved and its capability updated, with
                // −1 passed as the range value.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability(-1);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "ICND2167场频3.0更新参数异常=>UpdateGlobalParam", Content = ex.Message, ErrLevel = ErrLevel.Error });
            }
        }

        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // The base result is discarded, and the method always reports true after the
            // ICND2167-specific fill.
            base.FilledModuleInfoToScanBoardProperty();
            Chip_ICND2167_AutoSetProperty.FilledModuleInfoToScanBoardProperty(_receiverCard);
            return true;
        }

        #endregion

        #region 智能设置

        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterScanSetting(param);

            Chip_ICND2167_AutoSetProperty.UpdateScanBoardParamAfterScanSetting(_receiverCard);

            return true;
        }

        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);

            Chip_ICND2167_AutoSetProperty.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);

            return true;
        }

        public override bool GetAutoStepRGBShowHeight(out int height)
        {
            // The height is read from the global ReceiverCardInstance, not from _receiverCard.
            height = Chip_ICND2167_AutoSetProperty.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            return true;
        }

        /// <summary>
        /// 是否是支持的扫描方式
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public override bool IsSupportScanType(AutoSetStepParam param)
        {
            //获取最大扫描数
            var maxScanCount = Chip_ICND2167_AutoSetProperty.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            // A null param, or a scan type whose integer value is above the maximum scan count, is
            // reported as unsupported.
            if (param is null || (int)param.ScanType > maxScanCount)
            {
                return false;
            }
            return true;
        }

        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            base.UpdateScanParamBeforeReturnScanSetting(card);

            // The base receives the card argument, while the ICND2167 helper is given the
            // _receiverCard field.
            Chip_ICND2167_AutoSetProperty.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }

        #endregion
    }
}
