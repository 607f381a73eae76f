/*
 * Decoder-chip plugin that keeps two user settings and maps them, together with the repeat-decode
 * flag and IC serial number it inherits, onto single bytes at scan-board offsets 96, 217 and 398.
 * Changing either setting rebuilds a digit RAM table through UpdateCabaplity. GetDecodeRamTable
 * then patches that table with scan-type and repeat-decode entries, stores it on the shared
 * receiver card, and merges it into the caller's table. AnalysisChipRelatedData decodes the same
 * three bytes back into properties. Every method reads or writes the one ReceiverCard taken from
 * CommonConstValue.
 */
using ChipCommon.Attributes;
using ChipCommon.Enums;
using Common.Log;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SILayer.HardwareWrapper;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ChipCommon.Interfaces;

namespace DecodeChip_SM5368ND
{
	[ChipPluginAttribute("SM5368ND", "1", false, "1.0.0", "")]
	public class SM5368ND : DecodeChip_CapabilityBase, ICommunication2, IConvertChipReadDataFromScanBoard
	{
		/// <summary>
		/// Starts with the same 32 digits as the sourceData array in UpdateCabaplity. It is
		/// replaced whenever either property changes or GetDecodeRamTable runs.
		/// </summary>
		private string ramTable = "02301230101010101010123230014508";

		private readonly ReceiverCard receiver = CommonConstValue.Instance.ReceiverCardInstance;

		/// <summary>
		/// Multiplies ICSerialNumber to give the bad-point repeat count, so 4 ICs give 32.
		/// </summary>
		private static readonly int ChannelCount = 8;

        #region
        /// <summary>
        /// The default of 11 is sent as (11 - 1) * 4 = 40 in the byte at offset 398.
        /// </summary>
        private int eliminatePotential = 11;
        public int EliminatePotential
        {
            get { return eliminatePotential; }
            // The table is rebuilt before the change notification, so listeners already see the
            // new ramTable.
            set
            {
                eliminatePotential = value;
                UpdateCabaplity();
                RaisePropertyChanged(() => EliminatePotential);
            }
        }
        #endregion

        #region
        private int shadowEliminationEnhance = 0;
        /// <summary>
        /// 消影增强 0：不增强 1：增强
        /// </summary>
        public int ShadowEliminationEnhance
        {
            get { return shadowEliminationEnhance; }
            set
            {
                shadowEliminationEnhance = value;
                UpdateCabaplity();
                RaisePropertyChanged(() => ShadowEliminationEnhance);
            }
        }
        #endregion

		/// <summary>
		/// The repeat-decode values are copied to the shared card only on Reset. GetPackages
		/// repeats the same two assignments.
		/// </summary>
		public override void InitParam(TransferState transferState)
		{
			if (transferState == TransferState.Reset)
			{
                receiver.ConstData.DecodeParamCBB.BadPointRepeateDecodeEn = RepeateDecodeEn;
                receiver.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount = ICSerialNumber * ChannelCount;
			}
		}

		private void UpdateCabaplity()
		{
            // Only the low four bits of EliminatePotential - 1 reach the table. For example 11
            // gives 10 = 1010b, so the pairs 7/8 and 11/12 get 1 and the pairs 9/10 and 13/14 get
            // 0.
            var AddressCapabilityC = EliminatePotential - 1;
            // Any value other than exactly 1 counts as not enhanced.
            var AddressCapabilityD = ShadowEliminationEnhance == 1 ? 1 : 0;
            var sourceData = new byte[] { 0, 2, 3, 0, 1, 2, 3, 0,
                                                      1, 0, 1, 0, 1, 0,
                                                      1, 0, 1, 0, 1, 0,
                                                      1, 2, 3, 2, 3,
                                                      0, 0, 1, 4, 5, 0, 8
                                              };

            // Each tuple pairs a table position with a bit value, and every bit is written to two
            // adjacent positions.
            var list = new List<Tuple<int, int, int>>
            {
                Tuple.Create(7, 1, (AddressCapabilityC & 0x08) >> 3),
                Tuple.Create(8, 1, (AddressCapabilityC & 0x08) >> 3),

                Tuple.Create(9, 1, (AddressCapabilityC & 0x04) >> 2),
                Tuple.Create(10, 1, (AddressCapabilityC & 0x04) >> 2),
                Tuple.Create(11, 1, (AddressCapabilityC & 0x02) >> 1),
                Tuple.Create(12, 1, (AddressCapabilityC & 0x02) >> 1),
                Tuple.Create(13, 1, (AddressCapabilityC & 0x01)),
                Tuple.Create(14, 1, (AddressCapabilityC & 0x01)),
                Tuple.Create(15, 1, AddressCapabilityD),
                Tuple.Create(16, 1, AddressCapabilityD),
            };
            ramTable = CodeChipAbstract.DecodeScanboardData(sourceData, list);
        }
        
        public List<TSource> GetPackages<TSource>()
		{
            // Multiplying by 4 puts EliminatePotential - 1 in bits 2–5, and the shadow flag takes
            // bit 1. With 11 and 1 the result is 40 | 2 = 0x2A.
            byte d0 = (byte)(((EliminatePotential - 1) * 0x04));
            byte shadowEliminationEnhance = (byte)(ShadowEliminationEnhance<<1);

            var sR = (byte)((d0 | shadowEliminationEnhance));

            // Enabled repeat decode sends 0x50. AnalysisChipRelatedData treats a high nibble of 5
            // as enabled.
            var bp = (byte)(((RepeateDecodeEn > 0 ? 5 : 0) << 4));
            // The count is sent minus one. An ICSerialNumber of 0 wraps to 255 in the byte cast.
            var sp =(byte)(ICSerialNumber - 1);
            receiver.ConstData.DecodeParamCBB.BadPointRepeateDecodeEn = RepeateDecodeEn;
            receiver.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount = ICSerialNumber * ChannelCount;
            List<TSource> ret = new List<TSource>();
            // The package form depends only on TSource. Any type other than these two returns an
            // empty list.
            if (typeof(TSource) == typeof(PackageRequest))
            {
                //坏点偏移地址:96
                ret.Add((TSource)(object)CodeChipAbstract.GetPackage(new PackageRequest() { TagAddr = 160, DataFour = new[] { bp }, Offset = 96, SleepTime = 0 }));
                //扫描点位数偏移地址:217
                ret.Add((TSource)(object)CodeChipAbstract.GetPackage(new PackageRequest() { TagAddr = 160, DataFour = new[] { sp }, Offset = 217, SleepTime = 0 }));
                //AddressCapability:398
                ret.Add((TSource)(object)CodeChipAbstract.GetPackage(new PackageRequest() { TagAddr = 160, DataFour = new[] { sR }, Offset = 398, SleepTime = 0 }));

            }
            if (typeof(TSource) == typeof(SelnoTor.Bin.Block))
            {
                // Block addresses are the same offsets placed 32 MiB up, so offset 96 becomes
                // 33554528.
                ret.Add((TSource)(object)CodeChipAbstract.GetPackage(SendPackage.GetBlock(new[] { bp }, 32 * 1024 * 1024 + 96, 0, 0, 0)));
                ret.Add((TSource)(object)CodeChipAbstract.GetPackage(SendPackage.GetBlock(new[] { sp }, 32 * 1024 * 1024 + 217, 0, 0, 0)));
                ret.Add((TSource)(object)CodeChipAbstract.GetPackage(SendPackage.GetBlock(new[] { sR }, 32 * 1024 * 1024 + 398, 0, 0, 0)));
            }

            return ret;
        }

        #region IConvertChipReadDataFromScanBoard
        /// <summary>
        /// 将读回的数据转换到芯片相关参数
        /// </summary>
        /// <param name="readScanBoardParam">读回的数据内容</param>
        /// <param name="card">接收卡实体</param>
        /// <remarks>读回的芯片(指显示屏控制器中的芯片实例)的相关数据,并据此给芯片的相关参数赋值</remarks>
        public void AnalysisChipRelatedData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam,
             ref ReceiverCard card)
        {
            // At least 0x200 bytes are needed so that offset 398 exists. Shorter input leaves
            // every property unchanged.
            if (readScanBoardParam == null || readScanBoardParam.Address200Data == null ||
                readScanBoardParam.Address200Data.Length < 0x200) return;
            var arr = readScanBoardParam.Address200Data;
            
            // Each assignment goes through a property setter, so the RAM table is rebuilt and a
            // change is raised for each one.
            ShadowEliminationEnhance = (arr[398] & 0x02)>> 1;
            EliminatePotential = ((arr[398] & 0x3C) >> 2) + 1;

            // The nibble test narrows the stored value to 0 or 1.
            RepeateDecodeEn = ((arr[96] >> 4) & 0x0F) == 5 ? 1 : 0;
            ICSerialNumber = arr[217] + 1;
        }


		#endregion

        #region IDecodeRamTable
		public override byte[] GetDecodeRamTable([Optional] byte[] ramtable, [Optional] bool issmart)
		{
			if (issmart)
			{
				// In smart mode the decode parameters are refreshed before the table is built from
				// them.
				InitDecodeParam();
                UpdateDecodeRamTable(receiver.ConstData.DecodeParamCBB.BlankTime,receiver.ConstData.DecodeParamCBB.RowChangPointEndLabCbb, receiver.ConstData.DecodeParamCBB.RowCtrlEnd);
			}
            UpdateCabaplity();

			receiver.ConstData.DecodeParamCBB.TimingConfigMode = 1;
			//5368主控器件扫描数量变化需获取到最左侧接受卡扫描值
            var changchar = new List<Tuple<int, int, int>>
			{
                receiver.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType == ModuleScanType.One ? Tuple.Create(26, 28, 1) : Tuple.Create(27, 26, (int)receiver.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType-2),
                receiver.ConstData.DecodeParamCBB.RepeateDecodeEn>0 ? Tuple.Create(30, 27, (receiver.ConstData.DecodeParamCBB.ICSerialNumber*8/ ((int)receiver.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType)) -1):Tuple.Create(0,0,0)
			};
            // The first entry is (26, 28, 1) for single scan, otherwise (27, 26, ScanType value -
            // 2). The second is (30, 27, ICSerialNumber * 8 / ScanType value - 1) with repeat
            // decode on, and (0, 0, 0) otherwise. For example, 4 ICs and a ScanType value of 16
            // give 4 * 8 / 16 - 1 = 1. The log joins the three numbers with no separator.
            LogHelper.WriteLog(new MsgInfo { Caption = "SM5368ram表计算", Content = $"{changchar[0].Item1}{changchar[0].Item2}{changchar[0].Item3}", ErrLevel = ErrLevel.WARN });
            LogHelper.WriteLog(new MsgInfo { Caption = "SM5368ram表计算", Content = $"{changchar[1].Item1}{changchar[1].Item2}{changchar[1].Item3}", ErrLevel = ErrLevel.WARN });
			var dcArray = CodeChipAbstract.ProcessArray(ramTable.ToCharArray(), changchar);
			// The stored table is a separate copy of dcArray.
			receiver.ConstData.DecodeParamCBB.DecodeRamTableC = (char[])dcArray.Clone();
			// Rounds the length up to even, so 33 becomes 34.
			receiver.ConstData.DecodeParamCBB.ScanSwitchBaseAddr = dcArray.Length % 2 == 0 ? (uint)dcArray.Length : (uint)dcArray.Length + 1;
			int extaLength = receiver.ConstData.DecodeParamCBB.DecodeRamTableA == null ? 0 : receiver.ConstData.DecodeParamCBB.DecodeRamTableA.Length;
			// Adds table A's length, counting 0 when it is null, before rounding up to even.
			receiver.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr = (dcArray.Length + extaLength) % 2 == 0 ? (uint)(dcArray.Length + extaLength) : (uint)(dcArray.Length + extaLength) + 1;
			if (receiver.Scanboard02Info.SendDataDisplay != null)
			{
				// Both addresses are stored low byte first, at 212/213 and 214/215.
				receiver.Scanboard02Info.SendDataDisplay[212] = (byte)(receiver.ConstData.DecodeParamCBB.ScanSwitchBaseAddr & 0xFF);
				receiver.Scanboard02Info.SendDataDisplay[213] = (byte)((receiver.ConstData.DecodeParamCBB.ScanSwitchBaseAddr >> 8) & 0xFF);
                receiver.Scanboard02Info.SendDataDisplay[214] = (byte)(receiver.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr & 0xFF);
				receiver.Scanboard02Info.SendDataDisplay[215] = (byte)((receiver.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr >> 8) & 0xFF);

			}
            
			// The shared card is already updated at this point, so a null or empty input still
			// changes state but is returned as is.
			if (ramtable == null || ramtable.Length == 0) return ramtable;

			// The patched table and tables A and B are merged into the caller's array through the
			// ref parameter.
			CodeChipAbstract.CopyArrayMerge(dcArray, receiver.ConstData.DecodeParamCBB.DecodeRamTableA, receiver.ConstData.DecodeParamCBB.DecodeRamTableB, ref ramtable);
			return ramtable;
		}
        #endregion
	}
}
